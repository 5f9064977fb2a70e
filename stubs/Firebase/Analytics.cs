// Stand-in for Firebase Analytics: keeps and prints what it is told; sends nothing.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static bool CollectionEnabled;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            CollectionEnabled = enabled;
            Debug.Log("Firebase analytics collection " + (enabled ? "on" : "off"));
        }
    }
}
