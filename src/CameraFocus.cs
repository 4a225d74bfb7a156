using UnityEngine;

/// <summary>
/// Sits on the camera root, whose child (m_ChildObj) is the main camera. Before a run it waits at
/// its first place; StartAnim_Begin swings it behind the hero, after which the run has truly started
/// and the root chases the hero each frame, tilted for the ground it runs on (normal, portal, sea).
/// </summary>
public class CameraFocus : MonoBehaviour
{
    public static CameraFocus m_pIns = null;

    /// <summary> 开场镜头结束，正式开跑 </summary>
    public static bool GameStartTruly = false;
    /// <summary> Boss出场动画播放中 </summary>
    public static bool BossAnimStart = false;

    /// <summary> 主摄像机（镜头根的子物体） </summary>
    public GameObject m_ChildObj;

    /// <summary> 开跑后镜头已追上角色 </summary>
    [HideInInspector]
    public bool m_HaveChased = false;
    [HideInInspector]
    public bool BeLanding = false;

    #region 镜头参数
    private static readonly Vector3 normalOffset = new Vector3(0f, 3.5f, -6f);
    private static readonly Vector3 titanOffset = new Vector3(0f, 7f, -11f);
    private static readonly Vector3 flyOffset = new Vector3(0f, 2.5f, -8f);

    private static readonly Quaternion normalQua = Quaternion.Euler(new Vector3(15f, 0f, 0f));
    private static readonly Quaternion portalQua = Quaternion.Euler(new Vector3(8f, 0f, 0f));
    private static readonly Quaternion seaQua = Quaternion.Euler(new Vector3(22f, 0f, 0f));

    private static readonly float START_ANIM_TIME = 1.5f;
    private static readonly float CHASE_SPEED = 5f;
    private static readonly float CHASED_DISTANCE = 0.5f;
    private static readonly float SHAKE_TIME = 0.4f;
    private static readonly float SHAKE_RANGE = 0.3f;
    #endregion

    private Vector3 initPos;
    private Quaternion initRot;
    private Vector3 followOffset = normalOffset;
    private Quaternion targetQua = normalQua;

    private bool bFollow = false;
    private bool bStartAnim = false;
    private float startAnimTimer;
    private Vector3 startAnimFromPos;
    private Quaternion startAnimFromRot;
    private float shakeTimer = 0f;
    private bool beginFly = false;
    private bool beFlying = false;

    void Awake()
    {
        m_pIns = this;
        initPos = transform.position;
        initRot = transform.rotation;
    }

    /// <summary>
    /// A run that starts on the paper plane has no opening swing: the climb itself starts it.
    /// </summary>
    public bool BeFlying
    {
        get { return beFlying; }
        set
        {
            beFlying = value;
            if (beFlying && beginFly && !GameStartTruly)
            {
                beginFly = false;
                GameStartTruly = true;
                bFollow = true;
            }
        }
    }

    private Vector3 targetPos
    {
        get { return RoleControl.m_pIns.transform.position + (BeFlying ? flyOffset : followOffset); }
    }

    void LateUpdate()
    {
        if (bStartAnim)
        {
            startAnimTimer += Time.deltaTime;
            float _t = System.Math.Min(1f, startAnimTimer / START_ANIM_TIME);
            transform.position = Vector3.Lerp(startAnimFromPos, targetPos, _t);
            transform.rotation = Quaternion.Lerp(startAnimFromRot, targetQua, _t);
            if (_t >= 1f)
            {
                bStartAnim = false;
                GameStartTruly = true;
                bFollow = true;
            }
            return;
        }

        if (!bFollow)
        {
            return;
        }

        Vector3 _target = targetPos;
        transform.position = Vector3.Lerp(transform.position, _target, Time.deltaTime * CHASE_SPEED);
        transform.rotation = Quaternion.Lerp(transform.rotation, targetQua, Time.deltaTime * CHASE_SPEED);
        if (!m_HaveChased && (transform.position - _target).magnitude < CHASED_DISTANCE)
        {
            m_HaveChased = true;
        }

        if (shakeTimer > 0f)
        {
            shakeTimer -= Time.deltaTime;
            transform.position += new Vector3(Random.Range(-SHAKE_RANGE, SHAKE_RANGE), Random.Range(-SHAKE_RANGE, SHAKE_RANGE), 0f);
        }
    }

    /// <summary>
    /// The opening swing from where the camera waits to behind the hero.
    /// </summary>
    public void StartAnim_Begin()
    {
        startAnimFromPos = transform.position;
        startAnimFromRot = transform.rotation;
        startAnimTimer = 0f;
        bStartAnim = true;
    }

    public void SetFlyState(bool _beginFly)
    {
        beginFly = _beginFly;
    }

    /// <summary>
    /// Holds the camera where it is (the hero died or is thrown at the screen).
    /// </summary>
    public void FixCamera()
    {
        bFollow = false;
        bStartAnim = false;
    }

    /// <summary>
    /// Follows the hero again after a revive.
    /// </summary>
    public void Reset()
    {
        bFollow = true;
        shakeTimer = 0f;
    }

    /// <summary>
    /// Back to the waiting place before a run; the run is no longer truly started.
    /// </summary>
    public void ResetToInit()
    {
        GameStartTruly = false;
        m_HaveChased = false;
        bFollow = false;
        bStartAnim = false;
        beFlying = false;
        BeLanding = false;
        shakeTimer = 0f;
        followOffset = normalOffset;
        targetQua = normalQua;
        transform.position = initPos;
        transform.rotation = initRot;
    }

    public void StartShake()
    {
        shakeTimer = SHAKE_TIME;
    }

    public void SetPreTitanFollow()
    {
        followOffset = titanOffset;
    }

    public void SetPostTitanFollow()
    {
        followOffset = normalOffset;
    }

    public void ChangeNormalQua()
    {
        targetQua = normalQua;
    }

    public void ChangePortalQua()
    {
        targetQua = portalQua;
    }

    public void ChangeSeaQua()
    {
        targetQua = seaQua;
    }
}
