using UnityEngine;

/// <summary>
/// One mail in the mail list: title, send date, read and attachment marks; a click opens it.
/// </summary>
public class MailViewItem : ViewItem<Mail>
{
    [SerializeField]
    private UILabel titleTxt;
    [SerializeField]
    private UILabel timeTxt;
    [SerializeField]
    private GameObject readMark;
    [SerializeField]
    private GameObject attachmentMark;

    public override void Init(Mail _item)
    {
        base.Init(_item);
        titleTxt.SetText(item.Title);
        timeTxt.SetText(item.SendTime.ToString("yyyy-MM-dd"));
        refreshMark();
    }

    /// <summary>
    /// The list is shown again after a mail is read or its attachment taken.
    /// </summary>
    private void OnEnable()
    {
        if (item != null) refreshMark();
    }

    private void refreshMark()
    {
        readMark.SetActive(item.IsChecked);
        attachmentMark.SetActive(item.AttachmentMap != null);
    }

    public void Invoke_Click()
    {
        MailPanel.m_pIns.OpenMail(item);
    }
}
