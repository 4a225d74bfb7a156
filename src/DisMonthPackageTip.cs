/*
 * Monthly package popup. Each show rewinds and replays its scale tween. Closing notifies
 * PopPackageLogic and then hides the popup, and buying goes to PayManager.
 */
using UnityEngine;

public class DisMonthPackageTip : MonoBehaviour {


    [SerializeField]
    TweenScale disMonthTween;

    public TweenScale GetMonthTween()
    {
        return this.disMonthTween;
    }

    /// <summary>
    /// Rewinding before playing makes the pop-in animation restart from the beginning every time
    /// the popup opens.
    /// </summary>
    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if (_state)
        {
            this.disMonthTween.ResetToBeginning();
            this.disMonthTween.PlayForward();
        }
    }


    public void Invoke_CloseDisMonth()
    {
        PopPackageLogic.m_pIns.Invoke_CloseDisMonth();
        this.gameObject.SetActive(false);
    }

    public void Invoke_BuyDisMonth()
    {
        PayManager.m_pIns.Invoke_BuyDisMonth();
    }
}
