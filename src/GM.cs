/*
 * Drives the game's lifecycle from one scene object. On Awake it registers itself in the GameData
 * singleton and picks the localization language, and Start runs a coroutine chain that loads saved
 * data, monster data and service setup before opening the lobby or starting the tutorial. Update
 * acts on _gameState each frame, timing initialization against a limit and timing play while in
 * game. A run goes through GameStartStateChange, then GameStateChangeInGame, then
 * GameEndStateChange, which tallies the score, clears spawned objects and saves. Almost all work
 * is delegated to managers reached through GameData.Instance, so those must be assigned before
 * these calls reach them.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class GM : MonoBehaviour
{
    /// <summary>
    /// States read by Update; only initialization and inGame do per-frame work there, and failed
    /// only sets a one-time flag.
    /// </summary>
    public enum GameState
    {
        initialization, //게임 초기화
        lobby,          //로비입성
        inGame,         //게임 중
        pause,          //일시정지
        failed,         //오류로 인한 재초기화 상황
        tutorial,        //Tutorial On
        store
    }

    /// <summary>
    /// A non-empty value overrides the detected system language in SetLanguage, so with this
    /// "English" default the device language is used only if the field is cleared, for example in
    /// the Inspector.
    /// </summary>
    public string _languageSetting = "English";           //Default 영어
    public GameState _gameState = GameState.initialization;
    /// <summary>
    /// Zero means loading succeeded; LoadGameData sets 2 when the save fails to load and 8 when
    /// monster data fails, and LoadGameDataDone branches on this value.
    /// </summary>
    public int _errIndex = 0;                           //데이터 초기화 에러가 있을 경우
    public List<GameObject> _enemyObj = new List<GameObject>();
    public List<GameObject> _itemObj = new List<GameObject>();

    public float _minRespawnTime;
    public float _maxRespawnTime;

    public int _biteNum = 0;            //먹은 갯수    

    public int _playCount;              //광고 호출을 위한 확인용
    public int _adsRivialCount;
    public int _totalPlayCount;     //학살자 팜플렛 오픈 체크용
    public int _totalSmashCount;
    public bool _isApplyParameter;

    //퍼포먼스 - 성능
    public bool _perfomanceState;

    public bool externalProcess = false;
    //일정시간 로딩이 걸림 (약 3분)
    public float _timerForInit;                         //초기화중인 취합시간
    /// <summary>
    /// Seconds of initialization allowed before Update moves _gameState to failed; 180 means three
    /// minutes of accumulated frame time.
    /// </summary>
    private float _timerForInitLim = 180;
    /// <summary>
    /// Makes the body of the failed branch in Update run only once.
    /// </summary>
    private bool _failedChk = false;

    /// <summary>
    /// Grows only while inGame and outside the tutorial; InitGMData sets it back to 0 at the start
    /// of each run.
    /// </summary>
    public float _timerForPlay = 0;                     //인게임 일정시간 계산

    /// <summary>
    /// When set, the next Update calls CoinGet, which adds 1000 coins and clears the flag, so each
    /// set grants coins once.
    /// </summary>
    public bool _coinGet;

    /// <summary>
    /// Multiplier for the review threshold in ScoreApply: a prompt needs more than 10 times this
    /// many counted games, and the value grows by one after each prompt.
    /// </summary>
    public int _playCountNum = 1;       //리뷰 요청 1 - > 2 -> 4로 증가

    /// <summary>
    /// Games counted since the last review prompt; it is reset to zero when the prompt opens.
    /// </summary>
    public int _playReviewCount = 0;    //리뷰요청 n게임 이후 요청

    /// <summary>
    /// PNG bytes of the last capture, also written to the file at destination.
    /// </summary>
    public byte[] screenshot;
    public string destination = string.Empty;
    public Texture2D tex;

    /// <summary>
    /// Awake runs before any Start in the loaded scene, so other components' Start methods can
    /// already reach this GM through GameData.Instance.
    /// </summary>
    private void Awake()
    {
        GameData.Instance._gm = this;
        SetLanguage();
    }

    private void Start()
    {
        // Runs the whole load sequence as a coroutine so loading messages and waits can appear
        // between the steps.
        StartCoroutine(LoadGameDataTry());
    }

    //System 언어 적용
    public void SetLanguage() 
    {
        string lang = "English";

        Debug.Log("시스템 언어 " + Application.systemLanguage);
        // Maps the device language to a localization name; languages not listed fall back to
        // English.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.Korean : lang = "Korean";
                break;
            case SystemLanguage.English : lang = "English";
                break;
            case SystemLanguage.Japanese : lang = "Japanese";
                break;
            case SystemLanguage.French : lang = "French";
                break;
            case SystemLanguage.Spanish : lang = "Spanish";
                break;
            case SystemLanguage.Portuguese : lang = "Portuguese";
                break;
            case SystemLanguage.ChineseSimplified : lang = "ChineseSimplified";
                break;
            default : lang = "English";
                break;    
        }

        // Any non-empty setting wins over the detected language.
        if(_languageSetting.Length > 0 )
        {
            lang = _languageSetting;
        }
        Debug.Log("Set Language " + lang);
        Localization.language = lang;              
    }

    /// <summary>
    /// Applies localized fonts first, waits for LoadGameData to finish every step, then hands the
    /// outcome, held in _errIndex, to LoadGameDataDone.
    /// </summary>
    public IEnumerator LoadGameDataTry()
    {
        Debug.Log("/////데이터 초기화 시작.....");

        GameData.Instance._uiMN.FontLabelLocalization();

        yield return StartCoroutine(LoadGameData());

        LoadGameDataDone();        
    }

    public void LoadGameDataDone()
    {
        //데이터 초기화 완료는 처음위치로
        if (_errIndex == 0)
        {
            // Success path: CloseLoadingPanel is started but not awaited, so the setup calls below
            // all run in this same frame while the panel waits on its own delays, and the final
            // SaveData gives a first run its save file.
            GameData.Instance._uiMN.
                SetLoadingMSG(GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOADING_INITIALIZATION_FIN")));

            StartCoroutine(CloseLoadingPanel());

            GameData.Instance._uiMN.ApplyDataAccept();      //기본 로드 완료 적용
            GameData.Instance._soundMN.AudioBgmChk();       //로드파일을 통한 사운드 적용

            //데이터 로드 완료 후 광고 Start
            GameData.Instance._adsManager.InitAds();
            //게임 첫 시작시 결제 내역 Restore
            GameData.Instance._purchaseMN.AndroidRestorePurchaseChk();

            GameData.Instance._backKeyHandeler.BackKeyInit();

            GameData.Instance.SaveData();
        }
        else
        {
            // Failure path: shows the error text on the loading label and in a popup, then marks
            // the state as failed.
            Debug.Log(_errIndex);
            GameData.Instance._uiMN.SetLoadingMSG(GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_2")));
            GameData.Instance._uiMN.PopUPBox(1, GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("Error_MSG_2")), null,string.Empty);
            _gameState = GameState.failed;
        }
    }

    //초기화에 관련된 Data Setting
    public void ApplyLoadData() 
    {
        // Copies the lifetime counters from the loaded save into this component's fields.
        _totalSmashCount = GameData.Instance._playerData._accumulationCount;
        _totalPlayCount = GameData.Instance._playerData._totalPlayCount;        
    }
        
    /// <summary>
    /// Runs the load steps once, in order; the while loop ends after a single pass because chkDone
    /// is set true at its end. Later steps still run after a failure, and if both data loads fail,
    /// _errIndex ends at 8.
    /// </summary>
    public IEnumerator LoadGameData()
    {
        bool chkDone = false;
        while (!chkDone)
        {
            GameData.Instance._uiMN.SetLoadingMSG(GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOADING_LOCALDATA")));            
            // Waits for GameData.LoadData, which sets _loadChkInit.
            yield return StartCoroutine(GameData.Instance.LoadData());            
            Debug.Log("////Data Load Proecess Done////");

            //데이터 초기화 실패, 최신버전 업데이트 여부, 서버접속 장애등 강제 종료 필요
            if (!GameData.Instance._loadChkInit)
            {
                _errIndex = 2;
                chkDone = true;
            }
            else
            {
                //데이터가 변형될 경우를 대비함
                if (GameData.Instance._playerData._nowMapNum > GameData.Instance._monsterUI._mapList.Count - 1)
                {
                    // A saved map index past the end of the map list is reset to 0 before SetTheme
                    // uses it; with 3 maps, a saved 5 becomes 0 while a saved 2 is kept.
                    GameData.Instance._playerData._nowMapNum = 0;
                }
                GameData.Instance._stageMN.SetTheme(GameData.Instance._playerData._nowMapNum);
            }
            // Gives each loading message half a second on screen before the next step.
            yield return new WaitForSeconds(0.5f);

            GameData.Instance._uiMN.SetLoadingMSG(GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOADING_MONSTERDATA")));
            yield return StartCoroutine(GameData.Instance._loadingMonster.LoadInfo());
            Debug.Log("////Monster Data Load Proecess Done////");
            //Monster 데이터 로드 실패시
            if (!GameData.Instance._loadingMonster._loadMonsterChk)
            {
                _errIndex = 8;
                chkDone = true;
            }

            yield return new WaitForSeconds(0.5f);

            GameData.Instance._uiMN.SetLoadingMSG(GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("LOADING_NETWORKCHK")));
            // The service setup calls that follow are spaced one second apart, and their results
            // are not checked here.
            GameData.Instance._socialMN.SocialChk();

            yield return new WaitForSeconds(1);

            GameData.Instance._timeManager.InitGiftAdsTimer();

            yield return new WaitForSeconds(1);

            GameData.Instance._firebaseMN.InitFirebase();

            yield return new WaitForSeconds(1);

            GameData.Instance._kochavaMN.InitKochava();

            Debug.Log("////Social Login Check Proecess Done////");

            chkDone = true;
        }
        // Callers read _errIndex from the field, not from this yielded value.
        yield return _errIndex;
    }

    /// <summary>
    /// Waits 5 seconds before fading the loading panel, then 1 more before routing. A true
    /// _tutorialChk opens the lobby and sets the lobby state; false starts the tutorial and leaves
    /// _gameState unchanged here.
    /// </summary>
    public IEnumerator CloseLoadingPanel()
    {
        yield return new WaitForSeconds(5.0f);
        GameData.Instance._uiMN.AlphaLoadingMSG();
        GameData.Instance._uiMN.LoadingPanelAlpha();
        //Loading 창 닫힘과 동시에 OpositeMove 실행
        GameData.Instance._uiMN.RunMonstersForDone();

        yield return new WaitForSeconds(1.0f);

        Debug.Log("튜토리얼 " + GameData.Instance._playerData._tutorialChk);

        //튜토리얼 모드 체크
        if (GameData.Instance._playerData._tutorialChk)
        {
            StartCoroutine(GameData.Instance._uiMN.UIChangeForOpenLobby());            
            _gameState = GameState.lobby;
        }
        else
        {
            GameData.Instance._tutorialMN.StartTutorial();
        }
    }

    /// <summary>
    /// Per-frame dispatch on _gameState; the coin grant check runs before it in every state.
    /// </summary>
    private void Update()
    {
        if(_coinGet)
        {
            CoinGet();
        }
        switch (_gameState)
        {
            case GameState.initialization:
                // Initialization becomes failed once IsInitFailed reports that the time limit has
                // passed.
                if (IsInitFailed())
                {
                    _gameState = GameState.failed;
                }                
                break;
            case GameState.lobby:                                  
                break;

            case GameState.inGame:
                // Tutorial play does not count toward _timerForPlay.
                if(!GameData.Instance._tutorialMN._isTutorial)
                _timerForPlay += Time.deltaTime;                
                break;

            case GameState.pause:                                    
                break;

            case GameState.failed:
                if (!_failedChk)
                {                    
                    _failedChk = true;
                }                
                break;

            case GameState.tutorial:                                
                break;
        }
    }

    /// <summary>
    /// Adds this frame's time on each call and reports true once the total exceeds
    /// _timerForInitLim; nothing here resets the total, so once true it stays true.
    /// </summary>
    public bool IsInitFailed()
    {        
        //퍼즈인 경우 Time.timeScale이 0이므로 unscaledDeltaTime로 측정함

        _timerForInit += Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
        if (_timerForInit > _timerForInitLim)
        {
            return true;
        }
        return false;
    }


    /// <summary>
    /// Refreshes GameData._internetState and logs the result.
    /// </summary>
    public IEnumerator InternetAccesssForStart()
    {
        //인터넷연결 체크
        yield return StartCoroutine(InternetStatus());
        Debug.Log("InterNetChk " + GameData.Instance._internetState);
    }

    /// <summary>
    /// Checks only the device's reachability setting; any value other than NotReachable counts as
    /// online.
    /// </summary>
    public IEnumerator InternetStatus()
    {
        Debug.Log("InternetAccess Chk " + Application.internetReachability);
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            GameData.Instance._internetState = true;
        }
        else
        {            
            GameData.Instance._internetState = false;
        }
        yield return null;
    }

    //게임 진행 시 데이터 초기화
    public void InitGMData()
    {
        // Per-run reset before play: bites, play timer, enemy size and skill, enemy timer and the
        // bite label return to their starting values, then the player's monster data is synced and
        // its play count is incremented.
        _timerForPlay = 0;
        _biteNum = 0;
        GameData.Instance._enemyMN._enemySize = 1;
        GameData.Instance._enemyMN._enemySkill = false ;
        GameData.Instance._stageMN._timerForEnemy = 0;
        GameData.Instance._uiMN.BiteNum(0);
        //Data 정보와 동기화
        GameData.Instance._player.SetSaveMonsterData();
        GameData.Instance._player._nowSaveData._totalPlayCount++;     
        GameData.Instance._stageMN.SetInit();
    }


    /// <summary>
    /// Destroys every enemy and item object tracked by the enemy manager, then empties those lists
    /// so the next run starts with none.
    /// </summary>
    public void RemoveAllEnemy() 
    {
        for ( int i = 0 ; i < GameData.Instance._enemyMN._existEnemyObj.Count ; i++)
        {
            Destroy(GameData.Instance._enemyMN._existEnemyObj[i]);
        }
        GameData.Instance._enemyMN._existEnemyObj.Clear();
        GameData.Instance._gm._enemyObj.Clear();

        for (int i = 0; i < GameData.Instance._enemyMN._existItemObj.Count; i++)
        {
            Destroy(GameData.Instance._enemyMN._existItemObj[i]);
        }
        GameData.Instance._enemyMN._existItemObj.Clear();
        GameData.Instance._gm._enemyObj.Clear();
    }

    public void GameEndEvent()
    {        
        GameEndStateChange();
    }

    /// <summary>
    /// Runs only outside the tutorial and when ads have not been removed.
    /// </summary>
    public void AdvertiseShow()
    {
        if(!GameData.Instance._tutorialMN._isTutorial && !GameData.Instance._playerData._adsRemove)
        {            
            //모두 광고없이 그냥 게임 실행                        
            _playCount++;
            _playCount = 0;
        }
    }


    //Bite갯수에 따른 기록및 점수 계산
    public void ScoreApply()
    {
        //데이터 기록적용 용도
        GameData.Instance._playerData._totalPlayCount++;
        // Along with the play count above, adds this run's bites to the lifetime smash total.
        GameData.Instance._playerData._accumulationCount += _biteNum;

        // The overall best is checked and updated before the per-theme best below.
        CheckBestScore();

        GameData.Instance._byteCount = _biteNum;

        // Saves restored without this list get eight zero entries, one per theme index;
        // _nowSelectThemeNum must be below the list count or the lookup throws.
        if(GameData.Instance._playerData._themeBestScore == null)
        {
            GameData.Instance._playerData._themeBestScore = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0 };
        }
        Debug.Log(GameData.Instance._playerData._themeBestScore[GameData.Instance._stageMN._nowSelectThemeNum]);
        // Only a strictly higher score replaces the theme best, updates label 2 and submits to the
        // leaderboard; an equal score changes nothing.
        if (_biteNum > GameData.Instance._playerData._themeBestScore[GameData.Instance._stageMN._nowSelectThemeNum])
        {
            GameData.Instance._uiMN._inGameLabelUI[2].text = _biteNum.ToString();
            GameData.Instance._playerData._themeBestScore[GameData.Instance._stageMN._nowSelectThemeNum] = _biteNum;
            GameData.Instance._socialMN.UpdateLeaderBoard(_biteNum);
        }
        Debug.Log(PlayerPrefs.HasKey("GameReview"));
        // Once the GameReview key exists in PlayerPrefs, no more games are counted toward a
        // prompt.
        if (!PlayerPrefs.HasKey("GameReview"))
        {
            //n회 이상 반복시 리뷰 요청
            if (_playReviewCount > 10 * _playCountNum)
            {
                // Example: with _playCountNum 1 the counter must reach 11, and then a prompt opens
                // only if more than 10 games are recorded. Afterwards the counter restarts, and
                // with _playCountNum 2 it must reach 21. While the recorded total stays at 10 or
                // less, the counter stops incrementing.
                if (GameData.Instance._playerData._totalPlayCount > 10)
                {
                    _playCountNum++;
                    _playReviewCount = 0;
                    GameData.Instance._socialMN.OpenAppStore();
                }
            }
            else
            {
                _playReviewCount++;
            }
        }
    }

    /// <summary>
    /// A bite count above the stored best becomes the new best and updates label 22. A screenshot
    /// popup follows only when the popup option is on and the score is above 10; otherwise
    /// achievements are allowed to show.
    /// </summary>
    public void CheckBestScore()
    {
        if (CheckBestScoreImmediate(_biteNum))
        {
            GameData.Instance._playerData._bestByteCount = _biteNum;
            GameData.Instance._uiMN._inGameLabelUI[22].text = GameData.Instance._playerData._bestByteCount.ToString();

            Debug.Log("기록경신");
            if (GameData.Instance._playerData._bestScorePopup && _biteNum > 10)
            {
                StartCoroutine(ChangeUIForScreenShot());
            }
            else
            {
                GameData.Instance._achievementMN._isCanShowingAchievement = true;
            }
        }
        else
        {
            GameData.Instance._achievementMN._isCanShowingAchievement = true;
        }
    }

    /// <summary>
    /// The comparison is strict, so tying the best is not a new record.
    /// </summary>
    public bool CheckBestScoreImmediate(int num)
    {
        return num > GameData.Instance._playerData._bestByteCount;
    }


    /// <summary>
    /// Copies the Inspector respawn range into the enemy manager and clears the pending flag.
    /// </summary>
    void PrameterAccept() 
    {
        GameData.Instance._enemyMN._minRespawnTime = _minRespawnTime;
        GameData.Instance._enemyMN._maxRespawnTime = _maxRespawnTime;        
        _isApplyParameter = false;
    }

    /// <summary>
    /// Resets run data, sets up the player with the saved monster and starts the UI transition;
    /// this method does not change _gameState, which GameStateChangeInGame sets to inGame.
    /// </summary>
    public void GameStartStateChange()
    {        
        InitGMData();
        GameData.Instance._player.InitPlayerState(GameData.Instance._playerData._nowMonster);                      

        StartCoroutine(GameData.Instance._uiMN.UIChangeForGame());

        GameData.Instance._monsterUI.SetMonsterValue();
    }    
    public void GameStateChangeInGame() 
    {
        _gameState = GameState.inGame;
        // Tutorial runs are not added to _totalPlayCount.
        if(!GameData.Instance._tutorialMN._isTutorial)
        {
            _totalPlayCount++;
        }        
        GameData.Instance._player.RevivalContinue(false);
        GameData.Instance._player._adsRevivalChk = false;
        //Test code UIChange Transition임
        GameData.Instance._backKeyHandeler._lobbyState = BackKeyHandler.LobbyState.not_lobby;
        GameData.Instance._soundMN.AudioBgmChk();
        GameData.Instance._adsManager._admobMN.BannerCenterDestroy();
    }    

    /// <summary>
    /// Returns to the lobby. RemoveAllEnemy, ScoreApply and AdvertiseShow run before SaveData, so
    /// the written save holds this run's counters and best scores.
    /// </summary>
    public void GameEndStateChange() 
    {
        _gameState = GameState.lobby;
        GameData.Instance._backKeyHandeler._lobbyState = BackKeyHandler.LobbyState.lobby_none;
        GameData.Instance._player.SetRotate();
        GameData.Instance._soundMN.AudioBgmChk();
        GameData.Instance._soundMN.CallEffectSound(4);
        GameData.Instance._soundMN.CallEffectSound(2);
        GameData.Instance._uiMN.PauseAndEndGame();        
        StartCoroutine(GameData.Instance._uiMN.UIChangeForLobby());
        GameData.Instance._uiMN.ApplyDataAccept();        
        RemoveAllEnemy();
        ScoreApply();
        AdvertiseShow();
        GameData.Instance._kochavaMN.EventLog("GameEnd");

        GameData.Instance.SaveData();        
        

        StartCoroutine(GameData.Instance._monsterUI.TouchEnableOn());
    }

    /// <summary>
    /// Adds num to the saved coin total and refreshes label 4; a negative num subtracts, with no
    /// lower bound here.
    /// </summary>
    public void CoinNum(int num)
    {
        GameData.Instance._playerData._coinCount += num;        
        GameData.Instance._uiMN._inGameLabelUI[4].text = GameData.Instance._playerData._coinCount.ToString();
    }

    public void CoinGet()
    {
        CoinNum(1000);
        _coinGet = false;
    }

    public void QuitGame()
    {
        Debug.Log("게임 종료");
        Application.Quit();
    }


    public void TakeScreenshotTest()
    {
        StartCoroutine(ChangeUIForScreenShot());
    }


    /// <summary>
    /// Waits half a second, switches the UI to its screenshot layout, captures, then shows the
    /// popup; each step finishes before the next begins.
    /// </summary>
    public IEnumerator ChangeUIForScreenShot()
    {
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(GameData.Instance._uiMN.UIChangeForScreenShotOn());
        yield return StartCoroutine(TakeScreenshot());
        GameData.Instance._uiMN.PopUPScreenShot();
    }

    public IEnumerator TakeScreenshot()
    {
        // ReadPixels must wait until the end of the frame, after rendering, to copy a finished
        // frame.
        yield return new WaitForEndOfFrame();
                        
        int width = Screen.width;
        int height = Screen.height;
        // rate keeps the preview's aspect ratio; at 1080×1920 it is about 1.78, and the preview
        // set below becomes 500×888.
        float rate = (float)height / width;        

        // The previous capture texture is destroyed before it is replaced, so repeated captures do
        // not pile up textures.
        if (tex != null) Destroy(tex);
         tex = new Texture2D(width, height, TextureFormat.RGB24, false);

        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0); // 해당 좌표의 픽셀을 읽어들임

        tex.Apply(); // 여기에 변화된 픽셀들을 다시 텍스쳐에 건네줌                        

        screenshot = tex.EncodeToPNG();

        // Each capture overwrites the same ScreenShot.png under the persistent data path.
        destination = System.IO.Path.Combine(Application.persistentDataPath, "ScreenShot.png");
                
        File.WriteAllBytes(destination, screenshot);

        GameData.Instance._uiMN._screenShotTexture.mainTexture = tex;        
                
        GameData.Instance._uiMN._screenShotTexture.SetDimensions(500, (int)(500 * rate));

        yield return null;
    }
}
