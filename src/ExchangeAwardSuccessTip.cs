/*
 * Award display for a successful exchange. It uses the award binding from GiftAwardLogic, opens
 * when awards are bound, and notifies the lantern shop panel before hiding when closed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeAwardSuccessTip : GiftAwardLogic
{
    LanternShopPanelLogic lanternShopPanelLogic;
    public void Init(LanternShopPanelLogic _lanternShopPanelLogic)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
    }
    /// <summary>
    /// Left empty, so the base class's initial show behaviour does not run for this popup.
    /// </summary>
    public override void InitShow(bool _flag)
    {
    }

    /// <summary>
    /// Fills the award display through the base class first and only then makes the popup visible.
    /// </summary>
    public override void Bind(IDictionary<ChipType, int> _awardMap)
    {
        base.Bind(_awardMap);
        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }

    public void Invoke_CloseExPanel()
    {
        lanternShopPanelLogic.Invoke_CloseExPanel();
        Close();
    }
}
