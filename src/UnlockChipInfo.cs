/// <summary>
/// Holds the chip type and count a RoleChipInfo requires. The string constructor parses them with
/// ExMethod.Convert2EnumType and int.Parse, and ToString joins them with two tabs.
/// </summary>
public class UnlockChipInfo
{
	public UnlockChipInfo(StudyItemType _cType,int _cCount)
    {
        this.CType = _cType;
        this.CCount = _cCount;
    }

    public UnlockChipInfo(string _cTypeName, string _cCount)
    {
        this.CType = ExMethod.Convert2EnumType<StudyItemType>(_cTypeName);
        this.CCount = int.Parse(_cCount);
    }

    public StudyItemType CType { get; protected set; }
    public int CCount { get; protected set; }

    public override string ToString()
    {
        return this.CType.ToString() + "\t\t" + this.CCount.ToString();
    }
}
