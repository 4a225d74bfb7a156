namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The hero properties that have levels. HP is the one upgraded, and its level is the hero's
    /// level.
    /// </summary>
    public enum RolePropertyType
    {
        HP = 1,
        Attack,
    }
}
