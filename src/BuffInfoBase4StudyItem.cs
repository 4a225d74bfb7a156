using System.Collections.Generic;

/// <summary>
/// The buffs a study item gives: each entry names what it adds to and by how much.
/// </summary>
public class BuffInfoBase4StudyItem
{
    public class BuffUnit
    {
        public BuffUnit(BuffType _buffType, float _buffValue)
        {
            BuffType4Item = _buffType;
            BuffValue = _buffValue;
        }

        public BuffType BuffType4Item { get; private set; }
        public float BuffValue { get; private set; }
    }

    public IList<BuffUnit> BuffLst = new List<BuffUnit>();
}
