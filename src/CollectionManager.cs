using System;
using System.Collections.Generic;

/// <summary>
/// The player's collected study items: the saved counts of every type (chips, tickets,
/// lanterns...) and the counts picked up in the run in progress, which are added to the saved
/// ones when the run is submitted. Saved under "Collection" plus the type's name.
/// </summary>
public class CollectionManager
{
    public class CollectionInfo
    {
        public Int ItemCount;
    }

    public CollectionManager()
    {
        PersistantCollectionMap = new Dictionary<StudyItemType, CollectionInfo>();
        RunningCollectionMap = new Dictionary<StudyItemType, Int>();
        foreach (StudyItemType type in Enum.GetValues(typeof(StudyItemType)))
        {
            CollectionInfo info = new CollectionInfo();
            info.ItemCount = LocalInfoLogic.m_pIns.GetInt(saveKey(type), 0);
            PersistantCollectionMap[type] = info;
        }
    }

    /// <summary> 已保存的收集数量（每种类型都有） </summary>
    public IDictionary<StudyItemType, CollectionInfo> PersistantCollectionMap { get; private set; }

    /// <summary> 本局收集的数量 </summary>
    public IDictionary<StudyItemType, Int> RunningCollectionMap { get; private set; }

    private static string saveKey(StudyItemType _type)
    {
        return "Collection" + _type;
    }

    /// <summary>
    /// Adds _count (negative to spend) to the saved count of _type and saves it.
    /// </summary>
    public void GetItem(StudyItemType _type, int _count)
    {
        CollectionInfo info = PersistantCollectionMap[_type];
        info.ItemCount = info.ItemCount + _count;
        LocalInfoLogic.m_pIns.SetInt(saveKey(_type), info.ItemCount);
    }

    public bool IsEnough(StudyItemType _type, int _count)
    {
        return PersistantCollectionMap[_type].ItemCount >= _count;
    }

    /// <summary>
    /// Adds this run's pick-ups to the saved counts. The run's map is kept for the result screens
    /// and cleared when the next run starts.
    /// </summary>
    public void SumbitAndSave2Local()
    {
        foreach (KeyValuePair<StudyItemType, Int> kvp in RunningCollectionMap)
        {
            GetItem(kvp.Key, kvp.Value);
        }
    }
}
