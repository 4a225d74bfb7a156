/*
 * Drives the shop panel: switching between option item pages, item upgrades, gem-to-gold exchange
 * and package purchase buttons. Awake stores a single instance, which is reached through m_pIns;
 * when no instance exists yet, the getter asks UILogic to register the panel. While
 * Singleton<PowerupLogic>.Instance.IsForcePowerup or FinishPanelLogic.m_pIns.IsForceRestart is
 * set, every tab handler except the prop tab returns early. Upgrade handlers pass through to their
 * UpgradeItemInShop and report only successful upgrades to CollectInfoManager. Purchase handlers
 * either open a confirm tip whose callback reaches PayManager or PopPackageLogic, or call those
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PowerupsPanelLogic :BaseWin , I360SDKLayout
{
	[SerializeField]
	private GameObject CandyObj;
	[SerializeField]
	private GameObject GoldObj;
	[SerializeField]
	private UISprite  BG;




	public GameObject MonthPackageBtn;
	
	public GameObject HasbuyMonthPackage;


	
	[SerializeField]
	private UIPlayTween[]			forceColseTweenArr;

	private static  PowerupsPanelLogic _pIns = null;
	/// <summary>
	/// The getter returns a non-null value only if registering the panel runs Awake, which assigns
	/// _pIns. Once _pIns is set, later calls skip registration.
	/// </summary>
	public static  PowerupsPanelLogic m_pIns
	{
		get
		{
			if( _pIns == null )
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.POWERUPS_PANEL , "PowerupsPanel");
			}
			return _pIns ; 
		
		}

		private set
		{
			_pIns = value ;

		}

	}

	public UILabel[]	 SurplusNumber;

	public UpgradeItemInShop IBPlaneInShop;
	public UpgradeItemInShop IBMoreHPInShop;
	public UpgradeItemInShop IBDashInShop;

	public UpgradeItemInShop ICPBoxFeverInShop;
	public UpgradeItemInShop ICPMagnetInShop;
	public UpgradeItemInShop ICPDashInShop;
	public UpgradeItemInShop ICPJumpInShop;
	public UpgradeItemInShop ICPPlaneInShop;
	public UpgradeItemInShop ICPHealHPInShop;
	public UpgradeItemInShop ICPLotteryInShop;

	[SerializeField]
	private GameObject		 freshRoot;


	/// <summary>
	/// The instance is published first, so anything reached during init or RegistPowerups finds
	/// m_pIns already set and does not trigger a second registration through the getter.
	/// </summary>
	void Awake()
	{
		m_pIns = this;

		init();

		// 注册UI动画播放完成回调
		for( int i = 0; i < forceColseTweenArr.Length; ++i ){
			if( forceColseTweenArr[i] != null )
				InitPanelLogic.m_pIns.RegistTween( forceColseTweenArr[i] );
		}

		UIBackgroundFit.AdaptiveCoinGem( GoldObj);
		UIBackgroundFit.AdaptiveCoinGem( CandyObj);
		UIBackgroundFit.AdaptiveBG( BG);

		GameRunningData.m_pIns.RegistPowerups(this);

		// The panel is left inactive after setup. OnEnable then does the per-show refresh each
		// time the panel is activated again.
		gameObject.SetActive(false);

		judgmentSystemAndUpdateShow();
	}

	/// <summary>
	/// Runs on every activation, so the month-package buttons and the 360 variants reflect the
	/// current values in PopPackageLogic and ServerControl.
	/// </summary>
	void OnEnable()
	{


		initMonthPackageBtn( PopPackageLogic.m_pIns.HaveBuyMonthPackage );

		if(ServerControl.m_pIns.Active360SDK){
			Debug.LogError("Fresh 360 !!!!!!");
			SwitchIn360Mode(true);
		}
		else
		{
			SwitchIn360Mode(false);
		}
	}

	void OnDisable()
	{
	}

	//init month package button status
	void initMonthPackageBtn( int _haveBuyMonthPackage) {
		
		// Both objects are hidden first so that exactly one ends up active. A value of 1 shows
		// HasbuyMonthPackage; any other value, such as 0 or 2, shows the buy button.
		MonthPackageBtn.SetActive(false);
		
		HasbuyMonthPackage.SetActive(false);
		
		if(_haveBuyMonthPackage == 1){
			HasbuyMonthPackage.SetActive(true);
		}else{
			MonthPackageBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Calls Init on all ten shop items in a fixed order: the three IB items, then the seven ICP
	/// items.
	/// </summary>
	public void InitShow()
	{
		// 统一调用初始化写在这里
		IBPlaneInShop.Init();
		IBMoreHPInShop.Init();
		IBDashInShop.Init();

		ICPBoxFeverInShop.Init();
		ICPMagnetInShop.Init();
		ICPDashInShop.Init();
		ICPJumpInShop.Init();
		ICPPlaneInShop.Init();
		ICPHealHPInShop.Init();
		ICPLotteryInShop.Init();

	}



	#region  upgradeICPShop

	/// <summary>
	/// Every upgrade handler below follows this shape. Invoke_UpgradeItem on the matching
	/// UpgradeItemInShop reports success, and only a true result is passed to
	/// CollectInfoManager.FinishUpgradeItem with a string key. A false result ends the handler with
	/// no side effect here.
	/// </summary>
	public void Invoke_UpgradICPMagnet()
	{
		if( ICPMagnetInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "ICPMagnet" );
		}
		else
		{
			return ;
		}
		
	}

	public void Invoke_UpgradICPDash()
	{
		if( ICPDashInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "ICPDash" );
		}
		else
		{
			return ;
		}
		
	}


	public void Invoke_UpgradICPJump()
	{
		if( ICPJumpInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "ICPJump" );
		}
		else
		{
			return ;
		}
		
	}

	public void Invoke_UpgradICPPlane()
	{
		if( ICPPlaneInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "ICPPlane" );
		}
		else
		{
			return ;
		}
		
	}
	public void Invoke_UpgradICPHealHP()
	{
		if( ICPHealHPInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "CPHealHP" );
		}
		else
		{
			return ;
		}
		
	}

	#endregion

	#region  upgradeIBShop
	public void Invoke_UpgradIBPlane()
	{
		if( IBPlaneInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "IBPlane" );
		}
		else
		{
			return ;
		}

	}
	public void Invoke_UpgradIBMoreHP()
	{
		if( IBMoreHPInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "IBMoreHP" );
		}
		else
		{
			return ;
		}

	}
	public void Invoke_UpgradIBDash()
	{
		if( IBDashInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "IBDash" );
		}
		else
		{
			return ;
		}

	}

	#endregion

	#region  新添加upgradeShop


	public void Invoke_UpgradICPBoxFever()
	{
		if( ICPBoxFeverInShop.Invoke_UpgradeItem() )
		{
			CollectInfoManager.instance.FinishUpgradeItem( "ICPBoxFever" );
            // The box-fever upgrade also advances the magic box running data, but only after the
            // shop item has confirmed the upgrade.
            MagicBoxManager.m_pIns.MBRunningData.Upgrade();
		}
		else
		{
			return ;
		}
		
	}


    public void Invoke_UpgradICPLottery()
    {
        if (ICPLotteryInShop.Invoke_UpgradeItem())
        {
            CollectInfoManager.instance.FinishUpgradeItem("ICPLottery");
        }
        else
        {
            return;
        }




    }

	#endregion


	/// <summary>
	/// Looks up the full price for _itemNum items (default 1) from ItemClassManager and checks it
	/// against the current wallet. When the wallet is short, it logs and returns false without
	/// touching any currency. Otherwise it deducts every listed currency, plays the level-up sound
	/// and returns true.
	/// </summary>
	private bool couldBuyIBItem(int _itemType, int _itemNum = 1)
	{
		CurrencyTypeValuePair[] _cnArr = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum) ;
		
		if(!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap , _cnArr) ){

			MyDebug.LogError( "Currency Not Enough To Buy " + _itemNum + " Item(s)" );

			return false ;
		}
		
		ExMethod.UseCurrency( GameRunningData.m_pIns.CurrencyInfoMap , _cnArr );

		SoundController.m_pIns.PlaySoundByName("LevelUp");

		return true ;
		
	}



	public UILabel TotalCoinsTxt ;
	public UILabel TotalGemsTxt ;
	/// <summary>
	/// Writes the current gold and gem values once, then subscribes to each currency's change event
	/// so the labels follow later changes. The map must contain both the GOLD and GEM keys. Each
	/// call adds another pair of handlers and none are removed here, so after two calls each change
	/// updates a label twice.
	/// </summary>
	public void BindCurStatisticsInfoShow( System.Collections.Generic.IDictionary<CURRENCY_TYPE , CurrencyTypeValuePair> _currencyInfoMap )
	{
		ExMethod.SetText( TotalCoinsTxt , _currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue  );
		ExMethod.SetText( TotalGemsTxt, _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue );
		
		
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange +=
			delegate(int  _currencyValue ) {
			ExMethod.SetText( TotalCoinsTxt , _currencyValue  );
		} ;
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange +=
			delegate(int _currencyValue) {
			ExMethod.SetText( TotalGemsTxt, _currencyValue );
		} ;
		
	}



	#region  items logic

	/// <summary>
	/// Hooks the panel's TweenPosition finish callback so that it refreshes freshRoot through
	/// PopPackageLogic. It then caches one UIButton per option card and one UIScrollView per option
	/// item. ShowOneOptionItem relies on these cached arrays being index-aligned with OptionCards
	/// and OptionItems.
	/// </summary>
	void init()
	{
		
		EventDelegate.Add( this.GetComponent<TweenPosition>().onFinished, new EventDelegate.Callback(
			delegate() {
				PopPackageLogic.m_pIns.CallBack_RefreshUI( freshRoot );
				
			}) );

		optionCardBtns = new UIButton[OptionCards.Length];
		for( int i = 0; i < optionCardBtns.Length; ++i )
		{
			optionCardBtns[i] = OptionCards[i].gameObject.GetComponent<UIButton>();
		}

		OptionItemScrollViews = new UIScrollView[OptionItems.Length];
		for( int i = 0; i < OptionItemScrollViews.Length; ++i )
		{
			OptionItemScrollViews[i] = OptionItems[i].gameObject.GetComponent<UIScrollView>();
		}
	}


	public GameObject[] OptionItems;
	private UIScrollView[] OptionItemScrollViews;
	public UISprite[] OptionCards;
	private UIButton[] optionCardBtns;
	public GameObject[] OptionNamesLabel;
	public GameObject[] OptionNamesPic;


	public GameObject SuperValuePackage;
	public GameObject AllHeroPackage;

	public UIGrid Grid_Obj;
	private FirstBuyGemDoubleTip _firstBuyGemDoubleTipObj;
	public GameObject[] FirstBuyGemDoubleAd;
	
	public UISprite ShopBg_Pic;

	public GameObject[] ShowFirstDoubleObj;
	public GameObject[] HaveBuyFirstDoubleObj;

	public UIScrollView ScrollView;

    public GameObject Candy250Common_Obj;
    public GameObject Candy2504360_Obj;
    public GameObject SuperCommon_Obj;
    public GameObject Super4360_Obj;
    public GameObject AllHeroCommon_Obj;
    public GameObject AllHero4360_Obj;

	public GameObject[] ExchangeBtns;
	private ExchangeCoinSuccessTip _exchangeCoinSuccessTipObj;
	/// <summary>
	/// The prop tab recomputes the upgradable count before it is shown. Unlike the other tabs, it
	/// is not blocked by a forced powerup or a forced restart.
	/// </summary>
	public void Invoke_PeopCard()
	{
		CouldUpgradeItemNumber();
		ShowOneOptionItem( OptionItem.Prop );
	}

	/// <summary>
	/// The coin, candy and package tabs ignore clicks during a forced powerup or forced restart,
	/// which leaves the player on the current tab.
	/// </summary>
	public void Invoke_CoinCard()
	{
		if(Singleton<PowerupLogic>.Instance.IsForcePowerup || FinishPanelLogic.m_pIns.IsForceRestart)
		{
			return;
		}
		ShowOneOptionItem( OptionItem.Gold );
	}

	public void Invoke_CandyCard()
	{
		if(Singleton<PowerupLogic>.Instance.IsForcePowerup || FinishPanelLogic.m_pIns.IsForceRestart)
		{
			return;
		}
		ShowOneOptionItem( OptionItem.Candy );
	}

	public void Invoke_PackageCard()
	{
		if(Singleton<PowerupLogic>.Instance.IsForcePowerup || FinishPanelLogic.m_pIns.IsForceRestart)
		{
			return;
		}
		
		RefreshShopPackage();
		ShowOneOptionItem( OptionItem.Package);
	}

	/// <summary>
	/// Hides the all-hero package once every hero is unlocked. It then re-enables the grid and sets
	/// repositionNow so the grid lays the remaining packages out again.
	/// </summary>
	public void RefreshShopPackage()
	{

		if(GameRunningData.m_pIns.IsAllHeroUnlcok())
		{
			AllHeroPackage.SetActive(false);
		}
		else
		{
			AllHeroPackage.SetActive(true);
		}


		Grid_Obj.enabled = true;
		Grid_Obj.repositionNow = true;
	}

	/// <summary>
	/// The tip is created through PopPackageLogic.RegistTip on first access and reused from
	/// _firstBuyGemDoubleTipObj afterward.
	/// </summary>
	FirstBuyGemDoubleTip firstBuyGemDoubleTipObj
	{
		get
		{
			if(null == _firstBuyGemDoubleTipObj)
			{
				_firstBuyGemDoubleTipObj = PopPackageLogic.m_pIns.RegistTip<FirstBuyGemDoubleTip>("FirstBuyGemDoubleTip");
			}
			
			return _firstBuyGemDoubleTipObj;
		}
	}

	public void SetFirstBuyGemDoubleTipShow(bool _state)
	{
		firstBuyGemDoubleTipObj.Show(_state);
	}

	/// <summary>
	/// Deactivates every page and marks every card unselected, then activates only the page for
	/// option, whose enum value is used directly as the array index. OptionNamesPic,
	/// OptionNamesLabel, OptionCards and optionCardBtns must each be at least as long as
	/// OptionItems.
	/// </summary>
	public void ShowOneOptionItem( OptionItem option )
	{
		for( int i = 0; i < OptionItems.Length;++ i )
		{
			OptionItems[i].SetActive( false );
			OptionNamesPic[i].SetActive( true );
			OptionNamesLabel[i].SetActive( false );
			OptionCards[i].spriteName = "Button_NotSelected";
			optionCardBtns[i].normalSprite = "Button_NotSelected";
		}
		int index = (int)option;
		OptionItems[index].SetActive( true );
		OptionNamesPic[index].SetActive( false );
		OptionNamesLabel[index].SetActive( true );
		OptionCards[index].spriteName = "Button_Selected";
		optionCardBtns[index].normalSprite = "Button_Selected";
		// Every tab switch resets the selected page's vertical scroll bar to 0.
		OptionItemScrollViews[index].verticalScrollBar.value = 0.0f;

		SoundController.m_pIns.PlaySoundByName("Button");

		// A stored FirstBuyGem of 0, which is also the default when the key is missing, shows the
		// first-buy double offers; on page 2 it also shows the double tip popup. Any other value
		// shows the already-bought markers instead. ShowFirstDoubleObj and HaveBuyFirstDoubleObj
		// are walked in step, so the second array must be at least as long as the first.
		if(LocalInfoLogic.m_pIns.GetInt("FirstBuyGem", 0) == 0)
		{
			if(index == 2)
			{		
				firstBuyGemDoubleTipObj.Show(true);
			}
			
			for(int i = 0; i < FirstBuyGemDoubleAd.Length; ++i)
			{
				FirstBuyGemDoubleAd[i].SetActive(true);
			}
			
			for( int i = 0; i < ShowFirstDoubleObj.Length; ++i)
			{
				ShowFirstDoubleObj[i].SetActive(true);
				HaveBuyFirstDoubleObj[i].SetActive(false);
			}
		}
		else
		{
			for(int i = 0; i < FirstBuyGemDoubleAd.Length; ++i)
			{
				FirstBuyGemDoubleAd[i].SetActive(false);
			}
			
			for( int i = 0; i < ShowFirstDoubleObj.Length; ++i)
			{
				ShowFirstDoubleObj[i].SetActive(false);
				HaveBuyFirstDoubleObj[i].SetActive(true);
			}
			
		}

		// Page 0 shows the VIP tip for PropExTime; every other page hides the little VIP panel.
		if(index == 0)
		{
			PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.PropExTime);
		}
		else
		{
			PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
		}


		// Every switch resets the background to height 557 at the origin. Only pages 1 and 2
		// enlarge it to 630 and move it down by 36.4.
		ShopBg_Pic.height = 557;
		ShopBg_Pic.transform.localPosition = Vector3.zero;
		if(index == 1 || index == 2)
		{
			ShopBg_Pic.height = 630;
			ShopBg_Pic.transform.localPosition = new Vector3(0, -36.4f, 0);
		}


	}

	/// <summary>
	/// Hides only the first-buy ad objects; ShowFirstDoubleObj and HaveBuyFirstDoubleObj are left
	/// unchanged.
	/// </summary>
	public void CloseDoubleAdPanel()
	{		
		for(int i = 0; i < FirstBuyGemDoubleAd.Length; ++i)
		{
			FirstBuyGemDoubleAd[i].SetActive(false);
		}

	}





	/// <summary>
	/// Uses the same guard and target page as Invoke_CoinCard, just as Invoke_AddCandy mirrors
	/// Invoke_CandyCard.
	/// </summary>
	public void Invoke_AddCoin()
	{
		if(Singleton<PowerupLogic>.Instance.IsForcePowerup  || FinishPanelLogic.m_pIns.IsForceRestart)
		{
			return;
		}
		
		ShowOneOptionItem( OptionItem.Gold );
	}

	public void Invoke_AddCandy()
	{
		if(Singleton<PowerupLogic>.Instance.IsForcePowerup  || FinishPanelLogic.m_pIns.IsForceRestart)
		{
			return;
		}
		
		ShowOneOptionItem( OptionItem.Candy );
	}

	/// <summary>
	/// BanScrollBar and ResetScrollBar only toggle ScrollView.enabled; they do not change the
	/// scroll position.
	/// </summary>
	public void BanScrollBar()
	{
		ScrollView.enabled = false;
	}

	public void ResetScrollBar()
	{
		ScrollView.enabled = true;
	}

	/// <summary>
	/// Zeroes CouldUpgradeItemNumbers first, which raises OnCouldUpgradeNumChangeEvent with 0. It
	/// then asks all ten shop items to re-check whether they can be upgraded.
	/// </summary>
	public void CouldUpgradeItemNumber()
	{
		Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers = 0;

		IBPlaneInShop.WhetherCouldUpgradeItem();
		IBMoreHPInShop.WhetherCouldUpgradeItem();
		IBDashInShop.WhetherCouldUpgradeItem();

		
		ICPBoxFeverInShop.WhetherCouldUpgradeItem();
		ICPMagnetInShop.WhetherCouldUpgradeItem();
		ICPDashInShop.WhetherCouldUpgradeItem();
		ICPJumpInShop.WhetherCouldUpgradeItem();
		ICPPlaneInShop.WhetherCouldUpgradeItem();
		ICPHealHPInShop.WhetherCouldUpgradeItem();
		ICPLotteryInShop.WhetherCouldUpgradeItem();


	}

	/// <summary>
	/// For each of the candy, super and all-hero packages, exactly one of its two objects is
	/// active. The 4360 variant is shown when _beIn360Mode is true, and the Common variant
	/// otherwise.
	/// </summary>
	public void SwitchIn360Mode(bool _beIn360Mode)
	{
        Debug.LogError("_in360:" + _beIn360Mode);
		if (_beIn360Mode)
		{
			// 棒棒糖 1
			Candy250Common_Obj.SetActive(false);
			Candy2504360_Obj.SetActive(true);

			// 土豪大礼包
			SuperCommon_Obj.SetActive(false);
			Super4360_Obj.SetActive(true);

			// 超级角色大礼包
			AllHeroCommon_Obj.SetActive(false);
			AllHero4360_Obj.SetActive(true);
		}
		else
		{
			Candy250Common_Obj.SetActive(true);
			Candy2504360_Obj.SetActive(false);
			
			SuperCommon_Obj.SetActive(true);
			Super4360_Obj.SetActive(false);
			
			AllHeroCommon_Obj.SetActive(true);
			AllHero4360_Obj.SetActive(false);
		}
	}

	// 钻石兑换铜币
	// 按钮的索引值顺序决定着对应兑换数额的值
	public IDictionary<int, CurrencyTypeValuePair[]> GemsMap = new Dictionary<int, CurrencyTypeValuePair[]> { 
		{ 0, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 30), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 10000)}},
		{ 1, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 60), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 25000)}},
		{ 2, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 120), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 55000)}},
		{ 3, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 200), new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, 98000)}}
	};
	public UILabel[] CandyRMBNumber;
	public UILabel SuperPackageRMBNumber;


	private ExchangeCoinSuccessTip exchangeCoinSuccessTipObj
	{
		get
		{
			if(null == _exchangeCoinSuccessTipObj)
			{
				_exchangeCoinSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeCoinSuccessTip>("ExchangeCoinSuccessTip");
			}
			
			return _exchangeCoinSuccessTipObj;
		}
	}

	/// <summary>
	/// Obj must be one of ExchangeBtns, because its index picks the GemsMap entry; an object not in
	/// the array gives -1, which has no entry. Only the gem cost in element 0 is checked. The
	/// button sound plays whether or not the exchange happens.
	/// </summary>
	public void Invoke_CoinsExchange(GameObject Obj)
	{
		int index = Array.IndexOf(ExchangeBtns, Obj);
		
		if(!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap , GemsMap[index][0]) ){

			Debug.LogError("Currency Not Enough!!!");
		}
		else
		{
			ExchangeSuccess(index);
		}
		
		SoundController.m_pIns.PlaySoundByName("Button");

	}



	/// <summary>
	/// GemsMap maps an exchange button index to a pair: element 0 is the gem cost and element 1 is
	/// the gold gained. For _index 2, this takes 120 gems, adds 55000 gold and passes 55000 to the
	/// success tip. This method does no balance check of its own, so callers must check first.
	/// Afterward it clears PopPackageLogic.NeedExchangeCoin.
	/// </summary>
	public void ExchangeSuccess(int _index)
	{
		GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].UseCurrency((int)GemsMap[_index][0].CurrencyValue);
		GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency((int)GemsMap[_index][1].CurrencyValue);
		
		exchangeCoinSuccessTipObj.ExchangeSuccess(_index, (int)GemsMap[_index][1].CurrencyValue);
		
		SoundController.m_pIns.PlaySoundByName("LevelUp");

		PopPackageLogic.m_pIns.NeedExchangeCoin = false;

	}






	/// <summary>
	/// After the success tip closes, a suit purchase flagged by BuySuitIAP is retried and that flag
	/// is cleared. A role purchase flagged by Buy2ExchangeRole is also retried, but that flag is
	/// left as it is here.
	/// </summary>
	public void Invoke_CloseExchangeSuccessPanel()
	{
		SoundController.m_pIns.PlaySoundByName("Button");
		if(SuitCharacterPanel.m_pInstance.BuySuitIAP)
		{
			SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn(0,0);
			SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
		}

		if(SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
		{

			SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
		}


	}
	

	/// <summary>
	/// GemExchangeCoin and GemExchangeCoin4SuitAbout differ only in the check they run before
	/// exchanging: IsCurrencyEnough here and IsCurrencyEnoughNoPop below. Both return without
	/// changes when gems are short.
	/// </summary>
	public void GemExchangeCoin(int index)
	{
		if(!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap , GemsMap[index][0]) )
		{
			Debug.LogError("Currency Not Enough!!!,index:"+index);
			
			return ;
		}
		else
		{
			ExchangeSuccess(index);
		}
	}

	public void GemExchangeCoin4SuitAbout(int index)
	{
		if(!ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap , GemsMap[index][0]) )
		{
			Debug.LogError("Currency Not Enough!!!,index:"+index);
			
			return ;
		}
		else
		{
			ExchangeSuccess(index);
		}
	}


	public void BuyCandy1()
	{
		PayManager.m_pIns.Invoke_BuyCandy1();
	}
	
	public void BuyCandy2()
	{
		PayManager.m_pIns.Invoke_BuyCandy2();
	}
	
	public void BuyCandy3()
	{
		PayManager.m_pIns.Invoke_BuyCandy3();
	}
	
	public void BuyCandy4()
	{
		PayManager.m_pIns.Invoke_BuyCandy4();
	}
	
	/// <summary>
	/// Each Invoke_BuyCandy handler opens a second confirm tip with a price and a label. Only the
	/// confirm callback, the matching BuyCandy method, hands the purchase to PayManager.
	/// </summary>
	public void Invoke_BuyCandy1()
	{
		PopPackageLogic.m_pIns.ShowSecConfirmTip( 5.0f ,"20个棒棒糖", BuyCandy1 );
	}
	
	
	public void Invoke_BuyCandy2()
	{
		PopPackageLogic.m_pIns.ShowSecConfirmTip( 15.0f ,"100个棒棒糖",BuyCandy2);
	}
	
	public void Invoke_BuyCandy3()
	{
		PopPackageLogic.m_pIns.ShowSecConfirmTip( 20.0f ,  "150个棒棒糖" ,BuyCandy3);
	}
	
	public void Invoke_BuyCandy4()
	{
		PopPackageLogic.m_pIns.ShowSecConfirmTip( 30.0f , "250个棒棒糖" , BuyCandy4);
	}
	
	public void BuySuperPackageBtn()
	{
		PopPackageLogic.m_pIns.Invoke_BuySuperPackageBtn();
		
	}
	
	public void BuyAllHeroPackage()
	{
		PayManager.m_pIns.Invoke_BuyAllHeroPackage();
		
	}
	
	public void Invoke_BuyMonthPackageBtn()
	{
		PopPackageLogic.m_pIns.Invoke_BuyMonthPackageBtn();
	}
	
	
	public void Invoke_BuyOverValuePackageBtn()
	{
		
		PopPackageLogic.m_pIns.Invoke_BuyOverValuePackageBtn();
	}
	
	/// <summary>
	/// The super and all-hero packages also go through a confirm tip first, while the month and
	/// over-value packages go straight to PopPackageLogic.
	/// </summary>
	public void Invoke_BuySuperPackageBtn()
	{
		PopPackageLogic.m_pIns.ShowSecConfirmTip( 20.0f ,"土豪大礼包", BuySuperPackageBtn );
	}
	
	public void Invoke_BuyAllHeroPackage()
	{
		PopPackageLogic.m_pIns.ShowSecConfirmTip( 25.0f , "超级角色大礼包" , BuyAllHeroPackage);
	}

	/// <summary>
	/// The 360 purchase handlers call PayManager directly, without a confirm tip.
	/// </summary>
	public void Invoke_BuyAllHeroPackage4360()
	{
		PayManager.m_pIns.Invoke_BuyAllHeroPackage4360();
	}


	public void Invoke_BuySuperPackageBtn360()
	{
		PayManager.m_pIns.Invoke_BuySuperPackage4360();
	}

	public void Invoke_BuyCandy360()
	{
		PayManager.m_pIns.Invoke_BuyCandy4360();
	}
	#endregion


	#region  items logic


	void judgmentSystemAndUpdateShow()
	{

	}

	/// <summary>
	/// Returns to whichever panel UILogic recorded as the previous one.
	/// </summary>
	public void Invoke_Return()
	{
		UILogic.m_pIns.BringLastPanelIn();
	}
	

	#endregion


}
