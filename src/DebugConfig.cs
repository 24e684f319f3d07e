/// <summary>
/// 调试开关 发布时都为false
/// </summary>
public static class DebugConfig
{
    public static bool OpenDebug = false;
    public static bool IsClearCacheOnPlay = false;
}
