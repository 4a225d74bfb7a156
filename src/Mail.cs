/*
 * A mail item built from a JSON record. Its read flag is kept in PlayerPrefs under "MailChecked"
 * plus the mail ID, so the flag survives restarts.
 */
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Mail : Item
{
    public bool IsChecked { get; private set; }
    public int EmailID;
    public string SendID;
    public string ReceiveID;
    public string Title;
    public string Content;
    //附件是一个字典集合
    public IDictionary<ChipType, int> AttachmentMap;
    public DateTime SendTime;

    public Mail()
    {
    }

    public Mail(JsonData _json)
    {
        Init(_json);
    }

    #region Public Logic
    public void SetChecked()
    {
        // Only the first call writes the flag and asks MailManager to recount new mails.
        if (!IsChecked)
        {
            this.IsChecked = true;

            //设置某一个键值为一
            PlayerPrefs.SetInt("MailChecked" + EmailID, 1);
            Singleton<MailManager>.Instance.RefreshMailNewCount();
        }
    }

    public void Close()
    {
        // Removing the key makes a later Init read the mail as unchecked.
        PlayerPrefs.DeleteKey("MailChecked" + EmailID);
    }
    #endregion


    public override void Init(JsonData _json)
    {
        ID = EmailID = int.Parse(_json["ID"].ToString());
        SendID = _json["SEND_ID"].ToString();
        ReceiveID = _json["RECEIVE_ID"].ToString();
        Title = _json["TITLE"].ToString();
        Content = _json["CONTENT"].ToString();
        string attachMent = _json["ATTACHMENT"].ToString();
        // An empty ATTACHMENT leaves the map null. Otherwise the format is "type:count" pairs
        // separated by ';', with empty segments skipped, so "1:100;3:2;" gives {1: 100, 3: 2}. A
        // repeated type makes Dictionary.Add throw.
        if (attachMent == null || attachMent.Equals(string.Empty))
            AttachmentMap = null;
        else
        {
            AttachmentMap = new Dictionary<ChipType, int>();
            string[] temps = attachMent.Split(new char[] { ';' });
            for (int i = 0; i < temps.Length; i++)
            {
                if (temps[i] == null || temps[i].Equals(string.Empty))
                {
                    continue;
                }
                string[] ss = temps[i].Split(new char[] { ':' });
                AttachmentMap.Add((ChipType)(int.Parse(ss[0])), int.Parse(ss[1]));
            }
        }
        SendTime = DateTime.Parse(_json["SEND_TIME"].ToString());

        // Restores the read state saved by SetChecked; a missing key counts as unchecked.
        IsChecked = PlayerPrefs.GetInt("MailChecked" + EmailID, 0) == 1;
    }
}
