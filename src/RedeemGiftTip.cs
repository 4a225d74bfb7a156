/*
 * Gift-code entry popup. Init must store PopPackageLogic and bind the tween's finished event to
 * its refresh callback before Show. Both buttons forward to that logic.
 */
using UnityEngine;

public class RedeemGiftTip : MonoBehaviour
{
    #region Instance Filed
    PopPackageLogic popPackageLogic;
    [SerializeField]
    TweenScale redeemGiftTween;
    public UIInput CDK;
    #endregion

    #region Instance Method
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(redeemGiftTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
    }
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state)
        {
            // Resetting before playing makes the tween, and so the refresh callback, run on every
            // opening.
            redeemGiftTween.ResetToBeginning();
            redeemGiftTween.PlayForward();
        }
    }
    public void Invoke_CloseRedeemPanel()
    {
        popPackageLogic.Invoke_CloseRedeemPanel();
    }

    /// <summary>
    /// Passes nothing along; the entered text stays in the CDK field.
    /// </summary>
    public void Invoke_Submit()
    {
        popPackageLogic.Invoke_Submit();
    }

    #endregion
}
