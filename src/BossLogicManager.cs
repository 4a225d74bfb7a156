using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Brings the bosses of a run on, one at a time and taking turns with the chest monster: after
/// BossAppearDistance metres the next boss of BossPrefabLst comes and runs BossFollowDistance ahead of
/// the runner, changing lane every LaneChangeTime seconds (DeathControl reads its lane from where it
/// is) and throwing bombs (BossAttackInfoManager). When it is dead or gone a chest monster encounter
/// starts, and when that one ends ChestMonsterLogic asks for the next boss (ChangeBoss); once every
/// boss has come, the chest monsters follow one another.
/// </summary>
public class BossLogicManager : MonoBehaviour
{
    public static BossLogicManager m_pIns = null;

    /// <summary>
    /// The bosses in the order they come: the bald one, the bear, then Mars.
    /// </summary>
    public List<GameObject> BossPrefabLst;
    /// <summary>
    /// What a hit chest monster drops: [0] a coin (DropCoin), [4] a gem (DropGem).
    /// </summary>
    public List<GameObject> RewardPrefabLst;

    public float BossAppearDistance = 300.0f;
    public float BossFollowDistance = 15.0f;
    /// <summary>
    /// How far ahead a boss comes on, and how far ahead a running-away boss leaves the road.
    /// </summary>
    public float BossFarDistance = 60.0f;
    public float BossHeight = 1.2f;
    public float LaneChangeTime = 4.0f;

    /// <summary>
    /// The attack tables of BossAttackInfoManager, in the order of BossPrefabLst.
    /// </summary>
    private static readonly ConfigBossType[] bossTypeArr = { ConfigBossType.BOSS_BALD, ConfigBossType.BOSS_BEAR, ConfigBossType.BOSS_MARS };

    public BossLogic CurBossLogic { get; private set; }
    /// <summary>
    /// Level of the current (or coming) boss: 1 for the first of the run.
    /// </summary>
    public int DataIndex { get; private set; }
    /// <summary>
    /// True while a boss is on the road; no chest monster comes meanwhile.
    /// </summary>
    public bool isBossTime { get; private set; }

    /// <summary>
    /// The bosses brought on in this run.
    /// </summary>
    private IList<BossLogic> bossLst = new List<BossLogic>();
    private bool waitBoss = false;
    private float distanceCounter;
    private float laneX;
    private float laneTimer;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// A new run: the last run's bosses go, and the first boss is on its way.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < bossLst.Count; i++)
        {
            if (null != bossLst[i])
            {
                bossLst[i].ResetTimeScale();
                Destroy(bossLst[i].gameObject);
            }
        }
        bossLst.Clear();
        CurBossLogic = null;
        DataIndex = 0;
        isBossTime = false;
        BossAttackInfoManager.m_pIns.StartCDCountFlag = false;
        BossViewLogic.m_pIns.HideHP();
        ChangeBoss();
    }

    /// <summary>
    /// How many bosses have come in this run.
    /// </summary>
    public int GetBossLst()
    {
        return bossLst.Count;
    }

    /// <summary>
    /// Sets the next boss on its way, or starts a chest monster encounter when no boss is left.
    /// </summary>
    public void ChangeBoss()
    {
        if (bossLst.Count >= BossPrefabLst.Count || bossLst.Count >= bossTypeArr.Length)
        {
            waitBoss = false;
            BossViewLogic.m_pIns.HideAllBossIcon();
            ChestMonsterLogicManager.m_pIns.ChanageChestMonsterInfo();
            return;
        }
        DataIndex = bossLst.Count + 1;
        distanceCounter = 0f;
        waitBoss = true;
        BossViewLogic.m_pIns.ShowBossDistance(DataIndex, (int)BossAppearDistance);
    }

    /// <summary>
    /// Counts the distance run toward the coming boss.
    /// </summary>
    public void UpdateDistanceShow(float _deltaDistance)
    {
        if (!waitBoss)
        {
            return;
        }
        distanceCounter += _deltaDistance;
        if (distanceCounter < BossAppearDistance)
        {
            BossViewLogic.m_pIns.ShowBossDistance(DataIndex, (int)(BossAppearDistance - distanceCounter));
            return;
        }
        bossAppear();
    }

    private void bossAppear()
    {
        waitBoss = false;
        BossViewLogic.m_pIns.HideAllBossIcon();

        transform.position = RoleControl.m_pIns.transform.position + new Vector3(0f, BossHeight, BossFarDistance);
        laneX = 0f;
        laneTimer = 0f;
        GameObject boss = (GameObject)Instantiate(BossPrefabLst[DataIndex - 1]);
        boss.transform.parent = transform;
        boss.transform.localPosition = Vector3.zero;
        boss.transform.localRotation = Quaternion.identity;
        CurBossLogic = boss.GetComponent<BossLogic>();
        bossLst.Add(CurBossLogic);

        isBossTime = true;
        CurBossLogic.Appear();
        BossAttackInfoManager.m_pIns.ChangeBoss((int)bossTypeArr[DataIndex - 1]);
        BossAttackInfoManager.m_pIns.StartCDCountFlag = true;
    }

    /// <summary>
    /// The current boss is dead or gone: its fight is over and a chest monster comes next.
    /// </summary>
    public void BossFinish()
    {
        isBossTime = false;
        BossAttackInfoManager.m_pIns.StartCDCountFlag = false;
        BossViewLogic.m_pIns.HideHP();
        ChestMonsterLogicManager.m_pIns.ChanageChestMonsterInfo();
    }

    /// <summary>
    /// A fighting boss closes in to BossFollowDistance ahead of the runner and moves to its lane (-2, 0
    /// or 2, picked at random); a running-away one runs off at twice the runner's speed until it is
    /// BossFarDistance ahead.
    /// </summary>
    void Update()
    {
        if (null == CurBossLogic || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        Vector3 rolePos = RoleControl.m_pIns.transform.position;
        if (CurBossLogic.BStatus == BossLogic.BossStatus.NormalAppear)
        {
            laneTimer += Time.deltaTime;
            if (laneTimer >= LaneChangeTime)
            {
                laneTimer = 0f;
                laneX = UnityEngine.Random.Range(-1, 2) * 2.0f;
            }
            Vector3 dest = new Vector3(laneX, rolePos.y + BossHeight, rolePos.z + BossFollowDistance);
            transform.position = Vector3.Lerp(transform.position, dest, Time.deltaTime * 3.0f);
        }
        else if (CurBossLogic.BStatus == BossLogic.BossStatus.StartRunAway)
        {
            transform.position += new Vector3(0f, 0f, RoleControl.m_pIns.getRoleSpeed() * 2.0f * Time.deltaTime);
            if (transform.position.z - rolePos.z >= BossFarDistance)
            {
                CurBossLogic.Dismiss();
                BossFinish();
            }
        }
    }
}
