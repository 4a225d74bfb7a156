/*
 * Confirm popup for leaving during a game. Init must store the entrance panel before either button
 * handler runs, since both only forward to that panel's matching method.
 */
using UnityEngine;

public class PKExitInGameTip : MonoBehaviour 
{
    #region Instance Filed
    public TweenScale PExitInGameTween;
    #endregion

    #region Instance Filed
    PKEntrancePanelLogic pkEntrancePanelLogic;
    #endregion

    #region Instance Method
    public void Init(PKEntrancePanelLogic _pkEntrancePanelLogic)
    {
        pkEntrancePanelLogic = _pkEntrancePanelLogic;
    }

    /// <summary>
    /// Plays the scale tween only when showing. Hiding just deactivates the object.
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            PExitInGameTween.PlayForward();
        } 
    }
    public void Invoke_ExitInGamePopOK()
    {
        pkEntrancePanelLogic.Invoke_ExitInGamePopOK();
    }
    public void Invoke_ExitInGamePopNO()
    {
        pkEntrancePanelLogic.Invoke_ExitInGamePopNO();
    }
    #endregion
}
