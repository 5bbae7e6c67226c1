/*
 * Shows the end-of-race results screen for a multiplayer race. Open sets up the checkered flag,
 * the standing text, the winner or loser art and win banner, and starts two coroutines: one counts
 * the prize money up on a label, and one plays the finish voice followed by a crowd loop. Open
 * stores the RaceManager instance that Refresh later reads, so Open has to run before Refresh or
 * OnContinueButton. Slots are addressed by standing minus one, either one racer at a time through
 * AddIfActive or for all registered racers at once through Refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class UIraceResults : MonoBehaviour {

    public GameManager gm;

    public TweenAlpha tween;
    public UIPanel panel;
    public TweenAlpha checkeredFlag;
    public UIplayerSlot[] slots;

    /// <summary>
    /// Assigned only in Open; Refresh dereferences it.
    /// </summary>
    RaceManager raceManager;
    public UILabel standingLabel;
    public UILabel prizeLabel;
    public UITexture winnerSprite;
    public UITexture loserSprite;
    public UILabel bannerLabel;
    public UISprite bannerSrite;
    public GameObject watchAdBanner;

    public void Open(int standing, List<int> lapStandings) {
        watchAdBanner.SetActive(true);
        raceManager = RaceManager.Instance;
        NGUITools.SetActive(gameObject, true);
        // The results panel is hidden while the flag tween is rewound to 0 and played forward, so
        // the flag is what shows first.
        panel.alpha = 0;
        NGUITools.SetActive(checkeredFlag.gameObject, true);
        checkeredFlag.value = 0;
        checkeredFlag.Play(true);

        // Started by name with the standing as its one argument; the crowd clip it plays is
        // stopped in OnExitButton.
        StartCoroutine("doAudioSequence",standing);
        if (GameManager.Instance.multiplayer.playerCar!=null) {
            GameManager.Instance.multiplayer.playerCar.GetComponent<VehicleAudio>().FadeOutAll();
        }

        //Prize Money Display
        int cash =GameManager.Instance.multiplayer.GetTotalCashPrize(lapStandings);

        // Cash is computed from lapStandings by the multiplayer manager; the coroutine counts the
        // label up to it.
        StartCoroutine("PrizeMoneyAnim", cash);

        standingLabel.text=getStandingText(standing);
        //Winner lose section
        if (standing==1) {
            // Winner
            winnerSprite.alpha=1;
            loserSprite.alpha=0;
            //confetti
            GameManager.Instance.confetti.OpenAsWinner();
            // The win count on the banner is read per track: trackId 0 to 4 maps to the five
            // stored counters, and any other id leaves it at 0.
            int mpWins = 0;
            var trackId = GameManager.Instance.trackId;
            if (trackId == 0) {
                mpWins = GameManager.Instance.playerSettings.mpWinsTrack1;
            }
            else if (trackId == 1) {
                mpWins = GameManager.Instance.playerSettings.mpWinsTrack2;
            }
            else if (trackId == 2) {
                mpWins = GameManager.Instance.playerSettings.mpWinsTrack3;
            }
            else if (trackId == 3) { 
                mpWins = GameManager.Instance.playerSettings.mpWinsTrack4;
            }
            else if (trackId == 4) { 
                mpWins = GameManager.Instance.playerSettings.mpWinsTrack5;
            }

            string winsText = " WIN!";
            // Plural only above 1: a count of 1 gives "1 WIN!", a count of 3 gives "3 WINS!".
            if (mpWins > 1) {
                winsText = " WINS!";
            }

            bannerLabel.text = mpWins.ToString() + winsText;
            bannerLabel.alpha = 1;
            bannerSrite.alpha = 1;
        }
        else {
            // Loser
            winnerSprite.alpha=0;
            loserSprite.alpha=1;
            //confetti
            GameManager.Instance.confetti.OpenAsLoser();
            bannerLabel.alpha=0f;
            bannerSrite.alpha = 0;
        }
    }

    /// <summary>
    /// Rewinds the tween to its start, then hides the menu.
    /// </summary>
    public void Close() {
        tween.ResetToBeginning();
        NGUITools.SetActive(this.gameObject, false);
    }

    /// <summary>
    /// Hides the label for 0.6 s, then counts up in steps of 0.025 s while a coin sound plays, and
    /// finishes on the exact total with a register sound.
    /// </summary>
    IEnumerator PrizeMoneyAnim(int totalCash) {        
        Color cachedColor = prizeLabel.color;
        //Make Counter Text invisible for delay
        prizeLabel.color = Color.clear;
        
        yield return Yielders.Get(0.6f);

        //Reset Counter Text visibility
        prizeLabel.color = cachedColor;

        AudioController.Play("Coins27");

        float intervals = 80f;
        // Step is total/80, raised to at least 1 and rounded: 10,000 gives 125, so 80 steps (2 s);
        // 50 gives 0.625, raised to 1, so 50 steps; a total of 0 skips the loop and shows "$0".
        float _cashPerFrame = totalCash / intervals;

        if (_cashPerFrame < 1)
            _cashPerFrame = 1;
        int cashPerFrame = Mathf.RoundToInt(_cashPerFrame);
        int currentCash = 0;

        //Coutner animation
        while (currentCash < totalCash) {
            // The last step can pass the total, e.g. 1,010 with step 13 reaches 1,014 after 78
            // steps; the assignment after the loop resets the label to the exact total.
            currentCash += cashPerFrame;
            prizeLabel.text = "$" + currentCash.ToString("N0");
            yield return Yielders.Get(0.025f);
        }

        AudioController.Stop("Coins27");
        AudioController.Play("Cash Register");

        //Applying total amount once counter animation is finish
        prizeLabel.text = "$" + totalCash.ToString("N0");
    }

    /// <summary>
    /// Ordinal suffix for 1 to 3, otherwise the number plus "th", e.g. 5 gives "5th".
    /// </summary>
    string getStandingText(int standing) {

        string standingText = string.Empty;

        if (standing == 1) {
            standingText = "1st";
        }
        else if (standing == 2) {
            standingText = "2nd";
        }
        else if (standing == 3) {
            standingText = "3rd";
        }
        else {
            standingText = standing.ToString() + "th";
        }

        return standingText;

    }

    /// <summary>
    /// Voice line first, then after 0.5 s the winner crowd for standing 1 or the loser crowd for
    /// any other standing.
    /// </summary>
    IEnumerator doAudioSequence(int standing) {

        AudioController.Play("CHECKEREDOUT_GREATJOB");

        yield return Yielders.Get(0.5f);

        if (standing==1) {
            AudioController.Play("crowd winner");
        }
        else {
            AudioController.Play("crowd loser");
        }
    }

    /// <summary>
    /// Ignored while the menu is hidden; otherwise the slot update runs as a coroutine.
    /// </summary>
    public void AddIfActive(RacerInfo racer) {
        if (!gameObject.activeInHierarchy) {
            return;
        }

        StartCoroutine(Add(racer));
    }

    IEnumerator Add(RacerInfo racer) {
        Debug.Log("adding racer to race-results menu...");
        // Waits one frame, so standing and the DQ/DNF flags are read a frame after AddIfActive was
        // called, not at that moment.
        yield return null;
        var standing = racer.standing;
        var slotID = standing - 1;
        // Racers whose standing is past the last slot are not shown, e.g. standing 9 with 8 slots
        // gives index 8 and is skipped.
        if (slotID < slots.Length) {
            var slot = slots[slotID];
            //driver is null for DQ racers sometimes
            slot.FillSlot(racer.driver, slotID);

            // DQ is checked before DNF, so a racer with both flags shows as DQ, and neither case
            // gets a prize.
            if (racer.DQ) {
                slot.SetToDQ();
                yield break;
            }
            if (racer.DNF) {
                slot.SetToDNF();
                yield break;
            }

            int cash=GameManager.Instance.multiplayer.GetTotalCashPrize(racer.lapStandings);
            int points = Prizes.GetPoints(racer.lapStandings);

            slot.setPrize(cash, points);
        }
    }

    /// <summary>
    /// Rebuilds the slots from RaceManager's registered racers, placing each by standing minus one
    /// rather than by list order; racers still running get an empty placeholder.
    /// </summary>
    public void Refresh() {
        var multiplayerRacers = raceManager.RegisteredRacers;
        var numRacers = multiplayerRacers.Count;

        int racerIndex = 0;
        for (racerIndex = 0; racerIndex < numRacers; racerIndex++) {
            var racer = multiplayerRacers[racerIndex];

            var currentStanding = racer.standing;
            var globalSlotID = currentStanding - 1;

            // Only add first 8 competetors to race-results
            if (globalSlotID < slots.Length) {
                //driver is null for DQ racers sometimes
                var slot = slots[globalSlotID];

                if (racer.DQ) {
                    slot.FillSlot(racer.driver, globalSlotID);
                    slot.SetToDQ();
                    continue;
                }
                if (racer.DNF) {
                    slot.FillSlot(racer.driver, globalSlotID);
                    slot.SetToDNF();
                    continue;
                }

                if (racer.RacerFinished) {
                    slot.FillSlot(racer.driver, globalSlotID);
                    int cash=GameManager.Instance.multiplayer.GetTotalCashPrize(racer.lapStandings);

                    int points = Prizes.GetPoints(racer.lapStandings);
                    slot.setPrize(cash, points);

                }
                else {
                    slot.SetEmpty();
                }

            }

        }
        // racerIndex equals the racer count here, so with 3 racers slot indices 3 to 7 are
        // emptied; with 8 or more racers this loop does nothing.
        for (int j = racerIndex; j < 8; j++) {
            slots[j].SetEmpty();
        }
    }

    /// <summary>
    /// Resets every slot with Clear, then marks the first count slots as empty placeholders.
    /// </summary>
    public void SetEmptySlots(int count) {
        ClearSlots();
        for (int i = 0; i < count; i++) {
            slots[i].SetEmpty();
        }
    }

    private void ClearSlots() {
        for (int i = 0; i < slots.Length; i++) {
            slots[i].Clear();
        }
    }

    /// <summary>
    /// Refreshes the slots first; in qualify mode it leaves the solo race, otherwise it plays the
    /// flag tween backwards, plays the main tween forward and refreshes the header.
    /// </summary>
    public void OnContinueButton() {
        Refresh();
        if (GameManager.Instance.raceMode == RaceMode.qualify) {
            GameManager.Instance.LeaveSoloRace();
        }
        else {
            checkeredFlag.Play(false);
            tween.Play(true);
            GameManager.Instance.header.Refresh();
        }
    }

    /// <summary>
    /// Stops whichever crowd clip doAudioSequence started before leaving the multiplayer race.
    /// </summary>
    public void OnExitButton() {
        AudioController.Stop("crowd winner");
        AudioController.Stop("crowd loser");
        GameManager.Instance.multiplayer.LeaveRace();
    }
}
