using UnityEngine;
using Kochava;

public class KochavaMN : MonoBehaviour {

    public string _kochavaPartner;

    public string _guid_AOS;

    public string _guid_IOS;

    public string _appId_AOS;

    public string _appId_IOS;

    string _guid;

	void Awake() {

        // Registered in Awake so other scripts can reach this tracker through GameData before any
        // Start runs.
        GameData.Instance._kochavaMN = this;

	}
	
    //------------------------------------------------설치 추적 스크립트------------------------------------------------

	// Use this for initialization
	void Start () {

        // Only the Android GUID is taken here, so InitKochava must be called after Start or the
        // GUID passed on is still null.
        _guid = _guid_AOS;

	}
	
    /// <summary>
    /// 코코아톡 설치 리포트 초기화
    /// </summary>
    public void InitKochava() {

        //코코아 스튜디오에서 발급받은 파트너 이름
        Kochava.Tracker.Config.SetPartnerName(_kochavaPartner);

        // Partner name, GUID and log level are set before Initialize so the tracker starts with
        // them.
        Kochava.Tracker.Config.SetAppGuid(_guid);

        //로그 레벨 설정
        Kochava.Tracker.Config.SetLogLevel(Kochava.DebugLogLevel.Info);

        Kochava.Tracker.Initialize();

    }

    //------------------------------------------------이벤트 버튼 스크립트------------------------------------------------

    /// <summary>
    /// 코코아톡 이벤트 로그 메서드
    /// </summary>
    public void EventLog(string eventName) {

        Kochava.Tracker.SendEvent(eventName);

    }

    /// <summary>
    /// 코코아톡 결재 로그
    /// </summary>
    public void PurchaseLog(double cash, string productName) {

        Kochava.Event kEvent = new Kochava.Event(Kochava.EventType.Purchase);

        //달러 가격
        kEvent.price = cash;

        //결재 타입, 보통 USD
        kEvent.currency = "USD";

        //상품 이름
        kEvent.name = productName;

        //영수증 정보 입력 부분
        kEvent.setReceiptFromGooglePlayStore("_my_receipt_data_", "_my_receipt_data_signature_");

        // The price is always reported in USD, whatever store currency was charged.
        Kochava.Tracker.SendEvent(kEvent);
    }
}
