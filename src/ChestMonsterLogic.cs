/*
 * Runs one chest monster encounter. A distance counter decides when the monster spawns, and
 * DriveUpdate then moves it through the appear, wake, constant speed, slow-down and run-away
 * states. BeAttack turns each hit into a dropped reward until HP reaches zero.
 * ChestMonsterLogicManager calls Init, then PrepareChestMonsterStart, and each frame
 * DriveStartAppear followed by DriveUpdate. Two timers drive the speed states and taunts, and
 * Invoke callbacks sized to clip lengths return the monster to its run loop. Death or leaving the
 * role's range ends the encounter through changeLogic; several flags are static, so all instances
 * share them and each Init resets them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Random = UnityEngine.Random;

/// <summary>
/// 宝箱怪物逻辑，一场战斗允许有多个怪物
/// </summary>
public class ChestMonsterLogic : MonoBehaviour
{
    /// <summary>
    /// Config for the current encounter; it is null until Init, and DriveUpdate and
    /// DestCollectTypeHasCoin return early while it is null.
    /// </summary>
    private ChestMonsterInfo curChestMonsterInfo;
    public Animation Anim;
    public AudioClip BeAttackClip;
    public AudioClip DieClip;
    public AudioClip AppearClip;
    public Transform Root;
    private int curHP;
    public int CurHP
    {
        get
        {
            return curHP;
        }

        private set
        {
            curHP = value;
        }
    }

    /// <summary>
    /// Sets HP directly, without the death check that BeAttack performs.
    /// </summary>
    public void SetHp( int _hp )
    {
        CurHP = _hp;
    }

    /// <summary>
    /// CurTimer4Rate switches the speed states on a schedule and CurTimer4Razz fires taunts; both
    /// are armed in Init but only start counting at the wake trigger in DriveUpdate.
    /// </summary>
    public Timer CurTimer4Razz, CurTimer4Rate;

    /// <summary>
    /// Counts distance after PrepareChestMonsterStart; its condition is drawn from RangeDis2Show in
    /// Init, and passing it spawns the monster.
    /// </summary>
    public Counter Distancer;

    public IDictionary<StudyItemType, int> CollectMap;
    
    public int CurGeneralCoinNum;
    public float LastGeneralCoinPosZ;

    public ChestMonsterState CurState;
    /// <summary>
    /// True from the wake trigger until the Wake clip ends; it blocks a second trigger and holds
    /// back run coins.
    /// </summary>
    private static bool isPlayWakeaAnim = false;

    /// <summary>
    /// Set by PrepareChestMonsterStart and cleared on dismissal, run-away, afterDie and manager
    /// reset.
    /// </summary>
    public static bool IsChestMonsterTime = false;

    /// <summary>
    /// Once true, the Hurt, Taunt and follow-up Run animations are skipped; it is set on death and
    /// on dismissal.
    /// </summary>
    public static bool ChestDead = false;

    private SI4ChestMonsterManager _SI4ChestManager;
    /// <summary>
    /// Guards changeLogic so the follow-up runs once per Init, even when both dismissal and death
    /// reach it.
    /// </summary>
    private static bool isChangeBoss = false;
    public SI4ChestMonsterManager SI4ChestManager
    {
        get
        {
            if( null == _SI4ChestManager)
            {
                _SI4ChestManager = new SI4ChestMonsterManager();
            }
            return _SI4ChestManager;
        }

        private set
        {
            _SI4ChestManager = value;
        }
    }

    /// <summary>
    /// Gold and score gathered during the encounter through SI4ChestMonsterManager buffs; death
    /// adds them to the role's totals.
    /// </summary>
    public ChestMonsterStatisticsInfo CurStatisticsInfo;
    public ChestCollectionManager CurCollectionInfo;

 //会出现回调bug的问题 如果使用StudyItemPool的话  发射的回调仍然会回调到回收的物体身上
    IDictionary<StudyItemType, IList<GameObject>> cacheMap = new Dictionary<StudyItemType, IList<GameObject>>();

    private ChestMonsterLogicManager curChestMonsterManager = null;
    /// <summary>
    /// Set when the taunt list runs out, so playTauntAnim stops restarting CurTimer4Razz.
    /// </summary>
    private static bool razzOver = false;

    private int eatItemTypeCount = 0;
    private int dropCoinsNum = 0;

    /// <summary>
    /// Monster z that must be passed before the next run coin drops; monsterDropCoin moves it ahead
    /// by DeltaDisBetweenCoins.
    /// </summary>
    private float nextCoinPos = 0f;

    /// <summary>
    /// Speed applied to every clip; Invoke delays divide clip length by it, so a 1.2 s clip ends
    /// after 1 s.
    /// </summary>
    private float animationSpeed = 1.2f;

    private float preRoleSpeed = 0f;

    /// <summary>
    /// Holds Time.timeScale from before the death slow-motion so that ResetTimeScale can restore
    /// it.
    /// </summary>
    private float oriTimeScale = 1f;
    public readonly float TimeScale = 0.25f;



#region Init
    /// <summary>
    /// Creates the timers, map and counter in an idle state so that Init and the manager have
    /// objects to reset.
    /// </summary>
    void Awake()
    {
        CurTimer4Rate = new Timer(DRIVE_TYPE.NONE, 0);
        CurTimer4Razz = new Timer(DRIVE_TYPE.NONE, 0);
        CollectMap = new Dictionary<StudyItemType, int>();
        Distancer = new Counter(0f);
    }

    /// <summary>
    /// Readies the instance for a new encounter. It destroys the reward objects left from the last
    /// one, arms both timers, draws the spawn distance and resets counters and static flags to the
    /// Dismiss state. The manager must be set first, because ColliderContrl at the end uses it.
    /// </summary>
    public void Init( ChestMonsterLogicManager _chestMonsterManagerLogic, ChestMonsterInfo _curChestMonsterInfo )
    {
        // Destroys every object that registStudyObj recorded in the previous encounter.
        foreach( var iter in cacheMap)
        {
            for( int i = 0; i < iter.Value.Count; i++)
            {
                GameObject.Destroy(iter.Value[i]);
            }

            iter.Value.Clear();
        }

        cacheMap.Clear();

        curChestMonsterManager = _chestMonsterManagerLogic;

        curChestMonsterInfo = _curChestMonsterInfo;
        CurHP = curChestMonsterInfo.HP;

        // Chains two one-shot phases on the same Timer. After ConstantTime the state becomes
        // SlowDownRate and the timer is re-armed for SlowDownTime. After that the state becomes
        // StartRunAway and the timer is paused.
        CurTimer4Rate.Reset(DRIVE_TYPE.ONCE, curChestMonsterInfo.ConstantTime, new Action(() => {
            CurState = ChestMonsterState.SlowDownRate;
            CurTimer4Rate.Reset(DRIVE_TYPE.ONCE, curChestMonsterInfo.SlowDownTime, new Action(() => {
                CurState = ChestMonsterState.StartRunAway;
                CurTimer4Rate.PauseCount(true);
            }));
        }));

        // Passes the config's own list, which razz empties as taunts fire.
        razz(curChestMonsterInfo.RazzTimeLst);

        Distancer.Reset(Random.Range(curChestMonsterInfo.RangeDis2Show.Key, curChestMonsterInfo.RangeDis2Show.Value));

        CollectMap.Clear();
        // Dismiss keeps CanBeAttack false and leaves DriveUpdate's speed branches idle until
        // DriveStartAppear sets StartAppear.
        CurState = ChestMonsterState.Dismiss;
        CurGeneralCoinNum = 0;

        LastGeneralCoinPosZ = 0;

        dropCoinsNum = 0;

        ChestDead = false;

        isPlayWakeaAnim = false;
        ChestMonsterLogic.IsChestMonsterTime = false;
        isChangeBoss = false;
        razzOver = false;

        // Fresh objects for each encounter; the manager also calls Reset on both right after Init.
        CurStatisticsInfo = new ChestMonsterStatisticsInfo(0, 0, 0);
        CurCollectionInfo = new ChestCollectionManager();

        ColliderContrl(true);
    }

#endregion

#region Razz
    /// <summary>
    /// Schedules taunts from a list of delays. Each firing plays Taunt unless the monster is dead,
    /// removes the first delay and recurses with the rest. With delays 5 and 8, taunts fire 5 and
    /// then 8 later, because playTauntAnim restarts the count after each clip. The empty list then
    /// pauses the timer and sets razzOver.
    /// </summary>
    private void razz( IList<float> _razzTimeLst)
    {
        if( null == _razzTimeLst || _razzTimeLst.Count == 0)
        {
            CurTimer4Razz.PauseCount(true);
            razzOver = true;
            return;
        }
        CurTimer4Razz.Reset(DRIVE_TYPE.TIMES, _razzTimeLst[0], new Action(() => {
            if (!ChestDead)
            {
                SwitchAnimPlay("Taunt");
            }
            _razzTimeLst.RemoveAt(0);
            razz(_razzTimeLst);
        }));
    }
#endregion

#region CanCollectType
    /// <summary>
    /// Returns false until Init supplies the config.
    /// </summary>
    public bool DestCollectTypeHasCoin()
    {
        if(null == curChestMonsterInfo)
        {
            return false;
        }

        return curChestMonsterInfo.DestCollectType.Contains(StudyItemType.Coin);
    }

    /// <summary>
    /// Requires Init to have run, because it reads the config without a null check.
    /// </summary>
    public bool DestCollectTyoeHasStudyItemType( StudyItemType _sIType)
    {
        return curChestMonsterInfo.DestCollectType.Contains(_sIType);
    }
#endregion

#region BeAttack

    /// <summary>
    /// 是否可以被攻击
    /// </summary>
    public bool CanBeAttack
    {
        // Only the two running states accept hits, so the monster takes no damage while idle,
        // waking, running away, dead or dismissed.
        get
        {
            return CurState == ChestMonsterState.ConstantRate
                || CurState == ChestMonsterState.SlowDownRate;
        }
    }

    /// <summary>
    /// ChestDead is set first so that later callbacks skip Run. The controller is then disabled and
    /// the rewards are spawned and credited. The Dead state stops further hits, and the Dead clip
    /// starts the slow-motion and afterDie.
    /// </summary>
    private void chestMonsterdead()
    {
        ChestDead = true;
        ColliderContrl(false);
        deadDropReward();

        GameObject effect = EffectFactory.m_pInstance.CreateEffect( BossViewLogic.m_pIns.DropDieRewardEffectType );
        effect.transform.parent = curChestMonsterManager.transform;
        effect.transform.localPosition = new Vector3(0f, 0f, -2f);
        effect.transform.localRotation = Quaternion.Euler(new Vector3(0f, -45f, -10f));

        CurState = ChestMonsterState.Dead;
        SwitchAnimPlay("Dead");
    }

    /// <summary>
    /// Kills the monster without damage, through the same path as a fatal hit.
    /// </summary>
    public void ChestMonsterDead()
    {
        chestMonsterdead();
    }

    /// <summary>
    /// 被攻击
    /// </summary>
    /// <param name="_damage">被攻击的伤害值</param>
    public virtual void BeAttack( int _damage)
    {
        if(!CanBeAttack)
        {
            return;
        }

        CurHP -= _damage;

        // The fatal hit still falls through to the drop below, so it spawns one item after the
        // death rewards.
        if(curHP <= 0)
        {
            chestMonsterdead();
        }

        GameObject dropItem = null;
        GameObject go = null;
        // Picks a reward type uniformly, since the integer Range excludes Count. The item value is
        // damage/5+1 with integer division, so 12 damage gives 3 and 4 damage gives 1.
        StudyItemType sdType = curChestMonsterInfo.DropRewardType[UnityEngine.Random.Range(0, curChestMonsterInfo.DropRewardType.Count)];
        // Types known to SceneBuilder become study items and Coin becomes the coin prefab. Any
        // other type uses reward prefab 4, scaled to 4, with a DropGem value.
        if(SceneBuilder.SITypeIndexPairMap.ContainsKey(sdType))
        {
            dropItem = PrefabInterface.m_pIns.GetStudyItem(SceneBuilder.GetStudyItemIndex(sdType));
            go = (GameObject)GameObject.Instantiate(dropItem);
            go.GetComponentInChildren<StudyItem>().SetItemValue(_damage/5+1);
        }
        else if( sdType == StudyItemType.Coin)
        {
            dropItem = BossLogicManager.m_pIns.RewardPrefabLst[0];
            go = (GameObject)GameObject.Instantiate(dropItem);
            go.GetComponent<DropCoin>().m_Value = (_damage/5+1);
            go.SendMessage("SetState", DropCoinState.Coin_Wait);
        }
        else
        {
            dropItem = BossLogicManager.m_pIns.RewardPrefabLst[4];
            go = (GameObject)GameObject.Instantiate(dropItem);
            go.transform.localScale = new Vector3( 4f, 4f, 4f);
            go.GetComponent<DropGem>().m_Value = (_damage/5+1);
            go.SendMessage("SetState", DropGemState.Gem_Wait);
        }

        // Placed 0.6 below and 4 behind the manager's position.
        go.transform.position = curChestMonsterManager.transform.position - new Vector3(0f, 0.6f, 4f);

        if (!ChestDead)
        {
            SwitchAnimPlay("Hurt");
        }

        registStudyObj(sdType, go);
    }

    /// <summary>
    /// Records a spawned object under its type so that the next Init destroys it; the first object
    /// of a type creates that type's list.
    /// </summary>
    void registStudyObj( StudyItemType _type , GameObject _obj)
    {
        if( cacheMap.ContainsKey(_type))
        {
            cacheMap[_type].Add(_obj);
        }
        else
        {
            IList<GameObject> list = new List<GameObject>();
            list.Add(_obj);

            cacheMap.Add(_type, list);
        }
    }
#endregion

    /// <summary>
    /// 宝箱怪物死亡掉落收取的资源
    /// </summary>
#region DropReward
    private void deadDropReward()
    {
        // Spreads the death rewards over the six positions below. Types share the positions
        // evenly, and leftover slots go one per type in key order. One type gets 6 items; four
        // types get 1 each, and then the first two get one more. With more than six types, only
        // the first six get one item each.
        int frameCount = 6;
        float height = -0.8f;

        IList<Vector3> randomPosLst = new List<Vector3>()
        {
           new Vector3( 1f, height, 3),
           new Vector3( 2.3f, height, 0),
            new Vector3( 1f, height, -3),
            new Vector3( -1f, height, 3),
            new Vector3( -1f, height, -3),
             new Vector3( -2.3f, height, 0),
        };
        int remainderNum = -1, eachTypeCastNum = 0;

        // Adds the death reward to the collection; each distinct type in it takes a share of the
        // six positions.
        CurCollectionInfo.CollectionItem(curChestMonsterInfo.DeadDropReward.Key, curChestMonsterInfo.DeadDropReward.Value);

        eatItemTypeCount = CurCollectionInfo.CollectionMap.Count;
        if (eatItemTypeCount == 0)
        {
            return;
        }
        if (eatItemTypeCount <= frameCount)
        {
            eachTypeCastNum = frameCount / eatItemTypeCount;
            remainderNum = frameCount % eatItemTypeCount;
            int randomPosIndex = 0;
            foreach (var iter in CurCollectionInfo.CollectionMap)
            {
                for( int i = 0; i < eachTypeCastNum; i++)
                {
                    // SITypePreMap gives the type's index into the manager's ExRewardPrefabLst; a
                    // type missing from it throws KeyNotFoundException.
                    GameObject go1 = curChestMonsterManager.ExRewardPrefabLst[curChestMonsterManager.SITypePreMap[iter.Key]];
                   GameObject go = (GameObject)GameObject.Instantiate(go1);
                    go.transform.position = curChestMonsterManager.transform.position;
                    go.GetComponent<DropItemAnim>().PlayDeadAnim(transform.position, randomPosLst[randomPosIndex], true);
                    randomPosIndex++;

                    registStudyObj(iter.Key, go);
                }
            }

            // Hands out the remainder one per type until all six positions are used.
            while (remainderNum != 0 && randomPosIndex < frameCount)
            {
                List<StudyItemType> keyLst = new List<StudyItemType>( CurCollectionInfo.CollectionMap.Keys);
                for (int i = 0; i < CurCollectionInfo.CollectionMap.Count; i++)
                {
                    // This check happens before Instantiate, so no object is spawned when it
                    // breaks.
                    if( randomPosIndex >= frameCount)
                    {
                        break;
                    }
                    GameObject go1 = curChestMonsterManager.ExRewardPrefabLst[curChestMonsterManager.SITypePreMap[keyLst[i]]];
                    GameObject go = (GameObject)GameObject.Instantiate(go1);
                    go.transform.position = curChestMonsterManager.transform.position;
                    go.GetComponent<DropItemAnim>().PlayDeadAnim(transform.position, randomPosLst[randomPosIndex], true);
                    randomPosIndex++;
                    remainderNum--;

                    registStudyObj(keyLst[i], go);
                }

                
            }
        }
        else
        {
            int randomPosIndex = 0;
            List<StudyItemType> keyLst = new List<StudyItemType>(CurCollectionInfo.CollectionMap.Keys);
            for (int i = 0; i < CurCollectionInfo.CollectionMap.Count; i++)
            {
                if (randomPosIndex >= frameCount)
                {
                    break;
                }
                GameObject go1 = curChestMonsterManager.ExRewardPrefabLst[curChestMonsterManager.SITypePreMap[keyLst[i]]];
                GameObject go = (GameObject)GameObject.Instantiate(go1);
                go.transform.position = curChestMonsterManager.transform.position;
                go.GetComponent<DropItemAnim>().PlayDeadAnim(transform.position, randomPosLst[randomPosIndex], true);
                randomPosIndex++;

                registStudyObj(keyLst[i], go);
            }
        }
       
        // Death credits the role with the gathered gold and score. It also adds the death reward
        // value as gold when its type is Coin and as gems for any other type.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += CurStatisticsInfo.Gold;
        RoleRunLogic.m_pIns.CurStatisticsInfo.Score += CurStatisticsInfo.Score;

        if (curChestMonsterInfo.DeadDropReward.Key == StudyItemType.Coin)
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += curChestMonsterInfo.DeadDropReward.Value;
        }
        else
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gem += curChestMonsterInfo.DeadDropReward.Value;
        }
    }
#endregion

    /// <summary>
    /// Runs when the Wake clip ends: it starts the constant-speed phase and restores the run speed
    /// that SwitchAnimPlay("Wake") saved.
    /// </summary>
    private void wakeAnim()
    {
        CurState = ChestMonsterState.ConstantRate;
        RoleControl.m_pIns.m_runSpeed = preRoleSpeed;
    }

    /// <summary>
    /// 状态变换
    /// </summary>
    /// <param name="_rolePos"></param>
    /// <param name="_chestMonsterPos"></param>
    public void DriveUpdate( Vector3 _rolePos, Vector3 _chestMonsterPos  )
    {
        // Per-frame state step driven by the z gap between monster and role; the guard covers
        // calls made before Init.
        if( null == curChestMonsterInfo)
        {
            return;
        }
#region StarAppear
        // Wake trigger. In StartAppear, once the monster is within StartRunDistance ahead, the
        // Wake clip plays, the role stops and both timers start. SwitchAnimPlay saves the role's
        // speed before it is zeroed below, so this order must stay.
        if( _chestMonsterPos.z - _rolePos.z <= curChestMonsterInfo.StartRunDistance  && CurState == ChestMonsterState.StartAppear && false == isPlayWakeaAnim)
        {
            isPlayWakeaAnim = true;
            SwitchAnimPlay("Wake");
            Invoke("wakeAnim", Anim["Wake"].clip.length / Anim["Wake"].speed);
   
            RoleControl.m_pIns.m_runSpeed = 0f;
            // The pause and tutorial dialog show until the local value EatMonsterPauseTip equals
            // 1.
            if (LocalInfoLogic.m_pIns.GetInt("EatMonsterPauseTip", 0) != 1)
            {
                GameUIController.m_pIns.PauseGame(true);
                PKTutorialDialogManager.m_pIns.TutorialDialogLogic(6, null);
            }
            CurTimer4Rate.StartCount();
            CurTimer4Razz.StartCount();
        }
#endregion

        // && binds tighter than ||, so this dismisses the monster in any state when it is more
        // than 5 behind the role, and also once it runs away and is at least 30 ahead. With the
        // role at z 100, a monster at 94 gives -6 and is dismissed.
        if ( _chestMonsterPos.z - _rolePos.z < -5f
        || _chestMonsterPos.z  - _rolePos.z >= 30f && CurState == ChestMonsterState.StartRunAway)
        {
            ChestDead = true;
            CurState = ChestMonsterState.Dismiss;
            curChestMonsterManager.CurChestMonsterControl.MoveToFarAway();
            CurTimer4Rate.PauseCount(true);
            CurTimer4Razz.PauseCount(true);

            ChestMonsterLogic.IsChestMonsterTime = false;
            changeLogic();
        }

        if (CurState == ChestMonsterState.StartAppear)
        {
            curChestMonsterManager.CurChestMonsterControl.RunSpeed = 0f;
        }
        if (CurState == ChestMonsterState.ConstantRate)
        {
            curChestMonsterManager.CurChestMonsterControl.RunSpeed = RoleControl.m_pIns.m_runSpeed;
            // dropCoinsNum counts from 0 and the test is <=, so a DropCoinsNumWhenStartRun of 3
            // yields 4 coins. Each drops once the monster passes nextCoinPos, and none drop while
            // the Wake clip plays.
            if( dropCoinsNum  <= curChestMonsterInfo.DropCoinsNumWhenStartRun
                && !isPlayWakeaAnim && _chestMonsterPos.z > nextCoinPos)
            {
                nextCoinPos = _chestMonsterPos.z;
                monsterDropCoin( _chestMonsterPos.z );
            }
        }
        if( CurState == ChestMonsterState.SlowDownRate)
        {
            // Runs at the role's speed times SlowDownRate, so 10 × 0.5 gives 5, and keeps the rate
            // timer counting every frame.
            curChestMonsterManager.CurChestMonsterControl.RunSpeed = RoleControl.m_pIns.m_runSpeed*curChestMonsterInfo.SlowDownRate;
            CurTimer4Rate.StartCount();
        }
        if ( CurState == ChestMonsterState.StartRunAway)
        {
            // Twice the role's speed widens the gap until the 30 check above dismisses the
            // monster.
            curChestMonsterManager.CurChestMonsterControl.RunSpeed = RoleControl.m_pIns.m_runSpeed*2f;
            ChestMonsterLogic.IsChestMonsterTime = false;
        }
    }

    /// <summary>
    /// 监听器更新距离
    /// </summary>
    /// <param name="_deltaDistance"></param>
    public void DriveStartAppear( float _deltaDistance)
    {
        // The spawn waits while a boss fight is on, and the CountEnd test together with StopCount
        // keeps it to one spawn per count.
        Distancer.Update(_deltaDistance);
        if (false == Distancer.CountEnd && Distancer.CounterObj > Distancer.Condition
            && !BossLogicManager.m_pIns.isBossTime)
        {
            Distancer.StopCount();
            curChestMonsterManager.CurChestMonsterControl.SpawnAtPosition();
            CurState = ChestMonsterState.StartAppear;
            SwitchAnimPlay("Idle");
        }
    }

    /// <summary>
    /// Spawns one coin worth EachCoinValue, 0.5 below and 4 behind the manager, then counts it and
    /// moves the next drop point ahead.
    /// </summary>
    private void monsterDropCoin( float _PosZ)
    {
        GameObject go = BossLogicManager.m_pIns.RewardPrefabLst[0];

        GameObject coin = (GameObject)GameObject.Instantiate(go);
        coin.transform.position = curChestMonsterManager.transform.position - new Vector3(0f, 0.5f, 4f);
        coin.GetComponent<DropCoin>().m_Value = (curChestMonsterInfo.EachCoinValue);
        coin.SendMessage("SetState", DropCoinState.Coin_Wait);
        dropCoinsNum++;
        nextCoinPos += curChestMonsterInfo.DeltaDisBetweenCoins;

        registStudyObj(StudyItemType.Coin, coin);
    }

#region PlayAnim

    /// <summary>
    /// Plays a named clip at animationSpeed. One-shot clips schedule a follow-up with Invoke after
    /// length divided by speed: Hurt and Jump return to Run, Wake to Run, Taunt to the taunt timer,
    /// and Dead to afterDie. Names not listed do nothing.
    /// </summary>
    public void SwitchAnimPlay(string _animName)
    {
        if ( _animName.Equals("Hurt") )
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Invoke("playRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);
#region PlaySound
            SoundController.m_pIns.PlaySound( BeAttackClip );
#endregion
        }
        else if (_animName.Equals("Dead"))
        {
            // Slows the whole game to TimeScale until afterDie restores the saved scale; Invoke
            // runs on scaled time, so the delay still matches the slowed clip.
            oriTimeScale = Time.timeScale;
            Time.timeScale = TimeScale;
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Invoke("afterDie", Anim[_animName].clip.length / Anim[_animName].speed);
#region PlaySound
            SoundController.m_pIns.PlaySound( DieClip );
#endregion
            GameObject go = EffectFactory.m_pInstance.CreateEffect( BossViewLogic.m_pIns.DieEffectType );
            go.transform.parent = curChestMonsterManager.transform;
            go.transform.localPosition = new Vector3(0f, 0.7f, -0.65f);
            Destroy(go, 1.5f);
        }
        else if( _animName.Equals("Run"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Loop;
            Anim.CrossFade(_animName);
        }
        else if( _animName.Equals("Idle"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Loop;
            Anim.Play(_animName);
        }
        else if( _animName.Equals("Wake"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            // Saves the role's speed before DriveUpdate zeroes it; wakeAnim restores it.
            preRoleSpeed = RoleControl.m_pIns.m_runSpeed;
            Anim.CrossFade(_animName);
#region PlaySound
            SoundController.m_pIns.PlaySound( AppearClip );
#endregion
            Invoke("playWakeAndRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);
        }
        else if( _animName.Equals("Taunt"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Invoke("playTauntAnim", Anim[_animName].clip.length / Anim[_animName].speed);
        }
        else if( _animName.Equals("Jump"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Invoke("playRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);
        }
    }

    /// <summary>
    /// Follow-up for Hurt and Jump; it is skipped after death so that Run does not replace the Dead
    /// clip.
    /// </summary>
    private void playRunAnim()
    {
        if (!ChestDead)
        {
            SwitchAnimPlay("Run");
        }
    }

    /// <summary>
    /// Clears the wake flag, which lets run coins start dropping.
    /// </summary>
    private void playWakeAndRunAnim()
    {
        isPlayWakeaAnim = false;
        SwitchAnimPlay("Run");
    }
    
    /// <summary>
    /// Restarts the taunt timer for the next delay unless razz has used up the list.
    /// </summary>
    private void playTauntAnim()
    {
        if (!razzOver)
        {
            CurTimer4Razz.StartCount();
        }
        SwitchAnimPlay("Run");
    }

    /// <summary>
    /// Ends a killed encounter after the Dead clip: it moves the monster away, picks the next
    /// encounter and restores the time scale. The coin buff shows gathered gold plus the reward
    /// value, read through the manager's current logic.
    /// </summary>
    private void afterDie()
    {
        ChestMonsterLogic.IsChestMonsterTime = false;
        curChestMonsterManager.CurChestMonsterControl.MoveToFarAway();
        //吃到宝箱怪物开始增加全局商店初始金币加成
        if( curChestMonsterInfo.DeadDropReward.Key == StudyItemType.Coin)
        {
            MainPanelLogic.m_pIns.BossCoinBuffAnim(ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurStatisticsInfo.Gold + curChestMonsterInfo.DeadDropReward.Value);
        }

        changeLogic();
        ResetTimeScale();
    }
#endregion

#region Trigger store controller
    /// <summary>
    /// Enabled by Init and disabled on death; it needs curChestMonsterManager to be set.
    /// </summary>
    public void ColliderContrl(bool _state)
    {
        if(false == _state)
        {
            curChestMonsterManager.CurChestMonsterControl.DeactiveController();
        }
        else
        {
            curChestMonsterManager.CurChestMonsterControl.ActiveController();
        }
    }
#endregion

    /// <summary>
    /// Runs once per Init. When GetBossLst returns 3 the manager loads the next chest monster
    /// config; otherwise BossLogicManager changes the boss.
    /// </summary>
    private void changeLogic()
    {
        if (!isChangeBoss)
        {
            isChangeBoss = true;
            if (BossLogicManager.m_pIns.GetBossLst() == 3)
            {
                curChestMonsterManager.ChanageChestMonsterInfo();
            }
            else
            {
                BossLogicManager.m_pIns.ChangeBoss();
            }
        }
    }

    /// <summary>
    /// Freezes or resumes both timers; OnDisable also pauses them.
    /// </summary>
    public void PauseGame(bool _state)
    {
        CurTimer4Rate.PauseCount(_state);
        CurTimer4Razz.PauseCount(_state);
    }

    /// <summary>
    /// Call after Init; it starts Distancer, so DriveStartAppear begins counting toward the spawn.
    /// </summary>
    public void PrepareChestMonsterStart()
    {
        ChestMonsterLogic.IsChestMonsterTime = true;
        Distancer.StartCount();
    }

    public void ResetTimeScale()
    {
        Time.timeScale = oriTimeScale;
    }
    /// <summary>
    /// Removes both timers from TimerManager when the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        TimerManager.instance.UnRegist(CurTimer4Rate);
        TimerManager.instance.UnRegist(CurTimer4Razz);
    }


    void OnDisable()
    {
        PauseGame(true);
    }
}

/// <summary>
/// Sums counts per item type; deadDropReward uses its distinct keys to share out spawn positions.
/// </summary>
public class ChestCollectionManager
{
    public IDictionary<StudyItemType, Int> CollectionMap
    {
        get;
        private set;
    }

    public ChestCollectionManager()
    {
        CollectionMap = new Dictionary<StudyItemType, Int>();
    }

    /// <summary>
    /// Adds to an existing type's count, or inserts the type with the given count.
    /// </summary>
    public void CollectionItem( StudyItemType _itemType, int _count)
    {
        if (CollectionMap.ContainsKey(_itemType))
        {
            CollectionMap[_itemType] += _count;
        }
        else
        {
            CollectionMap.Add(_itemType, _count);
        }
    }

    public void Reset() 
    { 
        CollectionMap.Clear();
    }
}

#region SI4ChestMonster
/// <summary>
/// Applies item buffs to the statistics of the current chest monster, reached through
/// ChestMonsterLogicManager.m_pIns rather than through the instance that owns this object.
/// </summary>
public class SI4ChestMonsterManager
{
        /// <summary>
        /// Only COIN_NUM and SCORE_NUM have handlers; their float values are cast to int, which
        /// truncates, so 2.7 adds 2.
        /// </summary>
        private IDictionary<BuffType, Action<float>> buffAffectMap = new Dictionary<BuffType, Action<float>>
    {
        
        {BuffType.COIN_NUM, ( _param) => {ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurStatisticsInfo.Gold += (int)_param;}},
        {BuffType.SCORE_NUM, ( _param) => {ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.CurStatisticsInfo.Score += (int)_param;}}
    };

    /// <summary>
    /// Applies each buff in list order.
    /// </summary>
    public void GiveChestMonsterBuff( BuffInfoBase4StudyItem _buffInfo)
    {
        for (int i = 0; i < _buffInfo.BuffLst.Count; i++)
        {
            buffAffectMap.GetValueByKey(_buffInfo.BuffLst[i].BuffType4Item)(_buffInfo.BuffLst[i].BuffValue);
        }
    }
}
#endregion
