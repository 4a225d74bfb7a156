/*
 * Max-level popup that shows one role picture and the role name, then replays its scale tween.
 * Closing notifies PopPackageLogic first and then hides the popup.
 */
using UnityEngine;

public class MaxLevelTip : MonoBehaviour
{
    [SerializeField]
    public GameObject[] rolePicArrObj;
    [SerializeField]
    public UILabel roleNameTxt;
    [SerializeField]
    public TweenScale maxLevelTween;

    public void ShowMaxLevel(int _index,string _roleName)
    {
        for (int i = 0; i < rolePicArrObj.Length; i++)
            rolePicArrObj[i].SetActive(false);
        // Every picture is hidden first, so _index selects the only visible one and must be in
        // range.
        rolePicArrObj[_index].SetActive(true);
        roleNameTxt.SetText(_roleName);
        maxLevelTween.ResetToBeginning();
        maxLevelTween.PlayForward();
        gameObject.SetActive(true);
    }

    //关闭最大等级设置X
    public void Invoke_CloseMaxLevel()
    {
        PopPackageLogic.m_pIns.Invoke_CloseMaxLevel();
        gameObject.SetActive(false);
    }
}
