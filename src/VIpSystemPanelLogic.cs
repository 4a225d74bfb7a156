/*
 * Panel that shows the player's VIP tier and offers the upgrade purchase. Every OnEnable re-reads
 * the level from VipRunningData and sets the tier icon, next-tier figures, tip, effect object and
 * button text, then marks the info panel as open. Both buy entry points stop at the maximum level.
 * The in-panel one first asks for confirmation at a price of 6 and buys in the callback. BuyVip
 * sends the purchase item for the next tier to PayManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class VipSystemPanelLogic : BaseWin
{
    public static VipSystemPanelLogic m_pIns = null;

    public UISprite ViplevelLogoSprite;
    public UILabel[] VipEverydayGetNums;
    public GameObject[] VIpEffect_Objs;
    public UILabel BtnDec_Text;
    public UILabel BtnText;
    public UISprite BtnBg;
    public bool m_bIsVipInfoPanel;

    public GameObject GoldVipTipObj;
    public GameObject NomalTipObj;

    /// <summary>
    /// Icon for each current level from 0 to 3; levels 2 and 3 share the diamond icon.
    /// </summary>
    IDictionary<int, string> ViplevelTagMap = new Dictionary<int, string>()
	{
	    {0,"Icon_Gold Vip"},
	    {1,"Icon_Platinum Vip"},
	    {2,"Icon_Diamonds Vip"},
	    {3,"Icon_Diamonds Vip"},
	};

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {

    }

    public void OnEnter()
    {
        GoldVipTipObj.SetActive(false);
        NomalTipObj.SetActive(false);

        int curVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        ViplevelLogoSprite.spriteName = ViplevelTagMap[curVipLevel];
        for (int i = 0; i < VipEverydayGetNums.Length; i++)
        {
            // The labels show the next tier's level, capped at 3: level 1 shows 2, and level 3
            // shows 3.
            if (curVipLevel == 3)
            {
                ExMethod.SetText(VipEverydayGetNums[i], curVipLevel);
            }
            else
            {
                ExMethod.SetText(VipEverydayGetNums[i], curVipLevel + 1);
            }
        }


        if (curVipLevel == 0)
        {
            GoldVipTipObj.SetActive(true);
        }
        else
        {
            NomalTipObj.SetActive(true);
        }


        for (int i = 0; i < VIpEffect_Objs.Length; i++)
        {
            VIpEffect_Objs[i].SetActive(false);
        }
        // The effect array is indexed by level, so it needs an entry for every level from 0 to 3.
        VIpEffect_Objs[curVipLevel].SetActive(true);

        InitBtnAndTip(curVipLevel);
    }

    void OnEnable()
    {
        OnEnter();
        m_bIsVipInfoPanel = true;
    }

    void OnDisable()
    {
        m_bIsVipInfoPanel = false;
    }

    void InitBtnAndTip(int _vipLevel)
    {
        if (_vipLevel == 0)
        {
            ExMethod.SetText(BtnDec_Text, "仅需6元即可获得黄金贵族");
            ExMethod.SetText(BtnText, "购 买");
        }
        else if (_vipLevel == 1)
        {
            ExMethod.SetText(BtnDec_Text, "仅需6元升级白金贵族");
            ExMethod.SetText(BtnText, "购 买");
        }
        else if (_vipLevel == 2)
        {
            ExMethod.SetText(BtnDec_Text, "仅需6元升级钻石贵族");
            ExMethod.SetText(BtnText, "购 买");
        }
        else
        {
            // At the top level the description and button background are hidden, and the button
            // reads as top tier.
            BtnDec_Text.gameObject.SetActive(false);
            BtnBg.enabled = false;
            ExMethod.SetText(BtnText, "顶 级");
        }
    }

    public void Invoke_Buy()
    {
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
            return;
        BuyVip();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_InVipInfoPannelBuy()
    {
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
            return;

        int lv = Singleton<VipRunningData>.Instance.CurVipLevel;
        // The tier name passed to the confirmation is the tier being bought: level 0 buys gold, 1
        // platinum and 2 diamond.
        string name = lv == 0 ? "黄金贵族" : lv == 1 ? "白金贵族" : "钻石贵族";
        PopPackageLogic.m_pIns.ShowSecConfirmTip(6, name, BuyVipBack);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void BuyVipBack()
    {
        m_bIsVipInfoPanel = true;
        BuyVip();
    }

    public void Invoke_CloseVipinfoPanel()
    {
        UILogic.m_pIns.BringLastPanelIn();
        m_bIsVipInfoPanel = false;
        SoundController.m_pIns.PlaySoundByName("Button");
    }


    void BuyVip()
    {
        // Each level below 3 maps to the purchase item of the next tier. Level 3 is stopped
        // earlier by IsMaxVipLevel, so the default case only logs.
        switch (Singleton<VipRunningData>.Instance.CurVipLevel)
        {
            case 0:
                PayManager.m_pIns.callPluginPurchase(PayType.Item31);
                break;
            case 1:
                PayManager.m_pIns.callPluginPurchase(PayType.Item32);
                break;
            case 2:
                PayManager.m_pIns.callPluginPurchase(PayType.Item33);
                break;
            default:
                Debug.LogError("vip Upgrade Error!!!");
                break;
        }
    }
}
