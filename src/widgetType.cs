/// <summary>
/// The race HUD's widget slot, in the order the switch button cycles through and saved as int.
/// Not the mode menu's own UIModeMenu.widgetType.
/// </summary>
public enum widgetType {
    minimap = 0,
    rearViewMirror,
    standings,
    empty
}
