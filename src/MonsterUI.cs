/*
 * Runs a swipe carousel that shows one monster skin in the lobby state or one map in the store
 * state, and registers itself on GameData in Awake. Update reads the first touch, or the mouse
 * when no touch is present, on the frame a drag starts. A large enough horizontal delta calls
 * SelectLeft or SelectRight. These set the step direction and call SelectMonster or SelectMap,
 * which record the outgoing and incoming indices, place the incoming item off to one side and
 * start the spring timer. Later frames of Update lerp both items until the timer passes its limit,
 * then close the outgoing one. _listLimit must match the list currently shown, because it bounds
 * right steps and drives the arrow buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterUI : MonoBehaviour
{
    public Transform _monsterPool;
    public List<MonsterSprite> _monsterList = new List<MonsterSprite>();
    public List<GameObject> _mapList = new List<GameObject>();
    public MonsterSprite _nowSelected;
    /// <summary>
    /// Scales the swipe threshold: a drag counts only when its start-frame delta.x is at least 10 ×
    /// _senstive in either direction.
    /// </summary>
    public float _senstive = 1;
    /// <summary>
    /// Master gate for swipe handling and the slide animation in Update; TouchOn sets it back to
    /// true after two seconds.
    /// </summary>
    public bool _touchChk = true;
    public enum SkinUse{use,notUse}
    public SkinUse _skinUseState;
    public float _timerForCloseSkin;
    public float _timerForCloseSkinLim;

    /// <summary>
    /// True while a slide between _beforeNum and _nextNum is animating; both Select methods refuse
    /// to start a new step while it is set.
    /// </summary>
    public bool _springOn;
    /// <summary>
    /// Set when a relative step starts and cleared once the outgoing item has been closed, so the
    /// close runs once per step.
    /// </summary>
    public bool _canCloseWin;
    /// <summary>
    /// +1 for a rightward drag, -1 for a leftward one, 0 below the threshold; recomputed on every
    /// drag start.
    /// </summary>
    public int _stepPower;
    public float _timerForSpring;
    public float _timerForSpringLim;
    /// <summary>
    /// Reciprocal of _timerForSpringLim, set in Start, so elapsed time times this rate gives the
    /// 0–1 lerp factor.
    /// </summary>
    public float _timerForSpringRate;

    public float _nextYValue;
    public float _nextXValue;
    /// <summary>
    /// Direction of the last step: -1 for left, +1 for right. Open and Close read it to choose
    /// which side an item enters from or leaves to.
    /// </summary>
    public int _saveTmpValue;

    public bool _selectMode;

    public float _minPos;
    public float _maxPos;
    public float _skinDistance;
    public float _mapDistance;

    /// <summary>
    /// Item count of the list being scrolled. Start sets it to the monster count and
    /// ChangeMonsterUIValue swaps it between monster and map counts.
    /// </summary>
    public int _listLimit;

    public bool _touchEnable;

    public int _nowSelectMonsterNum;
    public int _nowSelectMapNum;

    /// <summary>
    /// Index of the item sliding out during the current step.
    /// </summary>
    public int _beforeNum;
    /// <summary>
    /// Index of the item sliding in during the current step.
    /// </summary>
    public int _nextNum;

    void Awake()
    {
        GameData.Instance._monsterUI = this;
    }

    private void Start()
    {
        // Rightmost offset of the skin strip: with 5 skins and _skinDistance 700 this is 4 × 700 =
        // 2800.
        _maxPos = (_monsterList.Count - 1) * _skinDistance;
        // _timerForSpringLim must be nonzero here to give a finite rate; with a limit of 0.5 the
        // rate is 2, so the lerp factor reaches 1 after 0.5 s.
        _timerForSpringRate = 1 / _timerForSpringLim;
        _listLimit = _monsterList.Count;
    }

    /// <summary>
    /// Must be run with StartCoroutine; it only re-enables _touchChk after two seconds and never
    /// clears it.
    /// </summary>
    public IEnumerator TouchOn()
    {
        yield return new WaitForSeconds(2f);
        _touchChk = true;
    }

    /// <summary>
    /// Blocks swipes for two seconds, then allows them again; calls that overlap end at different
    /// times and each sets the flag back to true.
    /// </summary>
    public IEnumerator TouchEnableOn()
    {
        _touchEnable = false;
        yield return new WaitForSeconds(2f);
        _touchEnable = true;
    }

    void Update()
    {
        // Swipes and slides are handled only in the lobby (monster skins) and store (maps) states.
        if (GameData.Instance._gm._gameState == GM.GameState.lobby || GameData.Instance._gm._gameState == GM.GameState.store)
        {
            if (_touchChk)
            {
                if (UICamera.touchCount > 0)
                {
                    if(_touchEnable)
                    {
                        int touchTarget = 0;
                        float swapDis = 0f;
                        bool dragChk = false;

                        // Prefers real touches and falls back to mouse button 0 when no touch is
                        // present.
                        if (Input.touchCount > 0)
                        {
                            touchTarget = 0;
                        }
                        else
                        {
                            touchTarget = 1;
                        }

                        switch (touchTarget)
                        {
                            case 0:
                                // Only the frame where the drag starts is read, so the swipe
                                // decision uses that single frame's delta.x, not the whole drag
                                // distance.
                                if (UICamera.GetTouch(0).dragStarted)
                                {
                                    dragChk = true;
                                    swapDis = UICamera.GetTouch(0).delta.x;
                                }
                                break;
                            case 1:
                                if (UICamera.GetMouse(0).dragStarted)
                                {
                                    dragChk = true;
                                    swapDis = UICamera.GetMouse(0).delta.x;
                                }
                                break;
                        }

                        if (dragChk)
                        {
                            _timerForCloseSkin = 0;

                            // Worked example with _senstive 1: delta.x 15 gives +1 and calls
                            // SelectLeft, delta.x -12 gives -1 and calls SelectRight, and delta.x
                            // 5 gives 0 with no step.
                            if (swapDis >= 10 * _senstive)
                            {
                                _stepPower = 1;
                            }
                            else if (swapDis <= -10 * _senstive)
                            {
                                _stepPower = -1;
                            }
                            else
                            {
                                _stepPower = 0;
                            }

                            if (_stepPower != 0)
                            {
                                // Starting a step mid-slide would overwrite _beforeNum and
                                // _nextNum, so drags are ignored until the current slide finishes.
                                if (!_springOn)
                                {
                                    switch (_stepPower)
                                    {
                                        case 1:
                                            SelectLeft();
                                            break;
                                        case -1:
                                            SelectRight();
                                            break;
                                    }
                                }
                            }                        
                        }
                    }
                }

                if (_springOn)
                {
                    // The timer only exceeds the limit on the frame after it has crossed it, so
                    // the final lerp at factor 1 has already snapped both items into place before
                    // the close.
                    if (_timerForSpring > _timerForSpringLim)
                    {
                        _springOn = false;
                        _timerForSpring = 0;

                        if (_canCloseWin)
                        {
                            switch (GameData.Instance._gm._gameState)
                            {
                                case GM.GameState.lobby:
                                    // Deactivates the outgoing item and moves it off to the side
                                    // it slid toward; this relies on _saveTmpValue still holding
                                    // this step's direction.
                                    CloseMonsterSkin(_beforeNum);
                                    break;
                                case GM.GameState.store:
                                    CloseMap(_beforeNum);
                                    break;
                            }

                            _canCloseWin = false;
                        }
                    }
                    else
                    {
                        // Falls back to unscaled time when the game is paused (timeScale 0), so
                        // the slide still finishes.
                        float delta = Time.timeScale > 0f ? Time.deltaTime : Time.unscaledDeltaTime;
                        _timerForSpring += delta;
                        // Example: with rate 2 and 0.25 s elapsed the factor is 0.5. Each lerp
                        // starts from the current position, so the motion eases out and ends
                        // exactly on target once the factor is clamped to 1.
                        float value = _timerForSpring * _timerForSpringRate;

                        if (value > 1)
                        {
                            value = 1;
                        }

                        switch (GameData.Instance._gm._gameState)
                        {
                            case GM.GameState.lobby:
                                Vector3 beforePos = _monsterList[_beforeNum].transform.localPosition;
                                // Outgoing skin heads to -700 × direction: a right step (+1) sends
                                // it to x = -700 while the incoming one, opened at +700, moves to
                                // 0.
                                _monsterList[_beforeNum].transform.localPosition = Vector3.Lerp(beforePos, new Vector3(700f * -_saveTmpValue, beforePos.y, beforePos.z), value);

                                Vector3 nextPos = _monsterList[_nextNum].transform.localPosition;
                                _monsterList[_nextNum].transform.localPosition = Vector3.Lerp(nextPos, new Vector3(0, nextPos.y, nextPos.z), value);
                                break;
                            case GM.GameState.store:
                                beforePos = _mapList[_beforeNum].transform.localPosition;
                                // Same slide for maps, using _mapDistance instead of the fixed 700
                                // skin offset.
                                _mapList[_beforeNum].transform.localPosition = Vector3.Lerp(beforePos, new Vector3(_mapDistance * -_saveTmpValue, beforePos.y, beforePos.z), value);

                                nextPos = _mapList[_nextNum].transform.localPosition;
                                _mapList[_nextNum].transform.localPosition = Vector3.Lerp(nextPos, new Vector3(0, nextPos.y, nextPos.z), value);
                                break;
                        }
                    }
                }
            }
        }

        // Runs every frame in both states, even when touch is locked, so the arrow buttons always
        // match the current index.
        switch (GameData.Instance._gm._gameState)
        {
            case GM.GameState.lobby:
                ScrollState(_nowSelectMonsterNum);
                break;
            case GM.GameState.store:
                ScrollState(_nowSelectMapNum);
                break;
        }
    }

    /// <summary>
    /// A left step lowers the index; it is refused at index 0 or while a slide is running.
    /// </summary>
    public void SelectLeft()
    {
        // Set before the bounds check (but not during a slide), so a blocked left step still
        // changes the direction later used by Open and Close.
        if (!_springOn) _saveTmpValue = -1;
        
        switch (GameData.Instance._gm._gameState)
        {
            case GM.GameState.lobby:
                if (_nowSelectMonsterNum > 0)
                {
                    if (!_springOn)
                    {
                        SelectMonster(_saveTmpValue);
                    }
                }
                break;
            case GM.GameState.store:
                if (_nowSelectMapNum > 0)
                {
                    if (!_springOn)
                    {
                        SelectMap(_saveTmpValue);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// A right step raises the index; it is refused at _listLimit - 1 or while a slide is running.
    /// In the lobby this assumes _listLimit equals the monster count.
    /// </summary>
    public void SelectRight()
    {
        int nowNum = 0;

        switch (GameData.Instance._gm._gameState)
        {
            case GM.GameState.lobby:
                nowNum = _nowSelectMonsterNum;
                break;
            case GM.GameState.store:
                nowNum = _nowSelectMapNum;
                Debug.Log("_nowSelectMapNum " + _nowSelectMapNum);
                break;
        }

        // Example: with _listLimit 4, indices 0–2 may step right and index 3 may not.
        if (nowNum < _listLimit - 1)
        {
            if (!_springOn)
            {
                // Unlike SelectLeft, the direction is stored only once the step is allowed.
                _saveTmpValue = 1;

                switch (GameData.Instance._gm._gameState)
                {
                    case GM.GameState.lobby:
                        SelectMonster(_saveTmpValue);
                        break;
                    case GM.GameState.store:
                        SelectMap(_saveTmpValue);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// num is a relative step (+1/-1) when strongMove is false. When true it is an absolute list
    /// index, the view jumps there with no animation, and the choice is written to player data.
    /// </summary>
    public void SelectMonster(int num, bool strongMove = false)
    {
        if (!strongMove)
        {
            // Example: at index 2 with num -1, the outgoing index is 2 and the incoming and new
            // current index is 1.
            _nextNum = _nowSelectMonsterNum + num;
            _beforeNum = _nowSelectMonsterNum;
            _nowSelectMonsterNum = _nextNum;
            _nextXValue = _skinDistance * -num;
            // Must run before the spring starts so the incoming skin sits off-screen at ±700
            // before Update begins lerping it.
            OpenMonsterSkin(_nextNum);
            _timerForSpring = 0f;
            _springOn = true;
            _canCloseWin = true;
        }
        else
        {
            _nowSelectMonsterNum = num;
            StrongOpenMonsterSkin(num);
            // Only the jump path writes the lobby index to player data; relative steps update the
            // current monster through SetMonsterStatus alone.
            SetMonsterValue();
        }
    }

    /// <summary>
    /// Places the skin on the side it enters from (+700 for a right step, -700 for a left one),
    /// shows it and refreshes the monster details.
    /// </summary>
    public void OpenMonsterSkin(int num)
    {
        float pos = _saveTmpValue > 0 ? 700f : -700f;
        _monsterList[num].transform.localPosition = new Vector3(pos, 0, 0);
        _monsterList[num].gameObject.SetActive(true);
        SetMonsterStatus(num);
        GameData.Instance._uiMN.CloseMalPungSun();
        GameData.Instance._uiMN.SetDeathTypeOff();
    }

    public void CloseMonsterSkin(int num)
    {
        // Mirror of OpenMonsterSkin: a right step (+1) parks the closed skin at -700, the side it
        // slid toward.
        float pos = _saveTmpValue < 0 ? 700f : -700f;
        _monsterList[num].transform.localPosition = new Vector3(pos, 0, 0);
        _monsterList[num].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows only the skin at num, centred at zero, and hides every other one.
    /// </summary>
    public void StrongOpenMonsterSkin(int num)
    {
        for (int i = 0; i < _monsterList.Count; i++)
        {
            if (num == i)
            {
                _monsterList[i].gameObject.SetActive(true);
                _monsterList[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                _monsterList[i].gameObject.SetActive(false);
            }
        }

        SetMonsterStatus(num);
    }    

    /// <summary>
    /// Refreshes the lobby for the skin at list position num: arrow buttons, name, feature, cost,
    /// experience, price and skill icon. It also makes that monster the player's current one, so
    /// every slide changes the selection.
    /// </summary>
    public void SetMonsterStatus(int num)
    {
        // Index 0 hides the left arrow and the last index hides the right one. A single-skin list
        // takes the index-0 branch, so its right arrow stays visible.
        if (num == 0)
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.LobbyLeftArr].SetActive(false);
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.LobbyRightArr].SetActive(true);
        }
        else if (num == _monsterList.Count - 1)
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.LobbyLeftArr].SetActive(true);
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.LobbyRightArr].SetActive(false);
        }
        else
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.LobbyLeftArr].SetActive(true);
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.LobbyRightArr].SetActive(true);
        }

        // List positions can differ from data indices; _originIndex maps the shown skin to its
        // entry in the monster data and save dictionaries.
        int originIndex = _monsterList[num]._originIndex;

        UIMN m = GameData.Instance._uiMN;
        // Builds a localization key from a prefix and the origin index, looks it up, then passes
        // the result through SentenceBuild again.
        m._inGameLabelUI[7].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MON_FEATURE_", originIndex)));
        m._inGameLabelUI[8].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("MON_NAME_", originIndex)));
        m._inGameLabelUI[5].text = GameData.Instance._monsterDataList[originIndex]._cost.ToString();

        m.SetExpMonster(originIndex);
        m.SetPriceMonster(originIndex);
        m.SetMonsterSkillIcon(GameData.Instance._monsterDataList[originIndex].skillNum);
        m.EndSkillExplain(0.4f);

        GameData.Instance._player.InitPlayerState(originIndex);
        GameData.Instance._player._monster = _monsterList[num];
        GameData.Instance._playerData._nowMonster = originIndex;
        GameData.Instance._soundMN.MonsterUP();

        // The upgrade control is shown only for monsters at level 1 or higher.
        if (GameData.Instance._playerData._monsterSaveDataDic[originIndex]._lv > 0)
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.Upgrade].SetActive(true);
        }
        else
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.Upgrade].SetActive(false);
        }

        // The max-upgrade button is shown only when current experience reaches that level's
        // threshold: exp1 at level 1, exp2 at level 2. At level 0 it keeps whatever state it
        // already had.
        switch (GameData.Instance._playerData._monsterSaveDataDic[originIndex]._lv)
        {
            case 1:
                if (GameData.Instance._playerData._monsterSaveDataDic[originIndex]._exp >= GameData.Instance._monsterDataList[originIndex].exp1)
                {
                    GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.MaxUpgradeButton].SetActive(true);
                }
                else
                {
                    GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.MaxUpgradeButton].SetActive(false);
                }
                break;
            case 2:
                if (GameData.Instance._playerData._monsterSaveDataDic[originIndex]._exp >= GameData.Instance._monsterDataList[originIndex].exp2)
                {
                    GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.MaxUpgradeButton].SetActive(true);
                }
                else
                {
                    GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.MaxUpgradeButton].SetActive(false);
                }
                break;
        }        
        
        // From level 3 up, the max-upgrade button and UI object 1 are both hidden.
        if(GameData.Instance._playerData._monsterSaveDataDic[originIndex]._lv > 2)
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.MaxUpgradeButton].SetActive(false);
            GameData.Instance._uiMN._uiObj[1].SetActive(false);
        }
    }

    /// <summary>
    /// Writes both the lobby list position and the matching origin index of the current skin into
    /// player data.
    /// </summary>
    public void SetMonsterValue()
    {
        int originIndex = _monsterList[_nowSelectMonsterNum]._originIndex;
        GameData.Instance._playerData._nowMonsterLobbyNum = _nowSelectMonsterNum;
        GameData.Instance._playerData._nowMonster = originIndex;
    }

    /// <summary>
    /// Sets _selectMode to option, and _skinUseState to use when option is true or notUse when
    /// false. Every loop pass writes the same value, so with an empty monster list the state is
    /// left unchanged.
    /// </summary>
    public void SetMonsterView(bool option)
    {
        bool state = true;
        _selectMode = option;

        for (int i = 0; i < _monsterList.Count; i++)
        {
            if(!option)
            {
                _skinUseState = SkinUse.notUse;
            }
            else if(option == state)
            {
                _skinUseState = SkinUse.use;
            }
        }
    }

    /// <summary>
    /// Activates every skin without moving any of them, so they stay wherever they were last
    /// placed.
    /// </summary>
    public void ShowAll()
    {
        for (int i = 0; i < _monsterList.Count; i++)
        {
            _monsterList[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Map version of SelectMonster: num is a relative step unless strongMove is true. Both paths
    /// end by reapplying the current map's theme.
    /// </summary>
    public void SelectMap(int num, bool strongMove = false)
    {
        if (!strongMove)
        {
            _nextNum = _nowSelectMapNum + num;
            _beforeNum = _nowSelectMapNum;
            _nowSelectMapNum = _nextNum;

            Debug.Log("맵 번호2 " + _nowSelectMapNum + " _beforeNum " + _beforeNum + " _nowSelectMapNum " + _nowSelectMapNum);

            float nextXValue = _mapDistance * -num;
            OpenSelectedMap(_nextNum);
            // Applies the incoming map's theme as the slide starts; SetMoapValue below applies it
            // again.
            _mapList[_nowSelectMapNum].GetComponent<MapData>().SetTheme();
            _nextXValue = nextXValue;
            _timerForSpring = 0f;
            _springOn = true;
            _canCloseWin = true;
        }
        else
        {
            // Refreshes the arrows for the target index before jumping, using whatever _listLimit
            // is at that moment.
            ScrollState(num);
            _nowSelectMapNum = num;
            StrongOpenMap(num);
            Debug.Log("맵 번호1 " + num);
        }

        SetMoapValue();
    }

    /// <summary>
    /// Places the incoming map one _mapDistance to the right for a right step or to the left for a
    /// left step, then shows it.
    /// </summary>
    public void OpenSelectedMap(int num)
    {
        float pos = _saveTmpValue > 0 ? _mapDistance : -1 * _mapDistance;
        _mapList[num].transform.localPosition = new Vector3(pos, 0, 0);
        _mapList[num].gameObject.SetActive(true);
    }

    /// <summary>
    /// Drives the home arrows from an index and _listLimit; Update calls it every frame, so
    /// _listLimit must match the list being shown.
    /// </summary>
    public void ScrollState(int order)
    {
        if(order == 0)
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.HomeLeftArr].SetActive(false);
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.HomeRightArr].SetActive(true);
        }
        else if(order == _listLimit - 1)
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.HomeLeftArr].SetActive(true);
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.HomeRightArr].SetActive(false);
        }
        else
        {
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.HomeLeftArr].SetActive(true);
            GameData.Instance._uiMN._uiObj[(int)GameData.UISTATES.HomeRightArr].SetActive(true);
        }
    }

    /// <summary>
    /// Shows only the map at num, centred at zero, and hides the others.
    /// </summary>
    public void StrongOpenMap(int num)
    {
        for (int i = 0; i < _mapList.Count; i++)
        {
            if (num == i)
            {
                _mapList[i].SetActive(true);
                _mapList[i].transform.localPosition = Vector3.zero;
            }
            else
            {
                _mapList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Applies the theme of the map at the current map index.
    /// </summary>
    public void SetMoapValue()
    {
        int index = _mapList[_nowSelectMapNum].GetComponent<MapData>().index;
        _mapList[_nowSelectMapNum].GetComponent<MapData>().SetTheme();
    }

    /// <summary>
    /// Stores the current map index in player data and saves it, then starts the store-to-lobby
    /// closing coroutine.
    /// </summary>
    public void SaveSelectMap()
    {
        SetMoapValue();
        GameData.Instance._playerData._nowMapNum = _nowSelectMapNum;
        GameData.Instance.SaveData();
        StartCoroutine(GameData.Instance._uiMN.CloseStoreToLobby());
    }

    public void CloseMap(int num)
    {
        // Mirror of OpenSelectedMap: a right step parks the closed map at -_mapDistance.
        float pos = _saveTmpValue < 0 ? _mapDistance : -1 * _mapDistance;
        _mapList[num].transform.localPosition = new Vector3(pos, 0, 0);
        _mapList[num].SetActive(false);
    }

    /// <summary>
    /// Swaps the carousel to the other list. Called in the lobby it jumps the map list to num;
    /// called in the store it jumps the monster list to num and restores the saved map index and
    /// theme.
    /// </summary>
    public void ChangeMonsterUIValue(int num)
    {
        switch (GameData.Instance._gm._gameState)
        {
            case GM.GameState.lobby:
                // _listLimit is updated before the jump so the arrow check inside SelectMap uses
                // the map count.
                _listLimit = _mapList.Count;
                SelectMap(num, true);
                _nowSelectMapNum = num;
                break;
            case GM.GameState.store:
                _listLimit = _monsterList.Count;
                // num is passed straight to InitPlayerState here, while SelectMonster treats the
                // same value as a list position.
                GameData.Instance._player.InitPlayerState(num);
                SelectMonster(num, true);
                // Overwrites the map index with the saved one, so leaving the store restores the
                // persisted map rather than the last one browsed.
                _nowSelectMapNum = GameData.Instance._playerData._nowMapNum;
                SetMoapValue();

                _nowSelectMonsterNum = num;
                break;
        }

        ScrollState(num);
        // Clears both pending offsets so no stale step offset remains after the jump.
        InitNextXValue();
    }

    /// <summary>
    /// Reconciles the saved purchase flags with the scene's maps. An empty save is seeded from the
    /// scene, a matching save is copied into the maps, and a shorter save is copied and then
    /// extended with the scene's defaults. A longer save is read only up to the map count, and its
    /// extra entries are kept.
    /// </summary>
    public void ApplyMapSaveData()
    {
        if(GameData.Instance._playerData._mapSaveData == null)
        {
            GameData.Instance._playerData._mapSaveData = new List<bool>();
        }

        if(GameData.Instance._playerData._mapSaveData.Count != 0)
        {
            if(GameData.Instance._playerData._mapSaveData.Count == _mapList.Count)
            {
                for (int i = 0; i < _mapList.Count; i++)
                {
                    _mapList[i].GetComponent<MapData>().purchased = GameData.Instance._playerData._mapSaveData[i];
                }
            }
            else if(GameData.Instance._playerData._mapSaveData.Count < _mapList.Count)
            {
                // Example: 3 saved flags and 5 maps copy flags 0–2 into the maps, then append the
                // scene's own flags for maps 3 and 4 to the save.
                for (int i = 0; i < GameData.Instance._playerData._mapSaveData.Count; i++)
                {
                    _mapList[i].GetComponent<MapData>().purchased = GameData.Instance._playerData._mapSaveData[i];
                }

                for (int i = GameData.Instance._playerData._mapSaveData.Count; i < _mapList.Count; i++)
                {
                    GameData.Instance._playerData._mapSaveData.Add(_mapList[i].GetComponent<MapData>().purchased);
                }
            }
            else
            {
                for (int i = 0; i < _mapList.Count; i++)
                {
                    _mapList[i].GetComponent<MapData>().purchased = GameData.Instance._playerData._mapSaveData[i];
                }
            }
        }
        else
        {
            for (int i = 0; i < _mapList.Count; i++)
            {
                GameData.Instance._playerData._mapSaveData.Add(_mapList[i].GetComponent<MapData>().purchased);
            }
        }
    }

    /// <summary>
    /// Resets the pending X and Y offsets to zero.
    /// </summary>
    public void InitNextXValue()
    {
        _nextXValue = 0;
        _nextYValue = 0;
    }
}
