using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The PK lottery wheel: lays the prizes of a wheel out as slots round the centre, spins the
/// pointer while the server is asked, and stops it on the prize the server drew.
/// </summary>
public class PKLotteryView : MonoBehaviour
{
    [SerializeField]
    private Transform center;
    [SerializeField]
    private Transform pointer;
    [SerializeField]
    private PKLotteryWinTip winTip;
    [SerializeField]
    private PKLotteryFailTip failTip;

    public float Radius = 160f;
    public float CountRadius = 40f;
    /// <summary> Degrees a second while waiting for the server. </summary>
    public float SpinSpeed = 720f;

    /// <summary>
    /// Outline colour of the count labels for copper, silver and gold.
    /// </summary>
    private static readonly IDictionary<TICKET_TYPE, Color> outlineColorMap = new Dictionary<TICKET_TYPE, Color>()
    {
        { TICKET_TYPE.Cu, new Color(0.55f, 0.27f, 0.07f) },
        { TICKET_TYPE.Ag, new Color(0.35f, 0.38f, 0.45f) },
        { TICKET_TYPE.Au, new Color(0.6f, 0.4f, 0f) },
    };

    private IList<PKLotteryAward> usedLst = new List<PKLotteryAward>();
    private IList<PKLotteryAward> poolLst = new List<PKLotteryAward>();

    private bool spinning = false;
    private bool stopping = false;
    private float curAngle = 0f;
    private float stopTimer;
    private float stopTime;
    private float stopStartAngle;
    private float stopDistance;
    private WheelAward resultAward;
    private Action onLotteryEnd;

    void Awake()
    {
        winTip.InitCurLotteryView(this);
    }

    public void Init(Wheel _wheel)
    {
        // Disabling a slot gives it back to the pool (PKLotteryAward.OnDisable).
        for (int i = 0; i < usedLst.Count; i++)
        {
            usedLst[i].gameObject.SetActive(false);
        }
        usedLst.Clear();

        for (int i = 0; i < _wheel.AwardLst.Count; i++)
        {
            PKLotteryAward _slot;
            if (poolLst.Count > 0)
            {
                _slot = poolLst[0];
                poolLst.RemoveAt(0);
                _slot.gameObject.SetActive(true);
            }
            else
            {
                _slot = (PKLotteryAward)Instantiate(Resources.Load<PKLotteryAward>("Prefabs/PKLotteryAward"));
            }
            WheelAward _award = _wheel.AwardLst[i];
            // The count label is turned to read along the slot's direction.
            _slot.Init(this, center, Radius, CountRadius, _award, outlineColorMap[_wheel.CurTicketType], new Vector3(0f, 0f, _award.Angle4Pos - 90f));
            usedLst.Add(_slot);
        }
        setPointer(90f);
    }

    public void Recycle(PKLotteryAward _slot)
    {
        if (!poolLst.Contains(_slot))
        {
            poolLst.Add(_slot);
        }
    }

    public void LotteryBegin()
    {
        spinning = true;
        stopping = false;
    }

    /// <summary>
    /// Slows the pointer down so that it comes to rest on the drawn slot after at least one more
    /// turn, then shows the prize and calls _onEnd.
    /// </summary>
    public void LotteryOnce(int _index, WheelAward _award, Action _onEnd)
    {
        resultAward = _award;
        onLotteryEnd = _onEnd;

        stopStartAngle = curAngle;
        stopDistance = repeat360(_award.Angle4Pos - curAngle) + 360f;
        // Even deceleration from SpinSpeed to 0 over stopDistance.
        stopTime = 2f * stopDistance / SpinSpeed;
        stopTimer = 0f;
        spinning = true;
        stopping = true;
    }

    public void LotteryFailNet()
    {
        spinning = false;
        stopping = false;
        failTip.LotteryFailNet();
    }

    public void LotteryFailNum()
    {
        failTip.LotteryFailNum();
    }

    public void Invoke_GotoMail()
    {
        winTip.Invoke_ClosePop();
        PKLotteryPanel.m_pIns.Invoke_Return();
        InitPanelLogic.m_pIns.Invoke_OpenMailPanel();
    }

    void Update()
    {
        if (!spinning)
        {
            return;
        }

        if (!stopping)
        {
            setPointer(curAngle + SpinSpeed * Time.deltaTime);
            return;
        }

        stopTimer += Time.deltaTime;
        if (stopTimer < stopTime)
        {
            float _t = stopTimer;
            setPointer(stopStartAngle + SpinSpeed * _t - 0.5f * (SpinSpeed / stopTime) * _t * _t);
            return;
        }

        setPointer(resultAward.Angle4Pos);
        spinning = false;
        stopping = false;

        PKLotteryPanel.m_pIns.PlayLotterySound();
        SoundController.m_pIns.PlaySoundByName("GetProp");
        winTip.InitShow(resultAward);
        if (onLotteryEnd != null)
        {
            onLotteryEnd();
            onLotteryEnd = null;
        }
    }

    private static float repeat360(float _angle)
    {
        return (_angle % 360f + 360f) % 360f;
    }

    /// <summary>
    /// The pointer's sprite points up at 0 degrees, so it is turned by the angle less 90.
    /// </summary>
    private void setPointer(float _angle)
    {
        curAngle = repeat360(_angle);
        pointer.localEulerAngles = new Vector3(0f, 0f, curAngle - 90f);
    }
}
