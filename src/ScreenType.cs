/// <summary>
/// Screen shape the menus lay out for: 3:2 phones, 16:9 phones and 4:3 tablets.
/// </summary>
public enum ScreenType
{
    iphone,
    iphoneWide,
    ipad
}
