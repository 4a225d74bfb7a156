/*
 * Free package popup that works through a PopPackageLogic. Init must run before any close handler
 * or tween finish, because it stores that logic and binds the tween's finish event to its
 * CallBack_RefreshUI. Show(true) and GetFreePackage both replay the scale tween from the start.
 * ShowPackageGet switches between the two FreePackageGet objects.
 */
using UnityEngine;

public class FreePackageTip : MonoBehaviour {
    private PopPackageLogic popPackageLogic;
    [SerializeField]
    private TweenScale freeTween;
    public GameObject[] FreePackageGet;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        // EventDelegate.Set replaces any existing onFinished handlers, so calling Init again still
        // leaves exactly one callback.
        EventDelegate.Set(freeTween.onFinished, () =>{popPackageLogic.CallBack_RefreshUI(gameObject);});
    }

	public void Show (bool _state) 
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            freeTween.ResetToBeginning();
            freeTween.PlayForward();
        }
	}

    public void Invoke_CloseFreePackage()
    {
        popPackageLogic.Invoke_CloseFreePackage();
    }

    public void Invoke_BuyFreePackage()
    {
        PayManager.m_pIns.Invoke_BuyFreePackage();
    }
    //未购买获取棒棒糖
    public void GetFreePackage()
    {
        ShowPackageGet(false);
        freeTween.ResetToBeginning();
        freeTween.PlayForward();
    }
    //购买了物品的棒棒糖
    public void ShowPackageGet(bool _state)
    {
        // Exactly one of the two objects is active afterwards, so FreePackageGet needs at least
        // two entries.
        FreePackageGet[0].SetActive(_state);
        FreePackageGet[1].SetActive(!_state);
    }
}
