/// <summary>
/// Static shortcut to the local save for one-off flags (the rank-ask prompt); it shares
/// LocalInfoLogic's keys.
/// </summary>
public static class PGPlayerPrefs
{
    public static int GetInt(string _key, int _defaultValue)
    {
        return LocalInfoLogic.m_pIns.GetInt(_key, _defaultValue);
    }

    public static void SetInt(string _key, int _value)
    {
        LocalInfoLogic.m_pIns.SetInt(_key, _value);
    }
}
