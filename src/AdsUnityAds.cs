using UnityEngine;

/// <summary>
/// Has no behaviour; ChkRewardAds always returns false.
/// </summary>
public class AdsUnityAds : MonoBehaviour
{
    public AdsManager _adsMN;

    // Start is called before the first frame update
    void Start()
    {
        _adsMN = GameData.Instance._adsManager;
    }

    public void InitUnityAds()
    {

    }

    public void CallRewardAds()
    {

    }

    public bool ChkRewardAds()
    {
        return false;
    }
}
