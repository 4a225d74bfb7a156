using UnityEngine;
using System;

/// <summary>
/// The tutorial's steps. It has two parts: the key run, the first run, which teaches jumping and
/// changing lanes on the tutorial roads and ends at a finish line followed by forced upgrades; and
/// the boss run, which teaches the fight and ends the tutorial. m_Enable is the player's tutorial
/// setting; TutorialDialogManager.DialogIndex tells how far the tutorial has got.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager m_pIns = null;

    private const int KEY_TUTORIAL = 0;
    public readonly int BossTutorial = 1;

    /// <summary>
    /// The key run's roads, in order (the boss run starts on RoadID_Tutorial_25 and _28).
    /// </summary>
    private static readonly RoadID[] tutorialRoadArr =
    {
        RoadID.RoadID_Tutorial_1,
        RoadID.RoadID_Tutorial_2,
        RoadID.RoadID_Tutorial_3,
        RoadID.RoadID_Tutorial_4,
    };

    public bool m_Enable = false;
    public int m_CurrentTutorial = KEY_TUTORIAL;

    /// <summary>
    /// Whether the finish panel may pop a package after this run; never after a tutorial run.
    /// </summary>
    public bool ShowFreePackageState = true;

    void Awake()
    {
        m_pIns = this;
        m_Enable = GameRunningData.m_pIns.GameConfigInfo.TutorialState;
    }

    public bool IsBossTutorial()
    {
        return m_CurrentTutorial == BossTutorial;
    }

    /// <summary>
    /// Once the key node is passed, the scripted roads give way to common ones.
    /// </summary>
    public bool CanGeneralCommonRoad()
    {
        return TutorialDialogManager.m_pIns.FinishKeyNode();
    }

    /// <summary>
    /// The boss shows its distance only in the boss run.
    /// </summary>
    public bool GetEnableDeathAppear()
    {
        return IsBossTutorial();
    }

    public RoadID GetRoadIDByIndex(int _index)
    {
        return tutorialRoadArr[_index % tutorialRoadArr.Length];
    }

    /// <summary>
    /// The scripted road after _curID; after the last, the first comes again.
    /// </summary>
    public RoadID GetNextRoadID(RoadID _curID)
    {
        int _index = Array.IndexOf(tutorialRoadArr, _curID);
        return tutorialRoadArr[(_index + 1) % tutorialRoadArr.Length];
    }

    /// <summary>
    /// At each run start: a run begun past the boss node is the boss run.
    /// </summary>
    public void StartTutorial()
    {
        if (!m_Enable)
        {
            return;
        }
        ShowFreePackageState = false;
        m_CurrentTutorial = TutorialDialogManager.m_pIns.DialogIndex >= TutorialDialogManager.m_pIns.TutorialBossNode
            ? BossTutorial : KEY_TUTORIAL;
    }

    /// <summary>
    /// Drops the lesson a run was waiting for, when the run is reset.
    /// </summary>
    public void ResetAllTutorial()
    {
        TutorialJump.JumpTutorialFlag = false;
        TutorialSwitchRoad.LeftTutorialFlag = false;
        TutorialSwitchRoad.RightTutorialFlag = false;
    }

    /// <summary>
    /// The runner's events during a tutorial run. In the key run a tip gives its lesson the first
    /// time, and the first tip after all three lessons gives the key node; in the boss run each
    /// tip gives the next lesson until the last.
    /// </summary>
    public void ProcessMessage(TUTORIAL_MESSAGE _msg)
    {
        TutorialDialogManager _dialog = TutorialDialogManager.m_pIns;
        if (!m_Enable || _msg == TUTORIAL_MESSAGE.HERO_DIE || _msg == TUTORIAL_MESSAGE.DEATH_DIE)
        {
            return;
        }
        if (IsBossTutorial())
        {
            if (_dialog.DialogIndex < _dialog.TutorialBossNode + 2)
            {
                showLesson(_dialog.DialogIndex + 1);
            }
            return;
        }
        if (_dialog.FinishKeyNode())
        {
            return;
        }

        if (_msg == TUTORIAL_MESSAGE.SHOW_TIP_UP && !RoleControl.JumpTutorialFinishFlag)
        {
            if (!TutorialJump.JumpTutorialFlag)
            {
                showLesson(1);
            }
        }
        else if (_msg == TUTORIAL_MESSAGE.SHOW_TIP_LEFT && !RoleControl.MoveLeftTutorialFinishFlag)
        {
            if (!TutorialSwitchRoad.LeftTutorialFlag)
            {
                showLesson(2);
            }
        }
        else if (_msg == TUTORIAL_MESSAGE.SHOW_TIP_RIGHT && !RoleControl.MoveRightTutorialFinishFlag)
        {
            if (!TutorialSwitchRoad.RightTutorialFlag)
            {
                showLesson(3);
            }
        }
        else if (RoleControl.JumpTutorialFinishFlag && RoleControl.MoveLeftTutorialFinishFlag && RoleControl.MoveRightTutorialFinishFlag)
        {
            showLesson(_dialog.TutorialKeyNode);
        }
    }

    /// <summary>
    /// What closing each step's dialog does.
    /// </summary>
    public void FinishDialog(int _index)
    {
        switch (_index)
        {
            case 0:
                startKeyRun();
                break;
            case 1:
                // The run stays paused until the player jumps.
                TutorialJump.JumpTutorialFlag = true;
                break;
            case 2:
                TutorialSwitchRoad.LeftTutorialFlag = true;
                RoleControl.m_pIns.TutorialSlowDown();
                GameUIController.m_pIns.PauseGame(false);
                break;
            case 3:
                TutorialSwitchRoad.RightTutorialFlag = true;
                RoleControl.m_pIns.TutorialSlowDown();
                GameUIController.m_pIns.PauseGame(false);
                break;
            case 10:
                MainPanelLogic.m_pIns.Return();
                FinishPanelLogic.m_pIns.ForceIntoUpgrade();
                break;
            case 14:
                UpgradePanelLogic.m_pIns.ForceUpgradeRole(true);
                break;
            case 15:
                UpgradePanelLogic.m_pIns.ForceUpgradeRole(false);
                break;
            case 16:
                // Back to the finish panel, where the finger waits on the power-up button.
                Singleton<PowerupLogic>.Instance.ForcePowerup();
                UILogic.m_pIns.BringLastPanelIn();
                break;
            case 20:
                // The tutorial is over; this death goes on as in any run.
                GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
                GameUIController.m_pIns.ShowResurrectTip();
                break;
            default:
                GameUIController.m_pIns.PauseGame(false);
                break;
        }
    }

    private void showLesson(int _index)
    {
        GameUIController.m_pIns.PauseGame(true);
        TutorialDialogManager.m_pIns.TutorialDialogLogic(_index);
    }

    /// <summary>
    /// The first run starts straight from the start screen, with the default hero.
    /// </summary>
    private void startKeyRun()
    {
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns._invoke_StartGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
        MainPanelLogic.m_pIns.InitShow();
    }
}
