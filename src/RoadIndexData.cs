/// <summary>
/// One row of CSV/RoadIndex: a road and the sections it is made of. Properties are in column order,
/// as CSVTools.ParseData fills them.
/// </summary>
public class RoadIndexData
{
	private int _id;
	public int Id
	{
		get { return _id; }
		set { _id = value; }
	}

	private string _roadType;
	public string RoadType
	{
		get { return _roadType; }
		set { _roadType = value; }
	}

	private string _hardLevel;
	public string HardLevel
	{
		get { return _hardLevel; }
		set { _hardLevel = value; }
	}

	private string _shapeType;
	public string ShapeType
	{
		get { return _shapeType; }
		set { _shapeType = value; }
	}

	private string _sectionType;
	public string SectionType
	{
		get { return _sectionType; }
		set { _sectionType = value; }
	}

	private int _sectionNumber;
	public int SectionNumber
	{
		get { return _sectionNumber; }
		set { _sectionNumber = value; }
	}
}
