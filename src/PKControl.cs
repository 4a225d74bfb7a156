using UnityEngine;

/// <summary>
/// A rival NPC on the road: runs toward the finish line at its own speed, now and then dashes or
/// (from level 8) grows into a titan, speeds up and slows down on trick pads, loses HP to the
/// player's weapons, and counts what it collects on the way (distance, coins, fruit, numbers,
/// monsters) at a share of what the room's roads hold, the share growing with its level.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class PKControl : MonoBehaviour
{
    /// <summary>
    /// A speed change of the rival that can be taken back (trick pads, collisions).
    /// </summary>
    public class SpeedLogic
    {
        private PKControl npc;
        private float delta;

        public SpeedLogic(PKControl _npc)
        {
            npc = _npc;
        }

        public void Change(float _delta)
        {
            RestoreSpeed();
            delta = _delta;
            npc.RunSpeed += delta;
        }

        public void RestoreSpeed()
        {
            npc.RunSpeed -= delta;
            delta = 0f;
        }
    }

    /// <summary> The player's run speed at game speed 1. </summary>
    private const float BASE_SPEED = 14f;
    private const float LANE_X = 2f;
    private const float SIDE_SPEED = 8f;
    private const float FALL_SPEED = 10f;
    private const float SKILL_CD = 8f;
    private const float DASH_TIME = 2f;
    private const float DASH_RATE = 1.6f;
    private const float TITAN_TIME = 3f;
    private const float TITAN_SCALE = 1.5f;
    private const float TRICK_TIME = 1.5f;
    private const float TRICK_SPEED = 4f;
    /// <summary> Closer than this behind the player the rival hides the player from the camera. </summary>
    private const float COVER_DIS = 6f;
    private const float COVER_WIDTH = 1.5f;

    public float RunSpeed;
    public RoleTexture CurRoleTexture;
    public bool BeCovered;

    public bool BeInDash { get; private set; }
    public bool BeInTitan { get; private set; }
    public SpeedLogic CurAccLogic { get; private set; }
    public SpeedLogic CurBounceLogic { get; private set; }

    private PKCurNPC curNPC;
    private CharacterController controller;
    private NPCSwitchRoleTextureLogic textureLogic;
    private Vector3 oriScale;
    private int hp;
    private int maxHP;
    private bool dead;
    private float skillTimer;
    private float dashTimer;
    private float titanTimer;
    private float accTimer;
    private float bounceTimer;
    private float goldAcc;
    private float fruitAcc;
    private float numberAcc;
    private float monsterAcc;
    /// <summary> Coins, fruit, numbers and monsters the rival picks up a metre (see setRates). </summary>
    private float goldRate, fruitRate, numberRate, monsterRate;
    private int lastScore;

    void Awake()
    {
        controller = GetComponent<CharacterController>();
        textureLogic = new NPCSwitchRoleTextureLogic(this);
        CurAccLogic = new SpeedLogic(this);
        CurBounceLogic = new SpeedLogic(this);
        oriScale = transform.localScale;
    }

    /// <summary>
    /// Readies the rival for a race: speed and HP grow with its level, HP also with the player's HP
    /// level.
    /// </summary>
    public void Init(PKCurNPC _npc, int _playerHPLevel)
    {
        curNPC = _npc;
        gameObject.tag = CommonStr.Instance.RivalStr;
        textureLogic.Reset();
        transform.localScale = oriScale;

        RunSpeed = BASE_SPEED * (0.85f + 0.015f * _npc.NPCLevel);
        maxHP = 40 + 10 * _npc.NPCLevel + 5 * _playerHPLevel;
        hp = maxHP;
        dead = false;
        BeInDash = false;
        BeInTitan = false;
        BeCovered = false;
        skillTimer = dashTimer = titanTimer = accTimer = bounceTimer = 0f;
        goldAcc = fruitAcc = numberAcc = monsterAcc = 0f;
        lastScore = -1;
        setRates(_npc.NPCLevel);
    }

    /// <summary>
    /// The rival's rates: what a metre of the race's roads holds, read from the road tables as the
    /// game builds them (the walled roads of the room's hard level, one every m_LastSectionPos
    /// metres; a fruit or a number counts by its spawn rate), times a share of 0.34 at level 1 up to
    /// 0.94 at level 16. Room 1's roads hold 0.2 coins a metre, so its first rival gets about 0.07
    /// and a player who gathers half the coins wins; the last rounds ask for nearly all of them.
    /// </summary>
    private void setRates(int _lv)
    {
        goldRate = fruitRate = numberRate = monsterRate = 0f;
        float _length = 0f;
        for (int i = 0; i < DataManager.RoadIndexs.Objects.Count; i++)
        {
            RoadInfo _road = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)DataManager.RoadIndexs.Objects[i].Id);
            if (_road.m_hardLevel != PKRunningLogic.m_pIns.HardLevel || _road.m_shapeType != RoadShapeType.ROAD_WALL)
            {
                continue;
            }
            _length += _road.m_LastSectionPos;
            foreach (CoinListPosInfoBase _coins in _road.m_CoinList)
            {
                goldRate += _coins.m_Info.m_PosList.Count;
            }
            foreach (CreateInfo4SI _item in _road.m_StudyItemInfoLst)
            {
                if (StudyItemTool.IsFruit(_item.SIType))
                {
                    fruitRate += _item.Rate / 100f;
                }
                else if (StudyItemTool.IsNumer(_item.SIType))
                {
                    numberRate += _item.Rate / 100f;
                }
            }
            monsterRate += _road.RoadSideMonsterInfoLst.Count;
        }
        float _share = (0.3f + 0.04f * _lv) / _length;
        goldRate *= _share;
        fruitRate *= _share;
        numberRate *= _share;
        monsterRate *= _share;
    }

    void Update()
    {
        if (curNPC == null || dead || GameUIController.m_pIns.m_PauseGame || !CameraFocus.GameStartTruly)
        {
            return;
        }
        float _dt = Time.deltaTime;
        updateSkill(_dt);
        updateTrick(_dt);

        // It runs down the right lane and drops from its start height onto the road.
        Vector3 _pos = transform.position;
        float _dz = RunSpeed * SpeedManager.m_pIns.speed * (BeInDash ? DASH_RATE : 1f) * _dt;
        Vector3 _move = new Vector3(stepTo(_pos.x, LANE_X, SIDE_SPEED * _dt), stepTo(_pos.y, 0f, FALL_SPEED * _dt), _dz);
        controller.Move(_move);

        collect(_dz);
        PKProgressbar.m_pIns.UpdateNPCPos(transform.position);
        checkCovered();
    }

    /// <summary>
    /// The step from _from toward _to, at most _maxStep long.
    /// </summary>
    private static float stepTo(float _from, float _to, float _maxStep)
    {
        return System.Math.Max(-_maxStep, System.Math.Min(_maxStep, _to - _from));
    }

    private void updateSkill(float _dt)
    {
        if (BeInDash)
        {
            dashTimer -= _dt;
            if (dashTimer <= 0f)
            {
                BeInDash = false;
                PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Running);
            }
        }
        if (BeInTitan)
        {
            titanTimer -= _dt;
            if (titanTimer <= 0f)
            {
                BeInTitan = false;
                transform.localScale = oriScale;
            }
        }

        skillTimer += _dt;
        if (skillTimer < SKILL_CD || BeInDash || BeInTitan)
        {
            return;
        }
        skillTimer = 0f;

        if (curNPC.NPCLevel >= 8 && Random.Range(0f, 1f) < 0.5f)
        {
            BeInTitan = true;
            titanTimer = TITAN_TIME;
            transform.localScale = oriScale * TITAN_SCALE;
        }
        else
        {
            textureLogic.BeforeDash();
            BeInDash = true;
            dashTimer = DASH_TIME;
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Dashing);
        }
    }

    private void updateTrick(float _dt)
    {
        if (accTimer > 0f)
        {
            accTimer -= _dt;
            if (accTimer <= 0f)
            {
                CurAccLogic.RestoreSpeed();
            }
        }
        if (bounceTimer > 0f)
        {
            bounceTimer -= _dt;
            if (bounceTimer <= 0f)
            {
                CurBounceLogic.RestoreSpeed();
            }
        }
    }

    /// <summary>
    /// What the rival picks up over _dz metres at its rates, each step varied by up to half.
    /// </summary>
    private void collect(float _dz)
    {
        SingleStatistics _stat = curNPC.CurStatisticsInfo;
        _stat.Length += _dz;

        goldAcc += _dz * goldRate * Random.Range(0.5f, 1.5f);
        if (goldAcc >= 1f)
        {
            _stat.Gold += (int)goldAcc;
            goldAcc -= (int)goldAcc;
        }
        fruitAcc += _dz * fruitRate * Random.Range(0.5f, 1.5f);
        while (fruitAcc >= 1f)
        {
            curNPC.CurCollectionInfo.Add(StudyItemTool.RndOneFruit());
            fruitAcc -= 1f;
        }
        numberAcc += _dz * numberRate * Random.Range(0.5f, 1.5f);
        while (numberAcc >= 1f)
        {
            curNPC.CurCollectionInfo.Add(StudyItemTool.RndOneNumer());
            numberAcc -= 1f;
        }
        monsterAcc += _dz * monsterRate * Random.Range(0.5f, 1.5f);
        if (monsterAcc >= 1f)
        {
            _stat.MonsterKill += (int)monsterAcc;
            monsterAcc -= (int)monsterAcc;
        }

        int _score = curNPC.GetThemeScore(PKRunningLogic.m_pIns.ThemeID);
        if (_score != lastScore)
        {
            lastScore = _score;
            MainPanelLogic.m_pIns.UpdateNPCScore(_score);
        }
    }

    /// <summary>
    /// A rival just behind the player, in its lane, turns see-through so that it does not hide the
    /// player from the camera.
    /// </summary>
    private void checkCovered()
    {
        Vector3 _rolePos = RoleControl.m_pIns.transform.position;
        Vector3 _pos = transform.position;
        bool _cover = _pos.z < _rolePos.z && _rolePos.z - _pos.z < COVER_DIS && Mathf.Abs(_rolePos.x - _pos.x) < COVER_WIDTH;
        if (_cover && !BeCovered)
        {
            textureLogic.SwitchTextureWhenBeCovered();
        }
        else if (!_cover && BeCovered)
        {
            textureLogic.RestoreAll();
        }
    }

    /// <summary>
    /// A hit by the player's weapon; at 0 HP the rival is out and the player wins.
    /// </summary>
    public void BeAttack(int _damage)
    {
        if (dead)
        {
            return;
        }
        hp = System.Math.Max(0, hp - _damage);
        textureLogic.SwitchTexture();
        NPCViewLogic.m_pIns.UpdateHP(hp, maxHP);
        if (hp == 0)
        {
            dead = true;
            PKProgressbar.m_pIns.UpdateNPCState(PKStatus.Dead);
            PKRunningLogic.m_pIns.NPCDeath();
        }
    }

    void OnTriggerEnter(Collider _other)
    {
        if (_other.CompareTag(CommonStr.Instance.AccelerateTrickStr))
        {
            CurAccLogic.Change(TRICK_SPEED);
            accTimer = TRICK_TIME;
        }
        else if (_other.CompareTag(CommonStr.Instance.DecelerateTrickStr))
        {
            CurAccLogic.Change(-TRICK_SPEED);
            accTimer = TRICK_TIME;
        }
        else if (_other.CompareTag(CommonStr.Instance.BounceTrickStr))
        {
            CurBounceLogic.Change(TRICK_SPEED);
            bounceTimer = TRICK_TIME;
        }
    }
}
