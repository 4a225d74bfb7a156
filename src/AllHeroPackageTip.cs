/*
 * Shows or hides a hero bundle popup. Buying hides it and opens a second confirmation, passing 25
 * and a title, whose callback starts the payment call with two null arguments. Closing the success
 * popup goes to the logic given to Init.
 */
using UnityEngine;

public class AllHeroPackageTip : MonoBehaviour {

    PopPackageLogic popPackageLogic;
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }

    public void BuyAllHeroPackage_Back()
    {
        PayManager.m_pIns.Invoke_BuyAllHeroPackage(null, null);
    }
    public void Invoke_BuyAllHeroPackage()
    {
        this.gameObject.SetActive(false);
        PopPackageLogic.m_pIns.ShowSecConfirmTip(25f, "超级角色大礼包", BuyAllHeroPackage_Back);
    }
    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        popPackageLogic.Invoke_CloseSuccessBuyAllHeroPop();
    }
}
