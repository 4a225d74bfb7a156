using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Runs the game's server requests (HTTP GET through WWW) as coroutines on this scene object and
/// answers through the caller's callbacks: the reply text on success; on failure the error, the
/// reply when it starts with "Error", or "timeout".
/// </summary>
public class ActivityControl : MonoBehaviour
{
    public static ActivityControl m_pIns = null;

    private float waitTime = 20;
    private float yieldWait = 0.5f;

    private void Awake()
    {
        m_pIns = this;
    }

    public void RequestServer(string _url, Action<string> _onSuccess, Action<string> _onFail)
    {
        StartCoroutine(request(_url, _onSuccess, _onFail));
    }

    private IEnumerator request(string _url, Action<string> _onSuccess, Action<string> _onFail)
    {
        WWW www = new WWW(_url);
        float stop = Time.time + waitTime;
        while (!www.isDone && stop > Time.time)
        {
            yield return new WaitForSeconds(yieldWait);
        }

        if (!www.isDone)
        {
            _onFail("timeout");
        }
        else if (www.error != null)
        {
            _onFail(www.error);
        }
        else if (www.text.StartsWith("Error"))
        {
            _onFail(www.text);
        }
        else
        {
            _onSuccess(www.text);
        }
    }
}
