/*
 * Share-award popup that shows or hides itself and forwards the close click to the
 * FinishPanelLogic stored by Init, which must be called before the close button is used.
 */
using UnityEngine;

public class ShareSuccessAwardTip : MonoBehaviour
{
    private FinishPanelLogic finishPanelLogic;


    public void Init(FinishPanelLogic _finishPanelLogic)
    {
        finishPanelLogic = _finishPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseShareAwardPanel()
    {
        finishPanelLogic.Invoke_CloseShareAwardPanel();
    }
}
