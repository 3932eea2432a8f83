/*
 * Checks the rules behind the end-to-end jobs: menu input guards, button clips and touch
 * ownership, touch dispatch order, hair-type curve values and the limit on cut-off infos. Each
 * test first loads a level through JobTests.Run so the static singletons it inspects exist, and
 * reuses the tap scripts and Capture from JobTests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void MenuStartsNothingUnderTheParentalLockOnASlideOffOrInATransition()
	{
		// ParentalLock.visible is static and is cleared straight after the run so it does not
		// block later tests.
		ParentalLock.visible = true;
		string locked = JobTests.Run(1, "wait 2\n" + JobTests.StartTap, 40);
		ParentalLock.visible = false;
		Assert.DoesNotContain("HideGUI", locked);

		// A second press elsewhere moves the finger off the button before release, which plays the
		// release-outside clip and starts nothing.
		string slid = JobTests.Run(1, "wait 2\ndown 512 150\ndown 10 10\nup\n", 40);
		JobTests.InOrder(slid, "startButton plays ButtonPressAnimation", "startButton plays ButtonReleaseOutsideAnimation");
		Assert.DoesNotContain("HideGUI", slid);

		// StartTap comes right after BackTap, while the menu is still coming back, so only the
		// first StartTap may hide the GUI.
		string hurried = JobTests.Run(1, "wait 2\n" + JobTests.StartTap + "wait 40\n" + JobTests.BackTap + JobTests.StartTap, 40);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(hurried, "HideGUI"));
	}

	[Fact]
	public void ButtonClipsTouchesAndCamera()
	{
		JobTests.Run(1, "wait 2", 0);
		UiAnimationCurveButton start = MainMenuManager.Instance.guiManager.startButton;
		string clips = JobTests.Capture(() =>
		{
			// Five calls print three lines: the unknown clip name plays nothing and the second
			// UpdateOnButton(true) repeats a state the button is already in.
			start.Release("NoSuchClip");
			start.Release(true);
			start.UpdateOnButton(true);
			start.UpdateOnButton(true);
			start.UpdateOnButton(false);
		});
		// Carriage returns are removed so the comparison also holds where the writer uses Windows
		// line endings.
		Assert.Equal("2: startButton plays ButtonReleaseAnimation\n2: startButton plays ButtonPressAnimation\n2: startButton plays ButtonReleaseOutsideAnimation\n", clips.Replace("\r", ""));

		STTouch held = new STTouch { position = new Vector3(512f, 150f, 0f) };
		STTouch other = new STTouch { position = new Vector3(512f, 150f, 0f) };
		// Once the button holds a touch it refuses others unless the second argument is false, and
		// even then the touch must lie over the button, which a default STTouch does not.
		start.TakeTouch(held);
		Assert.False(start.InterestedInTouch(other));
		Assert.True(start.InterestedInTouch(other, false));
		Assert.False(start.InterestedInTouch(new STTouch(), false));

		// With a Game, a button sees through the Game's GUI camera.
		JobTests.Run(2, "", 0);
		// The GUI camera is moved 100 along x, so the button at x 150 is hit by a touch at x 50:
		// 150 - 100 = 50.
		Game.Instance.cameraManager.guiCamera.transform.position = new Vector3(100f, 0f, 0f);
		GameObject gameButton = new GameObject("gameButton");
		gameButton.transform.position = new Vector3(150f, 50f, 5f);
		gameButton.AddComponent<Collider>().size = new Vector3(20f, 20f, 1f);
		UiButton button = gameButton.AddComponent<UiButton>();
		button.Setup();
		Assert.True(button.InterestedInTouch(new STTouch { position = new Vector3(50f, 50f, 0f) }));
	}

	[Fact]
	public void TouchesGoFromTheHighestPriorityDownAndUsedOnesAreSkipped()
	{
		JobTests.Run(1, "wait 2", 0);
		List<string> calls = new List<string>();
		// The highestPriority delegate runs first and marks the press used, so the character
		// delegate's FilterTouch finds no press and the menu never reaches HideGUI.
		SimplyTouch.Instance.AddTouchDelegate(touches => calls.Add("character " + (SimplyTouch.FilterTouch(STTouchState.Press) != null)), STTouchPriority.character);
		SimplyTouch.Instance.AddTouchDelegate(touches =>
		{
			calls.Add("highest");
			SimplyTouch.FilterTouch(STTouchState.Press).Used = true;
		}, STTouchPriority.highestPriority);
		Assert.DoesNotContain("HideGUI", JobTests.Feed("down 512 150\n"));
		Assert.Equal(new string[] { "highest", "character False" }, calls.ToArray());
	}

	[Fact]
	public void PopDurationsComeFromTheCurvesLastKeysAndWidthIsClamped()
	{
		JobTests.Run(2, "", 1);
		HairType afro = HairTypeManager.Instance.GetHairType(HairTypeEnum.Afro);
		Assert.Equal(0.5f, afro.popInDuration);
		Assert.Equal(0.25f, afro.popOutDuration);
		HairType straight = HairTypeManager.Instance.GetHairType(HairTypeEnum.Straight);
		// A length of 0.9 of 1 would give a wider hair, but the multiplier stops at 2.
		Assert.Equal(2f, straight.GetHairWidthModifier(new Hair { length = 0.9f, maxLength = 1f }).widthMultiplier);
	}

	[Fact]
	public void NoCutOffInfoWhenEveryOneIsBusy()
	{
		JobTests.Run(2, "", 1);
		Hair hair = new Hair { length = 1f, maxLength = 1f };
		// Index 1 is not a small cut, so the per-frame cap never applies; 80 requests succeed and
		// the 81st finds none left.
		for(int i = 0; i < 80; ++i)
		{
			Assert.NotNull(HairTypeManager.Instance.GetHairCutoffInfo(hair, Vector3.forward, 1));
		}
		Assert.Null(HairTypeManager.Instance.GetHairCutoffInfo(hair, Vector3.forward, 1));
	}
}
