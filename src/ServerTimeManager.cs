using System;
using UnityEngine;

/// <summary>
/// The server's clock: set from ServerTime's answer and ticked on by the real time since, the
/// device clock alone until the server has answered. OnDateChangeEvent fires when the ticking
/// date passes midnight.
/// </summary>
public class ServerTimeManager
{
    public static event Action<DateTime> OnDateChangeEvent;

    private DateTime serverTimeWhenGet;
    private float realtimeWhenGet;
    private bool hasServerTime = false;

    public DateTime CurTime { get; private set; }

    public ServerTimeManager()
    {
        CurTime = DateTime.Now;
        ServerTime.OnGetServerTimeSuccess += onGetServerTimeSuccess;
        // ServerTime may already have answered (it starts with the boot scene).
        if (ServerTime.m_pIns != null && ServerTime.m_pIns.DateString != string.Empty)
        {
            onGetServerTimeSuccess(ServerTime.m_pIns.DateString);
        }
    }

    private void onGetServerTimeSuccess(params string[] _param)
    {
        DateTime _serverTime;
        if (DateTime.TryParse(_param[0], out _serverTime))
        {
            serverTimeWhenGet = _serverTime;
            realtimeWhenGet = Time.realtimeSinceStartup;
            hasServerTime = true;
            CurTime = _serverTime;
        }
    }

    public void Tick()
    {
        DateTime _lastTime = CurTime;
        CurTime = hasServerTime ? serverTimeWhenGet.AddSeconds(Time.realtimeSinceStartup - realtimeWhenGet) : DateTime.Now;

        if (CurTime.Date > _lastTime.Date && OnDateChangeEvent != null)
        {
            OnDateChangeEvent(CurTime);
        }
    }
}
