/*
 * Monthly package popup. Init stores the PopPackageLogic used by the close button, Show(true)
 * replays the tween from the start, and ConfigCurMonthPackage writes the four counts to their
 * labels. The counts can be set independently of Show; the labels keep their last values until it
 * is called again.
 */
using UnityEngine;

public class MonthPackageTodayTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    [SerializeField]
    private TweenScale monthPackageTween;
    public UILabel text_hadGetMonthPackageDays;
    public UILabel text_remainderDays;
    public UILabel text_remainderCandys;
    public UILabel text_remainderCoins;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            monthPackageTween.ResetToBeginning();
            monthPackageTween.PlayForward();
        }
	}

    public void ConfigCurMonthPackage(int _hadGetMonthPackageDays,int _remainderDays,int _remainderCandys,int _remainderCoins)
    {
        text_hadGetMonthPackageDays.SetText(_hadGetMonthPackageDays);
        text_remainderDays.SetText(_remainderDays);
        text_remainderCandys.SetText(_remainderCandys);
        text_remainderCoins.SetText(_remainderCoins);
    }

    public void Invoke_CloseMonthPackageToday()
    {
        // Needs Init to have run first, otherwise popPackageLogic is null.
        popPackageLogic.Invoke_CloseMonthPackageToday();
    }
}
