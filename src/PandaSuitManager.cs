/*
 * Runs the base hero suit change, then also sets the bamboo object's texture for the same 1-based
 * suit index.
 */
using UnityEngine;
using System.Collections.Generic;

public class PandaSuitManager : HeroSuitManager {
	

	public List<Texture> BambooText;
	public GameObject BambooObj;

	public override void ChangeSuit(int _index) {
		base.ChangeSuit (_index);

		ExMethod.ChangeTex (BambooObj, BambooText [_index - 1]);

	}
}
