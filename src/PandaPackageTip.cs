/*
 * Purchase popup for a package. Init must store PopPackageLogic before the close handler runs.
 * Show rewinds the tween, so it replays on every opening.
 */
using UnityEngine;

public class PandaPackageTip : MonoBehaviour 
{
    #region Instance Filed
    PopPackageLogic popPackageLogic;
    [SerializeField]
    TweenScale pandaPackageTween;

    public UILabel Text_UnlockDesc;
    public UILabel Text_Money;
    #endregion

    #region Instance Method

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            pandaPackageTween.ResetToBeginning();
            pandaPackageTween.PlayForward();
        }
    }

    /// <summary>
    /// Shows _count in the description and picks the price from _needNum. Up to 10 gives 2元, 11 to
    /// 50 gives 8元, 51 to 150 gives 20元, and anything above gives 29元. For example, 60 shows
    /// "只需20元".
    /// </summary>
    public void SetContent(int _needNum, int _count)
    {
        Text_UnlockDesc.SetText(_count);
        if (_needNum <= 10)
        {
            Text_Money.SetText("只需2元");
        }
        else if (_needNum > 10 && _needNum <= 50)
        {
            Text_Money.SetText("只需8元");
        }
        else if (_needNum > 50 && _needNum <= 150)
        {
            Text_Money.SetText("只需20元");
        }
        else
        {
            Text_Money.SetText("只需29元");
        }
    }

    /// <summary>
    /// Buying goes to PayManager directly, not through PopPackageLogic.
    /// </summary>
    public void Invoke_BuyPandaPackage()
    {
        PayManager.m_pIns.Invoke_BuyPandaPackage();
    }

    public void ClosePandaPackage()
    {
        popPackageLogic.ClosePandaPackage();
    }
    #endregion
}
