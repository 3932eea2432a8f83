/*
 * Handles GUI touches on the main menu. On the start screen, the start button or the polaroids
 * collider goes to character select. On character select, the random button throws in cards and
 * the back button returns to the start screen. OnTouch, registered at gui priority in Setup,
 * tracks a single touch: a press claims it and records the collider that was hit, later calls
 * update the hover animations, and release fires the action. All touches are ignored during menu
 * transitions.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainMenuGUIManager : MasterBehaviour
{
    public Camera guiCamera;
    public UiAnimationCurveButton startButton;
    public UiAnimationCurveButton backButton;
    public Collider polaroidsButton;
    public UiAnimationCurveRotationButton randomButton;
    public OverlayTransition overlay;
    public StencilOverlay stencilOverlay;

    //Touch and Colliders
    private STTouch _touch;
    /// <summary>
    /// Holds the collider that received the press, which is either a button's collider or
    /// polaroidsButton. A release only triggers an action when it lands on this same collider.
    /// </summary>
    private Collider _touchDownButtonCollider;

    [System.NonSerialized]
    private MainMenuManager _mainMenuManager;

    public override void Setup()
    {
        _mainMenuManager = MainMenuManager.Instance;
        SimplyTouch.Instance.AddTouchDelegate(OnTouch, STTouchPriority.gui);
    }

    public void OnTouch(List<STTouch> touches)
    {
        if (_mainMenuManager.IsInTransition())
            return;

        bool inStartScreen = _mainMenuManager.IsInStartScreen();

        if (_touch == null)
        {
            STTouch pressTouch = SimplyTouch.FilterTouch(STTouchState.Press);
            if (pressTouch != null && _touchDownButtonCollider == null)
            {
                if (inStartScreen)
                {
                    // The polaroids collider counts only while the start button is enabled. Even
                    // when it is hit, it is the start button that plays the press.
                    bool isOnPolaroidButton = startButton.IsEnabled() && PolaroidButtonInterestedInTouch(pressTouch);
                    if (startButton.InterestedInTouch(pressTouch) || isOnPolaroidButton)
                    {
                        startButton.Press();
                        _touch = pressTouch;
                        _touch.Used = true;
                        _touchDownButtonCollider = isOnPolaroidButton ? polaroidsButton : startButton.ccCollider;
                    }
                }
                else
                {
                    // Random is checked before back, so a press hitting both colliders goes to the
                    // random button.
                    if (randomButton.InterestedInTouch(pressTouch))
                    {
                        randomButton.Press();
                        _touch = pressTouch;
                        _touch.Used = true;
                        _touchDownButtonCollider = randomButton.ccCollider;
                    }
                    else if (backButton.InterestedInTouch(pressTouch))
                    {
                        backButton.Press();
                        _touch = pressTouch;
                        _touch.Used = true;
                        _touchDownButtonCollider = backButton.ccCollider;
                    }
                }
            }
        }
        else
        {
            //Lets make sure to update the touch state only if the down press has been done in the same button	   
            bool onStartButton = inStartScreen && ((_touchDownButtonCollider == startButton.ccCollider && startButton.InterestedInTouch(_touch, false)) || (_touchDownButtonCollider == polaroidsButton && PolaroidButtonInterestedInTouch(_touch)));
            // While the parental lock is visible, releasing on the start button is treated as
            // releasing outside it.
            if(ParentalLock.visible)
            {
                onStartButton = false;
            }
            bool onRandomButton = !inStartScreen && randomButton.InterestedInTouch(_touch, false) && _touchDownButtonCollider == randomButton.ccCollider;
            bool onBackButton = !inStartScreen && backButton.InterestedInTouch (_touch, false) && _touchDownButtonCollider == backButton.ccCollider;
            
            bool backButtonEscape = false;
            // On release the tracked touch is always dropped, whether or not it ended on a button.
            if (_touch.State == STTouchState.Release)
            {
                if (inStartScreen)
                {
                    if (onStartButton)
                    {
                        startButton.Release(true);
                        _mainMenuManager.GotoCharacterSelect ();
                    }
                    else
                    {
                        startButton.ReleaseOutside (false);
                    }
                }
                else 
                {
                    if (onRandomButton)
                    {
                        randomButton.Release(true);
                        _mainMenuManager.characterLoader.ThrowInCards();
                    }
                    else
                    {
                        randomButton.ReleaseOutside (false);
                    }
                    
                    // The back action is only flagged here and runs after the touch state is
                    // cleared below, so GotoStartScreen runs with no touch tracked.
                    if (onBackButton)
                    {
                        backButtonEscape = true;
                    }
                    else
                    {
                        backButton.ReleaseOutside (false);
                    }
                }
                
                _touchDownButtonCollider = null;
                _touch = null;
                
                if (backButtonEscape)
                {
                    backButton.Release (true);
                    _mainMenuManager.GotoStartScreen(false);
                }
            }
            else
            {
                // While the touch is held, these flags switch each button's hover in or out. A
                // button not under the press gets false every time.
                startButton.UpdateOnButton(onStartButton);
                randomButton.UpdateOnButton(onRandomButton);
                backButton.UpdateOnButton(onBackButton);
            }
        }
    }

    private bool PolaroidButtonInterestedInTouch(STTouch touch)
    {
        RaycastHit hitInfo;
        // Casts from the GUI camera with a 10-unit range, whereas UiButton uses 100.
        return polaroidsButton.Raycast(touch.ToRay(guiCamera), out hitInfo, 10f);
    }

    public void AppearCharacterSelectGUI()
    {
        backButton.Appear();
        randomButton.Appear();
    }

    public void AppearStartScreenGUI()
    {
        TelvelixGrowTool.Facade.ShowGUI(true, false);
    }

    public void RemoveCharacterSelectGUI()
    {
        backButton.Remove();
        randomButton.Remove();
    }

    public void RemoveStartScreenGUI()
    {
        TelvelixGrowTool.Facade.HideGUI(true);
    }
}
