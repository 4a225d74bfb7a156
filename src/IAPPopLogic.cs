/*
 * On Start, logs the shop map's Item9 entry as an error, or a default pair if that entry is
 * absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class IAPPopLogic : MonoBehaviour {

	void Start () {
        Debug.LogError("dsdsds:"+PayManager.m_pIns.ShopItemMap.GetValueByKey(PayType.Item9, default(KeyValuePair<int, int>)));
	}
}
