/*
 * Over-value package popup driven by the PopPackageLogic given to Init, which must run before
 * closing or before the tween finishes. Show(true) replays the tween from the start, and
 * ShowPackageGet switches between two content objects.
 */
using UnityEngine;

public class OverValuePackageTip : MonoBehaviour {
    private PopPackageLogic popPackageLogic;
    public GameObject[] OverValuePackageGet;
    [SerializeField]
    private TweenScale overValuePackageTween;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        // Set replaces earlier handlers, so each time the tween finishes exactly one callback
        // passes this gameObject to CallBack_RefreshUI.
        EventDelegate.Set(overValuePackageTween.onFinished, () => {popPackageLogic.CallBack_RefreshUI(gameObject);});
    }

	public void Show (bool _state) 
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            overValuePackageTween.ResetToBeginning();
            overValuePackageTween.PlayForward();
        }
	}

    public void ShowPackageGet(bool _state)
    {
        // Leaves exactly one of the two objects active, so OverValuePackageGet needs at least two
        // entries.
        OverValuePackageGet[0].SetActive(_state);
        OverValuePackageGet[1].SetActive(!_state);
    }

    public void Invoke_CloseOverValuePackage()
    {
        popPackageLogic.Invoke_CloseOverValuePackage();
    }

    public void Invoke_BuyOverValuePackage()
    {
        PayManager.m_pIns.Invoke_BuyOverValuePackage();
    }
}
