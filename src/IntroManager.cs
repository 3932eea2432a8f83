/*
 * Hooks log messages so that errors, exceptions and asserts are forwarded to the facade together
 * with their stack traces. It then plays the intro movie after three frames and shows the loading
 * animation about 0.2 s later. LoadNextLevel, called by IntroLoader, warms up shader variants and
 * starts an async load of the next build index with activation held back; FinishLoadingScene
 * releases it.
 */
using System.Collections;
using UnityEngine;

public class IntroManager : SingleBehaviour<IntroManager>
{
	private bool waitingForVideo = false;
	public ShaderVariantCollection variantsCollection;
	public GameObject loadingAnimation;
	
	[HideInInspector]
	public AsyncOperation loadingOperation;

	void Start()
	{
		Application.logMessageReceived += SendDetailsToCrashLytics;
		StartCoroutine(PlayMovie("intro"));
	}

	IEnumerator PlayMovie(string clipName)
	{
		yield return null;
		yield return null;
		yield return null;
		
		waitingForVideo = true;
		TelvelixGrowTool.Facade.PlayIntroMovie(clipName);
		
		yield return null;
		yield return new WaitForSeconds(0.2f);
		if(loadingAnimation != null)
		{
			loadingAnimation.SetActive(true);
		}
		yield return null;
	}

	public void LoadNextLevel()
	{
		SharedGameState.previousLoadedLevel = Application.loadedLevel;

        if (variantsCollection != null)
            variantsCollection.WarmUp();

        TelvelixGrowTool.Facade.OnApplicationStart();

		// PlayMovie sets waitingForVideo before it shows the loader, which calls this.
		if(waitingForVideo)
		{
            // If waitingForVideo is false, loadingOperation stays null and IntroLoader stays in
            // its LoadingScene state.
            loadingOperation = Application.LoadLevelAsync(Application.loadedLevel + 1);
    	    loadingOperation.allowSceneActivation = false;
        }
	}
	
	public void FinishLoadingScene()
	{
		// Requires LoadNextLevel to have created loadingOperation first.
		loadingOperation.allowSceneActivation = true;
	}
	
	private void SendDetailsToCrashLytics(string logString, string stackTrace, LogType type)
	{
		if(type == LogType.Error || type == LogType.Exception || type == LogType.Assert)
		{
			TelvelixGrowTool.Facade.SendDetailsToCrashLytics(logString);
			TelvelixGrowTool.Facade.SendDetailsToCrashLytics(stackTrace);
		}
	}
}
