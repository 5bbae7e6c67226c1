/*
 * One grid slot card listing a driver. FillSlot paints it from a DriverInfo: name, car number,
 * cosmetic colours, wins for the current track and career points. SetSlotToSearching, SetEmpty and
 * Clear blank it in three ways that differ in background colour, name text and the searching
 * wheel. The prize and DNF setters reuse the wins and points labels for results, and DarkenSlot
 * fades the whole card. Profile photos arrive through OnPlayerDataLoaded while the slot is
 * enabled.
 */
using UnityEngine;

public class UIplayerSlot : MonoBehaviour
{
    public UITexture photoSprite;
    public Texture2D defaultFace;
    public UILabel gridNum;
    public UISprite backgroundSprite;
    public UILabel nameLabel;
    public UILabel numberLabel;
    public UISprite boxSprite;
    public GameObject searchingWheel;

    public Color neutralColor;

    public UILabel winsLabel;
    public UILabel pointsLabel;

    /// <summary>
    /// Compared in OnPlayerDataLoaded; the blanking methods reset it to an empty string.
    /// </summary>
    private string playerId;


    void OnEnable()
    {
        GameServices.OnPlayerDataLoaded += OnPlayerDataLoaded;
    }

    void OnDisable()
    {
        GameServices.OnPlayerDataLoaded -= OnPlayerDataLoaded;
    }

    /// <summary>
    /// Applies a photo only when the loaded id equals playerId. A null photo falls back to
    /// defaultFace, and the tint returns to white in case a blanking method made it clear.
    /// </summary>
    void OnPlayerDataLoaded(GameServices.PlayerData player)
    {
        if (player.playerId == playerId)
        {
            Texture2D newFacePhoto = player.profilePhoto;
            if (newFacePhoto != null)
                photoSprite.mainTexture = newFacePhoto;
            else
                photoSprite.mainTexture = defaultFace;

            photoSprite.color = Color.white;

            Resources.UnloadUnusedAssets();
        }
    }

    public void FillSlot(DriverInfo driver, int slotID)
    {
        // Restores the white tint and default face, undoing Color.clear from the blanking methods
        // and the faded alpha from DarkenSlot.
        photoSprite.color = Color.white;
        photoSprite.mainTexture = defaultFace;
        gridNum.gameObject.SetActive(true);
        numberLabel.gameObject.SetActive(true);
        boxSprite.gameObject.SetActive(true);

        winsLabel.text = driver.GetMultiplayerWinsTextForTrack(GameManager.Instance.trackId);
		pointsLabel.text = driver.allTimeCareerPoints.ToString();

        gridNum.text = (slotID+1).ToString();
        // An empty or null name shows as "DRIVER"; any other name is upper-cased.
        if (string.IsNullOrEmpty(driver.name))
            nameLabel.text = "DRIVER";
        else
            nameLabel.text = driver.name.ToUpper();

        numberLabel.text = driver.cosmeticInfo.number.GetText();
        numberLabel.color = driver.cosmeticInfo.number.fillColor;
        numberLabel.effectColor = driver.cosmeticInfo.number.innerColor;
        // Multi-character numbers use a smaller label, e.g. "7" gets height 94 and "42" gets 60.
        numberLabel.height = driver.cosmeticInfo.number.GetText().Length > 1 ? 60 : 94;

        boxSprite.color = driver.cosmeticInfo.number.outerColor;
        backgroundSprite.color = driver.cosmeticInfo.bodyColor;
        searchingWheel.SetActive(false);


        // Unity's grayscale is 0.299r + 0.587g + 0.114b, so white bodywork (1.0) gets black text
        // while pure red (0.299) gets white text. The number label keeps its own colours.
        if (driver.cosmeticInfo.bodyColor.grayscale > 0.7f)
        {
            nameLabel.color = Color.black;
            gridNum.color = Color.black;
            winsLabel.color = Color.black;
            pointsLabel.color = Color.black;
        }
        else
        {
            nameLabel.color = Color.white;
            gridNum.color = Color.white;
            winsLabel.color = Color.white;
            pointsLabel.color = Color.white;
        }

    }

    /// <summary>
    /// Keeps each widget's RGB and sets alpha to 0.3 on eight widgets. FillSlot resets these
    /// colours, and the blanking methods reset some of them.
    /// </summary>
    public void DarkenSlot()
    {
        Color newColor = new Color();
        float alpha = 0.3f;

        newColor = photoSprite.color;
        newColor.a = alpha;
        photoSprite.color = newColor;

        newColor = nameLabel.color;
        newColor.a = alpha;
        nameLabel.color = newColor;

        newColor = gridNum.color;
        newColor.a = alpha;
        gridNum.color = newColor;

        newColor = winsLabel.color;
        newColor.a = alpha;
        winsLabel.color = newColor;

        newColor = pointsLabel.color;
        newColor.a = alpha;
        pointsLabel.color = newColor;

        newColor = backgroundSprite.color;
        newColor.a = alpha;
        backgroundSprite.color = newColor;

        newColor = boxSprite.color;
        newColor.a = alpha;
        boxSprite.color = newColor;

        newColor = numberLabel.color;
        newColor.a = alpha;
        numberLabel.color = newColor;
    }

    /// <summary>
    /// Neutral background, grey "SEARCHING..." and a spinning wheel; the number, grid number and
    /// box are hidden.
    /// </summary>
    public void SetSlotToSearching()
    {
        playerId = string.Empty;
        photoSprite.color = Color.clear;
        gridNum.gameObject.SetActive(false);
        numberLabel.gameObject.SetActive(false);
        boxSprite.gameObject.SetActive(false);

        backgroundSprite.color = neutralColor;

        nameLabel.text = "SEARCHING...";
        nameLabel.color = Color.gray;
        winsLabel.text = string.Empty;
        pointsLabel.text = string.Empty;
        gridNum.text = string.Empty;
        searchingWheel.SetActive(true);
    }

    /// <summary>
    /// Like searching but with no name text and no wheel; the name label's colour is left as it
    /// was.
    /// </summary>
    public void SetEmpty()
    {
        playerId = string.Empty;
        photoSprite.color = Color.clear;
        gridNum.gameObject.SetActive(false);
        numberLabel.gameObject.SetActive(false);
        boxSprite.gameObject.SetActive(false);

        backgroundSprite.color = neutralColor;

        nameLabel.text = string.Empty;
        winsLabel.text = string.Empty;
        pointsLabel.text = string.Empty;
        gridNum.text = string.Empty;
        searchingWheel.SetActive(false);
    }

    /// <summary>
    /// Differs from SetEmpty only in making the background transparent instead of neutralColor.
    /// </summary>
    public void Clear()
    {
        playerId = string.Empty;
        photoSprite.color = Color.clear;
        gridNum.gameObject.SetActive(false);
        numberLabel.gameObject.SetActive(false);
        boxSprite.gameObject.SetActive(false);
        backgroundSprite.color = Color.clear;

        nameLabel.text = string.Empty;
        winsLabel.text = string.Empty;
        pointsLabel.text = string.Empty;
        gridNum.text = string.Empty;
        searchingWheel.SetActive(false);
    }

    public void setPrize(int prize, int points)
    {
        // No group separators here, e.g. 1500 shows "$1500".
        winsLabel.text = "$" + prize.ToString();
        pointsLabel.text = "+" + points.ToString();
    }

    public void setChampPrize(int cash, int points)
    {
        // A zero cash prize shows "-" instead of "$0".
        if (cash == 0)
            winsLabel.text = "-";
        else
            winsLabel.text = "$" + cash.ToString();

        pointsLabel.text = "+" + points.ToString();
    }

    public void setArenaPrize(float time, int points)
    {
        winsLabel.text = FormatTime(time);
        pointsLabel.text = "+" + points.ToString();
    }

    public void SetToArenaWrecked(float time, int points)
    {
        winsLabel.text = "DNF";
        winsLabel.text = FormatTime(time);
        pointsLabel.text = "+" + points.ToString();
    }

    /// <summary>
    /// Results text goes in the points label and the wins label is emptied.
    /// </summary>
    public void SetToDNF() {
        pointsLabel.text = "DNF";
        winsLabel.text = string.Empty;
    }

    public void SetToDQ()
    {
        pointsLabel.text = "DISQUALIFIED";
        winsLabel.text = string.Empty;
    }

    /// <summary>
    /// Builds the time from TimeSpan parts. 83.47 s is 1 min, 23 s and 470 ms, and 470 / 100
    /// truncates to 4, giving "01:23.4". Minutes is the minutes component only, so 3725 s gives
    /// "02:05.0". Zero or negative input returns "0:00.0".
    /// </summary>
    private string FormatTime(float TimeValue)
    {
        string newLabelText = "0:00.0";

        if (TimeValue > 0f)
        {
            System.TimeSpan timeSpan = System.TimeSpan.FromSeconds(TimeValue);

            float minutes;
            float seconds;
            string tenths;

            minutes = timeSpan.Minutes;
            seconds = timeSpan.Seconds;
            tenths = (timeSpan.Milliseconds / 100).ToString();

            newLabelText = minutes.ToString("00") + ":" + seconds.ToString("00") + "." + tenths;
        }

        return newLabelText;
    }
}
