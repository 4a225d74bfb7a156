/*
 * Exit-confirmation popup that only toggles its own visibility and forwards its yes and no buttons
 * to the InitPanelLogic passed to Init. Init must run before either button is pressed.
 */
using UnityEngine;

public class GameExitTip : MonoBehaviour
{
    private InitPanelLogic initPanelLogic;

    public void Init(InitPanelLogic _initPanelLogic)
    {
        initPanelLogic = _initPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    /// <summary>
    /// 按钮――是
    /// </summary>
    public void Invoke_ExitGameTipYes()
    {
        initPanelLogic.Invoke_ExitGameTipYes();
    }

    /// <summary>
    /// 按钮――否
    /// </summary>
    public void Invoke_ExitGameTipNo()
    {
        initPanelLogic.Invoke_ExitGameTipNo();
    }
}
