/*
 * Runs the role's paper-plane flight. FlyUpToPos sets a vertical speed and starts the climb.
 * Update moves the role up through fly2UpPos each unpaused frame. Once the distance or time limit
 * set through SetConditionFlyDistance or SetConditionFlyTime is met, it calls beginLand, and
 * LandFinish ends the landing. The BeFlying and BeInAir setters copy each change to CameraFocus,
 * RoleControl and Shadow and switch the plane-road colliders, so those singletons' m_pIns must
 * exist before Start runs Init.
 */
using UnityEngine;

public class FlyControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last FlyControl to wake is the one other code reaches.
    /// </summary>
    public static FlyControl m_pIns = null;

    bool beFlying;
    bool beInAir;
    /// <summary>
    /// Target y of the climb, copied from the plane road position in FlyUpToPos.
    /// </summary>
    float skyHeight;
    /// <summary>
    /// Per-second climb velocity; only its y is ever non-zero, and beginLand sets it back to zero.
    /// </summary>
    public Vector3 DeltaPos { get; private set; }
    bool beLanding;
    /// <summary>
    /// When both flags are set, the distance limit wins and the time limit is not checked;
    /// beginLand clears both.
    /// </summary>
    bool distanceFlag = false;
    float distnaceCondition;
    bool timeFlag = false;
    float timeCondition;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Returns every flight state to ground values and clears the plane roads.
    /// </summary>
    public void Init()
    {
        BeFlying = false;
        BeInAir = false;
        BeLanding = false;
        CameraFocus.m_pIns.BeLanding = false;
        RoleControl.m_pIns.BeLanding = false;

        RoleRunLogic.m_pIns.IBPaperPlane = false;
        RoleControl.m_pIns.PlaneAnim(false);
        SceneBuilder.m_pIns.PlaneSceneBuilder.Reset();
        SceneBuilder.m_pIns.PlaneSceneBuilder.ClearAllRoads();
        RoleControl.m_pIns.ResetDataInAir();
    }

    /// <summary>
    /// Puts the role in the air without a climb, so the shadow is hidden and the plane colliders
    /// stay as they are.
    /// </summary>
    public void SetBeginItemConf()
    {
        BeFlying = false;
        BeInAir = true;
        BeLanding = false;
        CameraFocus.m_pIns.BeLanding = false;
        RoleControl.m_pIns.BeLanding = false;
    }
    void Start()
    {
        Init();
    }


    /// <summary>
    /// While climbing, plane-road colliders are off; turning flight off switches them back on.
    /// </summary>
    public bool BeFlying
    {
        get { return beFlying; }
        private set
        {
            beFlying = value;
            CameraFocus.m_pIns.BeFlying = value;
            RoleControl.m_pIns.BeFlying = value;

            if (beFlying)
            {
                SceneBuilder.m_pIns.PlaneSceneBuilder.DeactiveCollider();
            }
            else
            {
                SceneBuilder.m_pIns.PlaneSceneBuilder.ActiveCollider();
            }
        }
    }

    public bool BeInAir
    {
        get
        {
            return beInAir;
        }
        private set
        {
            beInAir = value;
            RoleControl.m_pIns.BeInAir = beInAir;
            // The ground shadow is shown only while the role is not in the air.
            Shadow.m_pIns.SetRenderEnable(!beInAir);
        }
    }

    /// <summary>
    /// Clears the air and landing state that beginLand set, on every listener.
    /// </summary>
    public void LandFinish()
    {
        BeInAir = false;
        BeLanding = false;
        CameraFocus.m_pIns.BeLanding = false;
        RoleControl.m_pIns.BeLanding = false;
        RoleRunLogic.m_pIns.IBPaperPlane = false;
    }


    void Update()
    {
        // A paused game freezes both the climb and the landing checks.
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

         if (BeFlying)
        {
            fly2UpPos();
        }


        if (distanceFlag)
        {
            if (distnaceCondition <= RoleControl.m_pIns.DistanceInAir)
            {
                beginLand();
            }
        }
        else if (timeFlag)
        {
            if (timeCondition <= RoleControl.m_pIns.TimeCounterInAir)
            {
                beginLand();
            }
        }

    }


    /// <summary>
    /// No clamp is applied, so the role can end up to one frame's step above skyHeight before the
    /// climb stops.
    /// </summary>
    void fly2UpPos()
    {
        if (RoleControl.m_pIns.transform.position.y < skyHeight)
        {
            RoleControl.m_pIns.transform.position += DeltaPos * Time.deltaTime;
        }
        else
        {
            // Going through the setter also re-enables the plane colliders.
            BeFlying = false;

            RoleControl.m_pIns.ModifyFlySpeed();
        }
    }

    public void FlyUpToPos(Vector3 _planeRoadPos, float _flyTime)
    {
        skyHeight = _planeRoadPos.y;

        // Example: road y 10, role y 2, _flyTime 2 gives 4 units/s, which is about 0.067 per frame
        // at 60 fps. A _flyTime of 0 yields an infinite or NaN speed.
        float _flySpeedY = (_planeRoadPos.y - RoleControl.m_pIns.transform.position.y) / _flyTime;
        DeltaPos = new Vector3(0, _flySpeedY, 0);

        BeFlying = true;
        BeInAir = true;

        RoleControl.m_pIns.TakeOffSpeed();
        RoleControl.m_pIns.PlaneAnim(true);
    }

    /// <summary>
    /// Starts the landing: stops the climb, resets the in-air counters, and removes the plane
    /// colliders and roads before restoring speed and granting invincibility.
    /// </summary>
    void beginLand()
    {
        DeltaPos = Vector3.zero;

        BeLanding = true;
        CameraFocus.m_pIns.BeLanding = true;
        RoleControl.m_pIns.BeLanding = true;

        RoleControl.m_pIns.ResetDataInAir();

        SceneBuilder.m_pIns.PlaneSceneBuilder.DeactiveCollider();
        SceneBuilder.m_pIns.PlaneSceneBuilder.ClearAllRoads();

        distanceFlag = false;
        timeFlag = false;

        RoleControl.m_pIns.RestoreSpeed();
        RoleControl.m_pIns.PlaneAnim(false);
        RoleRunLogic.m_pIns.UseInvincibleState();
    }

    public bool BeLanding
    {
        get { return beLanding; }
        set
        {
            beLanding = value;
        }
    }

    /// <summary>
    /// The climb check in Update compares this value against RoleControl.DistanceInAir with &lt;=.
    /// </summary>
    public void SetConditionFlyDistance(float _distance)
    {
        distanceFlag = true;
        distnaceCondition = _distance;
    }

    public void SetConditionFlyTime(float _time)
    {
        timeFlag = true;
        timeCondition = _time;
    }
}
