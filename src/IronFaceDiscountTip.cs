/*
 * Stateless popup that forwards its buy button to PayManager and its close button to
 * PopPackageLogic.
 */
using UnityEngine;

public class IronFaceDiscountTip : MonoBehaviour
{
    //铁面礼包X
    public void Invoke_BuyDisIronMan()
    {
        PayManager.m_pIns.Invoke_BuyDisIronMan();
    }

    //关闭
    public void Invoke_CloseDiscountIconFacePackage()
    {
        PopPackageLogic.m_pIns.Invoke_CloseDiscountIconFacePackage();
    }
}
