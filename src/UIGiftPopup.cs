/*
 * Animates a popup that shows a sticker icon. Open sets the background to zero height and the
 * content to transparent. It then grows the background and fades the content in. Close reverses
 * both animations and deactivates the object once the background has collapsed.
 */
using UnityEngine;
using TABS.Databases.Stickers;
using Prime31.ZestKit;

public class UIGiftPopup : MonoBehaviour {

    public UISprite stickerSprite;
    public UIPanel content;
    public Transform background;

    private const float BG_DURATION = 0.5f;
    private const float CONTENT_DURATION = 0.2f;
    private const float CONTENT_ALPHA_CLOSED = 0.0f;
    private const float CONTENT_ALPHA_OPEN = 1.0f;

    /// <summary>
    /// A y scale of 0 flattens the background to nothing while keeping its width.
    /// </summary>
    private Vector3 BG_SCALE_CLOSED = new Vector3(1.0f, 0.0f, 1.0f);
    private Vector3 BG_SCALE_OPEN = Vector3.one;

    public void Open(StickerData sticker) {
        stickerSprite.spriteName = sticker.iconSpritename;
        // The closed state is set before activation so the popup never shows a frame at full size.
        background.localScale = BG_SCALE_CLOSED;
        content.alpha = CONTENT_ALPHA_CLOSED;
        gameObject.SetActive(true);

        // The background starts growing after 0.5 seconds and finishes at 1.0 second. The content
        // fades in from 0.8 to 1.0 seconds, so it fills in as the background finishes opening.
        background.ZKlocalScaleTo(BG_SCALE_OPEN, BG_DURATION).setEaseType(EaseType.ExpoOut).setDelay(BG_DURATION).start();
        content.floatPropertyTo("alpha", CONTENT_ALPHA_CLOSED, CONTENT_ALPHA_OPEN, CONTENT_DURATION).setDelay(BG_DURATION + 0.3f).start();
        
    }

    public void Close() {

        // Deactivation waits for the shrink to complete: 0.1 seconds of delay plus 0.5 seconds of
        // tween. The content fade starts at once and lasts only 0.2 seconds.
        background.ZKlocalScaleTo(BG_SCALE_CLOSED, BG_DURATION)
            .setCompletionHandler((x) => {
                gameObject.SetActive(false);
            })
            .setEaseType(EaseType.ExpoOut)
            .setDelay(0.1f)
            .start();

        content.floatPropertyTo("alpha", CONTENT_ALPHA_OPEN, CONTENT_ALPHA_CLOSED, CONTENT_DURATION).start();

    }

    public void OnCloseBtn() {
        Close();
    }

}
