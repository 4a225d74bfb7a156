/*
 * Drives a chest monster that runs ahead of the player along three lanes at x = -2, 0 and 2,
 * moving it with a CharacterController. The monster stays hidden and frozen at a parking position
 * until SpawnAtPosition places it ahead of the player. After that, CallUpdate must be called each
 * frame from outside, because the class has no Update. Each step casts a ray forward to jump low
 * obstacles or switch lane around tall ones, moves the controller, then eases sideways toward the
 * lane centre. A timer forces a lane change after about five seconds in one lane. Bounce pads set
 * the vertical speed, and some collisions are ignored from then on.
 */
using UnityEngine;

public class ChestMonsterControl : MonoBehaviour
{
    /// <summary>
    /// Speed in units per second before the global SpeedManager factor is applied; it also sets the
    /// length of the forward obstacle ray.
    /// </summary>
    public float RunSpeed = 14f;
    private float verticalSpeed;
    private Vector3 moveDirection = Vector3.zero;
    private float gravity = 30f;
    public ROW_TYPE CurRunWay;
    private CharacterController controller;
    private CollisionFlags collisionFlags;
    /// <summary>
    /// While this is true, CallUpdate does nothing; reset and MoveToFarAway set it, and
    /// SpawnAtPosition clears it.
    /// </summary>
    private bool freeze = true;
    private ChestMonsterLogicManager curChestMonsterManager;
    private bool isGamePause;
    private float deltaCondition = 0.00001f;
       
    /// <summary>
    /// Picks the side when leaving the middle lane: 1 goes left and any other value goes right. It
    /// is rerolled to 0 or 1 each time the monster returns to the middle.
    /// </summary>
    private int Pro = 1;
    /// <summary>
    /// Seconds spent in one lane before callSwitch starts a lane change; obstacle checks set the
    /// counter to this value to force a change at once.
    /// </summary>
    private  static readonly float timeLength = 5f;
    private float timeCounter4SwitchWay= 0f;
    /// <summary>
    /// True while switchRunWay is easing toward a new lane, which stops correct from pulling the
    /// monster back to the old one.
    /// </summary>
    private bool inSwitchWay = false;

    void Start()
    {
        // The controller is assigned only here, which is why ActiveController and
        // DeactiveController check it for null.
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        reset();
    }

    public void Init(ChestMonsterLogicManager _chestMonsterManagerLogic)
    {
        curChestMonsterManager = _chestMonsterManagerLogic;
        reset();        
    }

    private void reset()
    {
        transform.position = Common.ROLE_DEAD_POS;
        CurRunWay = ROW_TYPE.MIDDLE;
        timeCounter4SwitchWay = 0f;
        transform.localRotation = Quaternion.identity;

        moveDirection = transform.TransformDirection(Vector3.forward);

        freeze = true;
        gameObject.SetActive(false);
    }

    public void MoveToFarAway()
    {
        transform.position = Common.ROLE_DEAD_POS;
        freeze = true;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 仅能在有置于路面的状态下调用， 解冻操作
    /// </summary>    
    public void SpawnAtPosition()
    {
        gameObject.SetActive(true);
        // 记路障生成后，此时角色靠为freeze的状态，需要重置
        freeze = false;

        RoadID id = SceneBuilder.m_pIns.m_CurrentRoad.m_ID;
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(id);

        // 设置初始位置
        transform.position = RoleControl.m_pIns.transform.position + new Vector3(0f, 0.5f, 55f);
        // After the line above places it 55 units ahead of and 0.5 above the player, this moves it
        // onto the middle lane.
        transform.position = transform.position.SetX(0);
        CurRunWay = ROW_TYPE.MIDDLE;

        moveDirection = transform.forward;

        transform.position += new Vector3(0, Common.CorrectHeight(roadInfo.m_shapeType), 0);

        // Casts straight down from y = 10 for 20 units, covering heights 10 to -10 at the spawn x
        // and z.
        Ray ray = new Ray(new Vector3(transform.position.x, 10, transform.position.z), new Vector3(0, -1, 0));
        RaycastHit hitInfo;
        bool didHit = Physics.Raycast(ray, out hitInfo, 20f);

        // The tag is empty when nothing is hit, so hitInfo is never read without a hit.
        string hitInfoTag = didHit ? hitInfo.collider.gameObject.tag : string.Empty;

        bool specialObjectTags = false;
        if (hitInfoTag.StartsWith(CommonStr.Instance.BridgeStr) || hitInfoTag.StartsWith(CommonStr.Instance.CarStr) || hitInfoTag.StartsWith(CommonStr.Instance.FlowerCarStr))
        {
            specialObjectTags = true;
        }

        if (specialObjectTags)
        {
            // On a bridge or vehicle the monster is lifted to the hit point plus the controller
            // height, so it starts on top of the object.
            transform.position = new Vector3(transform.position.x, hitInfo.point.y + controller.height, transform.position.z);
        }
    }


    public void PauseGame(bool _state)
    {
        isGamePause = _state;
    }

    /// <summary>
    /// Order matters: the ground clamp runs before the jump check, which sets verticalSpeed before
    /// the move, gravity is applied only after a move with no contact, and lane correction runs last.
    /// </summary>
    public void CallUpdate()
    {
        // Paused, dead or frozen monsters skip the whole step, so neither movement nor the lane
        // timer advances.
        if (isGamePause)
        {
            return;
        }
        if (ChestMonsterLogic.ChestDead)
        {
            return;
        }
        if (freeze)
        {
            return;
        }
        if (curChestMonsterManager != null)
        {
            // Keeps the controller's centre on the model's Root, so collisions follow the animated
            // body.
            controller.center = curChestMonsterManager.CurChestMonsterLogic.Root.localPosition;
        }

        if (transform.position.y < 0.5f)
        {
            verticalSpeed = 0f; // 设为0可以让人物一直贴着地面，如果设为负数，会导致人物始终下压，而检测不到碰撞
        }

        jumpLogic();
        // With RunSpeed 14, speed factor 1 and deltaTime 0.02, the monster moves 0.28 units
        // forward per frame, plus verticalSpeed × 0.02 upward.
        Vector3 moveVector = moveDirection * RunSpeed * SpeedManager.m_pIns.speed + new Vector3(0, verticalSpeed, 0);
        moveVector *= Time.deltaTime;

        collisionFlags = controller.Move(moveVector);

        // If jumpLogic has already forced a lane change this frame, switchRunWay runs twice in the
        // same frame.
        callSwitch();

        // Falling speed builds only after a move with no contact of any kind, so touching a wall
        // also pauses falling for that frame.
        if (collisionFlags == CollisionFlags.None)
        {
            ApplyGravity();
        }

        correct();


    }

    /// <summary>
    /// Determines if is grounded.
    /// </summary>
    /// <returns><c>true</c> if is grounded; otherwise, <c>false</c>.</returns>
    public bool IsGrounded()
    {
        // Uses the flags returned by the last controller.Move in CallUpdate.
        return (collisionFlags & CollisionFlags.CollidedBelow) != 0;
    }

    /// <summary>
    /// 人物的重力操作
    /// </summary>
    private void ApplyGravity()
    {
        if (IsGrounded())
        {
            verticalSpeed = 0;
            return;
        }
        else
        {
            // With gravity 30 and deltaTime 0.02, verticalSpeed drops by 0.6 in each airborne
            // frame.
            verticalSpeed -= gravity * Time.deltaTime;
        }
    }

    private void jumpLogic()
    {
        if (RunSpeed <= 0)
        {
            return;
        }
        // Casts along world +z from 0.4 below the pivot. The ray length is half the forward speed
        // per second, so 14 × 1 × 0.5 gives 7 units.
        Ray ray = new Ray(new Vector3(transform.position.x, transform.position.y - 0.4f, transform.position.z), new Vector3(0, 0, 1));
        RaycastHit[] hitInfos = Physics.RaycastAll(ray, RunSpeed * SpeedManager.m_pIns.speed * 0.5f);
        // Only the first matching hit in the returned array is acted on, because both branches
        // break; hits that don't match are passed over.
        foreach (RaycastHit hitInfo in hitInfos)
        {
            if (hitInfo.collider.gameObject.CompareTag("Tuteng"))
            {
                timeCounter4SwitchWay = ChestMonsterControl.timeLength;
                callSwitch();
                break;
            }
            else if (RoleControl.tagHitHpMap.ContainsKey(hitInfo.collider.gameObject.tag))
            {
                Bounds bounds = hitInfo.collider.bounds;
                float deltaHeight = bounds.size.y;
                // Obstacles taller than 3.5 units are dodged by changing lane. Lower ones are
                // jumped with 0.3 units to spare, so a 2-unit obstacle asks for a 2.3-unit jump.
                if (deltaHeight > 3.5f)
                {
                    timeCounter4SwitchWay = ChestMonsterControl.timeLength;
                    callSwitch();
                }
                else
                {
                    verticalSpeed = Common.CalculateJumpVerticalSpeed(deltaHeight + 0.3f, gravity);
                    // Needs Init to have supplied a manager, because it is used here without a
                    // null check.
                    curChestMonsterManager.CurChestMonsterLogic.SwitchAnimPlay("Jump");
                }
                break;
            }            
        }

    }

    private void callSwitch()
    {
        // Once the counter reaches timeLength, switchRunWay runs every frame until the target lane
        // is reached, because only arriving resets the counter to 0.
        if (timeCounter4SwitchWay >= ChestMonsterControl.timeLength)
        {
            switchRunWay(-1);
        }
        else
        {
            timeCounter4SwitchWay += Time.deltaTime;
        }
    }

    /// <summary>
    /// 人物Run时纠正偏移位置
    /// </summary>
    private void correct()
    {
        if (inSwitchWay)
        {
            return;
        }
        // Eases x toward the current lane centre (-2, 0 or 2) and snaps once within
        // deltaCondition, because smothMove's lerp only approaches the target and never reaches
        // it.
        if (CurRunWay == ROW_TYPE.LEFT)
        {
            if (Mathf.Abs(transform.position.x + 2) > deltaCondition)
            {
                smothMove(-2);
            }
            else
            {
                transform.position = transform.position.SetX(-2);
            }
        }
        else if (CurRunWay == ROW_TYPE.RIGHT)
        {
            if (Mathf.Abs(transform.position.x - 2) > deltaCondition)
            {
                smothMove(2);
            }
            else
            {
                transform.position = transform.position.SetX(2);
            }
        }
        else
        {
            if (Mathf.Abs(transform.position.x) > deltaCondition)
            {
                smothMove(0);
            }
            else
            {

                transform.position = transform.position.SetX(0);
            }
        }
    }

    /// <summary>
    /// A _pro of -1 keeps the stored Pro. From a side lane the monster always heads back to the
    /// middle. Each call moves one lerp step while the monster is more than delta from the target,
    /// then snaps, sets CurRunWay and resets the timer.
    /// </summary>
    private void switchRunWay(int _pro = -1)
    {
        float delta = 0.1f;

        if (CurRunWay == ROW_TYPE.MIDDLE)
        {
            if (_pro != -1)
            {
                Pro = _pro;
            }
            if (Pro == 1)
            {
                // If the side is blocked, the monster stays in its lane and the timer stays at
                // timeLength, so the check repeats next frame.
                if (!canSlider(new Vector3(-1, 0, 0)))
                {
                    return;
                }
                // At x = -1.95 the gap of 0.05 is within delta 0.1, so the else branch snaps to -2
                // and commits to the left lane.
                if (transform.position.x > -2 && Mathf.Abs(transform.position.x + 2) > delta)
                {
                    inSwitchWay = true;
                    smothMove(-2);
                }
                else
                {
                    inSwitchWay = false;
                    CurRunWay = ROW_TYPE.LEFT;
                    timeCounter4SwitchWay = 0;
                    transform.position = transform.position.SetX(-2);
                }
            }
            else
            {
                if (!canSlider(new Vector3(1, 0, 0)))
                {
                    return;
                }
                if (transform.position.x < 2 && Mathf.Abs(transform.position.x - 2) > delta)
                {
                    inSwitchWay = true;
                    smothMove(2);
                }
                else
                {
                    inSwitchWay = false;
                    CurRunWay = ROW_TYPE.RIGHT;
                    timeCounter4SwitchWay = 0;
                    transform.position = transform.position.SetX(2);
                }
            }
        }
        else if (CurRunWay == ROW_TYPE.LEFT)
        {
            if (!canSlider(new Vector3(1, 0, 0)))
            {
                return;
            }
            if (transform.position.x < 0 && Mathf.Abs(transform.position.x) > delta)
            {
                inSwitchWay = true;
                smothMove(0);
            }
            else
            {
                inSwitchWay = false;
                CurRunWay = ROW_TYPE.MIDDLE;
                timeCounter4SwitchWay = 0;
                transform.position = transform.position.SetX(0);
                // The int overload of Random.Range excludes the upper bound, so Pro becomes 0 or
                // 1, an even chance of going right or left next time.
                Pro = Random.Range(0, 2);
            }
        }
        else
        {
            if (!canSlider(new Vector3(-1, 0, 0)))
            {
                return;
            }
            if (transform.position.x > 0 && Mathf.Abs(transform.position.x) > delta)
            {
                inSwitchWay = true;
                smothMove(0);
            }
            else
            {
                inSwitchWay = false;
                CurRunWay = ROW_TYPE.MIDDLE;
                timeCounter4SwitchWay = 0;
                transform.position = transform.position.SetX(0);

                Pro = Random.Range(0, 2);
            }
        }

    }

    private void smothMove(float _x)
    {
        // The lerp factor deltaTime × 5 covers that share of the remaining gap each frame, 10% at
        // deltaTime 0.02. Lerp clamps, so a frame longer than 0.2 s lands exactly on the target.
        float speed = 5;
        Vector3 newPos = new Vector3(_x, transform.position.y, transform.position.z);
        transform.position = Vector3.Lerp(transform.position, newPos, Time.deltaTime * speed);
    }

    private bool canSlider(Vector3 _direction)
    {
        Ray ray = new Ray(transform.position, _direction);
        // Looks 2 units sideways, the spacing between lanes, for a car or bridge that blocks the
        // move.
        RaycastHit[] hitInfos = Physics.RaycastAll(ray, 2f);
        foreach (RaycastHit hitInfo in hitInfos)
        {
            string hitInfoTag = hitInfo.collider.gameObject.tag;
            if (hitInfoTag.Contains(CommonStr.Instance.CarStr) || hitInfoTag.StartsWith(CommonStr.Instance.BridgeStr))
            {
                return false;
            }
        }

        return true;
    }

    void OnTriggerEnter(Collider clder)
    {
        if (clder.gameObject.CompareTag(CommonStr.Instance.BounceTrickStr))
        {
            BounceTrick bt = clder.transform.GetComponent<BounceTrick>();
            clder.gameObject.GetComponentInChildren<Animation>().Play();
            float height = bt.YHeight;
            // This equals sqrt(2 × gravity × height), the launch speed whose peak reaches height
            // under this gravity; a height of 3 gives sqrt(180) ≈ 13.4.
            verticalSpeed = Mathf.Sqrt(2 * height / gravity) * gravity;
        }
    }

    void OnControllerColliderHit(ControllerColliderHit _collider)
    {
        if (_collider.collider.CompareTag(CommonStr.Instance.WeaponStr))
        {
            DeactiveController();
            ActiveController();
        }

        if (_collider.gameObject.tag.StartsWith("TriggerEnter"))
        {
            // IgnoreCollision stops further contacts between that collider and this object's
            // collider, so from then on the monster passes through these objects.
            Physics.IgnoreCollision(_collider.collider, collider);
        }

        if (_collider.gameObject.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            Physics.IgnoreCollision(_collider.collider, collider);
        }

        if (_collider.gameObject.tag.StartsWith(CommonStr.Instance.BounceTrickStr) || _collider.gameObject.tag.StartsWith(CommonStr.Instance.AccelerateTrickStr) || _collider.gameObject.tag.StartsWith(CommonStr.Instance.DecelerateTrickStr))
        {
            Physics.IgnoreCollision(_collider.collider, collider);
        }
    }


    public void ActiveController()
    {
        if (controller != null)
        {
            controller.enabled = true;
        }
    }

    public void DeactiveController()
    {
        if (controller != null)
        {
            controller.enabled = false;
        }
    }
}
