/// <summary>
/// The random boxes of the sign-in rewards (3, 5 and 7 days); each names a BoxRewardInfo of
/// XML/Boxes by its BT attribute.
/// </summary>
public enum BoxType
{
    D,
    E,
    F,
}
