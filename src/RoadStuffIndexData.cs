/// <summary>
/// One row of CSV/RoadStuffIndex: a section of road Id that gets a wall ornament. A road has one row
/// for each such section.
/// </summary>
public class RoadStuffIndexData
{
	private int _id;
	public int Id
	{
		get { return _id; }
		set { _id = value; }
	}

	private string _roadStuff;
	public string roadStuff
	{
		get { return _roadStuff; }
		set { _roadStuff = value; }
	}
}
