/*
 * Describes one suit: its role, display name, suit number, unlock condition text, lantern and
 * currency costs, special effect text, part model count and an extra config value. Values are set
 * only in the constructors. The string constructor parses XML attribute text: the role through
 * HeroType.GetTypeByName, numbers through int.Parse and the cost text through
 * ExMethod.Conver2CurrencyTypeValuePairArr.
 */
using UnityEngine;

using GameLogicNew;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

public class SuitInfo {
	
	public SuitInfo(int _roleType,
	                string _name,
	                    int _suitNumber,
	                    string _getCond,
	                    int _lanternNeed,
	                    CurrencyTypeValuePair[] _candyNeed,
                        string _specialEff,
                        int _model,
                        int _conValue){
		
		RoleType = _roleType;
		Name = _name;
		SuitNumber = _suitNumber;
		GetCondition = _getCond;
		LanternNeed = _lanternNeed;
		CurrencyNeed = _candyNeed;
        SpecialEffStr = _specialEff;
        ModelNum = _model;
        ConfigValue = _conValue;
		
	}
	public SuitInfo(string _roleType,
	                string _name,
	                string _suitNumber,
	                string _getCond,
	                string _lanternNeed,
	                string _candyNeed,
                    string _specialEff,
                    string _model,
                    string _conValue){
		
		RoleType = HeroType.GetTypeByName (_roleType);
		Name = _name;
		// int.Parse throws FormatException on an empty or non-numeric attribute.
		SuitNumber = int.Parse(_suitNumber);
		GetCondition = _getCond;
		LanternNeed = int.Parse(_lanternNeed);
		CurrencyNeed = ExMethod.Conver2CurrencyTypeValuePairArr(_candyNeed);
        SpecialEffStr = _specialEff;
        ModelNum = int.Parse(_model);
        ConfigValue = int.Parse(_conValue);
		
	}
	
	public int RoleType { get; protected set; }
	public string Name { get; protected set; }
	public int SuitNumber { get; protected set; }
	public string GetCondition { get; protected set; }
	public int LanternNeed { get; protected set; }
	public CurrencyTypeValuePair[] CurrencyNeed { get; protected set; }

    public string SpecialEffStr { get; private set; }
    /// <summary>
    /// This is the number of attachment roots HeroSuitManager turns on for this suit. It also adds
    /// to the root offset of every later suit of the same role.
    /// </summary>
    public int ModelNum { get; private set; } //模型数量
    public int ConfigValue { get; private set; } //凑合用的
}
