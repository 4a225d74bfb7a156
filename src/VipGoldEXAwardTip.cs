/*
 * Popup that only shows or hides itself; its close button hides it directly without using the
 * stored PopPackageLogic.
 */
using UnityEngine;

public class VipGoldEXAwardTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_ClosePanel()
    {
        gameObject.SetActive(false);
    }
}
