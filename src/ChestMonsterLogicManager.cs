/*
 * Owns the chest monster object and feeds it its calls. SomeInit copies the prefab list and spawns
 * the first prefab under this transform. ChanageChestMonsterInfo then cycles to the next config,
 * initialises logic and control, and starts the distance count. DriveUpdateDistance passes
 * distance and positions to the logic each frame, while PauseGame and CallUpdate forward to logic
 * and control; all three are skipped until a monster exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ChestMonsterLogicManager : MonoBehaviour
{
    public ChestMonsterControl CurChestMonsterControl;
    public List<GameObject> ChestMonsterPrefabLst;
    private List<GameObject> chestMonsterPrefabLstBak;
    public List<GameObject> ExRewardPrefabLst;
    public GameObject CurChestMonsterObj;
    public ChestMonsterLogic CurChestMonsterLogic;

    private int chestMonstertype = 0;
    public IDictionary<StudyItemType, int> SITypePreMap;

    /// <summary>
    /// SITypePreMap maps each item type to its index in ExRewardPrefabLst, which deadDropReward
    /// uses when spawning death rewards.
    /// </summary>
    public ChestMonsterLogicManager()
    {
        chestMonsterPrefabLstBak = new List<GameObject>();

        SITypePreMap = new Dictionary<StudyItemType, int> {
        {StudyItemType.ONE,0},{StudyItemType.TWO,1},{StudyItemType.THREE,2},{StudyItemType.FOUR,3},{StudyItemType.FIVE,4},{StudyItemType.SIX,5},{StudyItemType.SEVEN,6},{StudyItemType.EIGHT,7},
         {StudyItemType.NINE,8},
         {StudyItemType.TEN,9},
        {StudyItemType.APPLE_GREEN,10},
        {StudyItemType.APPLE_GOLDEN,11},
        {StudyItemType.APPLE_RED,12},
        {StudyItemType.BANARA,13},
        {StudyItemType.CHERRY,14},
        {StudyItemType.PEAR,15},
        {StudyItemType.WATERMELON,16},
        {StudyItemType.WATERMELON_HALF,17},
        {StudyItemType.Coin,18},
        {StudyItemType.Gem,19}
        };
    }

    public static ChestMonsterLogicManager m_pIns = null;
#region Init
     void Awake()
    {
        // Registers this object as the shared instance; Awake of a later instance replaces it.
        m_pIns = this;
        CurChestMonsterControl = GetComponent<ChestMonsterControl>();
    }

     private void reset()
     {
         chestMonstertype = 0;
         ChestMonsterLogic.IsChestMonsterTime = false;
         chestMonsterPrefabLstBak.Clear();
         // Copies the prefab list; getChestMonster reads its first entry, and an empty list leaves
         // no monster.
         chestMonsterPrefabLstBak.AddRange(ChestMonsterPrefabLst);
     }

     private GameObject getChestMonster()
     {
         GameObject go = null;
         if (chestMonsterPrefabLstBak.Count > 0)
         {
             go = chestMonsterPrefabLstBak[0];
         }
         return go;
     }

     private void initChestMonster()
     {
         GameObject curChestMonster = getChestMonster();
         if (null == curChestMonster)
         {
             return;
         }

         // Replaces any previous monster object before spawning the new one.
         if (null != CurChestMonsterObj)
         {
             GameObject.Destroy(CurChestMonsterObj);
         }

         CurChestMonsterObj = GameObject.Instantiate(curChestMonster) as GameObject;
         CurChestMonsterObj.transform.parent = transform;
         CurChestMonsterLogic = CurChestMonsterObj.GetComponent<ChestMonsterLogic>();
         CurChestMonsterObj.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
         CurChestMonsterObj.transform.localPosition = new Vector3(0, -0.4f, 0);
     }

     public void SomeInit()
     { 
        reset();
        initChestMonster();
    }
#endregion

#region ChangeMonSter
     /// <summary>
     /// Steps the type through 1 to the config count and wraps, so with 3 configs the sequence is
     /// 1, 2, 3, 1; the value must be a key in ChestMonsterInfoMap.
     /// </summary>
     private ChestMonsterType selectChestMonster()
     {
         chestMonstertype++;
         if(chestMonstertype > Singleton<ChestMonsterManager>.Instance.ChestMonsterConfig.ChestMonsterInfoMap.Count)
         {
             chestMonstertype = 1;
         }
         return (ChestMonsterType)chestMonstertype;
     }

     public void ChanageChestMonsterInfo()
     {
         ChestMonsterType t = selectChestMonster();
         // Requires SomeInit to have created CurChestMonsterLogic.
         CurChestMonsterLogic.Init( this, Singleton<ChestMonsterManager>.Instance.ChestMonsterConfig.ChestMonsterInfoMap[t]);
         CurChestMonsterControl.Init(this);
         CurChestMonsterLogic.PrepareChestMonsterStart();

            CurChestMonsterLogic.CurStatisticsInfo.Reset();
         CurChestMonsterLogic.CurCollectionInfo.Reset();
     }
#endregion

    public void DriveUpdateDistance( float _deltaDistance)
     {
         if( null == CurChestMonsterLogic)
         {
             return;
         }
         CurChestMonsterLogic.DriveStartAppear( _deltaDistance);
         // The appear check runs before the state update in the same frame.
         CurChestMonsterLogic.DriveUpdate(RoleControl.m_pIns.transform.position, CurChestMonsterLogic.transform.position);
     }

     public void PauseGame( bool _state)
     {
         if( null == CurChestMonsterLogic)
         {
             return;
         }
         CurChestMonsterLogic.PauseGame(_state);
         CurChestMonsterControl.PauseGame(_state);
     }

     public void CallUpdate()
     {
         if( null == CurChestMonsterLogic)
         {
             return;
         }
         CurChestMonsterControl.CallUpdate();
     }
}
