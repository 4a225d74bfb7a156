/*
 * One attachment row in the award view: shows the chip description, the count and an ALONE-sized
 * icon, and returns itself to its MailAwardLogic pool when disabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailAwardItem : MonoBehaviour
{
    private MailAwardLogic manager;

    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel descTxt;
    [SerializeField]
    private UILabel countTxt;



    public void Init(MailAwardLogic _manager, KeyValuePair<ChipType, int> _kv)
    {
        this.manager = _manager;

        descTxt.SetText(EnumTool.GetDesc(_kv.Key));
        countTxt.SetText("X" + _kv.Value.ToString());
        MailAwardIconTools.m_pIns.SetSprite(ref icon, _kv.Key, ATTACHICON_TYPE.ALONE);
    }

    private void OnDisable()
    {
        // Items disabled before Init have no owner and are not pooled.
        if (manager != null)
        {
            this.manager.Recycle(this);
        }
    }
}
