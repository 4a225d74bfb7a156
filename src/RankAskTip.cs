using UnityEngine;

/// <summary>
/// Prompt popup whose yes and no buttons forward to the FinishPanelLogic stored by Init. Init must
/// run before either button is pressed.
/// </summary>
public class RankAskTip : MonoBehaviour
{
    #region Instance Filed
    FinishPanelLogic finiPanelLogic;
    #endregion

    #region Instance Method
    public void Init(FinishPanelLogic _finiPanelLogic)
    {
        finiPanelLogic = _finiPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_Yes()
    {
        finiPanelLogic.Inovke_EnterRankYes();
    }

    public void Invoke_No()
    {
        finiPanelLogic.Invoke_EnterRankNo();
    }
    #endregion
}
