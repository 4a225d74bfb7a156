using UnityEngine;

/// <summary>
/// The player's local save: every saved key of the game goes through here into PlayerPrefs.
/// A key that was never saved reads as the default the caller passes.
/// </summary>
public class LocalInfoLogic
{
    private LocalInfoLogic()
    {
    }

    #region 单列模式
    private static readonly object lockHelper = new object();
    private static LocalInfoLogic _pIns = null;
    public static LocalInfoLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new LocalInfoLogic();
                    }
                }
            }
            return _pIns;
        }
        private set
        {

        }
    }
    #endregion

    public int GetInt(string _key, int _defaultValue = 0)
    {
        return PlayerPrefs.GetInt(_key, _defaultValue);
    }

    public void SetInt(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
    }

    public string GetString(string _key, string _defaultValue)
    {
        return PlayerPrefs.GetString(_key, _defaultValue);
    }

    public void SetString(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
    }
}
