/*
 * Coordinates the game's ads: other code calls the entry points, which set rewardCoin and
 * _rewardType and then start an Admob video through ProcessRewardAds. The Admob component later
 * reports the outcome through Callback, which grants the reward or rolls back timers according to
 * _rewardType. The game is paused by setting timeScale to 0 while an ad runs, and Callback's
 * LoadingOff sets it back to 1. Awake publishes this instance on GameData, and the ad network
 * components read it from there in their own Start.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

//게임 내 광고 모두 관리하는 오브젝트
public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Only the revival type is named; the other reward types are the raw values 0 (coin), 1
    /// (rebirth), 2 (mega monster), 4 (store coin) and 5 (pocket coin), as handled in Callback and
    /// RewardProcess.
    /// </summary>
    public enum RewardType { Revival = 3 }
    public UIMN _uiMN;
    public GM _gm;
    public LocalizationBuilder _localizationBuilder;
    public Player _player;

    //구글 광고
    public AdsAdmob _admobMN;
    public AdsUnityAds _unityAdsMN;
    public AdsAppLovin _appLovinMN;
    
    public int rewardCoin;
    public int _adsType; // 어떤 종류의 광고 타입인지 구분하기 위함, 0: 전면광고, 1:보상형 광고

    public bool RewardAdsAvailable;
    public int _rewardType; // 리워드 광고의 보상을 구분하는 변수임 buff, revival, mega monster, nuclear, shield, magnet, dodgemode

    public StringBuilder sb = new StringBuilder();
    public List<int> _rewardAvailbleList = new List<int>();

    private void Awake()
    {
        // This must run before the Start of AdsAdmob, AdsUnityAds and AdsAppLovin, because each of
        // them copies GameData.Instance._adsManager into its own _adsMN.
        GameData.Instance._adsManager = this;
    }

    public void InitAds()
    {
        // AdsAdmob.InitAd reads element 0 of its interstitial, reward and banner id lists, so each
        // list needs at least one entry before this is called.
        _admobMN.InitAd();
        _appLovinMN.InitAd();
        _unityAdsMN.InitUnityAds();
    }

    // 전면순위팝업광고 호출
    public void CallPopUpAds()
    {
        LoadingOn();
        
        // Callback only acts when _adsType is 0, so this value lets the result handling run.
        _adsType = 0;
        _admobMN.CallAds();
    }

    //무료 물 5분걸림
    public void CallPocketRewardAd()
    {
        rewardCoin = 40;
        string msgOne = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_GET_COIN"),"40");
        GameData.Instance._uiMN.PopUPBox(0, msgOne, gameObject, "RewardCoinPocket");
    }

    //10분에 한 번 물 100개 
    public void CallRewardAds()
    {
        Debug.Log("광고 호출");

        // The offer appears only when the timer has run down to exactly 0 and a video is already
        // loaded; otherwise the call does nothing.
        if (GameData.Instance._playerData._adsTimer == 0 && _admobMN.ChkRewardAds())
        {
            rewardCoin = 100;
            string msgOne = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("POPUP_ADS_TITLE"));
            GameData.Instance._uiMN.PopUPBox(2, msgOne, null, string.Empty);
        }
    }

    // 스토어에서 광고 보고 물 받기
    public void CallCoinRewardAds()
    {
        if (_admobMN.ChkRewardAds())
        {
            Debug.Log("광고 볼수 있는 횟수 " + GameData.Instance._playerData._dailyStoreAdsCount);
            // The daily count goes down when the offer popup opens, before any video is watched.
            // For example, 3 becomes 2 even if the player then fails to finish the ad. At 0 an
            // error popup is shown instead.
            if (GameData.Instance._playerData._dailyStoreAdsCount >0)
            {
                rewardCoin = 100;
                GameData.Instance._playerData._dailyStoreAdsCount--;
                string msgOne = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("ADS_GET_COIN"), rewardCoin.ToString());
                GameData.Instance._uiMN.PopUPBox(0, msgOne, gameObject, "RewardCoinStore");
            }
            else
            {
                var msgOne = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_8"));
                GameData.Instance._uiMN.PopUPBox(1, msgOne, null, string.Empty);
            }
        }
    }

    //보상형 광고 실행 함수 in EndGame
    //어떤 아이템을 보상으로 받을 것인지 선택 결정하는 함수
    public void ProcessRewardAds()
    {
        // This sets the int _adsRivivalChk to 2; RewardProcess sets it back to 0 for the rebirth
        // reward. It is not the bool _adsRevivalChk that Callback sets.
        GameData.Instance._player._adsRivivalChk = 2;
        GameData.Instance._uiMN.PopUPClose();
        GameData.Instance._gm.externalProcess = true;
        GameData.Instance._soundMN.CallEffectSound(0);
        
        Debug.Log(_rewardAvailbleList.Count);
        
        // The game stays paused while the video plays. AdsAdmob waits 0.3 s of real time after the
        // video closes before calling Callback, and LoadingOff there sets timeScale back to 1.
        Time.timeScale = 0;
        if (_admobMN.ChkRewardAds())
        {
            _admobMN.CallRewardAds();
        }
        else
        {
            var functionName =string.Empty;
            var msgOne = Localization.Get("ADS_NOT_READY");
            Debug.Log(Localization.Get("Error_MSG_1"));
            // Picks the popup that the not-ready popup's button reopens; types 4 and 5 reopen
            // nothing.
            switch (_rewardType)
            {
                case 0:
                    functionName = "ReOpenPresent";
                    break;
                case 1:
                    functionName = "ReOpenPresent";
                    break;
                case 2:
                    functionName = "ReOpenPresent";
                    break;
                case (int)RewardType.Revival:
                    functionName = "ReOpenReplay";
                    break;
                case 4:
                    functionName = string.Empty; //리워드 코인 구매 하기
                    break;
                case 5:
                    functionName = string.Empty;
                    break;
            }
            _uiMN.PopUPBox(8, msgOne, _uiMN.gameObject, functionName);
            // The not-ready popup is shown with a type 8 box and a reload is requested, so a later
            // tap may find a video ready.
            _admobMN.RequestRewardBasedVideo(); //admob에서 리로드 해주는 기능이 없음으로 후에 다시 리로드
        }
    }

    // ADmob사에서 Success메시지 날려줬을때 호출되
    public void Callback(int err, string _msg)
    {
        // Unpausing happens first, so the reward popups and the revival continue below run at
        // normal time scale.
        LoadingOff();

        string msgOne = string.Empty;
        sb = new StringBuilder();
        // err 0 means the video was watched to the end, and err 1 means it failed to load or was
        // closed early, as reported by AdsAdmob.
        if (_adsType == 0)
        {
            switch (err)
            {
                case 0:
                    switch (_rewardType)
                    {
                        case 0:
                            Debug.Log(_rewardType + _msg);
                            msgOne = _localizationBuilder.SentenceBuild(Localization.Get("Ads_MSG_1"), rewardCoin.ToString());
                            RewardProcess();
                            _uiMN.PopUPBox(1, msgOne, null, string.Empty);
                            break;
                        case 1:
                            Debug.Log(_rewardType + _msg);
                            msgOne = _localizationBuilder.SentenceBuild(Localization.Get("Ads_MSG_2"));
                            RewardProcess();
                            _uiMN.PopUPBox(1, msgOne, null, string.Empty);
                            break;
                        case 2:
                            Debug.Log(_rewardType + _msg);
                            sb.Append(
                                "Ads viewing was succeeded, You will get 2X point to change Mega Monster at next play.");
                            msgOne = _localizationBuilder.SentenceBuild(Localization.Get("Ads_MSG_3"));
                            RewardProcess();
                            _uiMN.PopUPBox(1, msgOne, null, string.Empty);
                            break;
                        // Revival is granted here rather than in RewardProcess, so no SaveData
                        // runs for it. Setting _adsRevivalChk to true also makes AdsAdmob.CallAds
                        // skip interstitials while the flag stays set.
                        case (int)RewardType.Revival:
                            Debug.Log(_rewardType + _msg);
                            _player.GetAdsRewardInGame();
                            msgOne = Localization.Get("ADS_DODGE_MODE");
                            _uiMN._showAchiveIcon = false;
                            _uiMN.ShowAchievementBox(msgOne, 2f);
                            _player.RevivalContinue(true);
                            GameData.Instance._player._adsRevivalChk = true;
                            break;
                        case 4:
                            msgOne = _localizationBuilder.SentenceBuild(Localization.Get("Ads_MSG_1"),rewardCoin.ToString());
                            RewardProcess();
                            _uiMN.PopUPBox(1, msgOne, null, string.Empty);
                            break;
                        case 5:
                            // rewardCoin is forced to 40 for the pocket reward, whatever value was
                            // set before.
                            rewardCoin = 40;
                            msgOne = _localizationBuilder.SentenceBuild(Localization.Get("Ads_MSG_1"),rewardCoin.ToString());
                            RewardProcess();
                            _uiMN.PopUPBox(1, msgOne, null, string.Empty);
                            break;
                    }

                    break;
                // On failure, the timers for coin, revival and pocket are reset, and for mega
                // monster the UI element is moved back. A revival failure ends the run with
                // DiePlayer, and store coins (4) need no undo.
                case 1: //소스 초기화 시키거나 원래 스택 쌓였던게 있었다면 팝업 등 수정
                    msgOne = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_1"));
                    switch (_rewardType)
                    {
                        case 0:
                            GameData.Instance._timeManager.ResetAdsGoldGiftTime();
                            break;
                        case 1:
                            GameData.Instance._timeManager.ResetAdsRevivalGiftTime();
                            break;
                        case 2:
                            GameData.Instance._uiMN.UITweenPosion(12, false);
                            break;
                        case (int)RewardType.Revival:
                            GameData.Instance._player.DiePlayer();
                            break;
                        case 4:
                            break;
                        case 5:
                            GameData.Instance._timeManager.ResetGiftPocketTime();
                            break;
                    }

                    GameData.Instance._uiMN.PopUPBox(1, msgOne, null, string.Empty);
                    break;
            }
        }
    }


    public bool ChkRewardAds()
    {
        // The result is kept in RewardAdsAvailable so other code can read the last check without
        // calling Admob again.
        RewardAdsAvailable = _admobMN.ChkRewardAds();
        return RewardAdsAvailable;
    }

    // 무료 코인 팩 달라고 할 때 !이건 광고랑 상관없는 무료팩인거임!
    public void GetFreeCoinPocket()
    {
        // These 50 coins are granted without any ad. Clearing _giftPocketChk marks the free pocket
        // as claimed.
        var _giftCoinNum = 50;
        string msgOne = _giftCoinNum + Localization.Get("POPUP_ADS_GOLD");
        _gm.CoinNum(_giftCoinNum);
        _uiMN.PopUPBox(1, msgOne, null, string.Empty);
        _uiMN.UITweenPosion(28, false);
        GameData.Instance._timeManager._giftPocketChk = false;
    }

    //로딩창 on
    public void LoadingOn()
    {
        Time.timeScale = 0;

        GameData.Instance._uiMN.LoadingOn();
    }

    //로딩창 off
    public void LoadingOff()
    {
        Time.timeScale = 1;
        GameData.Instance._uiMN.LoadingOff();
    }

    //보상 지급하는 함수
    public void RewardProcess()
    {
        Debug.Log("동영상 보상 지급 완료.");
        // Coin types add rewardCoin to the player's coins. Rebirth and mega monster set
        // _tmpRebirth and _tmpMaxMon, which carry over to the next play, and show a buff icon.
        // Type 3 is not handled here.
        switch (_rewardType)
        {
            case 0:
                _gm.CoinNum(rewardCoin);
                GameData.Instance._timeManager.ResetAdsGoldGiftTime();
                break;
            case 1: //rebirth를 위한 reward
                _player._tmpRebirth = 1;
                _player._tmpMaxMon = 1;
                _uiMN.OnBurfIcon(0);
                _player._adsRivivalChk = 0;
                GameData.Instance._timeManager.ResetAdsRevivalGiftTime();
                break;
            case 2: //choose mega monster를 위한 reward
                _player._tmpRebirth = 0;
                _player._tmpMaxMon = 2;
                _uiMN.OnBurfIcon(1);
                GameData.Instance._uiMN.UITweenPosion(12, false);
                break;

            //shop에서 받을 수 있는 리워드, 물주머니 보상이라 생각하면 됨
            case 4:
                _gm.CoinNum(rewardCoin);
                break;
            case 5:
                _gm.CoinNum(rewardCoin);
                GameData.Instance._timeManager.ResetGiftPocketTime();
                break;
        }

        // The save runs for every reward type that reaches this method, even for a type with no
        // matching case.
        GameData.Instance.SaveData();
    }

    //strarting 500 coin에서 billing 버튼 클릭시 
    public void RewardCoinPocket()
    {
        // The PopUPBox in CallPocketRewardAd names this method for the popup's button, which leads
        // to the video and then to the type 5 branch of Callback.
        rewardCoin = 40;
        _rewardType = 5;
        ProcessRewardAds();
    }

    //strarting 500 coin에서 billing 버튼 클릭시
    public void RewardCoin()
    {
        rewardCoin = 50;
        _rewardType = 0;
        ProcessRewardAds();
    }
    //스토어에서의 광고 보고, 물 제공
    public void RewardCoinStore()
    {
        // The PopUPBox in CallCoinRewardAds names this method, so the 100 coins are given only
        // after Callback reports that the video was finished.
        rewardCoin = 100;
        _rewardType = 4;
        ProcessRewardAds();
    }

    public void RewardRebirth()
    {
        _rewardType = 1;
        ProcessRewardAds();
    }

    public void RewardMegaMon()
    {
        _rewardType = 2;
        ProcessRewardAds();
    }

    public void PopUpAdsBoxIcon()
    {
        // The ads icon is shown only in the lobby state; in any other state the call does nothing.
        if (GameData.Instance._gm._gameState == GM.GameState.lobby)
        {
            GameData.Instance._uiMN.UITweenPosion(18, true);
        }
    }
}
