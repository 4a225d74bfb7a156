/// <summary>
/// Gold and Gem are currency pairs with their type fixed, so callers supply only the amount.
/// </summary>
public class Gold : CurrencyTypeValuePair
{
    public Gold(int _currencyValue): base(CURRENCY_TYPE.GOLD, _currencyValue)
    {
        
    }
}

public class Gem : CurrencyTypeValuePair
{
    public Gem(int _currencyValue): base(CURRENCY_TYPE.GEM, _currencyValue)
    {
        
    }
}
