/*
 * Drives the example end to end: each test sets shared static state, runs a level through
 * Program.Run with a scripted touch input, and checks the printed console text. Capture redirects
 * Console.Out for one action, so Run, Feed and the tests' own Capture calls all read the same
 * printed log. Parallel runs are disabled, which keeps one test's Console.SetOut from catching
 * another test's output and keeps the static singletons a test inspects from being replaced while
 * it runs.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, run through the example as a user would run it.
/// </summary>
public class JobTests
{
	/// <summary>
	/// Each script is a press at a screen point followed by a release; tests join them with wait
	/// lines so the scene can advance between taps.
	/// </summary>
	public const string StartTap = "down 512 150\nup\n";
	public const string RandomTap = "down 800 150\nup\n";
	public const string BackTap = "down 100 700\nup\n";

	/// <summary>
	/// What the example printed while it did what was given.
	/// </summary>
	internal static string Capture(Action action)
	{
		StringWriter output = new StringWriter();
		// The previous writer is kept so the finally block puts it back even when the action
		// throws; otherwise later tests and the runner would print into this StringWriter.
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	/// <summary>
	/// framesAfterInput is a static on Program, so it is set before every run and holds until the
	/// next Run; tests pass 0 or 1 when they only need the level loaded.
	/// </summary>
	internal static string Run(int level, string input, int framesAfterInput = 300)
	{
		Program.framesAfterInput = framesAfterInput;
		return Capture(() => Program.Run(level, new StringReader(input)));
	}

	/// <summary>
	/// Feed loads no level, so it acts on whatever scene the last Run left behind.
	/// </summary>
	internal static string Feed(string input)
	{
		return Capture(() => Program.Feed(new StringReader(input)));
	}

	internal static void InOrder(string output, params string[] parts)
	{
		// Each search starts where the previous part was found, so parts must appear in the given
		// order; because the index is not moved past a match, two equal parts in a row can both
		// match one occurrence.
		int at = 0;
		foreach(string part in parts)
		{
			at = output.IndexOf(part, at, StringComparison.Ordinal);
			// The whole output goes into the failure message so a missing step can be found in the
			// log.
			Assert.True(at >= 0, "missing, or out of order: " + part + "\n" + output);
		}
	}

	[Fact]
	public void IntroLoadsTheMenuOnlyAfterTheLoaderSequence()
	{
		string output = Run(0, "");
		InOrder(output, "PlayIntroMovie(intro)", "loadingAnimation plays FadeIn", "OnApplicationStart()", "scissors plays loader_scissors_end", "loadingAnimation plays FadeOut", "level 1 loaded", "Logo plays LightLogo", "ShowGUI(True, False)");
	}

	[Fact]
	public void LoggedErrorsReachTheCrashReporter()
	{
		// This Run only has to set up logging; the error is then expected as its message followed
		// by a line of its stack trace, while a plain Log is not forwarded.
		Run(0, "wait 1", 0);
		string output = Capture(() =>
		{
			Debug.Log("plain");
			Debug.LogError("broken");
		});
		InOrder(output, "SendDetailsToCrashLytics(broken)", "SendDetailsToCrashLytics(   at ");
		Assert.DoesNotContain("SendDetailsToCrashLytics(plain)", output);
	}

	[Fact]
	public void StartScreenLogoAndDepthOverlay()
	{
		// previousLoadedLevel is static and picks the logo clip: coming back from level 2 gives
		// the idle clip, coming from level 0 gives LightLogo, so it is reset before the second
		// run.
		SharedGameState.previousLoadedLevel = 2;
		Assert.Contains("Logo plays LightIdle", Run(1, "", 1));
		SharedGameState.previousLoadedLevel = 0;
		string output = Run(1, "wait 2\n" + StartTap + "wait 40\n" + BackTap, 40);
		Assert.Contains("Logo plays LightLogo", output);
		// The overlay stays through the transition out of the start screen and is back with it.
		InOrder(output, "HideGUI", "randomButton shown", "depthOverlay hidden", "ShowGUI", "depthOverlay shown");
	}

	[Fact]
	public void CharacterSelectComesAndGoesTwice()
	{
		// One round opens character select, taps random, goes back and waits for the transition to
		// finish.
		string round = StartTap + "wait 40\n" + RandomTap + BackTap + "wait 40\n";
		string output = Run(1, "wait 2\n" + round + round, 0);
		string once = "HideGUI|backButton shown|randomButton shown|Cards thrown in: |backButton hidden|randomButton hidden|ShowGUI|";
		// RemoveEmptyEntries drops the empty piece left by the trailing bar, so the two rounds
		// become sixteen ordered parts.
		InOrder(output, (once + once).Split('|', StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void GameOpensAtItsStartingStation()
	{
		Assert.Contains("Station selected: Cutting", Run(2, "", 0));
		Assert.Equal(StationType.Cutting, Game.Instance.stationManager.currentStation);
	}

	[Fact]
	public void HairTypesComeFromTheLevelsManager()
	{
		Run(1, "", 1);
		Assert.Same(MainMenuManager.Instance.hairTypeManager, HairTypeManager.Instance);
		Run(2, "", 1);
		Assert.Same(Game.Instance.hairTypeManager, HairTypeManager.Instance);
		Assert.True(HairTypeManager.HairTypeHasPopTransition(HairTypeEnum.Afro));
		Assert.False(HairTypeManager.HairTypeHasPopTransition(HairTypeEnum.Straight));

		HairType straight = HairTypeManager.Instance.GetHairType(HairTypeEnum.Straight);
		// At length 0.15 of 1, head hair is widened 1.5 times while beard and mustache hair get
		// half that, 0.75.
		Assert.Equal(1.5f, straight.GetHairWidthModifier(new Hair { length = 0.15f, maxLength = 1f }).widthMultiplier);
		Assert.Equal(0.75f, straight.GetHairWidthModifier(new Hair { length = 0.15f, maxLength = 1f, isBeard = true }).widthMultiplier);
		Assert.Equal(0.75f, straight.GetHairWidthModifier(new Hair { length = 0.15f, maxLength = 1f, isMustache = true }).widthMultiplier);
	}

	[Fact]
	public void CutOffsAreHandedOutAndSmallCutsCappedEachFrame()
	{
		Run(1, "", 1);
		HairTypeManager manager = HairTypeManager.Instance;
		Hair hair = new Hair { length = 1f, maxLength = 1f };
		// 20 points a hair: cuts past index 15 are small; 25 cut-offs allow 10, and the strict check one more.
		HairCutOffInfo first = manager.GetHairCutoffInfo(hair, Vector3.forward, 18);
		Assert.False(first.isFree);
		Assert.Same(hair, first.hair);
		// Together with the first call this hands out 11 small cuts in one frame; the twelfth is
		// refused, a cut at index 2 is still granted, and Player.Step starts a new frame so index
		// 18 is allowed again.
		for(int i = 1; i < 11; ++i)
		{
			Assert.NotSame(first, manager.GetHairCutoffInfo(hair, Vector3.forward, 18));
		}
		Assert.Null(manager.GetHairCutoffInfo(hair, Vector3.forward, 18));
		Assert.NotNull(manager.GetHairCutoffInfo(hair, Vector3.forward, 2));
		Player.Step();
		Assert.NotNull(manager.GetHairCutoffInfo(hair, Vector3.forward, 18));

		// Each GetHairCutoff call returns a different, already active object.
		HairCutoff cutoff = manager.GetHairCutoff();
		Assert.NotSame(cutoff, manager.GetHairCutoff());
		Assert.True(cutoff.gameObject.activeSelf);
	}

	[Fact]
	public void DeviceSettingsFollowTheFilters()
	{
		// The filter manager reads these SystemInfo statics when the level starts, so they are set
		// before Run; they are not restored, and later tests see the last values set here.
		SystemInfo.systemMemorySize = 512;
		SystemInfo.operatingSystem = "Android OS 4.4";
		SystemInfo.graphicsDeviceName = "Adreno (TM) 205";
		Run(0, "", 0);
		HS3LockFilterManager low = HS3LockFilterManager.Instance;
		Assert.Same(low.hairMaterialLowEnd, low.finalHairMaterial);
		Assert.Equal(low.alphaCutOffInCharacterSelectLowEnd, low.finalAlphaCutOffInCharacterSelect);
		Assert.Equal(low.antialiasingLowEnd, low.finalAntialiasing);
		Assert.True(low.loadLevelSynchronously);
		Assert.True(low.hasAdrenoProblems);
		Assert.Same(low.sprayCanMaterialAdreno, low.finalSprayCanMaterial);
		Assert.False(low.hasTegraProblems);

		SystemInfo.systemMemorySize = 4096;
		SystemInfo.graphicsDeviceName = "NVIDIA Tegra 3";
		Run(0, "", 0);
		HS3LockFilterManager high = HS3LockFilterManager.Instance;
		Assert.Same(high.hairMaterial, high.finalHairMaterial);
		Assert.Equal(high.alphaCutOffInCharacterSelect, high.finalAlphaCutOffInCharacterSelect);
		Assert.Equal(high.antialiasing, high.finalAntialiasing);
		Assert.False(high.loadLevelSynchronously);
		Assert.False(high.hasAdrenoProblems);
		Assert.Same(high.sprayCanMaterial, high.finalSprayCanMaterial);
		Assert.True(high.hasTegraProblems);
	}
}
