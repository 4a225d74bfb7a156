/*
 * Holds the chip requirement and the buy and sell prices for one hero type. The string constructor
 * parses the hero type, chip type and count, and both price lists, from the text forms ChipConfig
 * reads from XML attributes.
 */
using GameLogicNew.RoleLogicNew;

public class RoleChipInfo
{
	public RoleChipInfo(int _hType,UnlockChipInfo _chipInfo, CurrencyTypeValuePair[] _purchasePair, CurrencyTypeValuePair[] _sellPair)
    {
        this.HType = _hType;
        this.ChipNeedInfo = _chipInfo;
        this.PurchasePriceArr = _purchasePair;
        this.SellPriceArr = _sellPair;
    }

    public RoleChipInfo(string _hTypeName, string _cTypeName, string _cCount, string _purchasePairStr, string _sellPairStr)
    {
        this.HType = HeroType.GetTypeByName(_hTypeName);
        this.ChipNeedInfo = new UnlockChipInfo(_cTypeName, _cCount);
        this.PurchasePriceArr = ExMethod.Conver2CurrencyTypeValuePairArr(_purchasePairStr);
        this.SellPriceArr = ExMethod.Conver2CurrencyTypeValuePairArr(_sellPairStr);
    }

    public int HType { get; protected set; }
    public UnlockChipInfo ChipNeedInfo { get; protected set; }
    public CurrencyTypeValuePair[] PurchasePriceArr { get; private set; }
    public CurrencyTypeValuePair[] SellPriceArr { get; private set; }

    public override string ToString()
    {
        // The hero name and requirement form the first line. Every purchase pair, then every sell
        // pair, follows on a second line as tab-separated type and value, with nothing marking
        // where the sell prices begin.
        string outStr = HeroType.GetNameByType(this.HType) + "\t\t" + this.ChipNeedInfo.ToString() + "\n";

        CurrencyTypeValuePair pairInfo = null;
        for (int i = 0; i < this.PurchasePriceArr.Length; i++)
        {
            pairInfo = this.PurchasePriceArr[i];
            outStr += "\t\t" + pairInfo.CurrencyType.ToString() + "\t\t" + pairInfo.CurrencyValue.ToString();
        }

        for (int i = 0; i < this.SellPriceArr.Length; i++)
        {
            pairInfo = this.SellPriceArr[i];
            outStr += "\t\t" + pairInfo.CurrencyType.ToString() + "\t\t" + pairInfo.CurrencyValue.ToString();
        }

        return outStr;
    }
}
