/*
 * Runs the paint shop: the player edits a cloned copy of their cosmetics (paintshopCosmetics), and
 * the real settings change only in Close. The side buttons pick a modeType. Pressing a button
 * again steps its id forward, while the swatch and sticker strips write the centred or clicked
 * item back into the copy. Every change ends in Refresh, which repaints the showroom car, header,
 * number buttons and mode buttons, and shows the matching strip. Init must run once before the
 * first Open because it builds both strips, and Close applies the copy, saves and returns to the
 * main menu.
 */
using UnityEngine;
using TABS.Databases.Stickers;

public class UIPaintshop : MonoBehaviour
{
    /// <summary>
    /// Selects what the strips edit: the four colour modes share the swatch strip and write
    /// different ids of the copy, while hoodStickers switches to the sticker strip.
    /// </summary>
    public enum modeType
    {
        bodyColor,
        fill,
        innerBorder,
        outerBorder,
        hoodStickers
    }
    
    public UISprite teamColorBtnSprite;
	public UISprite hoodStickerBtnSprite;
    public UISprite fillColorBtnSprite;
    public UISprite innerBorderBtnSprite;
    public UISprite outerBorderBtnSprite;
    public Transform teamColorBtn;
    public Transform hoodStickerBtn;
    public Transform fillColorBtn;
    public Transform innerBorderBtn;
    public Transform outerBorderBtn;
    public UInumberButton numAbtn;
    public UInumberButton numBbtn;
    public UInumberButton numCbtn;
    public UIButton purchaseButton;
    public UILabel purchaseBtnLabel;
    
    public UIPaintshopSwatches swatches;
    public UIPaintshopStickers stickers;
    public UILabel subheading;
    public UItapToZoomMenu  menu;
    /// <summary>
    /// Scale factor for the four mode buttons that are not active; the active one is drawn at
    /// Vector3.one, so a value below 1 shrinks the others.
    /// </summary>
    public float unselectedScale;
    
    private modeType _mode;
    public modeType mode
    {
        set { _mode = value; }
        get { return _mode; }
    }

	static GameManager gm { get { return GameManager.Instance; } }
    /// <summary>
    /// Working copy edited by this screen and by both strips; it is null after Close until the next
    /// Open.
    /// </summary>
    public CosmeticData paintshopCosmetics { get; set; }
    /// <summary>
    /// Reads the copy, so it only works while paintshopCosmetics is set and hoodStickerId is a
    /// valid index into the hood list.
    /// </summary>
    private StickerData paintshopSticker { get { return StickerDatabase.Instance.hoods[paintshopCosmetics.hoodStickerId]; } }
    
    private void OnEnable()
    {
        // The DemoRace camera is off while the paint shop is active; OnDisable turns it back on,
        // so the SetActive(false) in Close restores it.
        DemoRace.SetCameraActive(false);
    }

    private void OnDisable()
    {
        DemoRace.SetCameraActive(true);
    }
    
    private void Update()
    {
        // exit this menu on ESC unless the buy cash dialog is open
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // ESC is ignored while the buy-cash dialog is showing, so that dialog keeps the key
            // and this screen stays open.
            bool buyCashIsActive = GameManager.Instance.buyCash.gameObject.activeInHierarchy;
            if (!buyCashIsActive)
            {
                onHomeButton();
            }
        }
    }
    
	// first open
	public void Init()
	{
		// The clone must exist before stickers.BuildMenu, whose JumpToSelection reads
		// hoodStickerId through GameManager.Instance.paintshop.
		paintshopCosmetics = GameManager.Instance.playerSettings.cosmeticInfo.Clone();
		GameManager.Instance.paintshop.mode = UIPaintshop.modeType.bodyColor;
        swatches.BuildMenu();                   // call once
		this.stickers.BuildMenu();						// call once
	}
    
    public void Open()
    {
        paintshopCosmetics = GameManager.Instance.playerSettings.cosmeticInfo.Clone();
        mode = UIPaintshop.modeType.bodyColor;
        // Jumps without animation so the swatch strip opens already centred on the body colour,
        // not sliding there.
        swatches.ScrollToId(paintshopCosmetics.bodyColorId, false);
        GameManager.Instance.menuCar.OpenAsPaintshop();
        // Refresh runs before stickers.Refresh, so the car, header and buttons show the new copy
        // before the sticker list jumps to its hood sticker.
        Refresh();
        this.stickers.Refresh();
        gameObject.SetActive(true);
		this.swatches.gameObject.SetActive(true);
    }

    public void Close()
	{
		// A previewed sticker that was never bought falls back to the player's current one, so
		// browsing cannot apply an unpaid sticker.
		if(!this.paintshopSticker.purchased)
			this.paintshopCosmetics.hoodStickerId = GameManager.Instance.playerSettings.cosmeticInfo.hoodStickerId;
		
		// The copy is applied before the field is nulled; after this point paintshopSticker and
		// Refresh cannot be used until Open clones again.
		GameManager.Instance.playerSettings.ApplyCosmetics(paintshopCosmetics);
		this.paintshopCosmetics = null;
        gameObject.SetActive(false);

        GameManager.Instance.header.Refresh();               // apply any new cosmetics items
		GameManager.Instance.menuCar.ReloadCosmetics();     // and apply them to the showroom car
		GameManager.Instance.menuCar.Close();
        GameManager.Instance.prefs.SaveGame();              // save cash for whatever we bought
        GameManager.Instance.mainmenu.Open();
    }
    
    public void Refresh()
    {
        // Pushes the whole copy to the showroom car and header on every call, so any id change
        // becomes visible after one Refresh.
        GameManager.Instance.menuCar.controller.ApplyCosmetics(paintshopCosmetics);
        GameManager.Instance.header.SetCosmetics(paintshopCosmetics);
        GameManager.Instance.header.Refresh();               // apply any new cosmetics items
        
        numAbtn.setNumber(paintshopCosmetics.number.aNum);
        numBbtn.setNumber(paintshopCosmetics.number.bNum);
        numCbtn.setNumber(paintshopCosmetics.number.cNum);
        
        teamColorBtnSprite.color = paintshopCosmetics.bodyColor;
        fillColorBtnSprite.color = paintshopCosmetics.number.fillColor;
        innerBorderBtnSprite.color = paintshopCosmetics.number.innerColor;
        outerBorderBtnSprite.color = paintshopCosmetics.number.outerColor;

		// The hood button shows the icon of whichever sticker is in the copy, bought or not.
		hoodStickerBtnSprite.spriteName = this.paintshopSticker.iconSpritename;
        
        // Each case shows the matching strip, shows the matching heading and draws the active
        // button at full scale with the rest at unselectedScale.
        switch(mode)
        {
            case UIPaintshop.modeType.bodyColor:
                subheading.text = "SELECT BODY COLOR";
                swatches.gameObject.SetActive(true);
				stickers.gameObject.SetActive(false);

                teamColorBtn.localScale = Vector3.one;
				hoodStickerBtn.localScale = Vector3.one * unselectedScale;
                fillColorBtn.localScale = Vector3.one * unselectedScale;
                innerBorderBtn.localScale = Vector3.one * unselectedScale;
                outerBorderBtn.localScale = Vector3.one * unselectedScale;
                // Colour changes cost nothing here, so the purchase button stays disabled in all
                // four colour modes.
                purchaseButton.isEnabled = false;
            break;
            
            case UIPaintshop.modeType.fill:
                subheading.text = "SELECT NUMBER COLOR";
                swatches.gameObject.SetActive(true);
				stickers.gameObject.SetActive(false);
                
                teamColorBtn.localScale = Vector3.one * unselectedScale;
				hoodStickerBtn.localScale = Vector3.one * unselectedScale;
                fillColorBtn.localScale = Vector3.one;
                innerBorderBtn.localScale = Vector3.one * unselectedScale;
                outerBorderBtn.localScale = Vector3.one * unselectedScale;
                purchaseButton.isEnabled = false;
            break;
            
            case UIPaintshop.modeType.innerBorder:
                subheading.text = "SELECT INNER BORDER COLOR";
                swatches.gameObject.SetActive(true);
				stickers.gameObject.SetActive(false);
                
                teamColorBtn.localScale = Vector3.one * unselectedScale;
				hoodStickerBtn.localScale = Vector3.one * unselectedScale;
                fillColorBtn.localScale = Vector3.one * unselectedScale;
                innerBorderBtn.localScale = Vector3.one;
                outerBorderBtn.localScale = Vector3.one * unselectedScale;
                purchaseButton.isEnabled = false;
            break;
            
            case UIPaintshop.modeType.outerBorder:
                subheading.text = "SELECT OUTER BORDER COLOR";
                swatches.gameObject.SetActive(true);
				stickers.gameObject.SetActive(false);
                
                teamColorBtn.localScale = Vector3.one * unselectedScale;
				hoodStickerBtn.localScale = Vector3.one * unselectedScale;
                fillColorBtn.localScale = Vector3.one * unselectedScale;
                innerBorderBtn.localScale = Vector3.one * unselectedScale;
                outerBorderBtn.localScale = Vector3.one;
                purchaseButton.isEnabled = false;
            break;
			
			case UIPaintshop.modeType.hoodStickers:
                subheading.text = "SELECT HOOD STICKER";
                swatches.gameObject.SetActive(false);
				stickers.gameObject.SetActive(true);
                
                teamColorBtn.localScale = Vector3.one * unselectedScale;
				hoodStickerBtn.localScale = Vector3.one;
                fillColorBtn.localScale = Vector3.one * unselectedScale;
                innerBorderBtn.localScale = Vector3.one * unselectedScale;
                outerBorderBtn.localScale = Vector3.one * unselectedScale;

				// A sticker that is already bought disables the button; the label is updated only
				// when there is a price to show.
				if( this.paintshopSticker.purchased )
				{
					this.purchaseButton.isEnabled = false;
				}
				else
				{
                	this.purchaseBtnLabel.text = "$" + this.paintshopSticker.price.ToString("N0");
               		this.purchaseButton.isEnabled = true;
				}
            break;
        }
    }

	public void OnHoodStickersBtn()
	{
		// The first press only switches mode; each later press steps to the next sticker, wrapping
		// at the list count, so with 5 stickers id 4 becomes 0.
		if( mode == modeType.hoodStickers )
		{
			this.paintshopCosmetics.hoodStickerId++;
			if( this.paintshopCosmetics.hoodStickerId == StickerDatabase.Instance.hoods.Count)
				this.paintshopCosmetics.hoodStickerId = 0;
		}
		else
		{
			this.mode = modeType.hoodStickers;
		}
		
		// Scrolls the sticker strip with spring strength 8 to the sticker now in the copy.
		this.stickers.ScrollToItem(this.paintshopCosmetics.hoodStickerId,8f);
		this.Refresh();
	}
    
    public void OnTeamColorBtn()
    {
        if( mode == modeType.bodyColor )
        {
            // Same press-twice pattern as the hood button: with 20 swatches, id 19 steps to 20,
            // which equals Length, so it wraps to 0.
            paintshopCosmetics.bodyColorId++;
            if (paintshopCosmetics.bodyColorId == ColorSwatchDatabase.Instance.swatches.Length) 
                paintshopCosmetics.bodyColorId = 0;
        }
        else
        {
            mode = modeType.bodyColor;
        }
        
        // Animated scroll, so the strip slides to the new colour; that id is already stored in the
        // copy, so only the view moves.
        swatches.ScrollToId(paintshopCosmetics.bodyColorId,true);
        Refresh();
    }
    
    public void onNumAButton() 
    {
        // Each digit cycles through 0 to 10: at 10 the increment gives 11, which is over 10, so it
        // resets to 0.
        paintshopCosmetics.number.aNum++;
        if (paintshopCosmetics.number.aNum > 10) 
            paintshopCosmetics.number.aNum = 0;
        
        Refresh();
    }
    
    public void onNumBButton() 
    {
        paintshopCosmetics.number.bNum++;
        if (paintshopCosmetics.number.bNum > 10) 
            paintshopCosmetics.number.bNum = 0;
        
        Refresh();
    }
    
    public void onNumCButton()
    {
        paintshopCosmetics.number.cNum++;
        if (paintshopCosmetics.number.cNum > 10) 
            paintshopCosmetics.number.cNum = 0;
        
        Refresh();
    }
    
    public void onNumFillButton()
    {
        // Same pattern as OnTeamColorBtn, applied to the number fill colour.
        if( mode == modeType.fill )
        {
            paintshopCosmetics.number.fillId++;
            
            if (paintshopCosmetics.number.fillId == ColorSwatchDatabase.Instance.swatches.Length) 
                paintshopCosmetics.number.fillId = 0;
        }
        else
        {
            mode = modeType.fill;
        }
        
        swatches.ScrollToId(paintshopCosmetics.number.fillId,true);
        Refresh();
    }
    
    public void onNumInnerBorderButton()
    {
        // Same pattern, applied to the inner border colour of the number.
        if( mode == modeType.innerBorder )
        {
            paintshopCosmetics.number.innerId++;
            if (paintshopCosmetics.number.innerId == ColorSwatchDatabase.Instance.swatches.Length) 
                paintshopCosmetics.number.innerId = 0;
        }
        else
        {
            mode = modeType.innerBorder;
        }
        
        swatches.ScrollToId(paintshopCosmetics.number.innerId,true);
        Refresh();
    }
    
    public void onNumOuterBorderButton()
    {
        // Same pattern, applied to the outer border colour of the number.
        if( mode == modeType.outerBorder )
        {
            paintshopCosmetics.number.outerId++;
            if (paintshopCosmetics.number.outerId == ColorSwatchDatabase.Instance.swatches.Length) 
                paintshopCosmetics.number.outerId = 0;
        }
        else
        {
            mode = modeType.outerBorder;
        }
        
        swatches.ScrollToId(paintshopCosmetics.number.outerId,true);
        Refresh();
    }
    
    public void onHomeButton()
    {
        // The home button and ESC both go through Close, so leaving always applies, saves and
        // opens the main menu.
        Close();
    }
}
