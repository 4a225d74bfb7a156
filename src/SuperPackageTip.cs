/*
 * Super package popup. Init links the scale tween's finish to PopPackageLogic.CallBack_RefreshUI
 * and keeps that logic for the close button. Show replays the tween from the start whenever it
 * opens, and the buy button goes to PayManager.
 */
using UnityEngine;

public class SuperPackageTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale superPackageTween;

    public GameObject[] SuperPackageGet;
    public UILabel RMBNumber;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(superPackageTween.onFinished, () => { popPackageLogic.CallBack_RefreshUI(gameObject); });
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state)
        {
            superPackageTween.ResetToBeginning();
            superPackageTween.PlayForward();
        }
    }

    public void ShowPackageGet(bool _state)
    {
        // The two objects are always opposite: true shows element 0, false shows element 1.
        SuperPackageGet[0].SetActive(_state);
        SuperPackageGet[1].SetActive(!_state);
    }

    public void Invoke_CloseSuperPackage()
    {
        popPackageLogic.Invoke_CloseSuperPackage();
    }

    public void Invoke_BuySuperPackage()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
    }

    void Start()
    {
        judgmentSystemAndUpdateShow();
    }

    void judgmentSystemAndUpdateShow()
    {
    }
}
