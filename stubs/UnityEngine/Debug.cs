// Part of the engine stand-in: UnityEngine.Debug, printing to the console and UnityHost.Host.Logged.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => UnityHost.Host.Print(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Log("Warning: " + message);
        public static void LogError(object message) => Log("Error: " + message);
        public static void LogException(Exception exception) => LogError(exception);
    }
}
