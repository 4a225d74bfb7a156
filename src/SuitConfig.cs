/*
 * Reads every Suit element of the XML/Suit resource into SuitInfo objects when constructed, keyed
 * by "RoleType_SuitNumber". ChangeSuitManager and HeroSuitManager look suits up by these keys.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

public class SuitConfig {
	
	public IDictionary<string,SuitInfo> SuitConfigInfoMap = null;
	
	public SuitConfig() {
		
		loadXmlInfo ();
		
	}
	
	private void loadXmlInfo() {
		
		TextAsset txt = (TextAsset)Resources.Load("XML/Suit");
		
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.LoadXml(txt.text);
		
		SuitConfigInfoMap = new Dictionary<string, SuitInfo>();
		
		XmlNodeList groupes = xmlDoc.SelectNodes("Suits/Suit");
		XmlElement xmlSuitInfo = null;
		
		for (int i = 0; i < groupes.Count; i++) {
			xmlSuitInfo = (XmlElement)groupes[i];
			
			// A missing attribute arrives as string.Empty, which int.Parse in SuitInfo rejects for
			// the numeric fields.
			SuitInfo node = new SuitInfo(xmlSuitInfo.GetAttributeValue("RT", string.Empty), 
				xmlSuitInfo.GetAttributeValue("NA", string.Empty),
				xmlSuitInfo.GetAttributeValue("SN", string.Empty),
				xmlSuitInfo.GetAttributeValue("GC", string.Empty),
				xmlSuitInfo.GetAttributeValue("LN", string.Empty),
				xmlSuitInfo.GetAttributeValue("CN", string.Empty),
                xmlSuitInfo.GetAttributeValue("SPS", string.Empty),
                xmlSuitInfo.GetAttributeValue("MN", string.Empty),
                xmlSuitInfo.GetAttributeValue("CV", string.Empty));
			
			// Example: role 6, suit 3 gives the key "6_3". A repeated pair throws
			// ArgumentException from Add.
			SuitConfigInfoMap.Add (node.RoleType + "_" + node.SuitNumber, node);
		}
		
		//释放资源，方便读写
		Resources.UnloadAsset(txt);
	}
}
