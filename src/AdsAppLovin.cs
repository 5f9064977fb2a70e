using UnityEngine;

/// <summary>
/// Has no behaviour; ChkRewardAds always returns true, and InitAd and CallRewardAds do nothing.
/// </summary>
public class AdsAppLovin : MonoBehaviour
{
    public AdsManager _adsMN;
    
    // Start is called before the first frame update
    void Start()
    {
        _adsMN = GameData.Instance._adsManager;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InitAd()
    {
    }

    public void CallRewardAds()
    {
    }

    public bool ChkRewardAds()
    {
        return true;
    }

    public void onAppLovinEventReceived(string ev)
    {
    }
}
