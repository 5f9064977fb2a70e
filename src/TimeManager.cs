using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Counts down the rewarded-ad timer once per second and carries the gift, revival and gift-pocket
/// timers across sessions using the saved last play time.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public double _totalPlayTime; // 게임 플레이 시간

    public bool _useTime;
    public float _adsMonsterGiftTimer; //몬스터 구입시 광고보고 보상 사용 시간

    public float _timer1;
    public float _timer1Lim;

    public float _timer10Lim;

    public float _adsGiftTimer; //광고보고 보상을 출력해줄 시간
    public bool _giftChk; //받을수 있는 상태인지 체크

    public int _discountTimer; //접속 종료시 시간 경과를 체크할 용도

	public float _giftPocketTimerLimit;
	public bool _giftPocketChk; //선물 보따리 열어준 UI가 사용중인지 체크

    private bool _firstGiftGiven;

    public long _deltaTime;
    public StringBuilder sb = new StringBuilder();
    public TimeSpan _detaTimeSpan = new TimeSpan();
	public int _tempPocketTimer;

    private void Awake()
    {
        GameData.Instance._timeManager = this;
    }

	void Start()
	{
    }

    public void SetInit()
    {
        _useTime = true;
        Debug.Log("같은날 체크 " + ChkToday());
		AdsTimerReset();
    }

	/// <summary>
	/// 광고 보고 이벤트는 현재 시간으로 날짜로 체크해서 하루 지나면 초기화
	/// </summary>
    public void ResetDailyReaward()
    {
        GameData.Instance._playerData._adsTimer = 0;
        CheckAdsTimer();
    }

    public void CheckAdsTimer()
    {
        if (GameData.Instance._playerData._adsTimer != 0) // 0이면 pass
        {

            // Subtracts the time spent offline (set by ChkToday) from the remaining ad timer,
            // clamping at zero.
            double adsTimer = GameData.Instance._playerData._adsTimer - _detaTimeSpan.TotalSeconds;

            if (adsTimer < 0d)
            {
                GameData.Instance._playerData._adsTimer = 0;
                GameData.Instance._uiMN._inGameLabelUI[14].text = string.Empty; //0이면 보상광고 알림 UI를 보여줌
            }
            else
            {
                GameData.Instance._playerData._adsTimer = adsTimer;
            }
            Debug.Log(adsTimer);
        }
        AdsTimerChk();
    }

    void Update ()
    {
        if (_useTime)
        {

            // _timer1 accumulates frame time until it passes _timer1Lim; the per-second work below
            // then runs once and the timer restarts.
            if (_timer1 > _timer1Lim) //1초 체크시간
            {
                if (GameData.Instance._playerData._adsTimer > 0 && !_giftChk)
                {
                    AdsTimerChk();
					_timer10Lim++;
                }

                // Adds the accumulated time, which is slightly over _timer1Lim, not exactly one
                // second.
                GameData.Instance._playerData._totalPlayTime += _timer1;

                _timer1 = 0; // 1초 타이머 초기화

				if(_timer10Lim >= _adsGiftTimer) //타이머가 이벤트 타이머의 시간 넘어가면
                {
                    _timer10Lim = 0;
                    if (GameData.Instance._gm._gameState == GM.GameState.lobby)
                    {
                        if (GameData.Instance._adsManager.ChkRewardAds() && !_giftChk)
                        {
                            GameData.Instance._timeManager.AdsTimerReset();
                        }
                    }
                }
				AdsGiftTimerChk();
			}
            else
            {
                // Falls back to unscaled time when paused so countdowns keep running with
                // timeScale 0.
                float deltaTime = Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
                _timer1 += deltaTime;
            }
        }
    }

	//선물받기 새로 할당하는 함수
    public void AdsTimerReset()
    {
        // The first call only marks the gift available and sets _firstGiftGiven; later calls roll
        // a new 60 to 119 second wait, as the int Range excludes the max.
        if (_firstGiftGiven)
        {
            _adsGiftTimer = UnityEngine.Random.Range(60, 120); // 60~120초
            GameData.Instance._playerData._adsTimer = _adsGiftTimer; //광고보기 타이머에 값 할당
            _giftChk = false;
        }
        else
        {
            GameData.Instance._playerData._adsTimer = 0;
            _giftChk = true;
            _firstGiftGiven = true;
        }
    }

	//광고 타이머가 갱신되었는지 체크
    public void AdsTimerChk()
    {
        if (GameData.Instance._playerData._adsTimer != 0) // 보상광고 시간 잔존 확인
        {
            int remainSec = (int)GameData.Instance._playerData._adsTimer; // 광고보상 UI 텍스트 갱신

            sb = new StringBuilder();
            // Formats seconds as mm:ss; e.g. 95 gives 01:35.
            int min = remainSec / 60;
            int sec = remainSec % 60;
            sb.Append(min.ToString("00"));
            sb.Append(":");
            sb.Append(sec.ToString("00"));
            if (!_giftChk) // 광고보상이 가능하지 않은 상태
            {
                GameData.Instance._uiMN._inGameLabelUI[14].text = sb.ToString();
            }
            else //광고 보상 가능하지 않은 상태의 UI 초기화
            {
                GameData.Instance._uiMN._inGameLabelUI[14].text = string.Empty; //0이면 보상광고 알림 UI를 보여줌
            }


            GameData.Instance._playerData._adsTimer -= 1;
            // Stops at 1, not 0, then shows the ad box icon and marks the gift available.
            if (GameData.Instance._playerData._adsTimer <= 1)
            {
                GameData.Instance._playerData._adsTimer = 0;
                GameData.Instance._uiMN._inGameLabelUI[14].text = string.Empty;
                GameData.Instance._adsManager.PopUpAdsBoxIcon();
                _giftChk = true;
            }
        }
		else
		{
			if(_giftChk)
			{
				GameData.Instance._adsManager.PopUpAdsBoxIcon(); //광고보기 아이콘 활성화

			}
		}
    }

	/// <summary>
	/// 오늘 게임 담당 함수
	/// </summary>
	/// <returns></returns>
    public bool ChkToday()
    {
        bool isNewDay = false;
        // A zero saved time means no previous session: ten daily store ads are granted, offline
        // time is zero and it counts as a new day.
        if(GameData.Instance._playerData._lastPlayTime > 0)
        {
			long quitTime = GameData.Instance._playerData._lastPlayTime; 

			TimeSpan lastTimeSpan = new TimeSpan(quitTime); //저장한 날짜
			
			long currentTime = DateTime.UtcNow.Ticks;

			TimeSpan currentTimeSpan = new TimeSpan(currentTime);
			_deltaTime = currentTime - quitTime; // 게임 종료 후 경과시간

			_detaTimeSpan = new TimeSpan(_deltaTime);
			// Compares whole days since tick zero in UTC, so the day changes at UTC midnight, not
			// local midnight.
			if ((int)lastTimeSpan.TotalDays != (int)currentTimeSpan.TotalDays)
			{
				isNewDay = true; // 다르면 true
			}
			else
			{
				isNewDay = false; // 같으면 false
			}
            return isNewDay;
        } else
        {
            Debug.Log("It's First Play");
            GameData.Instance._playerData._dailyStoreAdsCount = 10;
            _detaTimeSpan = new TimeSpan(0);
            return true;
        }

    }

    public void InitGiftAdsTimer()
    {
        // 마지막 플레이가 다른 날이면 스토어 광고 횟수를 다시 채운다.
        if (ChkToday())
        {
            GameData.Instance._playerData._dailyStoreAdsCount = 10;
        }
        long currentTime = DateTime.UtcNow.Ticks;
        long deltaTime = currentTime - GameData.Instance._playerData._lastPlayTime;

        TimeSpan detaTimeSpan = new TimeSpan(deltaTime);
        Debug.Log("변경된 시간 " + (int)detaTimeSpan.TotalSeconds);


        // Subtracts whole offline seconds from each saved timer, then clamps them at zero.
        GameData.Instance._playerData._adsGiftGoldTimer -= (int)detaTimeSpan.TotalSeconds;
        GameData.Instance._playerData._adsGiftRevivalTimer -= (int)detaTimeSpan.TotalSeconds;
        GameData.Instance._playerData._giftPocketTimer -= (int)detaTimeSpan.TotalSeconds;

		if(GameData.Instance._playerData._adsGiftGoldTimer <= 0)
		{
			GameData.Instance._playerData._adsGiftGoldTimer = 0;
		}
		if(GameData.Instance._playerData._adsGiftRevivalTimer <= 0)
		{
			GameData.Instance._playerData._adsGiftRevivalTimer = 0;
		}
		if(GameData.Instance._playerData._giftPocketTimer <= 0)
		{
			GameData.Instance._playerData._giftPocketTimer = 0;
		}

		if (GameData.Instance._gm._gameState == GM.GameState.lobby)
        {
            GameData.Instance._uiMN.GiftAdsTimerUI();
            GameData.Instance._uiMN.GiftPocket();
        }
    }

	/// <summary>
	/// 보상 광고를 얻을 수 있는 타이머 UI 체크
	/// </summary>
    public void AdsGiftTimerChk()
    {
        if (GameData.Instance._playerData._adsGiftGoldTimer > 0)
        {
            // Subtracts _discountTimer once per tick of Update's per-second block.
            GameData.Instance._playerData._adsGiftGoldTimer -= _discountTimer;
        }
        else
        {
            GameData.Instance._playerData._adsGiftGoldTimer = 0;
        }

        if (GameData.Instance._playerData._adsGiftRevivalTimer > 0)
        {
            GameData.Instance._playerData._adsGiftRevivalTimer -= _discountTimer;
        }
        else
        {
            GameData.Instance._playerData._adsGiftRevivalTimer = 0;
        }

		if (GameData.Instance._playerData._giftPocketTimer > 0)
		{
			GameData.Instance._playerData._giftPocketTimer -= _discountTimer;
		}
		else if(!_giftPocketChk) // 시간이 다 됐으니 활성화
		{
			GameData.Instance._playerData._giftPocketTimer = 0;
			GameData.Instance._uiMN.GiftPocket();
		}
		_tempPocketTimer = GameData.Instance._playerData._giftPocketTimer;

		if (GameData.Instance._uiMN._uiObj[8].activeInHierarchy)
        {
            GameData.Instance._uiMN.GiftAdsTimerUI();
        }
    }

	//광고에 보상 받기 누르고나서 일정시간초 다시 카운팅
    public void ResetAdsGoldGiftTime()
    {
        // 10800 seconds is 3 hours.
        GameData.Instance._playerData._adsGiftGoldTimer = 10800; // 3시간
        GameData.Instance._uiMN.GiftAdsTimerUI();
        GameData.Instance._uiMN.UITweenPosion(12, false);
    }

    public void ResetAdsRevivalGiftTime()
    {
        GameData.Instance._playerData._adsGiftRevivalTimer = 10800; // 3시간
        GameData.Instance._uiMN.GiftAdsTimerUI();
        GameData.Instance._uiMN.UITweenPosion(12, false);
    }

	public void ResetGiftPocketTime()
	{
		// 1200 seconds is 20 minutes.
		GameData.Instance._playerData._giftPocketTimer = 1200; // 20분
		GameData.Instance._uiMN.GiftPocket();

	}
}
