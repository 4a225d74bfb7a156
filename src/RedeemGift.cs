/*
 * Holds a single public flag, true by default.
 */
using UnityEngine;
public class RedeemGift : MonoBehaviour {

    public  bool m_bFlag = true;
}
