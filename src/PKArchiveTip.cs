/*
 * Popup asking whether to continue a saved tournament. It shows which round the save is at and
 * forwards Continue and Give Up to the PKEntrancePanelLogic passed to Init, which must run before
 * either button is pressed.
 */
using System;
using Panel;
using UnityEngine;

public class PKArchiveTip : MonoBehaviour
{
    public TweenScale PKArchivePopTween;
    public UILabel ArchiveTxt;

    private PKEntrancePanelLogic pkEntrancePanelLogic;

    public void Init(PKEntrancePanelLogic _pkEntrancePanelLogic)
    {
        pkEntrancePanelLogic = _pkEntrancePanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            // PlayForward without ResetToBeginning does not restart the tween from its start.
            PKArchivePopTween.PlayForward();
        }
    }

    public void ShowArchivePop(int _turn)
    {
        string turnStr = String.Empty;
        // The mapping runs in reverse: _turn 1 shows "四" and _turn 4 shows "一". Any other value
        // leaves turnStr empty, so the label shows no round number.
        switch (_turn)
        {
            case 1:
                turnStr = "四";
                break;
            case 2:
                turnStr = "三";
                break;
            case 3:
                turnStr = "二";
                break;
            case 4:
                turnStr = "一";
                break;
        }

        ArchiveTxt.SetText("（已保存的锦标赛进度：第" + turnStr + "轮）");
        Show(true);
    }

    public void Invoke_ArchivePopContinue()
    {
        pkEntrancePanelLogic.Invoke_ArchivePopContinue();
    }

    public void Invoke_ArchivePopGiveUp()
    {
        pkEntrancePanelLogic.Invoke_ArchivePopGiveUp();
    }
}
