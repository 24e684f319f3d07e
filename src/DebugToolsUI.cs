/*
 * Writes SDK messages to the Unity log with the prefix "SDK:".
 */
using UnityEngine;

/// <summary>
/// 调试日志
/// </summary>
public class DebugToolsUI
{
    public static void LogSDK(string s)
    {
        Debug.Log("SDK:" + s);
    }
}
