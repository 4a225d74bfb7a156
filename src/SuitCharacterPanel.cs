/*
 * Runs the purchase flows for three cases: unlocking a role together with its second suit,
 * unlocking a role alone, and buying a single suit. Each flow either spends currency directly,
 * exchanges gems for gold, or starts a store purchase. GetCurrencyNotEnoughtStr runs first to size
 * the shortfall. It records whether an exchange is needed, which SuitPayMap tier to buy, and the
 * price and gem count to show. These go into separate fields for the role-only flow (show1,
 * curBuyIndex2Role) and the role-plus-suit flow (show2, curBuyIndex2Two). The button handlers then
 * read those fields and show confirmation tips through PopPackageLogic, passing their own callback
 * methods to continue after confirmation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;

public class SuitCharacterPanel : MonoBehaviour
{
	/// <summary>
	/// One paid bundle tier: the real-money price, the gems granted, the store item passed to
	/// callPluginPurchase, and a numeric id kept alongside it.
	/// </summary>
	public struct SuitPayStru
	{
		public int NeedMoney;
		public int CouldGetCandy;
		public PayType ThePayType;
		public int PayTypeNum;
		
		public SuitPayStru(int _needMoney, int _couldGetCandy, PayType _payType, int _payTypeNum)
		{
			this.NeedMoney = _needMoney;
			this.CouldGetCandy = _couldGetCandy;
			this.ThePayType = _payType;
			this.PayTypeNum = _payTypeNum;
		}		
	}

	/// <summary>
	/// Four tiers keyed 1–4 in rising price. GetSuitPay picks a key from a gem shortfall, and
	/// Invoke_BuyNewRoleNotEnough_back maps the same four PayTypes to exchange indexes 0–3.
	/// </summary>
	private static readonly IDictionary<int, SuitPayStru> SuitPayMap = new Dictionary<int, SuitPayStru>() {
		{1, new SuitPayStru(5, 20, PayType.Item9, 9)},
		{2, new SuitPayStru(15, 100, PayType.Item10, 10)},
		{3, new SuitPayStru(20, 150, PayType.Item11, 11)},
		{4, new SuitPayStru(30, 250, PayType.Item23, 17)}
	};
	
	/// <summary>
	/// Assigned in Awake, so the panel that awoke last is the one other code reaches.
	/// </summary>
	public static SuitCharacterPanel m_pInstance = null;
	private UnlockNewRoleTip _unlockNewRoleTip = null;
	[HideInInspector]
	public CurrencyTypeValuePair[] buyTwoCurrency;

	private SuitInfo sInfo;
	private int role;
	/// <summary>
	/// Set for the role-plus-suit flow when the current gem balance already covers the gold
	/// exchange.
	/// </summary>
	private bool enoughExchangTwo = false;
	/// <summary>
	/// Gold shortfall from the last role-only check, turned into an exchange index by
	/// getNeedGemIAP.
	/// </summary>
	private int curNeedCoin4Role = 0;
	/// <summary>
	/// Stored as an int and cast to PayType when BuySuitIAPBack starts the store purchase.
	/// </summary>
	public int curBuyIndex2Suit;
	private PayType curBuyIndex2Two = PayType.Item9;
	private PayType curBuyIndex2Role = PayType.Item9;
	public int curNeedCoin4Two  = 0;
	public bool m_bIsBuying = false;
	public bool PurchaseBothRoleAndCloth = false;
	private bool buy2ExchangeRole = false;
	public bool BuySuitIAP = false;

	/// <summary>
	/// Price and gem counts for the confirmation tips: show1 is for the role-only flow, show2 for
	/// role plus suit.
	/// </summary>
	private int show1_candyNum = 0;
	private int show1_priceNum = 0;
	private int show2_candyNum = 0;
	private int show2_priceNum = 0;

	public bool IsBuyRole = false;
	private BuyNewSuitTip _buyNewSuitTipObj = null;

	private int suit;
	public bool enoughToEx = false;
	/// <summary>
	/// True after a gold shortfall, meaning the purchase must be followed by a gem-to-gold
	/// exchange. CandyNotEnoughBuyBtn_Back clears it once it has exchanged.
	/// </summary>
	private bool needExchange = false;

	/// <summary>
	/// Display names per role type. ShowUnlockNewRolePop and ShowBuyNewSuitPop index this directly,
	/// so a role outside 1–8 throws KeyNotFoundException.
	/// </summary>
	public IDictionary<int, string> RoleNameMap = new Dictionary<int, string>() {
		{1, "大头儿子"},
		{2, "小头爸爸"},
		{3, "围裙妈妈"},
		{4, "棉花糖"},
		{5, "小明"},
		{6, "美仙老师"},
		{7, "铁面侠"},
		{8, "熊猫嘟嘟"}
	};

	private void Awake()
	{
		m_pInstance = this;
	}
	/// <summary>
	/// Registered with PopPackageLogic and initialised with this panel on first access only.
	/// </summary>
	public UnlockNewRoleTip unlockNewRoleTip
	{
		get{
			if(null == _unlockNewRoleTip) {
				_unlockNewRoleTip = PopPackageLogic.m_pIns.RegistTip<UnlockNewRoleTip>("UnlockNewRoleTip");
				_unlockNewRoleTip.Init(this);
			}
			return _unlockNewRoleTip;
		}
	}
	public void SwitchRole(int _roleType)
	{
		role = _roleType;
	}
	public bool Buy2ExchangeRole {
		get{ return buy2ExchangeRole; }
		set{ buy2ExchangeRole = value; }
	}

	/// <summary>
	/// Maps a gem shortfall to the smallest tier: up to 20 gives key 1, 21–100 key 2, 101–150 key
	/// 3, and anything larger key 4. E.g. 60 short gives key 2: pay 15, receive 100 gems, store
	/// item Item10. Zero or negative input falls into key 1.
	/// </summary>
	public SuitPayStru GetSuitPay(int curNeedGem) {
		if (curNeedGem <= 20)
			return SuitPayMap.GetValueByKey(1, default(SuitPayStru));
		else if (curNeedGem > 20 && curNeedGem <= 100)
			return SuitPayMap.GetValueByKey(2, default(SuitPayStru));
		else if (curNeedGem > 100 && curNeedGem <= 150)
			return SuitPayMap.GetValueByKey(3, default(SuitPayStru));
		else
			return SuitPayMap.GetValueByKey(4, default(SuitPayStru));
	}
	
	public void ShowUnlockNewRolePop(int _role)
	{
		role = _role;
		// Uses the role's suit 2 config, which is the suit Invoke_CandyEnoughBuyBtn unlocks along
		// with the role.
		sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_role+"_2"]; 
		unlockNewRoleTip.ShowUnlockNewRolePop(_role, RoleNameMap[_role], sInfo);
	}

	/// <summary>
	/// Builds the shortfall prompt and stores the state the later buy handlers read. A gold
	/// shortfall is converted to gems through PopPackageLogic. If the gem balance covers it, only
	/// an exchange is offered; otherwise the missing gems pick a tier. A gem shortfall picks the
	/// tier from the amount itself.
	/// </summary>
	public string GetCurrencyNotEnoughtStr(CURRENCY_TYPE _curType, int _currency, bool _isBuyRole) {
		IsBuyRole = _isBuyRole;
		m_bIsBuying = false;
		int _price = 0;
		int _candy = 0;
		string reStr = string.Empty;
		if (_curType == CURRENCY_TYPE.GOLD) {
			needExchange = true;
			if (_isBuyRole)
				curNeedCoin4Role = _currency;
			else
				curNeedCoin4Two = _currency;
			int needGems = PopPackageLogic.m_pIns.GetNeedGems(_currency);
			int exchangeCoins = PopPackageLogic.m_pIns.GetExchangeCoins(_currency);
			// Gems still missing after using the current balance. E.g. 80 needed with 30 held
			// leaves 50, which selects tier 2.
			int lessGem = (int)((Int)needGems - GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
			if (lessGem <= 0) {	// 棒棒糖够
				if (_isBuyRole)
					enoughToEx = true;
				else
					enoughExchangTwo = true;
				reStr = "金币不足，使用" + needGems + "棒棒糖兑换" + exchangeCoins + "金币";
			} else {
				if (_isBuyRole){
					enoughToEx = false;
					curBuyIndex2Role = GetSuitPay(lessGem).ThePayType;
				}else{
					enoughExchangTwo = false;
					curBuyIndex2Two = GetSuitPay(lessGem).ThePayType;
				}
					
				int curNeedMoney = GetSuitPay(lessGem).NeedMoney;
				int curCouldGetGem = GetSuitPay(lessGem).CouldGetCandy;
				if(_isBuyRole){
					show1_candyNum = curCouldGetGem;
					show1_priceNum = curNeedMoney;
				}else{
					show2_candyNum = curCouldGetGem;
					show2_priceNum = curNeedMoney;
				}
				reStr = "金币不足，花费" + curNeedMoney + "元购买" + curCouldGetGem + "棒棒糖，并兑换" + exchangeCoins + "金币";
			}			
		} else {
			// Gem shortfall: no exchange follows, and the tier comes straight from the requested
			// amount.
			needExchange = false;
			_price = GetSuitPay(_currency).NeedMoney;
			_candy = GetSuitPay(_currency).CouldGetCandy;
			if(_isBuyRole){
				curBuyIndex2Role = GetSuitPay(_currency).ThePayType;
			}else{
				curBuyIndex2Two = GetSuitPay(_currency).ThePayType;
			}
			if(_isBuyRole){
				show1_candyNum = _candy;
				show1_priceNum = _price;
			}else{
				show2_candyNum = _candy;
				show2_priceNum = _price;
			}
			reStr = "棒棒糖不足，花费" + _price + "元购买" + _candy + "个棒棒糖？";
		}
		return reStr;
	}

	/// <summary>
	/// Turns a gold amount into exchange index 0–3: up to 10000 gives 0, up to 25000 gives 1, up to
	/// 55000 gives 2, and more gives 3. E.g. 30000 gives 2.
	/// </summary>
	private int getNeedGemIAP(int _needCoins) {
		int tempIndex = -1;
		if (_needCoins <= 10000)
			tempIndex = 0;
		else if (_needCoins > 10000 && _needCoins <= 25000)
			tempIndex = 1;
		else if (_needCoins > 25000 && _needCoins <= 55000)
			tempIndex = 2;
		else
			tempIndex = 3;
		return tempIndex;
	}

	/// <summary>
	/// Entry point for role plus suit. The XiaoMing role type goes through the gold-based GetRole
	/// flow; other roles first confirm the show2 price and then continue in
	/// CandyNotEnoughBuyBtn_Back.
	/// </summary>
	public void Invoke_CandyNotEnoughBuyBtn() {
		IsBuyRole = false;
		if(CharacterPanelLogic.m_pIns.PreSeeRoleType == RoleLogicNew.HeroType.XiaoMing) {
			GetRole();
		} else{
			PopPackageLogic.m_pIns.ShowSecConfirmTip(show2_priceNum, show2_candyNum + "棒棒糖", CandyNotEnoughBuyBtn_Back);
		}
	}
	
	public void CandyNotEnoughBuyBtn_Back(){
		PurchaseBothRoleAndCloth = true;
		Buy2ExchangeRole = false;
		m_bIsBuying = false;
		// Exchanging first lets the currency check below see the added gold.
		if(needExchange) {
			needExchange = false;
			PowerupsPanelLogic.m_pIns.GemExchangeCoin4SuitAbout(getNeedGemIAP(curNeedCoin4Two));
		}
		
		// If the balance now covers buyTwoCurrency, the unlock happens at once. Otherwise
		// m_bIsBuying is set and a purchase or exchange begins.
		if(ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency)) {
			Invoke_CandyEnoughBuyBtn();
		} else {
			m_bIsBuying = true;
			if(CharacterPanelLogic.m_pIns.PreSeeRoleType != RoleLogicNew.HeroType.XiaoMing){
				PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two);
			}else{
				// For XiaoMing, either buy the curBuyIndex2Two tier and flag Buy2ExchangeRole, or,
				// when gems already suffice, exchange and re-enter the confirmation through
				// GetRole.
				PopPackageLogic.m_pIns.ExchangeIndex = getNeedGemIAP(curNeedCoin4Two);
				if(!enoughExchangTwo) {
					Buy2ExchangeRole = true;
					PayManager.m_pIns.callPluginPurchase(curBuyIndex2Two);
				} else {
					PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
					Invoke_CandyNotEnoughBuyBtn();
				}
			}
			SoundController.m_pIns.PlaySoundByName("Button");
		}
	}
	//candy enough
	public void Invoke_CandyEnoughBuyBtn(){
		PurchaseBothRoleAndCloth = true;
		Buy2ExchangeRole = false;
		m_bIsBuying = false;
		
		Debug.Log("Invoke_CandyEnoughBuyBtn");
		// Deducts buyTwoCurrency and activates the role, then unlocks suit 2 and dresses the
		// current model in it.
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, buyTwoCurrency);
		GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
		GameRunningData.m_pIns.ActiveHero(role);
		PopPackageLogic.m_pIns.HandRoleSucesss(role);
		CollectInfoManager.instance.UnlockRole(role);

		Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(role, 2);

		RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(2);
		//预览
		RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
		// The change-suit button is pressed automatically only while this role's stored preview
		// flag is still 0.
		if(LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + role, 0) == 0)
			SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
		SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, 2);
	}

	public void Invoke_BuyNewRoleEnough () {
		PurchaseBothRoleAndCloth = false;
		Buy2ExchangeRole = false;

		// Role-only unlock paid from the balance at the ComputeUnlockNeed cost. The role becomes
		// the active hero only while the character panel is showing.
		CurrencyTypeValuePair[] array = GameRunningData.m_pIns.ComputeUnlockNeed(role);
		ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, array);
		GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
		if(UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
			GameRunningData.m_pIns.ActiveHero(role);
		PopPackageLogic.m_pIns.HandRoleSucesss(role);
		CollectInfoManager.instance.UnlockRole(role);
	}
	//skip to ex
	public void Invoke_BuyNewRoleNotEnough_back() {
		PurchaseBothRoleAndCloth = false;
		Buy2ExchangeRole = true;
		// Records the role on UnLockCharacterWin before any purchase path starts.
		UnLockCharacterWin.m_pInstance.curBuyRoleIndex = role;
		// Gem shortfall: buy the recorded tier directly. Gold shortfall: exchange and unlock if
		// gems suffice, otherwise pass the tier and its exchange index to PopPackageLogic's
		// buy-more flow.
		if (!needExchange) {
			PayManager.m_pIns.callPluginPurchase(curBuyIndex2Role);
		} else {
			if (enoughToEx) {
				PopPackageLogic.m_pIns.ExchangeIndex = getNeedGemIAP(curNeedCoin4Role);
				PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
				Invoke_BuyNewRoleEnough();
			} else {
				// PayType to exchange index follows SuitPayMap order: Item9 gives 0, Item10 gives
				// 1, Item11 gives 2, Item23 gives 3.
				if (curBuyIndex2Role == PayType.Item9) {
					PopPackageLogic.m_pIns.ExchangeIndex = 0;
				} else if (curBuyIndex2Role == PayType.Item10) {
					PopPackageLogic.m_pIns.ExchangeIndex = 1;
				} else if (curBuyIndex2Role == PayType.Item11) {
					PopPackageLogic.m_pIns.ExchangeIndex = 2;
				} else if (curBuyIndex2Role == PayType.Item23) {
					PopPackageLogic.m_pIns.ExchangeIndex = 3;
				}
				PopPackageLogic.m_pIns.curBuyIndex = curBuyIndex2Role;
				PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();
			}
		}
	}
	//not enough, pop up confirm
	public void Invoke_BuyNewRoleNotEnough() {
		// Setting IsBuyRole makes GetRole use the 45000 gold target and marks the flow as
		// role-only.
		IsBuyRole = true;
		if(CharacterPanelLogic.m_pIns.PreSeeRoleType == RoleLogicNew.HeroType.XiaoMing) {
			GetRole();
		}else{
			PopPackageLogic.m_pIns.ShowSecConfirmTip(show1_priceNum, show1_candyNum + "棒棒糖", Invoke_BuyNewRoleNotEnough_back);
		}
	}

	private void GetRole() {
		// needGem and needCoin hold the current gem and gold balances, not amounts required.
		int needGem = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
		int needCoin = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
		
		CurrencyTypeValuePair[] array = GameRunningData.m_pIns.ComputeUnlockNeed(RoleLogicNew.HeroType.XiaoMing);

		// Fixed gold target: 45000 for role only, 98000 otherwise. With 20000 gold held and
		// IsBuyRole set, lessCoin is 25000.
		int tempNeedCoin = IsBuyRole ? 45000 : 98000;
		int lessCoin = tempNeedCoin - needCoin;
		int needExCoin = PopPackageLogic.m_pIns.GetExchangeCoins(lessCoin);
		int needExGem = PopPackageLogic.m_pIns.GetNeedGems(needExCoin);
		// The tier comes from the gems still missing after the exchange cost. It is used only when
		// the balance falls short.
		SuitPayStru lessPay = GetSuitPay(needExGem - needGem);
		int needMoney = lessPay.NeedMoney;
		// Enough gems shows an exchange tip; otherwise the tier's price is offered. Both confirm
		// into Invoke_BuyNewRoleNotEnough_back.
		if(needGem - needExGem >= 0) {
			PopPackageLogic.m_pIns.ShowSecTip(needExGem, needExCoin + "金币", Invoke_BuyNewRoleNotEnough_back);
		} else {
			PopPackageLogic.m_pIns.ShowSecConfirmTip(needMoney, lessPay.CouldGetCandy + "棒棒糖", Invoke_BuyNewRoleNotEnough_back);
		}
	}
	/// <summary>
	/// Registered lazily with PopPackageLogic and initialised with this panel, like
	/// unlockNewRoleTip.
	/// </summary>
	public BuyNewSuitTip buyNewSuitTipObj {
		get{
			if(null == _buyNewSuitTipObj) {
				_buyNewSuitTipObj = PopPackageLogic.m_pIns.RegistTip<BuyNewSuitTip>("BuyNewSuitTip");
				_buyNewSuitTipObj.Init(this);
			}
			return _buyNewSuitTipObj;
		}
	}
	
	/// <summary>
	/// Stores the role, suit and suit config that Invoke_BuyNewSuitBtn charges later.
	/// </summary>
	public void ShowBuyNewSuitPop(int _role, int _suit) {
		role  = _role;
		suit = _suit;
		sInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_role + "_" + _suit];		
		buyNewSuitTipObj.ShowBuyNewSuitPop(IconTool.GetNewRoleIconName(_role), RoleNameMap[_role], sInfo, GameRunningData.m_pIns.CurrencyInfoMap);
	}

	/// <summary>
	/// When the balance allows, this pays sInfo.CurrencyNeed and unlocks the suit. Otherwise the
	/// caller's price and gem count go into a confirmation that ends in BuySuitIAPBack.
	/// </summary>
	public void Invoke_BuyNewSuitBtn(int _buyCandyMoney = 0, int _buyCandyNum = 0) {
		if(ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, sInfo.CurrencyNeed)) {
			PopPackageLogic.m_pIns.NeedExchangeCoin = false;
			ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, sInfo.CurrencyNeed);
			Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(role, suit);
			
			// On the rank detail panel, only the unlock and payment happen. Elsewhere the model is
			// re-dressed only for a role that is already unlocked.
			if(UILogic.m_pIns.CurPanelName != PANEL_NAME.RANKDETAIL_PANEL) {
				if(GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.HeroState != HERO_STATE.UNUNLOCK)
				{
					RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(suit);
					RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
				}
				//预览
				if(suit == 2) {
					if(LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + role, 0) == 0)
						SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
				} else if(suit == 3) {
					if(LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview_2" + role, 0) == 0)
						SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtnTwo();
				}
				SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(role, suit);
			}
		}else{
			PopPackageLogic.m_pIns.ShowSecConfirmTip(_buyCandyMoney, _buyCandyNum + "棒棒糖", BuySuitIAPBack);
		}
	}

	public void BuySuitIAPBack() {
		BuySuitIAP = true;
		PayManager.m_pIns.callPluginPurchase((PayType)curBuyIndex2Suit);
	}
	
	/// <summary>
	/// Clears UnLockCharacterWin's buyRoleIAP, then opens the suit buy tip for the previewed role
	/// and its previewed suit slot.
	/// </summary>
	public void Invoke_CharacterPanelBuySuitBtn () {
		UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
		int index = CharacterPanelLogic.m_pIns.PreSeeRoleType;		
		ShowBuyNewSuitPop(index, Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(index));
	}
}
