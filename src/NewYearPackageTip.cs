/*
 * New-year package popup with two states. Before purchase it shows the purchase button, the cancel
 * button and the purchase content; afterwards it shows the confirm button and the confirm content.
 * Buying hides the popup and opens a second confirmation at price 1, whose callback calls
 * PayManager. RefreshNewYearPackageNum shows the remaining count unless the package is over.
 */
using UnityEngine;

public class NewYearPackageTip : MonoBehaviour 
{
    [SerializeField]
    private UIButton purchaseBtn;
    [SerializeField]
    private GameObject purchaseObj;
    [SerializeField]
    private UIButton confirmBtn;
    [SerializeField]
    private GameObject confirmObj;
    [SerializeField]
    private UILabel packageNumTxt;
    public GameObject CancelBtnObj;

    //关闭
    public void Invoke_CloseDiscountIconFacePackage()
    {
        // Uses the same PopPackageLogic close handler as the discount package, then hides this
        // popup.
        PopPackageLogic.m_pIns.Invoke_CloseDiscountIconFacePackage();
        Hide();
    }

    //购买
    public void Invoke_BuyPreferencePackage()
    {
        gameObject.SetActive(false);
        PopPackageLogic.m_pIns.ShowSecConfirmTip(1f, "新春特惠礼包", BuyPreferencePackage_Back, false);
    }

    public void BuyPreferencePackage_Back()
    {
        PayManager.m_pIns.Invoke_BuyPreferencePackage();
    }

    public void Show(bool _isBefore)
    {
        purchaseBtn.gameObject.SetActive(_isBefore);
        CancelBtnObj.SetActive(_isBefore);
        confirmBtn.gameObject.SetActive(!_isBefore);
        purchaseObj.SetActive(_isBefore);
        confirmObj.SetActive(!_isBefore);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void RefreshNewYearPackageNum(bool _isOver,int _showNum)
    {
        packageNumTxt.gameObject.SetActive(!_isOver);
        // The text is updated even while the label is hidden, so it is already correct when shown
        // again.
        packageNumTxt.SetText(_showNum);
    }
}
