using UnityEngine;

/// <summary>
/// Base class for the UI buttons.
/// Contains the common animation and touch logic for the buttons in the Game scene.
/// Also, for quad based buttons, the button contains references to both the collider and the renderer.
/// </summary>
public class UiButton : MasterBehaviour
{
    /// If true, the button starts hidden on Awake and it needs to be shown via script.
    public bool hideOnStart = false;
    /// Whether the button is visible.
    /// Warning!: The button visibility needs to be changed via Show/Hide.
    public bool visible = false;
    /// True if the touch is registered on the button. False otherwise.
    [System.NonSerialized]
    public bool onButton = false;
    /// Reference to the collider component.
    public Collider ccCollider;
    /// Reference to the button's animation component.
    public Animation ccAnimation;
    /// Reference to the gameObject.
    [HideInInspector]
    public GameObject ccGameObject;
    /// Reference to the button's renderer
    public Renderer ccRenderer;
    /// Reference to the graphical game object.
    [HideInInspector]
    public Transform graphicsTransform;
    /// True if the button is pressed.
    [System.NonSerialized]
    public bool isPressed = false;
    /// Variable holding a touch that has "entered" on the button
    public STTouch touch;
    // Variable containing the fade length between animations
    public float fadeLength = 0.2f;

    /// <summary>
    /// Set by the press and release calls to say whether OnIn/OnOut should replay the default press
    /// and release-outside clips while the touch slides on and off the button; the custom-clip
    /// calls clear it so their clips aren't overwritten.
    /// </summary>
    private bool _animationsPlayOnLogicChange = false;

    private static string _pressAnimation = "ButtonPressAnimation";
    private static string _releaseAnimation = "ButtonReleaseAnimation";
    private static string _releaseOutsideAnimation = "ButtonReleaseOutsideAnimation";

    /// <summary>
    /// Call when setting up the game.
    /// </summary>
    public override void Setup()
    {
        // Component lookups check this object first and its children second, so a quad button with
        // its graphics on a child still finds its animation and renderer.
        ccGameObject = gameObject;

        if(ccCollider == null)
        {
            ccCollider = GetComponent<Collider>();
        }
        if(ccAnimation == null)
        {
            ccAnimation = GetComponent<Animation>();
        }
        if(ccRenderer == null)
        {
            ccRenderer = GetComponent<Renderer>();
        }

        if(ccAnimation == null)
        {
            ccAnimation = GetComponentInChildren<Animation>();
        }
        if(ccRenderer == null)
        {
            ccRenderer = GetComponentInChildren<Renderer>();
        }

        // Only the first child counts as the graphics; a button with no children animates its own
        // transform.
        if(transform.childCount > 0)
        {
            graphicsTransform = transform.GetChild(0);
        }
        else
        {
            graphicsTransform = transform;
        }

        if (hideOnStart)
        {
            // Deactivating here does not go through Hide, so the visible flag is set directly
            // below to stay in step.
            ccGameObject.SetActive(false);
        }
        visible = !hideOnStart;
    }

    /// <summary>
    /// Plays the specified animation and updates the button's state. 
    /// Do not play any other animations while the button is activated.
    /// </summary>
    /// <param name="animationClipName">The clip's name to play when pressing</param>
    /// <param name="touch">The optional touch that will enter the button.</param>
    public virtual void Press(string animationClipName, STTouch touch)
    {
        isPressed = true;
        onButton = true;
        TakeTouch(touch);

        // Clears the flag so sliding the touch off and back on does not replace this custom clip
        // with the default ones.
        _animationsPlayOnLogicChange = false;
        // Unlike PlayAnimation this neither checks for a missing component or clip nor
        // cross-fades.
        ccAnimation.Play(animationClipName);
    }

    /// <summary>
    /// Plays the button press animation and updates the button's state. 
    /// It will use FadeLength to blend animations.
    /// </summary>
    /// <param name="playAnimation">You can specify if you want it to play the animation or not</param>
    public virtual void Press(bool playAnimation = true, bool activate = true)
    {
        isPressed = true;
        onButton = true;

        // With no animation played, OnIn/OnOut also stay silent until the next press or release.
        _animationsPlayOnLogicChange = playAnimation;
        if (playAnimation)
        {
            PlayAnimation(_pressAnimation);
        }
    }

    protected void PlayAnimation(string animationName)
    {
        // A missing Animation component or clip is skipped silently, so a button without the
        // default clips still works as a plain touch area.
        if ( 
           ccAnimation != null &&
           ccAnimation[animationName] != null)
        {
            ccAnimation.CrossFade(animationName, fadeLength);
        }
    }

    /// <summary>
    /// Plays the button release animation and updates the button's state. 
    /// It will use FadeLength to blend animations.
    /// </summary>
    /// <param name="playAnimation">You can specify if you want it to play the animation or not</param>
    public virtual void Release(bool playAnimation = true)
    {
        isPressed = false;
        onButton = false;

        // Always true here, even when playAnimation is false.
        _animationsPlayOnLogicChange = true;
        if (playAnimation)
        {
            PlayAnimation(_releaseAnimation);
        }
        // Any held touch is dropped, so the next InterestedInTouch with ignoreIfHasOne can accept
        // a new one.
        ReleaseTouch();
    }

    /// <summary>
    /// Plays the specified animation and updates the button's state. 
    /// It will use FadeLength to blend animations.
    /// </summary>
    /// <param name="animationClipName">The clip's name to play when releasing</param>
    public virtual void Release(string animationClipName)
    {
        isPressed = false;
        onButton = false;

        _animationsPlayOnLogicChange = false;
        PlayAnimation(animationClipName);

        ReleaseTouch();
    }

    /// <summary>
    /// Plays the specified animation and updates the button's state. 
    /// It will use FadeLength to blend animations.
    /// </summary>
    /// <param name="animationClipName">The clip's name to play while releasing outside the button.</param>
    public virtual void ReleaseOutside(string animationClipName)
    {
        isPressed = false;
        onButton = false;

        _animationsPlayOnLogicChange = false;
        PlayAnimation(animationClipName);

        ReleaseTouch();
    }
    
    /// <summary>
    /// Plays the default release outside animation and updates the button's state. 
    /// It will use FadeLength to blend animations.
    /// </summary>
    /// <param name="playAnimation">You can specify if you want it to play the animation or not</param>
    public virtual void ReleaseOutside(bool playAnimation = false)
    {
        isPressed = false;
        onButton = false;

        // The default is false, so a plain ReleaseOutside() plays nothing and also turns off the
        // OnIn/OnOut clips.
        _animationsPlayOnLogicChange = playAnimation;
        if (playAnimation)
        {
            PlayAnimation(_releaseOutsideAnimation);
        }

        ReleaseTouch();
    }

    /// <summary>
    /// Queries whether it's pressed at the moment.
    /// </summary>
    /// <returns>True if the button is pressed, false otherwise.</returns>
    public virtual bool IsPressed()
    {
        return isPressed;
    }

    /// <summary>
    /// Moves the animation time and plays it.
    /// </summary>
    /// <param name="animationName">Animation name.</param>
    /// <param name="animationTime">Animation time.</param>
    public virtual void SetAnimation(string animationName, float animationTime)
    {
        // Throws if the clip is not on the Animation component; there is no null check as in
        // PlayAnimation.
        ccAnimation[animationName].time = animationTime;
        ccAnimation.Play(animationName);
    }

    /// <summary>
    /// Raycasts a <see cref="STTouch"/> for <see cref="SimplyTouchController"/>s using <see cref="InterestedInTouch"/>.
    /// </summary>
    /// <returns>True if the touch hits the button, false otherwise.</returns>
    /// <param name="touch">The <see cref="STTouch"/> to raycast.</param>
    /// <param name="camera">The <see cref="Camera"/> to raycast from. If null, this will use <see cref="CameraManager#guiCamera"/>.</param>
    public virtual bool RaycastTouch(STTouch touch, Camera camera = null)
    {
        return InterestedInTouch(touch, false, camera);
    }

    /// <summary>
    /// Queries whether the button is interested in a touch.
    /// </summary>
    /// <returns>True if the touch hits the button, false otherwise.</returns>
    /// <param name="touch">The <see cref="STTouch"/> to raycast.</param>
    /// <param name="ignoreIfHasOne">Ignore if the button has one already.</param>
    /// <param name="camera">The <see cref="Camera"/> to raycast from. If null, this will use <see cref="CameraManager#guiCamera"/>.</param>
    public virtual bool InterestedInTouch(STTouch touch, bool ignoreIfHasOne = true, Camera camera = null)
    {
        // With ignoreIfHasOne left true, a button that already holds a touch rejects every other
        // touch.
        if(!ignoreIfHasOne || this.touch == null)
        {
            if (ccCollider != null)
            {
                // Camera fallback: the Game GUI camera when a Game instance exists, otherwise the
                // main menu GUI camera, so this is meant to run in one of those two scenes.
                Ray ray = touch.ToRay(camera != null ? camera : RootBehaviour<Game>.Instance != null ? RootBehaviour<Game>.Instance.cameraManager.guiCamera : RootBehaviour<MainMenuManager>.Instance.guiManager.guiCamera);
                RaycastHit hit;
                // Hits farther than 100 units from the ray origin are ignored.
                return ccCollider.Raycast(ray, out hit, 100f);
            }
        }
        return false;
    }

    /// <summary>
    /// Update the touch on the current state.
    /// </summary>
    public virtual void UpdateTouch()
    {
        // Only a touch that has reached Release is dropped; touches in other states are kept.
        if(touch != null && touch.State == STTouchState.Release)
        {
            touch = null;
        }
    }

    /// <summary>
    /// Takes the touch.
    /// </summary>
    public virtual void TakeTouch(STTouch touch)
    {
        this.touch = touch;
    }
    
    /// <summary>
    /// Releases the touch.
    /// </summary>
    public virtual void ReleaseTouch()
    {
        touch = null;
    }
    
    /// <summary>
    /// Make comparison between a collider and our button.
    /// </summary>
    /// <param name="other">A given collider.</param>
    /// <returns>True if they are the same, false otherwise.</returns>
    public virtual bool Compare(Collider other)
    {
        return other == ccCollider;
    }

    /// <summary>
    /// Shows the button.
    /// Modifies the "visible" flag.
    /// </summary>
    public virtual void Show()
    {
        visible = true;
    }

    /// <summary>
    /// Hides the button.
    /// Modifies the "visible" flag.
    /// </summary>
    public virtual void Hide()
    {
        visible = false;
    }

    /// <summary>
    /// Plays the release-outside clip only if the last press or release left
    /// _animationsPlayOnLogicChange set.
    /// </summary>
    public virtual void OnOut()
    {
        onButton = false;

        if(_animationsPlayOnLogicChange)
        {
            PlayAnimation(_releaseOutsideAnimation);
        }
    }

    public virtual void OnIn()
    {
        onButton = true;

        if(_animationsPlayOnLogicChange)
        {
            PlayAnimation(_pressAnimation);
        }
    }

    /// <summary>
    /// Updates whether the touch is on the button, raising OnIn or OnOut when it changes.
    /// </summary>
    /// <returns>True if the button is not visible, false otherwise.</returns>
    /// <param name="onButton">Whether the touch is on the button.</param>
    public virtual bool UpdateOnButton(bool onButton)
    {
        // OnIn and OnOut fire only on a change, so calling this every frame with the same value
        // does nothing.
        if(!this.onButton && onButton)
        {
            OnIn ();
        }
        else if(this.onButton && !onButton)
        {
            OnOut ();
        }
        
        // The return value says whether the button is hidden, not whether the touch is on it.
        return !visible;
    }
    
}
