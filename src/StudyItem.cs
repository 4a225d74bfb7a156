using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A collectable on the road or dropped by a chest monster: a fruit, a number, a hero chip, a
/// ticket or a lantern. The player picks it up by reaching it; it then counts towards this run's
/// collection (submitted to the saved collection when the run ends) and, for fruits and numbers,
/// towards the parent-child goal totals of the finish panel and the score of a PK race on them.
/// </summary>
public class StudyItem : MonoBehaviour
{
    /// <summary> 物品类型（在预制体上设置） </summary>
    public StudyItemType SIType;

    private int itemValue = 1;

    /// <summary>
    /// How many of SIType this pick-up is worth; 1 unless set.
    /// </summary>
    public void SetItemValue(int _value)
    {
        itemValue = _value;
    }

    void Update()
    {
        if (RoleControl.m_pIns == null || RoleControl.m_pIns.m_bDead)
        {
            return;
        }
        if (Vector3.Distance(RoleControl.m_pIns.transform.position + Vector3.up * 0.5f, transform.position) < 1f)
        {
            pick();
        }
    }

    private void pick()
    {
        IDictionary<StudyItemType, Int> runningMap = GameRunningData.m_pIns.CollectionManager.RunningCollectionMap;
        runningMap[SIType] = runningMap.GetValueByKey(SIType) + itemValue;

        if (StudyItemTool.IsFruit(SIType))
        {
            FinishPanelLogic.m_pIns.totalFruit += itemValue;
        }
        else if (StudyItemTool.IsNumer(SIType))
        {
            FinishPanelLogic.m_pIns.totalNumber += itemValue;
        }

        // In a fruit or numbers race the player's count shows beside the rival's.
        if (PKRunningLogic.m_pIns.BeInPKModel && PKRunningLogic.m_pIns.ThemeID == 3)
        {
            MainPanelLogic.m_pIns.UpdatePlayerScore(StudyItemTool.GetCollectedFruitNum(runningMap));
        }
        else if (PKRunningLogic.m_pIns.BeInPKModel && PKRunningLogic.m_pIns.ThemeID == 4)
        {
            MainPanelLogic.m_pIns.UpdatePlayerScore(StudyItemTool.GetCollectedNumerNum(runningMap));
        }

        SoundController.m_pIns.PlaySoundByName("GetProp");
        // Road items come from a pool and are shown again on reuse, so they are only hidden.
        gameObject.SetActive(false);
    }
}
