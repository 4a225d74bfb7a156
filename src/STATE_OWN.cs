/// <summary>
/// The daily sign-in's name for a hero state: OWN is the state in which a hero is still to be
/// owned (HERO_STATE.LOCK), so its chips are worth giving. The sign-in award gives chips before
/// the hero is unlocked (AwardBefore) and items after (AwardAfter).
/// </summary>
public static class STATE_OWN
{
    public const HERO_STATE OWN = HERO_STATE.LOCK;
}
