using UnityEngine;

/// <summary>
/// The mail list of the mail panel, one MailViewItem a mail.
/// </summary>
public class MailViewManager : ViewManager<Mail, MailViewItem>
{
    public static MailViewManager m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }
}
