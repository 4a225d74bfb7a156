using UnityEngine;
using GameLogicNew.RoleLogicNew;
using System.Collections;
using System.Collections.Generic;
using System;

public class RoleControl : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so it points at the most recently awakened instance; every other class
	/// reaches the role through it.
	/// </summary>
	public static RoleControl m_pIns = null;
	/// <summary>
	/// The running speed of the character.
	/// </summary>
	[SerializeField]
	private float _runSpeed = 14.0f;
	//飞机锁定时速度增加倍率
	public float m_FlyInSky = 2.5f;
	//起飞加速倍率
	public float m_TakeOff = 10.0f;
	/// <summary>
	/// Lateral steering speed in units per second used by UpdateHorizontalMove; at 60 fps one
	/// frame's raw step is 30/60 = 0.5 units, of which MoveLerp decides how much is applied.
	/// </summary>
	private float m_horizontalSpeed = 30.0f;

	/// <summary>
	/// World x of the three lanes; correct() and UpdateHorizontalMove compare the transform's world
	/// x against these values directly.
	/// </summary>
	private const float LEFT_POSITION = -2.0f;
	private const float MIDDLE_POSITION = 0.0f;
	private const float RIGHT_POSITION = 2.0f;

	/// <summary>
	/// Minimum seconds between the automatic boss attacks fired from CallUpdate; attackCDTimer
	/// counts up toward it and attackCmd resets it.
	/// </summary>
	[SerializeField]
	private readonly float attackCD = 0.5f;

	/// <summary>
	/// Ground run speed captured by Start and by TakeOffSpeed; ModifyFlySpeed and RestoreSpeed
	/// derive the current speed from it.
	/// </summary>
	private float oriSpeed = 0f;
	/// <summary>
	/// Vertical velocity in units per second; CallUpdate adds it as the y of the move, ApplyGravity
	/// lowers it and the jump paths set it.
	/// </summary>
	private float m_verticalSpeed = 0.0f;

	/// <summary>
	/// Jump height for normal jumps; ActiveJumpItem replaces it while jump shoes are active and
	/// RestoreJump puts normalJumpHeight back.
	/// </summary>
	private float m_jumpHeight = normalJumpHeight;
	private static readonly float normalJumpHeight = 2.8f;
	/// <summary>
	/// Small hop height used while switching lanes on the ground, so the slide animation has a
	/// short arc.
	/// </summary>
	private static readonly float m_jumpHeightSlider = 0.3f;

	/// <summary>
	/// ApplyJumping does nothing until m_fJumpRepeatTime (0.01 s) has passed since the time stamped
	/// here by DidJump or didJumpSlider.
	/// </summary>
	private float m_fLastJumpTime = -1.0f;
	private float m_fJumpRepeatTime = 0.01f;

	/// <summary>
	/// Default gravity 30; landing from a jump sets it to 20, acceDownCmd to 100 for a dive, and
	/// Reset back to 30.
	/// </summary>
	private float m_gravity = 30.0f;

	private UnityEngine.Animation _animation;
	public SphereCollider m_SpCollider;
	private CharacterController m_controller;
	/// <summary>
	/// Copied from the move behavior after each move; IsGrounded reads its CollidedBelow bit, so
	/// grounding always reflects the previous move.
	/// </summary>
	private CollisionFlags m_collisionFlags;
	private int curHeroType;

	/// <summary>
	/// Set only by DidJump and cleared on landing or in playRunAnim; acceDownCmd and the slider
	/// animations check it.
	/// </summary>
	public bool m_bIsJumping;
	private bool m_bIsJumpingReachApex;
	private bool m_bCommandJump;
	private bool m_bCommandJumpSlider;
	public bool m_bDash;
	public bool m_bDead;
	/// <summary>
	/// Pending turn recorded by turnCmd and by ReachTurnPoint; ReachTurnPoint passes it to the
	/// scene builder and clears it.
	/// </summary>
	private ROLE_ACTION m_turnAction;
	/// <summary>
	/// One buffered command kept while the role is jumping or busy; EnableLastCommand hands it to
	/// TouchScreenInput when an animation ends.
	/// </summary>
	public ROLE_ACTION m_nextAction;
	private Transform m_MyTransform;
	/// <summary>
	/// Non-NONE while a lane change is in progress; MoveCmd rejects new moves until
	/// UpdateHorizontalMove sees the target lane reached and clears it.
	/// </summary>
	private ROLE_ACTION m_moveAction;
	/// <summary>
	/// Death-sequence phases: the role first flies toward the camera, then slides down out of view;
	/// Update steps whichever is set.
	/// </summary>
	private bool m_bFlyToScreen;
	private bool m_bSlideFromScreen;

	/// <summary>
	/// BeInAir marks paper-plane flight, BeFlying the level cruise phase and BeLanding the descent;
	/// CallUpdate chooses gravity and distance bookkeeping from them.
	/// </summary>
	public bool BeInAir;
	public bool beFlying;
	public bool BeLanding;
	/// <summary>
	/// Makes playLandEffect fire once per landing; CallUpdate sets it when the descent passes its
	/// height threshold.
	/// </summary>
	private bool bPlayLandEffect;
	public bool NPCIsDead;

	/// <summary>
	/// Seconds since the last attack; CallUpdate only adds to it while below attackCD.
	/// </summary>
	private float attackCDTimer;
	/// <summary>
	/// True while the current attack was triggered automatically against the boss; it lets
	/// attackCmd run while already attacking and changes how the combo counter resets.
	/// </summary>
	public bool attackBoss;
	private float attackTimer;
	/// <summary>
	/// Hits in one attack combo; ContinueAttack2 compares CurAttackNum with it. The boss
	/// auto-attack sets it to 1, and a finished non-boss combo sets it back to 2.
	/// </summary>
	private int attactNumber = 2;

	/// <summary>
	/// Run speed as it was in Start; Reset restores it at the start of each run.
	/// </summary>
	private float m_iniRunSpeed;
	private SphereCollider sp;
	public bool InSlider;

	public float MoveLerp = 0.5f;

	public RoleMoveBase RoleMove
	{
		get
		{
			return _roleMove;
		}
	}

	/// <summary>
	/// Created by ChangeRoleMoveBehavior (Awake selects the forward behavior); CallUpdate uses it
	/// for rotation and for the actual controller move.
	/// </summary>
	private RoleMoveBase _roleMove;

	/// <summary>
	/// 当前角色状态
	/// </summary>
	public CharacterState m_characterState = CharacterState.Running;
	/// <summary>
	/// 前方是否含有多余的桥. -1无，1.有桥，0无桥但不用滑动
	/// </summary>
	public int FrontHasBrige = -1;



	/// <summary>
	/// 跑步动画速度
	/// </summary>
	public float m_runAnimationSpeed = 1.2f;
	/// <summary>
	/// 空中动画速度
	/// </summary>
	private float m_jumpAnimationSpeed = 1f;
	/// <summary>
	/// 攻击动画速度
	/// </summary>
	private float m_attackAnimationSpeed = 1f;
	/// <summary>
	/// 死亡动画速度
	/// </summary>
	private float m_dieAnimationSpeed = 1f;

	/// <summary>
	/// 对方动画播放速度
	/// </summary>
	private float m_animSpeedRatio = 1f;
	/// <summary>
	/// 滑动动画播放速度
	/// </summary>
	private float m_animSliderSpeedRatio = 1f;


	/// <summary>
	/// [角色操作是否受限的标签]
	/// </summary>
	private bool m_bControllable = true;

	/// <summary>
	/// Gates normal jumps in ApplyJumping together with m_bCommandJump.
	/// </summary>
	private bool m_bCanJump = true;
	/// <summary>
	/// 角色是否允许左右走动的标签
	/// </summary>
	public bool m_bHorizontalMove = true;
	/// <summary>
	/// Assigning a non-null Animation immediately reapplies the stored clip speeds through
	/// refreshAnimation.
	/// </summary>
	public UnityEngine.Animation m_animation
	{
		get
		{
			return _animation;
		}
		set
		{
			_animation = value;
			if (_animation != null )
			{
				///刷新动画
				refreshAnimation();
			}
		}
	}
	/// <summary>
	/// Requires m_animation to be assigned, because it reads that component's transform.
	/// </summary>
	public Transform m_RoleTrans
	{
		get
		{
			return m_animation.transform;
		}
	}

	/// <summary>
	/// 起飞加速
	/// </summary>
	public void TakeOffSpeed()
	{
		// Captures the current speed before multiplying, e.g. 14 * 10 = 140. The capture repeats
		// on every call, so it must run while the speed is still the ground value for RestoreSpeed
		// to return there.
		oriSpeed = m_runSpeed;
		m_runSpeed = oriSpeed * m_TakeOff;
	}
	/// <summary>
	/// 飞机修改速度
	/// </summary>
	public void ModifyFlySpeed()
	{
		// Based on the captured ground speed, not the take-off speed: 14 * 2.5 = 35.
		m_runSpeed = oriSpeed * m_FlyInSky;
	}
	/// <summary>
	/// 飞机跑道还原加速
	/// </summary>
	public void RestoreSpeed()
	{
		m_runSpeed = oriSpeed;
	}

	public float m_runSpeed
	{
		get
		{
			return _runSpeed;
		}
		set
		{
			_runSpeed = value;
		}
	}

	public Vector3 MoveDirection
	{
		get
		{
			return m_moveDirection;
		}
		set
		{
			m_moveDirection = value;
		}
	}

	/// <summary>
	/// Unit forward direction scaled by speed in CallUpdate; its y is zeroed during level plane
	/// flight and it is rebuilt from the transform after turns and resets.
	/// </summary>
	private Vector3 m_moveDirection = Vector3.zero;

	/// <summary>
	/// Lane the role occupies; m_TargetRowType is the lane it is steering toward. The two differ
	/// only during a lane change.
	/// </summary>
	private ROW_TYPE m_rowType = ROW_TYPE.MIDDLE;

	private ROW_TYPE m_TargetRowType = ROW_TYPE.MIDDLE;

	/// <summary>
	/// Time.timeScale used inside slow-motion trigger zones; timeScaleBak stores the scale that was
	/// active before.
	/// </summary>
	private float slowTimeScale = 0.25f;
	private float timeScaleBak = 1f;

	/// <summary>
	/// Death-sequence rates: flySpeed and slideSpeed are units per second, rollSpeed scales the
	/// pitch change per second.
	/// </summary>
	private float flySpeed = 15f;
	private float rollSpeed = 10f;
	private float slideSpeed = 4f;

	[HideInInspector]
	public GameObject PaperPlaneObj;
	[HideInInspector]
	public UnityEngine.Animation PaperPlaneAnim;
	[HideInInspector]
	public UnityEngine.Animation PaperStartAnim;
	[HideInInspector]
	public GameObject PlaneParentObj;

	/// <summary>
	/// Ground height recorded at jump or lane change; GetRoleHeight returns it whenever the role is
	/// not in the Running state.
	/// </summary>
	private float heightWhenJump;
	/// <summary>
	/// Set by enterDeath on both of its paths so that UpdateIsDead cannot start a second death;
	/// Reset and Revive clear it.
	/// </summary>
	private bool IBDash;

	/// <summary>
	/// Controller size captured in Start, restored when the pass-through shape is dropped.
	/// </summary>
	private float oriRadius;
	private float oriHeight;
	[SerializeField]
	private float passFactorRadius = 0.5f;
	[SerializeField]
	private float passFactorHeight = 2f;

	public UnityEngine.Animation HardAnim;
	/// <summary>
	/// Last whole distance reported by the statistics event; computeHitHP scales damage with it.
	/// </summary>
	private int distance;

	public bool BInBounceState;
	public bool BInAccelerateState;

	/// <summary>
	/// Base damage per obstacle tag. Membership in this map also marks a tag as a damaging obstacle
	/// in OnControllerColliderHit, and titan mode smashes these objects.
	/// </summary>
	public static Dictionary<string, int> tagHitHpMap = new Dictionary<string, int>()
	{
		{"Car", 10},
		{"FlowerCarStill", 10},
		{"FlowerCarMove", 10},
		{"FlowerBed", 10},
		{"IndicatorBoard", 10},
		{"CarStill", 10},
		{"CarMoving", 10},
		{"SpilingShort", 10},
		{"SpilingLong", 10},
		{"SpilingShortStatic", 10},
		{"SpilingLongStatic", 10},
		{"SeaObstacle1", 10},
		{"SeaObstacle2", 10},
		{"SeaObstacle3", 10},
		{"SeaObstacle4", 10},
		{"SeaObstacle5", 10},
		{"SeaObstacle6", 10},
		{"SeaObstacle7", 10},
		{"CarStillNew", 10},
		{"CarMoveNew", 10},
	};

	public ROW_TYPE GetCurRowType()
	{
		return m_rowType;
	}

	public void ChangeRoleGravity(float _gra)
	{
		m_gravity = _gra;
	}

	/// <summary>
	/// Restores the role for a new run. restoreRunSpeed runs first so that any tutorial slowdown
	/// ends before the initial speed is written back.
	/// </summary>
	public void Reset()
	{
		restoreRunSpeed();

		bounceFlag = false;
		bounceHieght = 0.0f;

		if (shoeEffect != null)
		{
			Destroy(shoeEffect);
		}

		if (shoeEffect2 != null)
		{
			Destroy(shoeEffect2);
		}

		if (PaperPlaneObj != null)
		{
			destroyPaperPlane();
		}

		if (effectObj != null)
		{
			Destroy(effectObj);
		}
		m_runSpeed = m_iniRunSpeed;					//重置时恢复初始的跑步速度
		m_verticalSpeed = 0.0f;
		// Clears the plane-flight flags; assigning false to BeFlying has no further effect.
		reset();
		RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
		resetPlayerEulerAngles();
		IBDash = false;
		beforeGameStart = true;
		// The hero's animation speed is read before InitAnim below, so the run clip starts at that
		// hero's rate.
		curHeroType = GameRunningData.m_pIns.CurHeroType;
		m_runAnimationSpeed = HeroManager.Instance.GetHeroInfo(curHeroType).AnimSpeed;

		// PK runs start from a fixed raised point in the left lane; other runs start at
		// Common.START_POS in the middle lane.
		if (PKRunningLogic.m_pIns.BeInPKModel)
		{
			m_MyTransform.position = pkRoleStartPos;
			m_rowType = ROW_TYPE.LEFT;
			m_TargetRowType = ROW_TYPE.LEFT;
		}
		else
		{
			m_MyTransform.position = Common.START_POS;
			m_rowType = ROW_TYPE.MIDDLE;
			m_TargetRowType = ROW_TYPE.MIDDLE;
		}

		m_MyTransform.localRotation = Quaternion.identity;
		// With the identity rotation set just above, this is world forward.
		m_moveDirection = m_MyTransform.TransformDirection(Vector3.forward);

		m_bDead = false;
		m_bDash = false;
		m_bCommandJump = false;

		Shadow.m_pIns.SetRenderEnable(true);
		// InitAnim sets the Running state and plays run at the speed loaded above.
		InitAnim();

		m_turnAction = ROLE_ACTION.ACTION_NONE;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
		HideAcceEff();
		//提示玩家跑走的道具动画提示，重置为未触发状态
		BossViewLogic.m_pIns.RunAwayTipAnimObj.SetActive(false);

		//重置Boss相关的信息
		NPCIsDead = false;
		
		// A titan grow or shrink left running is stopped and its stored scale and run speed are
		// put back.
		if (BeTitaning)
		{
			BeTitaning = false;
			ResetTitan();
		}
		
		if (BeDeTitaning)
		{
			BeDeTitaning = false;
			ResetTitan();
		}
		
		ShakeFactor = minShakeFactor;
		ResetSlip();
		
		m_gravity = 30.0f;
		SuitSkillLogic.m_pIns.Reset();
        // Animation speed ratio back to normal; clips pick it up the next time their speeds are
        // set.
        SetAnimSpeedRation(1f);
	}
	
	/// <summary>
	/// Puts back the scale and run-animation speed that onTitanStateChangeHandler stored when the
	/// titan state began.
	/// </summary>
	public void ResetTitan()
	{
		transform.localScale = oriScale;
		m_runAnimationSpeed = oriRunAnimSpeed;
	}

	public void InitPassLogic()
	{
		// With the SkillNew skill the controller takes the slim pass shape; otherwise a hero from
		// the size table gets its own height and center; otherwise the sizes from Start.
		if( RoleRunLogic.m_pIns.CurSkill!=null &&  RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.SkillNew))
		{
			m_controller.height = passFactorHeight;
			m_controller.radius = passFactorRadius;
		}
		else if (map != null && map.ContainsKey(CurHero.HeroType))
		{
			m_controller.height = map[CurHero.HeroType].Height;
			m_controller.center = map[CurHero.HeroType].Center;
		}
		else
		{
			m_controller.height = oriHeight;
			m_controller.radius = oriRadius;
		}
	}

	public void InitAnim()
	{
		m_characterState = CharacterState.Running;
		playRunAnim();
	}
	public void Revive(float _rate = 1.0f)
    {
        // Revive places the role 30 units behind the current road's origin, drops it onto whatever
        // lies below, resets motion and jump state, and leaves animations paused.
        resetPlayerEulerAngles();
        IBDash = false;
        RoleLogic.m_pIns.LogicInfoInit();
        RoleRunLogic.m_pIns.Revive(_rate);
        ResetSlip();
        CreateRoadInfo _curRoad = SceneBuilder.m_pIns.GetCurrentRoad();
        m_MyTransform.position = _curRoad.m_Obj.transform.position + new Vector3(0, 0, -30f);
        //PK模式检查复活角色位置，避免不在可被追逐的区间进入二次结算
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            // In PK mode the role must stay before the end point, e.g. EndPointDis 1000 and z 1010
            // move the role to z 950.
            if(m_MyTransform.position.z >= PKRunningLogic.m_pIns.EndPointDis)
            {
                m_MyTransform.position = new Vector3(m_MyTransform.position.x, m_MyTransform.position.y,
                    PKRunningLogic.m_pIns.EndPointDis - 50f);
            }
        }
        // Casts straight down from y 10 over 20 units, so surfaces between y 10 and y -10 are
        // found.
        Ray _ray = new Ray(new Vector3(m_MyTransform.position.x, 10f, m_MyTransform.position.z), new Vector3(0, -1, 0));
        RaycastHit _hitInfo;
        bool bHit = Physics.Raycast(_ray, out _hitInfo, 20f);
        
        string _hitTag = bHit ? _hitInfo.collider.gameObject.tag : string.Empty;
        bool _bHitMap = false;
        // Prefixes are tested from specific to general: "RoadTrans" and "RoadHighStraight" must
        // come before "Road", since both also start with it.
        if (_hitTag.StartsWith(CommonStr.Instance.BridgeStr)
            || _hitTag.StartsWith(CommonStr.Instance.CarStr)
            || _hitTag.StartsWith(CommonStr.Instance.FlowerCarStr))
        {
            _bHitMap = true;
        }
        else if (_hitTag.StartsWith("RoadTrans"))
        {
            _bHitMap = true;
            ConditionController.m_pIns.SetPortalCondition();
        }
        else if (_hitTag.StartsWith("RoadHighStraight"))
        {
            _bHitMap = true;
            ConditionController.m_pIns.SetSeaCondition();
        }
        else if (_hitTag.StartsWith("Road"))
        {
            _bHitMap = true;
            ConditionController.m_pIns.SetNormalCondition();
        }
        else if (_hitTag.StartsWith("SnowRoad"))
        {
            _bHitMap = true;
            ConditionController.m_pIns.SetSnowCondition();
        }
        else if (bHit && !_hitTag.Equals("CameraRoot"))
        {
            // Any other surface hit under the revive point, except the camera root, is switched
            // off so it cannot trap the role.
            _hitInfo.collider.gameObject.SetActive(false);
        }

        // With no road below, the role is left at y 0 before the road-shape correction is added.
        m_MyTransform.position = this.transform.position.SetY(0);
        if (_bHitMap && bHit)
        {
            m_MyTransform.position = new Vector3(this.m_MyTransform.position.x, _hitInfo.point.y, this.m_MyTransform.position.z);
        }

        RoadID _oldRoadID = _curRoad.m_ID;
        RoadInfo _oldRoadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(_oldRoadID);
        m_TargetRowType = ROW_TYPE.MIDDLE;
        // Adds the height offset for the road's shape type on top of the ground height found
        // above.
        m_MyTransform.position += new Vector3(0, Common.CorrectHeight(_oldRoadInfo.m_shapeType), 0);

        m_bDead = false;
        m_bDash = false;
        m_bCommandJump = false;
        m_verticalSpeed = 0;
        m_bIsJumping = false;
        Shadow.m_pIns.SetRenderEnable(true);

        m_characterState = CharacterState.Running;
        m_animation.Play("run");

        m_turnAction = ROLE_ACTION.ACTION_NONE;
        m_nextAction = ROLE_ACTION.ACTION_NONE;

        // Clip speeds are set to zero; they stay frozen until ContinueAnim runs.
        PauseAnim();

        if (BossLogicManager.m_pIns.CurBossLogic != null)
        {
            BossLogicManager.m_pIns.CurBossLogic.Revive();

            if (BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dead
                && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss)
            {
                // A boss that is still active is moved 60 units ahead of the revived role and 1.2
                // units up.
                BossLogicManager.m_pIns.transform.position = m_MyTransform.position
                    + new Vector3(0f, 1.2f, 60f);
            }
        }
        // A chest monster that is still alive starts running away again.
        if (ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState != ChestMonsterState.Dead
                && ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState != ChestMonsterState.Dismiss)
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurState = ChestMonsterState.StartRunAway;
        }
    }
	public void PauseAnim()
	{
		// The BHSon hero uses the clips jump1 and jump2 in place of a single jump clip; the other
		// clips are shared.
		if(curHeroType==HeroType.BHSon)
		{
			m_animation[ "jump1"].speed = 0f;
			m_animation[ "jump2"].speed = 0f;
		}
		else
		{
			m_animation[ "jump"].speed = 0f;
		}
		
		m_animation[ "run"].speed = 0f;
		m_animation[ "attack1"].speed = 0f;
		m_animation[ "attack2"].speed = 0f;
	}

	public void ContinueAnim()
	{
		// Refreshes the cached hero type first, so the jump branch below matches the current
		// model.
		if(curHeroType != GameRunningData.m_pIns.CurHeroType)
			curHeroType =GameRunningData.m_pIns.CurHeroType;
		if(curHeroType==HeroType.BHSon)
		{
			m_animation[ "jump1"].speed = m_jumpAnimationSpeed*m_animSpeedRatio;
			m_animation[ "jump2"].speed = m_jumpAnimationSpeed*m_animSpeedRatio;
		}
		else
		{
			m_animation[ "jump"].speed = m_jumpAnimationSpeed*m_animSpeedRatio;
		}
		m_animation[ "run"].speed = m_runAnimationSpeed*m_animSpeedRatio;
		// Attack clips use their own speed without the animation ratio.
		m_animation[ "attack1"].speed = m_attackAnimationSpeed;
		m_animation[ "attack2"].speed = m_attackAnimationSpeed;
	}

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake()
	{
		// The singleton is set before anything else so that the lookups below and other
		// components' Awake can reach this instance.
		m_pIns = this;
		m_MyTransform = this.transform;
		m_moveDirection = m_MyTransform.TransformDirection(Vector3.forward);

		HardAnim = MainPanelLogic.m_pIns.HardAnim;

	    ChangeRoleMoveBehavior(RoleMoveType.Foward);
	}

	/// <summary>
	/// Refreshs the animation.
	/// </summary>
	private void refreshAnimation()
	{
		// ContinueAnim indexes clips by name, so the new Animation component needs run, attack1,
		// attack2 and either jump or jump1/jump2.
		if (null == m_animation)
		{
			Debug.LogWarning("Missing the Animtion on the Character");
		}

		ContinueAnim();
	}

	private void reset()
	{
		BeInAir = false;
		BeFlying = false;
		BeLanding = false;
		bPlayLandEffect = false;
	}
	
	/// <summary>
	/// Setting true forces the Running state and cancels vertical speed, so cruising flight starts
	/// level.
	/// </summary>
	public bool BeFlying
	{
		get
		{
			return beFlying;
		}
		set
		{
			beFlying = value;
			if (beFlying)
			{
				m_characterState = CharacterState.Running;
				m_verticalSpeed = 0f;
			}
		}
	}
	
	public void CallUpdate()
	{
		// A paused game skips the whole step, including the titan and slip timers.
		if(GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}
		// These timers run before the NPC and death checks, so size and time-scale transitions
		// finish even after the run has ended.
		slipCount();
		titaning();
		deTitaning();
		if (NPCIsDead)
		{
			return;
		}
		
		// Checks for falling out of the world before the controllable/dead check below, so a fall
		// triggers death on the same frame.
		UpdateIsDead();
		
		if (!m_bControllable || m_bDead)
		{
			return;
		}
		// Apply gravity

		if (BeLanding || !BeInAir)
		{
			// Gravity applies on the ground and while landing; during cruising plane flight it is
			// skipped.
			ApplyGravity();
		}
		
		if (!BeInAir)
		{
			// Jump starts and landings are handled only off the plane.
			ApplyJumping();
		}
		
		// A landing counts as finished once the controller touches ground below SkyHeight - 5; the
		// plane is then returned to its resting pose.
		if (IsGrounded() && BeLanding)
		{
			if (transform.position.y < SceneBuilder4Plane.SkyHeight - 5f)
			{
				FlyControl.m_pIns.LandFinish();
				destroyPaperPlane();
				bPlayLandEffect = false;
			}
		}
		
		// The landing effect plays once, when the descent drops below SkyHeight - 10.
		if(!bPlayLandEffect && BeLanding)
		{
			if(transform.position.y < SceneBuilder4Plane.SkyHeight - 10f)
			{
				bPlayLandEffect=true;
				playLandEffect();
			}
		}

		Vector3 _lastPos = m_MyTransform.position;

		// Level plane flight keeps the role at constant height by removing every vertical
		// component.
		if (BeInAir && !BeFlying && !BeLanding)
		{
			m_moveDirection.y = 0f;
			m_verticalSpeed = 0f;
		}
		// Rotation is settled before the move vector is built, so the direction used below is the
		// updated one.
		_roleMove.CalRotateLogic();
		// For example, direction (0,0,1), run speed 14, speed multiplier 1.2 and vertical speed 3
		// give (0, 3, 16.8) per second; multiplied by a 0.02 s frame that is (0, 0.06, 0.336).
		Vector3 move = m_moveDirection * m_runSpeed * SpeedManager.m_pIns.speed + new Vector3(0.0f, m_verticalSpeed, 0.0f);
		move *= Time.deltaTime;
		move = UpdateHorizontalMove(move);

		// Only horizontal travel counts toward run length, so jumps and falls add no distance.
		Vector3 _dist = move;
		_dist.y = 0;
		RoleRunLogic.m_pIns.CurStatisticsInfo.Length += _dist.magnitude;

		if (PKRunningLogic.m_pIns.BeInPKModel)
		{
			//显示角色位置
			PKProgressbar.m_pIns.UpdateRolePos(transform.position);
			// The progress bar shows Dashing while m_bDash is set and drops back to Running once
			// it clears.
			if (m_bDash)
				PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Dashing);
			if (PKProgressbar.m_pIns.RoleInfo.CurStatus == PKStatus.Dashing && !m_bDash)
				PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Running);
		}

		//防止起飞时处理
		if(!BeInAir)
		{
			// During the tutorial the boss distance is fed only when the tutorial enables the
			// death appearance; PK runs feed neither the boss nor the chest monster.
			if(TutorialManager.m_pIns.m_Enable)
			{
                if (TutorialManager.m_pIns.GetEnableDeathAppear())
                {
                    BossLogicManager.m_pIns.UpdateDistanceShow(_dist.magnitude);
                }
			}
			else if(!PKRunningLogic.m_pIns.BeInPKModel)
			{
				BossLogicManager.m_pIns.UpdateDistanceShow(_dist.magnitude);
                ChestMonsterLogicManager.m_pIns.DriveUpdateDistance(_dist.magnitude);
			}
			
		}
		// Air time and air distance accumulate only during level cruising flight.
		if (BeInAir && !BeFlying && !BeLanding)
        {
			TimeCounterInAir += Time.deltaTime;
			DistanceInAir += _dist.magnitude;
		}
		GameUIController.m_pIns.UpdateGameNumberDisplay();
		
		_roleMove.Update(move);
		// Flags are read right after the move, so IsGrounded on the next frame reflects this move.
		m_collisionFlags = _roleMove.CollisionFlags;
		Vector3 _curPos = m_MyTransform.position;
		
		// Turn detection compares the position before and after the move, so crossing a turn area
		// in one large step is still caught.
		ReachTurnPoint(_lastPos);
		if(BeInAir && !BeLanding)
		{
			ReachTurnPoint4Plane(_lastPos,_curPos);
		}
		CheckTutorialEvent(_lastPos);
		// Lane correction runs after the move so the snap or ease works on the final position.
		correct();
		checkRoleIsStuck();

		if (BossLogicManager.m_pIns.CurBossLogic != null&& BossLogicManager.m_pIns.CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear)
		{
			if (m_characterState == CharacterState.Running||m_characterState == CharacterState.Attacking)
			{
				// Once the cooldown has elapsed and the role shares the boss's lane, an attack
				// fires with a one-hit combo; attackCmd then resets the timer.
				if (attackCDTimer >= attackCD)
				{
					if (m_rowType == DeathControl.m_pIns.CurRunWay)
					{
						attactNumber = 1;
						attackBoss = true;
						DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
					}
				}
				else
				{
					attackCDTimer += Time.deltaTime;
				}
			}
		}

		if(TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode() && !TutorialManager.m_pIns.IsBossTutorial())
		{
			// In a tutorial whose key node is done (and not the boss tutorial), running 3 units
			// past the finish line pauses the game, opens dialog 10 and fires the fireworks twice,
			// 0.2 s apart.
			if(transform.position.z > TutorialDialogManager.FinishLinePosZ+3f)
			{
				GameUIController.m_pIns.PauseGame(true);
				TutorialDialogManager.m_pIns.TutorialDialogLogic(10);
				GameRunningData.m_pIns.m_bIsTutorialUpgrade = true;
                SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Game over");
				SoundController.m_pIns.PlaySoundByName("PK_Win");
				playSpecialEffect();
				Invoke("playSpecialEffect",0.2f);
			}
		}
	}
	private void playSpecialEffect()
	{
		// Three settle effects on layer 13, two under the main camera and one under the role, each
		// removed after 2 seconds.
		GameObject _ns = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
		_ns.layer = 13;
		_ns.transform.parent = CameraController.m_pIns.MainCamera.gameObject.transform;
		_ns.transform.localPosition =  new Vector3(-0.5f,2.0f,1.0f);
		Destroy(_ns,2f);
		
		GameObject _leftHandSpecialEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
		_leftHandSpecialEffect.layer = 13;
		_leftHandSpecialEffect.transform.parent = this.transform;
	    _leftHandSpecialEffect.transform.localPosition =  new Vector3(0.5f,2.0f,1.0f);
		Destroy(_leftHandSpecialEffect,2.0f);
		
		GameObject _topSpecialEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
		_topSpecialEffect.layer = 13;
		_topSpecialEffect.transform.parent = CameraController.m_pIns.MainCamera.gameObject.transform;
	    _topSpecialEffect.transform.localPosition =  new Vector3(0f,0.0f,1.0f);
		Destroy(_topSpecialEffect,2.0f);
		
		SoundController.m_pIns.PlaySoundByName("FireWork");
	}
	
	private bool ReachTurnPoint4Plane(Vector3 lastPos,Vector3 oriPos)
	{
		if (null == SceneBuilder.m_pIns)
		{
			return false;
		}
		
		// Uses the plane scene builder's current road, converting both positions into that road's
		// local space.
		Transform curRoadTrans = SceneBuilder.m_pIns.PlaneSceneBuilder.m_CurrentRoad.m_Obj.transform;
		Vector3 localPosOri = curRoadTrans.InverseTransformPoint(oriPos);
		Vector3 localPosLast = curRoadTrans.InverseTransformPoint(lastPos);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.PlaneSceneBuilder.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return false;
		}
		// Crossing the turn area during the step counts the same as standing inside it; otherwise
		// being outside returns false.
		if(roadInfo.BPassTurnArea(localPosLast,localPosOri))
		{
		}
		else if (!roadInfo.BInTurnArea(localPosOri))
		{
			return false;
		}
		
		// Hands the pending m_turnAction to the plane scene builder.
		SceneBuilder.m_pIns.PlaneSceneBuilder.MoveToDirection(m_turnAction);

		return true;
	}
	
	public float TimeCounterInAir
	{
		get;
		private set;
	}
	
	public float DistanceInAir
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Clears the air time and air distance statistics that CallUpdate accumulates.
	/// </summary>
	public void ResetDataInAir()
	{
		TimeCounterInAir = 0f;
		DistanceInAir = 0f;
	}

	/// <summary>
	/// computeHitByCarWhetherDeath
	/// 计算被车子撞击时，扣除的血量是否会死亡
	/// </summary>
	/// <returns><c>true</c>, if by car whether death was computed, <c>false</c> otherwise.</returns>
	private bool hitCarComputeWhetherDeath(int _damage)
	{
		// The damage is only checked against the role's HP here; nothing is subtracted.
		return RoleRunLogic.m_pIns.WhetherDeath(_damage);
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// Server time and ranking are ticked every frame, whether or not the run is active.
		Singleton<ServerTimeManager>.Instance.Tick();
		Singleton<ClientRankLogic>.Instance.CallUpdate();
		if (m_bFlyToScreen)
		{
			flyToScreen();
		}
		else if (m_bSlideFromScreen)
		{
			slideFromScreen();
		}
		
		// A dash cancels the death sequence, because resetPlayerEulerAngles clears both sequence
		// flags.
		if (m_bFlyToScreen || m_bSlideFromScreen)
		{
			if (m_bDash)
			{
				resetPlayerEulerAngles();
			}
		}
		
		doUpdate();
		// When no clip is playing the run loop is restarted, except mid-jump or while sliding off
		// screen.
		if (null != m_animation && !m_animation.isPlaying && m_characterState != CharacterState.Jumping && !m_bSlideFromScreen)
		{
			playRunAnim();
		}
		if(IsContinueAttack)
		{
			attackTimer+=Time.deltaTime;
		}
	}
	
	private void doUpdate()
	{
		// On the main panel, the idle clip loops until the game truly starts; the first frame
		// after that starts the run clip and spawns the start coins once.
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
		{
			if (CameraFocus.GameStartTruly == false)
			{
				playAnimBeforeStart();
			}
			else if (beforeGameStart)
			{
				playRunAnim();
				SceneStartObj.m_pIns.CreateStartCoins();
				beforeGameStart = false;
			}
		}
	}
	
	public float getRoleSpeed()
	{
		// Effective speed: base run speed times the global speed multiplier, the same product
		// CallUpdate moves with.
		return m_runSpeed * SpeedManager.m_pIns.speed;
	}

	private void ApplyGravity()
	{
		if (!m_bControllable)
		{	/// don't move player at all if it's not controllable.
			return;
		}

		// Apply gravity
		if (m_bIsJumping && !m_bIsJumpingReachApex && m_verticalSpeed <= 0.0f)
		{	/// didJumpReachApex
			m_bIsJumpingReachApex = true;
			DidJumpReachApex();
		}

		if (IsGrounded())
		{
			m_verticalSpeed = 0.0f;
		}
		else
		{
			// With gravity 30 and a 0.02 s frame, vertical speed drops by 0.6 per frame while
			// airborne.
			m_verticalSpeed -= m_gravity * Time.deltaTime;
		}
	}

	private void ApplyJumping()
	{

		// Prevent jumping too fast after each other
		if (m_fLastJumpTime + m_fJumpRepeatTime > Time.time)
			return;

		if (IsGrounded())
		{
			// Records the ground height each grounded frame so GetRoleHeight has it once the role
			// leaves the ground.
			heightWhenJump = this.transform.position.y;

			// First grounded frame after a jump: vertical motion stops, run resumes, a dust effect
			// is parented under the role, the shoe effect hides, and gravity drops to 20, which
			// also ends an acceDownCmd dive.
			if (m_characterState == CharacterState.Jumping)
			{
				m_verticalSpeed = 0f;
				m_bIsJumping = false;
				InitAnim();
				GameObject _go=PrefabInterface.m_pIns.PlayEffectOneShot(1,m_MyTransform.position);
                _go.transform.parent = m_MyTransform;
                _go.transform.localPosition -= new Vector3(0f, 0f, 0.2f);
				if(IsJumpShoeTime)
				{
					if (shoeEffect == null)
					{
						Debug.LogError ("jumpShoeEffect is null !!!");
					}
					else
					{
						shoeEffect.SetActive (false);
						
						if (!MainPanelLogic.m_pIns.SuperReviveFlag)
						{
							RoleRunLogic.m_pIns.SetEnableSorbCoin(false);
						}
					}
				}
				
				m_gravity = 20.0f;
			}

			// Several jump sources can be set on the same grounded frame: a bounce overrides a
			// normal jump's speed, and didBounce clears the slider flag so the lane hop below is
			// skipped.
			if (m_bCanJump && m_bCommandJump && !m_bCommandJumpSlider)
			{	/// 当能跳并且跳的命令被触发时
				m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);
				DidJump();
			}
			if(bounceFlag)
			{
				m_verticalSpeed = Common.CalculateJumpVerticalSpeed(bounceHieght, m_gravity);
				didBounce();
			}

			if (m_bCommandJumpSlider)
			{
				m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeightSlider,m_gravity);
				didJumpSlider();
			}
		}
	}
	/// <summary>
	/// Set by ActiveJump; the height comes from GetTimeLength, so GetTimeLength must be called
	/// first.
	/// </summary>
	private bool bounceFlag = false;
	private float bounceHieght = 0.0f;

	private GameObject effectObj;

	public float GetTimeLength(float _height)
	{
		bounceHieght = _height;
		// Returns v0 / g, the time to reach the apex under constant gravity, and stores the height
		// for the next bounce.
		return Common.CalculateJumpVerticalSpeed(_height, m_gravity) / m_gravity;
	}

	public void ActiveJump()
	{
		bounceFlag = true;
	}

	private void didBounce()
	{	/// Reset the jump key and jump state
		// Unlike DidJump, a bounce leaves m_bIsJumping false and does not stamp m_fLastJumpTime,
		// so acceDownCmd ignores bounces.
		if (IsJumpShoeTime)
		{
			if (shoeEffect == null)
			{
				Debug.LogError ("jumpShoeEffect is null !!!");
			}
			else
			{
				shoeEffect.SetActive (true);
			}
		}
		m_bIsJumping = false;
		m_bIsJumpingReachApex = false;
		m_bCommandJump = false;
		m_bCommandJumpSlider = false;
		
		m_characterState = CharacterState.Jumping;
		ImmeCollectWeapon();

		string _jumpAnimName = HeroManager.Instance.GetHeroInfo(curHeroType).GetJumpAnimName();
		
		m_animation[_jumpAnimName].speed = m_jumpAnimationSpeed*m_animSpeedRatio;
		m_animation[ _jumpAnimName].wrapMode = UnityEngine.WrapMode.Once;
		m_animation.CrossFade(_jumpAnimName);
		RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
		bounceFlag = false;
		bounceHieght = 0.0f;
	}



	private void didJumpSlider()
	{
		// The lane hop sets no jump animation of its own; the slide clip started by
		// playLeftSliderAnim or playRightSliderAnim stays on screen.
		m_bIsJumping = false;
		m_bIsJumpingReachApex = false;
		m_fLastJumpTime = Time.time;
		m_bCommandJump = false;
		m_bCommandJumpSlider = false;
		m_characterState = CharacterState.Jumping;
		RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
	}

	private void DidJumpReachApex()
	{	// When the jump reaches apex
	}

	private void DidJump()
	{	/// Reset the jump key and jump state
		// Marks a real jump: jump flags set, queued commands cleared, a held weapon put away, and
		// the hero's jump clip played once with a cross-fade.
		if (IsJumpShoeTime)
		{
			if (shoeEffect == null)
			{
				Debug.LogError ("jumpShoeEffect is null !!!");
			}
			else
			{
				shoeEffect.SetActive (true);
			}
		}
		m_bIsJumping = true;
		m_bIsJumpingReachApex = false;
		m_fLastJumpTime = Time.time;
		m_bCommandJump = false;
		m_bCommandJumpSlider = false;
		m_characterState = CharacterState.Jumping;
		ImmeCollectWeapon();
		
		string _jumpAnimName=HeroManager.Instance.GetHeroInfo(curHeroType).GetJumpAnimName();
		
		m_animation[ _jumpAnimName].speed = m_jumpAnimationSpeed*m_animSpeedRatio;
		m_animation[  _jumpAnimName].wrapMode = UnityEngine.WrapMode.Once;
		m_animation.CrossFade(_jumpAnimName);
		RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
	}

	/// <summary>
	/// Determines whether this instance is grounded.
	/// </summary>
	/// <returns><c>true</c> if this instance is grounded; otherwise, <c>false</c>.</returns>
	public bool IsGrounded()
	{
		// Tests the CollidedBelow bit of the flags from the last move.
		return (((int)m_collisionFlags & (int)CollisionFlags.CollidedBelow) != 0);
	}

	/// <summary>
	/// Gets the role height.
	/// </summary>
	public float GetRoleHeight()
	{
		// While running this is the live height; in any other state it is the height stored when
		// the jump or lane change began.
		if (m_characterState == CharacterState.Running)
		{
			return this.transform.position.y;
		}
		return heightWhenJump;
	}

	/// <summary>
	/// Checks the tutorial event.
	/// </summary>
	/// <param name='lastPos'>
	/// Last position.
	/// </param>
	private void CheckTutorialEvent(Vector3 lastPos)
	{
		if (!TutorialManager.m_pIns.m_Enable)
		{
			return;
		}
		// The tutorial slowdown is advanced here, so it only works while the tutorial is enabled.
		tutorialUpdate();
		if (null == SceneBuilder.m_pIns)
		{
			return;
		}

		Transform curRoadTrans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 localPos = curRoadTrans.InverseTransformPoint(m_MyTransform.position);
		Vector3 localPosLast = curRoadTrans.InverseTransformPoint(lastPos);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return;
		}
		// Entering the 60-unit zone before a turn counts a tip: counts 1 and 3 show a left tip, 2
		// and 4 a right tip, and the key dialog node always shows the left tip because that branch
		// is tested first.
		if (roadInfo.ReachObjectDistanceFromTurnPoint(localPosLast, localPos, 60.0f))
		{
			turnTipCount++;
			if (turnTipCount == 1 || turnTipCount == 3 || TutorialDialogManager.m_pIns.DialogIndex == TutorialDialogManager.m_pIns.TutorialKeyNode)
			{
				TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
			}
			else if (turnTipCount == 2 || turnTipCount == 4 || TutorialDialogManager.m_pIns.DialogIndex == TutorialDialogManager.m_pIns.TutorialKeyNode)
			{
				TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
			}
		}
		else if (roadInfo.ReachObjectDistanceFromBlocks(localPosLast, localPos, 60.0f))
		{
			TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_UP);
		}
	}
	private int turnTipCount;

	/// <summary>
	/// Reaches the turn point.
	/// </summary>
	/// <returns>true is Reach</returns>
	private bool ReachTurnPoint(Vector3 lastPos)
	{
		if (null == SceneBuilder.m_pIns)
		{
			return false;
		}

		Transform curRoadTrans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 localPos = curRoadTrans.InverseTransformPoint(m_MyTransform.position);
		Vector3 localPosLast = curRoadTrans.InverseTransformPoint(lastPos);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return false;
		}
		// A step that crosses the turn area is pulled back to the area's center so the turn
		// happens at the same spot regardless of frame time.
		if (roadInfo.BPassTurnArea(localPosLast, localPos))
		{
			localPos = roadInfo.GetTurnAreaCenter(localPos);
		}
		else if (!roadInfo.BInTurnArea(localPos))
		{
			return false;
		}


		// The turn direction comes from the road type and overwrites any direction recorded by
		// turnCmd. Random.Range(0, 2) returns 0 or 1, giving both-way roads an even left/right
		// split.
		m_MyTransform.position = curRoadTrans.TransformPoint(localPos);
		if (roadInfo.m_type == RoadType.ROAD_LEFT)
		{
			m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
		}
		else if (roadInfo.m_type == RoadType.ROAD_RIGHT)
		{
			m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
		}
		else if (roadInfo.m_type == RoadType.ROAD_BOTH_TURN)
		{
			int _turnVal = UnityEngine.Random.Range(0, 2);
			if (_turnVal == 0)
			{
				m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
			}
			else
			{
				m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
			}
		}
		else
		{
			m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
		}

		if(!BeInAir)
		{
			// Turning on the ground also tells the chaser to turn.
			DeathControl.m_pIns.m_HeroSyncDeathTurning = true;
		}

		float _deltaDir = 0;

		// The scene builder performs the turn; afterwards the move direction is rebuilt from the
		// transform's forward.
		SceneBuilder.m_pIns.MoveToDirection(m_turnAction);

		Quaternion _delta = Quaternion.AngleAxis(_deltaDir, Vector3.up);

		this.gameObject.transform.localRotation *= _delta;

		m_moveDirection = m_MyTransform.forward;

		m_turnAction = ROLE_ACTION.ACTION_NONE;

		return true;
	}

	private Vector3 UpdateHorizontalMove(Vector3 move)
	{
		//TEST，键盘控制转向
		if (Input.GetKey(KeyCode.A))
		{
			// Keyboard keys A and D nudge the move 0.05 units sideways and bypass the lane logic,
			// including the m_bHorizontalMove switch below.
			move -= m_MyTransform.right * 0.05f;
			return move;
		}
		if (Input.GetKey(KeyCode.D))
		{
			move += m_MyTransform.right * 0.05f;
			return move;
		}

		if (!m_bHorizontalMove)
		{
			return move;
		}


		// Each case steps toward its target lane at m_horizontalSpeed. When the lane is reached,
		// m_rowType is updated and m_moveAction cleared so MoveCmd accepts the next move.
		switch (m_TargetRowType)
		{
			case ROW_TYPE.LEFT:
				// Moving left steps by the lateral speed each frame; when the next step would pass
				// x = -2, the left lane is recorded as reached.
				if (m_MyTransform.position.x > LEFT_POSITION)
				{
					Vector3 step = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
					if (m_MyTransform.position.x - step.x < LEFT_POSITION)
					{
						step.x = RIGHT_POSITION + m_MyTransform.position.x;
						m_rowType = ROW_TYPE.LEFT;
						m_moveAction = ROLE_ACTION.ACTION_NONE;
					}

					Vector3 horizontalUp = move - step;
					// Only a MoveLerp share of the sideways step enters x, while y and z take the
					// full sum; with MoveLerp 0.5 and a 0.5 step the role moves 0.25 sideways this
					// frame.
					Vector3 TapToTapWay = Vector3.Lerp(move, horizontalUp, MoveLerp);
					move = new Vector3(TapToTapWay.x, horizontalUp.y,
						horizontalUp.z);
				}
				else
				{
					m_rowType = ROW_TYPE.LEFT;
					m_moveAction = ROLE_ACTION.ACTION_NONE;
				}
				break;

			case ROW_TYPE.RIGHT:
				if (m_MyTransform.position.x < RIGHT_POSITION)
				{
					Vector3 step = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
					// For example, at x 1.8 a 0.5 step would overshoot 2, so the step is cut to
					// 0.2 and the right lane is marked reached.
					if (m_MyTransform.position.x + step.x > RIGHT_POSITION)
					{
						step.x = RIGHT_POSITION - m_MyTransform.position.x;
						m_rowType = ROW_TYPE.RIGHT;
						m_moveAction = ROLE_ACTION.ACTION_NONE;
					}
					Vector3 horizontalUp = move + step;
					Vector3 TapToTapWay = Vector3.Lerp(move, horizontalUp, MoveLerp);
					move = new Vector3(TapToTapWay.x, horizontalUp.y,
						horizontalUp.z);
				}
				else
				{
					m_rowType = ROW_TYPE.RIGHT;
					m_moveAction = ROLE_ACTION.ACTION_NONE;
				}
				break;

			case ROW_TYPE.MIDDLE:
				// Returning to the middle steps only from the side the role came from; if that
				// side's condition does not hold, the middle lane is marked reached at once.
				if (m_MyTransform.position.x > MIDDLE_POSITION && m_rowType == ROW_TYPE.RIGHT)
				{
					Vector3 step = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
					if (m_MyTransform.position.x - step.x < -MIDDLE_POSITION)
					{
						step.x = MIDDLE_POSITION + m_MyTransform.position.x;
						m_rowType = ROW_TYPE.MIDDLE;
						m_moveAction = ROLE_ACTION.ACTION_NONE;
					}

					Vector3 horizontalUp = move - step;
					Vector3 TapToTapWay = Vector3.Lerp(move, horizontalUp, MoveLerp);
					move = new Vector3(TapToTapWay.x, horizontalUp.y,
						horizontalUp.z);
				}
				else if (m_MyTransform.position.x < MIDDLE_POSITION && m_rowType == ROW_TYPE.LEFT)
				{
					Vector3 step = m_MyTransform.right * m_horizontalSpeed * Time.deltaTime;
					if (m_MyTransform.position.x + step.x > MIDDLE_POSITION)
					{
						step.x = MIDDLE_POSITION - m_MyTransform.position.x;
						m_rowType = ROW_TYPE.MIDDLE;
						m_moveAction = ROLE_ACTION.ACTION_NONE;
					}
					Vector3 horizontalUp = move + step;
					Vector3 TapToTapWay = Vector3.Lerp(move, horizontalUp, MoveLerp);
					move = new Vector3(TapToTapWay.x, horizontalUp.y,
						horizontalUp.z);
				}
				else
				{

					m_rowType = ROW_TYPE.MIDDLE;
					m_moveAction = ROLE_ACTION.ACTION_NONE;
				}
				break;
			default:
				break;
		}
		return move;
	}

	public void DispatchCommand(ROLE_ACTION act)
	{
		// Commands are dropped after death, jump and attack are blocked in titan form, and every
		// command is blocked while mud is being erased.
		if (m_bDead)
		{
			return;
		}

		if (beInTitanState)
		{
			if (act == ROLE_ACTION.ACTION_ATTACK || act == ROLE_ACTION.ACTION_JUMP)
			{
				return;
			}
		}
        
        //在擦除障碍物过程中禁用移动控制指令
		if (MudTrpLogic.m_pIns != null && MudTrpLogic.m_pIns.StartEraseMud)
		{
			return;
		}

		// Lightning and titan states swap left and right lane moves.
		if (beInLightningState || beInTitanState)
		{
			if (act == ROLE_ACTION.ACTION_MOVE_LEFT)
            {
                act = ROLE_ACTION.ACTION_MOVE_RIGHT;
            }
            else if (act == ROLE_ACTION.ACTION_MOVE_RIGHT)
            {
                act = ROLE_ACTION.ACTION_MOVE_LEFT;
            }
		}
		// Actions with no entry fall through to the empty lambda passed as the default, so they
		// are silently ignored.
		actionMap.GetValueByKey(act, (ROLE_ACTION _act) => { }).Invoke(act);
	}

	/// <summary>
	/// Built in Start; DispatchCommand needs it, so commands must not arrive before Start has run.
	/// </summary>
	private IDictionary<ROLE_ACTION, Action<ROLE_ACTION>> actionMap;
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		// Both speed baselines are taken from the serialized run speed before anything changes it.
		oriSpeed = m_runSpeed;
		m_iniRunSpeed = m_runSpeed;

		actionMap = new Dictionary<ROLE_ACTION, Action<ROLE_ACTION>>()
			{
				{ROLE_ACTION.ACTION_JUMP, (ROLE_ACTION act)=>{ jumpCmd(act);}},
				{ROLE_ACTION.ACTION_TURN_LEFT, (ROLE_ACTION act)=>{turnCmd(act);}},
				{ROLE_ACTION.ACTION_TURN_RIGHT, (ROLE_ACTION act)=>{ turnCmd(act);}},
				{ROLE_ACTION.ACTION_ATTACK, (ROLE_ACTION act)=>{attackCmd(act);}},
				{ROLE_ACTION.ACTION_MOVE_LEFT, (ROLE_ACTION act)=>{MoveCmd(act);}},
				{ROLE_ACTION.ACTION_MOVE_RIGHT, (ROLE_ACTION act)=>{MoveCmd(act);}},
				{ROLE_ACTION.ACTION_DOWN, (ROLE_ACTION act)=>{acceDownCmd(act);}},
			};


		m_controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (null == m_controller)
		{
			Debug.LogWarning("Missing the Character Controller on the Character");
		}

		// The controller's original size must be stored before InitPassLogic may switch it to the
		// pass shape.
		oriHeight=m_controller.height;
		oriRadius=m_controller.radius;
		InitPassLogic();
		ShakeFactor=minShakeFactor;

		// Mail is fetched only for registered accounts; ranking is fetched with the account id or
		// an empty id; PK and activity info are always fetched.
		if (UserAccount.Instance.IsRegisted)
		{
			Singleton<ServerLogic>.Instance.GetMailLst(UserAccount.Instance.UID, initMail, initMailFail);
			Singleton<ServerLogic>.Instance.GetRankSeasonInfo(UserAccount.Instance.UID, initRankInfoSuccess, initRankInfoFail);
		}
		else
		{
			Singleton<ServerLogic>.Instance.GetRankSeasonInfo(string.Empty, initRankInfoSuccess, initRankInfoFail);
		}
		Singleton<ServerLogic>.Instance.GetPKInfo(initPKinfoSuccess, initPKinfoFail);
        Singleton<ServerLogic>.Instance.GetActivityCenterInfo(getActivityInfoSuccess, getActivityInfoFail);
    }

    public string LanternActivityUrl { get; private set; }

    private void getActivityInfoSuccess(string _param)
    {
        // Each server reply is split on '|' and the second part is parsed as JSON.
        LitJson.JsonData _jsonData = LitJson.JsonMapper.ToObject(_param.Split('|')[1]);
        Singleton<ActivityItemManager>.Instance.Init(_jsonData["activity_list"]);
        this.LanternActivityUrl = _jsonData["lantern_url"].ToString();
    }

    private void getActivityInfoFail(string _param)
    {
        // On failure the lantern URL is set to empty so callers can still read it.
        this.LanternActivityUrl = string.Empty;
        Debug.LogError("getActivityInfoFail:\t" + _param);
    }

	private void initMail(string _mailJson)
	{
		Singleton<MailManager>.Instance.Init(LitJson.JsonMapper.ToObject(_mailJson.Split('|')[1])["mail"]);
	}
	private void initMailFail(string _err)
	{
	}
	private void initPKinfoSuccess(string _pkJson)
	{
		var _jsonData = LitJson.JsonMapper.ToObject(_pkJson.Split('|')[1]);
		Singleton<PKLotteryManager>.Instance.Init(_jsonData["pk_award"]);
		Singleton<PKActivityManager>.Instance.Init(_jsonData["pk_season"]);
	}
	private void initPKinfoFail(string _err)
	{
		Debug.LogError(_err);
	}

	private void initRankInfoSuccess(string _rankJson)
	{
		var _jsonData = LitJson.JsonMapper.ToObject(_rankJson.Split('|')[1]);
		Singleton<ClientRankLogic>.Instance.Init(_jsonData);
	}

	private void initRankInfoFail(string _err)
	{
		Debug.LogError("initRankInfoFail:\t" + _err);
	}
	/// <summary>
	/// Sets the type of the current.
	/// </summary>
	/// <param name='action'>
	/// Action.
	/// </param>
	public void SetCurHeroType(int _curHeroType)
	{
		curHeroType = _curHeroType;
	}
	public void ImmeCollectWeapon()
	{
		// Puts away a weapon left out by an attack; jumps, lane changes and obstacle hits call
		// this first.
		if (HaveWeaponInHand)
		{
			CurHero.immediatelyCollect();
			HaveWeaponInHand = false;
		}
	}

	/// <summary>
	/// fromLeftToRight
	/// 正确方向是否有障碍物
	/// </summary>
	/// <returns><c>true</c> 有障碍物, <c>false</c> 无障碍物.</returns>
	/// <param name="_row">_row.</param>
	private bool canSlider(Vector3 _direction)
	{
		// The ray starts 0.4 up and 1 ahead of the role and runs 2 units in the given direction. A
		// car, bridge or flower-car tag returns true, meaning the side is blocked, so callers act
		// only on false.
		Ray _ray = new Ray(this.m_MyTransform.position + new Vector3(0, 0.4f, 1), _direction);
		Debug.DrawRay(this.m_MyTransform.position + new Vector3(0, 0.4f, 1), _direction);
		RaycastHit[] _hitInfos = Physics.RaycastAll(_ray, 2);
		foreach (RaycastHit _hitInfo in _hitInfos)
		{
			if (_hitInfo.collider.gameObject.tag.StartsWith(CommonStr.Instance.CarStr)
				|| _hitInfo.collider.gameObject.tag.StartsWith(CommonStr.Instance.BridgeStr)
				|| _hitInfo.collider.gameObject.tag.StartsWith(CommonStr.Instance.FlowerCarStr))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// movechange
	/// 移动事件
	/// </summary>
	/// <param name="action"></param>
	private void MoveCmd(ROLE_ACTION action)
	{
		RoadInfo _curRoadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (_curRoadInfo == null)
		{
			return;
		}

		// In a tutorial whose key node is finished no gating applies; otherwise each switch-road
		// or jump lesson accepts only its own input until done.
		if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
		{

		}
		else
		{
			if (TutorialSwitchRoad.LeftTutorialFlag && !MoveLeftTutorialFinishFlag)
			{
				if (action == ROLE_ACTION.ACTION_MOVE_LEFT)
				{
					TutorialSwitchRoad.LeftTutorialFlag = false;
					MoveLeftTutorialFinishFlag = true;
					restoreRunSpeed();
				}
				else
				{
					return;
				}
			}
			else if (TutorialSwitchRoad.RightTutorialFlag && !MoveRightTutorialFinishFlag)
			{
				if (action == ROLE_ACTION.ACTION_MOVE_RIGHT)
				{
					TutorialSwitchRoad.RightTutorialFlag = false;
					MoveRightTutorialFinishFlag = true;
					restoreRunSpeed();
				}
				else
				{
					return;
				}
			}
			else if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
			{
				return;
			}

			// Until their lesson is complete, lane moves in that direction stay locked in the
			// tutorial.
			if (TutorialManager.m_pIns.m_Enable && !MoveLeftTutorialFinishFlag && action == ROLE_ACTION.ACTION_MOVE_LEFT)
			{
				return;
			}
			if (TutorialManager.m_pIns.m_Enable && !MoveRightTutorialFinishFlag && action == ROLE_ACTION.ACTION_MOVE_RIGHT)
			{
				return;
			}
		}

		// A lane change already in progress blocks this one.
		if (m_moveAction != ROLE_ACTION.ACTION_NONE)
		{
			Debug.Log("wait");
			return;
		}
		ImmeCollectWeapon();
		// Stored before the same-lane check below: pressing toward the wall sets it, and
		// UpdateHorizontalMove clears it on the next frame because the target lane is already
		// reached.
		m_moveAction = action;

		if ((m_rowType == ROW_TYPE.LEFT && action == ROLE_ACTION.ACTION_MOVE_LEFT)
		 || (m_rowType == ROW_TYPE.RIGHT && action == ROLE_ACTION.ACTION_MOVE_RIGHT))
		{
			return;
		}
		// A side lane can only return to the middle. The target changes only when canSlider
		// reports the way clear and FrontHasBrige is -1; otherwise the role stays put.
		switch (m_rowType)
		{
			case ROW_TYPE.LEFT:
				if (!canSlider(new Vector3(1, 0, 0)) && FrontHasBrige == -1)
				{
					m_TargetRowType = ROW_TYPE.MIDDLE;
					playRightSliderAnim();
				}
				break;

			case ROW_TYPE.RIGHT:
				
				if (!canSlider(new Vector3(-1, 0, 0)) && FrontHasBrige == -1)
				{
					m_TargetRowType = ROW_TYPE.MIDDLE;
					playLeftSliderAnim();
				}
				break;

			case ROW_TYPE.MIDDLE:
				
				
				// From the middle lane, a move to either side is taken only when that side is clear
				// and no bridge is ahead.
				if (m_moveAction == ROLE_ACTION.ACTION_MOVE_LEFT)
				{
					if (!canSlider(new Vector3(-1, 0, 0)) && FrontHasBrige == -1)
					{
						m_TargetRowType = ROW_TYPE.LEFT;
						playLeftSliderAnim();
					}
				}
				else if (!canSlider(new Vector3(1, 0, 0)) && FrontHasBrige == -1)
				{
					m_TargetRowType = ROW_TYPE.RIGHT;
					playRightSliderAnim();
				}

				break;

			default:
				break;
		}

		// A grounded lane change records the current height so GetRoleHeight stays level during
		// the hop.
		if (IsGrounded() && m_characterState != CharacterState.Jumping)
		{
			heightWhenJump = this.transform.position.y;
		}
		else
		{
		}
	}

	private void acceDownCmd(ROLE_ACTION action)
	{
		// Dives are only allowed during a DidJump jump, never during a bounce or before the
		// tutorial key node; upward speed is cancelled and gravity raised to 100 until landing.
		if (!m_bIsJumping||BInBounceState||(TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode()))
		{
			return;
		}
		m_verticalSpeed=0;
		m_gravity=100f;
	}
	
	/// <summary>
	/// playLeftSilderAnim
	/// 播放左滑动动作
	/// </summary>
	private void playLeftSliderAnim()
	{
		// Plane flight blocks slide clips; a jump blocks them unless a slide is already under way.
		if(PlaneAnimFlag)
		{
			return;
		}
		if (m_bIsJumping&&!InSlider)
		{
			return;
		}

		// On foot the slide also queues the small lane hop that ApplyJumping picks up.
		if(m_characterState!=CharacterState.Jumping)
		{
			m_bCommandJumpSlider = true;
		}

		// A slide clip already playing is replaced by run first; playRunAnim stops that clip, so
		// the second call passes this check and does not recurse again.
		if(m_animation.IsPlaying("Jump2RightAnim")||m_animation.IsPlaying("Jump2LeftAnim"))
		{
			playRunAnim();
			playLeftSliderAnim();
			return;
		}

		// InSlider suppresses correct(), so lane easing does not fight the lateral step while
		// sliding.
		if(IsGrounded())
		{
			InSlider=true;
		}

		m_animation["Jump2LeftAnim"].speed = m_runAnimationSpeed*m_animSliderSpeedRatio;
		m_animation["Jump2LeftAnim"].wrapMode = UnityEngine.WrapMode.Once;
		m_animation.Play("Jump2LeftAnim");
		SoundController.m_pIns.PlaySoundByName("JumpToOtherRoad");
		// In the air nothing else returns to run, so run is scheduled after the clip's scaled
		// length, e.g. 0.5 s / (1.2 * 1) ≈ 0.42 s.
		if(BeInAir)
			Invoke("playRunAnim",m_animation["Jump2LeftAnim"].length/(m_runAnimationSpeed*m_animSliderSpeedRatio));
	}

	private void playRightSliderAnim()
	{
		if(PlaneAnimFlag)
		{
			return;
		}

		if (m_bIsJumping&&!InSlider)
		{
			return;
		}
		
		if(m_characterState!=CharacterState.Jumping)
		{
			m_bCommandJumpSlider = true;	
		}

		if(m_animation.IsPlaying("Jump2LeftAnim")||m_animation.IsPlaying("Jump2RightAnim"))
		{
			playRunAnim();
			playRightSliderAnim();
			return;
		}

		if(IsGrounded())
		{
			InSlider=true;
		}

		m_animation["Jump2RightAnim"].speed = m_runAnimationSpeed*m_animSliderSpeedRatio;
		m_animation["Jump2RightAnim"].wrapMode = UnityEngine.WrapMode.Once;
		m_animation.Play("Jump2RightAnim");
		SoundController.m_pIns.PlaySoundByName("JumpToOtherRoad");
		if(BeInAir)
			Invoke("playRunAnim",m_animation["Jump2RightAnim"].length/(m_runAnimationSpeed*m_animSliderSpeedRatio));
	}

    public void playRunAnim()
	{
		// Plane flight keeps its own clip, so run is never started then.
		if(PlaneAnimFlag)
		{
			return;
		}

		// Sets the Running state, so every call here also ends any jump or attack state.
		setRnuAnimConfig();
		m_animation.Play("run");

		// Clears slide and jump flags and stops the touch timer and continuous attacks.
		InSlider=false;
		m_bIsJumping = false;

		TouchScreenInput.m_pIns.StartTimer = false;
		m_pIns.IsContinueAttack = false;
	}

	/// <summary>
	/// correct
	/// 矫正数据
	/// </summary>
	private void correct()
	{
		// Lane correction pauses during a slide and when the last move only collided sideways.
		if(InSlider)
		{
			return;
		}
		if(m_collisionFlags==CollisionFlags.CollidedSides)
		{
			return;
			
		}
			// Within 0.00001 of the lane the x is snapped exactly; farther away it eases via
			// smothMove.
			if (m_rowType == ROW_TYPE.LEFT)
		{
			if (Mathf.Abs(this.transform.position.x + 2) > deltaCondition)
			{
				smothMove(LEFT_POSITION);
			}
			else
			{
				this.transform.position = this.transform.position.SetX(LEFT_POSITION);
			}
		}
		else if (m_rowType == ROW_TYPE.RIGHT)
		{
			if (Mathf.Abs(this.transform.position.x - 2) > deltaCondition)
			{
				smothMove(RIGHT_POSITION);
			}
			else
			{
				this.transform.position = this.transform.position.SetX(RIGHT_POSITION);
			}
		}
		else
		{
			if (Mathf.Abs(this.transform.position.x) > deltaCondition)
			{
				smothMove(MIDDLE_POSITION);
			}
			else
			{
				this.transform.position = this.transform.position.SetX(MIDDLE_POSITION);
			}
		}
	}

	private float deltaCondition = 0.00001f;

	private void smothMove(float _x)
	{
		// The lerp factor is deltaTime * 5, about 0.083 at 60 fps: from x -1.5 toward -2 one frame
		// reaches about -1.54.
		float _velocity = 5f;
		Vector3 _pos = new Vector3(_x, this.transform.position.y, this.transform.position.z);
		this.transform.position = Vector3.Lerp(this.transform.position, _pos, Time.deltaTime * _velocity);
	}

	private void crossFadeRunAnim()
	{
		if(PlaneAnimFlag)
		{
			return;
		}

		setRnuAnimConfig();
		m_animation.CrossFade("run");
	}
	/// <summary>
	/// Leaves the role in Running with a looping run clip at the current speed ratio; both run-clip
	/// starters share this.
	/// </summary>
	private void setRnuAnimConfig()
	{
		m_characterState = CharacterState.Running;
		m_animation["run"].speed = m_runAnimationSpeed*m_animSpeedRatio;
		m_animation[ "run"].wrapMode = UnityEngine.WrapMode.Loop;
	}

	public void PlayStartPaperAnim()
	{
		// The role rides on the plane at a fixed offset that differs in PK mode; playIdle detaches
		// it once the start clip has finished.
		transform.parent = PaperPlaneObj.transform;
		if(PKRunningLogic.m_pIns.BeInPKModel)
		{
			transform.localPosition = new Vector3(1.4f,1.8f,-0.6f);
		}
		else
			transform.localPosition = new Vector3(1.6f,1.8f,0f);
		transform.localEulerAngles = new Vector3(0f,-90f,0f);
		PaperPlaneAnim.Play("run");
		PaperStartAnim.Play();
		Invoke("playIdle",PaperStartAnim.clip.length);
	}
	
	private void playIdle()
	{
		// Detaches the role, straightens it and sets the plane's resting pose and idle clip.
		transform.parent = null;
		transform.localEulerAngles = Vector3.zero;
		PaperPlaneObj.transform.localEulerAngles = new Vector3(0f,90f,6f);
		PaperPlaneAnim.Play("idle");
	}
	
	private void destroyPaperPlane()
	{
        // The plane object is not destroyed: the animation-event object goes back under the role
        // logic and the plane returns to its fixed pose under PlaneParentObj.
        RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = RoleLogic.m_pIns.transform;
		RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localPosition = Vector3.zero;
		RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localRotation = Quaternion.identity;

		PaperPlaneObj.transform.parent = PlaneParentObj.transform;
		PaperPlaneObj.transform.localPosition = new Vector3(105.5f,33.9f,-90.5f);
		PaperPlaneObj.transform.localEulerAngles = new Vector3(0f,90f,6f);
		PaperPlaneObj.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
		PaperPlaneAnim.Play("idle");
	}

	private void playLandEffect()
	{
		if (effectObj != null)
		{
			Destroy(effectObj);
		}

		effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_LAND);

		// Parented briefly only to take the plane's position, then detached so the effect stays
		// where the landing started; removed after 0.8 s.
		effectObj.transform.parent = PaperPlaneObj.transform.GetChild(0);
		effectObj.transform.localPosition = new Vector3(0, -1.2f, 0);
		effectObj.transform.parent = null;

		Destroy(effectObj, 0.8f);
	}

	/// <summary>
	/// While set, the run and slide clip starters return without changing the clip.
	/// </summary>
	public bool PlaneAnimFlag = false;

	public void PlaneAnim(bool _state)
	{
		PlaneAnimFlag = _state;
		if(m_animation == null)
		{
			return;
		}
		// Starting flight attaches the plane under the role at the hero's offset, moves the
		// animation-event object onto the plane, adds a trail effect and loops the Plane clip;
		// ending flight returns to the run animation.
		if(_state)
		{
			MainPanelLogic.m_pIns.PlayStartFlyAnim();
			PaperPlaneObj.transform.localScale = new Vector3(1.1f,1.1f,1.1f);
			PaperPlaneObj.transform.localEulerAngles = new Vector3(0,90,0);

			PaperPlaneObj.transform.parent = RoleLogic.m_pIns.transform;
			PaperPlaneObj.transform.localPosition = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).PlanePos;

			RoleLogic.m_pIns.m_CurrentAnimEvent.transform.parent = PaperPlaneObj.transform.GetChild(0);

			PaperPlaneAnim.Play("run");

			effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PAPERPLANE_INAIR);
			effectObj.transform.parent = PaperPlaneObj.transform.GetChild(0);
			effectObj.transform.localPosition = new Vector3(0, 0, -0.55f);

			m_animation["Plane"].speed = m_runAnimationSpeed*m_animSpeedRatio;
			m_animation["Plane"].wrapMode = UnityEngine.WrapMode.Loop;
			m_animation.Play("Plane");
		}
		else
		{
			InitAnim();
		}
	}

	/// <summary>
	/// turncommand
	/// 转弯命令
	/// </summary>
	/// <param name="action"></param>
	private void turnCmd(ROLE_ACTION action)
	{
		// Dashes ignore turn commands; otherwise the direction is stored only where the road
		// allows a turn command at the role's local position.
		if (null == SceneBuilder.m_pIns || m_bDash)
		{
			return;
		}

		Transform curRoadTrans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 localPos = curRoadTrans.InverseTransformPoint(m_MyTransform.position);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return;
		}
		if (!roadInfo.BCanCommanTurn(localPos))
		{
			return;
		}
		m_turnAction = action;
	}

	/// <summary>
	/// jumpcommand
	/// 跳跃命令
	/// </summary>
	/// <param name="action"></param>
	private void jumpCmd(ROLE_ACTION action)
	{
		if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
		{

		}
		else
		{
			// The jump lesson accepts only a jump, which also unpauses the game and marks the
			// lesson done.
			if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
			{
				if (action == ROLE_ACTION.ACTION_JUMP)
				{
					TutorialJump.JumpTutorialFlag = false;
					GameUIController.m_pIns.PauseGame(false);
					JumpTutorialFinishFlag = true;
				}
				else
				{
					return;
				}
			}

			if (TutorialManager.m_pIns.m_Enable && !JumpTutorialFinishFlag)
			{
				return;
			}
		}

		// Mid-jump the command is buffered once for EnableLastCommand instead of jumping again.
		if (m_characterState == CharacterState.Jumping)
		{
			if (m_nextAction == ROLE_ACTION.ACTION_NONE)
			{
				//预计入跳起动作，只有在降落（not IsGrounded)才播放，避免只能跳一次
				m_nextAction = ROLE_ACTION.ACTION_JUMP;
			}
			return;
		}
		// The flag is consumed on the next grounded frame by ApplyJumping.
		m_bCommandJump = true;
		SoundController.m_pIns.PlaySoundByName("Jump");
		RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetJumpSoundName());
		heightWhenJump=this.transform.position.y;
	}

	/// <summary>
	/// Static tutorial progress shared by all instances; Reset leaves these flags alone.
	/// </summary>
	public static bool JumpTutorialFinishFlag = false;
	public static bool MoveLeftTutorialFinishFlag = false;
	public static bool MoveRightTutorialFinishFlag = false;

	/// <summary>
	/// acttackcommand
	/// 攻击命令
	/// </summary>
	/// <param name="action"></param>
	private void attackCmd(ROLE_ACTION action)
	{
		// Attacks wait until every running tutorial lesson is done and the dialog has reached
		// index 8; none happen during plane flight.
		if (TutorialSwitchRoad.LeftTutorialFlag && !MoveLeftTutorialFinishFlag)
		{
			return;
		}

		else if (TutorialSwitchRoad.RightTutorialFlag && !MoveRightTutorialFinishFlag)
		{
			return;
		}
		else if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag)
		{
			return;
		}

		if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.DialogIndex < 8)
		{
			return;
		}
		
		if(BeInAir)
		{
			return;
		}

		// A non-boss attack outside the Running state is buffered once; boss attacks may restart
		// while already attacking.
		if (m_characterState != CharacterState.Running&& !attackBoss)
		{
			if (m_nextAction == ROLE_ACTION.ACTION_NONE)
			{
				m_nextAction = ROLE_ACTION.ACTION_ATTACK;
			}
			return;
		}

		attackCDTimer = 0f;

		string _attackAnim = RoleLogic.m_pIns.GetAttackAnim();
		// The clip is started only on entering the attack state, so a repeated boss attack does
		// not restart it.
		if(m_characterState != CharacterState.Attacking)
		{
			m_animation[_attackAnim].speed = m_attackAnimationSpeed;
			m_animation[_attackAnim].wrapMode = UnityEngine.WrapMode.Once;
			m_animation.CrossFade(_attackAnim, 0.1f);
		}
		if (!attackBoss)
		{
			CurAttackNum = 0;
		}
		// Attack strength comes from the hero's Attack level, defaulting to 1; the flag says
		// whether the first attack clip was chosen.
		CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1f), _attackAnim.Equals("attack1"));
		HaveWeaponInHand = true;
		m_characterState = CharacterState.Attacking;
	}

	public bool HaveWeaponInHand = false;

	public bool IsContinueAttack = false;

	public bool NeedAttack = false;

	/// <summary>
	/// ContinueAttack2
	/// 继续攻击
	/// </summary>

	public int CurAttackNum = 0;
	/// <summary>
	/// For example, with attactNumber 2 the first call makes CurAttackNum 1 and strikes again; the
	/// next call reaches 2 and hands over to continueAtt.
	/// </summary>
	public void ContinueAttack2()
	{
		CurAttackNum++;
		if (CurAttackNum < attactNumber)
		{
            CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1f));
			HaveWeaponInHand = true;	
		}
		else
		{
			if (!attackBoss)
			{
				CurAttackNum=0;
				attactNumber = 2;
			}
			continueAtt();
		}
	}

	private void continueAtt()
	{
		// While continuous attack is on, this polls every 0.1 s until an attack is requested and
		// more than AttackSpace seconds have passed; playRunAnim clears the flag, ending the loop.
		if (IsContinueAttack)
		{
			if (NeedAttack&&attackTimer>AttackSpace)
			{
				CurAttackNum++;
                CurHero.Attack(RoleRunLogic.m_pIns.CurHeroPropertyLevelMap.GetValueByKey(RolePropertyType.Attack, 1f));
				HaveWeaponInHand = true;
				NeedAttack = false;
				attackTimer=0f;
			}
			else
			{
				Invoke("continueAtt", 0.1f);
			}

		}
		else
		{
			// Ending the combo returns a normal attack to running; a boss attack only ends its
			// boss flag.
			CurAttackNum = 0;
			if (m_characterState == CharacterState.Attacking&& !attackBoss)
			{
				m_characterState = CharacterState.Running;
				playRunAnim();
			}
			if (attackBoss)
			{
				CurAttackNum++;
				attackBoss = false;
			}
		}
	}
	public float AttackSpace = 0.8f;

	private void EnableLastCommand()
	{
		if (m_nextAction == ROLE_ACTION.ACTION_NONE)
		{
			return;
		}

		// Forwards the buffered command to the touch input so it runs as a fresh command, then
		// clears the buffer.
		TouchScreenInput.m_pIns.SetLastCommand(m_nextAction);
		m_nextAction = ROLE_ACTION.ACTION_NONE;
	}

	
	public void _event_Animation_End()
	{
		// Animation events are ignored mid-jump; landing in ApplyJumping restores running itself.
		if (m_characterState == CharacterState.Jumping)
		{
			return;
		}

		m_characterState = CharacterState.Running;
		PlayRunAnim();
		EnableLastCommand();
	}

    public void PlayHurtAnim(int _hitHP = 1)
	{
		// Dashing, dead, invincible and titan roles take no hurt; an active shield absorbs one hit
		// and is used up.
		if (m_bDash || m_bDead || RoleRunLogic.m_pIns.BeInvincible||beInTitanState)
		{
			return;
		}
		//Shield
		if (RoleRunLogic.m_pIns.BeInShield)
		{
			RoleRunLogic.m_pIns.BeInShield = false;
			return;
		}
		playHurtAnim(_hitHP);
	}

    private void playHurtAnim(int _hitHP = 1)
	{
		SoundController.m_pIns.PlaySoundByName("HitBarrier");
		m_animation["hurt"].speed = m_runAnimationSpeed*m_animSpeedRatio;
		m_animation["hurt"].wrapMode = UnityEngine.WrapMode.Once;
		m_animation.CrossFade("hurt");
		// Run resumes after the hurt clip's scaled length; damage is applied through
		// playBloodEffect.
		Invoke("playRunAnim", m_animation["hurt"].length / (m_runAnimationSpeed * m_animSpeedRatio));
		playBloodEffect(_hitHP);
		Invoke("ChangeState", 1f);
	}

    public void PlayHurtAnimWithoutSoundAnim(int _hitHP = 1)
    {
        if (m_bDash || m_bDead || RoleRunLogic.m_pIns.BeInvincible || beInTitanState)
        {
            return;
        }
        //Shield
        if (RoleRunLogic.m_pIns.BeInShield)
        {
            RoleRunLogic.m_pIns.BeInShield = false;
            return;
        }

        // Same as PlayHurtAnim without the hit sound or blood effect, and the damage is counted as
        // a monster hit.
        m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio;
        m_animation["hurt"].wrapMode = UnityEngine.WrapMode.Once;
        m_animation.CrossFade("hurt");
        Invoke("playRunAnim", m_animation["hurt"].length / (m_runAnimationSpeed * m_animSpeedRatio));
        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER, _hitHP);
        Invoke("ChangeState", 1f);
    }

    private void playBloodEffect(int _hitHP = 1)
	{
		GameObject _obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
        _obj.transform.position = m_MyTransform.position + new Vector3(0f, 0f, 0.8f);
		
		_obj.transform.parent = m_MyTransform;
		// Damage is applied here, so the blood effect and HP loss always happen together.
		RoleLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK, _hitHP);
	}

	private void ChangeState()
	{
	}

	/// <summary>
	/// playRunAnim
	/// 播放跑动画
	/// </summary>
	public void PlayRunAnim()
	{
		InitAnim();
	}

	/// <summary>
	/// getCharacterState
	/// 获取角色目前状态
	/// </summary>
	/// <returns></returns>
	public CharacterState getCharacterState()
	{
		return m_characterState;
	}
	/// <summary>
	/// 设置动作动画播放速度
	/// </summary>
	/// <param name="ratio">动画速度</param>
    public void SetAnimSpeedRation(float ratio)
    {
        // Only stored; clips use it the next time their speed is set, e.g. on ContinueAnim, a jump
        // or the next run clip.
        m_animSpeedRatio = ratio;
    }


	/// <summary>
	/// 到达死亡位置事件
	/// </summary>
	public void enterDeath(DEATH_TYPE inDeathType)
	{
		// Before any revive check, the death is reported for the PK bar and statistics, with the
		// scene named from the current road's shape.
		if (PKRunningLogic.m_pIns.BeInPKModel)
		{
			PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Dead);
			if (MudTrpLogic.m_pIns != null)
			{
				MudTrpLogic.m_pIns.ResetMud();
			}
		}
		//增加角色死亡场景、死因记录,后续增加枪战后需要修改
		if (inDeathType.Equals(DEATH_TYPE.BLOCK))
		{
			CollectInfoManager.instance.DeadWays("BLOCK");
		}
		else if (inDeathType.Equals(DEATH_TYPE.MONSTER))
		{
			CollectInfoManager.instance.DeadWays("BOSS_BOMB");
		}
		RoadShapeType _roadType =
			RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID).m_shapeType;
		string _sceneType = "Road";
		if(_roadType.Equals(RoadShapeType.ROAD_HIGH))
		{
			_sceneType = "Sea";
		}
		else if(_roadType.Equals(RoadShapeType.ROAD_WALL_TO_HIGH) || _roadType.Equals(RoadShapeType.ROAD_HIGH_TO_WALL))
		{
			_sceneType = "Rainbow";
		}
		CollectInfoManager.instance.DeadScene(_sceneType);

		// A revive skill or suit revive that is used cancels the death entirely.
		if (RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.Revive) && ((SkillRevive)RoleRunLogic.m_pIns.CurSkill).UseReviveSkill())
		{
			return;
		}
		if (GameRunningData.m_pIns.HasReviveBuff() && SuitSkillLogic.m_pIns.UseSuitReviveSkill())
		{
			return;
		}

		// A stored IBDash item is consumed in place of dying; the local flag is set either way so
		// UpdateIsDead does not start another death.
		if (RoleRunLogic.m_pIns.IBDash)
		{
			RoleRunLogic.m_pIns.IBDash = false;
			RoleRunLogic.m_pIns.AddItem(GameLogicNew.ItemLogic.ItemType.IBDash);
			IBDash = true;
			return;
		}
		else
		{
			IBDash = true;
			if (!m_bDead)
			{
				EnterRealDeath(inDeathType);
			}
		}
	}

	public void EnterRealDeath(DEATH_TYPE inDeathType = DEATH_TYPE.BLOCK)//inDeathType 添加刷子可能导致死亡的枚举值
	{
		// Stops all jump input and buffering and marks the role dead before playing the death
		// presentation.
		if (PKRunningLogic.m_pIns.BeInPKModel)
		{
			PKProgressbar.m_pIns.UpdateRoleState(PKStatus.RealDead);
		}

		m_bIsJumping = false;
		m_bCommandJump = false;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
		m_bDead = true;

		// A car crash plays the flight toward the camera; other deaths fix the camera and move the
		// role to the fixed dead position.
		if (m_bFlyToScreen)
		{
			playHitByCar();
		}
		else
		{
			CameraFocus.m_pIns.FixCamera();
			m_MyTransform.position = Common.ROLE_DEAD_POS;
		}

		RoleRunLogic.m_pIns.PlayHeroSound("Death");
		Shadow.m_pIns.SetRenderEnable(false);
		SpeedManager.m_pIns.SetEnable(false);

		GameUIController.m_pIns.EnterDeath(inDeathType, PKEND_TYPE.PlayerDeath);
		RoleLogic.m_pIns.EnterDeath();
	}

	private void UpdateIsDead()
	{
		// Falling below y -5 counts as a burn death unless the role is already dead, dashing,
		// already handled or invincible.
		if (m_MyTransform.position.y < -5f)
		{
			if (!m_bDead && !m_bDash && !IBDash && !RoleRunLogic.m_pIns.BeInvincible)
			{
				CameraFocus.m_pIns.FixCamera();
				enterDeath(DEATH_TYPE.BURN);
			}
		}
	}

	private bool bInSlow = false;
	private void changeTimeScale()
	{
		// Restoring any titan slip first makes the backup below capture the normal time scale
		// rather than the slip scale.
		ResetSlip();
		// The flag keeps overlapping zones from overwriting the stored scale with the slowed one.
		if (!bInSlow)
		{
			bInSlow = true;
			timeScaleBak = Time.timeScale;
			Time.timeScale = slowTimeScale;
		}
	}

	private void restoreTimeScale()
	{
		if (bInSlow)
		{
			bInSlow = false;
			Time.timeScale = timeScaleBak;
			timeScaleBak = 1;
		}
	}

	private void OnTriggerExit(Collider clder)
	{
		// Leaving a slow-motion zone restores time; other trigger exits are ignored.
		if (clder.gameObject.layer == Common.ROAD_TRIGGER
			&& clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
		{
			restoreTimeScale();
		}
	}

	private void OnTriggerEnter(Collider clder)
	{
		// Touching the chest monster while it lives kills it after cycling its controller.
		if (clder.gameObject.layer == Common.DEFAULT_LAYER  && !ChestMonsterLogic.ChestDead && clder.CompareTag(CommonStr.Instance.Monster))
		{
	        ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.DeactiveController();
	        ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.ActiveController();
			ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.ChestMonsterDead();
		}
		else if (clder.gameObject.layer == Common.ROAD_TRIGGER)
		{
			// Slow zones return early; the condition triggers below fall through to the titan and
			// trick checks.
			if (clder.gameObject.CompareTag(CommonStr.Instance.SlowActionStr))
			{
				changeTimeScale();
				return;
			}
			else if (clder.gameObject.CompareTag("TriggerEnterPortal"))
			{
				ConditionController.m_pIns.SetPortalCondition();
			}
			else if (clder.gameObject.CompareTag("TriggerEnterSea"))
			{
				ConditionController.m_pIns.SetSeaCondition();
			}
			else if (clder.gameObject.CompareTag("TriggerEnterSnow"))
			{
				ConditionController.m_pIns.SetSnowCondition();
			}
			else if (clder.gameObject.CompareTag("TriggerEnterLand"))
			{
				ConditionController.m_pIns.SetNormalCondition();
			}
			
			
			// In titan form trick pads and mud are smashed and switched off instead of taking
			// effect.
			if (beInTitanState)
			{
				string _tag = clder.tag;
				if (_tag.StartsWith("Bounce") || _tag.StartsWith("DeBounce") || _tag.StartsWith("Decelerate") || _tag.StartsWith("Accelerate") || _tag.StartsWith("MudTrick") )
				{
					clder.gameObject.SetActive(false);
					CreateHitEffect(transform);
					return;
				}
			}

			if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr))
			{
				BounceTrick _bounceTrk = clder.transform.GetComponent<BounceTrick>();
				BounceTrickLogic.m_pIns.StartBounce(_bounceTrk);
				clder.gameObject.GetComponentInChildren<Animation>().Play();
			}
			else if (clder.gameObject.CompareTag(CommonStr.Instance.DeBounceTrickStr))
			{
				BounceTrick _bounceTrk = clder.transform.GetComponent<BounceTrick>();
				BounceTrickLogic.m_pIns.StartBounce(_bounceTrk);
				clder.gameObject.GetComponentInChildren<Animation>().Play();
			}
			else if (clder.gameObject.CompareTag(CommonStr.Instance.AccelerateTrickStr))
			{
				AccelerateTrick _acceTrk = clder.transform.GetComponent<AccelerateTrick>();
				AccelerateTrickLogic.m_pIns.StartAccelerate(_acceTrk);
				SoundController.m_pIns.PlaySoundByName("Sprint");
			}
			else if (clder.gameObject.CompareTag(CommonStr.Instance.DecelerateTrickStr))
			{
				DecelerateTrick _acceTrk = clder.transform.GetComponent<DecelerateTrick>();
				AccelerateTrickLogic.m_pIns.StartDecelerate(_acceTrk);
				SoundController.m_pIns.PlaySoundByName("Sprint");
			}
			else if (clder.gameObject.CompareTag(CommonStr.Instance.MudTrickStr))
			{
				MudTrp _mudTrp= clder.transform.GetComponent<MudTrp>();
				// The mud handler is created from Resources on first use; StartErase is then
				// reached through MudTrpLogic.m_pIns, so the created instance must register itself
				// there when instantiated.
				if (MudTrpLogic.m_pIns == null)
				{
					MudTrpLogic _mudTrpLogic = UnityEngine.Object.Instantiate(
						UnityEngine.Resources.Load<MudTrpLogic>("Tip/MudTrpLogic")) as MudTrpLogic;
					_mudTrpLogic.transform.parent = MainPanelLogic.m_pIns.transform;
					_mudTrpLogic.transform.localPosition = new Vector3(0f, 153.42f, 0f);
					_mudTrpLogic.transform.localScale = Vector3.one;
				}
				MudTrpLogic.m_pIns.StartErase(_mudTrp);

			}
		}
	}
	public void CreateHitEffect(Transform _trans)
	{
		// Spawns the hit effect 0.5 up and 3 ahead of the given transform, removed after 2
		// seconds.
		GameObject _effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_MONSTER,
				_trans.position + new Vector3(0, 0.5f, 3f), Quaternion.identity);
		Destroy(_effect, 2f);
		SoundController.m_pIns.PlaySoundByName("Destroy");
	}
	
	private void playHitByCar()
	{
		GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_CAR);
		SoundController.m_pIns.PlaySoundByName("CarCrash");
		obj.transform.position = m_MyTransform.position + new Vector3(0, 0, 1f);
		obj.transform.parent = m_MyTransform;

		// The death clip clamps on its last frame and the role is turned to face the camera.
		m_animation[ "Dead"].speed = m_dieAnimationSpeed;
		m_animation[ "Dead"].wrapMode = UnityEngine.WrapMode.ClampForever;
		m_animation.CrossFade("Dead");
		m_MyTransform.eulerAngles = new Vector3(-25, 180, 0);
	}

	private void stopHurtAnimation()
	{
		m_animation["hurt"].speed = 0;
	}

	private void resetPlayerEulerAngles()
	{
		// Clears both death-sequence flags besides zeroing the rotations.
		m_bFlyToScreen = false;
		m_bSlideFromScreen = false;
		m_MyTransform.localEulerAngles = new Vector3(0, 0, 0);
		if (RoleLogic.m_pIns.m_CurrentAnimEvent != null)
		{
            RoleLogic.m_pIns.m_CurrentAnimEvent.transform.localEulerAngles = Vector3.zero;
		}
	}

	private void flyToScreen()
	{

		Vector3 dest = m_MyTransform.position;
		Vector3 destRot = m_MyTransform.eulerAngles;
		Vector3 cameraDest = CameraFocus.m_pIns.m_ChildObj.transform.position;

		Vector3 toScreen = new Vector3(0, 1.5f, -1f);
		Vector3 forward = new Vector3(-10, 0, 0);
		// With flySpeed 15 and a 0.02 s frame the role moves (0, 0.45, -0.3) toward the camera,
		// and the pitch drops 2 degrees per frame.
		dest += toScreen * Time.deltaTime * flySpeed;
		destRot += forward * Time.deltaTime * rollSpeed;
		m_MyTransform.eulerAngles = destRot;
		m_MyTransform.position = dest;
		// Once it is within 1.5 units of the camera in z, the role is placed just in front of it,
		// turned to face it, and the slide phase begins.
		if (m_MyTransform.position.z < cameraDest.z + 1.5f)
		{
			cameraDest.z += 1.5f;
			cameraDest.y--;
			m_MyTransform.position = cameraDest;
			m_MyTransform.eulerAngles = new Vector3(-25, 180, 0);
			m_bFlyToScreen = false;
			m_bSlideFromScreen = true;
			CameraFocus.m_pIns.FixCamera();
		}
	}

	private void slideFromScreen()
	{
		Vector3 dest = m_MyTransform.position;

		Vector3 downward = new Vector3(0, -1f, 0);
		// Slides down at 4 units per second until it is below y -10.
		dest += downward * Time.deltaTime * slideSpeed;
		m_MyTransform.position = dest;
		if (m_MyTransform.position.y < -10f)
		{
			m_bSlideFromScreen = false;
		}
	}

	public void ShowAcceEff()
	{
		AccelerateEffect.SetActive(true);
	}

	public void HideAcceEff()
	{
		AccelerateEffect.SetActive(false);
	}
	
	public GameObject AccelerateEffect;
	
	
	private IEnumerator delayTest(PKControl _npcCtrl, float _delta)
	{
		// After 0.3 s the rival's trick speed changes are cleared and the ±2 nudge is undone.
		yield return new WaitForSeconds(0.3f);
		_npcCtrl.CurAccLogic.RestoreSpeed();
		_npcCtrl.CurBounceLogic.RestoreSpeed();
		_npcCtrl.RunSpeed += _delta;
	}



    void OnControllerColliderHit(ControllerColliderHit clder)
	{
		if(clder.collider.CompareTag("startFloor") && BeInAir)
		{
			// The start floor stops colliding once the role is airborne, so it cannot block the
			// plane.
			Physics.IgnoreCollision(clder.collider,collider);
			return;
		}

		if (clder.collider.CompareTag(CommonStr.Instance.BossWeaponStr))
		{
			Physics.IgnoreCollision(clder.collider, collider);
			BossWeapon _bossWeapon = (BossWeapon)clder.gameObject.GetComponent(typeof(BossWeapon));
			// A boss weapon is destroyed on contact and always lowers the score multiplier; it
			// hurts only when not dashing, invincible or growing into titan form.
			_bossWeapon.BeHit(int.MaxValue);
			if (!m_bDash && !RoleRunLogic.m_pIns.BeInvincible&&!BeTitaning)
			{
				PlayHurtAnimWithoutSoundAnim(_bossWeapon.HurtValue);
			}
			ScoreMultipleLogic.m_pIns.ReduceMultiple();
			return;
		}
		
		if (clder.gameObject.CompareTag(CommonStr.Instance.DeathStr))
		{
			// Collision with the chaser is turned off; death by it is handled elsewhere.
			Physics.IgnoreCollision(m_controller.collider, clder.collider);
			return;
		}

		if (clder.gameObject.CompareTag(CommonStr.Instance.WeaponStr))
		{
			// Weapon colliders are toggled off and on; they never hurt the role.
			clder.collider.enabled = false;
			clder.collider.enabled = true;
			return;
		}
		else if (clder.gameObject.CompareTag(CommonStr.Instance.RivalStr))
		{
			if (m_bDash)
			{
				// Dashing through a rival turns off collision with it.
				Physics.IgnoreCollision(m_controller.collider, clder.collider);
				return;
			}
			PKControl _npcCtrl = (PKControl)clder.gameObject.GetComponent(typeof(PKControl));
			//从碰撞NPC或角色引擎速度（速度可能在跑道滑升中更改）
			//取消NPC上特殊路段的加减速加速度影响，由NPC自身调整此部分速度
			_npcCtrl.CurAccLogic.RestoreSpeed();
			_npcCtrl.CurBounceLogic.RestoreSpeed();

			//npc和角色相碰速度后退一点
			if (clder.gameObject.transform.position.z < transform.position.z)
			{
				// A rival behind the role is slowed by 2, one ahead is sped up by 2, each reverted
				// by delayTest; titan rivals are not nudged.
				if(!_npcCtrl.BeInTitan)
				{
					_npcCtrl.RunSpeed -= 2f;
					StartCoroutine(delayTest(_npcCtrl, 2f));
				}
			}
			else
			{
				if(!_npcCtrl.BeInTitan)
				{
					_npcCtrl.RunSpeed += 2f;
					StartCoroutine(delayTest(_npcCtrl, -2f));
				}
			}

			return;
		}
		else if (BeFlying)
		{
			// While cruising in the plane all other contacts are ignored.
			Physics.IgnoreCollision(m_controller.collider, clder.collider);
			return;
		}

		string _tag = clder.gameObject.tag;

		if (beInTitanState)
		{
			// Titan form hides any obstacle it touches and ignores everything else.
			if (tagHitHpMap.ContainsKey(_tag) || _tag.StartsWith(CommonStr.Instance.BridgeStr) || _tag.StartsWith(CommonStr.Instance.CarStr) || _tag.StartsWith(CommonStr.Instance.FlowerCarStr))
			{
				clder.gameObject.HideWholeGameobject();	
                CreateHitEffect(transform);			
			}
			return;
		}

		//jump anim和body相碰撞不触发动作
		if (m_bDash)
		{
			if (tagHitHpMap.ContainsKey(_tag) || _tag.StartsWith(CommonStr.Instance.CarStr) || _tag.StartsWith(CommonStr.Instance.FlowerCarStr))
			{
				// Dashing turns off collision with obstacles so they cannot slow the role.
				Physics.IgnoreCollision(m_controller.collider,clder.collider);
			}
			return;
		}

		int _hitHP;
		if (_tag.StartsWith(CommonStr.Instance.CarStr) || _tag.StartsWith(CommonStr.Instance.FlowerCarStr))
		{
			if (!m_bDash && !RoleRunLogic.m_pIns.BeInvincible)
			{
				//Shield
				if (RoleRunLogic.m_pIns.BeInShield)
				{
					RoleRunLogic.m_pIns.BeInShield = false;
					clder.gameObject.HideWholeGameobject();
					return;
				}

				// A lethal car hit subtracts the HP and starts the fly-to-screen sequence, which
				// the block below turns into death; a non-lethal hit continues to the hurt path
				// further down.
				_hitHP = computeHitHP(_tag);
				if (hitCarComputeWhetherDeath(_hitHP))
				{
                    (RoleRunLogic.m_pIns.CurStatisticsInfo as CurStatistics).ComputeHP(_hitHP * -1);
					m_bFlyToScreen = true;
				}

                ScoreMultipleLogic.m_pIns.ReduceMultiple();
			}
		}

		// Hitting an off-road building kills the role outright.
		if (clder.gameObject.layer == Common.OFF_ROAD_BUILDING_COLLIDER || m_bFlyToScreen)
		{
			if (!m_bDash && !RoleRunLogic.m_pIns.BeInvincible)
			{
				//处理漫天大树行道树死亡问题
				CameraFocus.m_pIns.StartShake();
				enterDeath(DEATH_TYPE.BLOCK);
			}
		}

		// Only obstacle tags go on to damage.
		if (!tagHitHpMap.ContainsKey(_tag) && !_tag.StartsWith(CommonStr.Instance.CarStr) && !_tag.StartsWith(CommonStr.Instance.FlowerCarStr))
		{
			return;
		}

		RoadHelpCollider _roadHelpCollider =
			(RoadHelpCollider)clder.collider.gameObject.GetComponent(typeof(RoadHelpCollider));

        if (_roadHelpCollider == null)
        {
            return;
        }
		// While alive, the pass-through skill may let the role slip through the obstacle without
		// harm.
		if (!m_bDead && this.passCheck())
		{
			return;
		}

		// Each obstacle hurts once: it is marked hit and its collider is turned off.
		if (_roadHelpCollider.GetBeHit())
		{
			return;
		}

		ImmeCollectWeapon();

		_roadHelpCollider.SetBeHit(true);
		clder.collider.enabled = false;

		// Only the road-block layer deals damage here; other obstacle layers stop after being
		// marked.
		if (clder.gameObject.layer != Common.ROAD_BLOCK_COLLIDER
			|| m_bDead)
		{
			return;
		}

		_hitHP = computeHitHP(_tag);
		PlayHurtAnim(_hitHP);
	}

	private bool passCheck()
	{
		// Only the SkillNew skill uses the pass shape.
		if( !RoleRunLogic.m_pIns.CurSkill.CurSkillType.Equals(SkillType.SkillNew))
			return false;

        // In the pass shape the role passes through: the normal shape returns, and 0.1 s later
        // delayRestore uses the skill and puts the pass shape back. Otherwise the pass shape is
        // set and the hit proceeds.
        if (Mathf.Approximately(m_controller.radius, passFactorRadius))
		{
			if (map.ContainsKey(CurHero.HeroType))
			{
				m_controller.height = map[CurHero.HeroType].Height;
			}
			else
			{
				m_controller.height = oriHeight;
			}
			m_controller.radius = oriRadius;
			Invoke("delayRestore",0.1f);
			return true;
		}
		
		m_controller.height = passFactorHeight;
		m_controller.radius = passFactorRadius;
		return false;
	}

	private void delayRestore()
	{
        // Runs only if the shape is still normal, so the skill is used once per obstacle passed.
        if (!Mathf.Approximately(m_controller.radius, passFactorRadius))
		{
			MainPanelLogic.m_pIns.PlayCaShenAnim();
			SoundController.m_pIns.PlaySoundByName("cashenerguo");
			((SkillNew)RoleRunLogic.m_pIns.CurSkill).UseSkill();
			m_controller.height = passFactorHeight;
			m_controller.radius = passFactorRadius;
		}
	}

	public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
	{
		_curStatisticsInfo.OnLengthChangeEvent += (int obj) =>
				{
					distance = obj;
					// The difficulty banner plays at each exact multiple of 2000 (2000, 4000, …);
					// zero is excluded.
					if (distance % 2000 == 0 && distance != 0)
					{
						HardAnim.gameObject.SetActive(true);
						HardAnim.Play();
					}
				};
	}
	
	private int computeHitHP(string _tag)
	{
		int _hitHP = 0;
		if (distance <= 3000)
		{
            // Integer division: at 2500 units a tag worth 10 deals 10 + 2 * 5 = 20.
            _hitHP = tagHitHpMap.GetValueByKey(_tag,10) + (distance / 1000 * 5);
		}
		else
		{
			// Past 3000 the rise is steeper, e.g. 4200 gives 10 + 15 + (1200 / 500) * 5 = 35; both
			// branches give 25 at exactly 3000.
			_hitHP = tagHitHpMap.GetValueByKey(_tag, 10) + 15 + ((distance - 3000) / 500 * 5);//撞阻碍物掉血修改sheet–RoleHPModfied（之前entermap.cs）
		}
		return _hitHP;
	}

    public void ActiveJumpItem(float _jumpHeight)
    {
        // One shoe effect stays hidden and is shown during each jump; the second is always
        // visible. Both sit under the current hero's ShoeRoot.
        shoeEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUMPSHOE);
        shoeEffect.transform.parent = ShoeRoot.transform;
        shoeEffect.transform.localPosition = UnityEngine.Vector3.zero;
        shoeEffect.SetActive(false);

        shoeEffect2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_JUMPSHOE_ALWAYS);
        shoeEffect2.transform.parent = ShoeRoot.transform;
		shoeEffect2.transform.localPosition = new Vector3(0, 0, -0.29f);
        shoeEffect2.SetActive(true);

        m_jumpHeight = _jumpHeight;
        IsJumpShoeTime = true;
    }

    public void RestoreJump()
    {
        // Removes both shoe effects and restores the normal jump height.
        if (shoeEffect != null)
        {
            Destroy(shoeEffect);
        }
        if (shoeEffect2 != null)
        {
            Destroy(shoeEffect2);
        }
        IsJumpShoeTime = false;
        m_jumpHeight = normalJumpHeight;
    }

    private GameObject shoeEffect;
    private GameObject shoeEffect2;
    public bool IsJumpShoeTime = false;

	private float lastPosZ;
	
	private float currentTime;
	private float checkTime = 0.1f;
	private void checkRoleIsStuck()
	{
		// Skipped when nearly stopped or flying high, where little forward progress is expected.
		if (m_runSpeed <= 1)
		{
			return;
		}
		if (transform.position.y>10f)
		{
			return;
		}
		currentTime += Time.deltaTime;
		if (currentTime >= checkTime)
		{
			float _subDist = transform.localPosition.z - lastPosZ;
			// Every 0.1 s, a forward gain of less than 0.1 (but not backward) counts as stuck and
			// lifts the role 1.5 units to free it.
			if (_subDist >= 0 && _subDist < 0.1f)
			{
				Vector3 _localPos = transform.localPosition;
				_localPos.y += 1.5f;
				transform.localPosition = _localPos;
			}
			lastPosZ = transform.localPosition.z;
			currentTime = 0f;
		}
	}


	//相对于Step1故事，修改StartGame
	private float m_jokeAnimationSpeed = 1f;
	/// <summary>
	/// True until the first truly started frame on the main panel; Reset sets it again.
	/// </summary>
	private bool beforeGameStart = true;
	private void playAnimBeforeStart()
	{
		m_animation["Joke1"].speed = m_jokeAnimationSpeed * m_animSpeedRatio;
		m_animation["Joke1"].wrapMode = UnityEngine.WrapMode.Loop;
		m_animation.CrossFade("Joke1");
	}
	
	/// <summary>
	/// Fixed PK start points: the rival starts behind and to the left of the role.
	/// </summary>
	private Vector3 pkNPCStartPos = new Vector3(-18f, 15f, -85.6f);
	
	private Vector3 pkRoleStartPos = new Vector3(-1f, 15f, -76.5f);
	//gameStart(PK)

	public void PKGameSet()
	{
		// TurnID is passed by reference so PKLogic can update it.
		PKLogic.m_pIns.PKGameSet(ref PKRunningLogic.m_pIns.TurnID, curHeroType, PKRunningLogic.m_pIns.CurModelID,
			GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP));
	}

	public void PKGameStart()
	{

		// The rival's level and type come from the history entry for the current TurnID.
		PKLogic.m_pIns.ClientSetCurNPC(PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCLevel,
			new PKNPCType[] { PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCType }, new Vector3[] { pkNPCStartPos });

		// The progress bar is created from Resources on first PK start and placed under the main
		// panel.
		if (PKProgressbar.m_pIns == null)
		{
			PKProgressbar _pkProBar = UnityEngine.Object.Instantiate(
					UnityEngine.Resources.Load<PKProgressbar>("Tip/PKProgressbar")) as PKProgressbar;
			_pkProBar.transform.parent = MainPanelLogic.m_pIns.transform;
			_pkProBar.transform.localPosition = new Vector3(0f, -180.42f, 0f);
			_pkProBar.transform.localScale = Vector3.one;
		}
		PKProgressbar.m_pIns.PKInit(new PKNPCInfo(PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].NPCType, this.transform.position.SetX(2f), PKStatus.Running)
			, new PKRoleInfo(GameRunningData.m_pIns.CurHeroType, this.transform.position, PKStatus.Running));
	}

	//泰坦模式
	public float TitanRate = 3.5f;
	
	private Vector3 oriScale = Vector3.one;
	private float oriRunAnimSpeed = 1f;
	private float oriTimeScale = 1f;
	
	private float slipTimer;
	private bool beInSlip;
	private bool activeSlipCount;
	
	/// <summary>
	/// Time scale and duration of the brief slow-down at titan start; slipTime counts scaled time,
	/// so 0.15 at scale 0.08 lasts about 1.9 real seconds.
	/// </summary>
	[SerializeField]
	private float slipTimeScaleWhenTitan = 0.08f;
	[SerializeField]
	private float slipTime = 0.15f;
	
	/// <summary>
	/// Scale change per second while growing or shrinking.
	/// </summary>
	public float TitaningRate = 5f;
	public float RunSpeedInTitan = 0.5f;
	public float RunAnimDeltaSpeed = 10f;
	
	/// <summary>
	/// Shake strength that ramps between minShakeFactor and maxShakeFactor at shakeFactorRate per
	/// second during titan transitions.
	/// </summary>
	public float ShakeFactor = 10f;
	[SerializeField]
	private float minShakeFactor = 2f;
	[SerializeField]
	private float maxShakeFactor = 10f;
	[SerializeField]
	private float shakeFactorRate = 10f;
	
	/// <summary>
	/// BeTitaning and BeDeTitaning run titaning and deTitaning each frame; ActiveRunAnimDelta makes
	/// the run-clip speed change gradually instead of at once.
	/// </summary>
	public bool BeTitaning = false;
	public bool BeDeTitaning = false;
	public bool ActiveRunAnimDelta = false;
	
	/// <summary>
	/// Set from the new model on each model change; attacks and the controller size table use it.
	/// </summary>
	public Hero CurHero
	{
		get;
		private set;
	}

	public GameObject ShoeRoot
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Controller height and center for one hero model.
	/// </summary>
	private struct CC
	{
		public float Height;
		public Vector3 Center;
		public CC(float _height, Vector3 _center)
		{
			Height = _height;
			Center = _center;
		}
	}
	private void curModelChangeHandler(GameObject _curModel)
	{
		// Each model change caches the hero and its shoe anchor and builds the per-hero controller
		// size table once.
		CurHero = _curModel.GetComponent<Hero>();
		ShoeRoot = CurHero.ShoeRoot;
		if (map == null)
		{
			map = new Dictionary<int, CC>()
			{
				{HeroType.BHSon, new CC(1.7f, new Vector3(0f, 0.9f, 0.15f))},
				{HeroType.BHFather, new CC(2.6f, new Vector3(0f, 1.3f, 0.15f))},
				{HeroType.BHMother, new CC(2.24f, new Vector3(0f, 1.08f, 0.15f))},
				{HeroType.Sugar, new CC(1.6f, new Vector3(0f, 0.76f, 0.2f))},
				{HeroType.XiaoMing, new CC(1.9f, new Vector3(0f, 0.9f, 0.15f))},
				{HeroType.MeiXian, new CC(2.24f, new Vector3(0f, 1.04f, 0.15f))},
				{HeroType.IronFaceMan, new CC(2.4f, new Vector3(0f, 1.2f, 0.15f))},
				{HeroType.Panada, new CC(1.8f, new Vector3(0f, 0.9f, 0.1f))},
			};
		}

		// Heroes missing from the table keep the controller's current size.
		if (map.ContainsKey(CurHero.HeroType))
		{
			m_controller.height = map[CurHero.HeroType].Height;
			m_controller.center = map[CurHero.HeroType].Center;
		}
	}
	
	private IDictionary<int, CC> map;
	
	/// <summary>
	/// Subscriptions are paired with the removals in OnDisable so a disabled role receives no
	/// events.
	/// </summary>
	private void OnEnable()
	{
		ModelLogic.OnModelChangeEvent += curModelChangeHandler;
	    RoleRunLogic.OnTitanStateChange += onTitanStateChangeHandler;
		RoleRunLogic.OnLightningStateChange += onLightningStateChangeHandler;
	}
	
	private void OnDisable()
	{
		ModelLogic.OnModelChangeEvent -= curModelChangeHandler;
	    RoleRunLogic.OnTitanStateChange -= onTitanStateChangeHandler;
        RoleRunLogic.OnLightningStateChange -= onLightningStateChangeHandler;
	}
	
	private bool beInLightningState = false;
	
	private void onLightningStateChangeHandler(bool _beInLightningState)
	{
		beInLightningState = _beInLightningState;
		if (beInLightningState)
		{
			RoleRunLogic.m_pIns.ShowLightningEffect();
			SoundController.m_pIns.PlaySoundByName("LightnDown");
			SwitchRoleTextureLogic.m_pIns.SwitchTexture();
			// Entering lightning plays a hurt with damage computed for the car tag; the
			// after-effect waits for the strike sound to finish.
			playHurtAnim(computeHitHP(CommonStr.Instance.CarStr));
			Invoke("postLightn", SoundController.m_pIns.GetSoundClipByName("LightnDown").length);
		}
		else
		{
			RoleRunLogic.m_pIns.ResetLightningEffect();
			RoleRunLogic.m_pIns.ResetLightningEffectAfter();
			// Leaving lightning cancels an after-effect that is still pending.
			CancelInvoke("postLightn");
		}
	}
	
	private void postLightn()
	{
		RoleRunLogic.m_pIns.ShowLightningEffectAfter();
		SoundController.m_pIns.PlaySoundByName("Vertigo");
	}
	
	private bool beInTitanState = false;
	
	private void onTitanStateChangeHandler(bool _beInTitanState)
	{
		beInTitanState = _beInTitanState;
		//无泰坦状态
		if (RoleRunLogic.m_pIns.IsResetTitan)
		{
			// A titan reset from RoleRunLogic restores scale and speed at once without any
			// transition.
			ShakeFactor = minShakeFactor;
			ResetTitan();
			return;
		}
		
		if (beInTitanState)
		{
			CameraFocus.m_pIns.SetPreTitanFollow();
			if (!BeDeTitaning && !BeTitaning)
			{
				// Originals are stored only when no transition is running, so re-entering
				// mid-transition does not save an enlarged scale.
				oriScale = this.transform.localScale;
				oriRunAnimSpeed = m_runAnimationSpeed;
			}
			if(!ActiveRunAnimDelta)
			{
				m_runAnimationSpeed = RunSpeedInTitan;
				ContinueAnim();
			}
			
			// The time-scale slip and its timer start only when growth begins.
			if (!BeTitaning)
			{
				setSlip();
				activeSlipCount = true;
			}
			
			BeTitaning = true;
			BeDeTitaning = false;
			
			// PK HP display is hidden during titan form and shown again afterwards.
			PKProgressbar.m_pIns.CouldShowPKHP=false;
		}
		else
		{
			if (!ActiveRunAnimDelta)
			{
				m_runAnimationSpeed = oriRunAnimSpeed;
				ContinueAnim();
			}
			
			BeTitaning = false;
			
			if (!BeDeTitaning)
			{
				SoundController.m_pIns.PlaySoundByName("PostTitan");
			}
			BeDeTitaning = true;
			PKProgressbar.m_pIns.CouldShowPKHP=true;
		}
	}
	
	private void setSlip()
	{
		// A slow-motion zone is ended first so the saved scale is the normal one.
		restoreTimeScale();
		if (!beInSlip)
		{
			beInSlip = true;
			oriTimeScale = Time.timeScale;
			Time.timeScale = slipTimeScaleWhenTitan;
		}
	}
	
	public void ResetSlip()
	{
		if (beInSlip)
		{
			beInSlip = false;
			Time.timeScale = oriTimeScale;
		}
		activeSlipCount = false;
		slipTimer = 0f;
	}
	
	private void slipCount()
    {
		if (!activeSlipCount)
        {
			return;
		}
		
		// The timer advances with scaled time; once slipTime is reached the original scale
		// returns.
		if (slipTimer < slipTime)
        {
			slipTimer += Time.deltaTime;
		}
        else
        {
			slipTimer = 0f;
			activeSlipCount = false;
			ResetSlip();
		}
	}
	
	private void titaning()
	{
		if (!BeTitaning)
		{
			return;
		}
		
		// For example, with scale 1 and rate 5, a 0.02 s frame adds 0.1; after 25 frames the ratio
		// reaches 3.5 and the scale is clamped exactly to oriScale * 3.5.
		if (this.transform.localScale.x / oriScale.x >= TitanRate)
		{
			ShakeFactor = maxShakeFactor;
			this.transform.localScale = oriScale * TitanRate;
			BeTitaning = false;
			if (ActiveRunAnimDelta)
			{
				m_runAnimationSpeed = RunSpeedInTitan;
				ContinueAnim();
			}
		}
		else
		{
			this.transform.localScale += Vector3.one*Time.deltaTime*TitaningRate;
			if (ShakeFactor <= maxShakeFactor)
			{
				ShakeFactor += Time.deltaTime*shakeFactorRate;
			}
			
			// Gradual mode slows the run clip toward RunSpeedInTitan by RunAnimDeltaSpeed per
			// second.
			if (ActiveRunAnimDelta && m_runAnimationSpeed >= RunSpeedInTitan)
			{
				m_runAnimationSpeed -= Time.deltaTime*RunAnimDeltaSpeed;
			}
		}
	}
	
	private void deTitaning()
	{
		if (!BeDeTitaning)
		{
			return;
		}
		
		// Shrinking stops at the stored original scale; then shake, run speed and camera follow
		// return to normal.
		if (this.transform.localScale.x / oriScale.x <= 1f)
		{
			ShakeFactor = minShakeFactor;
			this.transform.localScale = oriScale;
			BeDeTitaning = false;
			if (ActiveRunAnimDelta)
			{
				m_runAnimationSpeed = oriRunAnimSpeed;
				ContinueAnim();
			}
			CameraFocus.m_pIns.SetPostTitanFollow();
		}
		else
		{
			this.transform.localScale -= Vector3.one*Time.deltaTime*TitaningRate;
			if (ShakeFactor >= minShakeFactor)
			{
				ShakeFactor -= Time.deltaTime*shakeFactorRate;
			}
			if (ActiveRunAnimDelta && m_runAnimationSpeed <= oriRunAnimSpeed)
			{
				m_runAnimationSpeed += Time.deltaTime*RunAnimDeltaSpeed;
			}
		}
	}

    public void ChangeRoleMoveBehavior(RoleMoveType moveType)
    {
        // Replaces the move behavior; CallUpdate uses whichever was set last.
        _roleMove = RoleMoveUtility.CreateRoleMoveBehavior(moveType,this);
    }

    [SerializeField]
    private float tutorialLength = 25f;
    /// <summary>
    /// -1 means no tutorial slowdown is active; a positive value is the speed to return to.
    /// </summary>
    private float runSpeedBak = -1f;
    private SlowDown slowDuwnObj;
    public void TutorialSlowDown()
    {
        // Backs up the current speed and starts or restarts the slowdown from it over
        // tutorialLength.
        bakRunSpeed();
        if (slowDuwnObj == null)
        {
            slowDuwnObj = new SlowDown(tutorialLength, runSpeedBak);
        }
        else
        {
            slowDuwnObj.Init(tutorialLength, runSpeedBak);
        }
    }

    private void tutorialUpdate()
    {
        // While a backup exists the run speed is taken from the slowdown every tutorial frame.
        if (runSpeedBak > 0)
        {
            m_runSpeed = slowDuwnObj.Update();
        }
    }

    private void bakRunSpeed()
    {
        runSpeedBak = m_runSpeed;
    }

    private void restoreRunSpeed()
    {
        // Returns the backed-up speed and clears the backup, ending the slowdown; called when a
        // lane lesson is passed and on Reset.
        if (runSpeedBak > 0f)
        {
            m_runSpeed = runSpeedBak;
            runSpeedBak = -1;
        }
    }
}
