/*
 * Registers with GameData on Awake. InitFirebase switches on Firebase Analytics data collection.
 */
using UnityEngine;

public class FirebaseMN : MonoBehaviour
{
    void Awake()
    {
        GameData.Instance._firebaseMN = this;
    }

    public void InitFirebase()
    {
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }
}
