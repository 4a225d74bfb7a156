/// <summary>
/// The activity centre's name for a hero state: NONLOCK is a hero not yet unlocked
/// (HERO_STATE.LOCK), compared against RoleRunningInfoBase.HeroState.
/// </summary>
public static class RoleState
{
    public const HERO_STATE NONLOCK = HERO_STATE.LOCK;
}
