/*
 * Moves the player's monster in a one-touch game and judges each enemy contact. While a touch is
 * held, Update raises the monster with a step that settles toward 20 units per frame. On release
 * the monster falls with a growing step, and only during that fall does the attack state allow a
 * bite. OnTriggerEnter2D tests the enemy's scale and a horizontal window. A contact that passes
 * scores a bite, experience, an accuracy grade, growth toward the enlarged form and possibly a
 * dodge; a contact that fails spends a revive or calls SetDie. SetDie either ends the run or opens
 * a paid revive popup with time paused; coin payment, ad reward and popup closing then pick up
 * from _adsRivivalChk. Most state is shared through GameData.Instance managers, and Start reads
 * the current monster index from player data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Many public fields are written both in the inspector and at run time; in index mode
/// ParameterApply overwrites the data-driven ones, and SetInit resets the movement and size ones.
/// </summary>
public class Player : MonoBehaviour
{

    //몬스터 그래픽.
    public MonsterSprite _monster;

    //몬스터 정보.

    //프로퍼티.
    public int index;
    /// <summary>
    /// This field hides the inherited Object.name, so writing it does not rename the GameObject.
    /// </summary>
    public string name;
    public string feature;
    public string sex;
    public int cost;
    public int eventID;
    public float purchaseCost;


    //unity editor에서 입력.
    public float _weight;               //무게
    /// <summary>
    /// Local y ceiling of the rise; reaching it clamps the position and sets _upMax.
    /// </summary>
    public float _maxHeight;            //최대높이.
    /// <summary>
    /// Used as the dodge length in seconds against _dodgeTimer; at zero or below no dodge starts
    /// and SetInit does not call _monster.SetOn.
    /// </summary>
    public float _downDelay;            //딜레이.
    /// <summary>
    /// Seeds _upperValue at the start of each touch and in SetInit.
    /// </summary>
    public float _upSpeed;              //올라가는속도.
    /// <summary>
    /// Seeds _downValue at each release and in SetInit.
    /// </summary>
    public float _downSpeed;            //내려가는속도.
    /// <summary>
    /// Half-width of the hit window around an enemy, multiplied by _myScale.
    /// </summary>
    public float _attackRange;          //어택 리치.
    public int _coinGet;                //코인 획득량.
    /// <summary>
    /// Growth points needed for SizeUp; SizeCheck replaces it by level outside the tutorial.
    /// </summary>
    public float _growth;               //성장기준.
    /// <summary>
    /// Revives the monster owns; a miss kills only once _revivalSave equals this plus _tmpRebirth.
    /// </summary>
    public float _revival;			    //부활 여부.
    /// <summary>
    /// Caps experience at level 1 and separates level 1 from level 2 in MonsterLevelChk.
    /// </summary>
    public int exp1;                    //레벨 업 기준
    public int exp2;                    //레벨 업 기준
    public int level1cost;              //레벨 업 서브 코스트
    public int level2cost;              //레벨 업 서브 코스트
    /// <summary>
    /// 0.8 in normal form and 1.2 when enlarged; it sets the squash targets, the size test and the
    /// hit window width.
    /// </summary>
    public float _myScale;              //몬스터크기.
    /// <summary>
    /// 0 = killed from behind, 1 = from the front, 2 = hit while not attacking, 3 = enemy too big.
    /// </summary>
    public int _deathType;              //죽는 타입 판별.
    public int _skillNum;				//가지고 있는 스킬 넘버                                    

    [HideInInspector]
    public float _speed;				// 움직임 변수.
    /// <summary>
    /// Object that Update moves; its x is always written as -450, and its collider is switched off
    /// during PlayerTriggerOff.
    /// </summary>
    public GameObject _player;          //본인.
    public GameObject _playerSprite;    //본인 그래픽.

    
    /// <summary>
    /// Floor y; the fall clamps here and a landing counts within 5 units above it.
    /// </summary>
    public float _bottomHeight;			//기본 높이.
    /// <summary>
    /// Rise step per frame while touching.
    /// </summary>
    public float _upperValue;			//몬스터 상승 값.
    public int _upperFactor;            //몬스터 상승 팩터.
    public float _upperTimer;			//몬스터 상승 시간.
    /// <summary>
    /// Fall step per frame, growing a little every frame of the fall.
    /// </summary>
    public float _downValue;			//몬스터 하강 값.
    public int _downFactor;				//몬스터 하강 팩터
    /// <summary>
    /// True from the first frame of a touch until the landing; a release only arms the attack while
    /// it is true.
    /// </summary>
    public bool _downChk;               //상승 가능 여부.
    /// <summary>
    /// Gates all touch and fall handling in Update.
    /// </summary>
    public bool _downAniChk;            //터치제한.
    public bool _upChk;
    /// <summary>
    /// Set when the rise hits _maxHeight; after that a held touch makes the monster sink instead of
    /// rise.
    /// </summary>
    public bool _upMax;
    public int _adsRivivalChk;          //캠페인 모드 부활하기 재화체크 타입    0< = 그냥 진행 1 = 대기중 2 = 당했음........   부활하려면 돈든다.
    /// <summary>
    /// Frames spent at the top while still holding; it multiplies the sinking speed.
    /// </summary>
    public int _upMaxCount;
    /// <summary>
    /// RevivalCalculation raises it by one each time a miss is survived.
    /// </summary>
    public int _revivalSave;            //해당몬스터 부활횟수 세이브.

    //몬스터 스마이크 트리거 딜레이.
    public float _timerForEye;			//눈 꿈벅이는 시간.
    /// <summary>
    /// Re-rolled to a random 0.1–5 s after each blink.
    /// </summary>
    public float _timerForEyeLim=0.5f;

    //몬스터 좌표 가상 값.
    [HideInInspector]
    public float _xposRate;             //몬스터 좌표값 가상 값.

    /// <summary>
    /// Seconds the _player collider stays off after a revive.
    /// </summary>
    public float _playerTriggerOffTimeLimit;

    public bool _isApplyParameter;
    /// <summary>
    /// Set only by a death during the tutorial.
    /// </summary>
    public bool _isDie;
    /// <summary>
    /// index loads values from GameData's monster table; editor keeps the inspector values.
    /// </summary>
    public ParameterMode _parameterMode;
    public GameObject _smashEffect;     //몬스터 끝에 부딪혔을때의 이펙트.
    public GameObject _ddamEffect;


    //상태변수.
    [HideInInspector]
    public PlayerLifeState _playerLifeState;
    [HideInInspector]
    public PlayerAttackState _playerAttackState;

    //성장.
    public float _timerForSize;
    public float _timerForSizeLim;

    /// <summary>
    /// Growth points toward SizeUp: 3, 2 or 1 per perfect, great or good grade; cleared by SizeDown
    /// and SetInit.
    /// </summary>
    public int _myBite;
    /// <summary>
    /// Extra revives added to _revival; reset to 0 at game over.
    /// </summary>
    public int _tmpRebirth;
    /// <summary>
    /// Multiplier on _myBite in SizeCheck; reset to 1 at game over.
    /// </summary>
    public int _tmpMaxMon = 1;


    //정확도 라벨.   SMASH GOOD!
    public GameObject _accuracyLabel;
    public GameObject _powerSmkeEff;

    /// <summary>
    /// Label colors per grade: perfect 0, great 1, good 2, miss 3.
    /// </summary>
    public Color _perfectColor;
    public Color _greatColor;
    public Color _goodColor;
    public Color _missColor;

    public Color _perfectColorShadow;
    public Color _greatColorShadow;
    public Color _goodColorShadow;
    public Color _missColorShadow;

    [HideInInspector]
    public List<float> _attackAccuracy = new List<float>();
    /// <summary>
    /// Indexed by grade 0–3, so it needs four entries.
    /// </summary>
    public List<string> _attackAccuracyTitle = new List<string>();
    /// <summary>
    /// Coin price of each paid revive, indexed by _revivalCount - 1, so five entries cover the five
    /// offers.
    /// </summary>
    public List<int> _goldRate = new List<int>();

    /// <summary>
    /// Paid revive offers shown this run, capped at 5 by AdsRevival.
    /// </summary>
    public int _revivalCount;
    public bool _adsRevivalChk;
    public float _addGoldRate;

    public TweenPosition _playerTween;
    public float _dodgeTimer;
    public float _setDownAnimTimer;

    /// <summary>
    /// Stats for the current monster; SaveSaveMonsterData writes it back into the player's
    /// dictionary.
    /// </summary>
    public GameData.MonsterSaveData _nowSaveData = new GameData.MonsterSaveData();

    /// <summary>
    /// Debounce flag: false for 0.1 s after any enemy contact.
    /// </summary>
    private bool _hitTrigger = true;
    /// <summary>
    /// Allows one accuracy label; cleared after a label shows and re-armed by StateChange and
    /// SetChkAttackAccuracy.
    /// </summary>
    private bool _attackChk = true;


    /// <summary>
    /// Enlarged form is active; Update counts it down toward SizeDown.
    /// </summary>
    public bool _sizeUp;
    public GameObject _changeEff;

    public int _nowBite;

    /// <summary>
    /// True until the temporary rebirth has been used by RevivalCalculation.
    /// </summary>
    private bool _tmpRevival = true;

    public TweenScale _megaMonScale;
    public TweenScale _megaMonLabelScale;


    public GameObject _rebirthEff;

    public UILabel _msgLabel;
    public TweenAlpha _tweenAlpha;
    public TweenPosition _tweenPosition;

    public Animator _anim;
    /// <summary>
    /// Counts RevivalContinue(true) calls since the last RevivalContinue(false).
    /// </summary>
    private int _continueAdsCount=0;

    void Awake()
    {
        // Registers this instance in Awake, before any Start runs, so it can be reached through
        // GameData.Instance._player.
        GameData.Instance._player = this;

    }

    // Use this for initialization
    void Start()
    {
        // Caches the scale tweens of the monster button and its level label; MegaMonIconUp replays
        // them on every scoring bite.
        _megaMonScale = GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButton].GetComponent<TweenScale>();
        _megaMonLabelScale = GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButtonLV].GetComponent<TweenScale>();

        InitPlayerState(GameData.Instance._playerData._nowMonster);
    }


    public void InitPlayerState(int num)
    {
        // Starts in ready, so a release before any touch does not arm an attack.
        _playerAttackState = PlayerAttackState.ready;
        _playerLifeState = PlayerLifeState.live;
        _isDie = false;
        SetInit(num);
    }

    public void SetInit(int num)
    {
        _downChk = false;
        _downAniChk = true;

        _upMax = false;
        _adsRivivalChk = 0;

        // Must come before the next lines, which copy the freshly loaded _upSpeed and _downSpeed.
        ParameterApply(num);


        _upperValue = _upSpeed;
        _downValue = _downSpeed;
        // Returns to the normal 0.8 form, dropping any enlarged form.
        _myScale = 0.8f;
        _revivalSave = 0;
        _myBite = 0;
        _tmpRevival = true;
        _dodge = false;


        // Re-enables both the _player collider and this object's collider, in case a revive left
        // one off.
        _player.GetComponent<CircleCollider2D>().enabled = true;

        // The monster graphic is turned on only for monsters that have a dodge length.
        if (_downDelay > 0)
        {
            _monster.SetOn();
        }

        _timerForSize = 0;

        // 171.8 is the x the size countdown reaches at 100%, so the button starts fully right.
        GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButton].transform.localPosition = new Vector3(171.8f, 16.5f, 0f);

        // Shows the whole growth target as remaining, with 0 progress.
        GameData.Instance._uiMN.DrawFillChange((int)_growth, 0f);

        GetComponent<CircleCollider2D>().enabled = true;

        _sizeUp = false;
        GameData.Instance._stageMN._megaMonEffect.SetActive(false);

        GameData.Instance._playerPositionX = _player.transform.localPosition.x;

    }

    // Update is called once per frame
    void Update()
    {
        //All Tap On..
        if (Time.timeScale == 1)
        {
            // Runs only when timeScale is exactly 1, so the pause set by AdsRevival freezes
            // movement, dodge and blink timers.
            switch (GameData.Instance._gm._gameState)
            {
                case (GM.GameState.inGame):
                    {

                        // A held touch takes the rise branch; no touch takes the fall branch.
                        if (_downAniChk)
                        {
                            if (UICamera.touchCount > 0)
                            {
                                // Runs once per touch: the state flips to normal, the rise resets
                                // and the jump is counted.
                                if (_playerAttackState != PlayerAttackState.normal)
                                {
                                    _playerAttackState = PlayerAttackState.normal;

                                    _upperValue = _upSpeed;
                                    _upperFactor = 1;
                                    _upperTimer = 0;
                                    _upMax = false;
                                    _downChk = true;
                                    _upMaxCount = 0;

                                    _nowSaveData._totalJump++;
                                }

                                float _posY = _player.transform.localPosition.y;

                                if (_player.transform.localPosition.y <= _maxHeight && _upMax == false)
                                {
                                    // The step follows x -> 10 + x/2, which settles at 20. With
                                    // _upSpeed 4 it runs 12, 16, 18, 19; with 40 it runs 30, 25,
                                    // 22.5, so every monster ends near 20 units per frame.
                                    _upperValue = 10 + (_upperValue * 0.5f);

                                    // In the lower 60% of the rise the sprite stretches tall and
                                    // thin; above that it eases back to normal.
                                    if (_posY - _bottomHeight < (_maxHeight - _bottomHeight) * 0.6f)
                                    {
                                        _playerSprite.transform.localScale = Vector3.Lerp(_playerSprite.transform.localScale, new Vector3(_myScale * 0.4f, _myScale * 1.8f, _myScale), 0.5f);
                                    }
                                    else
                                    {
                                        _playerSprite.transform.localScale = Vector3.Lerp(_playerSprite.transform.localScale, new Vector3(_myScale, _myScale, _myScale), 0.5f);
                                    }

                                    _posY += _upperValue;

                                    if (_upMax == false)
                                    {
                                        if (_posY < _maxHeight)
                                        {
                                            _player.transform.localPosition = new Vector3(-450, _posY, 0);
                                        }
                                        else
                                        {
                                            // Clamps to the ceiling and flags it, so the rise
                                            // stops for the rest of this touch.
                                            _player.transform.localPosition = new Vector3(-450, _maxHeight, 0);
                                            _upMax = true;
                                        }
                                    }
                                }

                                // Holding at the top sinks the monster by _weight * count *
                                // fixedDeltaTime, growing linearly: weight 100 and 0.02 s give 0,
                                // 2, 4, 6 units.
                                if (_upMax == true)
                                {
                                    if (_player.transform.localPosition.y > _bottomHeight)
                                    {
                                        // Sinking is skipped only when the tutorial is active and
                                        // at its jumpComplete step, so there the monster hangs at
                                        // the top.
                                        if (GameData.Instance._tutorialMN._tutorialStep != TutorialMN.TutorialStep.jumpComplete || GameData.Instance._tutorialMN._isTutorial == false)
                                        {
                                            float _fallPosY = _player.transform.localPosition.y - (_weight * _upMaxCount * Time.fixedDeltaTime);
                                            _upMaxCount++;
                                            _player.transform.localPosition = new Vector3(-450, _fallPosY, 0);
                                        }
                                    }
                                }




                            }
                            else
                            {
                                // A release that follows a touch arms the attack for the whole
                                // fall.
                                if (_downChk && _playerAttackState != PlayerAttackState.canAttack)
                                {
                                    _downValue = _downSpeed;
                                    _downFactor = 1;
                                    _playerAttackState = PlayerAttackState.canAttack;

                                }




                                float _posY = _player.transform.localPosition.y;

                                if (_posY >= _bottomHeight)
                                {
                                    // The step grows by factor * 0.1 * fixedDeltaTime: with
                                    // _downSpeed 10 and 0.02 s it becomes 10.004, then 10.01, so
                                    // the fall speeds up only slightly.
                                    _downFactor++;
                                    _downValue += _downFactor * 0.1f * Time.fixedDeltaTime;
                                    _posY -= _downValue;

                                    // Both lerps run in the same frame, so the flattening is
                                    // immediately pulled halfway back toward normal.
                                    if (_downChk)
                                        _playerSprite.transform.localScale = Vector3.Lerp(_playerSprite.transform.localScale, new Vector3(_myScale * 1.5f, _myScale * 0.5f, _myScale), 0.2f);

                                    _playerSprite.transform.localScale = Vector3.Lerp(_playerSprite.transform.localScale, new Vector3(_myScale, _myScale, _myScale), 0.5f);



                                    // Clamps at the floor instead of passing below it.
                                    if (_posY > _bottomHeight)
                                    {
                                        _player.transform.localPosition = new Vector3(-450, _posY, 0);
                                    }
                                    else
                                        _player.transform.localPosition = new Vector3(-450, _bottomHeight, 0);


                                }

                                // Landing while still armed is a smash with no enemy: a miss
                                // label, effects, then a return to ready.
                                if (_player.transform.localPosition.y <= _bottomHeight + 5f && _downChk == true && (_playerAttackState == PlayerAttackState.canAttack))
                                {

                                    // Turning the effect off before on restarts it even if it is
                                    // still playing.
                                    _smashEffect.SetActive(false);
                                    GameData.Instance._uiMN.ShakeCame(2f);
                                    _smashEffect.SetActive(true);
                                    GameData.Instance._soundMN.MonsterSmash();
                                    _downChk = false;

                                    SmashAccuracyTitle(3);
                                    SetAngry();

                                    // After 0.1 s the state becomes ready and the label is
                                    // re-armed.
                                    StartCoroutine(StateChange());

                                }
                            }

                        }



                        if (_sizeUp == true)
                        {
                            if (_timerForSize > _timerForSizeLim)
                            {
                                // When the time limit passes, the enlarged form ends and the fill
                                // and button reset.
                                _timerForSize = 0;
                                GameData.Instance._uiMN.DrawFillChange(0, 0);
                                SizeDown();
                                GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButton].transform.localPosition = new Vector3(171.8f, 16.5f, 0f);

                            }
                            else
                            {
                                _timerForSize += Time.deltaTime;
                                // percent falls by 0.1 per second and reaches 0 at 10 s. The
                                // button x goes 171.8 at 1, 5.2 at 0.5 and -161.4 at 0.
                                float percent = 1 - (_timerForSize * 0.1f);
                                GameData.Instance._uiMN.DrawFillChange(0, percent);
                                float pos = -161.4f + (333.2f * percent);

                                GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButton].transform.localPosition = new Vector3(pos, 16.5f, 0);
                            }
                        }

                        // The dodge lasts _downDelay, timed with GameData.dT, and ends through
                        // DodgeEnd.
                        if (_dodge)
                        {
                            if (_dodgeTimer > _downDelay)
                            {
                                _dodge = false;
                                DodgeEnd();
                            }
                            else
                            {
                                _dodgeTimer += GameData.dT;
                            }
                        }


                        break;
                    }

                default:
                    {

                        break;
                    }
            }

            // Every blink picks a new random interval, so blinks are irregular.
            if (_timerForEye > _timerForEyeLim)
            {
                _timerForEyeLim = UnityEngine.Random.Range(0.1f, 5);
                _timerForEye = 0;
                SetEye();
            }
            else
            {
                // Inside the timeScale == 1 check this always picks fixedDeltaTime.
                float _dT = Time.timeScale > 0f ? Time.fixedDeltaTime : Time.unscaledDeltaTime;

                _timerForEye += _dT;

            }
        }
    }

    /// <summary>
    /// 몬스터 값을 읽어서 적용하기.
    /// </summary>
    public void ParameterApply(int _index)
    {
        // In index mode the whole record is copied into the fields. GameData.Instance._monsterData
        // is also set to that record, and SizeCheck reads it later.
        switch (_parameterMode)
        {

            case (ParameterMode.index):
                {
                    if (GameData.Instance._monsterDataList.ContainsKey(_index))
                    {
                        GameData.Instance._monsterData = GameData.Instance._monsterDataList[_index];

                        //프로퍼티.
                        index = GameData.Instance._monsterData._index;
                        // Writes the hiding name field, not the GameObject's name.
                        name = GameData.Instance._monsterData._name;
                        feature = GameData.Instance._monsterData._feature;
                        sex = GameData.Instance._monsterData._sex;
                        cost = GameData.Instance._monsterData._cost;
                        eventID = GameData.Instance._monsterData._eventId;
                        purchaseCost = GameData.Instance._monsterData._purchaseCost;


                        _weight = GameData.Instance._monsterData._weight;
                        _maxHeight = GameData.Instance._monsterData._maxHeight;
                        _downDelay = GameData.Instance._monsterData._downDelay;
                        _upSpeed = GameData.Instance._monsterData._upSpeed;
                        _downSpeed = GameData.Instance._monsterData._downSpeed;
                        _attackRange = GameData.Instance._monsterData._attackRange;
                        _coinGet = GameData.Instance._monsterData._coinGet;
                        _growth = GameData.Instance._monsterData._growth;
                        _revival = GameData.Instance._monsterData._revival;
                        exp1 = GameData.Instance._monsterData.exp1;
                        exp2 = GameData.Instance._monsterData.exp2;
                        level1cost = GameData.Instance._monsterData.level1cost;
                        level2cost = GameData.Instance._monsterData.level2cost;
                        _skillNum = GameData.Instance._monsterData.skillNum;


                    }
                    else
                    {
                        // A missing index only logs, so the previous monster's values stay in
                        // place.
                        Debug.Log("인덱스가 없습니다.");
                    }
                    break;
                }
            // Editor mode leaves the inspector values untouched.
            case (ParameterMode.editor):
                {

                    break;
                }
        }
        // Cleared in both modes.
        _isApplyParameter = false;
    }

    IEnumerator HitTriggerReset()
    {
        yield return new WaitForSeconds(0.1f);
        // Re-opens contact handling 0.1 s after the last accepted contact.
        _hitTrigger = true;
    }



    void OnTriggerEnter2D(Collider2D collider)
    {
        // Only Enemy and EnemyItem tags take part; anything else is ignored.
        if ((collider.tag == "Enemy" || collider.tag == "EnemyItem"))
        {
            // A second contact within 0.1 s is ignored, so one enemy cannot be judged twice.
            if (_hitTrigger)
            {
                _hitTrigger = false;
                StartCoroutine(HitTriggerReset());
                // While dodging the enemy is left in place; an EnemyItem is never removed here.
                if (_dodge == false)
                {

                    if (collider.tag == "Enemy")
                    {
                        // Removes the enemy from both lists before destroying it, so neither list
                        // keeps a destroyed object.
                        GameData.Instance._gm._enemyObj.Remove(collider.gameObject);
                        GameData.Instance._enemyMN._existEnemyObj.Remove(collider.gameObject);

                        Destroy(collider.gameObject);
                    }
                }

                // Only a contact during the fall (canAttack) can score; any other contact is a hit
                // on the monster.
                if (_playerAttackState == PlayerAttackState.canAttack)
                {
                    // The enemy may be up to 10% larger than the monster: scale 0.8 beats enemies
                    // up to 0.88, and 1.2 beats them up to 1.32.
                    if (_myScale * 1.1f >= collider.transform.localScale.x)          //만약적의 스케일과 현재 몬스터 타입의 공격가능 스케일을 비교해서 공격가능 스케일과 작거나 같으면 공격 성공.
                    {
                        // Uses this object's x, while the movement code moves _player.
                        float _monsterPos = transform.localPosition.x;       //플레이어의 현재 좌표
                        float _hitPos = collider.transform.localPosition.x;

                        // Shifts the window forward by stage speed: speed 100 gives 4.
                        _xposRate = GameData.Instance._stageMN._moveSpeed * 0.04f;

                        // Example: enemy at 100, range 50, scale 0.8, shift 4 gives a window from
                        // 64 to 144.
                        float _front = (_hitPos - (_attackRange * _myScale)) + _xposRate;
                        float _back = _hitPos + (_attackRange * _myScale) + _xposRate;

                        if ((_monsterPos >= _front) && (_monsterPos <= _back))        //플레이어의 현재 좌표가 적의 왼쪽 중앙 오른쪽과 비교해서 플레이어의 좌표가 적 강체보다 안에 있으면 적과 부디쳤음 판정.
                        {
                            // A bite during a dodge still earns experience and growth but is not
                            // counted in the bite number.
                            if (!_dodge)
                            {
                                GameData.Instance._gm._biteNum++;
                            }
                            if (GameData.Instance._tutorialMN._isTutorial == false)
                            {
                                GameData.Instance._gm._totalSmashCount++;
                            }
                            if (GameData.Instance._gm.CheckBestScoreImmediate(GameData.Instance._gm._biteNum) && GameData.Instance._tutorialMN._isTutorial == false)
                            {
                                Debug.Log(" 최고 기록 경신!!!");
                                GameData.Instance._uiMN.PlayBestScoreShow();
                            }

                            // The button pulse plays only in normal form.
                            if (_sizeUp == false)
                            {
                                //MegaMon 아이콘 센터로 이동.	
                                MegaMonIconUp();
                            }


                            // 경험치 UP
                            _nowSaveData._totalPoint++;
                            _nowSaveData._exp++;

                            // Experience is capped at exp1 on level 1 and exp2 on level 2; other
                            // levels have no cap.
                            switch (_nowSaveData._lv)
                            {
                                case 1:
                                    if (_nowSaveData._exp >= GameData.Instance._monsterDataList[index].exp1)
                                    {
                                        _nowSaveData._exp = GameData.Instance._monsterDataList[index].exp1;
                                    }
                                    break;
                                case 2:
                                    if (_nowSaveData._exp >= GameData.Instance._monsterDataList[index].exp2)
                                    {
                                        _nowSaveData._exp = GameData.Instance._monsterDataList[index].exp2;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            MonsterLevelChk(_nowSaveData._exp);



                            GameData.Instance._uiMN.BiteNum(GameData.Instance._gm._biteNum);

                            SetAngry();

                            GameData.Instance._uiMN.ShakeCame(1.5f);


                            // The grade uses the raw distance to the enemy's x, without the speed
                            // shift.
                            float _hitDistance = Mathf.Abs(_monsterPos - _hitPos);
                            SetChkAttackAccuracy(_front, _back, _hitDistance);


                            // Growth is checked against the saved level, not the level computed by
                            // MonsterLevelChk.
                            SizeCheck(_nowSaveData._lv);

                            // A scoring bite starts the dodge for monsters that have a dodge
                            // length.
                            if (_downDelay > 0 && _dodge == false)
                            {
                                DodgeStart();
                            }

                        }
                        else
                        {
                            // Death happens only once the revive count equals the monster's own
                            // revivals plus the temporary rebirths. Until then, each miss outside
                            // the dodge spends one revive.
                            if (_revivalSave == (_revival + _tmpRebirth))
                            {
                                // A monster that is dodging never dies here.
                                if (_dodge == false)
                                {
                                    DieBgOn();
                                    //몬스터가 부서짐.

                                    _playerLifeState = PlayerLifeState.death;


                                    //몬스터의 진행방향에 따른 사망처리.. (데이터 저장.)

                                    if (_monsterPos > _back)
                                    {
                                        // A monster past the window's back edge counts as a front
                                        // death; otherwise it is a back death.
                                        _nowSaveData._dieWithFront++;

                                        _deathType = 1;

                                        SetDie();

                                    }
                                    else
                                    {
                                        _nowSaveData._dieWithBack++;

                                        _deathType = 0;

                                        SetDie();
                                    }
                                }
                            }
                            else if (_dodge == false)
                            {
                                // Revives remain: the death flash plays and one revive is spent.
                                DieBgOn();
                                Debug.Log("부활");
                                RevivalCalculation();
                            }


                        }
                    }
                    else
                    {
                        // 적보다 몬스터의 체급이 작을때....
                        if (_revivalSave == (_revival + _tmpRebirth))
                        {
                            // The enemy is too big: it dies only once revives run out, otherwise
                            // it spends one.
                            if (_dodge == false)
                            {
                                Debug.Log("나보다 커요.");
                                SetDie();
                                _nowSaveData._diwWithBigger++;
                                _deathType = 3;
                                DieBgOn();
                            }
                        }
                        else if (_dodge == false)
                        {
                            DieBgOn();
                            Debug.Log("부활");
                            RevivalCalculation();
                        }


                    }

                }

                else
                {
                    // Contact while rising or idle: death with type 2 once revives run out.
                    if (_revivalSave == (_revival + _tmpRebirth))
                    {
                        // 공격준비가 안되어 있을때....
                        Debug.Log("Revival Chk1 ");
                        if (_dodge == false)
                        {
                            DieBgOn();
                            //몬스터가 부서짐.
                            _nowSaveData._dieWithRun++;
                            _deathType = 2;

                            SetDie();
                            Debug.Log("Revival Chk2 ");
                        }
                    }
                    else if (_dodge == false)
                    {
                        // Spends a revive instead of dying.
                        Debug.Log("부활");
                        RevivalCalculation();
                        DieBgOn();
                    }


                }
            }
            else
            {
                //재진입 방지.
            }

        }
    }

    public void SetRotate()
    {
        // Replays the rotation tween from its start on each call.
        TweenRotation _tweenRotation = _monster.GetComponent<TweenRotation>();
        _tweenRotation.ResetToBeginning();
        _tweenRotation.enabled = true;
    }

    public void InitAnim()
    {

    }

    public void SetEye()
    {
        // Blink trigger, fired by Update's eye timer.
        _monster._anim.SetTrigger("EyeOpen");
    }

    public void SetAngry()
    {
        // Angry-eye trigger, used on every smash and every scoring bite.
        _monster._anim.SetTrigger("EyeAngry");
        PowerSmoke();
    }

    public void SetDie()
    {

        if (!GameData.Instance._tutorialMN._isTutorial)
        {
            // 튜토리얼모드가 아닐때는 기존 로직, 튜토리얼모드 일때는 죽는 아이콘만 보여줘야 하므로 예외처리.
            if (GameData.Instance._gm._biteNum < 10 || _adsRivivalChk > 0)
            {
                // Fewer than 10 bites, or a revive already offered (_adsRivivalChk > 0), ends the
                // run: stats saved, stage stopped, temporary bonuses and the revive count reset.
                Debug.Log("SetDie 1");
                SaveSaveMonsterData();
                _playerLifeState = PlayerLifeState.death;
                GameData.Instance._stageMN._moveSpeed = 0;
                GameData.Instance._gm.GameEndEvent();
                _tmpMaxMon = 1;
                _tmpRebirth = 0;
                _revivalCount = 0;
            } else {
                Debug.Log("SetDie 2");
                // With 10 or more bites and no offer pending, the paid revive popup is offered
                // instead.
                AdsRevival();
            }
        }
        else
        {
            // In the tutorial only the flag is set; the run continues.
            _isDie = true;
        }

        // The die visuals and sound play on every path, including when the revive popup opens.
        SetRotate();

        _monster._anim.SetTrigger("EyeDie");
        GameData.Instance._uiMN.ShakeCame(3f);
        GameData.Instance._soundMN.MonsterDie();
    }

    public void DiePlayer()
    {
        // Same ending as SetDie's game-over branch, but it also closes the popup and calls for an
        // ad.
        GameData.Instance._uiMN.PopUPClose();
        Debug.Log("SetDie 1");
        SaveSaveMonsterData();
        _playerLifeState = PlayerLifeState.death;
        GameData.Instance._stageMN._moveSpeed = 0;
        GameData.Instance._gm.GameEndEvent();
        GameData.Instance._adsManager._admobMN.CallAds();
        _tmpMaxMon = 1;
        _tmpRebirth = 0;
        _revivalCount=0;
    }
    public void AdsRevival()
    {
        // Up to five offers per run; each one pauses the game and shows the next price.
        if (_revivalCount < 5)
        {
            _revivalCount++;
            string _text = string.Empty;
            // Shows the offer count, e.g. "(2/5)", with the current bites and the best record.
            GameData.Instance._uiMN._inGameLabelUI[(int)UIMN.InGameFullPopUPLabelUI.PlayCount].text = "(" + _revivalCount + "/5)";
            GameData.Instance._uiMN._inGameLabelUI[(int)UIMN.InGameFullPopUPLabelUI.PlayBiteCount].text = GameData.Instance._gm._biteNum.ToString();
            GameData.Instance._uiMN._inGameLabelUI[(int)UIMN.InGameFullPopUPLabelUI.PlayRecord].text = _nowSaveData._bestSmashCount.ToString();
            // Price of this offer: the second offer reads _goldRate[1].
            GameData.Instance._uiMN._inGameLabelUI[(int)UIMN.InGameFullPopUPLabelUI.addRevivalPirce].text = _goldRate[_revivalCount -1].ToString();


            GameData.Instance._uiMN.PopUPBox((int)UIMN.PopupType.RevivalAds, _text, null, string.Empty);
            GameData.Instance._adsManager._rewardType = (int)AdsManager.RewardType.Revival;
            // timeScale 0 stops Update until GetAdsRewardInGame restores it.
            Time.timeScale = 0;
            _adsRivivalChk = 1;
        }
        else
        {
            // After five offers the count resets and the flag is set, so the SetDie call below
            // takes the game-over branch.
            _revivalCount = 0;
            _adsRivivalChk = 1;
            SetDie();
        }
        

    }

    public void RevivalCoin()
    {
        // Uses the same price index the popup displayed.
        if (_goldRate[_revivalCount - 1] <= GameData.Instance._playerData._coinCount)
        {
            // A negative amount deducts the price from the coin count.
            GameData.Instance._gm.CoinNum((_goldRate[_revivalCount - 1])*-1);
            _adsRivivalChk = 0;
            // Fades the monster, replays the rebirth effect and disables the collider for the
            // grace period.
            _monster.SetOff(0.4f);
            RebirthEffect();
            StartCoroutine(PlayerTriggerOff());
            SetRotate();
            GameData.Instance._uiMN.OnLeftTopSkillEff();
            GameData.Instance._uiMN.SetMonsterSkillAlpha(0.5f);
            GameData.Instance._uiMN.PopUPClose();

        }
        else
        {
            // Not enough coins: a different popup opens, naming ReOpenReplay on the UI manager's
            // object as its callback.
            GameData.Instance._uiMN.PopUPBox((int)UIMN.PopupType.NotCoin, Localization.Get("Error_MSG_4"), GameData.Instance._uiMN.gameObject, "ReOpenReplay");
        }

    }
    public void ChkRevivalState()
    {
        Debug.Log("광고 팝업닫았을때 부활체크상태 " + _adsRivivalChk);
        if (_adsRivivalChk == 1)
        {
            // A pending offer (1) means the popup was closed without a revive, so SetDie runs and,
            // with the flag above 0, ends the run; the state then moves to 2.
            SetDie();
            _adsRivivalChk = 2;
        }
        else if (_adsRivivalChk == 2)
        {
            // A second close moves 2 to 3, so it does not end the run again.
            _adsRivivalChk = 3;
        }
    }
    public void GetAdsRewardInGame()
    {
        // Unpauses first; the grace period below waits in scaled time.
        Time.timeScale = 1;
        _adsRivivalChk = 0;
        _monster.SetOff(0.4f);
        RebirthEffect();
        StartCoroutine(PlayerTriggerOff());
    }


    IEnumerator PlayerTriggerOff()
    {
        CircleCollider2D col = _player.GetComponent<CircleCollider2D>();
        // The collider stays off for _playerTriggerOffTimeLimit, then it and the monster graphic
        // come back on.
        col.enabled = false;
        yield return new WaitForSeconds(_playerTriggerOffTimeLimit);
        col.enabled = true;
        _monster.SetOn();
    }

    /// <summary>
    /// True during the dodge; contacts then neither kill nor destroy the enemy.
    /// </summary>
    public bool _dodge = false;    //   0f 신속이 발동.


    public IEnumerator StateChange()
    {
        // The 0.1 s delay keeps the state from returning to ready in the same frame.
        yield return new WaitForSeconds(0.1f);
        _playerAttackState = PlayerAttackState.ready;
        _attackChk = true;
    }


    #region## 몬스터 스킬2_신속_
    /// <summary>
    /// 몬스터 스킬2_신속  arctictern 긴꼬리제비갈매기  
    /// </summary>
    public void DodgeStart()
    {
        //몬스터 스킬2, 몬스터 진동 사운드,몬스터 아이콘 픽 깜박거림 효과.
        //몬스터 리스폰 딜레이 만큼의 시간 동안 모든 충돌 무시.
        Debug.Log("dodgeStart");
        // For _downDelay seconds every contact is harmless; the monster fades and the skill icon
        // lights up.
        _dodge = true;
        _dodgeTimer = 0;
        _monster.SetOff(0.2f);         //불투명드. 깜박깜박.
        GameData.Instance._uiMN.OnLeftTopSkillEff();
        GameData.Instance._uiMN.SetMonsterSkillAlpha(1);

    }

    /// <summary>
    /// 신속 끝남.
    /// </summary>
    public void DodgeEnd()
    {
        // Called from Update when the timer passes _downDelay; the graphic and icon return to
        // normal.
        _dodge = false;
        _dodgeTimer = 0;
        _monster.SetOn();              //몬스터 아이콘 픽 켜짐. 등.
        GameData.Instance._uiMN.OnLeftTopSkillEff();
        GameData.Instance._uiMN.SetMonsterSkillAlpha(0.5f);
    }
    #endregion

    public void SetChkAttackAccuracy(float front, float back, float distance)
    {
        // Re-arms the label, so a grade still shows even if the landing label already used the
        // flag.
        _attackChk = true;
        int _texOrder = 0;




        //문구 정확도 체크
        if (distance < 5)
        {
            // Grades by distance: under 5 is perfect (0), under 20 great (1), else good (2); a
            // distance of 12 gives great.
            _texOrder = 0;
        }
        else if (distance < 20)
        {
            _texOrder = 1;
        }
        else
        {
            _texOrder = 2;
        }

        SmashAccuracyTitle(_texOrder);


        StartCoroutine(StateChange());
    }

    /// <summary>
    /// 문구 정확도
    /// </summary>
    public void SmashAccuracyTitle(int order)
    {
        // Shows at most one label until _attackChk is re-armed.
        if (_attackChk)
        {

            _accuracyLabel.GetComponent<UILabel>().text = _attackAccuracyTitle[order];
            switch (order)
            {
                case 0:
                    {
                        // Growth points are given outside the tutorial, or during it only at the
                        // levelUp step.
                        if (GameData.Instance._tutorialMN._isTutorial == false || GameData.Instance._tutorialMN._tutorialStep == TutorialMN.TutorialStep.levelUp)
                        {
                            _myBite += 3;
                        }

                        _accuracyLabel.GetComponent<UILabel>().color = _perfectColor;
                        _accuracyLabel.GetComponent<UILabel>().effectColor = _perfectColorShadow;
                        break;
                    }

                case 1:
                    {
                        if (GameData.Instance._tutorialMN._isTutorial == false || GameData.Instance._tutorialMN._tutorialStep == TutorialMN.TutorialStep.levelUp)
                        {
                            _myBite += 2;
                        }

                        _accuracyLabel.GetComponent<UILabel>().color = _greatColor;
                        _accuracyLabel.GetComponent<UILabel>().effectColor = _greatColorShadow;
                        break;
                    }

                case 2:
                    {
                        if (GameData.Instance._tutorialMN._isTutorial == false || GameData.Instance._tutorialMN._tutorialStep == TutorialMN.TutorialStep.levelUp)
                        {
                            _myBite++;
                        }

                        _accuracyLabel.GetComponent<UILabel>().color = _goodColor;
                        _accuracyLabel.GetComponent<UILabel>().effectColor = _goodColorShadow;
                        break;
                    }

                // A miss shows the miss colors and gives no growth.
                case 3:
                    {
                        _accuracyLabel.GetComponent<UILabel>().color = _missColor;
                        _accuracyLabel.GetComponent<UILabel>().effectColor = _missColorShadow;
                        break;
                    }
            }
            // Resetting the tweens first replays the label animation on every grade.
            _accuracyLabel.GetComponent<TweenAlpha>().ResetToBeginning();
            _accuracyLabel.GetComponent<TweenAlpha>().enabled = true;

            _accuracyLabel.GetComponent<TweenScale>().ResetToBeginning();
            _accuracyLabel.GetComponent<TweenScale>().enabled = true;

            _attackChk = false;
        }

    }

    public IEnumerator SetDownAnim()
    {
        // Waits 1 s, or 0 s in the tutorial, then re-opens the touch and fall handling.
        _setDownAnimTimer = 0;
        if (GameData.Instance._tutorialMN._isTutorial == false)
        {
            _setDownAnimTimer = 1;
        }
        else
        {
            _setDownAnimTimer = 0;
        }
        yield return new WaitForSeconds(_setDownAnimTimer);
        _downAniChk = true;
    }

    public void SizeCheck(int lv)
    {


        if (GameData.Instance._tutorialMN._isTutorial == false)
        {
            // Compares the table value, not the field, so the choice of ladder stays the same
            // after _growth has been overwritten.
            if (GameData.Instance._monsterData._growth >= 60)
            {
                switch (lv)
                {
                    case (1):
                        {
                            _growth = 60;
                            break;
                        }
                    case (2):
                        {
                            _growth = 40;
                            break;
                        }
                    // In tutorial mode _growth keeps its data value. Outside it, a data value of
                    // 60 or more takes the 60/40/20 ladder and anything lower takes 30/20/10.
                    case (3):
                        {
                            _growth = 20;
                            break;
                        }
                }
            }
            else
            {
                switch (lv)
                {
                    case (1):
                        {
                            _growth = 30;
                            break;
                        }
                    case (2):
                        {
                            _growth = 20;
                            break;
                        }
                    case (3):
                        {
                            _growth = 10;
                            break;
                        }
                }
            }
        }


        // In the enlarged form no further growth is tracked until SizeDown clears _myBite.
        if (_sizeUp == false)
        {
            // Example: _growth 30 with _tmpMaxMon 1 turns enlarged on the 30th point.
            if (_myBite * _tmpMaxMon >= _growth)
            {
                // 몬스터 커짐.
                SizeUp();
            }
            else
            {
                //percent
                float _percent = (_myBite * _tmpMaxMon) / _growth;
                // Example: 12 points toward 30 give 0.4 progress with 18 left; the division is
                // float because _growth is a float.
                GameData.Instance._uiMN.DrawFillChange((int)(_growth - (_myBite * _tmpMaxMon)), _percent);

            }
        }
    }

    public void SizeUp()
    {
        // The effects are switched off and then on so they replay.
        GameData.Instance._stageMN._megaMonEffect.SetActive(false);
        _changeEff.SetActive(false);
        GameData.Instance._soundMN.MonsterUP();
        GameData.Instance._uiMN.ShakeCame(2f);
        // The enlarged scale also widens the hit window and the size test.
        _myScale = 1.2f;
        _sizeUp = true;
        GameData.Instance._stageMN._megaMonEffect.SetActive(true);
        _changeEff.SetActive(true);

        MegaMonUp();
    }

    public void SizeDown()
    {
        GameData.Instance._uiMN.ShakeCame(1f);
        // Clears growth points, so the next enlarged form starts from zero.
        _myBite = 0;
        _myScale = 0.8f;
        _sizeUp = false;
        GameData.Instance._stageMN._megaMonEffect.SetActive(false);
        _changeEff.SetActive(true);
        MegaMonDown();


    }

    public void SetSaveMonsterData()
    {
        // For index 0 the current save object stays in place.
        if (index != 0)
        {
            _nowSaveData = GameData.Instance._playerData._monsterSaveDataDic[index];
        }

    }

    public void SaveSaveMonsterData()
    {

        // Keeps the larger of the saved best and the current bite number.
        if (GameData.Instance._gm._biteNum > _nowSaveData._bestSmashCount)
        {
            _nowSaveData._bestSmashCount = GameData.Instance._gm._biteNum;
        }

        // Stores the object in the dictionary under this monster's index, adding it if absent.
        GameData.Instance._playerData._monsterSaveDataDic[index] = _nowSaveData;
    }


    public void MonsterLevelChk(int exp)
    {
        int _monsterlevel = 0;
        // Maps experience to a level: with exp1 10 and exp2 30, exp 5 gives 1, 25 gives 2 and 30
        // gives 3.
        if (exp < exp1)
        {
            _monsterlevel = 1;
        }
        else if (exp < exp2)
        {
            _monsterlevel = 2;
        }
        else if (exp >= exp2)
        {
            _monsterlevel = 3;
        }
    }


    /// <summary>
    /// 메가몬에게 이벤트.
    /// </summary>

    public void MegaMonIconUp()
    {
        _megaMonScale.ResetToBeginning();
        _megaMonScale.enabled = true;

        _megaMonLabelScale.ResetToBeginning();
        _megaMonLabelScale.enabled = true;
    }

    public void MegaMonUp()
    {
        // Enlarges the monster button to match the enlarged form; MegaMonDown sets it back to 1.
        GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButton].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
    }

    public void MegaMonDown()
    {
        GameData.Instance._uiMN._uiObj[(int)UIMN.UI_Obj.MonsterButton].transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public void PowerSmoke()
    {
    }

    public void DieBgOn()
    {
        // Strongest shake plus a restart of the death background tween.
        GameData.Instance._uiMN.ShakeCame(5f);
        GameData.Instance._stageMN._dieBg.ResetToBeginning();
        GameData.Instance._stageMN._dieBg.enabled = true;
    }

    public void RevivalCalculation()
    {
        // The temporary rebirth is used first, removing the buff icon. After that, revives come
        // from _revival and relight the skill icon.
        if (_tmpRebirth > 0)
        {
            if (_tmpRevival)
            {
                SetRotate();
                RebirthEffect();
                GameData.Instance._uiMN.OffBurfIcon();
                if (_tmpRevival)
                {
                    _tmpRevival = false;
                }
            }


            else if (_revival > 0)
            {
                SetRotate();
                RebirthEffect();
                GameData.Instance._uiMN.OnLeftTopSkillEff();
                GameData.Instance._uiMN.SetMonsterSkillAlpha(0.5f);
            }
        }

        else if (_revival > 0)
        {
            SetRotate();
            Debug.Log("Effect!!");
            RebirthEffect();
            GameData.Instance._uiMN.OnLeftTopSkillEff();
            GameData.Instance._uiMN.SetMonsterSkillAlpha(0.5f);
        }

        // Clears any pending paid-revive state.
        _adsRivivalChk = 0;

        // One step toward death: with _revival 1 and _tmpRebirth 1, two misses are survived and
        // the third kills.
        _revivalSave++;
    }
    public void RebirthEffect()
    {
        // Off then on restarts the effect.
        _rebirthEff.SetActive(false);
        _rebirthEff.SetActive(true);
    }

    public void ShowMsg(string msg)
    {
        // Sets the text, then replays the fade and move tweens.
        _msgLabel.text = msg;
        _tweenAlpha.ResetToBeginning();
        _tweenAlpha.enabled = true;


        _tweenPosition.ResetToBeginning();
        _tweenPosition.enabled = true;
    }

    public void RevivalContinue(bool state)
    {
        switch (state)
        {
            // false = 중지 , true = 실행.
            case (false):
                {
                    // false resets the count and shows UI object 49.
                    _continueAdsCount = 0;
                    GameData.Instance._uiMN._uiObj[49].SetActive(true);
                    break;
                }
            case (true):
                {
                    _continueAdsCount++;
                    // The object is hidden only on exactly the second true call since the last
                    // false.
                    if(_continueAdsCount == 2)
                    {
                        GameData.Instance._uiMN._uiObj[49].SetActive(false);
                    }
                    break;
                }
        }
    }




    public enum PlayerLifeState
    {
        /// <summary>
        /// Set to death before SetDie runs, and by the game-over paths.
        /// </summary>
        live,
        death,

    }

    public enum PlayerAttackState
    {
        ready,
        /// <summary>
        /// normal = touch held and rising; canAttack = falling after a release; ready = idle after
        /// a landing or a bite.
        /// </summary>
        normal,
        canAttack,

    }

    /// <summary>
    /// Chooses where ParameterApply takes the monster's values from.
    /// </summary>
    public enum ParameterMode
    {
        /// <summary>
        /// 외부에서 입력
        /// </summary>
        index,
        /// <summary>
        /// 내부에서 입력
        /// </summary>
        editor,

    }
}
