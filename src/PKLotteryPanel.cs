/*
 * Runs the ticket lottery screen: tab handlers switch between the copper, silver and gold wheels
 * and restyle the panel, and the draw handler checks tickets, may buy one after a confirmation
 * popup, starts the view's spin and asks the server for a result. A spin lasts at least
 * minLotteryTime seconds, and the server's result index is shown at once or when that time passes,
 * whichever is later. While bInPKLottery is set, handlers that check CanClick return early.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class PKLotteryPanel : BaseWin
{
    public static PKLotteryPanel m_pIns = null;

    [SerializeField]
    private PKLotteryView curLotteryView;

    private Wheel curWheel;

    public UISprite[] TitleSpr;

    public UILabel[] GoldenTxt;

    public UISprite TurntableBigSpr;
    public UISprite TurntableSmallSpr;
    public UISprite TurntableArrow;

    public UILabel LotteryDesc;

    public UISprite LotteryDescSpr;

    public UISprite TicketPic;

	/// <summary>
	/// Set when a draw starts; cleared by the view's finish callback, a server failure, or any
	/// branch that does not spin.
	/// </summary>
	bool bInPKLottery = false;

	private float minLotteryTime = 4f;
	private float timer = 0;
	/// <summary>
	/// False while a spin is under its minimum time; lotterSlowDown marks a server result waiting
	/// for Update to apply tIndex.
	/// </summary>
	private bool lotterEnoughTime = true;
	private bool lotterSlowDown = false;
	private int tIndex = 0;

    public UILabel TotalLerreryTxt;
    public UISprite LerreryIcon;

    public UILabel TotalGemsTxt;
    public UILabel RemainTxt;

    /// <summary>
    /// Filled with three entries in the static constructor; a ticket type outside them makes the
    /// label refresh methods throw.
    /// </summary>
    private static readonly IDictionary<TICKET_TYPE, string> lotteryIconMap;

    private AudioSource slotAS;

    public UILabel NeedDesc;
    public UILabel NeedCandyNumber;
    public UILabel NeedCandyNumberBtn;

    public GameObject NeedUseCandyPop;
    /// <summary>
    /// Set when the buy-ticket popup opens; the next draw that finds state -1 clears it and buys
    /// instead of reopening the popup.
    /// </summary>
    bool haveShowPop = false;

    static PKLotteryPanel()
    {
        Dictionary<TICKET_TYPE, string> map = new Dictionary<TICKET_TYPE, string>();
        map.Add(TICKET_TYPE.Au, "Icon_Gold");
        map.Add(TICKET_TYPE.Ag, "Icon_Silver");
        map.Add(TICKET_TYPE.Cu, "Icon_Copper");
        lotteryIconMap = map;
    }

    void Awake()
    {
        m_pIns = this;

        slotAS = gameObject.GetComponent<AudioSource>();

        PKLotteryManager.OnPKAllChangeEvent += updateLotteryAll;
        PKLotteryManager.OnPKAllowedChangeEvent += updateLotteryAllowed;
    }

    /// <summary>
    /// Rebuilds the view only when the ticket type changes, so reselecting the current tab keeps
    /// the existing layout. curWheel stays null until the first switch, and the draw handler reads
    /// it.
    /// </summary>
    void showLotteryView(Wheel _wheel)
    {
        if (curWheel == null || curWheel.CurTicketType != _wheel.CurTicketType)
        {
            curLotteryView.Init(_wheel);
            curWheel = _wheel;
        }
    }

    /// <summary>
    /// Each switch handler loads its wheel from the manager's map, highlights its tab (Cu 2, Ag 1,
    /// Au 0), swaps the metal's sprites and refreshes counts and texts.
    /// </summary>
    public void Invoke_SwitchCuLottery()
    {
        if (!CanClick)
        {
            return;
        }

        showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Cu]);
        updateTitle(2);

        TurntableBigSpr.spriteName = "UI_Turntable Copper";
        TurntableSmallSpr.spriteName = "UI_Pointer Copper";
        TurntableArrow.spriteName = "UI_Arrow Copper";

        updateLotteryNumber(TICKET_TYPE.Cu);

        LotteryDesc.SetText("参加小学运动会获得");
        NeedDesc.SetText("奖券不足，参加小学运动会获得奖券");
        NeedCandyNumber.SetText("x");

        LotteryDescSpr.spriteName = "Icon_Copper";
        TicketPic.spriteName = "Icon_Copper";
    }

    public void Invoke_SwitchAgLottery()
    {
        if (!CanClick)
        {
            return;
        }

        showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Ag]);
        updateTitle(1);

        TurntableBigSpr.spriteName = "UI_Turntable Silver";
        TurntableSmallSpr.spriteName = "UI_Pointer Silver";
        TurntableArrow.spriteName = "UI_Arrow Silver";

        updateLotteryNumber(TICKET_TYPE.Ag);
        LotteryDesc.SetText("参加中学体育考试获得");
        NeedDesc.SetText("奖券不足，参加中学体育考试获得奖券");

        LotteryDescSpr.spriteName = "Icon_Silver";
        TicketPic.spriteName = "Icon_Silver";
    }

    public void Invoke_SwitchAuLottery()
    {
        if (!CanClick)
        {
            return;
        }

        showLotteryView(Singleton<PKLotteryManager>.Instance.WheelMap[TICKET_TYPE.Au]);
        updateTitle(0);

        TurntableBigSpr.spriteName = "UI_Turntable Gold";
        TurntableSmallSpr.spriteName = "UI_Pointer Gold";
        TurntableArrow.spriteName = "UI_Arrow Gold";

        updateLotteryNumber(TICKET_TYPE.Au);
        LotteryDesc.SetText("参加大学体能测试获得");
        NeedDesc.SetText("奖券不足，参加大学体能测试获得奖券");
        LotteryDescSpr.spriteName = "Icon_Gold";
        TicketPic.spriteName = "Icon_Gold";
    }

    /// <summary>
    /// Resets every tab to "UI_Down", then marks the one at _index as "UI_Up"; GoldenTxt is indexed
    /// alongside TitleSpr, so it needs at least as many entries.
    /// </summary>
    void updateTitle(int _index)
    {
        for (int i = 0; i < TitleSpr.Length; i++)
        {
            TitleSpr[i].spriteName = "UI_Down";
            TitleSpr[i].transform.GetComponent<UIButton>().normalSprite = "UI_Down";
            GoldenTxt[i].color = new Color(47, 22, 85);
            GoldenTxt[i].effectStyle = UILabel.Effect.Outline;
        }

        TitleSpr[_index].spriteName = "UI_Up";
        TitleSpr[_index].transform.GetComponent<UIButton>().normalSprite = "UI_Up";
        GoldenTxt[_index].color = new Color(255, 255, 255);
        GoldenTxt[_index].effectStyle = UILabel.Effect.None;
    }

    /// <summary>
    /// The flags are raised before checking tickets, and every branch that does not start a spin
    /// lowers bInPKLottery and raises lotterEnoughTime again.
    /// </summary>
    public void Invoke_Lottery()
    {
        if (CanClick)
        {
            bInPKLottery = true;
			lotterEnoughTime = false;
			lotterSlowDown = false;
        }
        else
        {
            return;
        }


		// A positive state spins directly, -1 goes to the popup-or-buy path, and any other value
		// ends in LotteryFailNum.
		int ticketState = Singleton<PKLotteryManager>.Instance.CanPKLotteryOnce(curWheel.CurTicketType);
        if (ticketState > 0)
        {
            updateLotteryNumber(curWheel.CurTicketType);

            curLotteryView.LotteryBegin();
            playStartLotterySound();
            CollectInfo(curWheel.CurTicketType);
            Singleton<ServerLogic>.Instance.PKLottery(UserAccount.Instance.UID,
                                           curWheel.CurTicketType,
                                           Singleton<PKActivityManager>.Instance.CurSeasonInfo.SeasonID,
                                           pkLotterySuccess,
                                           pkLotteryFail);

        }
        else if (ticketState == -1)
        {
            // The first -1 only opens the popup and releases the panel; Invoke_PopOKBtn calls back
            // here with haveShowPop set, which then tries the purchase.
            if (!haveShowPop)
            {
                showNeedTicketPop();
                bInPKLottery = false;
                lotterEnoughTime = true;
                return;
            }

            haveShowPop = false;

            // The price is charged from the shared currency map and one ticket is added through
            // GetAndSave before the same server request is made.
            CurrencyTypeValuePair needGems = ExMethod.GetTicketPrice(curWheel.CurTicketType);

            if (ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, needGems))
            {
                ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, needGems);

                Singleton<PKLotteryManager>.Instance.GetAndSave(curWheel.CurTicketType, 1);

                updateLotteryNumber(curWheel.CurTicketType);

                curLotteryView.LotteryBegin();
                playStartLotterySound();
                Singleton<ServerLogic>.Instance.PKLottery(UserAccount.Instance.UID,
                                               curWheel.CurTicketType,
                                               Singleton<PKActivityManager>.Instance.CurSeasonInfo.SeasonID,
                                               pkLotterySuccess,
                                               pkLotteryFail);
            }
            else
            {
                bInPKLottery = false;
                lotterEnoughTime = true;
            }
        }
		else  
		{
			bInPKLottery = false;
			lotterEnoughTime = true;
			curLotteryView.LotteryFailNum();
		}
    }

    /// <summary>
    /// Reports the draw with a label per ticket type; an unknown type only logs an error.
    /// </summary>
    void CollectInfo(TICKET_TYPE tTy)
    {
        switch (tTy)
        {
            case TICKET_TYPE.Cu:
                CollectInfoManager.instance.LuckDraw("ChouJiang_Tong");
                break;
            case TICKET_TYPE.Ag:
                CollectInfoManager.instance.LuckDraw("ChouJiang_Yin");
                break;
            case TICKET_TYPE.Au:
                CollectInfoManager.instance.LuckDraw("ChouJiang_Jin");
                break;
            default:
                Debug.LogError("CollectInfo zhuanPan Error");
                break;
        }
    }

	/// <summary>
	/// Counts time only during a spin under its minimum length. Once timer passes minLotteryTime (4
	/// seconds as initialized), it resets to 0 and, if a server result is waiting, the view stops
	/// at tIndex and unlocks the panel in its callback.
	/// </summary>
	void Update()
	{
		if(!lotterEnoughTime && timer<minLotteryTime)
		{
			timer+=Time.deltaTime;
			
			if(timer>minLotteryTime)
			{
				lotterEnoughTime = true;
				timer = 0;

				if(lotterSlowDown)
				{
					curLotteryView.LotteryOnce(tIndex, curWheel.GetAwardByIndex(tIndex), delegate(){bInPKLottery = false;});
					lotterSlowDown = false;
				}
			}
		}
	}


    /// <summary>
    /// The reply is '|'-separated and its second part is JSON whose "result" field is the award
    /// index, so a|{"result":3} gives tIndex 3. The view stops there now if the minimum time has
    /// passed; otherwise Update does it later.
    /// </summary>
    void pkLotterySuccess(string _param)
    {
        string[] paramArr = _param.Split('|');
        JsonData jd_ret = JsonMapper.ToObject(paramArr[1]);

		tIndex = int.Parse(jd_ret["result"].ToString());

        Singleton<PKLotteryManager>.Instance.PKLotteryOnce(curWheel.CurTicketType);

		if(lotterEnoughTime){
			curLotteryView.LotteryOnce(tIndex, curWheel.GetAwardByIndex(tIndex), delegate(){bInPKLottery = false;});
		}else{
			lotterSlowDown = true;
		}
    }

    /// <summary>
    /// Unlocks the panel at once, shows the network failure and stops the looping spin sound.
    /// </summary>
    void pkLotteryFail(string _param)
    {
		bInPKLottery = false;
        curLotteryView.LotteryFailNet();
        PlayLotterySound();
    }

    /// <summary>
    /// Shows the current gem count and adds a handler to the gem entry's change event; each call
    /// adds another handler, and a map without a GEM entry throws.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }

    /// <summary>
    /// Reads both counts from the manager; the two event handlers below each receive one count and
    /// set only its label, while all three refresh the price texts and icon.
    /// </summary>
    void updateLotteryNumber(TICKET_TYPE _type)
    {
        int lotteryNumber = Singleton<PKLotteryManager>.Instance.GetPKLotteryNumber(_type);
        TotalLerreryTxt.SetText(lotteryNumber);
        RemainTxt.SetText(Singleton<PKLotteryManager>.Instance.GetPKLotteryRemainNumber(_type).ToString());

        NeedCandyNumber.SetText(getPriceDesc(_type));
        NeedCandyNumberBtn.SetText(getPriceDesc(_type));

        LerreryIcon.spriteName = lotteryIconMap[_type];
    }

    void updateLotteryAll(TICKET_TYPE _type, int _count)
    {
        TotalLerreryTxt.SetText(_count.ToString());

        NeedCandyNumber.SetText(getPriceDesc(_type));
        NeedCandyNumberBtn.SetText(getPriceDesc(_type));

        LerreryIcon.spriteName = lotteryIconMap[_type];
    }

    void updateLotteryAllowed(TICKET_TYPE _type,  int _count)
    {
        RemainTxt.SetText(_count.ToString());

        NeedCandyNumber.SetText(getPriceDesc(_type));
        NeedCandyNumberBtn.SetText(getPriceDesc(_type));

        LerreryIcon.spriteName = lotteryIconMap[_type];
    }

    /// <summary>
    /// A ticket price of 20 gives "x20".
    /// </summary>
    string getPriceDesc(TICKET_TYPE _type)
    {
        return "x" + ExMethod.GetTicketPrice(_type).CurrencyValue;
    }

    public void Invoke_GetTicket()
    {
        if (!CanClick)
        {
            return;
        }

        Invoke_Return();
        PKEntrancePanelLogic.m_pIns.ShowHowToGetTicket(curWheel.CurTicketType);
    }

    public void Invoke_AddCandy()
    {
        if (!CanClick)
        {
            return;
        }

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKLOTTERY_PANEL);
        CharacterPanelLogic.m_pIns.HideEffect();
    }

    public void Invoke_Return()
    {
        if (!CanClick)
        {
            return;
        }

        stopAllSound();
        UILogic.m_pIns.BringLastPanelIn();
    }

    public bool CanClick
    {
        get
        {
            return !bInPKLottery;
        }
    }

    public void PlayLotterySound()
    {
        slotAS.Stop();
    }

    /// <summary>
    /// Stops whatever is playing, then loops the "Rotation" clip at the global sound volume until a
    /// stop call.
    /// </summary>
    void playStartLotterySound() {
        slotAS.Stop();
        slotAS.clip = SoundController.m_pIns.GetSoundClipByName("Rotation");
        slotAS.loop = true;
        slotAS.volume = AudioManager.m_pIns.m_SoundVolume;
        slotAS.Play();
    }

    void stopAllSound()
    {
        slotAS.Stop();
    }

    void showNeedTicketPop()
    {
        NeedUseCandyPop.SetActive(true);
        haveShowPop = true;
    }

    /// <summary>
    /// Retries the draw with haveShowPop still set, so if the state is still -1 Invoke_Lottery goes
    /// straight to the purchase.
    /// </summary>
    public void Invoke_PopOKBtn()
    {
        NeedUseCandyPop.SetActive(false);
        Invoke_Lottery();
    }

    /// <summary>
    /// Clearing the flag makes the next draw with state -1 show the popup again.
    /// </summary>
    public void Invoke_PopCloseBtn()
    {
        NeedUseCandyPop.SetActive(false);
        haveShowPop = false;
    }
}
