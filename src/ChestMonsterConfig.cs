/*
 * Loads chest monster tuning data from an XML text resource into a dictionary keyed by monster
 * type. The ChestMonsterConfig constructor creates the map and reads every MonsterInfo element
 * under the ChestMonsterInfo root. It hands each element's eleven attribute strings to the
 * ChestMonsterInfo constructor, which parses them into typed fields. Most compound attributes are
 * semicolon-separated lists. A malformed or missing part makes parsing throw, and that exception
 * escapes the ChestMonsterConfig constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using UnityEngine;

[Serializable]
public class ChestMonsterInfo
{
    public ChestMonsterType ChestMonsterType;
    public int HP;
    public IList<StudyItemType> DestCollectType;
    public IList<StudyItemType> DropRewardType;
    public KeyValuePair<int, int> RangeDis2Show;
    public float StartRunDistance;
    public int DropCoinsNumWhenStartRun;
    public int EachCoinValue;
    public int DeltaDisBetweenCoins;
    public float ConstantTime;
    public float SlowDownTime;
    public float SlowDownRate;
    public IList<float> RazzTimeLst;
    public KeyValuePair<StudyItemType, int> DeadDropReward;

    /// <summary>
    /// Arguments come in the order the loader reads attributes; _razz comes from the Razz attribute
    /// and _slowRate from RatePro.
    /// </summary>
    public ChestMonsterInfo(string _cmType, string _hp, string _collectType, string _dropRewardType, string _disRange, string _startRunDis, string _startRunAwayDropCoin, string _rateTime, string _razz, string _slowRate, string _deadAward)
    {
        ChestMonsterType = ExMethod.Convert2EnumType<ChestMonsterType>(_cmType);
        HP = int.Parse(_hp);
        DestCollectType = new List<StudyItemType>();
        // Empty segments are skipped, so a doubled or trailing semicolon does no harm: "A;;B;"
        // gives two entries, and an empty attribute gives an empty list.
        string[] collectTypeArr = _collectType.Split(';');
        for (int i = 0; i < collectTypeArr.Length; ++i)
        {
            if (string.IsNullOrEmpty(collectTypeArr[i]))
            {
                continue;
            }           
            DestCollectType.Add(ExMethod.Convert2EnumType<StudyItemType>(collectTypeArr[i]));
        }

        DropRewardType = new List<StudyItemType>();
        string[] dropRewardTypeArr = _dropRewardType.Split(';');
        for (int i = 0; i < dropRewardTypeArr.Length; ++i)
        {
            if (string.IsNullOrEmpty(dropRewardTypeArr[i]))
            {
                continue;
            }
           DropRewardType.Add(ExMethod.Convert2EnumType<StudyItemType>(dropRewardTypeArr[i]));
        }

        string[] rangeArr = _disRange.Split(';');
        // Needs at least two parts: "3;10" gives the pair (3, 10), a single value throws on
        // rangeArr[1], and any parts after the second are ignored.
        RangeDis2Show = new KeyValuePair<int, int>(int.Parse(rangeArr[0]), int.Parse(rangeArr[1]));

        StartRunDistance = float.Parse(_startRunDis, CultureInfo.InvariantCulture);
        // Three parts in the order count;value;spacing, so "5;10;2" means five coins worth 10
        // each, spaced 2 apart.
        string[] startRunAwayDropArr = _startRunAwayDropCoin.Split(';');
        DropCoinsNumWhenStartRun = int.Parse(startRunAwayDropArr[0]);
        EachCoinValue = int.Parse(startRunAwayDropArr[1]);
        DeltaDisBetweenCoins = int.Parse(startRunAwayDropArr[2]);

        // Only the first two parts are read, ConstantTime and then SlowDownTime.
        string[] rateTimeArr = _rateTime.Split(';');
        ConstantTime = float.Parse(rateTimeArr[0], CultureInfo.InvariantCulture);
        SlowDownTime = float.Parse(rateTimeArr[1], CultureInfo.InvariantCulture);
        RazzTimeLst = new List<float>();
        string[] razzArr = _razz.Split(';');
        for (int i = 0; i < razzArr.Length; ++i)
        {
            if (string.IsNullOrEmpty(razzArr[i]))
            {
                continue;
            }
            RazzTimeLst.Add(float.Parse(razzArr[i], CultureInfo.InvariantCulture));
        }

        SlowDownRate = float.Parse(_slowRate, CultureInfo.InvariantCulture);

        // Expects "itemType;amount"; the amount becomes the pair's value.
        string[] deadRewardItem = _deadAward.Split(';');
        DeadDropReward = new KeyValuePair<StudyItemType, int>(ExMethod.Convert2EnumType<StudyItemType>(deadRewardItem[0]), int.Parse(deadRewardItem[1]));
    }
}

public class ChestMonsterConfig
{
    public IDictionary<ChestMonsterType, ChestMonsterInfo> ChestMonsterInfoMap;

    public ChestMonsterConfig()
    {
        // The field has no initializer, so it is always null here and each new instance reads the
        // resource again.
        if (ChestMonsterInfoMap == null)
        {
            ChestMonsterInfoMap = new Dictionary<ChestMonsterType, ChestMonsterInfo>();
            loadXmlInfo();
        }
    }

    private void loadXmlInfo()
    {
        // The resource must exist and be a TextAsset, because its text is read without a check.
        TextAsset asset = (TextAsset)Resources.Load("XML/ChestMonster");
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(asset.text);

        // The path is relative to the document, so only MonsterInfo children of a root
        // ChestMonsterInfo element are read.
        XmlNodeList cmInfoLst = xmlDoc.SelectNodes("ChestMonsterInfo/MonsterInfo");
        XmlElement cmInfoEle = null;
        for (int i = 0; i < cmInfoLst.Count; ++i )
        {
            cmInfoEle = (XmlElement)cmInfoLst[i];
            ChestMonsterInfo chestMonsterSingle = new ChestMonsterInfo(ExMethod.GetAttributeValue(cmInfoEle, "CMT", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "HP", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "DestType", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "RewardType", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "Distance", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "RunAwayDistance", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "StartRunAwayDropCoin", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "RateTime", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "Razz", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "RatePro", string.Empty), ExMethod.GetAttributeValue(cmInfoEle, "DeadReward", string.Empty));
            // Dictionary.Add throws on a repeated CMT value, so each monster type may appear only
            // once in the XML.
            ChestMonsterInfoMap.Add(chestMonsterSingle.ChestMonsterType, chestMonsterSingle);
        }

        // The text has already been parsed into xmlDoc, so the asset can be released here.
        Resources.UnloadAsset(asset);
    }
}
