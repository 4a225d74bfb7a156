/*
 * Shows one attachment: MailAwardIconTools picks the sprite by chip type and context, and the
 * label shows "X" plus the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttachIconItem : MonoBehaviour
{
    public UISprite AttachIcon;
    public UILabel AttachCountTxt;

    public void Init(KeyValuePair<ChipType,int> _item,ATTACHICON_TYPE _type)
    {
        MailAwardIconTools.m_pIns.SetSprite(ref AttachIcon, _item.Key,_type);
        AttachCountTxt.SetText("X" + _item.Value);
    }
}
