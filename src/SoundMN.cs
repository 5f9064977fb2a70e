/*
 * Manages background music, sound effects and monster voices, and fades music by driving exposed
 * parameters of an AudioMixer. _optionSettingState holds the option toggles: index 0 true means
 * music off, index 1 true means effects and voices off, and index 2 is the vibration toggle.
 * AudioBgmChk picks lobby or in-game targets from the game state, then starts or stops playback.
 * Update then moves the BgmLobby, BgmPlay and BgmMaster mixer values toward their targets over
 * _timerForBgmLim and _timerForMasterLim seconds. Each toggle writes back into player data and
 * saves.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

public class SoundMN : MonoBehaviour {
    public enum EffectSoundName { damaneC = 1 }
    public List<AudioClip> _lobbyBgmSource = new List<AudioClip>();
    public List<AudioClip> _inGameBgmSource = new List<AudioClip>();
    public List<AudioClip> _storeBgmSource = new List<AudioClip>();
    public List<MonsterSprite> _monsterList = new List<MonsterSprite>();
    public List<AudioClip> _soundSource = new List<AudioClip>();
    public List<bool> _optionSettingState = new List<bool>();
    public AudioSource _bgmSource;
    public AudioSource _bgmPlaySource;
    public AudioSource _monsterSource;
    public AudioSource _effectSource;
    public AudioMixer _bgmMixer;
    public AudioMixer _effectMixer;
    public bool _bgmCon;
    public float _timerForBgm;
    public float _timerForBgmLim;
    public float _timerForBgmRate;
    public float _lobbyTargetVolume;
    public float _playTargetVolume;
    public bool _bgmMasterCon;
    public float _timerForMaster;
    public float _timerForMasterRate;
    public float _timerForMasterLim;
    public float _masterTargetVolume;


    void Awake()
    {
        GameData.Instance._soundMN = this;
    }

    void Start()
    {
        // Rates turn elapsed time into a 0 to 1 interpolation fraction, so both limits need
        // positive inspector values; a limit of 2 seconds gives a rate of 0.5.
        _timerForBgmRate = 1.0f / _timerForBgmLim;
        _timerForMasterRate = 1.0f / _timerForMasterLim;
    }

    void Update()
    {
        // Fades advance only while music is enabled; with music off, a pending fade stays frozen
        // until music is turned back on.
        if (!_optionSettingState[0])
        {
            if (_bgmCon)
            {
                if (_timerForBgm >= _timerForBgmLim)
                {
                    _bgmCon = false;
                }
                else
                {
                    // Falls back to unscaled time when timeScale is zero, so fades keep
                    // progressing while the game is paused.
                    float t = Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
                    _timerForBgm += t;
                    float lobbyVolume = 0;
                    _bgmMixer.GetFloat("BgmLobby", out lobbyVolume);
                    float playVolume = 0;
                    _bgmMixer.GetFloat("BgmPlay", out playVolume);
                    // Each frame lerps from the mixer's current value rather than a fixed start,
                    // so the curve eases out. With rate 0.5, at 1 second the value covers half of
                    // the remaining gap, and once the timer reaches the limit the fraction clamps
                    // at 1 and lands on the target.
                    var _vol = Mathf.Lerp(lobbyVolume, _lobbyTargetVolume, _timerForBgm * _timerForBgmRate);
                    _bgmMixer.SetFloat("BgmLobby", _vol);
                    var _vol2 = Mathf.Lerp(playVolume, _playTargetVolume, _timerForBgm * _timerForBgmRate);
                    _bgmMixer.SetFloat("BgmPlay", _vol2);
                }
            }
            if (_bgmMasterCon)
            {
                // The flag clears on the frame after the timer passes the limit, by which point
                // the last lerp has already reached the target.
                if (_timerForMaster >= _timerForMasterLim)
                {
                    _bgmMasterCon = false;
                }
                else{
                    float t = Time.timeScale > 0 ? Time.deltaTime : Time.unscaledDeltaTime;
                    _timerForMaster += t;
                    float masterVolume = 0;
                    _bgmMixer.GetFloat("BgmMaster", out masterVolume);
                    var _vol = Mathf.Lerp(masterVolume, _masterTargetVolume, _timerForMaster * _timerForMasterRate);
                    _bgmMixer.SetFloat("BgmMaster", _vol);
                }
            }
        }

    }

    public void AudioBgmChk()
    {
        switch (GameData.Instance._gm._gameState)
        {
            case GM.GameState.lobby:
                BgmLobby();
                break;
            case GM.GameState.store:
                BgmLobby();
                break;
            case GM.GameState.inGame:
                BgmPlay();
                break;
        }
        if (!_optionSettingState[0])
        {
            AudioPlay();
        }
        else
        {
            AudioStop();
        }
    }
    public void MonsterIdle()
    {
        MonsterVoice(0);
    }
    public void MonsterDie()
    {
        MonsterVoice(3);
    }
    public void MonsterUP()
    {
        MonsterVoice(4);
    }
    public void MonsterSmash()
    {
        // Integer Random.Range excludes the upper bound, so this picks voice index 1 or 2.
        int ranNum = Random.Range(0, 2);
        MonsterVoice(ranNum + 1);
    }

    public void MonsterVoice(int num)
    {
        if (!_optionSettingState[1]) // on
        {
            AudioClip _audioClip = null;
            // Scans every entry and keeps the last one whose _originIndex matches the player's
            // current monster; a matching entry needs at least five sounds, since indices 0 to 4
            // are used.
            for (int i = 0; i < _monsterList.Count; i++)
            {
                if (_monsterList[i] != null)
                {
                    if ((_monsterList[i].GetComponent<MonsterSprite>()._originIndex == GameData.Instance._playerData._nowMonster))
                    {
                        _audioClip = _monsterList[i]._monsterSound[num];
                    }
                }
            }
            _effectSource.PlayOneShot(_audioClip);
        }
    }
    public void BgmPlay()
    {
        _bgmCon = true;
        _timerForBgm = 0;
        // Mixer values are in decibels, where 0 is full level and -80 is silent; here the in-game
        // group fades to 0 and the lobby group to -1.
        _bgmSource.volume = 0;
        _lobbyTargetVolume = -1;
        _playTargetVolume = 0;

    }
    public void BgmLobby()
    {
        _bgmCon = true;
        _timerForBgm = 0;
        _bgmSource.volume = 1;
        _lobbyTargetVolume = 0;
        _playTargetVolume = -80.0f;
    }
    public void AudioPlay()
    {
        _bgmMasterCon = true;
        _masterTargetVolume = 0;
        _timerForMaster = 0;
        // Both sources restart while the master group fades from its current level back up to 0
        // dB.
        _bgmSource.Play();
        _bgmPlaySource.Play();
    }
    public void AudioStop()
    {
        _bgmMasterCon = true;
        _masterTargetVolume = -80.0f;
        _timerForMaster = 0;
        // Sources stop at once; the -80 dB master target only takes effect in Update while music
        // is enabled.
        _bgmSource.Stop();
        _bgmPlaySource.Stop();
    }

    public void Vibrator()
    {
    }

    #region SoundEffect

    public void CallEffectSound(int num)
    {
        if (!_optionSettingState[1]) // on
        {
            _effectSource.PlayOneShot(_soundSource[num]);
        }
    }


    #endregion

    #region Option

    public void BgmOnOff()
    {
        if (_optionSettingState[0])  // true
        {
            _optionSettingState[0] = false;
        }
        else
        {
            _optionSettingState[0] = true;
        }
        // Copies the new state into player data before GameData.SaveData runs.
        GameData.Instance._playerData._bgmOnOffState = _optionSettingState[0];

        if (!_optionSettingState[0])
            AudioPlay();
        else
            AudioStop();

        GameData.Instance.SaveData();
    }
    public void SoundOnOff()
    {
        if (_optionSettingState[1])  // true
        {
            _optionSettingState[1] = false;
        }
        else
        {
            _optionSettingState[1] = true;
        }
        GameData.Instance._playerData._soundOnOffState = _optionSettingState[1];
        GameData.Instance.SaveData();
    }
    public void VibraterOnOff()
    {
        if (_optionSettingState[2])  // true
        {
            _optionSettingState[2] = false;
        }
        else
        {
            _optionSettingState[2] = true;
        }
        GameData.Instance._playerData._vibragtorOnOffState = _optionSettingState[2];
        GameData.Instance.SaveData();
    }
    #endregion
}
