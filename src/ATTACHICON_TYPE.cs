/// <summary>
/// Where a reward icon is drawn; each place has its own size limit in MailAwardIconTools.
/// </summary>
public enum ATTACHICON_TYPE
{
    MAIN,
    ALONE,
    PK_SLOT,
    PK_AWARD,
}
