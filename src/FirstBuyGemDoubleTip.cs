/*
 * Button handlers for a first-purchase gem-double offer. They hide the popup with a click sound,
 * show or hide it, or forward the purchase to PayManager with two null arguments.
 */
using UnityEngine;

public class FirstBuyGemDoubleTip : MonoBehaviour
{
    //首次购买糖果翻倍礼包X
    public void Invoke_CloseFisrtBuyGemPanel()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    //显示或隐藏
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    //购买糖果翻倍
    public void Invoke_BuyCandy4()
    {
        PayManager.m_pIns.Invoke_BuyCandy4(null, null);
    }
}
