/*
 * VIP upgrade success popup. ShowVipUpgradeSuccess sets the level badge, resizes it to its native
 * pixel size and shows the popup. Closing notifies PopPackageLogic and re-enters
 * VipSystemPanelLogic if an instance exists.
 */
using UnityEngine;

public class VipUpgradeSuccessTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public UISprite UpVipLevelTag_Pic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }
    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        popPackageLogic.Invoke_CloseVipUpVipLevelSuccessPanel();
        if (VipSystemPanelLogic.m_pIns != null)
            VipSystemPanelLogic.m_pIns.OnEnter();
    }

    public void ShowVipUpgradeSuccess(string _spriteName)
    {
        UpVipLevelTag_Pic.spriteName = _spriteName;
        UpVipLevelTag_Pic.MakePixelPerfect();
        gameObject.SetActive(true);
    }
}
