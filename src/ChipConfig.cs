/*
 * Loads hero chip settings from the XML/Chips resource once, when a ChipConfig is constructed,
 * into a map keyed by hero type. It then answers which hero types use a given chip type by
 * scanning that map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class ChipConfig
{
    public ChipConfig()
    {
        this.loadXmlInfo();
    }

    public IDictionary<int, RoleChipInfo> ConfigInfoMap;

    //load XML info
    private void loadXmlInfo()
    {
        TextAsset textAsset = (TextAsset)Resources.Load("XML/Chips");
        XmlDocument xml = new XmlDocument();
        xml.LoadXml(textAsset.text);

        this.ConfigInfoMap = new Dictionary<int, RoleChipInfo>();

        XmlNodeList chipInfoNodeList = xml.SelectNodes("Chips/Chip");
        XmlElement chipInfoElement = null;
        for (int i = 0; i < chipInfoNodeList.Count; i++)
        {
            chipInfoElement = (XmlElement)chipInfoNodeList[i];

            // Attributes map in order to the hero type name, chip type name, chip count, purchase
            // price string and sell price string.
            RoleChipInfo chipInfo = new RoleChipInfo(
                chipInfoElement.GetAttributeValue("RT"), chipInfoElement.GetAttributeValue("CT"),
                chipInfoElement.GetAttributeValue("CCN"),
                chipInfoElement.GetAttributeValue("CPP"), chipInfoElement.GetAttributeValue("CSP")
                );

            // Dictionary.Add throws on a repeated hero type, so each Chip element must name a
            // different one.
            this.ConfigInfoMap.Add(chipInfo.HType, chipInfo);
        }

        Resources.UnloadAsset(textAsset);
    }

    public IList<int> GetHeroTypeByChipType(StudyItemType _chipType)
    {
        IList<int> outList = new List<int>();
        // A linear scan over every entry, returning an empty list when no chip type matches.
        foreach (KeyValuePair<int, RoleChipInfo> item in this.ConfigInfoMap)
        {
            if (item.Value.ChipNeedInfo.CType.Equals(_chipType))
            {
                outList.Add(item.Key);
            }
        }
        return outList;
    }
}
