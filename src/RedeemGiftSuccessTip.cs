/*
 * Success popup after redeeming a gift. Init hooks the tween's finished event to
 * CallBack_RefreshUI with this popup's object, so it must run before Show. EventDelegate.Set
 * replaces earlier handlers, so repeated Init calls don't stack.
 */
using UnityEngine;

public class RedeemGiftSuccessTip : MonoBehaviour
{
    #region Instance Filed
    PopPackageLogic popPackageLogic;
    [SerializeField]
    TweenScale redeemSuccessTween;
    #endregion

    #region Instance Method
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(redeemSuccessTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
    }
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            // Rewinding first lets the tween replay, and its finished callback fire again, each
            // time the popup opens.
            redeemSuccessTween.ResetToBeginning();
            redeemSuccessTween.PlayForward();
        }
    }

    public void Invoke_CloseRedeemFailedPanel()
    {
        popPackageLogic.Invoke_CloseRedeemFailedPanel();
    }
    #endregion
}
