/*
 * Shows the colour swatch strip, one button per ColorSwatchDatabase swatch spaced 285 units apart.
 * One strip serves all four colour modes: ItemCallback writes the chosen index into whichever id
 * of the paint shop's copy the current mode names, then refreshes the paint shop. ScrollToId
 * either animates the strip to an index or jumps there at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPaintshopSwatches : MonoBehaviour
{
    public UIScrollView scrollView;
    public UICenterOnChild centerOnChild;
    public GameObject swatchPrefab;
    
    private List<GameObject> items;
	
	/// <summary>
	/// Last index selected or scrolled to; it stops centre events from writing the same id twice.
	/// </summary>
	int selectionId;
	static GameManager gm { get { return GameManager.Instance; } }

    private void OnEnable()
    {
        // Listens only while active, so centring while the sticker strip is showing cannot change
        // a colour.
        centerOnChild.onCenter += OnCentered;
    }

    private void OnDisable()
    {
        centerOnChild.onCenter -= OnCentered;
    }

    private void OnCentered(GameObject centeredObject)
    {
        int newId = centeredObject.GetComponent<UIswatchButton>().ID;
        if (newId != selectionId)
            ItemCallback(newId);
    }

    public void OnItemClicked(int Id)
    {
        if (Id != selectionId)
        {
            ItemCallback(Id);
            ScrollToId(Id,true);
        }
    }

    void ItemCallback(int Id)
    {
        CosmeticData cosmeticSettings = GameManager.Instance.paintshop.paintshopCosmetics;
        
        selectionId = Id;
        // The hoodStickers mode has no case, so a selection in that mode only refreshes.
        switch(GameManager.Instance.paintshop.mode)
        {
            case UIPaintshop.modeType.bodyColor:
                cosmeticSettings.bodyColorId = this.selectionId;
            break;
            
            case UIPaintshop.modeType.fill:
                cosmeticSettings.number.fillId = this.selectionId;
            break;
            
            case UIPaintshop.modeType.innerBorder:
                cosmeticSettings.number.innerId = this.selectionId;
            break;
            
            case UIPaintshop.modeType.outerBorder:
                cosmeticSettings.number.outerId = this.selectionId;
            break;
        }
        
        gm.paintshop.Refresh();
    }

    public void ScrollToId(int Id, bool animated)
    {
        selectionId = Id;
        if (animated)
        {
            // The target x is the negated item x, so with 285-unit spacing swatch 4 at 1140
            // scrolls to -1140, with spring strength 8.
            float scrollValue = -items[Id].transform.localPosition.x;
            Vector3 newPosition = new Vector3(scrollValue, gameObject.transform.localPosition.y, 0);
            SpringPanel.Begin(gameObject, newPosition, 8f);
        }
        else
        {
            // Stops any running spring so it cannot pull the strip away after the jump.
            scrollView.DisableSpring();
            float scrollValue = -items[Id].transform.localPosition.x;
            // Works as a delta: with swatch 2 at 570 and the strip at -285, the target is -570, so
            // the step is -285.
            scrollValue = scrollValue - transform.localPosition.x;
            Vector3 newPosition = new Vector3(scrollValue, 0, 0);
            transform.localPosition += newPosition;
            
            UIPanel panel = GetComponent<UIPanel>();
            Vector2 clipOffset = panel.clipOffset;
            // The clip offset moves by the opposite of that step (here +285), so the panel's
            // visible window follows the content.
            clipOffset.x -= newPosition.x;
            panel.clipOffset = clipOffset;
        }
    }
    
	public void BuildMenu()
	{
		if( this.items == null )
			this.items = new List<GameObject>();
		
		for( int i = 0; i < ColorSwatchDatabase.Instance.swatches.Length; i++ )
		{
			GameObject swatch = Instantiate(this.swatchPrefab);
			// Swatches are parented under the centerOnChild object so that centring applies to
			// them.
			swatch.transform.parent = this.centerOnChild.transform;
			swatch.transform.localPosition = new Vector3( i * 285, 0, 0);
			swatch.transform.localScale = Vector3.one;
			swatch.name = i.ToString("000");
			
			UIswatchButton item = swatch.GetComponent<UIswatchButton>();
			item.setColor( ColorSwatchDatabase.Instance.swatches[i] );
			item.setID(i);
			this.items.Add( swatch );
		}
	}
}
