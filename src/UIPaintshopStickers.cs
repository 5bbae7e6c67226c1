/*
 * Shows the hood stickers as a horizontal strip, one item per sticker spaced 285 units apart. The
 * selected index goes into the paint shop's copy through ItemCallback, from either a click or the
 * strip settling on a centred item. ScrollToItem and JumpToSelection turn an index into a strip
 * position by negating the item's x. A purchase goes through a confirmation popup, and
 * ConfirmationCallback then charges credits, marks the sticker bought and saves.
 */
using UnityEngine;
using TABS.Databases.Stickers;
using System.Collections.Generic;

public class UIPaintshopStickers : MonoBehaviour
{
    public UIScrollView scrollview;
    public SpringPanel springPanel;
    public UICenterOnChild centerOnChild;
    public GameObject swatchPrefab;
	
    public List<UIpaintshopStickerItem> items;
	
    /// <summary>
    /// Index of the sticker being shown; ItemCallback compares against it so that repeat centre or
    /// click events do not write and refresh again.
    /// </summary>
    int selectionId;
	
	static GameManager gm { get { return GameManager.Instance; } }

    private void OnEnable()
    {
        // The paint shop enables this strip only in hoodStickers mode, so these calls move the
        // showroom car view whenever the mode switches to or from stickers.
        GameManager.Instance.menuCar.TweenToPaintshopHoodStickers();
        centerOnChild.onCenter += OnCentered;
    }

    private void OnDisable()
    {
        GameManager.Instance.menuCar.TweenToPaintshopSide();
        centerOnChild.onCenter -= OnCentered;
    }

    private void OnCentered(GameObject centeredObject)
    {
        // Centring on an item selects it, so dragging the strip alone changes the sticker.
        ItemCallback(centeredObject.GetComponent<UIpaintshopStickerItem>().Id);
    }

    public void OnItemClicked(int Id)
    {
        // ItemCallback runs first, so selectionId already equals Id when the spring settles and
        // the later onCenter event does nothing.
        if (Id != this.selectionId)
        {
            ItemCallback( Id );
            ScrollToItem( Id, 8f );
        }
    }
    
    void ItemCallback(int Id)
    {
        if (Id == this.selectionId) return;
        this.selectionId = Id;
        GameManager.Instance.paintshop.paintshopCosmetics.hoodStickerId = this.selectionId;
        GameManager.Instance.paintshop.Refresh();
    }
	
	public void ScrollToItem( int ID, float strength )
	{
        this.selectionId = ID;
        // Moves the strip so the item sits at the origin: item 3 at x 855 gives a target x of
        // -855, with y and z kept.
        Vector3 ScrollToPosition = new Vector3(-items[ID].transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
        SpringPanel.Begin(this.gameObject, ScrollToPosition, strength);
	}
	
    public void Refresh ()
    {
        // Jumps to the copy's sticker before refreshing every item.
        this.JumpToSelection();
        foreach( UIpaintshopStickerItem item in this.items )
            item.Refresh();
	}
	
	public void BuildMenu()
	{
		if( this.items == null )
			this.items = new List<UIpaintshopStickerItem>();
		
		for( int i = 0; i < StickerDatabase.Instance.hoods.Count; i++ )
		{
			GameObject swatch = Instantiate(this.swatchPrefab);
			swatch.transform.parent = this.transform;
			// Items are laid out left to right at 285 units each, and each is named by its
			// zero-padded index, so index 7 becomes "007".
			swatch.transform.localPosition = new Vector3( i * 285, 0, 0);
			swatch.transform.localScale = Vector3.one;
			swatch.name = i.ToString("000");
			
			UIpaintshopStickerItem item = swatch.GetComponent<UIpaintshopStickerItem>();
			item.Init(i);
			this.items.Add( item );
		}
        
        // Needs the paint shop copy to exist already, because JumpToSelection reads its
        // hoodStickerId.
        this.JumpToSelection();
	}
    
    public void JumpToSelection()
    {
        int Id = GameManager.Instance.paintshop.paintshopCosmetics.hoodStickerId;
        this.selectionId = Id;
        
        // Places the scroll view directly with no spring, and shifts the panel clip offset by the
        // opposite amount so the content lines up with the new position.
        Vector3 selectedPosition = new Vector3(-items[Id].transform.localPosition.x, this.scrollview.transform.localPosition.y, this.scrollview.transform.localPosition.z);
        scrollview.transform.localPosition = selectedPosition;
        GetComponent<UIPanel>().clipOffset= new Vector2( -selectedPosition.x,0);
    }

	public void OnBuyHoodStickerBtn()
	{
		// Acts on the sticker the strip is showing, and a bought sticker opens no popup.
		StickerData sticker = StickerDatabase.Instance.hoods[this.selectionId];
		Debug.Log( sticker.name + " purchased=" + sticker.purchased );
		
		if( !sticker.purchased )
		{
            // Clearing before adding leaves ConfirmationCallback as the popup's only handler.
            GameManager.Instance.popup.callback = null;
            GameManager.Instance.popup.callback += ConfirmationCallback;
            GameManager.Instance.popup.OpenPopup("HOOD STICKER", "BUY THIS HOOD STICKER?", sticker.price, sticker.price.isAffordable() );	
		}
	}
    
    private void ConfirmationCallback( popupBtn button, int callbackID )
    {
        // The handler is cleared on any button so a later popup does not call it again.
        GameManager.Instance.popup.callback = null;
        
        // The left popup button is the confirm choice; any other button leaves credits and the
        // sticker unchanged.
        if( button == popupBtn.left )
        {
            StickerData sticker = StickerDatabase.Instance.hoods[this.selectionId];

            // spend credit
            GameManager.credits -= sticker.price;
        
            // mark as purchased
            sticker.purchased = true;
        
            // update scene
            GameManager.Instance.paintshop.paintshopCosmetics.hoodStickerId = this.selectionId;
            // The sticker is marked bought before SaveGame, and the paint shop Refresh then
            // disables the purchase button for it.
            this.items[this.selectionId].Refresh();

            GameManager.Instance.prefs.SaveGame();
            GameManager.Instance.paintshop.Refresh();
            GameManager.Instance.header.Refresh();
        }
    }
}
