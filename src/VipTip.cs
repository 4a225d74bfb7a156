/*
 * VIP buff popup. ShowCurVipTipInfo sets the level badge and builds the buff line from the Vip
 * data for the given buff type. At level 3 it also hides the price and buy button and moves the
 * buff block lower. The buy click forwards to the PopPackageLogic stored by Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class VipTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public UISprite VipLevelTag_Pic;
    public GameObject VipEnjoy_Obj;
    public UILabel VipBuff_Text;
    public UILabel UpgradePrice_Text;
    public GameObject BuyBtn;
    public GameObject Free_Obj;

    /// <summary>
    /// Free-entry counts per VIP level 0 to 3, e.g. level 2 gives 3; _vipLevel is used directly as
    /// the index, so it must be 0 to 3.
    /// </summary>
    private IList<int> pkfreeTimes = new List<int>() { 1, 2, 3, 3 };

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void ShowCurVipTipInfo(VipBuffType _tType, string _spriteName, int _vipLevel, Vip _vip)
    {
        VipLevelTag_Pic.spriteName = _spriteName;
        // The position is reset on every call so that an earlier level-3 offset does not carry
        // over.
        VipEnjoy_Obj.transform.localPosition = new Vector3(-83.72f, -288f, 0f);
        // Rates are multiplied by 100 to show a percentage, e.g. 0.2 shows +20%. The bracketed
        // codes are NGUI color tags. Any other buff type leaves the previous text in place.
        if (_tType == VipBuffType.CoinAddition)
            VipBuff_Text.SetText("[cd2e09]金币[-]" + "[8004cc]+" + (_vip.UPCoinRate4Show * 100) + "%[-]");
        else if (_tType == VipBuffType.IAP_OnlyOne_Extral_Gift)
            VipBuff_Text.SetText("[cd2e09]领道具大礼[-]");
        else if (_tType == VipBuffType.PropExTime)
            VipBuff_Text.SetText("[cd2e09]道具时长[-]" + "[8004cc]+" + (_vip.PropExTimeLongRate4Show * 100) + "%[-]");
        else if (_tType == VipBuffType.Relive)
            VipBuff_Text.SetText("[cd2e09]免费复活[-]" + "[8004cc]+" + _vip.ReviveFreeCount + "次[-]");
        else if (_tType == VipBuffType.PkFree)
            VipBuff_Text.SetText("[cd2e09]免费入场[-]" + "[8004cc]+" + pkfreeTimes[_vipLevel] + "次[-]");
        if (_vipLevel == 3)
        {
            UpgradePrice_Text.gameObject.SetActive(false);
            BuyBtn.SetActive(false);
            VipEnjoy_Obj.transform.localPosition = new Vector3(-83.72f, -300f, 0f);
        }
        gameObject.SetActive(true);
    }

    public void Invoke_ButtomVipTipBuy()
    {
        popPackageLogic.Invoke_ButtomVipTipBuy();
    }
}
