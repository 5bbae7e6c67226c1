/*
 * Drives the race HUD. Open places the gas pedals from the settings, colours the pause sprites,
 * restores the panel alphas, and resets the lap prize, flag and wrong-way state. OnEnable selects
 * the control scheme and subscribes to VehicleController's lap and direction events, and OnDisable
 * removes those subscriptions. Coroutines run the delayed wrong-way warning and the green flag
 * flashing. The button handlers write throttle, brake and steer values into public fields and
 * forward camera peeks to cam.
 */
using UnityEngine;
using System.Collections;
using Prime31.ZestKit;

public class UIHUD : UIbaseclass {
    public UIHUDWidgets widgets;
    public UIlapPrizeWidget lapPrizeWidget;
    /// <summary>
    /// switchControlScheme treats index 0 as touch steering and index 1 as tilt steering.
    /// </summary>
    public GameObject[] controlSchemes;
    public GameObject tacoNeedle;
    public Transform[] gasPedals;
    public UILabel speed;
    public UILabel gear;
    public UISprite wrongWaySprite;
    public TweenAlpha wrongWaySpriteTween;
    public Color wrongWayColor;

    public UISprite flagSprite;
    public UISprite flagCrossSprite;
    public flagType flagMode;
    public Color blackFlagColor;
    public Color greenFlagColor;




    [HideInInspector]
    public RaceCamera cam;
    public UIDamageMeter damageMeter;

    public UIPanel panel;
    public UIPanel widgetsPanel;
    public UIPanel damageMeterPanel;

    public UISprite pauseLeftSprite;
    public UISprite pauseRightSprite;

    private bool isWrongWay;
    /// <summary>
    /// This flag keeps a second WrongWayTimer from starting while one is already waiting.
    /// </summary>
    private bool isWrongWayTimerRunning;

    [HideInInspector]
    public int camID;
    [HideInInspector]
    public float throttleInput;
    [HideInInspector]
    public float brakeInput;
    [HideInInspector]
    public float steerInput;

    void Update() {
        if ( Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Menu) ) {
            bool isPauseMenuActive = GameManager.Instance.pauseMenu.gameObject.activeInHierarchy;
            bool isLoaderActive = GameManager.Instance.raceLoading.gameObject.activeInHierarchy;
            // Escape and Menu pause the race only when neither the pause menu nor the race loader
            // is showing, so repeated presses don't pause again.
            if(isPauseMenuActive == false && isLoaderActive == false) {
                onPauseButton();
            }
        }
    }

    public override void Open() {

        // Each pedal keeps its x position. The y position is -461 when the gas pedal setting is on
        // and -2182 when it is off.
        if (GameManager.Instance.settingsMenu.gasPedalActive) {
            foreach (Transform pedal in gasPedals) {
                float x = pedal.transform.localPosition.x;
                pedal.transform.localPosition = new Vector3(x, -461, 0);
            }
        } else {
            foreach (Transform pedal in gasPedals) {
                float x = pedal.transform.localPosition.x;
                pedal.transform.localPosition = new Vector3(x, -2182, 0);
            }
        }

        SetColor(GameManager.Instance.track.HUDColor);

        // All three panels go back to full opacity in case FadeOut ran in a previous race.
        panel.alpha = 1;
        widgetsPanel.alpha = 1;
        damageMeterPanel.alpha = 1;

        gameObject.SetActive(true);

        // Widgets open only for multiplayer, champ and singleplayer. Other modes, such as arena or
        // qualify, leave them closed.
        if (GameManager.Instance.raceMode == RaceMode.multiplayer || GameManager.Instance.raceMode == RaceMode.champ || GameManager.Instance.raceMode == RaceMode.singleplayer) {
            widgets.open();
        }

        GameManager.Instance.header.mode = UIheader.Mode.racing;
        GameManager.Instance.header.Refresh();

        lapPrizeWidget.Reset();

        // Resetting the flag mode matters because SetFlag ignores every call once blackCross is
        // set, and only this line clears it.
        flagMode = flagType.inactive;
        flagSprite.color = Color.clear;
        flagCrossSprite.color = Color.clear;

        // The wrong-way tween is disabled and the sprite cleared, so the warning from an earlier
        // race doesn't carry over.
        wrongWaySpriteTween.enabled = false;
        wrongWaySprite.color = Color.clear;
        isWrongWay = false;
        isWrongWayTimerRunning = false;


    }

    public override void Close() {
        widgets.close();
        damageMeter.Close();
        NGUITools.SetActive(gameObject, false);
    }

    /// <summary>
    /// Uses the same three race modes as Open's widget check to decide whether the damage meter
    /// opens.
    /// </summary>
    public void Setup() {
        if (GameManager.Instance.raceMode == RaceMode.multiplayer ||
            GameManager.Instance.raceMode == RaceMode.singleplayer ||
            GameManager.Instance.raceMode == RaceMode.champ) {
            damageMeter.Open();
        } else {
            damageMeter.Close();
        }        
    }

    private void SetColor(Color color) {
        pauseRightSprite.color = color;
        pauseLeftSprite.color = color;
    }

    /// <summary>
    /// All three panels fade from 1 to 0 over 1 second. FadeOutExceptWidgets fades the same panels
    /// but leaves widgetsPanel visible.
    /// </summary>
    public void FadeOut() {
        panel.floatPropertyTo("alpha", 1, 0, 1).start();
        widgetsPanel.floatPropertyTo("alpha", 1, 0, 1).start();
        damageMeterPanel.floatPropertyTo("alpha", 1, 0, 1).start();
    }

    public void FadeOutExceptWidgets() {
        panel.floatPropertyTo("alpha", 1, 0, 1).start();
        damageMeterPanel.floatPropertyTo("alpha", 1, 0, 1).start();
    }

    void OnEnable() {
        // The control scheme is reapplied on every enable, so a changed setting takes effect the
        // next time the HUD appears.
        switchControlScheme(GameManager.Instance.settingsMenu.controlScheme);
        // These subscriptions are paired with the removals in OnDisable, so a hidden HUD receives
        // no lap or direction events.
        VehicleController.OnPlayerCompletedLap += OnPlayerCompletedLap;
        VehicleController.OnPlayerFacingWrongWay += OnPlayerFacingWrongWay;
        VehicleController.OnPlayerFacingRightWay += OnPlayerFacingRightWay;
    }

    void OnDisable() {
        VehicleController.OnPlayerCompletedLap -= OnPlayerCompletedLap;
        VehicleController.OnPlayerFacingWrongWay -= OnPlayerFacingWrongWay;
        VehicleController.OnPlayerFacingRightWay -= OnPlayerFacingRightWay;
    }

    void switchControlScheme(controlscheme controls) {

        // Every scheme is deactivated before one is turned on. Any other enum value leaves the
        // current controls unchanged.
        switch (controls) {
            case controlscheme.touchSteering:
                foreach (GameObject control in controlSchemes) {
                    NGUITools.SetActive(control, false);
                }
                NGUITools.SetActive(controlSchemes[0], true);
            break;

            case controlscheme.tiltSteering:
                foreach (GameObject control in controlSchemes) {
                    NGUITools.SetActive(control, false);
                }
                NGUITools.SetActive(controlSchemes[1], true);
            break;

        }

    }
    
    void OnPlayerCompletedLap(RacerInfo racer) {
        // Lap prizes are shown only in multiplayer.
        if (GameManager.Instance.raceMode != RaceMode.multiplayer) {
            return;
        }
        lapPrizeWidget.Refresh(racer.lapStandings);
    }

    void OnPlayerFacingWrongWay() {
        // While a timer is pending, further wrong-way events are ignored, so the 1-second delay is
        // not restarted.
        if (!isWrongWayTimerRunning) {
            StartCoroutine("WrongWayTimer");
        }
    }

    void OnPlayerFacingRightWay() {
        // StopCoroutine by name works because the timer was started by the same string name.
        if(isWrongWayTimerRunning) {
            StopCoroutine("WrongWayTimer");
        }
        isWrongWayTimerRunning = false;

        isWrongWay = false;
        wrongWaySpriteTween.enabled = false;
        wrongWaySprite.color = Color.clear;
    }

    /// <summary>
    /// The warning appears only if the player is still facing the wrong way after 1 second. For
    /// example, wrong way at 0 s and right way at 0.5 s stops this coroutine, so the sprite never
    /// shows. Once shown, the sprite stays on until a right-way event clears it.
    /// </summary>
    IEnumerator WrongWayTimer() {
        isWrongWayTimerRunning = true;
        isWrongWay = true;
        yield return Yielders.Get(1f);
        if (isWrongWay) {
            wrongWaySprite.color = wrongWayColor;
            wrongWaySpriteTween.enabled = true;
        }
        isWrongWayTimerRunning = false;
    }

    public void SetFlag(flagType newMode) {

        // blackCross is final until Open resets flagMode. Calls on an inactive HUD are dropped
        // because Unity cannot start a coroutine on an inactive object.
        if (flagMode == flagType.blackCross || gameObject.activeInHierarchy == false) {
            return;
        }

        flagMode = newMode;

        switch (flagMode) {

            case flagType.inactive:
                flagSprite.color = Color.clear;
                flagCrossSprite.color = Color.clear;
            break;

            case flagType.green:
                // The green case leaves the colours to GreenFlagAnim.
                StartCoroutine("GreenFlagAnim");
            break;

            case flagType.black:
                flagSprite.color = blackFlagColor;
                flagCrossSprite.color = Color.clear;
            break;

            case flagType.blackCross:
                flagSprite.color = blackFlagColor;
                flagCrossSprite.color = Color.white;
            break;

        }

    }

    /// <summary>
    /// Runs 8 slow flashes at 0.2 seconds on and 0.2 off (3.2 seconds), then 6 fast flashes at 0.1
    /// and 0.1 (1.2 seconds), then holds green for 3 seconds. That totals 7.4 seconds. Each wait is
    /// followed by a check that ends a loop early if another flag mode has been set.
    /// </summary>
    IEnumerator GreenFlagAnim() {
        flagMode = flagType.green;
        flagSprite.color = greenFlagColor;
        flagCrossSprite.color = Color.clear;

        int slowFlashes = 8;
        int fastFlashes = 6;
        for (int i = 0; i < slowFlashes; i++) {
            flagSprite.color = greenFlagColor;
            yield return Yielders.Get(0.2f);
            if (flagMode != flagType.green) break;
            flagSprite.color = Color.clear;
            yield return Yielders.Get(0.2f);
            if(flagMode != flagType.green) break;
        }
        for (int i = 0; i < fastFlashes; i++) {
            flagSprite.color = greenFlagColor;
            yield return Yielders.Get(0.1f);
            if(flagMode != flagType.green) break;
            flagSprite.color = Color.clear;
            yield return Yielders.Get(0.1f);
            if(flagMode != flagType.green) break;
        }

        flagSprite.color = greenFlagColor;
        yield return Yielders.Get(3f);

        // The sprite is cleared only if the mode is still green, so a flag set during the final 3
        // seconds keeps its colour.
        if(flagMode == flagType.green) {
            flagSprite.color = Color.clear;
        }
    }

    #region BUTTONS

    public void onPauseButton() {
        GameManager.Instance.PauseRace();
    }

    public void onMainCamButton() {
        // cam is assigned from outside and may be null, so every camera button checks it first.
        if (cam != null) {
            cam.nextCam();
        }
    }

    public void onPeekRightButtonDown() {
        if (cam != null) {
            cam.peekRight();
        }
    }

    public void onPeekLeftButtonDown() {
        if (cam != null) {
            cam.peekLeft();
        }
    }

    public void onPeekBackButtonDown() {
        if (cam != null) {
            cam.peekBack();
        }
    }

    public void onPeekButtonUp() {
        if (cam != null) {
            cam.resetPeek();
        }
    }

    public void onAcellPress() {
        throttleInput = 1;
    }

    public void onAcellRelease() {
        throttleInput = 0;
    }

    public void onBrakePress() {
        brakeInput = 1;
        // In arena mode with reverse lookback off, pressing brake also looks backward. Releasing
        // brake always resets the peek.
        if (cam != null && GameManager.Instance.raceMode == RaceMode.arena && GameManager.Instance.settingsMenu.reverseLookback == false) {
            cam.peekBack();
        }
    }

    public void onBrakeRelease() {
        brakeInput = 0;
        if(cam != null) cam.resetPeek();
    }

    public void onSteerLeftPress() {
        steerInput = -1;
    }

    public void onSteerLeftRelease() {
        steerInput = 0;
    }

    public void onSteerRightPress() {
        steerInput = 1;
    }

    public void onSteerRightRelease() {
        steerInput = 0;
    }

    #endregion

}
