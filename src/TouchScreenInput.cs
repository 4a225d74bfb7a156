using UnityEngine;

/// <summary>
/// Turns the player's input into RoleControl's commands during a run: a swipe up, down, left or
/// right jumps, drops, or changes lane; a tap attacks, and holding attacks continuously. The keys do
/// the same (arrows or W/A/S/D, Space to attack). After a restart the first input only starts the
/// run (m_bStart).
/// </summary>
public class TouchScreenInput : MonoBehaviour
{
    public static TouchScreenInput m_pIns = null;

    /// <summary> 等待开跑的第一次点击 </summary>
    [HideInInspector]
    public bool m_bStart = false;
    /// <summary> 攻击按住计时中（超过CONTINUE_ATTACK_TIME即连续攻击） </summary>
    [HideInInspector]
    public bool StartTimer = false;

    /// <summary> 滑动判定距离（像素） </summary>
    private static readonly float SWIPE_DISTANCE = 50f;
    private static readonly float CONTINUE_ATTACK_TIME = 0.3f;

    private bool bTouching = false;
    private bool bSwiped = false;
    private Vector2 touchStartPos;
    private float holdTimer;
    private ROLE_ACTION lastCommand = ROLE_ACTION.ACTION_NONE;

    void Awake()
    {
        m_pIns = this;
    }

    void Update()
    {
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.MAIN_PANEL)
        {
            bTouching = false;
            return;
        }

        ROLE_ACTION _act = readKeys();
        if (_act == ROLE_ACTION.ACTION_NONE)
        {
            _act = readTouches();
        }

        if (m_bStart)
        {
            if (_act != ROLE_ACTION.ACTION_NONE)
            {
                m_bStart = false;
                GameUIController.m_pIns.RealStartGame();
            }
            return;
        }

        // The jump lesson holds the run paused until the player jumps: its input goes through.
        if (GameUIController.m_pIns.m_PauseGame && !TutorialJump.JumpTutorialFlag)
        {
            return;
        }

        // A command kept back during a jump or swing goes first.
        if (lastCommand != ROLE_ACTION.ACTION_NONE)
        {
            ROLE_ACTION _last = lastCommand;
            lastCommand = ROLE_ACTION.ACTION_NONE;
            RoleControl.m_pIns.DispatchCommand(_last);
        }

        if (_act != ROLE_ACTION.ACTION_NONE)
        {
            RoleControl.m_pIns.DispatchCommand(_act);
        }

        updateContinueAttack();
    }

    private ROLE_ACTION readKeys()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W))
        {
            return ROLE_ACTION.ACTION_JUMP;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
        {
            return ROLE_ACTION.ACTION_DOWN;
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
        {
            return ROLE_ACTION.ACTION_MOVE_LEFT;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
        {
            return ROLE_ACTION.ACTION_MOVE_RIGHT;
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            StartTimer = true;
            holdTimer = 0f;
            return ROLE_ACTION.ACTION_ATTACK;
        }
        return ROLE_ACTION.ACTION_NONE;
    }

    /// <summary>
    /// A touch gives at most one swing: the swipe when it has moved far enough, else the tap on
    /// release, unless it was held into a continuous attack.
    /// </summary>
    private ROLE_ACTION readTouches()
    {
        Touch[] _touches = Input.touches;
        if (_touches.Length > 0)
        {
            if (!bTouching)
            {
                bTouching = true;
                bSwiped = false;
                touchStartPos = _touches[0].position;
                StartTimer = true;
                holdTimer = 0f;
                return ROLE_ACTION.ACTION_NONE;
            }
            if (bSwiped)
            {
                return ROLE_ACTION.ACTION_NONE;
            }
            Vector2 _delta = _touches[0].position - touchStartPos;
            if (System.Math.Abs(_delta.x) < SWIPE_DISTANCE && System.Math.Abs(_delta.y) < SWIPE_DISTANCE)
            {
                return ROLE_ACTION.ACTION_NONE;
            }
            bSwiped = true;
            StartTimer = false;
            if (System.Math.Abs(_delta.x) > System.Math.Abs(_delta.y))
            {
                return _delta.x > 0 ? ROLE_ACTION.ACTION_MOVE_RIGHT : ROLE_ACTION.ACTION_MOVE_LEFT;
            }
            return _delta.y > 0 ? ROLE_ACTION.ACTION_JUMP : ROLE_ACTION.ACTION_DOWN;
        }

        if (!bTouching)
        {
            return ROLE_ACTION.ACTION_NONE;
        }
        bTouching = false;
        if (!bSwiped && holdTimer < CONTINUE_ATTACK_TIME)
        {
            return ROLE_ACTION.ACTION_ATTACK;
        }
        return ROLE_ACTION.ACTION_NONE;
    }

    /// <summary>
    /// Holding the touch or Space past CONTINUE_ATTACK_TIME swings and keeps asking RoleControl for
    /// the next swing; letting go ends it.
    /// </summary>
    private void updateContinueAttack()
    {
        if (!StartTimer)
        {
            return;
        }
        bool _held = (bTouching && !bSwiped) || Input.GetKey(KeyCode.Space);
        if (!_held)
        {
            StartTimer = false;
            RoleControl.m_pIns.IsContinueAttack = false;
            return;
        }

        holdTimer += Time.deltaTime;
        if (holdTimer < CONTINUE_ATTACK_TIME)
        {
            return;
        }
        if (!RoleControl.m_pIns.IsContinueAttack && bTouching)
        {
            RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
        }
        RoleControl.m_pIns.IsContinueAttack = true;
        RoleControl.m_pIns.NeedAttack = true;
    }

    /// <summary>
    /// Replays a command that came while the hero could not take it, on the next frame.
    /// </summary>
    public void SetLastCommand(ROLE_ACTION _act)
    {
        lastCommand = _act;
    }

    public void Reset()
    {
        m_bStart = false;
        StartTimer = false;
        bTouching = false;
        bSwiped = false;
        lastCommand = ROLE_ACTION.ACTION_NONE;
    }
}
