/// <summary>
/// What passing one ladder rival pays: coins, gems and, optionally, hero chips.
/// </summary>
public class RankAward
{
    public int Coin;
    public int Gem;
    public ChipInfo ChipObj;

    public RankAward(int _coin, int _gem, ChipInfo _chipObj)
    {
        Coin = _coin;
        Gem = _gem;
        ChipObj = _chipObj;
    }
}
