/*
 * Shows the single-player race results: Open fades in a checkered flag, counts the prize money up,
 * plays finish audio and sets the winner or loser art, a mode-dependent heading and banner, and
 * the standing text. The results panel stays transparent until OnCheckeredFlagButton refreshes the
 * slots and cross-fades the flag out and the panel in. Slots are filled by standing minus one,
 * either one racer at a time through AddIfActive or all at once from RaceManager's registered
 * racers through Refresh. Fades use ZestKit property tweens, and the heading and banner text come
 * from the current track's selected single-player mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31.ZestKit;

public class UIspResults : MonoBehaviour {

    /// <summary>
    /// Backing field for panel, looked up lazily.
    /// </summary>
    UIPanel _panel;

    public UIPanel checkeredFlag;

    public UILabel standingLabel;
    public UILabel prizeLabel;
    public UITexture winnerSprite;
    public UITexture loserSprite;
    public UILabel bannerLabel;
    public UISprite bannerSprite;
    public GameObject ConfettiTexture;
    public GameObject adsBanner;
    public UILabel raceResultsHeading;

    public UIplayerSlot[] slots;

    /// <summary>
    /// Fetches the UIPanel on this object on first use and reuses it afterwards; while the result
    /// is null it is looked up again on each access.
    /// </summary>
    UIPanel panel {
        get {
            if (_panel == null) {
                _panel = GetComponent<UIPanel>();
            }
            return _panel;
        }
    }

    public void Open(int standing) {
        adsBanner.SetActive(true);
        gameObject.SetActive(true);

        //Hide Race Restulst menu
        panel.alpha = 0;

        //Clear Checkered Flag Animation
        checkeredFlag.alpha = 0;
        // The flag is made transparent, activated and then faded to full alpha over 0.5 s.
        checkeredFlag.gameObject.SetActive(true);
        checkeredFlag.floatPropertyTo("alpha", 0f, 1f, 0.5f).start();

        if (GameManager.Instance.singlePlayer.playerCar != null) {
            GameManager.Instance.singlePlayer.playerCar.GetComponent<VehicleAudio>().FadeOutAll();
        }

        // Prize for this standing, with 0 as the second argument; the slot prizes below pass -1
        // instead.
        int cash = GameManager.Instance.singlePlayer.getPrizeMoney(standing, 0);

        // The coroutine runs up to its first yield right away, so it caches the label colour
        // before the alpha lines below set it to 0; restoring that cached colour after 0.6 s makes
        // the count visible again.
        StartCoroutine("PrizeMoneyAnim", cash);

        ConfettiTexture.SetActive(true);
        // Winner lose section
        if (standing == 1) {
            // Winner
            StartCoroutine("doAudioSequence",true);
            GameManager.Instance.confetti.OpenAsWinner();
            prizeLabel.alpha = 0f;
            winnerSprite.alpha = 1;
            loserSprite.alpha = 0;
            bannerLabel.text = bannerWinnerText;
            bannerSprite.alpha = 1;
        }
        else {
            // Loser
            StartCoroutine("doAudioSequence",false);
            GameManager.Instance.confetti.OpenAsLoser();
            prizeLabel.alpha = 0f;
            winnerSprite.alpha = 0;
            loserSprite.alpha = 1;
            bannerLabel.text = " ";
            bannerSprite.alpha = 0;
        }
        raceResultsHeading.text = headingText;
        standingLabel.text = getStandingText(standing);
    }

    public void Close() {
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.SetActive(checkeredFlag.gameObject, false);
    }

    /// <summary>
    /// Same count-up as the multiplayer results: hidden for 0.6 s, then steps of 0.025 s with a
    /// coin sound, then the exact total with a register sound.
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
        // Step is total/80, raised to at least 1 and rounded: 8,000 gives 100 per step; 40 gives
        // 0.5, raised to 1, so 40 steps; a total of 0 skips straight to "$0".
        float _cashPerFrame = totalCash / intervals;

        if (_cashPerFrame < 1)
            _cashPerFrame = 1;
        int cashPerFrame = Mathf.RoundToInt(_cashPerFrame);
        int currentCash = 0;

        //Coutner animation
        while (currentCash < totalCash) {
            // The last step may overshoot the total; the assignment after the loop replaces it
            // with the exact amount.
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
    /// Ordinal text, e.g. 2 gives "2nd" and 6 gives "6th".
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
    /// Voice line, a 0.5 s pause, then the winner or loser crowd; OnRaceResultsButton stops both
    /// crowd clips.
    /// </summary>
    IEnumerator doAudioSequence(bool winner) {
        AudioController.Play("CHECKEREDOUT_GREATJOB");

        yield return Yielders.Get(0.5f);

        if (winner) {
            AudioController.Play("crowd winner");
        }
        else {
            AudioController.Play("crowd loser");
        }
    }

    /// <summary>
    /// Heading for the current track's selected mode: ladder, endurance or regulation; any other
    /// mode gives an empty string.
    /// </summary>
    string headingText {
        get {

            var trackId = GameManager.Instance.trackId;
            var track = GameManager.Instance.tracks[trackId];

            string header = string.Empty;

            switch (track.spSelectedMode) {
                case SinglePlayerManager.Mode.ladder:
                    header = "LADDER RACE";
                break;
                case SinglePlayerManager.Mode.endurance:
                    header = "ENDURANCE RACE";
                break;
                case SinglePlayerManager.Mode.regulation:
                    header = "REGULATION RACE";
                break;
            }

            return header;
        }
    }

    /// <summary>
    /// Ladder and endurance append the track's level for that mode, e.g. ladder level 3 gives
    /// "WINNER LEVEL 3"; regulation gives "WINNER"; other modes give an empty string.
    /// </summary>
    string bannerWinnerText {
        get {

            var trackId = GameManager.Instance.trackId;
            var track = GameManager.Instance.tracks[trackId];

            string bannerText = string.Empty;

            switch (track.spSelectedMode) {
                case SinglePlayerManager.Mode.ladder:
                    bannerText = "WINNER LEVEL " + track.ladderLevel.ToString();
                break;
                case SinglePlayerManager.Mode.endurance:
                    bannerText = "WINNER LEVEL " + track.enduranceLevel.ToString();
                break;
                case SinglePlayerManager.Mode.regulation:
                    bannerText = "WINNER";
                break;
            }

            return bannerText;
        }
    }

    /// <summary>
    /// Fills the racer's slot at once, with no frame wait, and only while the menu is active;
    /// standings past the last slot are skipped.
    /// </summary>
    public void AddIfActive(RacerInfo racer) {
        if (!gameObject.activeInHierarchy) {
            return;
        }

        var standing = racer.standing;
        var slotID = standing - 1;
        if (slotID < slots.Length) {
            var slot = slots[slotID];
            //driver is null for DQ racers sometimes
            slot.FillSlot(racer.driver, slotID);

            // DQ takes precedence over DNF, and neither shows a prize.
            if (racer.DQ) {
                slot.SetToDQ();
                return;
            }
            if (racer.DNF) {
                slot.SetToDNF();
                return;
            }
            {
                // Prize for this standing with -1 as the second argument, unlike Open, which
                // passes 0.
                int cash = GameManager.Instance.singlePlayer.getPrizeMoney(standing, -1);
                int points = Prizes.GetPoints(racer.lapStandings);

                slot.setPrize(cash, points);
            }
        }

    }

    /// <summary>
    /// Rebuilds slots by standing, passing each racer's slot index to FillSlot.
    /// </summary>
    public void Refresh() {

        // Reads RaceManager.Instance directly, so this Refresh does not depend on Open having run
        // first.
        var racers = RaceManager.Instance.RegisteredRacers;
        var numRacers = racers.Count;

        int racerIndex = 0;
        for (racerIndex = 0; racerIndex < numRacers; racerIndex++) {
            var racer = racers[racerIndex];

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
                // Only finished racers get a name and prize; a racer still running leaves its slot
                // as an empty placeholder.
                if (racer.RacerFinished) {
                    slot.FillSlot(racer.driver, globalSlotID);

                    int cash = GameManager.Instance.singlePlayer.getPrizeMoney(currentStanding, -1);

                    int points = Prizes.GetPoints(racer.lapStandings);
                    slot.setPrize(cash, points);
                }
                else {
                    slot.SetEmpty();
                }
            }
        }
        // racerIndex is now the racer count, so with 5 racers slot indices 5 to 7 are emptied; 8
        // or more racers skip this loop.
        for (int j = racerIndex; j < 8; j++) {
            slots[j].SetEmpty();
        }
    }

    /// <summary>
    /// Clear resets all slots, then the first count slots are set to empty placeholders.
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
    /// Refreshes the slots, then over 0.3 s fades the flag out and fades the results panel in from
    /// 0.
    /// </summary>
    public void OnCheckeredFlagButton() {
        Refresh();
        checkeredFlag.floatPropertyTo("alpha", 1f, 0f, 0.3f).start();
        panel.floatPropertyTo("alpha", 0f, 1f, 0.3f).start();
    }

    /// <summary>
    /// Stops the crowd clips before leaving the single-player race.
    /// </summary>
    public void OnRaceResultsButton() {
        AudioController.Stop("crowd winner");
        AudioController.Stop("crowd loser");
        GameManager.Instance.singlePlayer.LeaveRace();
    }
}
