/*
 * Fixed-text request failure popup. Init must run before Show so the tween's finished event
 * reaches PopPackageLogic's refresh callback. Closing forwards to that logic.
 */
using UnityEngine;

public class RequestFailTip : MonoBehaviour
{
    #region Instance Filed
    PopPackageLogic popPackageLogic;
    [SerializeField]
    TweenScale requestFailTween;
    #endregion

    #region Instance Method
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(requestFailTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            // Resetting first lets the tween replay every time the popup is shown.
            requestFailTween.ResetToBeginning();
            requestFailTween.PlayForward();
        }
    }

    public void Invoke_CloseRequestFailTip()
    {
        popPackageLogic.Invoke_CloseRequestFailTip();
    }

    #endregion  
}
