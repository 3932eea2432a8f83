/*
 * Runs the loading screen as a state machine stepped in LateUpdate. It fades in, asks IntroManager
 * to start the async load, waits for that load, plays the scissor end clip, fades out, and then
 * tells IntroManager to activate the scene. The fade and scissorFade values are read each frame
 * and pushed as the _Color alpha through one shared MaterialPropertyBlock.
 */
using UnityEngine;

public class IntroLoader : MonoBehaviour
{
	enum IntroStates
	{
		FadeIn,
		LoadingScene,
		ScissorEnd,
		FadeOut,
		FinishLoadingScene
	}

	public Animation loaderAnimation;
	public Animation scissorAnimation;
	public Renderer fadeQuadRenderer;
	public Renderer[] scissorRenderers;

	[HideInInspector]
	public float fade;
	[HideInInspector]
	public float scissorFade;

	private IntroStates state = IntroStates.LoadingScene;
	private IntroManager _introManager;
	private MaterialPropertyBlock _materialBlock;

	private int _colorID;
	private Color _fadeColor;
	private Color _scissorFadeColor;
	
	public void Awake()
	{
		_introManager = IntroManager.Instance;
		_colorID = Shader.PropertyToID("_Color");
		
		_materialBlock = new MaterialPropertyBlock();
		
		// Starts from the shared material's color so that only the alpha changes. Setting it
		// through a property block leaves the material asset itself untouched.
		_fadeColor = fadeQuadRenderer.sharedMaterial.GetColor(_colorID);
		_fadeColor.a = fade;
		
		_scissorFadeColor = scissorRenderers[0].sharedMaterial.GetColor(_colorID);
		
		// The same block is reused for the fade quad and the scissors. Its color is reassigned
		// before every SetPropertyBlock call so each renderer gets its own color.
		_materialBlock.SetColor(_colorID, _fadeColor);
		fadeQuadRenderer.SetPropertyBlock(_materialBlock);
		
		state = IntroStates.FadeIn;
		loaderAnimation.Play("FadeIn");
		
		UpdateScissorFade();
	}

	public void LateUpdate()
	{
		switch(state)
		{
			case IntroStates.FadeIn:
				UpdateScissorFade();
				
				if(!loaderAnimation.isPlaying)
				{
					_introManager.LoadNextLevel();
					state = IntroStates.LoadingScene;
				}
			break;
			case IntroStates.LoadingScene:
				// An async load with allowSceneActivation set to false stops at progress 0.9, so
				// this exact value means "loaded, waiting for activation". A null operation keeps
				// the loader in this state.
				if(_introManager.loadingOperation != null && _introManager.loadingOperation.progress == 0.9f)
				{
					AnimationState scissorState = scissorAnimation["loader_scissors_end"];
					// Starts the end clip at the loop clip's current phase so the two clips join
					// smoothly; for example, a loop at normalizedTime 3.4 starts the end clip at
					// 0.4. The end clip plays at double speed.
					scissorState.normalizedTime = scissorAnimation["loader_scissors_loop"].normalizedTime % 1f;
					scissorState.speed = 2f;
					scissorAnimation.Play(scissorState.name);
					
					state = IntroStates.ScissorEnd;
				}
			break;
			case IntroStates.ScissorEnd:
				if(!scissorAnimation.isPlaying)
				{
					loaderAnimation.Play("FadeOut");
					state = IntroStates.FadeOut;
				}
			break;
			case IntroStates.FadeOut:
				UpdateScissorFade();
				
				_fadeColor.a = fade;
				_materialBlock.SetColor(_colorID, _fadeColor);
				
				fadeQuadRenderer.SetPropertyBlock(_materialBlock);
				
				// No case handles FinishLoadingScene, so once that state is reached, later
				// LateUpdate calls do nothing.
				if(!loaderAnimation.isPlaying)
				{
					_introManager.FinishLoadingScene();
					state = IntroStates.FinishLoadingScene;
				}
			break;
		}
	}
	
	private void UpdateScissorFade()
	{
		_scissorFadeColor.a = scissorFade;
		_materialBlock.SetColor(_colorID, _scissorFadeColor);
		for(int i = 0; i < scissorRenderers.Length; ++i)
		{
			scissorRenderers[i].SetPropertyBlock(_materialBlock);
		}
	}
}
