/*
 * One sticker entry in the paint shop. Init stores an index into StickerDatabase.Instance.hoods,
 * and Refresh shows that sticker's icon with either its price or a purchased tick. A click passes
 * the same index to the paint shop's sticker panel.
 */
using UnityEngine;
using TABS.Databases.Stickers;


public class UIpaintshopStickerItem : MonoBehaviour
{
    public UISprite sprite;
    public UILabel label;
    public UISprite purchasedTick;

    /// <summary>
    /// Must be a valid index into hoods before Refresh or a click.
    /// </summary>
    public int Id;

    public void Init(int newId)
    {
        Id = newId;
        Refresh();
    }

    public void Refresh()
    {
        StickerData item = StickerDatabase.Instance.hoods[Id];

        sprite.spriteName = item.iconSpritename;


        if (item.purchased)
        {
            label.text =" ";

            purchasedTick.gameObject.SetActive(true);
        }
        else
        {
            label.text = "$"+item.price.ToString("N0");
            purchasedTick.gameObject.SetActive(false);
        }
    }

    void OnClick()
    {
        GameManager.Instance.paintshop.stickers.OnItemClicked(Id);
    }


}
