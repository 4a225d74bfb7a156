/*
 * Holds one currency type and amount. Every write to the amount fires the OnCurrencyNumChange
 * delegate and then the OnCurrencyNumChangeEvent subscribers, and a successful UseCurrency or
 * AddCurrency also persists the new amount through LocalInfoLogic under the currency type's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class CurrencyTypeValuePair 
{
    public CurrencyTypeValuePair(CURRENCY_TYPE _currencyType, int _currencyValue)
    {
        this.CurrencyType = _currencyType;
        this.CurrencyValue = _currencyValue;
    }

	public System.Action<int> OnCurrencyNumChange = (int _currencyValue) => { };

    private Int currencyValue;

    public CurrencyTypeValuePair(string _currencyTypeStr, string _currencyValueStr)
    {
        CurrencyType = _currencyTypeStr.Convert2EnumType<CURRENCY_TYPE>();
        CurrencyValue = int.Parse(_currencyValueStr);
    }

    public CurrencyTypeValuePair(string _keyValuePairStr)
    {
        // Expects a type name and an integer separated by ':'. Text without a colon throws on
        // pairArray[1], and a non-numeric amount makes int.Parse throw.
        string[] pairArray = _keyValuePairStr.Split(':');
        CurrencyType = pairArray[0].Convert2EnumType<CURRENCY_TYPE>();
        CurrencyValue = int.Parse(pairArray[1]);
    }

    public CURRENCY_TYPE CurrencyType { get; private set; }
    public Int CurrencyValue { get { 
        return this.currencyValue; 
    } 
        private set 
        {
            this.currencyValue = value;
            this.OnCurrencyNumChange(this.currencyValue);
            if (this.OnCurrencyNumChangeEvent != null)
            {
                this.OnCurrencyNumChangeEvent(this.currencyValue);
            }
        } 
    }

    public event System.Action<int> OnCurrencyNumChangeEvent;

    public virtual bool UseCurrency(int _delta)
    {
        // Spends only when the balance covers the cost: with 50, a cost of 30 leaves 20 and
        // returns true, while 60 returns false and leaves 50.
        if (CurrencyValue >= _delta)
        {
            CurrencyValue -= _delta;
            LocalInfoLogic.m_pIns.SetInt(this.CurrencyType.ToString(), CurrencyValue);
            return true;
        }
        return false;
    }

    public virtual bool AddCurrency(int _delta)
    {
        int newCurrencyValue = CurrencyValue + _delta;
        if (newCurrencyValue <= int.MaxValue)
        {
            CurrencyValue = newCurrencyValue;
            LocalInfoLogic.m_pIns.SetInt(this.CurrencyType.ToString(), CurrencyValue);
            return true;
        }
        return false;
    }

    public static CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(CurrencyTypeValuePair[] _cn41, int _itemNum)
    {
        List<CurrencyTypeValuePair> newLst = new List<CurrencyTypeValuePair>();
        CurrencyTypeValuePair tmpPair = null;
        for (int i = 0; i < _cn41.Length; i++)
        {
            tmpPair = _cn41[i];
            // Builds new pairs through the first constructor, so the source array is untouched and
            // nothing is persisted; prices of 100 gold and 5 gems for 3 items give 300 and 15.
            CurrencyTypeValuePair newPair = new CurrencyTypeValuePair(tmpPair.CurrencyType, tmpPair.CurrencyValue * _itemNum);
            newLst.Add(newPair);
        }
        return newLst.ToArray();
    }
}
