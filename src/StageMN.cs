/*
 * Registers itself in the shared GameData on Awake, then runs the stage's background theme,
 * scrolling and time-based difficulty. SetTheme copies the chosen BgThemeMN's scrolling layers,
 * enemy set and music clips into this and other managers, tweens the main UI colors and, for a new
 * theme, fades it in; CloseTheme runs when that fade finishes and hides the other themes.
 * FixedUpdate raises _moveSpeed while in game and steps difficulty through SetDifficult as play
 * time passes, and in every state it scrolls and wraps the near and middle layers. SetInit clears
 * the speed gain and difficulty flags before a run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageMN : MonoBehaviour
{
    /// <summary>
    /// Indexed by theme number; SetThemeChange cycles through it in order.
    /// </summary>
    public List<BgThemeMN> _themeList = new List<BgThemeMN>();
    public BgThemeMN _nowSelectedTheme;
    /// <summary>
    /// Kept in step with _nowSelectedTheme by SetTheme; CloseTheme uses it to decide which theme
    /// stays active.
    /// </summary>
    public int _nowSelectThemeNum;
    public TweenColor _dieBg;
    public TweenScale _middleObj;
    public TweenScale _nearObj;
    public float _middleDistanceBgSpeed;
    public float _moveSpeed;

    public float _minSpeed;
    public float _maxSpeed;

    /// <summary>
    /// FixedUpdate indexes _middleBgObj with _nearBgObj.Count, so the middle list needs at least as
    /// many tiles as the near list.
    /// </summary>
    public List<GameObject> _nearBgObj = new List<GameObject>();
    public List<GameObject> _middleBgObj = new List<GameObject>();

    public float _timerForEnemy; // 적 몬스터 출현 시간

	/// <summary>
	/// Needs at least six ascending entries, in seconds; entry k is the play time after which
	/// difficulty level k applies (entry 0 is never compared).
	/// </summary>
	public List<float> _diffTimerList = new List<float>(); //난이도 조절하는 시간별로 담는 arr

	public GameObject _megaMonEffect;
	public TweenColor _ghostEffBg;
	public UISprite _ghostEffSprite;
	public Light _directLight;
	public float _addSpeed;

	/// <summary>
	/// One flag per difficulty level, so each level's SetDifficult runs once per run instead of
	/// every physics step.
	/// </summary>
	public List<bool> _diffChkList = new List<bool>() { false, false, false, false, false, false}; //난이도가 설정된 것 들 확인

	void Awake()
    {
        // Set in Awake so other managers can reach this through GameData before any Start runs.
        GameData.Instance._stageMN = this;
    }

    void Start ()
    {
    }

	public void SetInit()
	{
		_addSpeed = 0;
		_diffChkList = new List<bool>() { false, false, false, false, false, false}; 

	}

	public void SetThemeChange()
	{
        // Wraps around: with three themes, 2 becomes 3 and then resets to 0.
        _nowSelectThemeNum++;
        if (_nowSelectThemeNum >= _themeList.Count )
        {
            _nowSelectThemeNum = 0;
        }
        SetTheme(_nowSelectThemeNum);
    }

    public void SetTheme(int num)
    {
        // 몬스터 UI 상태도 변경
        GameData.Instance._monsterUI.ScrollState(num);
        Debug.Log("맵 넘버 " + num);
        // Compares against the current theme's own num field; a different theme takes the fading
        // path, the same theme only re-applies layers, enemies, music and colors without fade,
        // light or coin-rate changes.
        if (num != _nowSelectedTheme.num)
        {

            _nearBgObj = _themeList[num]._nearBgObj;
            _middleBgObj = _themeList[num]._middleBgObj;
            _dieBg = _themeList[num]._dieBg;
            GameData.Instance._enemyMN._enemyObj = _themeList[num]._enemyObj;
            GameData.Instance._enemyMN._coinRate = _themeList[num]._coinRate;
            // Each theme's _bgm needs at least two clips: index 0 goes to _bgmSource, index 1 to
            // _bgmPlaySource.
            GameData.Instance._soundMN._bgmSource.GetComponent<AudioSource>().clip = _themeList[num]._bgm[0];
            GameData.Instance._soundMN._bgmPlaySource.GetComponent<AudioSource>().clip = _themeList[num]._bgm[1];
            _nearObj = _themeList[num]._nearObj;
            _middleObj = _themeList[num]._middleObj;


            // The theme object must carry a TweenAlpha; it fades from 0 to 1 and calls CloseTheme
            // on finish, so the old theme stays visible under the new one until the fade ends.
            TweenAlpha changeOpacity = _themeList[num].GetComponent<TweenAlpha>();
            changeOpacity.ResetToBeginning();
            changeOpacity.from = 0.0f;
            changeOpacity.to = 1.0f;
            changeOpacity.enabled = true;
            changeOpacity.AddOnFinished(new EventDelegate.Callback(CloseTheme));


            if (_themeList[num]._lightUse) //light 사용하는 놈은 direct light 설정
            {
                _directLight.enabled = true;
            }
            else
            {
                _directLight.enabled = false;
            }

            //▷테마 변경시 메인 ui 색 바꾸기
            for (int i = 0; i < GameData.Instance._uiMN._mainUIListTyp1.Count; i++)
            {
                TweenColor changeColor1 = GameData.Instance._uiMN._mainUIListTyp1[i].GetComponent<TweenColor>();
                // Starting from the label's current color avoids a visible jump if a previous
                // color tween was still running.
                changeColor1.from = GameData.Instance._uiMN._mainUIListTyp1[i].color;
                changeColor1.to = _themeList[num]._mainColor1;
                changeColor1.ResetToBeginning();
                changeColor1.enabled = true;
            }

            for (int i = 0; i < GameData.Instance._uiMN._mainUIListTyp2.Count; i++)
            {
                TweenColor changeColor2 = GameData.Instance._uiMN._mainUIListTyp2[i].GetComponent<TweenColor>();
                changeColor2.from = GameData.Instance._uiMN._mainUIListTyp2[i].color;
                changeColor2.to = _themeList[num]._mainColor2;
                changeColor2.ResetToBeginning();
                changeColor2.enabled = true;
            } 
            //△테마 변경시 메인 ui 색 바꾸기

            for (int i = 0; i < _themeList.Count; i++)
            {
                // The previous theme is left active here so the new one can fade over it;
                // CloseTheme hides it afterwards.
                if(i == num)
                {
                    _themeList[i].gameObject.SetActive(true);
                }
                else if (_themeList[i] != _nowSelectedTheme)
                {

                    _themeList[i].gameObject.SetActive(false);
                }
            }
            // Updated only after the loop, because the loop needs the old _nowSelectedTheme to
            // keep it visible.
            _nowSelectedTheme = _themeList[num];
            _nowSelectThemeNum = num;
        }else
        {
            // Same theme: visibility switches at once since there is no fade to wait for.
            _nearBgObj = _themeList[num]._nearBgObj;
            _middleBgObj = _themeList[num]._middleBgObj;
            _nearObj = _themeList[num]._nearObj;
            _middleObj = _themeList[num]._middleObj;

            for (int i = 0; i < _themeList.Count; i++)
            {
                if (i == num)
                {
                    _themeList[i].gameObject.SetActive(true);
                }
                else
                {

                    _themeList[i].gameObject.SetActive(false);
                }
            }

            GameData.Instance._enemyMN._enemyObj = _themeList[num]._enemyObj;
            GameData.Instance._soundMN._bgmSource.GetComponent<AudioSource>().clip = _themeList[num]._bgm[0];
            GameData.Instance._soundMN._bgmPlaySource.GetComponent<AudioSource>().clip = _themeList[num]._bgm[1];
            _nowSelectedTheme = _themeList[num];
            _nowSelectThemeNum = num;

            //▷테마 변경시 메인 ui 색 바꾸기
            for (int i = 0; i < GameData.Instance._uiMN._mainUIListTyp1.Count; i++)
            {
                TweenColor changeColor1 = GameData.Instance._uiMN._mainUIListTyp1[i].GetComponent<TweenColor>();
                changeColor1.from = GameData.Instance._uiMN._mainUIListTyp1[i].color;
                changeColor1.to = _themeList[num]._mainColor1;
                changeColor1.ResetToBeginning();
                changeColor1.enabled = true;
            }

            for (int i = 0; i < GameData.Instance._uiMN._mainUIListTyp2.Count; i++)
            {
                TweenColor changeColor2 = GameData.Instance._uiMN._mainUIListTyp2[i].GetComponent<TweenColor>();
                changeColor2.from = GameData.Instance._uiMN._mainUIListTyp2[i].color;
                changeColor2.to = _themeList[num]._mainColor2;
                changeColor2.ResetToBeginning();
                changeColor2.enabled = true;
            }
            //△테마 변경시 메인 ui 색 바꾸기
        }
    }

    public void CloseTheme()
    {
        for (int i = 0; i < _themeList.Count; i++)
        {
            if (i != _nowSelectThemeNum)
            {
                _themeList[i].gameObject.SetActive(false);
            }
        }
    }

    void FixedUpdate ()
    {
        if(GameData.Instance._gm._gameState == GM.GameState.inGame) //인 게임 일때만 작동하도록 해야함 아니면 쌓임
        {

			float fixedDetaTime = Time.fixedDeltaTime;

			// _addSpeed is a gain per second; with _addSpeed 1 and a fixed step of 0.02, speed
			// rises by 0.02 each step.
			_moveSpeed += _addSpeed* fixedDetaTime;
			if (!GameData.Instance._tutorialMN._isTutorial)
			{
				_timerForEnemy += fixedDetaTime;

				// Thresholds are tested from the highest down, so only the highest level reached
				// is checked; with thresholds 30 and 60 for levels 1 and 2, a timer of 45 selects
				// level 1.
				if (_timerForEnemy > _diffTimerList[5])
				{
					if (!_diffChkList[5])
					{
						SetDifficult(5);
					}
				}
				else if (_timerForEnemy > _diffTimerList[4])
				{
					if (!_diffChkList[4])
					{
						SetDifficult(4);
					}
				}
				else if (_timerForEnemy > _diffTimerList[3])
				{
					if (!_diffChkList[3])
					{
						SetDifficult(3);
					}
				}
				else if (_timerForEnemy > _diffTimerList[2])
				{
					if (!_diffChkList[2])
					{
						SetDifficult(2);
					}
				}
				else if (_timerForEnemy > _diffTimerList[1])
				{
					if (!_diffChkList[1])
					{
						SetDifficult(1);
					}
				}
				else
				{
					if (!_diffChkList[0])
					{
						SetDifficult(0);
					}
				}
			}
		}
        else
        {
            // Outside play the speed is held at _minSpeed, so a new run starts from it; the layers
            // below still scroll at that speed.
            _moveSpeed = _minSpeed;
        }

		for (int i = 0; i < _nearBgObj.Count; i++)
		{
			float fixedDetaTime = Time.fixedDeltaTime;
			// Near tiles move twice as far as middle tiles per step, giving parallax; y is forced
			// to 0.
			_nearBgObj[i].transform.localPosition = new Vector2(_nearBgObj[i].transform.localPosition.x - _moveSpeed * 2 * fixedDetaTime, 0);
			_middleBgObj[i].transform.localPosition = new Vector2(_middleBgObj[i].transform.localPosition.x - _moveSpeed * 1 * fixedDetaTime, 0);
		}

		for (int i = 0; i < _nearBgObj.Count; i++)
		{

			// Tiles are 1280 units wide; once a tile has scrolled a full width left, it is placed
			// 1280 to the right of the tile before it in the list (index 0 uses the last tile).
			if (_nearBgObj[i].transform.localPosition.x <= -1280.0f)
			{
                int prevNum = 0;
                if(i == 0)
                {
                    prevNum = _nearBgObj.Count - 1;
                }else
                {
                    prevNum = i - 1;
                }
                // With three tiles at 0, 1280 and 2560, when tile 0 reaches -1280 tile 2 is at
                // 1280, so tile 0 moves to 2560 and the strip stays gapless.
                _nearBgObj[i].transform.localPosition = new Vector2(_nearBgObj[prevNum].transform.localPosition.x + 1280.0f, 0);
			}

			if (_middleBgObj[i].transform.localPosition.x < -1280.0f)
			{
                int prevNum = 0;
                if (i == 0)
                {
                    prevNum = _middleBgObj.Count - 1;
                }
                else
                {
                    prevNum = i - 1;
                }
                _middleBgObj[i].transform.localPosition = new Vector2(_middleBgObj[prevNum].transform.localPosition.x + 1280.0f, 0);
			}
		}
	}

	/// <summary>
	/// Marks the level as applied, then sets the speed gain and the enemy manager's respawn range,
	/// size and skills for that level.
	/// </summary>
	public void SetDifficult(int num)
	{
		if (!_diffChkList[num])
		{
			_diffChkList[num] = true;
		}

		//게임 시간이 지나가면서 난이도 조절
		switch (num)
		{
			case 0:
				_addSpeed = 1;
				GameData.Instance._enemyMN._minRespawnTime = 0.7f;
				GameData.Instance._enemyMN._maxRespawnTime = 1.5f;
				GameData.Instance._enemyMN._enemySize = 0;
				break;

			case 1:
				// Gain is chosen so speed rises by 50 between this threshold and the next; with
				// thresholds 30 and 60, 50 / 30 ≈ 1.67 per second. Adjacent thresholds must
				// differ.
				_addSpeed = 50 / (_diffTimerList[2] - _diffTimerList[1]);
				GameData.Instance._enemyMN._minRespawnTime = 0.6f;
				GameData.Instance._enemyMN._maxRespawnTime = 1.0f;
				GameData.Instance._enemyMN._enemySize = 1;
				break;

			case 2:
				_addSpeed = 50 / (_diffTimerList[3] - _diffTimerList[2]);
				GameData.Instance._enemyMN._minRespawnTime = 0.4f;
				GameData.Instance._enemyMN._maxRespawnTime = 0.6f;
				GameData.Instance._enemyMN._enemySize = 2;
				// Skill flags are only set here, not cleared, so they stay on for the later
				// levels.
				GameData.Instance._enemyMN._enemySkill = true;
				break;

			case 3:
				// Smaller rise here: 10 over the interval to the next threshold.
				_addSpeed = 10 / (_diffTimerList[4] - _diffTimerList[3]);
				GameData.Instance._enemyMN._minRespawnTime = 0.3f;
				GameData.Instance._enemyMN._maxRespawnTime = 0.5f;
				GameData.Instance._enemyMN._enemySize = 5;
				break;

			case 4:
				// Fixed gain of 1/6 per second, i.e. 10 per minute, with no further threshold to
				// aim at.
				_addSpeed = 1f / 6f;
				GameData.Instance._enemyMN._minRespawnTime = 0.2f;
				GameData.Instance._enemyMN._maxRespawnTime = 0.5f;
				GameData.Instance._enemyMN._enemySize = 6;
				GameData.Instance._enemyMN._enemySkill2 = true;
				break;

			// Respawn times are not set, so level 4's 0.2 to 0.5 range carries over.
			case 5:
				_addSpeed = 1f / 6f;
				GameData.Instance._enemyMN._enemySize = 7;
				break;
		}
	}
}
