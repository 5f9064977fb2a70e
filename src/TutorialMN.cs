/*
 * Runs a staged in-game tutorial as a per-frame state machine and registers itself on
 * GameData.Instance._tutorialMN. StartTutorial sets up the UI, player and game, then InitTutorial
 * resets the counters and sets _isTutorial, after which Update calls TutorialManage every frame.
 * Each TutorialStep passes through StepProgress start, progress and fin. Progress either waits for
 * NextBtnClick or polls player, enemy and game-manager fields until a condition is met.
 * FinTutorial clears _isTutorial, which stops the machine, and opens the lobby popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 게임 튜토리얼 진행 매니저
/// 튜토리얼의 작동 흐름을 관리한다.
/// </summary>
public class TutorialMN : MonoBehaviour {


    public UILabel _dialogLabel;
    public GameObject _explainBox;
    public UILabel _explainLabel;
    public BoxCollider _tutorialPopupCollider;
    /// <summary>
    /// Queued dialogue lines that NextBtnClick shows in order through _mentIndex. firstExplain
    /// fills the list and clears it in its fin case, so it is empty again by tutorialFin.
    /// </summary>
    public List<string> _tutorialMent = new List<string>();
    public List<string> _tutorialBottomMent = new List<string>();
    public List<UILabel> _lobbyTutorialLabel = new List<UILabel>();

    /// <summary>
    /// Index 0 is the dialogue popup and index 2 is the tweened popup started in InitTutorial.
    /// </summary>
    public List<GameObject> _tutorialPopup = new List<GameObject>();
    /// <summary>
    /// Progress counters for the jump, smash and dodge steps; each step ends when its counter
    /// reaches 2.
    /// </summary>
    public int _tutorialJump, _tutorialSmash, _tutorialDodge;
    public TutorialState _tutorialState;
    public TutorialStep _tutorialStep;
    public StepProgress _stepProgress;

    /// <summary>
    /// UI의 튜토리얼 상태
    /// </summary>
    public bool _isUITutorial = false;

    /// <summary>
    /// 터치가 활성화가 되었는지 체크하는 불값
    /// </summary>
    public bool _isCanStartTut;

    /// <summary>
    /// 튜토리얼 시작인지 체크하는 불값.
    /// </summary>
    public bool _isTutorial = false;

    /// <summary>
    /// 파괴했는지 체크하는 불값
    /// </summary>
    public bool _isChkDestroy;

    /// <summary>
    /// 팝업된 튜토리얼 캐릭터의 상태 변화 체크
    /// </summary>
    public bool _isChkPopupState;

    /// <summary>
    /// 몬스터 나타난 게 확인하는 불값
    /// </summary>
    public bool _isChkMegaMon;

    /// <summary>
    /// 점프했는지 체크하는 불값
    /// </summary>
    public bool _isChkJump;

    /// <summary>
    /// 레벨업 체크하는 불값
    /// </summary>
    public bool _isCanLevelUp;

    /// <summary>
    /// 실수 체크
    /// </summary>
    public int _mistakeType;

    // 튜토리얼 진행된 값().
    public int _tutorialStepOrder;
               
                
    /// <summary>
    /// Highest _gm._biteNum seen during the levelUp step, used to detect each new bite.
    /// </summary>
    private int _lastBiteNum;
    /// <summary>
    /// Level-up gauge for the levelUp step: each counted bite adds 0.5, so the second bite reaches
    /// 1.0 and triggers SizeUp.
    /// </summary>
    private float _fillAmount;
    /// <summary>
    /// Index of the next _tutorialMent line to show; it is reset only when NextBtnClick runs past
    /// the end of the list.
    /// </summary>
    private int _mentIndex;

    public enum TutorialState {
        start,
        progress,
        fin
    }

    public enum TutorialStep {
        firstExplain,
        jumpComplete,
        smashPractice,
        bigSizeDodge,
        levelUp,
        tutorialFin
    }

    public enum StepProgress {
        start,
        progress,
        fin
    }

    /// <summary>
    /// 스크립트 시작간.
    /// </summary>
    void Awake() {
        GameData.Instance._tutorialMN = this;
    }

    /// <summary>
    /// _isTutorial is set at the end of InitTutorial and cleared in FinTutorial, so the machine
    /// only ticks between those two calls.
    /// </summary>
    void Update() {
        if(_isTutorial) {
            TutorialManage();
        }
    }

    #region 튜토리얼 진행
    /// <summary>
    /// 튜토리얼 초기화
    /// </summary>
    public void InitTutorial() {
        // Restarts the popup tween from its beginning so it plays again on a repeat run.
        var popupTween = _tutorialPopup[2].GetComponent<TweenPosition>();
        popupTween.ResetToBeginning();
        popupTween.PlayForward();
        popupTween.enabled = true;
        _tutorialPopup[2].SetActive(true);
        // The tutorial is flagged as done in saved player data as soon as it starts, not when it
        // finishes.
        GameData.Instance._playerData._tutorialChk = true;
        GameData.Instance.SaveData();
        _tutorialState = TutorialState.start;
        _tutorialStep = TutorialStep.firstExplain;
        _stepProgress = StepProgress.start;
        

        // Counters and flags go back to their starting values so that a repeated tutorial starts
        // its thresholds from zero.
        _tutorialJump = 0;
        _tutorialSmash = 0;
        _tutorialDodge = 0;
        _isChkPopupState = true;
        _isChkDestroy = true;
        _isChkMegaMon = false;
        _isCanLevelUp = true;
        _lastBiteNum = 0;
        _fillAmount = 0;
        _isUITutorial = false;

        _isTutorial = true;

        GameData.Instance._adsManager._admobMN.BottomBannerHide();
    }

    /// <summary>
    /// 튜토리얼 시작.
    /// </summary>
    public void StartTutorial() {
        // Required order: the tutorial UI, then player state with 1, then the game start state,
        // and last InitTutorial, which arms the state machine.
        GameData.Instance._uiMN.InitTutorialUI();
        GameData.Instance._player.InitPlayerState(1);

        GameData.Instance._gm.GameStartStateChange();

        InitTutorial();
    }

    /// <summary>
    /// 튜토리얼 진행 관리
    /// </summary>
    public void TutorialManage() {

        // Pattern for each step: start runs once for setup and moves to progress; progress runs
        // every frame until something sets fin; fin runs once and moves to the next step's start.
        // For example, jumpComplete start goes to progress, two counted jumps set fin, and fin
        // then goes to smashPractice start.
        switch(_tutorialStep) {
            case TutorialStep.firstExplain:

                switch(_stepProgress) {
                    case StepProgress.start:
                        // The player and the enemy spawner stay off while the opening dialogue is
                        // on screen.
                        GameData.Instance._player.enabled = false;
                        GameData.Instance._enemyMN.enabled = false;

                        _tutorialState = TutorialState.progress;
                        _tutorialPopup[0].SetActive(true);

                        // 첫 시작
                        _dialogLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_EX",0));
                        // Only the second sentence is queued, because the first is already on the
                        // label; NextBtnClick shows it next.
                        _tutorialMent.Add(Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_EX", 1)));

                        _stepProgress = StepProgress.progress;
                        break;
                    // No polling happens here; only NextBtnClick can move this step to fin.
                    case StepProgress.progress:

                        break;
                    case StepProgress.fin:
                        Time.timeScale = 1;
                        GameData.Instance._player.enabled = true;

                        _tutorialPopup[0].SetActive(false);
                        // Empties the queue so that the final dialogue starts with nothing to page
                        // through.
                        _tutorialMent.Clear();

                        _stepProgress = StepProgress.start;
                        _tutorialStep = TutorialStep.jumpComplete;
                        break;

                }



                break;

            case TutorialStep.jumpComplete:

                switch(_stepProgress) {
                    case StepProgress.start:
                           
                        _explainBox.SetActive(true);
                        _explainLabel.text = Localization.Get("TUT_EX1");

                        _stepProgress = StepProgress.progress;
                        break;
                    case StepProgress.progress:
                        // A jump counts when the player reaches _upMax in the normal attack state.
                        // _isChkJump latches it so a peak held over several frames counts once,
                        // and it clears when the condition drops. For example, the frames true,
                        // true, false, true give 2 jumps and set fin.
                        if (GameData.Instance._player._upMax && GameData.Instance._player._playerAttackState == Player.PlayerAttackState.normal) {
                            if( !_isChkJump) {
                                _tutorialJump += 1;
                                _isChkJump = true;

                                if(_tutorialJump == 2) {
                                    _stepProgress = StepProgress.fin;
                                }
                            }
                        } else {
                            _isChkJump = false;
                        }



                        break;
                    case StepProgress.fin:


                        _tutorialStep = TutorialStep.smashPractice;
                        _stepProgress = StepProgress.start;
                        break;
                }

                break;

            case TutorialStep.smashPractice:

                switch(_stepProgress) {
                    case StepProgress.start:

                        GameData.Instance._enemyMN.enabled = true;

                        GameData.Instance._enemyMN._enemySize = -1;
                        _explainLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_EX", 2));
                        _stepProgress = StepProgress.progress;
                        break;
                    case StepProgress.progress:
                        // Any bite counts as one smash, whatever _biteNum was. Zeroing _biteNum,
                        // _myBite and the score display lets the next bite be seen as a fresh rise
                        // above 0.
                        if (GameData.Instance._gm._biteNum > 0) {
                            _tutorialSmash += 1;
                            GameData.Instance._gm._biteNum = 0;
                            GameData.Instance._player._myBite = 0;

                            GameData.Instance._uiMN.ScoreInit(0);
                        }

                        // A death only changes the hint text; clearing _isDie shows the hint once
                        // per death and keeps the step running.
                        if (GameData.Instance._player._isDie) {
                            _explainLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_BOT_EX", 2));
                            GameData.Instance._player._isDie = false;
                        }

                        if(_tutorialSmash == 2) {
                            Debug.Log("스메시 모두 끝냄.");
                            _stepProgress = StepProgress.fin;
                        }
                        break;
                    case StepProgress.fin:
                        _tutorialStep = TutorialStep.bigSizeDodge;
                        _stepProgress = StepProgress.start;
                        break;
                }

                break;

            case TutorialStep.bigSizeDodge:

                switch(_stepProgress) {
                    case StepProgress.start:

                        GameData.Instance._enemyMN.enabled = true;

                        GameData.Instance._player._growth = 30;

                        GameData.Instance._enemyMN._enemySize = 10;
                        _explainLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_EX", 3));
                        _stepProgress = StepProgress.progress;
                        break;
                    case StepProgress.progress:
                        // Bites are undone here without counting, so only dodges advance this
                        // step.
                        if (GameData.Instance._gm._biteNum > 0) {

                            GameData.Instance._gm._biteNum = 0;
                            GameData.Instance._player._myBite = 0;

                            GameData.Instance._uiMN.ScoreInit(0);
                        }

                        Transform enemyTrans;
                        // An enemy counts as dodged once its local x passes -700 while its
                        // _isChkCrash flag is unset and its localScale.x equals exactly 1.2f.
                        // Setting _isChkCrash stops the same enemy from being counted on later
                        // frames. The second dodge sets fin.
                        for (int i = 0; i < GameData.Instance._enemyMN._existEnemyObj.Count; i++) {
                            if (GameData.Instance._enemyMN._existEnemyObj[i].transform.localPosition.x < -700) {
                                enemyTrans = GameData.Instance._enemyMN._existEnemyObj[i].transform;
                                if (!enemyTrans.GetComponent<Enemy>()._isChkCrash) {
                                    if (enemyTrans.transform.localScale.x == 1.2f) {
                                        Debug.Log("큰몬스터 피하기 " +enemyTrans.transform.localScale.x);
                                        enemyTrans.GetComponent<Enemy>()._isChkCrash = true;
                                        _tutorialDodge += 1;

                                        if(_tutorialDodge == 2) {
                                            _stepProgress = StepProgress.fin;
                                        }
                                    }
                                }


                            }


                        }

                        if (GameData.Instance._player._isDie) {
                            _explainLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_BOT_EX", 3));
                            GameData.Instance._player._isDie = false;
                        }

                        break;
                    case StepProgress.fin:
                        _tutorialStep = TutorialStep.levelUp;
                        _stepProgress = StepProgress.start;
                        
                        break;
                }

                break;

            case TutorialStep.levelUp:

                switch(_stepProgress) {
                    case StepProgress.start:
                        GameData.Instance._enemyMN.enabled = true;

                        GameData.Instance._enemyMN._enemySize = -1;

                        // Clears enemies left from the dodge step before the level-up practice
                        // begins.
                        GameData.Instance._gm.RemoveAllEnemy();
                        _explainLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_EX", 4));
                        _stepProgress = StepProgress.progress;
                        break;
                    case StepProgress.progress:
                        // Once the player has grown, _isChkMegaMon records it and enemies switch
                        // to size 5.
                        if (GameData.Instance._player._sizeUp) {
                            _isChkMegaMon = true;

                            GameData.Instance._enemyMN._enemySize = 5;
                        }
                        //레벨업 체크.
                        if (GameData.Instance._gm._biteNum > _lastBiteNum && _isCanLevelUp && !GameData.Instance._player._sizeUp) {
                            _fillAmount += 0.5f;
                            if ((_fillAmount) >= 0.9f) {
                                _fillAmount = 1.0f;
                                GameData.Instance._player.SizeUp();
                            }
                            GameData.Instance._uiMN.ScoreInit(GameData.Instance._gm._biteNum, _fillAmount);
                            // _isCanLevelUp, together with the _lastBiteNum check below, lets each
                            // rise in _biteNum count once.
                            _isCanLevelUp = false;
                        }

                        if (_lastBiteNum < GameData.Instance._gm._biteNum) {
                            _lastBiteNum = GameData.Instance._gm._biteNum;
                            _isCanLevelUp = true;
                        }

                        // Dying while grown ends the step, and _isDie is left set. Dying while
                        // small ends the step only if the player had grown before; either way it
                        // shows the hint and clears _isDie.
                        if (GameData.Instance._player._isDie) {
                            if (GameData.Instance._player._sizeUp) {
                                _stepProgress = StepProgress.fin;
                            }
                            else {
                                if (_isChkMegaMon) {
                                    _stepProgress = StepProgress.fin;
                                }

                                _explainLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_BOT_EX", 4));
                                GameData.Instance._player._isDie = false;
                            }
                        }

                        // Having grown and then lost the size also ends the step.
                        if(_isChkMegaMon && !GameData.Instance._player._sizeUp) {
                            _stepProgress = StepProgress.fin;
                        }

                        break;
                    case StepProgress.fin:
                        _tutorialStep = TutorialStep.tutorialFin;
                        _stepProgress = StepProgress.start;
                        
                        break;
                }


                break;

            case TutorialStep.tutorialFin:

                switch(_stepProgress) {
                    case StepProgress.start:

                        // Time is frozen for the closing dialogue and only returns to normal in
                        // FinTutorial.
                        Time.timeScale = 0;
                        _tutorialState = TutorialState.progress;

                        GameData.Instance._player.enabled = false;
                        GameData.Instance._enemyMN.enabled = false;

                        _tutorialPopup[0].SetActive(true);

                        GameData.Instance._gm.InitGMData();

                        _dialogLabel.text = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("TUT_EX", 10));

                        _stepProgress = StepProgress.progress;
                        break;
                    case StepProgress.progress:

                        break;
                    case StepProgress.fin:

                        // FinTutorial clears _isTutorial, so this case runs only once.
                        FinTutorial();

                        break;

                }




                break;
        }
    }

    /// <summary>
    /// 튜토리얼툭 넥스트버튼 클릭 시 호출
    /// </summary>
    public void NextBtnClick() {
        // Each click shows the next queued line until the index equals Count; the click after that
        // sets fin and resets the index. With one queued line, the first click shows it and the
        // second ends the step. With an empty list, the first click ends the step.
        if(_mentIndex == _tutorialMent.Count) {
            _stepProgress = StepProgress.fin;
            _mentIndex = 0;
            
        } else {
            _dialogLabel.text = _tutorialMent[_mentIndex];
            _mentIndex++;
        }
    }

    /// <summary>
    /// 다음 단계로 넘김.
    /// </summary>
    public void TutorialNextStep(bool enemyMNChk = true, int enemySize = -1, float growth = 30) {
        // Resumes time before ClickTimer starts, because WaitForSeconds uses scaled time and would
        // not finish while timeScale is 0. Player growth is always set to 5 here.
        Time.timeScale = 1;
        GameData.Instance._player.enabled = true;
        GameData.Instance._enemyMN.enabled = enemyMNChk;

        GameData.Instance._player._growth = 5;

        GameData.Instance._enemyMN._enemySize = enemySize;
        
        _isChkPopupState = false;
        StartCoroutine(ClickTimer());
    }

    /// <summary>
    /// 튜토리얼을 완료한 경우 의미한다.
    /// </summary>
    public void FinTutorial() {
        Time.timeScale = 1f;
        GameData.Instance._player.enabled = true;
        GameData.Instance._enemyMN.enabled = true;

        // Since order 100 matches no index in a list of 100 or fewer entries, every popup gets
        // SetActive(false).
        VisivilityObj(_tutorialPopup, 100, true);
                
        GameData.Instance._soundMN.CallEffectSound((int)SoundMN.EffectSoundName.damaneC);

        // Takes one off the total and daily play counts before GameEndEvent runs.
        GameData.Instance._playerData._totalPlayCount -= 1;
        GameData.Instance._playerData._dailyAchievement.dailyPlay -= 1;

        GameData.Instance._gm.GameEndEvent();
                   
		LobbyTutorial();
		// _isUITutorial marks that the lobby explanation is showing; InitLobbyUIState clears it.
		_isUITutorial = true;
        _isTutorial = false;
    }

    /// <summary>
    /// 리스트 형태의 오브젝트를 파라미터로 보내어 on/off 시킨다.
    /// </summary>
    /// <param name="_obj"></param>
    void VisivilityObj(List<GameObject> _obj, int order, bool _visible) {
        // Only the element at index order gets _visible; every other element gets the opposite
        // value.
        for (int i = 0; i < _obj.Count; i++) {
            if(i == order) {
                _obj[i].SetActive(_visible);
            } else {
                _obj[i].SetActive(!_visible);
            }
        }
    }

    /// <summary>
    /// 터치가 활성화 되는 타이머입니다.
    /// </summary>
    /// <returns></returns>
    IEnumerator ClickTimer() {
        // Blocks popup clicks for 0.1 scaled seconds so that one tap cannot trigger the popup
        // twice in a row.
        _tutorialPopupCollider.enabled = false;

        yield return new WaitForSeconds(0.1f);

        _tutorialPopupCollider.enabled = true;
        Debug.Log("클릭 활성화");
    }
    #endregion


    #region Lobby Tutorial

    /// <summary>
    /// 로비에 간단한 설명을 띄우는 함수.
    /// </summary>
    public void LobbyTutorial() {
        // Opens lobby popup box 3 with an empty message.
        GameData.Instance._uiMN.PopUPBox(3, string.Empty);

        Debug.Log("로비 튜토리얼");
    }

    /// <summary>
    /// 상단 바의 튜토리얼 활성화 체크, 만약 비활성화 시 로비로 나간다면 튜토리얼을 초기화하는 함수.
    /// </summary>
    public void InitLobbyUIState() {
        if (_isUITutorial) {
            _isUITutorial = false;
        }
    }

	#endregion
}
