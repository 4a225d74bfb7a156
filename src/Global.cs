/// <summary>
/// Game-wide names shared by several screens.
/// </summary>
public static class Global
{
    /// <summary>
    /// The pop-up packages' name for a hero state: YET_LOAD is a hero the player does not own yet
    /// (HERO_STATE.LOCK), compared against RoleRunningInfoBase.HeroState.
    /// </summary>
    public static class PERSON_STATE
    {
        public const HERO_STATE YET_LOAD = HERO_STATE.LOCK;
    }
}
