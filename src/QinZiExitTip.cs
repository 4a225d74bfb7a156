/*
 * Exit confirm popup. Init must store the panel logic first, because both buttons only forward to
 * it. Show plays the tween forward only when opening.
 */
using UnityEngine;

public class QinZiExitTip : MonoBehaviour
{
    #region Instance Filed
    public TweenScale QinZiExitTween;
    #endregion

    #region Instance Filed
    QinZiPanelLogic qinZiPanelLogic;
    #endregion

    #region Instance Method
    public void Init(QinZiPanelLogic _qinZiPanelLogic)
    {
        qinZiPanelLogic = _qinZiPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            QinZiExitTween.PlayForward();
        }
    }
    public void Invoke_QinZiExitYes()
    {
        qinZiPanelLogic.Invoke_QinZiExitYes();
    }
    public void InvokeQinZiExitNo()
    {
        qinZiPanelLogic.InvokeQinZiExitNo();
    }
    #endregion
}
