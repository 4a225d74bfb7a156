/*
 * Confirm popup for leaving PK. Init must store the entrance panel before a button is pressed,
 * because both handlers forward to it.
 */
using UnityEngine;

public class PKExitTip : MonoBehaviour 
{
    #region Instance Filed
    public TweenScale PExitTween;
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
    /// The tween is played forward only when showing. Closing just deactivates the object.
    /// </summary>
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            PExitTween.PlayForward();
        }
    }
    public void Invoke_ExitPKPopOK()
    {
        pkEntrancePanelLogic.Invoke_ExitPKPopOK();
    }
    public void Invoke_ExitPKPopNO()
    {
        pkEntrancePanelLogic.Invoke_ExitPKPopNO();
    }
    #endregion
}
