/// <summary>
/// One row of a road's spawn table CSV/Road/Road_&lt;id&gt;. RowName's prefix says what the row places
/// (CoinGroup, Obstacle, Monster, StudyItem, Item, Accelerate, Bounce, MudTrpType, DeceleraType,
/// BlockList, Curve), ID2 which kind of it, PX/PY/PZ where on the road and Others a kind-specific
/// value (animation, monster AI, spawn rate).
/// </summary>
public class SingleRoadIndex
{
	private string _rowName;
	public string RowName
	{
		get { return _rowName; }
		set { _rowName = value; }
	}

	private int _iD2;
	public int ID2
	{
		get { return _iD2; }
		set { _iD2 = value; }
	}

	private float _pX;
	public float PX
	{
		get { return _pX; }
		set { _pX = value; }
	}

	private float _pY;
	public float PY
	{
		get { return _pY; }
		set { _pY = value; }
	}

	private float _pZ;
	public float PZ
	{
		get { return _pZ; }
		set { _pZ = value; }
	}

	private int _others;
	public int Others
	{
		get { return _others; }
		set { _others = value; }
	}
}
