/*
 * Routes messages from native iOS code back to one registered Unity object. Ins creates a
 * GameObject named PGIOSManager with this component on first access. OnXcodeWeb2Unity then
 * forwards each incoming string by SendMessage to the target and method stored by RegistCallback.
 */
using UnityEngine;

public class PGIOSManager : MonoBehaviour
{
    private MonoBehaviour callback_target   = null;
    private string callback_method          = string.Empty;

    private static PGIOSManager iosManager  = null;

    public static PGIOSManager Ins
    {
        get
        {
            if (iosManager == null)
            {
                GameObject instance = new GameObject("PGIOSManager");
                iosManager = instance.AddComponent<PGIOSManager>();
            }

            return iosManager;
        }
    }

    // Use this for initialization
    void Start()
    {
        MyDebug.m_bStartTest = true;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void RegistCallback(MonoBehaviour _target, string _method)
    {
        // There is a single slot, so registering again replaces the earlier target and method.
        callback_target = _target;
        callback_method = _method;
    }

    /// <summary>
    /// ios某些操作后,需要回调到此向unity发消息.
    /// 不需要接受结果的消息直接忽略此方法.
    /// 成功回调时result为正常的返回,失败回调时result为xcode返回的错误信息.
    /// 可通过RegistCallback(_target, _method)方法来注册消息回传对象.
    /// </summary>
    public void OnXcodeWeb2Unity(string _msg)
    {
        Debug.Log(name + " OnXcodeWeb2Unity():");

        // With no registration the message is only logged and dropped.
        if (callback_target != null && callback_method != string.Empty)
            callback_target.SendMessage(callback_method, _msg);
        else
            Debug.Log(name + " callback_target or callback_method is null.");
    }
}
