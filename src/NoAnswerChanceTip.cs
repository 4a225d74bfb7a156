/*
 * Popup telling the player no answer chances remain. Show plays its tween forward without
 * resetting it, and OK hides the popup and notifies QuestionPanelLogic.
 */
using UnityEngine;

public class NoAnswerChanceTip : MonoBehaviour
{
    [SerializeField]
    private TweenScale haveNoChanceTween;

    //点击OK按钮
    public void Invoke_HaveNoChanceOK()
    {
        gameObject.SetActive(false);
        QuestionPanelLogic.m_pIns.Invoke_HaveNoChanceOK();
    }

    //显示
    public void Show()
    {
        gameObject.SetActive(true);
        haveNoChanceTween.PlayForward();
    }
}
