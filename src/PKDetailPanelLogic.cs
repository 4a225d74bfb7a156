/*
 * Detail panel whose Awake hooks the TweenPosition finish to refresh refreshRootObj through
 * PopPackageLogic. Return brings back the previous panel.
 */
using UIExtension;

using UnityEngine;


public class PKDetailPanelLogic : BaseWin
{
    [SerializeField]
    private GameObject refreshRootObj;

    void Awake()
    {
        init();
    }

    #region Event Handler
    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    #endregion

    void init()
    {
        TweenPosition _objAnim = GetComponent<TweenPosition>();
        // Requires a TweenPosition on the same object; the refresh runs each time that tween
        // finishes.
        EventDelegate.Add(_objAnim.onFinished, () => { PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRootObj); });
    }
}
