/// <summary>
/// The scene builder's name for a hero state: HSTATE_NOUSED is a hero the player has not unlocked
/// (HERO_STATE.LOCK), compared against RoleRunningInfoBase.HeroState.
/// </summary>
public static class HeroState
{
    public const HERO_STATE HSTATE_NOUSED = HERO_STATE.LOCK;
}
