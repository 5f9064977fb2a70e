/*
 * Drives the game's NGUI interface from one MonoBehaviour. It fades, slides and scales panels,
 * buttons and labels between the lobby, in-game, store, screenshot and popup layouts, and it
 * mirrors saved player options on toggle icons. Scene objects live in inspector-filled lists and
 * are reached by fixed indices, so each method depends on the order in which those lists were
 * assigned. The lobby, game and store transitions are coroutines that stagger tweens with short
 * waits and change touch or game state only at their end. Popups share one panel: PopUPBox hides
 * every variant before showing one, and PopUPClose sets Time.timeScale back to 1 after PauseBtn
 * froze it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text; 
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Firebase.Analytics;

public class UIMN : MonoBehaviour
{
	public enum UI_Obj { MonsterButton = 42, MonsterButtonLV = 43 }
	public enum InGameFullPopUPLabelUI { PlayCount = 23, PlayBiteCount = 24, PlayRecord = 25, addRevivalPirce = 26 }
	/// <summary>
	/// RevivalAds equals the popup type handled as case 7 in PopUPBox's switch, and ReOpenReplay
	/// passes it there.
	/// </summary>
	public enum PopupType { RevivalAds = 7, NotCoin = 8 }
	//UI resource
	public List<GameObject> _panelObj = new List<GameObject>();
	/// <summary>
	/// Every list here is addressed by hard-coded positions throughout the class, so reordering or
	/// removing an entry in the inspector changes which object each call touches.
	/// </summary>
	public List<GameObject> _uiObj = new List<GameObject>();
	public List<UISprite> _inGameSpriteUI = new List<UISprite>();
	public List<UILabel> _inGameLabelUI = new List<UILabel>();
	public List<UIButton> _inGameBtnUI = new List<UIButton>();
	public List<GameObject> _popupObj = new List<GameObject>();
	public List<GameObject> _tweenObj = new List<GameObject>();
	public List<GameObject> _btnGoupObj = new List<GameObject>();

	/// <summary>
	/// _bgmUI and _bgmUI_On are parallel lists. Entry i of each stands for option i of
	/// _soundMN._optionSettingState, where the toggle handlers below use 0 for background music, 1
	/// for effect sound and 2 for vibration. Both lists need at least as many entries as that
	/// option list.
	/// </summary>
	public List<GameObject> _bgmUI = new List<GameObject>();
	public List<GameObject> _bgmUI_On = new List<GameObject>();

	public List<Transform> _transformUI = new List<Transform>();
	public UITexture _screenShotTexture;
	public List<string> _popupInfoTitle = new List<string>();
	public List<GameObject> _optionBtnList = new List<GameObject>();
	public List<GameObject> _socialBtnList = new List<GameObject>();
	public List<GameObject> _cameraOptionList = new List<GameObject>();
	public List<GameObject> _perfomanceOptionList = new List<GameObject>();
	public List<GameObject> _skillIconList = new List<GameObject>();
	public List<GameObject> _inGameSkillIconList = new List<GameObject>();
	/// <summary>
	/// Open flags for the social and option button groups. The click handlers flip them, and
	/// UIChangeForLobby reads them to restore each group's visibility.
	/// </summary>
	public bool _isOpenSocialGroup;
	public bool _isOpenOptionGroup;
	public bool _isPurchaseConrifmPopup;
	public bool _isOpeSkillExplainBox;
	/// <summary>
	/// Set by PauseBtn so that PopUPClose can tell the pause popup from other popups; PopUPClose
	/// clears it.
	/// </summary>
	public bool _isOpenPuasePopup;
	//Tween UI Setting
	public List<UISprite> _mainUIListTyp1 = new List<UISprite>();
	public List<UISprite>_mainUIListTyp2 = new List<UISprite>();
	/// <summary>
	/// While true, ShakeCame does nothing. The value is copied into _playerData._shakeCamState and
	/// saved on each toggle.
	/// </summary>
	public bool _shakeCamState;
	/// <summary>
	/// _isEveryPlayChk, _isBestScoreChk and _isShakeCamChk gate toasts. The toggle handlers set
	/// them true before refreshing the icons, so a toast appears. ApplyDataAccept clears them
	/// first, so loading saved data redraws the icons silently.
	/// </summary>
	public bool _isEveryPlayChk;
	public bool _isBestScoreChk;
	public bool _isShakeCamChk;
	public bool _isScreenShotChk;
	public float _tweenUIDuration;

	public List<UILabel> _fontLocaliZationList = new List<UILabel>();

	public Blur _bgBlur;
	public Blur _lobbyBlur;

	public MonsterLobbyOpen _monsterLobby;

	public TweenAlpha _toastPopup;

	public List<GameObject> _effectList = new List<GameObject>();
	public List<BoxCollider> _btnCollider = new List<BoxCollider>();

	public List<GameObject> _btnGroupGoldTimer = new List<GameObject>();
	public List<GameObject> _btnGroupRevivalTimer = new List<GameObject>();

	public Font _koreanFont;
	public Font _worldFont;

	public TweenScale _adsSkillScale;
	public UIButtonTweenSet _adsSkillTweenSet;
	public GameObject _adsSkillEffect;
	public GameObject _leftSkillIcon;
	/// <summary>
	/// 0 means no buff icon. OnBurfIcon sets 1 or 2 from its argument 0 or 1, OffBurfIcon resets it
	/// to 0, and UIChangeForGame slides the icon in only when the value is nonzero.
	/// </summary>
	public int _burfNum;

	public bool _ddamOn;
	public TweenScale _shakeCam;
	/// <summary>
	/// Set true only at the end of UIChangeForOpenLobby, after every lobby element has started its
	/// tween.
	/// </summary>
	public bool _loadEndChk;

	public DeathTypeMN _deathTypeMN;
	public MalPungSunMN _malPungSunMN;

	//AchieveMent
	public bool _showAchiveIcon;
	/// <summary>
	/// Marks the achievement banner as shown; EndAchiveShow clears it.
	/// </summary>
	bool achiveShowChk;
	/// <summary>
	/// Shared by the skill-explain and achievement methods. Each reassigns it to its own
	/// TweenPosition before use, so it holds only the one fetched last.
	/// </summary>
	private TweenPosition tweenPos;

	/// <summary>
	/// PopUPBox gives each button a target and a method name: button 1 for type 0, 2 for type 4, 3
	/// for type 5 and 4 for type 8.
	/// </summary>
	public UIButtonMessage _popUpBtn1;
	public UIButtonMessage _popUpBtn2;
	public UIButtonMessage _popUpBtn3;
	public UIButtonMessage _popUpBtn4;
	/// <summary>
	/// Restores the performance setting from PlayerPrefs "performanceChk": 0 maps to
	/// _perfomanceState true, 1 to false, and a missing key to false. PerformanceOnOffApply then
	/// sets the frame rate and blur to match. Registering this instance in GameData happens last,
	/// after that setup.
	/// </summary>
	private void Awake() {
		_uiObj[25].SetActive(true);
		if(PlayerPrefs.HasKey("performanceChk"))
		{
			if(PlayerPrefs.GetInt("performanceChk") == 0)
			{
				Debug.Log("No Data Wow!!!!!");
				GameData.Instance._playerData._perfomanceState= true;
				PerformanceOnOffApply();
			}
			else if(PlayerPrefs.GetInt("performanceChk") == 1)
			{
				Debug.Log("Yes Data Wow!!!!!");
				GameData.Instance._playerData._perfomanceState = false;
				PerformanceOnOffApply();
			}
		}
		else
		{
			GameData.Instance._playerData._perfomanceState = false;
			PerformanceOnOffApply();
		}
		GameData.Instance._uiMN = this;
	}
	/// <summary>
	/// Parks the loading panel _tweenObj[2] at the origin. _tweenObj[17] and [21] are made active
	/// but fully transparent so later alpha tweens can fade them in. _tweenObj[3] stays hidden
	/// until InitPlayerObj shows it.
	/// </summary>
	private void Start() {
		_tweenObj[2].transform.localPosition = new Vector3(0, 0, 0);
		_tweenObj[17].gameObject.SetActive(true);
		_tweenObj[17].GetComponent<UIPanel>().alpha = 0;
		_tweenObj[21].gameObject.SetActive(true);
		_tweenObj[21].GetComponent<UIPanel>().alpha = 0;
		_tweenObj[3].SetActive(false);
	}
	//게임 중 UI

	public void ToastPopup(string text)
	{
		// The toast text goes to label 28. Resetting before PlayForward restarts the fade from its
		// first frame, even if an earlier toast is still showing.
		_inGameLabelUI[28].text = text;
		_toastPopup.ResetToBeginning();
		_toastPopup.PlayForward();
		_toastPopup.enabled = true;
	}

	/// <summary>
	/// Starts UIChangeForGame, which switches from the lobby layout to the in-game layout.
	/// </summary>
	public void EndGame()
	{
        StartCoroutine(UIChangeForGame());
	}
	//Get Meat
	public void BiteNum(int num)
	{
		// Writes the count to label 1 and restarts its scale pulse. It then calls
		// _soundMN.Vibrator on every call, including the reset done by ScoreInit.
		_inGameLabelUI[1].text = num.ToString();
		_inGameLabelUI[1].GetComponent<TweenScale>().ResetToBeginning();
		_inGameLabelUI[1].GetComponent<TweenScale>().enabled = true;
		GameData.Instance._soundMN.Vibrator();
	}
	//버튼 그룹
	public void BtnGroup(bool _onOff)
	{
		// Shows or hides every object in _btnGoupObj together.
		for(int i=0;i<_btnGoupObj.Count;i++)
		{
			_btnGoupObj[i].SetActive(_onOff);
		}
	}
    //UI 연출
	//로비 화면으로 돌아간다.
	public IEnumerator UIChangeForOpenLobby()
	{
		// Lobby entry. Buttons 11, 13, 15 and 16 snap to their _pos1 positions, panel 14 becomes
		// transparent and 17 fades. Then 11, 13, 16 and 27 slide in at 0.1-second intervals, so
		// they arrive one after another. Button 23 appears only without ad removal, the gift
		// button 12 only when _giftChk is set, and the bottom banner only outside the UI tutorial.
		GameData.Instance._player.enabled = true;
		GameData.Instance._enemyMN.enabled = true;

		_tweenObj[17].SetActive(true);
		_tweenObj[11].transform.localPosition = _tweenObj[11].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[13].transform.localPosition = _tweenObj[13].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[15].transform.localPosition = _tweenObj[15].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[16].transform.localPosition = _tweenObj[16].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[14].GetComponent<UIPanel>().alpha = 0;
		_tweenObj[17].GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds(0.1f);		
		UITweenPosion(11, true);
		yield return new WaitForSeconds(0.1f);
		UITweenPosion(13, true);
		yield return new WaitForSeconds(0.1f);
		UITweenPosion(16, true);
		yield return new WaitForSeconds(0.1f);
		UITweenPosion(27, true);
		GameData.Instance._adsManager.ChkRewardAds();
		yield return new WaitForSeconds(0.3f);
		InitPlayerObj();
		yield return new WaitForSeconds(0.1f);
		if(!GameData.Instance._playerData._adsRemove)
		{
			UITweenPosion(23, true);
		}
		else
		{
			_tweenObj[23].SetActive(false);
		}
		if(GameData.Instance._timeManager._giftChk)
		{
			UITweenPosion(12, true);
		}
		LobbyBlurOff();
		BgBlurOn();
		OffBurfIcon();
		ShowRecordingIcon(false);
		FacebookLoggedin();
		if(!GameData.Instance._tutorialMN._isUITutorial)
		{
			GameData.Instance._adsManager._admobMN.BottomBannerShow();
		}
		_loadEndChk = true;
	}
	//인게임의 UI를 활성화
	public IEnumerator UIChangeForGame()
	{
		// Leaving the lobby. Leftover popups are closed, and the camera layers zoom from 1.5 back
		// to 1. After 0.2 seconds the lobby buttons slide out. Button 18 slides out only when
		// ChkRewardAds returns true and _adsTimer is 0.
		CloseMalPungSun();
		SetDeathTypeOff();
		GameData.Instance._soundMN.CallEffectSound(0);
		CameraZoom(1.5f);
		yield return new WaitForSeconds(0.2f);
		if(GameData.Instance._timeManager._giftChk)
		{
			UITweenPosion(12, false);
		}
		UITweenPosion(13, false);
		UITweenPosion(16, false);
		UITweenPosion(23, false);
		UITweenPosion(27, false);
		if(GameData.Instance._timeManager._giftPocketChk)
		{
			UITweenPosion(28, false);
		}
		Debug.Log("광고 타이머 " + GameData.Instance._playerData._adsTimer);
		if(GameData.Instance._adsManager._admobMN.ChkRewardAds() && GameData.Instance._playerData._adsTimer == 0)
		{
			UITweenPosion(18, false);
		}
		
		HideAllBtnGroup();
		UITweenAlpha(_tweenObj[14], false);
		EndSkillExplain(0.4f);
		yield return new WaitForSeconds(0.1f);
		InitMonsterSkillAlpha();
		_uiObj[16].SetActive(true);
		TurnOnGameUI();
		_tweenObj[10].GetComponent<TweenScale>().enabled = true;
		_tweenObj[10].GetComponent<TweenScale>().PlayForward();
		_tweenObj[10].GetComponent<TweenPosition>().enabled = true;
		_tweenObj[10].GetComponent<TweenPosition>().PlayForward();
		// Waits one frame after the in-game tweens start, before GameStateChangeInGame is called
		// on _gm.
		yield return null;
		GameData.Instance._gm.GameStateChangeInGame();
		LobbyBlurOff();
		BgBlurOff();
		// The buff icon slides into view only if OnBurfIcon granted a buff before the round.
		if(_burfNum != 0)
		{
			OnBurfIconMove();	
		}
		_leftSkillIcon.SetActive(false);

	}
	/// <summary>
	/// TurnOnGameUI and TurnOffGameUI mirror each other: both fade panel 2 and move button 4.
	/// Button 20 is left alone during the tutorial.
	/// </summary>
	public void TurnOnGameUI()
	{
		UITweenAlpha(_panelObj[2], true);
		UITweenPosion(4, true);
		if(!GameData.Instance._tutorialMN._isTutorial)
		{
			UITweenPosion(20, true);
		}	
	}
	public void TurnOffGameUI()
	{
		UITweenAlpha(_panelObj[2], false);
		UITweenPosion(4, false);
		if(!GameData.Instance._tutorialMN._isTutorial)
		{
			UITweenPosion(20, false);
		}
	}
	/// <summary>
	/// Returns from a round to the lobby. The camera zoom and the _tweenObj[10] tweens play in
	/// reverse, the game UI fades out, and the lobby buttons slide back in. The saved monster and
	/// map indices are applied again, and the best-score label is refreshed for the selected theme.
	/// </summary>
	public IEnumerator UIChangeForLobby()
	{
		ShowRecordingIcon(false);
		GameData.Instance._player.enabled = true;
		GameData.Instance._enemyMN.enabled = true;
		
		CameraZoom(1.5f, true);
		_tweenObj[10].GetComponent<TweenScale>().enabled = true;
		_tweenObj[10].GetComponent<TweenScale>().PlayReverse();
		_tweenObj[10].GetComponent<TweenPosition>().enabled = true;
		_tweenObj[10].GetComponent<TweenPosition>().PlayReverse();
		yield return new WaitForSeconds(0.1f);
		_uiObj[16].SetActive(false);
		TurnOffGameUI();
		yield return new WaitForSeconds(0.1f);
		UITweenPosion(13, true);
		UITweenPosion(16, true);
		UITweenPosion(27, true);
		if(GameData.Instance._timeManager._giftChk)
		{
			UITweenPosion(12, true);
		}
		if(GameData.Instance._timeManager._giftPocketChk)
		{
			UITweenPosion(28, true);
		}
		GameData.Instance._adsManager.ChkRewardAds();
		UITweenAlpha(_tweenObj[14], true);
		
		GameData.Instance._monsterUI.SelectMonster(GameData.Instance._playerData._nowMonsterLobbyNum, true);
		GameData.Instance._monsterUI.SelectMap(GameData.Instance._playerData._nowMapNum, true);
		EndSkillExplain();
		SetDeathTypeOn(GameData.Instance._player._deathType);
		// The option group root is hidden even when flagged open, while the social group root is
		// shown again if it was open.
		if(_isOpenOptionGroup)
		{
			_btnGoupObj[1].SetActive(false);
		}
		if(_isOpenSocialGroup)
		{
			_btnGoupObj[0].SetActive(true);
		}
		
		if(!GameData.Instance._playerData._adsRemove)
		{
			UITweenPosion(23, true);
		}
		else
		{
			_tweenObj[23].SetActive(false);
		}
		LobbyBlurOff();
		BgBlurOn();
		OffBurfIcon();
		FacebookLoggedin();
		GameData.Instance._uiMN._inGameLabelUI[2].text = GameData.Instance._playerData._themeBestScore[GameData.Instance._stageMN._nowSelectThemeNum].ToString();
	}
	/// <summary>
	/// Screenshot mode hides the lobby buttons and overlay objects, moves _tweenObj[3] 100 units
	/// down and scales it to 1.5. UIChangeForScreenShotEnd reactivates the same objects and
	/// restores that position and scale. In both methods every change happens before the single
	/// yield.
	/// </summary>
	public IEnumerator UIChangeForScreenShotOn()
	{
		BgBlurOff();
		OffBurfIcon();
		_tweenObj[12].SetActive(false);
		_tweenObj[13].SetActive(false);
		_tweenObj[16].SetActive(false);
		_tweenObj[18].SetActive(false);
		_tweenObj[23].SetActive(false);
		_tweenObj[28].SetActive(false);

		_uiObj[18].SetActive(false);
		_uiObj[19].SetActive(false);
		_uiObj[20].SetActive(false);
		_uiObj[21].SetActive(false);
		_uiObj[22].SetActive(false);
		_uiObj[23].SetActive(false);
		_uiObj[24].SetActive(false);
		_uiObj[44].SetActive(false);

		_tweenObj[3].transform.localPosition = new Vector3(0f, -100, 0);
		_tweenObj[3].transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		yield return null;
	}
	public IEnumerator UIChangeForScreenShotEnd()
	{
		BgBlurOn();
		_tweenObj[12].SetActive(true);
		_tweenObj[13].SetActive(true);
		_tweenObj[16].SetActive(true);
		_tweenObj[18].SetActive(true);
		_tweenObj[23].SetActive(true);
		_tweenObj[28].SetActive(true);

		_uiObj[18].SetActive(true);
		_uiObj[19].SetActive(true);
		_uiObj[20].SetActive(true);
		_uiObj[21].SetActive(true);
		_uiObj[22].SetActive(true);
		_uiObj[23].SetActive(true);
		_uiObj[24].SetActive(true);
		_uiObj[44].SetActive(true);

		_tweenObj[3].transform.localPosition = new Vector3(0f, 0f, 0);
		_tweenObj[3].transform.localScale = new Vector3(1f, 1f, 1f);
		GameData.Instance._achievementMN._isCanShowingAchievement = true;
		yield return null;
	}
	//유저 데이터 UI 적용
	public void ApplyDataAccept() //AceeptData
	{
		_inGameLabelUI[1].text = GameData.Instance._gm._biteNum.ToString(); //Score 갱신
		_inGameLabelUI[22].text = GameData.Instance._playerData._bestByteCount.ToString();
		_inGameLabelUI[2].text = GameData.Instance._playerData._themeBestScore[GameData.Instance._stageMN._nowSelectThemeNum].ToString(); //Best Score 갱신
		_inGameLabelUI[4].text = GameData.Instance._playerData._coinCount.ToString(); //Coin 갱신
		GameData.Instance._soundMN._optionSettingState[0] = GameData.Instance._playerData._bgmOnOffState;
		GameData.Instance._soundMN._optionSettingState[1] = GameData.Instance._playerData._soundOnOffState;
		GameData.Instance._soundMN._optionSettingState[2] = false; //진동은 꺼져있는 상태로 시작한다
		_shakeCamState = GameData.Instance._playerData._shakeCamState;
		GameData.Instance._gm._perfomanceState = GameData.Instance._playerData._perfomanceState;
		// The loop runs over the option list's count. For each option, the _bgmUI entry is active
		// when the option is true and the _bgmUI_On entry when it is false.
		for(int i=0; i<GameData.Instance._soundMN._optionSettingState.Count; i++)
		{
			_bgmUI[i].SetActive(GameData.Instance._soundMN._optionSettingState[i]);
			_bgmUI_On[i].SetActive(!GameData.Instance._soundMN._optionSettingState[i]);
		}
		_isShakeCamChk = false;
		ShakeCamOnOffUIAppliy();
		PerformanceOnOffApply();
		_isBestScoreChk = false;
		BestScoreIcon();
		_isEveryPlayChk = false;
		RecordOnOffIcon();
	}
	//스킬로 추가되는 UI 획득
	public void ApplyAddMeatUI()
	{
		Debug.Log("스킬 추가 고기표시");
	}
	public void ApplayAddCoinUI()
	{
		Debug.Log("스킬 추가 코인표시");
	}
	/*소셜 버튼을 클릭하면 SocialBtnGroup을 Active 시킨다.*/
	public void SocialBtnClick()
	{
		// Opening activates the group root and all social buttons at once. Closing clears the flag
		// first and deactivates the root after ToggleBtnClose's 0.5-second delay.
		GameData.Instance._soundMN.CallEffectSound(0);
		if(!_isOpenSocialGroup)
		{
			_isOpenSocialGroup = true;
			_btnGoupObj[0].SetActive(_isOpenSocialGroup);
			for(int i=0;i<_socialBtnList.Count;i++)
			{
				_socialBtnList[i].SetActive(true);
			}
		}
		else
		{
			_isOpenSocialGroup = false;
			StartCoroutine(ToggleBtnClose(_btnGoupObj[0]));
		}
	}
	/*옵션 버튼을 클릭하면 OptionBtnGroup을 Active 시킨다*/
	public void OptionBtnClick() 
	{
		// The group root is activated before ToggleGroup so its children can animate. Entry 1 of
		// _optionBtnList is switched back off after ToggleGroup turns every entry on.
		GameData.Instance._soundMN.CallEffectSound(0);
		if(!_isOpenOptionGroup)
		{
			_isOpenOptionGroup = true;
			_btnGoupObj[1].SetActive(_isOpenOptionGroup);
		}
		else
		{
			_isOpenOptionGroup = false;
			StartCoroutine(ToggleBtnClose(_btnGoupObj[1]));
		}
		ToggleGroup(_optionBtnList, _isOpenOptionGroup);
		_optionBtnList[1].SetActive(false);
	}
	/// <summary>
	/// Closes the option group only if it is open, and the social group in every case. The social
	/// buttons switch off at once, while their root waits 0.5 seconds.
	/// </summary>
	public void HideAllBtnGroup() /*모든 버튼 그룹이질을 Hide시키고 Default 세팅으로 전환한다.*/
	{
		GameData.Instance._soundMN.CallEffectSound(0);
		if(_isOpenOptionGroup)
		{
			_isOpenOptionGroup = false;
			StartCoroutine(ToggleBtnClose(_btnGoupObj[1]));
			ToggleGroup(_optionBtnList, _isOpenOptionGroup);
		}
		_isOpenSocialGroup = false;
		StartCoroutine(ToggleBtnClose(_btnGoupObj[0]));
		for(int i=0;i<_socialBtnList.Count;i++)
		{
			_socialBtnList[i].SetActive(false);
		}
	}
	/// <summary>
	/// Sets the back-key lobby state and staggers each button's scale tween by 0.02 seconds. When
	/// opening, delays rise with the index. When closing they are reversed, so the last button
	/// moves first. With 4 buttons, opening gives 0, 0.02, 0.04, 0.06 and closing gives 0.06, 0.04,
	/// 0.02, 0.
	/// </summary>
	public void ToggleGroup(List<GameObject> _toggleList, bool _dir)
	{
		TweenScale _tween;
		for(int i=0; i<_toggleList.Count; i++)
		{
			_toggleList[i].SetActive(true);
			_tween = _toggleList[i].GetComponent<TweenScale>();
			if(_dir)
			{
				GameData.Instance._backKeyHandeler._lobbyState = BackKeyHandler.LobbyState.lobby_btnGroup;
				_tween.delay = 0.02f * i;
				_tween.PlayForward();
			}
			else
			{
				GameData.Instance._backKeyHandeler._lobbyState = BackKeyHandler.LobbyState.lobby_none;
				_tween.delay = ((_toggleList.Count -1)* 0.02f) -(0.02f * i);
				_tween.PlayReverse();
			}
			// ResetToBeginning comes after the direction is chosen, so the tween restarts from the
			// end that matches that direction.
			_tween.ResetToBeginning();
			_tween.enabled = true;
		}
	}
	/// <summary>
	/// Waits 0.5 seconds, giving closing tweens time to play, before deactivating the object.
	/// </summary>
	public IEnumerator ToggleBtnClose(GameObject _obj)
	{
		yield return new WaitForSeconds(0.5f);
		_obj.SetActive(false);
	}
	/*팝업 로딩 Active 하기*/
	public void LoadingPopupShow(bool visible)
	{
		_popupObj[0].SetActive(visible);
		GameData.Instance._loading.LoadingLabelAnimation();
	}
	/*배경음 조절-----------------*/
	public void BgmOnOffBtnClick() /*배경음 OnOff Button Event*/
	{
		// Reads _optionSettingState[0] without changing it. When the option is true, _bgmUI_On[0]
		// is shown, _bgmUI[0] is hidden and the OPTION_BGM_OFF text is toasted; when false, the
		// reverse.
		string _showTxt = string.Empty;
		_bgmUI[0].SetActive(!GameData.Instance._soundMN._optionSettingState[0]);
		_bgmUI_On[0].SetActive(GameData.Instance._soundMN._optionSettingState[0]);
		_showTxt = (GameData.Instance._soundMN._optionSettingState[0])? Localization.Get("OPTION_BGM_OFF"):Localization.Get("OPTION_BGM_ON");
		_showAchiveIcon = false;
		ToastPopup(_showTxt);
		GameData.Instance._soundMN.CallEffectSound(0);
	}
	public void SoundOnOffBtnClick()/*효과음 OnOff Button Event*/
	{
		// Same pattern as the music toggle, applied to option 1 and its icons.
		string _showTxt = string.Empty;
		_bgmUI[1].SetActive(!GameData.Instance._soundMN._optionSettingState[1]);
		_bgmUI_On[1].SetActive(GameData.Instance._soundMN._optionSettingState[1]);
		_showTxt = (GameData.Instance._soundMN._optionSettingState[1])? Localization.Get("OPTION_SOUND_OFF"):Localization.Get("OPTION_SOUND_ON");
		_showAchiveIcon = false;
		ToastPopup(_showTxt);
		GameData.Instance._soundMN.CallEffectSound(0);
		Debug.Log("SoundBtnClicc");
	}
	public void ViberatorOnOffBtnClick()/*진동 OnOff Button Event*/
	{
		// Same pattern for option 2, but the message is shown in the sliding explain box through
		// MonsterSkillExplainMove instead of a toast.
		string _showTxt = string.Empty;
		_bgmUI[2].SetActive(!GameData.Instance._soundMN._optionSettingState[2]);
		_bgmUI_On[2].SetActive(GameData.Instance._soundMN._optionSettingState[2]);
		_showTxt = (GameData.Instance._soundMN._optionSettingState[2])? Localization.Get("OPTION_VIB_OFF"):Localization.Get("OPTION_VIB_ON");
		_showAchiveIcon = false;
		StartCoroutine(MonsterSkillExplainMove(_showTxt));

		GameData.Instance._soundMN.CallEffectSound(0);
	}
	/// <summary>
	/// Flips the shake state and sets _isShakeCamChk so the refresh shows a toast. The new value is
	/// then saved in player data.
	/// </summary>
	public void ShakeCamOnOffBtnClick() /*카메라 흔들림 OnOff*/
	{
		GameData.Instance._soundMN.CallEffectSound(0);
		_shakeCamState = !_shakeCamState;
		_isShakeCamChk = true;
		ShakeCamOnOffUIAppliy();
		GameData.Instance._playerData._shakeCamState = _shakeCamState;
		GameData.Instance.SaveData();
	}
	/// <summary>
	/// _cameraOptionList[1] shows while _shakeCamState is true, and [0] otherwise. The toast
	/// appears only after a user toggle has set _isShakeCamChk.
	/// </summary>
	public void ShakeCamOnOffUIAppliy()
	{
		string _showTxt = string.Empty;
		_cameraOptionList[0].SetActive(!_shakeCamState);
		_cameraOptionList[1].SetActive(_shakeCamState);
		_showAchiveIcon = false;
		_showTxt = (_shakeCamState)? Localization.Get("OPTION_SHAKE_ON"):Localization.Get("OPTION_SHAKE_OFF");
		if(_isShakeCamChk)
		{
			ToastPopup(_showTxt);
		}
	}
	//성능향상시키기
	public void PerformanceOnOffBtnClick()
	{
		// The PlayerPrefs value written is the one Awake maps to the state after this flip. A
		// state of true is about to become false and stores 1; false is about to become true and
		// stores 0. The flip happens after the message starts, then the frame rate and blur are
		// reapplied and the data saved.
		string _showTxt = string.Empty;
		GameData.Instance._soundMN.CallEffectSound(0);
		if(GameData.Instance._playerData._perfomanceState)
		{
			Debug.Log("1");
			PlayerPrefs.SetInt("performanceChk", 1);
			_showTxt = Localization.Get("OPTION_EFFECT_OFF");
		}
		else if(!GameData.Instance._playerData._perfomanceState)
		{
			Debug.Log("0");
			PlayerPrefs.SetInt("performanceChk", 0);
			_showTxt = Localization.Get("OPTION_EFFECT_ON");
		}
		_showAchiveIcon = false;
		StartCoroutine(MonsterSkillExplainMove(_showTxt));
		GameData.Instance._playerData._perfomanceState = !GameData.Instance._playerData._perfomanceState;
		PerformanceOnOffApply();
		GameData.Instance.SaveData();
	}
	/// <summary>
	/// A true state caps Application.targetFrameRate at 60, and false sets it to 100. BgBlurOn then
	/// chooses between the blur component and panel 6 for the same state.
	/// </summary>
	public void PerformanceOnOffApply()
	{
		bool _onOff;
		 _onOff = GameData.Instance._playerData._perfomanceState;
		 _perfomanceOptionList[0].SetActive(!_onOff);
		_perfomanceOptionList[1].SetActive(_onOff);
		if(_onOff)
		{
			Application.targetFrameRate = 60;
		}
		else
		{
			Application.targetFrameRate = 100;
		}
		BgBlurOn();
	}
	/// <summary>
	/// Hides the button groups and sets the game state to lobby directly, without running
	/// CloseStoreToLobby's tweens.
	/// </summary>
	public void StoreToLobbyBtnClick() //StoreToLobby
	{
		BtnGroup(false);
		GameData.Instance._gm._gameState = GM.GameState.lobby;
		GameData.Instance._soundMN.CallEffectSound(0);
	}
	/// <summary>
	/// Each call flips the popup's visibility. canPurchase only chooses between the two content
	/// objects and between the titles at _popupInfoTitle 0 and 1.
	/// </summary>
	public void ShowPurchaseConfirmPopup(bool canPurchase)
	{
		_isPurchaseConrifmPopup = !_isPurchaseConrifmPopup;
		_popupObj[1].SetActive(_isPurchaseConrifmPopup); 
		_popupObj[2].SetActive(canPurchase);
		_popupObj[3].SetActive(!canPurchase);
		if (canPurchase)
		{
			_inGameLabelUI[6].text = _popupInfoTitle[0];
		}
		else
		{
			_inGameLabelUI[6].text = _popupInfoTitle[1];
		}
	}
	//플레이어에게 전달되는 메시지
	public void SetToPlayerMSG(string msg)
	{	

		// Both tweens are reset before being enabled, so a repeated message restarts the slide and
		// the fade.
		_tweenObj[9].GetComponent<UILabel>().text = msg;
		_tweenObj[9].GetComponent<TweenPosition>().ResetToBeginning();
		_tweenObj[9].GetComponent<TweenPosition>().enabled = true;
		_tweenObj[9].GetComponent<TweenAlpha>().ResetToBeginning();
		_tweenObj[9].GetComponent<TweenAlpha>().enabled = true;
		_tweenObj[9].SetActive(true);
	}
	//카메라 줌 연출
	public void CameraZoom(float power, bool reverse = false)
	{
		//만약 reverse가 false라면 power만큼 멀어지고, true라면 원복한다
		Vector3 _from = Vector3.zero;
		// Both background layers tween between power and 1. At its zoomed end the near layer gets
		// 0.1 extra on x and y, so it scales more than the middle layer. With power 1.5 forward,
		// the middle layer goes from (1.5,1.5,1) to (1,1,1) and the near layer from (1.6,1.6,1) to
		// (1,1,1). In reverse, middle runs to (1.5,1.5,1) and near to (1.6,1.6,1).
		Vector3 _to = Vector3.zero;
		Vector3 _nearFromAdd = Vector3.zero;
		Vector3 _nearToAdd = Vector3.zero;
		if(!reverse)
		{
			_from = new Vector3(power, power, 1f);
			_to = new Vector3(1f, 1f, 1f);
			_nearFromAdd = new Vector3(0.1f, 0.1f, 0f);
		}
		else
		{
			_from = new Vector3(1f, 1f, 1f);
			_to = new Vector3(power, power, 1f);
			_nearToAdd = new Vector3(0.1f, 0.1f, 0f);
		}
		TweenScale _middleTween = GameData.Instance._stageMN._middleObj;
		TweenScale _nearTween = GameData.Instance._stageMN._nearObj;
		_middleTween.from = _from;
		_middleTween.to = _to;
		_middleTween.ResetToBeginning();
		_middleTween.enabled = true;
		_nearTween.from = _from + _nearFromAdd;
		_nearTween.to = _to + _nearToAdd;
		_nearTween.ResetToBeginning();
		_nearTween.enabled = true;
	}
	//LOADING 텍스트 출력
	public void SetLoadingMSG(string msg)
	{
		_inGameLabelUI[3].text = msg;
	}
	/// <summary>
	/// Fades label 3 once, from its current alpha to 0, then deactivates it through
	/// CloseLoadingMSG. Starting from the current alpha avoids a jump if the label is already
	/// partly faded.
	/// </summary>
	public void AlphaLoadingMSG()
	{
		TweenAlpha _tween = _inGameLabelUI[3].GetComponent<TweenAlpha>();
		_tween.ResetToBeginning();
		_tween.style = UITweener.Style.Once;
		_tween.from = _inGameLabelUI[3].GetComponent<UILabel>().alpha;
		_tween.to = 0;
		_tween.AddOnFinished(CloseLoadingMSG);
		_tween.enabled = true;
	}
	//LOADING종료
	void CloseLoadingMSG()
	{
		_inGameLabelUI[3].gameObject.SetActive(false);
	}
	public void RunMonstersForDone()
	{
		_monsterLobby.ext = true;
	}
	//로딩 PNL의 ALPHA값을 변경한다.
	public void LoadingPanelAlpha()
	{
		
		// Plays the loading panel's configured alpha tween and deactivates _tweenObj[2] when it
		// finishes.
		TweenAlpha _tween = _tweenObj[2].GetComponent<TweenAlpha>();
		_tween.AddOnFinished(LoadingPanelClose);
		_tween.enabled = true;
	}
	void LoadingPanelClose()
	{
		_tweenObj[2].SetActive(false);
	}
    //튜토리얼 모드에서 다시 시작될때 IntroUI초기화
	public void InitTutorialUI()
	{
	    // For a tutorial restart, button 11 is placed at _pos2 and buttons 12, 13, 15, 16 and 18
	    // at _pos1. Only button 11 is then tweened, and panel 17's fade is restarted.
	    InitPlayerObj();
      	
		_tweenObj[11].transform.localPosition = _tweenObj[11].GetComponent<UIButtonTweenSet>()._pos2;
		_tweenObj[12].transform.localPosition = _tweenObj[12].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[13].transform.localPosition = _tweenObj[13].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[15].transform.localPosition = _tweenObj[15].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[16].transform.localPosition = _tweenObj[16].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[18].transform.localPosition = _tweenObj[18].GetComponent<UIButtonTweenSet>()._pos1;
		UITweenPosion(11, true);
		_tweenObj[17].GetComponent<TweenAlpha>().enabled = true;
	}
	//맨 처음 Player와 관련된 UI들을 초기화시키기 위해 출력한다.
	public void InitPlayerObj()
	{
		// Fades in panel 14 and shows and scales up _tweenObj[3]. It then applies the saved
		// monster and map selection and initializes the time manager. Lobby entry and tutorial
		// restart both call it.
		UITweenAlpha(_tweenObj[14], true);
		_tweenObj[3].SetActive(true);
		_tweenObj[3].GetComponent<TweenScale>().enabled = true;
		GameData.Instance._monsterUI.SelectMonster(GameData.Instance._playerData._nowMonsterLobbyNum, true);
		GameData.Instance._monsterUI.SelectMap(GameData.Instance._playerData._nowMapNum, true);
		GameData.Instance._timeManager.SetInit();
	}

	/// <summary>
	/// Moves _tweenObj[num] through its UIButtonTweenSet, so that entry must have one. Throughout
	/// this class, true is passed to bring an element in and false to send it out.
	/// </summary>
	public void UITweenPosion(int num, bool dir)
	{
		if(num == 18) 
		{
			Debug.Log("선물상자 닫기");
		}
		_tweenObj[num].GetComponent<UIButtonTweenSet>().SetTween(dir);
	}
	/// <summary>
	/// Forces a full fade, 0 to 1 or 1 to 0, from the start, whatever the tween's inspector values
	/// or current progress.
	/// </summary>
	public void UITweenAlpha(GameObject obj, bool dir)
	{
		TweenAlpha _tween = obj.GetComponent<TweenAlpha>();
		if(dir)
		{
			_tween.from = 0;
			_tween.to = 1;
		}
		else
		{
			_tween.from = 1;
			_tween.to = 0;
		}
		_tween.ResetToBeginning();
		_tween.enabled = true;
	}
	/// <summary>
	/// Unlike UITweenAlpha, the scale range comes from the tween's own from and to values; only the
	/// direction is chosen. The reset after it restarts the tween from that direction's start.
	/// </summary>
	public void UITweenScalse(GameObject obj, bool dir)
	{
		TweenScale _tween = obj.GetComponent<TweenScale>();
		if(dir)
		{
			_tween.PlayForward();
		}
		else
		{
			_tween.PlayReverse();
		}
		_tween.ResetToBeginning();
		_tween.enabled = true;
	}
	/// <summary>
	/// Does nothing during the tutorial. Otherwise it activates the object and passes num to
	/// SetMalPung.
	/// </summary>
	public void SetMalPungSun(int num)
	{
		if(!GameData.Instance._tutorialMN._isTutorial)
		{
			_malPungSunMN.gameObject.SetActive(true);
			_malPungSunMN.SetMalPung(num);
		}
	}
	public void CloseMalPungSun()
	{
		_malPungSunMN.gameObject.SetActive(false);
	}
	/// <summary>
	/// SetDeathTypeOn activates the object before SetPopUp. SetDeathTypeOff calls SetInit before
	/// deactivating it.
	/// </summary>
	public void SetDeathTypeOn(int num)
	{
		_deathTypeMN.gameObject.SetActive(true);
		_deathTypeMN.SetPopUp(num);
	}
	public void SetDeathTypeOff()
	{
		_deathTypeMN.SetInit();
		_deathTypeMN.gameObject.SetActive(false);
	}
	//======FaceBookPopup==================
	public void FaceBookLoginPopupClose()
	{
		_popupObj[4].SetActive(false);
		GameData.Instance._soundMN.CallEffectSound(0);
	}
	public void FaceBookScreehShotPopupClose(bool isWinState = false)
	{
		_popupObj[5].SetActive(isWinState);
		GameData.Instance._soundMN.CallEffectSound(0);
	}
	//Action Obj and Ui
	//Gage Show
	public void DrawFillChange(int num, float amount)
	{
		// Shows the ratio as a percentage with one decimal, so 0.456 becomes "45.6 %". The text is
		// blank while _player._sizeUp is set, but the bar fill is set in both cases.
		StringBuilder sb = new StringBuilder();
		sb.Append((amount * 100).ToString("N1"));
		sb.Append(" %");
		if(GameData.Instance._player._sizeUp)
		{
			_inGameLabelUI[0].text = string.Empty;
		}
		else
		{
			_inGameLabelUI[0].text = sb.ToString();
		}
		
		_inGameSpriteUI[0].fillAmount = amount;
	}
	//맨처음 UI를 초기화 시킨다.
	public void ScoreInit(int num, float fill = 0f)
	{
		// Resets the bar to fill, then sets the score through BiteNum, which also triggers
		// vibration.
		DrawFillChange(0, fill);
		GameData.Instance._uiMN.BiteNum(num);
	}
	public void CloseFillChange()
	{
		TweenAlpha _tween = _tweenObj[4].GetComponent<TweenAlpha>();
		_tween.ResetToBeginning();
		_tween.PlayReverse();
		_tween.enabled = true;
	}
	//몬스터 레벨 Exp
	public void SetExpMonster(int num)
	{
		// Monsters above level 0 show the exp bar. Level 1 uses exp1 as the target and level 2
		// uses exp2. For example, 30 exp against an exp1 of 120 gives a fill of 0.25 and the text
		// "30 / 120". Level 0 hides the bar and shows "Level 0".
		GameData.MonsterSaveData _monsterSaveData = GameData.Instance._playerData._monsterSaveDataDic[num];
		if(_monsterSaveData._lv > 0)
		{
			_uiObj[1].SetActive(true);
			UITweenAlpha(_uiObj[1], true);
			StringBuilder sb = new StringBuilder();
            sb.Append("Level ");
            sb.Append(_monsterSaveData._lv);
            _inGameLabelUI[9].text = sb.ToString();

			float _allExp = 0;
			if(_monsterSaveData._lv == 1)
			{
				_allExp = GameData.Instance._monsterDataList[num].exp1;    
			}
			else if(_monsterSaveData._lv == 2)
			{
				_allExp = GameData.Instance._monsterDataList[num].exp2;
			}
			_inGameSpriteUI[1].fillAmount = _monsterSaveData._exp / _allExp;

			sb = new StringBuilder();
            sb.Append(_monsterSaveData._exp);
            sb.Append(" / ");
            sb.Append(_allExp.ToString());
			_inGameLabelUI[10].text = sb.ToString();
			
		}
        else
        {
            _uiObj[1].SetActive(false);
            StringBuilder sb = new StringBuilder();
            sb.Append("Level ");
            sb.Append(_monsterSaveData._lv);
            _inGameLabelUI[9].text = sb.ToString();		
        }
	}
	//몬스터 스킬 ICON 적용
	public void SetMonsterSkillIcon(int order)
	{
		// Shows the icon at index order in both lists and hides the rest. _inGameSkillIconList
		// needs at least as many entries as _skillIconList.
		for(int i=0; i<_skillIconList.Count; i++)
		{
			if(i == order)
			{
				_skillIconList[i].SetActive(true);
				_inGameSkillIconList[i].SetActive(true);
			}
			else
			{
				_skillIconList[i].SetActive(false);
				_inGameSkillIconList[i].SetActive(false);
			}
		}
	}
	public void SetMonsterSkillExplain()
	{
		// Looks up the localized text for a key that SentenceBuild makes from "SKILL_EX_" and the
		// current skill number, then shows it as a toast.
		string _loc = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("SKILL_EX_", GameData.Instance._player._skillNum));
		ToastPopup(GameData.Instance._localizationBuilder.SentenceBuild(_loc));
	}
	public IEnumerator MonsterSkillExplainMove(string text)
	{
		// Points the shared tweenPos at the explain box _mainUIListTyp2[17]. Yielding a bool
		// pauses for one frame. After that the box slides with a 3-second duration, label 15 gets
		// the text and the open flag is set.
		tweenPos = _mainUIListTyp2[17].GetComponent<TweenPosition>();
		tweenPos.duration = 3f;
		yield return (!_isOpeSkillExplainBox);
		GameData.Instance._soundMN.CallEffectSound(0);
		tweenPos.duration = 3f;
		tweenPos.ResetToBeginning();
		tweenPos.enabled = true;
		tweenPos.PlayForward();
		_inGameLabelUI[15].text = text;
		_isOpeSkillExplainBox = true;
	}
	/// <summary>
	/// _uiObj[26] follows _showAchiveIcon, which the option toggles clear before showing their
	/// messages. Effects 2 and 3 are switched off and back on so they restart. EndAchiveShow clears
	/// the shown flag before RightAchieveChk starts the banner.
	/// </summary>
	public void ShowAchievementBox(string text, float duration)
	{
		_uiObj[26].SetActive(_showAchiveIcon);
		_effectList[2].SetActive(false);
		_effectList[3].SetActive(false);
		EndAchiveShow(duration);
		StartCoroutine(RightAchieveChk(text));
		_effectList[2].SetActive(true);
		_effectList[3].SetActive(true);
	}
	/// <summary>
	/// Same one-frame pause and 3-second slide as MonsterSkillExplainMove, but on _uiObj[47] with
	/// label 27.
	/// </summary>
	public IEnumerator RightAchieveChk(string text)
	{
		Debug.Log("업적 표시 " + text);
		tweenPos = _uiObj[47].GetComponent<TweenPosition>();
		tweenPos.duration = 3f;
		yield return (!achiveShowChk);
		GameData.Instance._soundMN.CallEffectSound(0);
		tweenPos.duration = 3f;
		tweenPos.ResetToBeginning();
		tweenPos.enabled = true;
		tweenPos.PlayForward();
		_inGameLabelUI[27].text = text;
		achiveShowChk = true;

	}
	public void EndAchiveShow(float duration = 3f)
	{
		achiveShowChk = false;
		tweenPos = _uiObj[47].GetComponent<TweenPosition>();
		tweenPos.duration = 3f;
	}
	/// <summary>
	/// Clears the explain-box flag and sets the box's tween duration to the argument;
	/// UIChangeForGame passes 0.4.
	/// </summary>
	public void EndSkillExplain(float duration = 3f)
	{
		_uiObj[26].SetActive(_showAchiveIcon);
		_isOpeSkillExplainBox = false;
		tweenPos = _mainUIListTyp2[17].GetComponent<TweenPosition>();
		tweenPos.duration = duration;
	}
	/// <summary>
	/// Skill number 0 is skipped. The number also indexes _inGameSkillIconList, and the alpha is
	/// set only when that entry has a UISprite.
	/// </summary>
	public void SetMonsterSkillAlpha(float alphaValue)
	{
		if(GameData.Instance._player._skillNum != 0)
		{
			if(_inGameSkillIconList[GameData.Instance._player._skillNum].GetComponent<UISprite>() != null)
				_inGameSkillIconList[GameData.Instance._player._skillNum].GetComponent<UISprite>().alpha = alphaValue;
		}
	}
	/// <summary>
	/// Skill 1 starts at half alpha; every other skill starts fully opaque.
	/// </summary>
	public void InitMonsterSkillAlpha()
	{
		if(GameData.Instance._player._skillNum != 1)
		{
			SetMonsterSkillAlpha(1f);
		}
		else
		{
			SetMonsterSkillAlpha(0.5f);
		}
	}
	//가격
	public void SetPriceMonster(int num)
	{
		// Checks in a fixed order: owned, coin cost, event id, then real-money price. The first
		// match picks the button through SetPurchaseBtn: 2, 3, 4 or 5. Event ids 2 and 3 each set
		// their own label text and swap _uiObj[9] and [10]. A monster matching none of the checks
		// leaves the buttons as they were.
		GameData.MonsterSaveData _monsterSaveData = GameData.Instance._playerData._monsterSaveDataDic[num];
		StringBuilder sb = new StringBuilder();
		if(_monsterSaveData._lv > 0)
		{
			//사용하기
			SetPurchaseBtn(2);
		}
		else if(GameData.Instance._monsterDataList[num]._cost > 0)
		{
			//코인

			SetPurchaseBtn(3);
			sb.Append(GameData.Instance._monsterDataList[num]._cost.ToString());
			_inGameLabelUI[5].text = sb.ToString();
		}
		else if(GameData.Instance._monsterDataList[num]._eventId > 0)
		{
			SetPurchaseBtn(4);
			switch(GameData.Instance._monsterDataList[num]._eventId)
			{
				case(2):
					_inGameLabelUI[11].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_Buy_Btn1"));	
					_uiObj[9].SetActive(false);
					_uiObj[10].SetActive(true);
				break;
				case(3):
					_inGameLabelUI[11].text = GameData.Instance._localizationBuilder.SentenceBuild(Localization.Get("UI_Buy_Btn2"));
					_uiObj[9].SetActive(true);
					_uiObj[10].SetActive(false);
				break;
			}
		}
		else if(GameData.Instance._monsterDataList[num]._purchaseCost > 0)
		{
			SetPurchaseBtn(5);
			sb.Append(GameData.Instance._monsterDataList[num]._purchaseCost);
			sb.Append(" $");
			_inGameLabelUI[12].text = sb.ToString();
		}
	}
	/// <summary>
	/// A Korean system language gives every listed label _koreanFont; any other language gives
	/// _worldFont.
	/// </summary>
	public void FontLabelLocalization()
	{
		for(int i=0; i<_fontLocaliZationList.Count; i++)
		{
			if(Application.systemLanguage.ToString().Equals("Korean"))
			{
				_fontLocaliZationList[i].trueTypeFont = _koreanFont;
			}
			else
			{
				_fontLocaliZationList[i].trueTypeFont = _worldFont;
			}
		}
	}
	//몬스트 토글 버튼
	public void SetPurchaseBtn(int num)
	{
		// Activates only _uiObj[num] among indices 2 to 5. A num outside that range hides all
		// four.
		for(int i=2; i<6; i++)
		{
			if(i == num)
			{
				_uiObj[i].SetActive(true);
			}
			else
			{
				_uiObj[i].SetActive(false);
			}
		}
	}
	//팝업창 설정
	public void PopUPBox(int typ, string msg, GameObject obj=null, string functionName="")
	{
		// Monster UI touch stays off until PopUPClose restarts it. An empty functionName falls
		// back to "PopUPClose", so a wired button closes the popup by default. Every variant is
		// hidden before the one for typ is shown. Types 0, 4, 5 and 8 also point a UIButtonMessage
		// at obj and functionName, and an unlisted typ leaves every variant hidden.
		GameData.Instance._monsterUI._touchChk = false;
		UITweenAlpha(_panelObj[4], true);
		_inGameLabelUI[13].text = msg; //Yes & No
		GameData.Instance._soundMN.CallEffectSound(0);
		if(functionName == string.Empty)
		{
			functionName = "PopUPClose";
		}
		
		_uiObj[6].SetActive(false);
		_uiObj[7].SetActive(false);
		_uiObj[8].SetActive(false);
		_uiObj[17].SetActive(false);
		_uiObj[27].SetActive(false);
		_uiObj[40].SetActive(false);
		_uiObj[45].SetActive(false);
		_uiObj[46].SetActive(false);
		_uiObj[48].SetActive(false);
		switch(typ)
		{
			case(0): //게임종료일경우
				_popUpBtn1.target = obj;
				_popUpBtn1.functionName = functionName;
				_uiObj[6].SetActive(true);
			break;
			case(1): //광고보상 보기일경우
				_uiObj[7].SetActive(true);
			break;
			case(2): //슬롯 결과에 따른 팝업
				_uiObj[8].SetActive(true);
			break;
			case(3): //튜토리얼 팝업
				_uiObj[17].SetActive(true);
			break;
			case(4): //일시정지 팝업
				_popUpBtn2.target = obj;
				_popUpBtn2.functionName = functionName;
				_uiObj[27].SetActive(true);
			break;
			case(5): //스킨가격확인
				_popUpBtn3.target = obj;
				_popUpBtn3.functionName = functionName;
				_uiObj[40].SetActive(true);
			break;
			case(6): //조건 미충족
				_uiObj[45].SetActive(true);
			break;
			case((int)PopupType.RevivalAds): //리플레이 불가
				_uiObj[46].SetActive(true);
			break;
			case(8): //보물상자 받기
				_uiObj[48].SetActive(true);
				_popUpBtn4.target = obj;
				_popUpBtn4.functionName = functionName;
			break;
		}
		GameData.Instance._backKeyHandeler.PopupBoxCloseBackKey();
		LobbyBlurOn();
	}
	//팝업창 닫기
	public void PopUPClose()
	{
		// Fades panel 4 out when it has a TweenAlpha, hides every variant, resets the back key
		// except on iPhone, and restores Time.timeScale to 1. The revival check runs only when the
		// closed popup was not the pause popup; for the pause popup the flag is just cleared.
		if(_panelObj[4].GetComponent<TweenAlpha>() != null)
		{
			UITweenAlpha(_panelObj[4], false);
		}
		if(_panelObj[4].GetComponent<TweenAlpha>() != null)
		{
			_uiObj[6].SetActive(false);
		}
		_uiObj[6].SetActive(false);
		_uiObj[7].SetActive(false);
		_uiObj[8].SetActive(false);
		_uiObj[17].SetActive(false);
		_uiObj[27].SetActive(false);
		_uiObj[40].SetActive(false);
		_uiObj[45].SetActive(false);
		_uiObj[46].SetActive(false);
		_uiObj[48].SetActive(false);
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
            GameData.Instance._backKeyHandeler.BackKeyInit();
        }
		GameData.Instance._soundMN.CallEffectSound(0);
        if (!_isOpenPuasePopup) {
            GameData.Instance._player.ChkRevivalState();
        } else {
            _isOpenPuasePopup = false;
        }
        GameData.Instance._tutorialMN.InitLobbyUIState();
        Time.timeScale = 1;
		LobbyBlurOff();
		// Starts _monsterUI.TouchOn as a coroutine, undoing the touch block set by PopUPBox.
		StartCoroutine(GameData.Instance._monsterUI.TouchOn());
		GameData.Instance._adsManager._admobMN.BottomBannerShow();
	}
	//로딩창 보기
	public void LoadingOn()
	{
		// LoadingOn and LoadingOff pair the panel 5 fade with the loading component's init or
		// close and with the lobby blur.
		UITweenAlpha(_panelObj[5], true);
		GameData.Instance._loading.SetInit();
		LobbyBlurOn();
	}
	//로딩창 닫기
	public void LoadingOff()
	{
		UITweenAlpha(_panelObj[5], false);
		GameData.Instance._loading.SetClose();
		LobbyBlurOff();
	}
	/// <summary>
	/// With the performance state true, the blur component is disabled and panel 6 is shown in its
	/// place. With it false, the blur runs and panel 6 is hidden. LobbyBlurOn follows the same rule
	/// with _lobbyBlur and panel 7.
	/// </summary>
	public void BgBlurOn()
	{
		if(!GameData.Instance._playerData._perfomanceState)
		{
			_bgBlur.enabled = true;
			_panelObj[6].SetActive(false);
		}
		else
		{
			_bgBlur.enabled = false;
			_panelObj[6].SetActive(true);
		}	
	}
	/// <summary>
	/// The Off methods disable both the blur and its panel, whatever the performance state.
	/// </summary>
	public void BgBlurOff()
	{
		_bgBlur.enabled = false;
		_panelObj[6].SetActive(false);
	}	
	public void LobbyBlurOn()
	{
		if(!GameData.Instance._playerData._perfomanceState)
		{
			_lobbyBlur.enabled = true;
			_panelObj[7].SetActive(false);
		}
		else
		{
			_lobbyBlur.enabled = false;
			_panelObj[7].SetActive(true);
		}	
		Debug.Log("로비블러상태 " + GameData.Instance._playerData._perfomanceState);
	}
	public void LobbyBlurOff()
	{
		_lobbyBlur.enabled = false;
		_panelObj[7].SetActive(false);
	}	
	//효과 연출
	public void ShakeCame(float power) //Shake Effect
	{
		// Runs only while _shakeCamState is false. The tween's target becomes (power, power, 1);
		// its start stays as configured on the tween.
		if(!_shakeCamState)
		{
			_shakeCam.to = new Vector3(power, power, 1);
			_shakeCam.ResetToBeginning();
			_shakeCam.enabled = true;
		}
	}
	public void OnBurfIcon(int num)
	{
		// Returns the icon to _pos1 and shows the sprite for the buff. Argument 0 shows sprite 2
		// with _burfNum 1; argument 1 shows sprite 3 with _burfNum 2. The scale tween restarts
		// forward, and the effect is switched off and back on.
		_adsSkillTweenSet.transform.localPosition = _adsSkillTweenSet._pos1;
		_adsSkillEffect.SetActive(false);
		switch(num)
		{
			case 0:
				_burfNum = 1;
				_inGameSpriteUI[2].gameObject.SetActive(true);
				_inGameSpriteUI[3].gameObject.SetActive(false);
				break;
			case 1:
				_burfNum = 2;
				_inGameSpriteUI[2].gameObject.SetActive(false);
				_inGameSpriteUI[3].gameObject.SetActive(true);
				break;
		}
		_adsSkillScale.PlayForward();
		_adsSkillScale.ResetToBeginning();
		_adsSkillScale.enabled = true;
		_adsSkillEffect.SetActive(true);
	}
	public void OffBurfIcon()
	{
		_burfNum = 0;
		// Plays the shrink only when the icon is scaled above 0.1, so an icon that is already
		// hidden is not animated again.
		if(_adsSkillScale.transform.localScale.x > 0.1f)
		{
			_adsSkillEffect.SetActive(false);
			_adsSkillScale.ResetToBeginning();
			_adsSkillScale.PlayReverse();
			_adsSkillScale.enabled = true;
			_adsSkillEffect.SetActive(true);
		}
	}
	public void OnBurfIconMove()
	{
		_adsSkillTweenSet.SetTween(true);
	}
	public void OnLeftTopSkillEff()
	{
		// Switched off then on, so the icon is re-enabled even when it is already active.
		_leftSkillIcon.SetActive(false);
		_leftSkillIcon.SetActive(true);
	}
	public void PlayBestScoreShow()
	{
		// Effect 0 is restarted the same way around the reset of the best-score slide.
		_effectList[0].SetActive(false);
		TweenPosition _tween = _tweenObj[5].GetComponent<TweenPosition>();
		_tween.ResetToBeginning();
		_tween.enabled = true;
		_effectList[0].SetActive(true);
	}
	//화면찍기
	public void PopUPScreenShot()
	{
		// The back-key handler's ScreenShotChk is called both here and in PopCloseScreenShot.
		// Closing also restores touch and the lobby layout.
		GameData.Instance._backKeyHandeler.ScreenShotChk();
		GameData.Instance._monsterUI._touchChk = false;
		UITweenAlpha(_panelObj[8], true);
		_inGameLabelUI[21].text = Localization.Get("UI_GAME_EX2");
		GameData.Instance._soundMN.CallEffectSound(0);
		_effectList[1].SetActive(false);
		_effectList[1].SetActive(true);
	}
	public void PopCloseScreenShot()
	{
		GameData.Instance._backKeyHandeler.ScreenShotChk();
		StartCoroutine(GameData.Instance._monsterUI.TouchOn());
		StartCoroutine(GameData.Instance._uiMN.UIChangeForScreenShotEnd());
		UITweenAlpha(_panelObj[8], false);
		GameData.Instance._soundMN.CallEffectSound(0);
	}
	//베스트 스코어 팝업
	/*bestscorePopup*/ 
	public void BestScoreBtn()
	{
		// Flips the saved best-score popup option, marks the change as user-made so BestScoreIcon
		// shows a toast, then saves.
		_isBestScoreChk = true;
		GameData.Instance._playerData._bestScorePopup = (GameData.Instance._playerData._bestScorePopup)? false:true;
		BestScoreIcon();
		GameData.Instance.SaveData();
	}
	public void BestScoreIcon()
	{
		string _showTxt = string.Empty;
		bool isOn = GameData.Instance._playerData._bestScorePopup;
		if(!isOn)
		{
			// While the option is off, the icon is dimmed to alpha 0.3.
			_inGameSpriteUI[4].alpha = 0.3f;
			_showTxt = Localization.Get("OPTION_BEST_ON");
		}
		else if(isOn)
		{
			_inGameSpriteUI[4].alpha = 1f;
			_showTxt = Localization.Get("OPTION_BEST_OFF");
		}
		if(_isBestScoreChk)
		{
			_showAchiveIcon = false;
			ToastPopup(_showTxt);
		}
	}
	//리플레이 버튼 클릭할경우 팝업 다시 사용하기
	public void ReOpenReplay()
	{
		// Both reopen helpers pass an empty message and function name, so any button click falls
		// back to PopUPClose.
		PopUPBox((int)PopupType.RevivalAds, string.Empty, null, string.Empty);
	}
	public void ReOpenPresent()
	{
		PopUPBox(2, string.Empty, null, string.Empty);
		Debug.Log("팝업박스 ReOpenPresent");
	}
	//Recording
	public void RecordOnOff()
	{
		// Flips _playRecord, marks the change as user-made for the toast, then saves.
		if(GameData.Instance._playerData._playRecord)
		{
			GameData.Instance._playerData._playRecord = false;
		}
		else
		{
			GameData.Instance._playerData._playRecord = true;
		}
		_isEveryPlayChk = true;
		RecordOnOffIcon();
		GameData.Instance.SaveData();
	}
	public void RecordOnOffIcon()
	{
		string _showTxt = string.Empty;
		bool isOn = GameData.Instance._playerData._playRecord;
		if(!isOn)
		{
			// The icon is white while recording is off and red while it is on.
			_inGameSpriteUI[5].color = Color.white;
			_showTxt = Localization.Get("OPTION_REC_ON");
		}
		else if(isOn)
		{
			_inGameSpriteUI[5].color = Color.red;
			_showTxt = Localization.Get("OPTION_REC_OFF");
		}
		if(_isEveryPlayChk)
		{
			_showAchiveIcon = false;
			ToastPopup(_showTxt);
		}
	}
	//Move Upload Movie
	public void ShowMovieUploadIcon(bool dir)
	{
		// The icon's y position tells whether it is already shown. Above -10 counts as shown, so
		// hiding runs only then, and showing runs only below -10. This avoids replaying a tween
		// toward where the icon already is.
		UIButtonTweenSet _tween = _tweenObj[6].GetComponent<UIButtonTweenSet>();
		if(!dir) 
		{
			if(_tweenObj[6].transform.localPosition.y > -10)
			{
				_tween.SetTween(false);
			}
		}
		else if(dir)
		{
			if(_tweenObj[6].transform.localPosition.y < -10)
			{
				_tween.SetTween(true);
			}
		}
	}
	public void ShowRecordingIcon(bool dir)
	{
		// The recording icon uses 0 as its threshold, with the opposite sense: y below 0 counts as
		// shown.
		UIButtonTweenSet _tween = _tweenObj[7].GetComponent<UIButtonTweenSet>();
		if(!dir) 
		{
			if(_tweenObj[7].transform.localPosition.y < 0)
			{
				_tween.SetTween(false);
			}
		}
		else if(dir)
		{
			if(_tweenObj[7].transform.localPosition.y > 0)
			{
				_tween.SetTween(true);
			}
		}
	}
	public void FacebookLoggedin()
	{
	}
	//Pause
	public void PauseBtn()
	{
		// In game, the pause popup points its button at GameEndEvent on _gm's object, unless the
		// type-7 popup object _uiObj[46] is active, in which case no popup opens. In any other
		// state it points at QuitGame. Time is frozen in every case, and PopUPClose restores it.
		_isOpenPuasePopup = true;
		string continueTxt = Localization.Get("PAUSE_CONTINUE");
		string quitTxt = Localization.Get("PAUSE_QUIT");
		_inGameLabelUI[16].text = continueTxt;
		_inGameLabelUI[17].text = quitTxt;
		string msg = Localization.Get("PAUSE_TITLE");
		GameObject _obj = GameData.Instance._gm.gameObject;
		switch(GameData.Instance._gm._gameState)
		{
			case(GM.GameState.inGame):
			if(!_uiObj[46].activeInHierarchy)
			{
				Debug.Log("!_uiObj[46].activeInHierarchy");
				PopUPBox(4, msg, _obj, "GameEndEvent");
			}
			
				break;
			default:
				PopUPBox(4, msg, _obj, "QuitGame");
				break;
		}
		Time.timeScale = 0;
	}
	/*TurtorialEvent*/
	public void PauseAndEndGame()
	{
		// Closes the popup only while the pause popup is open.
		if(_isOpenPuasePopup)
		{
			PopUPClose();
		}
	}	//Store
	public IEnumerator OpenStoreFromLobby()
	{
		// Touch stays disabled for the whole transition, and the state switches to store only
		// after the last step. The gift button slides out if active; otherwise it is parked at
		// (840, -280). The label loops cover indices 7 to 9 and 18 to 19, and the last loop
		// touches only _uiObj[30].
		GameData.Instance._monsterUI._touchEnable = false;
		_uiObj[36].transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		GameData.Instance._monsterUI.ChangeMonsterUIValue(GameData.Instance._playerData._nowMapNum);
		
		HideAllBtnGroup();
		_tweenObj[13].transform.localPosition = _tweenObj[13].GetComponent<UIButtonTweenSet>()._pos2;
		_tweenObj[25].transform.localPosition = _tweenObj[25].GetComponent<UIButtonTweenSet>()._pos2;
		_tweenObj[26].transform.localPosition = _tweenObj[26].GetComponent<UIButtonTweenSet>()._pos1;
		UITweenScalse(_uiObj[39], false);
		UITweenAlpha(_uiObj[22], false);
		_uiObj[18].SetActive(false);
		_uiObj[19].SetActive(false);
		_uiObj[23].SetActive(false);
		_uiObj[32].SetActive(false);
		_uiObj[33].SetActive(false);
		_uiObj[44].SetActive(false);
		_tweenObj[22].SetActive(false);
		UITweenPosion(25, false);
		UITweenPosion(26, true);
		yield return new WaitForSeconds(0.1f);
		if(GameData.Instance._timeManager._giftChk)
		{
			UITweenPosion(12, false);
		}
		else
		{
			_tweenObj[12].transform.localPosition = new Vector2(840, -280);
		}
		if(GameData.Instance._timeManager._giftPocketChk)
		{
			UITweenPosion(28, false);
		}
		int num;
		for(num = 7; num < 10; num ++)
		{
			UITweenScalse(_inGameLabelUI[num].gameObject, true);
		}
		yield return new WaitForSeconds(0.1f);
		UITweenPosion(13, false);
		UITweenPosion(23, false);
		UITweenPosion(24, true);
		_uiObj[41].SetActive(true);
		UITweenAlpha(_panelObj[9], true);
		_uiObj[34].SetActive(true);
		_uiObj[35].SetActive(true);
		UITweenScalse(_uiObj[36], true);
		for(num = 18; num < 20; num ++)
		{
			UITweenScalse(_inGameLabelUI[num].gameObject, true);
		}
		yield return new WaitForSeconds(0.1f);
		for(num = 30; num < 31; num++)
		{
			UITweenAlpha(_uiObj[num], true);
		}
		GameData.Instance._gm._gameState = GM.GameState.store;
		GameData.Instance._monsterUI._touchEnable = true;
	}
	public IEnumerator CloseStoreToLobby()
	{
		// Mirrors OpenStoreFromLobby in reverse order. The extra 0.1-second wait before button 23
		// slides in happens only when ads are not removed. The state returns to lobby and touch is
		// re-enabled only at the end.
		GameData.Instance._monsterUI._touchEnable = false;
		_tweenObj[13].transform.localPosition = _tweenObj[13].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[25].transform.localPosition = _tweenObj[25].GetComponent<UIButtonTweenSet>()._pos1;
		_tweenObj[26].transform.localPosition = _tweenObj[26].GetComponent<UIButtonTweenSet>()._pos2;
		UITweenAlpha(_panelObj[9], false);
		_uiObj[34].SetActive(false);
		_uiObj[35].SetActive(false);
		_uiObj[41].SetActive(false);
		_uiObj[44].SetActive(true);
		UITweenScalse(_uiObj[36], false);
		int i;
		for(i = 18; i < 20; i++)
		{
			UITweenScalse(_inGameLabelUI[i].gameObject, false);
		}
		for(i = 30; i < 31; i++)
		{
			UITweenAlpha(_uiObj[i], false);
		}
		yield return new WaitForSeconds(0.1f);
		UITweenPosion(25, true);
		UITweenPosion(26, false);
		if(GameData.Instance._timeManager._giftChk)
		{
			UITweenPosion(12, true);
		}
		if(GameData.Instance._timeManager._giftPocketChk)
		{
			UITweenPosion(28, true);
		}
		UITweenAlpha(_uiObj[22], true);
		_uiObj[18].SetActive(true);
		_uiObj[19].SetActive(true);
		_uiObj[23].SetActive(true);
		_uiObj[32].SetActive(true);
		_uiObj[33].SetActive(true);
		_tweenObj[22].SetActive(true);
		GameData.Instance._monsterUI.ChangeMonsterUIValue(GameData.Instance._playerData._nowMonsterLobbyNum);
		if(!GameData.Instance._playerData._adsRemove)
		{
			yield return new WaitForSeconds(0.1f);
			UITweenPosion(23, true);
			Debug.Log("상정나오기");
		}
		else
		{
			_tweenObj[23].SetActive(false);
		}
		yield return new WaitForSeconds(0.1f);
		Debug.Log("활성화 2");
		for(i = 7; i < 10; i++)
		{
			UITweenScalse(_inGameLabelUI[i].gameObject, false);
		}
		UITweenPosion(13, true);
		UITweenPosion(24, false);
		// Collapses _uiObj[36] to zero scale; OpenStoreFromLobby starts it from 0.01 before
		// scaling it up.
		_uiObj[36].transform.localScale = new Vector3(0, 0, 0);
		GameData.Instance._gm._gameState = GM.GameState.lobby;
		GameData.Instance._monsterUI._touchEnable = true;
		GameData.Instance._uiMN._inGameLabelUI[2].text = GameData.Instance._playerData._themeBestScore[GameData.Instance._stageMN._nowSelectThemeNum].ToString();
	}
	public void CheckNewMapCheckNotice()
	{
		// Shows popup type 6 once. The key is written before the popup opens, so later calls skip
		// it.
		if(!PlayerPrefs.HasKey("NewMap1"))
		{
			PlayerPrefs.SetInt("NewMap1", 1);
			PopUPBox(6, string.Empty, null, string.Empty) ;
		}
	}
	public void NoticeGoToShop()
	{
		PopUPClose();
		GameData.Instance._storeMN.StoreConnect();
	}
	//광고 선물상자
	public void GiftAdsTimerUI()
	{
		// Each timer at 0 enables its button collider and its ready group. Otherwise the collider
		// is off, and the remaining seconds are split into hours, minutes and seconds. Minutes and
		// seconds are zero-padded, and the hour always gets a leading "0": 3725 gives 1 h, 2 min
		// and 5 s, shown as "01:02:05". The revival timer uses the same steps on label 30.
		if(GameData.Instance._playerData._adsGiftGoldTimer == 0)
		{
			_btnCollider[0].enabled = true;
			_inGameLabelUI[29].text = string.Empty;
			_btnGroupGoldTimer[0].SetActive(true);
			_btnGroupGoldTimer[1].SetActive(false);
		}
		else
		{
			_btnGroupGoldTimer[0].SetActive(false);
			_btnGroupGoldTimer[1].SetActive(true);
			_btnCollider[0].enabled = false;
			int _remainSec = GameData.Instance._playerData._adsGiftGoldTimer;
			
			int hour = _remainSec / 3600;
			_remainSec -= hour * 3600;
			int min = _remainSec / 60;
			_remainSec -= min * 60;
			int sec = _remainSec;
			string hourStr = "0" + hour.ToString();
			string minStr = (min >= 10) ? min.ToString() : "0" + min.ToString();
			string secStr = (sec >= 10) ? sec.ToString() : "0" + sec.ToString();
			
			_inGameLabelUI[29].text = hourStr  + ":" + minStr + ":" + secStr; 
		}
		if(GameData.Instance._playerData._adsGiftRevivalTimer == 0)
		{
			_btnCollider[1].enabled = true;
			_inGameLabelUI[30].text = string.Empty;
			_btnGroupRevivalTimer[0].SetActive(true);
			_btnGroupRevivalTimer[1].SetActive(false);
		}
		else
		{
			_btnGroupRevivalTimer[0].SetActive(false);
			_btnGroupRevivalTimer[1].SetActive(true);
			_btnCollider[1].enabled = false;
			int _remainSec = GameData.Instance._playerData._adsGiftRevivalTimer;
			
			int hour = _remainSec / 3600;
			_remainSec -= hour * 3600;
			int min = _remainSec / 60;
			_remainSec -= min * 60;
			int sec = _remainSec;
			string hourStr = "0" + hour.ToString();
			string minStr = (min >= 10) ? min.ToString() : "0" + min.ToString();
			string secStr = (sec >= 10) ? sec.ToString() : "0" + sec.ToString();
			
			_inGameLabelUI[30].text = hourStr  + ":" + minStr + ":" + secStr; 
		}
	}
	public void GiftPocket()
	{
		// A finished pocket timer shows button 28 only in the lobby. While the timer runs, the
		// button is sent out and _giftPocketChk is cleared, and the lobby transitions read that
		// flag.
		if(GameData.Instance._playerData._giftPocketTimer == 0)
		{
			if(GameData.Instance._gm._gameState == GM.GameState.lobby)
			{
				UITweenPosion(28, true);
				GameData.Instance._timeManager._giftPocketChk = true;
			}
		}
		else
		{
			UITweenPosion(28, false);
			GameData.Instance._timeManager._giftPocketChk = false;
		}
	}
}
