/*
 * Limited-activity popup that shows the gem and coin multipliers as "X" followed by the rate, so
 * 1.5 becomes "X1.5". Each open replays the scale tween from the start and plays a click sound.
 */
using UnityEngine;

public class LimitActivityTip : MonoBehaviour
{
    [SerializeField]
    private UILabel gemRateTxt;
    [SerializeField]
    private UILabel coinRateTxt;
    [SerializeField]
    private TweenScale limitActivityTween;

    public void OpenLimitActivityTip(float _gemRate, float _coinRate)
    {
        limitActivityTween.ResetToBeginning();
        limitActivityTween.PlayForward();
        SoundController.m_pIns.PlaySoundByName("Button");
        gemRateTxt.SetText("X" + _gemRate.ToString());
        coinRateTxt.SetText("X" + _coinRate.ToString());
        gameObject.SetActive(true);
    }

    //关闭限时活动提示X
    public void Invoke_CloseLimitActivityIntro()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        gameObject.SetActive(false);
    }

    void Awake()
    {
        // Registered once in Awake. After that, every time the tween finishes, this gameObject is
        // passed to PopPackageLogic.CallBack_RefreshUI.
        EventDelegate.Add(limitActivityTween.onFinished, () => 
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(this.gameObject);
        });
    }
}
