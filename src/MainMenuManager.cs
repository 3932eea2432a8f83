/*
 * Moves the main menu between its start screen and character select. Each move removes the old
 * screen's GUI at once and shows the new one after a transitionTime wait, or at once for an
 * instant return to the start screen.
 */
using System.Collections;
using UnityEngine;

public class MainMenuManager : RootBehaviour<MainMenuManager>
{
	public MainMenuGUIManager guiManager;
	public CharacterLoader characterLoader;
	public float transitionTime = 1f;

	private bool _inStartScreen = true;
	private bool _inTransition = false;

	public bool IsInStartScreen()
	{
		return _inStartScreen;
	}

	public bool IsInTransition()
	{
		return _inTransition;
	}

	public void GotoCharacterSelect()
	{
		// The screen flag flips before the wait, so during a transition it already names the
		// screen being entered.
		_inStartScreen = false;
		guiManager.RemoveStartScreenGUI();
		StartCoroutine(Transition(false));
	}

	/// <summary>
	/// Back to the start screen; when instant, its GUI shows at once, without the transition.
	/// </summary>
	public void GotoStartScreen(bool instant)
	{
		_inStartScreen = true;
		guiManager.RemoveCharacterSelectGUI();
		if(instant)
		{
			ShowStartScreenGUI();
		}
		else
		{
			StartCoroutine(Transition(true));
		}
	}

	public void ShowStartScreenGUI()
	{
		guiManager.AppearStartScreenGUI();
	}

	private IEnumerator Transition(bool toStartScreen)
	{
		_inTransition = true;
		yield return new WaitForSeconds(transitionTime);
		_inTransition = false;
		if(toStartScreen)
		{
			ShowStartScreenGUI();
		}
		else
		{
			guiManager.AppearCharacterSelectGUI();
		}
	}
}
