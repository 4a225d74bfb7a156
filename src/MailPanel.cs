using UnityEngine;

/// <summary>
/// The mail panel (Panel/MailPanel): opens a mail in MailDetailPanel; closing a mail that carries
/// an attachment collects it and plays MailAwardLogic's show; collects all attachments; asks
/// MailPopTip to confirm deleting the read mails.
/// </summary>
public class MailPanel : BaseWin
{
    public static MailPanel m_pIns = null;

    [SerializeField]
    private MailAwardLogic mailAwardLogic;
    [SerializeField]
    private MailPopTip mailPopTip;

    private Mail curMail;
    private int acceptingCount = 0;

    private void Awake()
    {
        m_pIns = this;
    }

    public void OpenMail(Mail _mail)
    {
        curMail = _mail;
        _mail.SetChecked();
        UILogic.m_pIns.RegistPanel(PANEL_NAME.MAILDETAIL_PANEL, "MailDetailPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.MAILDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.MAIL_PANEL);
        MailDetailPanel.m_pIns.Bind(_mail, this, "Invoke_CloseMailDetail");
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// The detail's close button: back to the list, collecting the mail's attachment if it has one.
    /// </summary>
    public void Invoke_CloseMailDetail()
    {
        MailDetailPanel.m_pIns.Invoke_Return();
        if (curMail.AttachmentMap == null) return;

        // The mail's map is cleared once handed over; the show binds the attachment as it was.
        Mail _shown = new Mail { AttachmentMap = curMail.AttachmentMap };
        Mail _mail = curMail;
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);
        Singleton<MailManager>.Instance.AcceptAttachment(_mail, () =>
        {
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
            mailAwardLogic.gameObject.SetActive(true);
            mailAwardLogic.Bind(_shown);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }, onAcceptFail);
    }

    /// <summary>
    /// MailAwardLogic's close: hides the attachment show; the list shows the attachment taken.
    /// </summary>
    public void Close()
    {
        mailAwardLogic.gameObject.SetActive(false);
        MailViewManager.m_pIns.ShowMailInfo(Singleton<MailManager>.Instance.ItemLst);
    }

    public void Invoke_AcceptAll()
    {
        if (acceptingCount > 0) return;

        foreach (Mail _mail in Singleton<MailManager>.Instance.ItemLst)
        {
            if (_mail.AttachmentMap == null) continue;

            acceptingCount++;
            _mail.SetChecked();
            Singleton<MailManager>.Instance.AcceptAttachment(_mail, onAcceptAllOne, (string _err) =>
            {
                acceptingCount--;
                onAcceptFail(_err);
            });
        }
        if (acceptingCount > 0)
        {
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private void onAcceptAllOne()
    {
        acceptingCount--;
        if (acceptingCount == 0)
        {
            PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
            MailViewManager.m_pIns.ShowMailInfo(Singleton<MailManager>.Instance.ItemLst);
            mailPopTip.SetReceiveTipShow(true);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
    }

    private void onAcceptFail(string _err)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        PopPackageLogic.m_pIns.ShowRequestFail("您的网络连接有问题，请稍后重试！");
    }

    public void Invoke_DeleteAllCheckedMail()
    {
        mailPopTip.SetDeleteTipShow(true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
