using UnityEngine;

/// <summary>
/// 인앱결제 복원: 광고 제거 상품을 갖고 있으면 저장 데이터에 반영.
/// </summary>
public class PurchaseMN : MonoBehaviour
{
    public string _adsRemoveProductId = "ads_remove";

    void Awake()
    {
        GameData.Instance._purchaseMN = this;
    }

    public void AndroidRestorePurchaseChk()
    {
        if (AppStore.IsOwned(_adsRemoveProductId))
        {
            GameData.Instance._playerData._adsRemove = true;
            GameData.Instance.SaveData();
        }
    }
}
