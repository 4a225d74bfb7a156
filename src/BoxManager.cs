#region 模块信息
/**********************************************
// 类名: BoxManager
// 描述:宝箱的管理
// 创建时间:2014-2-13 17：57
*********************************************/
#endregion

#region using

using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

using GameLogicNew;

#endregion

public class BoxInfo {
	
	/// <summary>
	/// Stays null until SetInfoMap is called, and RndUnit and ToString both enumerate it. BoxConfig
	/// sets it right after building each box, so boxes from the loader always have a map, possibly
	/// empty.
	/// </summary>
	public IDictionary<ChipType, BoxUnitInfo> BoxInfoMap = null;
	
	public BoxInfo(BoxType _bType, string _name, string _desc) {
		this.BType = _bType;
		this.Name = _name;
		this.Desc = _desc;
	}
	/// <summary>
	/// Parses the box type from its name text, as read from the BT attribute of the XML.
	/// </summary>
	public BoxInfo(string _bTypeName, string _name, string _desc) {
		BType = _bTypeName.Convert2EnumType<BoxType> ();
		Name = _name;
		Desc = _desc;
	}
	
	public BoxType BType { get; protected set; }
	public string Name { get; protected set; }
	public string Desc { get; protected set; }
	
	public void SetInfoMap(IDictionary<ChipType, BoxUnitInfo> _boxInfoMap) {
		this.BoxInfoMap = _boxInfoMap;
	}
	
	/// <summary>
	/// Picks a unit by cumulative weight. It adds each unit's Pro in the map's enumeration order
	/// and returns the first unit whose running total reaches _pro. Example: weights 30, 50, 20
	/// with _pro 45 give totals 30 and 80, so the second unit is chosen. If _pro is above the sum
	/// of all weights, it returns null.
	/// </summary>
	public BoxUnitInfo RndUnit(int _pro)
	{
		int count = 0;
		foreach (KeyValuePair<ChipType, BoxUnitInfo> pair in BoxInfoMap)
		{
			count += pair.Value.Pro;
			if (_pro <= count)
			{
				return pair.Value;
			}
		}
		return null;
	}
	public override string ToString()
	{
		string str = BType +"\t\t" + Name + "\t\t" + Desc + "\n";
		
		foreach(KeyValuePair<ChipType , BoxUnitInfo> pair in BoxInfoMap) {
			str += "\t\t" + pair.Key + "\t\t" + pair.Value.ToString() + "\n";
		}
		
		return str;
		
	}
	
}

/// <summary>
/// One reward kind inside a box. Pro is its weight for BoxInfo.RndUnit, and CountProMap maps a
/// reward amount to that amount's weight.
/// </summary>
public class BoxUnitInfo
{
	public IDictionary<int,int> CountProMap = null;
	public BoxUnitInfo(ChipType _cType, int _pro, string _name) {
		this.CType = _cType;

		this.Pro = _pro;

		this.Name = _name;
	}
	public BoxUnitInfo(string _cTypeName, string _pro, string _name) {
		CType = _cTypeName.Convert2EnumType<ChipType> ();

		// int.Parse throws FormatException on an empty or non-numeric weight, and the loader
		// passes string.Empty when the attribute is missing.
		Pro = int.Parse (_pro);

		Name = _name;
	}
	
	public ChipType CType { get; protected set; }
	public int Pro { get; protected set; }
	public string Name { get; protected set; }
	
	public void SetProMap(IDictionary<int,int> _countProMap) {
		this.CountProMap = _countProMap;
	}
	/// <summary>
	/// Uses the same cumulative scheme as RndUnit but returns the amount key. Example: {1:60, 3:40}
	/// with _pro 75 gives totals 60 and 100, so the result is 3. If _pro is above the total weight,
	/// the result is 0.
	/// </summary>
	public int RndCount(int _pro)
	{
		int count = 0;
		foreach (KeyValuePair<int,int> pair in CountProMap)
		{
			count += pair.Value;
			if (_pro <= count)
			{
				return pair.Key;
			}
		}
		return 0;
	}
	public override string ToString()
	{
		string str = CType + "\t\t" + Pro + "\n";
		foreach (KeyValuePair<int,int> pair in CountProMap)
		{
			str += "\t\t" + pair.Key + "\t\t" + pair.Value + "\n";
		}
		return str;
	}
	
	
}

/// <summary>
/// Reads the whole box reward table from the XML/Boxes resource once, in the constructor.
/// </summary>
public class BoxConfig
{
	public IDictionary<BoxType,BoxInfo> ConfigInfoMap = null;
	
	public BoxConfig() {
		
		loadXmlInfo();
		
	}
	
	private void loadXmlInfo() {
		
		TextAsset txt = (TextAsset)Resources.Load("XML/Boxes");
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(txt.text);
		
		ConfigInfoMap = new Dictionary<BoxType,BoxInfo>();
		
		
		// The expected layout is BoxRewardInfo elements holding Reward elements, which in turn
		// hold Item elements with Count and Pro attributes.
		XmlNodeList boxs = xmlDoc.SelectNodes("Boxes/BoxRewardInfoes/BoxRewardInfo");
		XmlElement xmlBoxInfo = null;
		
		for (int i = 0; i < boxs.Count; i++) {
			xmlBoxInfo = (XmlElement)boxs[i];
			
			BoxInfo boxInfo = new BoxInfo(xmlBoxInfo.GetAttributeValue("BT", string.Empty),
				xmlBoxInfo.GetAttributeValue("Name", string.Empty), 
				xmlBoxInfo.GetAttributeValue("Desc", string.Empty));
			
			
			
			IDictionary<ChipType , BoxUnitInfo> boxInfoMap  = new Dictionary<ChipType , BoxUnitInfo>();
			
			XmlNodeList units = xmlBoxInfo.SelectNodes("Reward");
			XmlElement xmlUnit = null;
			for (int j = 0; j < units.Count;j++ ) {
				
				xmlUnit = (XmlElement)units[j];
				
				BoxUnitInfo boxUnitInfo = new BoxUnitInfo(xmlUnit.GetAttributeValue("RT", string.Empty),
					xmlUnit.GetAttributeValue("Pro", string.Empty),
					xmlUnit.GetAttributeValue("Name", string.Empty));
				
				IDictionary<int,int> countProMap = new Dictionary<int,int>();
				
				XmlNodeList items = xmlUnit.SelectNodes("Item");
				XmlElement xmlItem = null;
				for ( int k = 0; k < items.Count; k ++ ) {
					xmlItem = (XmlElement)items[k];
					
					// Dictionary.Add throws ArgumentException on a repeated Count within one
					// Reward. The same applies to a repeated RT in one box and a repeated BT
					// across boxes.
					countProMap.Add(int.Parse(xmlItem.GetAttributeValue("Count", string.Empty)), 
						int.Parse(xmlItem.GetAttributeValue("Pro", string.Empty)));
					
				}
				
				boxUnitInfo.SetProMap(countProMap);
				
				boxInfoMap.Add(boxUnitInfo.CType, boxUnitInfo);
			}
			
			boxInfo.SetInfoMap(boxInfoMap);
			
			
			ConfigInfoMap.Add(boxInfo.BType, boxInfo);
			
		}
		
		//释放资源，方便读写
		Resources.UnloadAsset(txt);
		
	}
	
	/// <summary>
	/// Makes two independent draws: _pro1 picks the reward unit and _pro2 picks its amount. A box
	/// type missing from the map throws KeyNotFoundException.
	/// </summary>
	public KeyValuePair<ChipType, int> RndBox(BoxType _bosType, int _pro1, int _pro2) {
		
		BoxUnitInfo buInfo = ConfigInfoMap[_bosType].RndUnit(_pro1);
		if (buInfo != null)
		{
			return new KeyValuePair<ChipType, int>(buInfo.CType, buInfo.RndCount(_pro2));
		} else {
			
			// No unit matched the draw, so the result is ChipType.None with amount 0.
			return new KeyValuePair<ChipType, int>(ChipType.None, 0);
		}
		
	}
	
}

public class ChipInfo {
	
	public ChipInfo(ChipType _cType, int _cCount)
	{
		CType = _cType;
		CCount = _cCount;
	}
	public ChipInfo(string _cTypeName, string _cCount)
	{
		CType = _cTypeName.Convert2EnumType<ChipType> ();
		CCount = int.Parse (_cCount);
	}
	public ChipType CType { get; protected set; }
	public int CCount { get; protected set; }
	public override string ToString()
	{
		return CType.ToString() + "\t\t" + CCount;
	}
	
}

public class DailyAwardMap {
	
	public DailyAwardMap(int _indexDay,  ChipInfo _awardBefore, ChipInfo _awardAfter)
	{
		this.IndexDay = _indexDay;
		this.AwardBefore = _awardBefore;
		this.AwardAfter = _awardAfter;
	}
	public int IndexDay { get; protected set; }
	public ChipInfo AwardBefore { get; protected set; }
	public ChipInfo AwardAfter { get; protected set; }
	
}
public class AddupAward {
	
	public AddupAward(int _gem, BoxType _boxType, ChipInfo _chipInfo) {
		Gem = _gem;
		BType = _boxType;
		ChipObj = _chipInfo;
	}
	
	public int Gem { get; protected set; }
	public BoxType BType { get; protected set; }
	public ChipInfo ChipObj { get; protected set; }
} 

public class AddupAwardMap {
	public AddupAwardMap(int _sumDay, AddupAward _awardBefore, AddupAward _awardAfter)
	{
		this.SumDay = _sumDay;
		this.AwardBefore = _awardBefore;
		this.AwardAfter = _awardAfter;
	}
	public int SumDay { get; protected set; }
	public AddupAward AwardBefore { get; protected set; }
	public AddupAward AwardAfter { get; protected set; }
}


/// <summary>
/// Box manager.
/// </summary>
public class BoxManager
{
	
	/// <summary>
	/// Gets the configurateion information.
	/// </summary>
	/// <value>The configurateion info.</value>
	public BoxConfig ConfigInfo { get; protected set; }
	
	#region public static BoxManager instance { get; private set; }
	/// <summary>
	/// Used for double-checked locking. The outer null test skips the lock after the first
	/// creation, and the inner test stops two threads that both saw null from each building an
	/// instance.
	/// </summary>
	private static readonly object lockHelper = new object ();
	private static BoxManager _pIns = null;
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static BoxManager m_pIns {
		get {
			if (_pIns == null) {
				lock (lockHelper) {
					if (_pIns == null)
						_pIns = new BoxManager ();
				}
			}
			return _pIns;
		}
		private set {}
	}
	#endregion
	
	/// <summary>
	/// The constructor builds BoxConfig, so the first access to m_pIns is what loads and parses the
	/// XML.
	/// </summary>
	private BoxManager() {
		
		init ();
	}
	
	private void init() {
		
		ConfigInfo = new BoxConfig();
		
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the upper bound, so each draw is 0 to 99. Unit or
	/// amount weights that sum below 100 leave the top draws unmatched. Example: unit weights
	/// totalling 80 mean draws 80 to 99 return ChipType.None.
	/// </summary>
	public KeyValuePair<ChipType, int> Rnd(BoxType _boxType) {
		
		return  ConfigInfo.RndBox(_boxType, 
			UnityEngine.Random.Range(0, 100), 
			UnityEngine.Random.Range(0, 100));
		
	}
}
