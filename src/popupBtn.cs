/// <summary>
/// The button a popup was closed with. UIpopup only ever sends yes, no, alt and buyCash; the
/// purchase callbacks test their confirm button as buy (tuning), CONFIRM (repairs) or left
/// (stickers), so those names are the same value as yes.
/// </summary>
public enum popupBtn
{
    yes,
    no,
    alt,
    buyCash,
    buy = yes,
    CONFIRM = yes,
    left = yes
}
