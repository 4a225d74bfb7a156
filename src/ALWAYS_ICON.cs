/// <summary>
/// The corner icon that stays on screen with a panel.
/// </summary>
public enum ALWAYS_ICON
{
    MAINMENU,
    PAUSE,
    BACKARROW,
}
