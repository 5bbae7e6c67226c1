/*
 * Shows the championship results screen after a race. Open resets and plays the checkered-flag
 * tween, places the elimination line for currentRound, fades the car audio, starts the crowd
 * sounds and sets the banner, heading and standing text for the won-season, qualified or
 * eliminated case. Slots are then filled one racer at a time through AddIfActive or all at once
 * through Refresh, which the checkered-flag button calls before revealing the results; both put
 * standing n in slot n − 1 and darken the slots past the round's cut.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIChampResults : MonoBehaviour {
    public GameManager gm;
    public TweenAlpha tween;
    /// <summary>
    /// Set in Open from RaceManager.Instance; Refresh reads RegisteredRacers from it, so Open has
    /// to run first.
    /// </summary>
    private RaceManager raceManager;
    [HideInInspector]
	public int currentRound;
    [HideInInspector]
    public int currentSeason;
    public TweenAlpha checkeredFlag;

	public UILabel standingLabel;
	public UILabel prizeLabel;

    public UITexture winnerSprite;
    public UITexture loserSprite;
    public UILabel bannerLabel;
    public UISprite bannerSprite;

    public UIPanel raceResultsPanel;
	public UIEliminationLine eliminationLine;

    public UILabel raceResultsHeading;
    public UIplayerSlot[] slots;

    //ad
    public GameObject watchAdBanner;


    public void Open(int standing, bool eliminated, bool wonSeason)
    {
        watchAdBanner.SetActive(true);
        NGUITools.SetActive(this.gameObject, true);
        NGUITools.SetActive(checkeredFlag.gameObject, true);
        raceResultsPanel.alpha = 0;
        checkeredFlag.value = 0;
        checkeredFlag.Play(true);

        raceManager = RaceManager.Instance;
        eliminationLine.MoveTo(currentRound);

        if (GameManager.Instance.championship.playerCar != null)
        {
            GameManager.Instance.championship.playerCar.GetComponent<VehicleAudio>().FadeOutAll();
        }

        // Plays the checkered-flag sound, then half a second later a winner or loser crowd sound.
        StartCoroutine("doAudioSequence", eliminated);

        //set win or lose states
        if (!eliminated)
        {
            // The won-season case shows the stored season minus one, e.g. a championshipSeason of
            // 4 gives "WINNER SEASON 3", while the other two cases show the stored number.
            if (wonSeason)
            {
                GameManager.Instance.confetti.OpenAsWinner();

                prizeLabel.alpha = 1;
                winnerSprite.alpha = 1;
                loserSprite.alpha = 0;
                bannerLabel.text = "WINNER SEASON " + (GameManager.Instance.playerSettings.championshipSeason - 1);

                raceResultsHeading.text = "CHAMPIONSHIP SEASON " + (GameManager.Instance.playerSettings.championshipSeason - 1) + "  RACE " + currentRound + " OF 5";

                // Only this case makes prizeLabel visible and counts the prize up in it.
                StartCoroutine("PrizeMoneyAnim", GameManager.Instance.championship.prize);
            }
            else
            {
                GameManager.Instance.confetti.OpenAsWinner();

                prizeLabel.alpha = 0;
                winnerSprite.alpha = 0;
                loserSprite.alpha = 1;
                bannerLabel.text = "QUALIFIED FOR NEXT RACE";

                raceResultsHeading.text = "CHAMPIONSHIP SEASON " + GameManager.Instance.playerSettings.championshipSeason + "  RACE " + currentRound + " OF 5";
            }

            bannerSprite.alpha = 1;
        }
        else
        {
            GameManager.Instance.confetti.OpenAsLoser();
            prizeLabel.alpha = 0;
            winnerSprite.alpha = 0;
            loserSprite.alpha = 1;
            bannerLabel.text = " ";
            bannerSprite.alpha = 0;
            raceResultsHeading.text = "CHAMPIONSHIP SEASON " + GameManager.Instance.playerSettings.championshipSeason + "  RACE " + currentRound + " OF 5";
        }

        standingLabel.text = getStandingText(standing);
    }

    public void Close()
    {
        tween.ResetToBeginning();
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.SetActive(checkeredFlag.gameObject, false);
    }

    /// <summary>
    /// Hides the label for 0.6 s, then counts up in about 80 steps of 0.025 s: a prize of 4000 adds
    /// 50 per step and takes about 2 s. The step is at least 1, so a prize of 30 counts in 30
    /// steps, and a prize of 0 skips the loop.
    /// </summary>
    IEnumerator PrizeMoneyAnim(int totalCash) {
        var cachedColor = prizeLabel.color;
        prizeLabel.color = Color.clear;
        yield return Yielders.Get(0.6f);
        prizeLabel.color = cachedColor;
        float intervals = 80;
        float _cashPerFrame = totalCash / intervals;
        if(_cashPerFrame < 1) _cashPerFrame = 1;
        int cashPerFrame = Mathf.RoundToInt(_cashPerFrame);
        int currentCash = 0;
        AudioController.Play("Coins27");
        // Rounding the step can carry the count past the total, e.g. 4010 gives steps of 50 that
        // reach 4050 before the loop ends.
        while (currentCash < totalCash) {
            currentCash += cashPerFrame;
            prizeLabel.text = "$" + currentCash.ToString("N0");
            yield return Yielders.Get(0.025f);
        }
        //ensure we get to prizemoney
        AudioController.Stop("Coins27");
        AudioController.Play("Cash Register");
        prizeLabel.text = "$" + totalCash.ToString("N0");
	}

    /// <summary>
    /// Ordinal text: 1, 2 and 3 get st, nd and rd, and any other value gets th, e.g. 4 gives "4th".
    /// </summary>
    string getStandingText(int standing)
    {
        string standingString = string.Empty;

        if (standing == 1)
        {
            standingString = "1st";
        }
        else if (standing == 2)
        {
            standingString = "2nd";
        }
        else if (standing == 3)
        {
            standingString = "3rd";
        }
        else
        {
            standingString = standing.ToString() + "th";
        }

        return standingString;
    }

    IEnumerator doAudioSequence(bool eliminated)
    {
        AudioController.Play("CHECKEREDOUT_GREATJOB");
        yield return Yielders.Get(0.5f);
        if (eliminated)
        {
            AudioController.Play("crowd loser");
        }
        else
        {
            AudioController.Play("crowd winner");
        }
    }

    /// <summary>
    /// Coroutines cannot start on an inactive GameObject, so racers reported while the screen is
    /// hidden are skipped here; Refresh later rebuilds every slot from the registered racers.
    /// </summary>
    public void AddIfActive(RacerInfo racer)
    {
        if (this.gameObject.activeInHierarchy)
        {
            StartCoroutine(Add(racer));
        }
    }

    /// <summary>
    /// Reads the racer's standing one frame later; standing n fills slot n − 1, and standings past
    /// the slot count leave the slots untouched.
    /// </summary>
    IEnumerator Add(RacerInfo racer)
    {
        yield return null;
        
        int standing = racer.standing;
        int slotID = standing - 1;

        if (slotID < slots.Length)
        {
            UIplayerSlot slot = slots[slotID];
            slot.FillSlot(racer.driver, slotID);

            if (racer.DQ)
            {
                slot.SetToDQ();
            }
            else if (racer.DNF)
            {
                slot.SetToDNF();
            }
            else
            {
                int cash = 0;
                int points = Prizes.GetPoints(racer.lapStandings);

                // Only the round-5 winner receives the championship prize and bonus points; every
                // other finisher gets zero cash plus its lap-standing points.
                if (standing == 1 && currentRound == 5)
                {
                    cash += GameManager.Instance.championship.prize;
                    points += GameManager.Instance.championship.pointsBonus;
                }

                slot.setChampPrize(cash, points);
            }
        }

        DarkenSlots(currentRound);
    }

    /// <summary>
    /// Darkens slots from index start through 7, with start falling from 5 in round 1 to 1 in round
    /// 5; round 3 darkens slots 3–7 and leaves the top three bright. A round outside 1–5 keeps
    /// start at 0 and darkens all eight, and slots needs at least eight entries.
    /// </summary>
    void DarkenSlots(int round)
    {
        int start = 0;

        if (round == 1)
        {
            start = 5;
        }
        else if (round == 2)
        {
            start = 4;
        }
        else if (round == 3)
        {
            start = 3;
        }
        else if (round == 4)
        {
            start = 2;
        }
        else if (round == 5)
        {
            start = 1;
        }

        for (int i = start; i < 8; i++)
        {
            slots[i].DarkenSlot();
        }
    }

    /// <summary>
    /// Rebuilds the slots from RegisteredRacers: DQ and DNF racers get their marks, finished racers
    /// get points and, for the round-5 winner, the prize, and unfinished racers leave their slot
    /// empty.
    /// </summary>
    public void Refresh()
    {
        List<RacerInfo> racers = raceManager.RegisteredRacers;
        int count = 0;

        for (count = 0; count < racers.Count; count++)
        {
            RacerInfo racer = racers[count];
            int standing = racer.standing;
            int slotID = standing - 1;

            if (slotID < slots.Length)
            {
                UIplayerSlot slot = slots[slotID];

                if (racer.DQ)
                {
                    slot.FillSlot(racer.driver, slotID);
                    slot.SetToDQ();
                }
                else if (racer.DNF)
                {
                    slot.FillSlot(racer.driver, slotID);
                    slot.SetToDNF();
                }
                else if (racer.RacerFinished)
                {
                    slot.FillSlot(racer.driver, slotID);
                    int cash = 0;

                    int points = Prizes.GetPoints(racer.lapStandings);

                    if (standing == 1 && currentRound == 5)
                    {
                        cash += GameManager.Instance.championship.prize;
                        points += GameManager.Instance.championship.pointsBonus;
                    }

                    slot.setChampPrize(cash, points);
                }
                else
                {
                    slot.SetEmpty();
                }
            }
            
        }

        // Here count equals the number of racers, so the slots from that index to 7 are emptied,
        // e.g. with 6 racers slots 6 and 7 are cleared.
        for (int i = count; i < 8; i++)
        {
            slots[i].SetEmpty();
        }

        DarkenSlots(currentRound);
    }

    /// <summary>
    /// Clears every slot, then marks the first count slots as empty placeholders.
    /// </summary>
    public void SetEmptySlots(int count)
    {
        ClearSlots();

        for (int i = 0; i < count; i++)
        {
            slots[i].SetEmpty();
        }
    }

    void ClearSlots()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].Clear();
        }
    }

    /// <summary>
    /// Fills the slots, plays the checkered-flag tween in reverse and plays the results tween
    /// forward.
    /// </summary>
    public void OnCheckeredFlagButton()
	{
        Refresh();
        checkeredFlag.Play(false);
		tween.Play(true);
	}

    /// <summary>
    /// Either crowd sound may be playing depending on the outcome, so both are stopped before
    /// leaving the race.
    /// </summary>
    public void OnRaceResultsButton()
    {
		AudioController.Stop("crowd winner");
		AudioController.Stop("crowd loser");
        GameManager.Instance.championship.LeaveRace();
    }
}
