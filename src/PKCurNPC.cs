using System.Collections.Generic;

/// <summary>
/// A rival in the race in progress: its counters (distance, coins, monsters) and the fruit and
/// numbers it has picked up, which its PKControl adds to as it runs.
/// </summary>
public class PKCurNPC
{
    public class CollectionInfo
    {
        public IDictionary<StudyItemType, Int> CollectionMap = new Dictionary<StudyItemType, Int>();

        public void Add(StudyItemType _type)
        {
            Int _count;
            CollectionMap.TryGetValue(_type, out _count);
            CollectionMap[_type] = _count + 1;
        }
    }

    public PKCurNPC(PKNPCType _npcType, int _npcLevel)
    {
        NPCType = _npcType;
        NPCLevel = _npcLevel;
        CurStatisticsInfo = new SingleStatistics();
        CurCollectionInfo = new CollectionInfo();
    }

    public PKNPCType NPCType { get; private set; }
    public int NPCLevel { get; private set; }
    public SingleStatistics CurStatisticsInfo { get; private set; }
    public CollectionInfo CurCollectionInfo { get; private set; }

    /// <summary>
    /// The rival's score in a theme: 1 distance, 2 coins, 3 fruit, 4 numbers, 5 monsters.
    /// </summary>
    public int GetThemeScore(int _themeID)
    {
        switch (_themeID)
        {
            case 2:
                return CurStatisticsInfo.Gold;
            case 3:
                return StudyItemTool.GetCollectedFruitNum(CurCollectionInfo.CollectionMap);
            case 4:
                return StudyItemTool.GetCollectedNumerNum(CurCollectionInfo.CollectionMap);
            case 5:
                return CurStatisticsInfo.MonsterKill;
            default:
                return (int)CurStatisticsInfo.Length;
        }
    }
}
