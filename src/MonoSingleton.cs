/*
 * Gives each subclass one shared instance. The getter reuses the instance Awake registered or one
 * found in the scene; otherwise it creates a GameObject named "Singleton_" plus the type and calls
 * Init, which runs only on that created path. OnApplicationQuit clears the reference.
 */
using UnityEngine;


public abstract class MonoSingleton<T> :MonoBehaviour where T : MonoSingleton<T> 
{
    static T _instance;

    static public T instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    _instance = (new GameObject("Singleton_"+typeof(T).ToString(),typeof(T))).GetComponent<T>();
                    _instance.Init();
                }
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
    }

    protected virtual void Init()
    {
    }

    void OnApplicationQuit()
    {
        _instance = null;
    }
}
