/*
 * Request failure popup with settable text. Init must store PopPackageLogic and bind the tween's
 * finished event to its refresh callback before Show.
 */
using UnityEngine;

public class RequestFailNewTip : MonoBehaviour
{
    #region Instance Filed
    PopPackageLogic popPackageLogic;
    [SerializeField]
    UILabel requestFailTipTxt;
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
            // Rewinds so the tween and its callback run again on each opening.
            requestFailTween.ResetToBeginning();
            requestFailTween.PlayForward(); 
        }
    }

    /// <summary>
    /// Can be called before or after Show; the label keeps the text until the next call.
    /// </summary>
    public void SetContent(string _str)
    {
        requestFailTipTxt.SetText(_str);
    }

    public void Invoke_CloseRequestFail()
    {
        popPackageLogic.Invoke_CloseRequestFail();
    }
    #endregion
}
