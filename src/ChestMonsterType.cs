/// <summary>
/// The CMT of each row of XML/ChestMonster; ChestMonsterLogicManager takes them in turn from 1.
/// </summary>
public enum ChestMonsterType
{
    Chest1 = 1,
    Chest2,
}
