/// <summary>
/// 单例 第一次访问时创建
/// </summary>
public class Single<T> where T : class, new()
{
    private static T instance;
    public static T Instance
    {
        get
        {
            // Each closed type Single<T> has its own static field, so every T gets one shared
            // instance.
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}
