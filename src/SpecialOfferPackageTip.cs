/*
 * Drives the special-offer package popup. ShowSpecialOfferPackage shows the offer with its revive
 * or normal content, or starts the purchase directly when enableGameWin is off. The buy button
 * hides the popup and asks for confirmation; the confirmation callback starts the payment.
 * GetSpecialOfferPackage records the purchase. It then either closes the popup to run a stored
 * callback, or shows the received state when the main panel is not current.
 */
using UnityEngine;
using System;

public class SpecialOfferPackageTip : MonoBehaviour
{
    public GameObject[] ReviveShow, NormalShow;
    public TweenScale SpecialOfferTween;
    public GameObject[] SpecialOfferPackageGet;
    /// <summary>
    /// Set by GetSpecialOfferPackage, then run and cleared when the popup closes.
    /// </summary>
    public Action callBack;
    public UISprite CostSpr;
    public UILabel RMBNumber;

    public void ShowSpecialOfferPackage(bool _isReviver = false)
    {
        if (GameUIController.m_pIns.enableGameWin)
        {
            // ReviveShow and NormalShow are always switched opposite to each other.
            for (int i = 0; i < ReviveShow.Length; i++)
            {
                ReviveShow[i].SetActive(_isReviver);
            }
            for (int i = 0; i < NormalShow.Length; i++)
            {
                NormalShow[i].SetActive(!_isReviver);
            }
            gameObject.SetActive(true);
            SpecialOfferTween.ResetToBeginning();
            SpecialOfferTween.PlayForward();
        }
        else
        {
            PayManager.m_pIns.Invoke_BuySpecialOfferPackage(null);
        }

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    public void GetSpecialOfferPackage(Action _callBack = null)
    {
        callBack = _callBack;
        // With a callback, the popup closes at once, which runs the callback, and an analytics
        // event is sent.
        if (_callBack != null)
        {
            Invoke_CloseSpecialOfferPackage();
            CollectInfoManager.instance.SimpleEvent("Fuhuo_0.1");
        }
        else if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL)
        {
            gameObject.SetActive(true);
            // Shows the received content in element 1; closing restores element 0, so the next
            // opening starts from the offer state.
            SpecialOfferPackageGet[0].SetActive(false);
            SpecialOfferPackageGet[1].SetActive(true);
            SpecialOfferTween.ResetToBeginning();
            SpecialOfferTween.PlayForward();
            PopPackageLogic.m_pIns.SpecialOfferBtn.SetActive(false);
        }

        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // The flag is written both in memory and in local storage whichever branch ran, and
        // ResurrectTip reads the stored key to stop offering the package.
        PopPackageLogic.m_pIns.haveBuySpecialOfferPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuySpecialOfferPackage", 1);
    }
    public void Invoke_CloseSpecialOfferPackage()
    {
        SpecialOfferPackageGet[0].SetActive(true);
        SpecialOfferPackageGet[1].SetActive(false);
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        if (callBack != null)
        {
            callBack();
            // Cleared after the call so the callback runs only once.
            callBack = null;
        }
    }
    public void Invoke_BuySpecialOfferPackage()
    {
        gameObject.SetActive(false);
        PopPackageLogic.m_pIns.ShowSecConfirmTip(0.1f, "爱心大礼包", BuySpecialOfferPackage_Back, false);
    }
    public void BuySpecialOfferPackage_Back()
    {
        PayManager.m_pIns.Invoke_BuySpecialOfferPackage(null);
    }

    void Start()
    {
        updateShow();
    }

    void updateShow()
    {
    }
}
