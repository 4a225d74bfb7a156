using UnityEngine;

/// <summary>
/// The game's own log entry, passed on to Debug.
/// </summary>
public static class MyDebug
{
    /// <summary>
    /// Set once the iOS bridge object has started.
    /// </summary>
    public static bool m_bStartTest = false;

    public static void LogError(object _message)
    {
        Debug.LogError(_message);
    }
}
