/// <summary>
/// The two currencies. Each value doubles as an index into the shops' icon and label lists, so
/// GOLD must stay 0 and GEM 1; the names are also the keys their balances are saved under.
/// </summary>
public enum CURRENCY_TYPE
{
    GOLD = 0,   //金币
    GEM = 1,    //棒棒糖
}
