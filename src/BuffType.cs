/// <summary>
/// What a study item's buff adds to the chest monster's haul: coins or score.
/// </summary>
public enum BuffType
{
    COIN_NUM,
    SCORE_NUM,
}
