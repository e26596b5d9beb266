/*
 * Forwards a message to Unity's console through Debug.Log.
 */
using UnityEngine;

public class LogsLc
{
    public static void Log(string msg)
    {
        Debug.Log(msg);
    }
}
