/// <summary>
/// The player's own account on the game server: UID, name and head icon, kept in the local save
/// and filled by the sign-up (RegistPanel). Registered once the server has given a UID.
/// </summary>
public class UserAccount
{
    public static UserAccount Instance { get { return Singleton<UserAccount>.Instance; } }

    public string UID { get; private set; }
    public string UName { get; private set; }
    public string Icon { get; private set; }

    public bool IsRegisted
    {
        get { return UID != string.Empty; }
    }

    public UserAccount()
    {
        UID = LocalInfoLogic.m_pIns.GetString("UserUID", string.Empty);
        UName = LocalInfoLogic.m_pIns.GetString("UserName", string.Empty);
        Icon = LocalInfoLogic.m_pIns.GetString("UserIcon", string.Empty);
    }

    public void Regist(string _uid, string _name, string _icon)
    {
        UID = _uid;
        UName = _name;
        Icon = _icon;
        LocalInfoLogic.m_pIns.SetString("UserUID", _uid);
        LocalInfoLogic.m_pIns.SetString("UserName", _name);
        LocalInfoLogic.m_pIns.SetString("UserIcon", _icon);
    }
}
