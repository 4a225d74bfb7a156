/*
 * Shows a coin-exchange success popup with one selected coin icon and the gold amount, and
 * refreshes the main panel's lock button. Closing it hides the popup and hands control back to
 * PowerupsPanelLogic.
 */
using UnityEngine;
using Panel;

public class ExchangeCoinSuccessTip : MonoBehaviour
{
    [SerializeField]
    private UISprite[] coinIconArr;
    [SerializeField]
    private UILabel coinNumTxt;

    public void ExchangeSuccess(int _index, int _value)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < coinIconArr.Length; i++)
            coinIconArr[i].gameObject.SetActive(false);
        // All icons are hidden first, so _index picks the only visible one; it must be within
        // coinIconArr's bounds.
        coinIconArr[_index].gameObject.SetActive(true);
        coinNumTxt.SetText("金币" + _value);
        MainPanelLogic.m_pIns.RefreshLockBtn();
    }

    public void Invoke_CloseExchangeSuccessPanel()
    {
        gameObject.SetActive(false);
        PowerupsPanelLogic.m_pIns.Invoke_CloseExchangeSuccessPanel();
    }
}
