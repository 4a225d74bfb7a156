/*
 * Keeps each role's suit state in LocalInfoLogic integer keys built from the role and suit index:
 * an unlock flag, the worn suit index and the previewed suit index, the last two defaulting to 1.
 * Suit data comes from a SuitConfig built on first use, looked up by "role_suit" keys. Unlocking a
 * suit writes its flag, makes it both worn and previewed, shows a success tip and reports an
 * event. A static table maps role types to cloth chip types in both directions, and the chip-based
 * methods always act on suit 2.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using GameLogicNew;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

public class ChangeSuitManager  {
	
	private SuitConfig configInfo;
	
	/// <summary>
	/// The config is created on first read, and the setter ignores any value.
	/// </summary>
	public SuitConfig ConfigInfo {
		get {
			if (null == this.configInfo) {
				this.configInfo = new SuitConfig();
			}
			return this.configInfo;
		}
		protected set {
		}
	}


	//本地标记当前角色的 换的 服 和当前服是否解锁
	public bool RoleThisSuitIsUnlock(int _role, int _index) {

		// Suit 1 counts as unlocked without any stored flag.
		if (_index == 1) {
			return true;
		}

		return LocalInfoLogic.m_pIns.GetInt (string.Format ("Role{0}Suit{1}Unlock", _role, _index), 0) == 1 ? true : false;
	}


	private ExchangeClothSuccessTip _exchangeClothSuccessTipObj;

	private ExchangeClothSuccessTip exchangeClothSuccessTipObj
	{
		get {
			if (null == _exchangeClothSuccessTipObj) {
				_exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
			}
			return _exchangeClothSuccessTipObj;

		}
	}


	public void UnlockRoleOneSuit(int _role, int _index) {

		LocalInfoLogic.m_pIns.SetInt (string.Format ("Role{0}Suit{1}Unlock", _role, _index), 1);

		//在解锁的时候一定会立即换上这个套装，不满意再换
		SetRoleNowSuitIndex (_role, _index);
		SetRolePreviewSuitIndex (_role, _index);
		// The tip object is registered with PopPackageLogic the first time it is needed.
		this.exchangeClothSuccessTipObj.InitAndShow (_role, _index);
		
		//打点
		string itemString = SuitCharacterPanel.m_pInstance.RoleNameMap [_role] + "的" + 
			ConfigInfo.SuitConfigInfoMap [_role + "_" + _index].Name;
		// The label is built from the role name plus the suit name. Looking up "role_index" throws
		// KeyNotFoundException when that suit is not in the config.
		CollectInfoManager.instance.BuyNewClotheEvent ("UnlockCloth", itemString);
	}

	public void DressRoleOneSuit(int _role, int _index) {
		LocalInfoLogic.m_pIns.SetInt (string.Format("ThisRoleClickSuitPreview" + _role), 1);
	}

	
	public int ThisRolePreviewSuitIndex(int _role) {
		return LocalInfoLogic.m_pIns.GetInt(string.Format("Role{0}NowPreviewSuitIndex", _role), 1);
	}
	public void SetRolePreviewSuitIndex(int _role, int _index) {
		LocalInfoLogic.m_pIns.SetInt(string.Format("Role{0}NowPreviewSuitIndex", _role), _index);
	}
	
	
	public int ThisRoleNowSuitIndex(int _role) {
		return LocalInfoLogic.m_pIns.GetInt(string.Format("Role{0}NowSuitIndex", _role), 1);
	}
	
	public void SetRoleNowSuitIndex(int _role, int _index) {
		LocalInfoLogic.m_pIns.SetInt(string.Format("Role{0}NowSuitIndex", _role), _index);
	}
	
	
	/// <summary>
	/// Counts suit 1 plus consecutive config entries from suit 2 upward, stopping at the first
	/// missing number. Example: keys "3_2" and "3_3" exist but "3_4" does not, so the result is 3.
	/// Suit 1 is counted even when it has no config entry.
	/// </summary>
	public int GetRoleSuitNumber(int _role) {
		
		int count = 1;
		int suitNumber = 2;
		
		while (true) {
			
			if (ConfigInfo.SuitConfigInfoMap.ContainsKey (_role + "_" + suitNumber)) {
				count++;
			} else {
				break;
			}
			
			suitNumber++;
		}
		
		return count;
	}

	//驾照上判断是否展示1套现有的服装
	public bool IsSuitUnlock(ChipType _clothType) {

		// Only suit 2 of the role matching the cloth chip is checked.
		return RoleThisSuitIsUnlock (GetRoleTypeBySuitType (_clothType), 2);
	}

	private static IDictionary<int,ChipType> RoleSuitMap = new Dictionary<int, ChipType>()
	{
		{HeroType.BHSon, ChipType.SonCloth},
		{HeroType.BHMother, ChipType.MotherCloth},
		{HeroType.BHFather, ChipType.BHFatherCloth},
		{HeroType.Sugar, ChipType.SuagrCloth},
		{HeroType.XiaoMing, ChipType.XiaoMingCloth},
		{HeroType.MeiXian, ChipType.MeiXianCloth},
		{HeroType.IronFaceMan, ChipType.IronFaceManCloth},
		{HeroType.Panada, ChipType.PandaCloth}
	};


	public int GetRoleTypeBySuitType(ChipType _clothType) {

		return RoleSuitMap.GetKeyByValue(_clothType);
	}

	public ChipType GetSuitTypeByRoleType(int _heroType) {

		// Throws KeyNotFoundException for a role type that is not in RoleSuitMap.
		return RoleSuitMap[_heroType];
	}

	public void UnlockRoleOneSuit(ChipType _clothType) {


		int role = GetRoleTypeBySuitType (_clothType);

		// Unlocking by chip type always targets suit 2, which also makes it the worn and previewed
		// suit.
		this.UnlockRoleOneSuit (role, 2);
	}
}
