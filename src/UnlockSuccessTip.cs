/*
 * Unlock-success popup. HandRoleSucesss hides every icon, then shows the one for the given index
 * along with the hero name. Closing notifies PopPackageLogic before hiding the popup.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class UnlockSuccessTip : MonoBehaviour
{
    [SerializeField]
    public GameObject[] unlockRoleIconArr;

    [SerializeField]
    public UILabel unlockRoleNameTxt;

    private int index;

    public void HandRoleSucesss(int _index, string _roleName)
    {
        index = _index;

        for (int i = 0; i < unlockRoleIconArr.Length; i++)
        {
            unlockRoleIconArr[i].SetActive(false);
        }
        // _index is 1-based: 1 shows element 0, so it must lie between 1 and the array length.
        unlockRoleIconArr[_index - 1].SetActive(true);
        unlockRoleNameTxt.SetText(_roleName);
        gameObject.SetActive(true);

    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        PopPackageLogic.m_pIns.Invoke_CloseHandRoleSucesssPanel();
        gameObject.SetActive(false);
    }
}
