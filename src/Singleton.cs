/// <summary>
/// One shared instance per plain class T, created on first access and kept for the whole run.
/// </summary>
public static class Singleton<T> where T : class, new()
{
    private static T instance = null;

    public static T Instance
    {
        get
        {
            if (null == instance)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
