/*
 * Sets up one suit slot button for the role currently previewed on the character panel. Init reads
 * the role type from CharacterPanelLogic and joins it with SuitIndex into a "role_suit" key. That
 * key looks up both the local sprite table and ChangeSuitManager's suit config. Whether the suit
 * is owned decides the dimming, and whether it is the role's previewed suit picks the frame
 * sprite, animation, size, tag and caption.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;

public class SuitButtonItem : MonoBehaviour {
	[SerializeField]
	private UISprite tagSpr;
	[SerializeField]
	private UISprite suitSpr;
	[SerializeField]
	private UILabel suitName;
	[SerializeField]
	private UISprite descSpr;
	[SerializeField]
	private UISprite frameSpr;
	[SerializeField]
	private Animation frameAnim;
	[SerializeField]
	private UISprite maskSpr;

	/// <summary>
	/// Slot number for this button, joined to the role type to form the lookup key, so it must be
	/// set before Init runs.
	/// </summary>
	public int SuitIndex = 0;
	private int preSeeRoleType;
	private bool haveThisSuit = false;
	private bool isPreviewThisSuit = false;


	/// <summary>
	/// Keys are "roleType_suitIndex", e.g. "6_3" gives "MeiXianCloth_A". If a role/slot pair is
	/// missing here, Init returns early and the button keeps its previous sprites and labels.
	/// </summary>
	private IDictionary<string, string> suitInfoMap = new Dictionary<string, string>() {
		{"1_2", "SonCloth_B"},
		{"1_3", "SonCloth_A"},
		{"2_2", "BHFatherCloth_B"},
		{"3_2", "MotherCloth_B"},
		{"4_2", "SuagrCloth_B"},
		{"5_2", "XiaoMingCloth_B"},
		{"6_2", "MeiXianCloth_B"},
		{"6_3", "MeiXianCloth_A"}
	};

    public void Init() {
		preSeeRoleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;
		if(preSeeRoleType != RoleLogicNew.HeroType.BHSon
			&& preSeeRoleType != RoleLogicNew.HeroType.MeiXian
			&& SuitIndex == 3)
			return;
		if(!suitInfoMap.ContainsKey(preSeeRoleType + "_" + SuitIndex))
			return;
		suitSpr.spriteName = suitInfoMap[preSeeRoleType + "_" + SuitIndex];
		suitSpr.keepAspectRatio = UIWidget.AspectRatioSource.Free;
		suitSpr.MakePixelPerfect();
		suitName.SetText(Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[preSeeRoleType + "_" + SuitIndex].Name);

		haveThisSuit = Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(preSeeRoleType, SuitIndex);

		// Unowned suits get a half-brightness tint on the icon, frame and mask. Owned ones stay
		// white.
		suitSpr.color = haveThisSuit ? Color.white : new Color(0.5f, 0.5f, 0.5f);
		frameSpr.color = haveThisSuit ? Color.white : new Color(0.5f, 0.5f, 0.5f);
		maskSpr.color = haveThisSuit ? Color.white : new Color(0.5f, 0.5f, 0.5f);

		isPreviewThisSuit = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(preSeeRoleType) == SuitIndex;

		// The previewed slot gets a different frame, a running frame animation, a width of 80
		// instead of 72, and a visible tag.
		frameSpr.spriteName = isPreviewThisSuit ? "Button_Circle" : "Icon_Yellow circle";
		if(isPreviewThisSuit)
			frameAnim.Play();
		else
			frameAnim.Stop();
		frameSpr.width = isPreviewThisSuit ? 80 : 72;

		tagSpr.gameObject.SetActive(isPreviewThisSuit);
		if(isPreviewThisSuit)
			tagSpr.spriteName = haveThisSuit ? "Icon_On" : "Icon_Try";

		// The caption covers four cases: owned or not, combined with previewed or not.
		if(haveThisSuit)
			descSpr.spriteName = isPreviewThisSuit ? "Text_Cancel" : "Text_Change";
		else
			descSpr.spriteName = isPreviewThisSuit ? "Text_Quxiao" : "Text_Get";
    }
}
