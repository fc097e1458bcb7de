// Plain stand-in for Firebase Analytics (Firebase.Analytics): each event is a log line, nothing is sent.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Debug.Log("Analytics: " + name);
        public static void LogEvent(string name, string parameterName, int parameterValue) => Debug.Log("Analytics: " + name + " " + parameterName + "=" + parameterValue);
    }
}
