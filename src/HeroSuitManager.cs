/*
 * Switches a hero's visible suit. It hides the first child under every attachment root, applies
 * the suit's body texture, then turns on the suit's part models. Each part either has an existing
 * child under its root that is reactivated, or a prefab named in HeroSuitNameMap is loaded and
 * parented under the root with the same name. After that, the RoleTexture and RoleAnimEvent
 * components on the same object are told the suit changed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;
public class HeroSuitManager : MonoBehaviour {

	public GameObject HeroBody;

	public List<Texture> HeroSuitText;

	public List<GameObject> HeroSuitRoot;

	public int  RoleType;

	//image  prefab
	public IDictionary<string, string> HeroSuitNameMap = new Dictionary<string, string> {

		{"1_2_1", "BigHead_NewYear_MZ"},
		{"1_2_2", "BigHead_NewYear_BB"},

		{"1_3_1", "BH_Huluwa_Foot_L"},
		{"1_3_2", "BH_Huluwa_Foot_R"},
		{"1_3_3", "BH_Huluwa_Shoulder_L"},
		{"1_3_4", "BH_Huluwa_Head"},
		{"1_3_5", "BH_Huluwa_Skirt"},
		{"1_3_6", "BH_Huluwa_Necklace"},
		{"1_3_7", "BH_Huluwa_Shoulder_R"},

		{"3_2_1", "Mum_Christmas_MZ"},

		{"5_2_1", "XiaoMing_LionDance_MZ"},

		{"8_2_1", "PandaDuDu_MYY_S"},
		{"8_2_2", "PandaDuDu_MYY_YJ"},

		{"6_2_1", "MeiXian_Witch_MZ"},

		{"6_3_1", "Teacher_Alice_headband"},
		{"6_3_2", "Teacher_Alice_L_Sleeve"},
		{"6_3_3", "Teacher_Alice_R_Sleeve"},
		{"6_3_4", "Teacher_Alice_Bowknot"},
		{"6_3_5", "Teacher_Alice_collar"},
		
		{"7_2_1", "IronFaceMan_Aoteman_MZ"},
	};

	private List<GameObject> suitCacheList;

	private RoleTexture _roleTexture;

	private RoleTexture roleTexture
	{
		get {
			if (null == _roleTexture) {
				_roleTexture = this.GetComponent<RoleTexture>();
			}
			return _roleTexture;
		}
	}

	private RoleAnimEvent _roleAnimEvent;

	private RoleAnimEvent roleAnimEvent
	{
		get {
			if (null == _roleAnimEvent) {
				_roleAnimEvent = this.GetComponent<RoleAnimEvent>();
			}
			return _roleAnimEvent;
		}
	}

	/// <summary>
	/// _index is 1-based, so suit 1 uses HeroSuitText[0].
	/// </summary>
	public virtual void ChangeSuit(int _index) {

		// Hides every root's part first, so only the chosen suit's parts end up active.
		for ( int a = 0; a < HeroSuitRoot.Count; a++ ) {
			int childCount = HeroSuitRoot [a].transform.childCount;

			if (childCount > 0) {

				HeroSuitRoot [a].transform.GetChild (0).gameObject.SetActive (false);
			}

		}

		//头部 和 身体 脸部上色 btype为1，3， 5， 6， 7， 8， 9 有 头部上色（不包括胖熊）
		//btype为62～67（全家福 和罗罗比） 只有花纹
		ExMethod.ChangeTex (HeroBody, HeroSuitText [_index - 1]);

		//身体服装身份处理
		var cInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo;
		if (cInfo.SuitConfigInfoMap.ContainsKey (RoleType + "_" + _index)) {

			var tParamInfo = cInfo.SuitConfigInfoMap [RoleType + "_" + _index];

			// HeroSuitRoot is laid out suit by suit starting at suit 2, and the offset is the sum
			// of ModelNum for suits 2 through _index-1. Example: if suit 2 has 2 models, suit 3
			// starts at root 2. Every earlier suit number must have a config entry, or the lookup
			// throws.
			int preParam = 0;
			for (int i = 2; i < _index; i++) {
				preParam += cInfo.SuitConfigInfoMap [RoleType + "_" + i].ModelNum;
			}
			
			for (int i = 1; i <=  tParamInfo.ModelNum; i++) //真正的模型激活 根据服装的模型数
			{
				// An empty root means this part has not been instantiated yet. The slot is found
				// by index, but the new object is parented by matching the root's name.
				int childCount = HeroSuitRoot [i - 1 + preParam].transform.childCount;
				if (childCount == 0)
				{
					
					//prefab
					string iName = tParamInfo.RoleType + "_" + tParamInfo.SuitNumber + "_" + i;
					
					// The key has the form "role_suit_part", for example "6_3_2". A key missing
					// from the map throws KeyNotFoundException.
					string prefabName = HeroSuitNameMap[iName];
					
					GameObject bodyObj = Resources.Load<GameObject>("Prefabs/Suits/" + prefabName);
					
					GameObject go = (GameObject)GameObject.Instantiate(bodyObj, Vector3.zero, bodyObj.transform.localRotation);
					
					//正确的挂点
					for (int a = 0; a < HeroSuitRoot.Count; a++) {
						if (HeroSuitRoot[a].name == prefabName) {
							go.transform.parent = HeroSuitRoot[a].transform;
							break;
						}
					}
					
					// Resets the local transform after parenting, so the part sits exactly on its
					// attach point.
					go.transform.localPosition = Vector3.zero;
					go.transform.localEulerAngles = Vector3.zero;
					go.transform.localScale = Vector3.one;
					
					// When no root name matches the prefab, the object stays unparented and only
					// the error is logged.
					if (go.transform.parent == null) {
						Debug.LogError("error!! suit have not found root, prefabName = " + prefabName);
					}
					
				} else {
					HeroSuitRoot[i - 1 + preParam].transform.GetChild(0).gameObject.SetActive(true);
				}
			}

		}

		//为了 不按服装里的参数走 用真正服装  假的手动变
		roleTexture.SwitchCloth (this);

		//模型不一样 一些驱动的参数需要调整
		roleAnimEvent.SwitchCloth (this);
	}

}
