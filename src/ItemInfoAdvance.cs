/// <summary>
/// One level of an item: its effect at that level (seconds of effect for timed items, or the
/// amount for the others) and the currency that raises it to the next level.
/// </summary>
public class ItemInfoAdvance
{
    public ItemInfoAdvance(float _effectValue, CurrencyTypeValuePair[] _upgradeNeed)
    {
        EffectValue = _effectValue;
        UpgradeNeed = _upgradeNeed;
    }

    public float EffectValue { get; private set; }
    public CurrencyTypeValuePair[] UpgradeNeed { get; private set; }
}
