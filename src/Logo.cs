/*
 * Plays the logo intro animation only when the previous level index is lower than the current one,
 * and the idle animation otherwise. Every frame it pushes activation into the material. Outside
 * transitions, the depth overlay shows exactly while the menu is on the start screen. During a
 * transition the overlay is only ever switched on, and only when the menu is not on the start
 * screen.
 */
using UnityEngine;

public class Logo : MonoBehaviour
{
	public Animator animator;
	public float activation;
	public Renderer depthOverlayRenderer;
	public Material activationMaterial;
	
	private int _activationID;
	private MainMenuManager _mainMenuManager;
	
	// Use this for initialization
	void Start()
	{
		if(SharedGameState.previousLoadedLevel < Application.loadedLevel)
		{
			animator.Play("LightLogo");
		}
		else
		{
			animator.Play("LightIdle");
		}
        _activationID = Shader.PropertyToID("_activation");
        _mainMenuManager = MainMenuManager.Instance;
	}
	
	// Update is called once per frame
	void Update()
	{
		activationMaterial.SetFloat(_activationID, activation);
		if(_mainMenuManager.IsInTransition())
		{
			if(!_mainMenuManager.IsInStartScreen())
			{
				depthOverlayRenderer.enabled = true;
			}
		}
		else
		{
			depthOverlayRenderer.enabled = _mainMenuManager.IsInStartScreen();
		}
	}
	
	public void AppearGUI()
	{
		_mainMenuManager.ShowStartScreenGUI();
	}
}
