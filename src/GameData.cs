/*
 * Holds all shared game state in a lazily created singleton. Scene managers register themselves in
 * its public fields so any code can reach them through Instance, and PlayerData carries everything
 * that is saved. SaveData writes PlayerData to a binary file under the persistent data path, and
 * LoadData reads it back during startup, setting _loadChkInit for the caller to check. The nested
 * serializable types define the save format, so changing their fields changes what existing save
 * files deserialize into.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// A plain class, not a component, so its static instance outlives scene objects and its manager
/// fields keep whatever was last assigned.
/// </summary>
public class GameData
{
    public enum UISTATES { LobbyLeftArr = 11, LobbyRightArr = 12, Upgrade = 13, MaxUpgradeButton = 14, HomeLeftArr = 28, HomeRightArr = 29 }
    /// <summary>
    /// Created on first access through Instance.
    /// </summary>
    private static GameData instance = null;
    //데이터 관리
    public StoreMN _storeMN;
    //스테이지 관리
    public StageMN _stageMN;
    //GM main
    public GM _gm;
    //플레이어
    public Player _player;
    //UI 요청용
    public UIMN _uiMN;
    //Enemy 관리
    public EnemyMN _enemyMN;
    //사운드 관리
    public SoundMN _soundMN;
    //Social
    public SocialMN _socialMN;
    //Loading
    public Loading _loading;
    //인앱결제 연동
    public PurchaseMN _purchaseMN;
    //Monster 관련
    public MonsterUI _monsterUI;
    //광고 관리 중재자 용도
    public AdsManager _adsManager;
    //파이어베이스 관련
    public FirebaseMN _firebaseMN;
    //몬스터 구입 관리 Class
    public MonsterPurchase _monsterPurchase;
    //Kochava 관리
    public KochavaMN _kochavaMN;
    //타임 검출용
    public TimeManager _timeManager;    
    //Monster 정보
    public LoadMonsterInfo _loadingMonster;
    //Tutorial
    public TutorialMN _tutorialMN;
    //다국어
    public LocalizationBuilder _localizationBuilder;
    //뒤로가기 관련
    public BackKeyHandler _backKeyHandeler;
    //캡슐의 업적 기능
    public AchievementMN _achievementMN;
    //보상카드 관련
    public CouponMN _couponMN;
    //인터넷 연결 확인
    public bool _internetState;  
      
    /*=================================DATA 관련 ===================================*/

    [System.Serializable]
    public class PlayerData
    {                        
        //인게임 진행 시간
        public double _totalPlayTime;
        //마지막 플레이 타임        
        public long _lastPlayTime;
        //세이브 넘버 저장 용도
        public int _nowSaveNumber;
        //Ads 선물 시간
        public int _adsGiftGoldTimer;
        //부활 선물
        public int _adsGiftRevivalTimer;
        //한정상품 보따리
        public int _giftPocketTimer;

        //기록갱신
        public int _bestByteCount;
        //대량학살 수
        public int _accumulationCount;
        //Coin        
        public int _coinCount;

        //게임플레이 횟수
        public int _totalPlayCount;
        //인게임 설정들
        public bool _bgmOnOffState;
        public bool _soundOnOffState;
        public bool _vibragtorOnOffState;
        public bool _shakeCamState;
        public bool _perfomanceState;
        /// <summary>
        /// True sends startup to the lobby in GM.CloseLoadingPanel; false starts the tutorial.
        /// </summary>
        public bool _tutorialChk;
        //현재 출현 몬스터, 스테이지 번호
        public int _nowMonster;
        public int _nowMonsterLobbyNum;
        /// <summary>
        /// GM.LoadGameData resets this map index to 0 when it exceeds the map list.
        /// </summary>
        public int _nowMapNum;        

        //일일지원 광고 횟수 용도
        public int _dailyStoreAdsCount = 10;
        //PlayerData에서 몬스터 정보 만들일이 있으면 사용
        public Dictionary<int, MonsterSaveData> _monsterSaveDataDic = new Dictionary<int, MonsterSaveData>();

        /// <summary>
        /// These initializers apply only to a newly constructed PlayerData. BinaryFormatter
        /// restores fields from the file without running them, which is why LoadData and
        /// GM.ScoreApply patch a null _themeBestScore.
        /// </summary>
        public List<bool> _mapSaveData = new List<bool>();
        //보상쿠폰.. 죽이기 구간은 쿠폰을 주지 않는다.
        public List<bool> _couponEnable = new List<bool>() ;

        /// <summary>
        /// When true, GM.AdvertiseShow skips its ad counting.
        /// </summary>
        public bool _adsRemove;
        //광고 제거 시간
        public double _adsTimer;
        //게임 플레이 이력
        public bool _playRecord;
        //업적넘버
        public List<int> _achievementData = new List<int>();
        //일일맞춤
        public DailyAchievement _dailyAchievement = new DailyAchievement();
        //최고기록 경신 popup
        public bool _bestScorePopup = true;
        //페이스북 프로필 가입 여부
        public bool _facebookUse = true;
        //app store 방문 여부
        public bool _appStoreVisit = true;
        //테마별 Best 점수
        public List<int> _themeBestScore = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0 };   
    }

    //업적 관련 일일 정보
    [System.Serializable]
    public struct DailyAchievement
    {
        public int dailyPlay;
        public int dailySmash;
        /// <summary>
        /// This field is null in a default DailyAchievement, so it must be created before use.
        /// </summary>
        public Dictionary<int, bool> dailySmashCh;
    }

    //몬스터 관련 Data (Excle로 관리하는 것만, (약 59줄) 저장할 사항만 저장)
    [System.Serializable]
    public struct MonsterData
    {
        public int _index;
        public string _name;
        public string _feature;
        public string _sex;
        public int _cost;
        public int _eventId;        
        public float _purchaseCost;             //결재가격
        public int _weight;            
        public float _maxHeight ;
        public float _downDelay; 
        public float _upSpeed;
        public float _downSpeed;
        public float _attackRange;
        public int _coinGet;
        public float _growth;
        public float _revival;   
        //Test
        public int exp1;
        public int exp2;
        public int level1cost;
        public int level2cost;
        public int skillNum;
    }

    //몬스터 정보 외 저장될 것 
    [System.Serializable]
    public struct MonsterSaveData
    {
        public int _index;
        //몬스터 레벨
        public int _lv;
        //최대 골드 획득
        public int _getGold;
        //총 플레이 횟수
        public int _totalPlayCount;
        //총 점프 횟수
        public int _totalJump;
        //총 획득 die 아이템 획득한 적도 계산?
        public int _totalPoint;
        //현재 경험치
        public int _exp;
        //best Combo number
        public int _bestCombo;
        //최장 플레이 시간
        public long _totalPlayTime;
        public long _lastPlayTime;
        //정확도 계산식 (성공 횟수 / 최대 횟수 X 100)
        public float _accuracy;
        //사망 통계
        public int _dieWithBack;
        public int _dieWithFront;
        public int _dieWithRun;
        public int _diwWithBigger;
        //Best Smashed Count
        public int _bestSmashCount;
    }

    /*=======================================================================*/
    public PlayerData _playerData = new PlayerData();
    //Monster 정보 알 수 있는 Collect    
    public MonsterData _monsterData = new MonsterData();
    public List<int> _monsterDatas = new List<int>();
    //Monster Key ID 로 정보 적용 가능함
    public Dictionary<int, MonsterData> _monsterDataList = new Dictionary<int, MonsterData>();

    public MonsterSaveData _monsterSaveData = new MonsterSaveData();
    //업적에서 사용
    public DailyAchievement _dailyAchievement = new DailyAchievement();


    //Data 읽어올 수 있는 Bool
    public bool _loadChkInit = true;

    //플레이어 포지션 계산용
    public float _playerPositionX;

    //기록 경신 용
    public int _byteCount;
    //Initial Data Load Done
    public bool _isChkDataLoad = false;

    /// <summary>
    /// Re-entry guard for SaveData; it is true only while a save is being written.
    /// </summary>
    public bool _saveChk = false;

    //최초 데이터를 저장하기 위한 변수
    public bool _firstDataSave = true;

    /// <summary>
    /// Private, so Instance is the only way to obtain an object.
    /// </summary>
    private GameData()
    {
        //초기화
    }

    /// <summary>
    /// Creates the instance on the first read and returns that same object afterwards.
    /// </summary>
    public static GameData Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new GameData();
            }            
            return instance;
        }
    }

    //퍼즈인 경우 Time.timeScale이 0이므로 unscaledDeltaTime로 측정함
    public static float dT {
        // Frame time that keeps advancing while paused: with timeScale at 0, deltaTime is 0, so
        // unscaled time is used instead.
        get
         {
            return Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
        }
        // Assignments are ignored.
        set { } 
    }

    /// <summary>
    /// Writes PlayerData synchronously. _saveChk skips a call that arrives while another save is
    /// writing, and any exception is logged rather than thrown.
    /// </summary>
    public void SaveData()
    {
        if(_saveChk == false)
        {
            bool exceptionChk = false;
            if (_firstDataSave)
            {
                _firstDataSave = false;
            }

            _saveChk = true;

            // 저장될 위치
            if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerARM)
            {
                // Hooking System.Reflection for UWP
                System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            }
                        
            var persistentPath = Application.persistentDataPath;

            // The path is the persistent data path plus SaveFile, the current _nowSaveNumber and
            // .dat; with number 0 that gives SaveFile0.dat.
            string _fileName = string.Format("{0}{1}{2}{3}",persistentPath,"/SaveFile", _playerData._nowSaveNumber, ".dat");
            // Starting from 0, the number becomes 1 and is reset to 0, so saves keep writing
            // SaveFile0.dat, the one file LoadData checks.
            _playerData._nowSaveNumber++;
            if(_playerData._nowSaveNumber == 1)
            {
                _playerData._nowSaveNumber = 0;
            }
            PlayerData pData = new PlayerData();            
            // pData now refers to the same object as _playerData, so the timestamp below is
            // written into the live data too, and the new PlayerData created above is dropped.
            pData = _playerData;
            // UTC ticks are 100-nanosecond units counted from the start of year 1.
            pData._lastPlayTime = System.DateTime.UtcNow.Ticks;            

            // BinaryFormatter needs every serialized type to be marked Serializable; a field of
            // any other type makes Serialize throw, which is caught and logged below.
            BinaryFormatter bf = new BinaryFormatter();
            FileStream file = null;

            try
            {
                // FileMode.Create replaces any existing file of that name.
                file = File.Open(_fileName, FileMode.Create);
                bf.Serialize(file, pData);                
            }
            catch (System.Exception e)
            {                
                Debug.Log(e);                
                exceptionChk = true;
            }
            finally 
            {
                // Closes the stream on both success and failure.
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
            }                        
            _saveChk = false;

            if (exceptionChk)
            {
                Debug.Log("Save game failed");
            }
            else
            {
                Debug.Log("Successful saved game.");
            }

            Debug.Log("SaveData " + _playerData._tutorialChk);
        }
    }

    /// <summary>
    /// Looks for save files, picks the one with the largest _totalPlayTime and deserializes it into
    /// _playerData. If no file exists, the defaults are kept and _loadChkInit is set true as a
    /// first run. A file that is empty or cannot be deserialized sets it false, which GM reports as
    /// error 2.
    /// </summary>
    public IEnumerator LoadData()
    {
        //세이브 파일 중 가장 최근의 총 플레이타임을 기록하고 있는 파일을 불러옴
        double _maxPlayTime = 0;
        int _maxFileNum = 0;

        bool _fileChk = false;
        bool _dataChk = false;

        BinaryFormatter bf = new BinaryFormatter();
        FileStream file = null;
        PlayerData data = null;

        var persistentPath = Application.persistentDataPath;

        // Only SaveFile0.dat is checked, since the loop runs for i = 0 alone.
        for (int i = 0; i < 1; i++)
        {
            string _fileName = string.Format("{0}{1}{2}{3}", persistentPath, "/SaveFile", i, ".dat");
            if (!File.Exists(_fileName))
            {
                continue;
            }
            if (File.Exists(_fileName))
            {
                _fileChk = true;
                //읽기모드 파일 올리기
                file = File.Open(_fileName, FileMode.Open);
                if (file.Length > 0)
                {
                    // A failed deserialize is logged and leaves data null, so the file counts as
                    // present but unreadable.
                    try { data = (PlayerData)bf.Deserialize(file); } catch (System.Exception e) { Debug.Log(e); }
                    if (data != null)
                    {
                        _dataChk = true;
                        // _maxFileNum starts at 0, so a readable file 0 is chosen even when its
                        // play time is zero.
                        if (data._totalPlayTime > _maxPlayTime)
                        {
                            _maxPlayTime = data._totalPlayTime;
                            _maxFileNum = i;
                        }                        

                    }
                }
                //사용완료 후 닫음
                file.Close();
                file.Dispose();
            }
        }
        

        if (_fileChk)
        {
            if (_dataChk)
            {
                // The chosen file is opened and deserialized a second time to load it.
                string _fileName = string.Format("{0}{1}{2}{3}", persistentPath, "/SaveFile", _maxFileNum, ".dat");
                file = File.Open(_fileName, FileMode.Open);
                if (file.Length > 0 && file != null)
                {
                    data = (PlayerData)bf.Deserialize(file);
                    file.Close();
                    file.Dispose();
                    // Replaces the whole PlayerData object; any references to the previous object
                    // held elsewhere keep the old data.
                    _playerData = data;
                    _loadChkInit = true;
                    Debug.Log("결과 " + Instance._playerData._adsRemove);
                    // Fills in the eight-entry theme list when the file has none.
                    if(_playerData._themeBestScore == null)
                    {
                        _playerData._themeBestScore = new List<int>() { 0, 0, 0, 0, 0, 0, 0, 0 };
                    }
                }                
                else
                {                    
                    _loadChkInit = false;
                    Debug.Log("File Load failed");
                }
            }
            else
            {                
                _loadChkInit = false;
                Debug.Log("File Load failed");
            }
        }
        else
        {
            //데이터 없음을 호출해서 초기화해줌                        
            _loadChkInit = true;
            // First run: the defaults stay and loading counts as successful.
            Debug.Log("No data in this project, first game.");
        }
        //로딩이 모두 끝났으면 초기화 완료시키도록 한다.        
        yield return _loadChkInit;
    }

    //파일이 한개인데 활용할일이 있나.... 몰라서 배열로 일단 만듦
    public void DeleteData() 
    {
        // Deletes SaveFile0.dat through SaveFile2.dat where they exist; the in-memory _playerData
        // is left unchanged.
        var persistentPath = Application.persistentDataPath;
        string _fileName = string.Empty;
        for (int i = 0; i < 3; i++)
        {
            _fileName = string.Format("{0}{1}{2}{3}", persistentPath, "/SaveFile", i, ".dat");
            if (File.Exists(_fileName))
            {
                File.Delete(_fileName);
            }            
        }
    }
}
