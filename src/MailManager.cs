using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The player's mailbox from the server: the list, the unread count on the start screen, the
/// hand-over of attachments into the player's currency and items, and deleting read mails.
/// </summary>
public class MailManager : ItemManager<Mail>
{
    public override void Init(JsonData _json, Action<IList<Mail>> _callback = null)
    {
        base.Init(_json, _callback);
        RefreshMailNewCount();
    }

    /// <summary>
    /// Shows the number of unread mails on the start screen's mail icon, hidden at zero.
    /// </summary>
    public void RefreshMailNewCount()
    {
        int _count = 0;
        foreach (Mail _mail in ItemLst)
        {
            if (!_mail.IsChecked) _count++;
        }
        UILabel _countTxt = InitPanelLogic.m_pIns.GetMailNewCountTxt();
        _countTxt.gameObject.SetActive(_count > 0);
        _countTxt.SetText(_count);
    }

    /// <summary>
    /// The server hands the attachment over once ("type:count;..."); each entry is granted and the
    /// mail's map cleared before _onSuccess redraws the list.
    /// </summary>
    public void AcceptAttachment(Mail _mail, Action _onSuccess, Action<string> _onFail)
    {
        Singleton<ServerLogic>.Instance.GetMailAttachment(UserAccount.Instance.UID, _mail.EmailID, (string _msg) =>
        {
            PKLogic.m_pIns.AcceptAwards(_msg.Split(';'));
            _mail.AttachmentMap = null;
            _onSuccess();
        }, _onFail);
    }

    /// <summary>
    /// Deletes, on the server and here, every read mail whose attachment has been taken; either
    /// callback ends it.
    /// </summary>
    public void DeleteAllCheckedMail(Action _onSuccess, Action _onFail)
    {
        List<Mail> _checkedLst = new List<Mail>();
        List<string> _idLst = new List<string>();
        foreach (Mail _mail in ItemLst)
        {
            if (_mail.IsChecked && _mail.AttachmentMap == null)
            {
                _checkedLst.Add(_mail);
                _idLst.Add(_mail.EmailID.ToString());
            }
        }
        if (_checkedLst.Count == 0)
        {
            _onSuccess();
            return;
        }

        Singleton<ServerLogic>.Instance.DeleteMail(UserAccount.Instance.UID, string.Join(",", _idLst.ToArray()), (string _msg) =>
        {
            foreach (Mail _mail in _checkedLst)
            {
                _mail.Close();
                ItemLst.Remove(_mail);
            }
            MailViewManager.m_pIns.ShowMailInfo(ItemLst);
            RefreshMailNewCount();
            _onSuccess();
        }, (string _err) => { _onFail(); });
    }
}
