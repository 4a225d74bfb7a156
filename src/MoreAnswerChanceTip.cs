/*
 * Offers the player another answer chance; both Yes and No hide the popup and forward to
 * QuestionPanelLogic. Show resets the button layout first, and when the gem count is zero or less
 * it reveals the purchase info and moves the buttons down to y = -78.
 */
using UnityEngine;

public class MoreAnswerChanceTip : MonoBehaviour
{
    [SerializeField]
    private GameObject iapInfoObj;
    [SerializeField]
    private GameObject quesBtnParObj;
    [SerializeField]
    private TweenScale moreAnswerChanceTween;

    public void Invoke_MoreAnswerChancNo()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChancNo();
    }

    public void Invoke_MoreAnswerChanceYes()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
    }

    public void Show(int _gem)
    {
        // Resets the layout first, because an earlier call with no gems leaves the buttons moved
        // down.
        originalPos();
        iapInfoObj.SetActive(false);
        gameObject.SetActive(true);
        if (_gem <= 0)
        {
            iapInfoObj.SetActive(true);
            iapPos();
        }
        // Without ResetToBeginning, the tween continues from its current state rather than
        // restarting.
        moreAnswerChanceTween.PlayForward();
    }

    //有IAP时，位置处理
    private void iapPos()
    {
        quesBtnParObj.transform.localPosition = new Vector3(0, -78, 0);
    }
    //无IAP时，位置处理
    private void originalPos()
    {
        quesBtnParObj.transform.localPosition = Vector3.zero;
    }
}
