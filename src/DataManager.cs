/// <summary>
/// The road tables. The index tables are read once, on first use; a road's own spawn table is read
/// each time it is asked for, which RoadInfoManager does only once per road.
/// </summary>
public static class DataManager
{
    private static CsvData<RoadIndexData> roadIndexs;
    public static CsvData<RoadIndexData> RoadIndexs
    {
        get
        {
            if (null == roadIndexs)
            {
                roadIndexs = new CsvData<RoadIndexData>("CSV/RoadIndex");
            }
            return roadIndexs;
        }
    }

    private static CsvData<RoadStuffIndexData> roadStuffIndex;
    public static CsvData<RoadStuffIndexData> RoadStuffIndex
    {
        get
        {
            if (null == roadStuffIndex)
            {
                roadStuffIndex = new CsvData<RoadStuffIndexData>("CSV/RoadStuffIndex");
            }
            return roadStuffIndex;
        }
    }

    public static CsvData<global::SingleRoadIndex> SingleRoadIndex(int _roadID)
    {
        return new CsvData<global::SingleRoadIndex>("CSV/Road/Road_" + _roadID);
    }
}
