/// <summary>
/// Pop-up tips opened by name: each value's name is its prefab under Resources/Tip.
/// </summary>
public enum TipType
{
    HaveNewVersionPanel,
}
