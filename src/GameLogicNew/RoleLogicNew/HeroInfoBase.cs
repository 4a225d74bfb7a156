namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// One hero as GameRunningData loads it: the fixed table row and the player's saved data. A
    /// hero without an unlock price is owned from the first start; the others start locked.
    /// </summary>
    public class HeroInfoBase
    {
        public HeroInfoBase(int _roleType)
        {
            ThisRoleType = _roleType;
            RoleConfigInfoObj = HeroManager.Instance.GetHeroInfo(_roleType);
            RoleRunningInfoObj = new RoleRunningInfoBase(_roleType,
                RoleConfigInfoObj.UnlockNeedValue.Length == 0 ? HERO_STATE.ACTIVE : HERO_STATE.LOCK);
        }

        public int ThisRoleType { get; private set; }
        public HeroConfigInfo RoleConfigInfoObj { get; private set; }
        public RoleRunningInfoBase RoleRunningInfoObj { get; private set; }
    }
}
