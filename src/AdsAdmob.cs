using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps the Google Mobile Ads SDK: one interstitial, one rewarded video and two banners, each
/// reporting results to AdsManager.Callback.
/// </summary>
public class AdsAdmob : MonoBehaviour
{
    private InterstitialAd interstitial;
    public RewardBasedVideoAd rewardBasedVideo;
    public BannerView _bannerView; //하단 베너 광고
    public BannerView _centerBannerView; //중앙 베너 광고
    public AdsManager _adsMN;

    public List<string> _advertiseId = new List<string>();
    public List<string> _adRewardId = new List<string>();
    public List<string> _adBannerId = new List<string>();
    public List<string> _adBannerCenterId = new List<string>();

    private bool rewardBasedEventHandlersSet; //리워드 관련 이벤트 핸들러 1번만 세팅하기 위한 제어값
    private bool rewardChk; //보상 지급 체크하기 위한 variable

    private string text;

    // 어플이 초기 구동시 1회 호출되는 함수
    void Start()
    {
        _adsMN = GameData.Instance._adsManager;
    }

    public void InitAd()
    {
        RequestInterstitial();
        RequestRewardBasedVideo();
        RequestBanner();
    }

    // 전면순위 팝업 광고 요청 함수
    public void RequestInterstitial()
    {
        // Only the first entry of each ad unit id list is ever used; an empty list throws here.
        interstitial = new InterstitialAd(_advertiseId[0]);
        // A new InterstitialAd is built on every request, so handlers are attached to the new
        // object and do not pile up on the old one.
        interstitial.OnAdClosed += EventAdClose; //광고 닫을시 호출되는 이벤트 핸들러 등록해놓아야 함

        interstitial.OnAdOpening += HandleOnAdOpenedInterstitialAd;
        interstitial.OnAdLoaded += HandleOnAdLoadedInterstitialAd;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoadInterstitialAd;
        interstitial.OnAdClosed += HandleOnAdClosedInterstitialAd;

        //테스트용 ID
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .AddTestDevice("c5790a92a27fbc2d53e9b31647ae7004")
            .Build(); //광고 요청

        // Loading is asynchronous; IsLoaded stays false until OnAdLoaded fires.
        interstitial.LoadAd(request); //광고 호출해서 불러오기 
    }

    // 전면순위 팝업 광고 호출 함수
    public void CallAds()
    {
        // Players who bought ad removal skip the interstitial entirely.
        if (GameData.Instance._playerData._adsRemove == false)
        {
            Debug.Log("전면팝업 CallAds" + GameData.Instance._player._adsRevivalChk);
            // No interstitial is shown while the revival flag from a rewarded continue is set.
            if (GameData.Instance._player._adsRevivalChk == false)
            {
                if (interstitial.IsLoaded()) //준비완료시
                {
                    // externalProcess is raised before Show so the game knows an ad has taken over
                    // the screen.
                    GameData.Instance._gm.externalProcess = true;
                    interstitial.Show(); //광고 보여줌
                }
                else //그렇지 않은 경우
                {
                    // When nothing is loaded, this call shows nothing and only queues a load for
                    // the next attempt.
                    RequestInterstitial(); //광고 다시 요청 
                }
            }
        }
    }

    // 리워드 광고 리로드 함수 => 이게 그 동영상광고 요청하는거임 동영상 보기하고 싶을때 requestad해서 광고 준비하고 reward버튼 할대 리워드광고 보여주면 됨
    public void RequestRewardBasedVideo()
    {
        string adUnitId = _adRewardId[0];
        // RewardBasedVideoAd is a shared singleton, so every reload reuses the same object.
        rewardBasedVideo =
            RewardBasedVideoAd.Instance;
        AdRequest request = new AdRequest.Builder().Build(); //request새로생성해
        rewardBasedVideo.LoadAd(request, adUnitId); //이 때 ad request준비해
        // Because the instance is shared, handlers are attached only once; attaching them on every
        // reload would fire each callback several times.
        if (!rewardBasedEventHandlersSet) //리워드 기본 핸들러 생성
        {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            rewardBasedEventHandlersSet = true;
        }
    }

    // 베너 광고 요청 함수
    public void RequestBanner()
    {
        string adUnitId = _adBannerId[0];
        _bannerView = new BannerView(adUnitId, new AdSize(350, 40), AdPosition.Bottom); //(광고유닛이디, 지정사이즈, 표시위치)
        _bannerView.OnAdLoaded += HandleOnAdLoaded;
        _bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        _bannerView.OnAdOpening += HandleOnAdOpened;
        _bannerView.OnAdClosed += HandleOnAdClosed;
        _bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        AdRequest request = new AdRequest.Builder().Build(); //여기도 testID넣을 수 있음
        _bannerView.LoadAd(request); //광고 호출해서 불러오기 
        // The banner is loaded hidden and appears only through BottomBannerShow.
        _bannerView.Hide();
    }

    // 하단 베너 광고 보이도록하는 함수-기본 표시 세팅
    public void BottomBannerShow()
    {
        // Ad-removal buyers never get the bottom banner shown, although it is still loaded.
        if (GameData.Instance._playerData._adsRemove == false)
        {
            _bannerView.Show();
            Debug.Log("베너 보여주기");
        }
    }

    // 하단 베너 광고 숨기는 함수-기본 표시 세팅 //hide함
    public void BottomBannerHide()
    {
        _bannerView.Hide();
    }

    public void RequestCenterBanner()
    {
        string adUnitId = _adBannerCenterId[0];

        _centerBannerView = new BannerView(adUnitId, new AdSize(200, 175), AdPosition.Center);
        _centerBannerView.OnAdLoaded += HandleOnAdLoaded;
        _centerBannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        _centerBannerView.OnAdOpening += HandleOnAdOpened;
        _centerBannerView.OnAdClosed += HandleOnAdClosed;
        _centerBannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        AdRequest request = new AdRequest.Builder().Build();
        _centerBannerView.LoadAd(request);
        _centerBannerView.Hide();
    }

    public void BannerCenterShow()
    {
    }

    public void BannerCenterHide()
    {
        _centerBannerView.Hide();
    }

    public void BannerCenterDestroy()
    {
    }

    // 동영상 광고 최종 호출 함수
    public void CallRewardAds()
    {
        Debug.Log("Admob Ads Start");
        // When no video is ready, the manager is told at once with error code 1 so its failure
        // branch runs.
        if (rewardBasedVideo.IsLoaded())
        {
            GameData.Instance._gm.externalProcess = true;
            rewardBasedVideo.Show();
        }
        else //실패 시 소스
        {
            _adsMN.Callback(1, "Failed to load Admob ads.");
        }
    }

    public bool ChkAds()
    {
        if (interstitial != null)
        {
            return interstitial.IsLoaded();
        }

        return false;
    }

    public bool ChkRewardAds()
    {
        if (rewardBasedVideo != null)
        {
            return rewardBasedVideo.IsLoaded();
        }

        return false;
    }

    public void AdsClose()
    {
    }


    public void EventAdClose(object sender, EventArgs args)
    {
    }

    #region 리워드 동영상 관련 핸들러 

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("Admob reward Loaded");
    }

    // 전면순위 팝업 광고 처럼 load 실패할 시 호출되는 핸들러
    public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs args)
    {
        Debug.Log("Admob reward Loaded faield");
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        // The reward flag is cleared at open so a reward from an earlier video cannot carry over.
        rewardChk = false;
    }

    // 동영상 광고 play이벤트 발생 시 호출
    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    // 동영상 실행시키고 끝까지 모두 플레이했을 시 호출됨
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // Set only when the SDK grants the reward; RewardCall reads it after the close event.
        rewardChk = true;
        Debug.Log("HandleRewardBasedVideoRewarded.");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        Debug.Log("HandleRewardBasedVideoClosed");
        text = args.ToString();
        GameData.Instance._gm.externalProcess = true;
        // The close event can arrive before the rewarded event, so the outcome is read in a
        // coroutine after a short delay.
        StartCoroutine(RewardCall());
    }

    private IEnumerator RewardCall()
    {
        // Realtime wait, because Time.timeScale is 0 while the ad runs and a scaled wait would
        // never end.
        yield return new WaitForSecondsRealtime(0.3f);
        if (rewardChk) //광고 끝까지 봤을 때
        {
            // Code 0 means the video was watched to the end, code 1 that it was skipped or failed.
            _adsMN.Callback(0, text);
        }
        else //광고 끝까지 못 봤을 때
        {
            _adsMN.Callback(1, text);
        }

        // The video is reloaded after every close so the next reward request finds one ready.
        RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        // Leaving the app also starts a reload so a video is ready for the next request.
        RequestRewardBasedVideo(); //다시 광고 요청 함수 불러야함 꼭! 다음 광고보려할때를 위해서
        GameData.Instance._gm.externalProcess = true;
    }

    #endregion

    // 전면순위 팝업 관련 핸들러 

    //로딩 성공시 함수 
    public void HandleOnAdLoadedInterstitialAd(object sender, EventArgs args)
    {
        Debug.Log("HandleOnAdLoadedInterstitialAd");
    }

    //로딩 실패시 함수
    public void HandleOnAdFailedToLoadInterstitialAd(object sender, EventArgs args)
    {
        Debug.Log("HandleOnAdFailedToLoadInterstitialAd");
    }

    public void HandleOnAdOpenedInterstitialAd(object sender, EventArgs args)
    {
        Debug.Log("HandleOnAdOpenedInterstitialAd");
    }

    //전면순위팝업 닫을 시 호출되는 이벤트 핸들러 => 다시 팝업 지연 시간 설정
    public void HandleOnAdClosedInterstitialAd(object sender, EventArgs args)
    {
        GameData.Instance._gm.externalProcess = true;
        // The reload is delayed by a realtime 0.3 seconds after the popup closes.
        StartCoroutine(LoadAds());
        Debug.Log("HandleOnAdClosedInterstitialAd");
    }

    private IEnumerator LoadAds() //0.3초 후 호출
    {
        GameData.Instance._uiMN.PopUPClose();
        yield return new WaitForSecondsRealtime(0.3f);
        RequestInterstitial();
    }

    public void HandleOnAdLeavingApplicationInterstitialAd(object sender, EventArgs args)
    {
        Debug.Log("HandleOnAdLeavingApplicationInterstitialAd");
    }

    #region 베너 핸들러 

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");
    }


    public void HandleOnAdFailedToLoad(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");
    }


    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");
    }


    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");
    }


    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        Debug.Log("OnAdLoaded event received.");
    }

    #endregion
}
