/*
 * VIP daily-award popup. ShowVipAward writes the same level value into every label, then shows the
 * popup. Closing goes through the PopPackageLogic stored by Init.
 */
using UnityEngine;

public class VipDailyGetAwardTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;

    public UILabel[] DailyGetAwardNums_Text;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseDailyGetAwardPanel()
    {
        popPackageLogic.Invoke_CloseDailyGetAwardPanel();
    }

    public void ShowVipAward(int _level)
    {
        for (int i = 0; i < DailyGetAwardNums_Text.Length; i++)
        {
            DailyGetAwardNums_Text[i].SetText(_level);
        }
        gameObject.SetActive(true);

    }
}
