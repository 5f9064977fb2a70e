/*
 * Tracks player achievements against configured goals, grants coin rewards, reports completion
 * through Unity's Social API and queues on-screen notices. Per-achievement progress lives in the
 * player's saved achievement list, where 0 means not reached, 1 means reached, 2 means rewarded
 * and reported, and 3 means shown. InitAchievement must run before Update does any work, because
 * it seeds the save data and enables checking. After that, Update polls ConditionCheck on one
 * timer, which marks entries 0→1, and starts GetCheckArchievment on another, which moves them
 * 1→2→3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Firebase.Analytics;
using System;


public class AchievementMN : MonoBehaviour
{
    /// <summary>
    /// Count of nonzero goals, set in Start. The reward and display loops walk indices 0 to this
    /// count minus one.
    /// </summary>
    public int _maxArchNum = 0;

    public bool _enableAchievement = false;
    public bool _isCanShowingAchievement = false;
    public AchievementState _achievementState = AchievementState.init;

    /// <summary>
    /// Initial per-achievement values, copied into the save on first run. ConditionCheck also
    /// writes 1 here alongside the save.
    /// </summary>
    public List<int> _achievementResult = new List<int>();

    /// <summary>
    /// Indices 0–4 are compared with the total play count and 5–8 with the total smash count, so at
    /// least nine entries are required.
    /// </summary>
    public List<int> _achievementGoal = new List<int>();
    public List<int> _rewardCoin = new List<int>();

    public List<string> _googleAchievementCode = new List<string>();
    public List<string> _iosAchievementCode = new List<string>();

    public float _chkTimer = 0;
    /// <summary>
    /// Seconds between ConditionCheck passes.
    /// </summary>
    public float _chkTimerLim;

    public float _chkAchievShowTimer = 0;
    /// <summary>
    /// Seconds between starts of the reward/notice coroutine.
    /// </summary>
    public float _chkAchieveShowTimerLim;

    void Awake()
    {
        // Registers on the shared GameData instance, which is also how Update reaches this
        // component to start the coroutine.
        GameData.Instance._achievementMN = this;
    }

    // Use this for initialization
    void Start()
    {
        int size = 0;
        // Counts every nonzero goal wherever it sits, e.g. goals {1,10,0,5} give 3.
        for (int j = 0; j < _achievementGoal.Count; j++)
        {
            if (_achievementGoal[j] != 0)
            {
                size++;
            }
        }
        _maxArchNum = size;
    }

    public void InitAchievement()
    {
        _enableAchievement = false;
        bool setFirst = false;
        // A missing or empty saved list is treated as a first run and seeded from the initial
        // values.
        if (GameData.Instance._playerData._achievementData != null)
        {
            if (GameData.Instance._playerData._achievementData.Count > 0)
            {
                _enableAchievement = true;
            }
            else
            {
                setFirst = true;
            }
        }
        else
        {
            setFirst = true;
        }
        if (setFirst)
        {
            // If seeding throws, achievements stay disabled for this session.
            try
            {
                SetFirstAchievement();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                _enableAchievement = false;
            }
        }
        // Saved progress whose entries are all 2 or above has nothing left to reward, so checking
        // is never switched on.
        if (_enableAchievement)
        {
            _enableAchievement = !CheckAchievementDone();//되었으면 false
        }
        if (_enableAchievement)
        {
            _achievementState = AchievementState.check;
        }
        else
        {
            _achievementState = AchievementState.failed;
            Debug.Log("업적 인식이 실패했습니다.");
        }
    }

    public void SetFirstAchievement()
    {
        GameData.Instance._playerData._achievementData = new List<int>();
        for (int i = 0; i < _achievementResult.Count; i++)
        {
            GameData.Instance._playerData._achievementData.Add(_achievementResult[i]);
        }
        _enableAchievement = true;
        Debug.Log("업적 데이터가 확인되지 않아 최초값을 넣어줍니다.");
    }

    /// <summary>
    /// Returns true only when no entry is below 2. An empty list also returns true.
    /// </summary>
    public bool CheckAchievementDone()
    {
        bool res = true;
        for (int i = 0; i < GameData.Instance._playerData._achievementData.Count; i++)
        {
            if (GameData.Instance._playerData._achievementData[i] < 2)
            {
                res = false;
                break;
            }
        }
        return res;
    }


    void Update()
    {
        if (_enableAchievement)
        {
            // Nothing is counted while the game is still initializing.
            if (GameData.Instance._gm._gameState != GM.GameState.initialization)
            {
                _chkTimer += GameData.dT;
                if (_chkTimer > _chkTimerLim)
                {
                    _chkTimer = 0;
                    AchievementStateChk();
                    // Once every entry reaches 2, this turns off all further polling in Update.
                    _enableAchievement = !CheckAchievementDone();
                }
                _chkAchievShowTimer += GameData.dT;
                if (_chkAchievShowTimer > _chkAchieveShowTimerLim)
                {
                    StartCoroutine(GameData.Instance._achievementMN.GetCheckArchievment());
                    _chkAchievShowTimer = 0;
                }
            }
        }
    }

    void AchievementStateChk()
    {
        // Only the check state does any work. In init or failed, the timer fires without effect.
        switch (_achievementState)
        {
            case AchievementState.check:
                ConditionCheck();
                break;
        }
    }

    /// <summary>
    /// Reached entries go from 0 to 1 only, so later passes never overwrite 2 or 3. For example,
    /// goal[5]=100 and a smash count of 100 passes, since 100 &lt;= 100.
    /// </summary>
    public void ConditionCheck()
    {
        if (GameData.Instance._playerData._achievementData[0] == 0)
        {
            if (_achievementGoal[0] <= GameData.Instance._gm._totalPlayCount)
            {
                _achievementResult[0] = 1;
                GameData.Instance._playerData._achievementData[0] = 1;
                Debug.Log("플레이 1회 성공");
            }
        }

        if (GameData.Instance._playerData._achievementData[1] == 0)
        {
            if (_achievementGoal[1] <= GameData.Instance._gm._totalPlayCount)
            {
                _achievementResult[1] = 1;
                GameData.Instance._playerData._achievementData[1] = 1;
            }
        }

        if (GameData.Instance._playerData._achievementData[2] == 0)
        {
            if (_achievementGoal[2] <= GameData.Instance._gm._totalPlayCount)
            {
                _achievementResult[2] = 1;
                GameData.Instance._playerData._achievementData[2] = 1;
            }
        }

        if (GameData.Instance._playerData._achievementData[3] == 0)
        {
            if (_achievementGoal[3] <= GameData.Instance._gm._totalPlayCount)
            {
                _achievementResult[3] = 1;
                GameData.Instance._playerData._achievementData[3] = 1;
            }
        }

        if (GameData.Instance._playerData._achievementData[4] == 0)
        {
            if (_achievementGoal[4] <= GameData.Instance._gm._totalPlayCount)
            {
                _achievementResult[4] = 1;
                GameData.Instance._playerData._achievementData[4] = 1;
            }
        }
        if (GameData.Instance._playerData._achievementData[5] == 0)
        {
            if (_achievementGoal[5] <= GameData.Instance._gm._totalSmashCount)
            {
                _achievementResult[5] = 1;
                GameData.Instance._playerData._achievementData[5] = 1;
            }
        }

        if (GameData.Instance._playerData._achievementData[6] == 0)
        {
            if (_achievementGoal[6] <= GameData.Instance._gm._totalSmashCount)
            {
                _achievementResult[6] = 1;
                GameData.Instance._playerData._achievementData[6] = 1;
            }
        }
        if (GameData.Instance._playerData._achievementData[7] == 0)
        {
            if (_achievementGoal[7] <= GameData.Instance._gm._totalSmashCount)
            {
                _achievementResult[7] = 1;
                GameData.Instance._playerData._achievementData[7] = 1;
            }
        }

        if (GameData.Instance._playerData._achievementData[8] == 0)
        {
            if (_achievementGoal[8] <= GameData.Instance._gm._totalSmashCount)
            {
                _achievementResult[8] = 1;
                GameData.Instance._playerData._achievementData[8] = 1;
            }
        }
    }

    public IEnumerator GetCheckArchievment()
    {
        bool res = true;
        int achieveCount = 0;
        _isCanShowingAchievement = false;
        // First pass: pay the coin reward and report each newly reached entry exactly once by
        // moving it from 1 to 2.
        for (int i = 0; i < _maxArchNum; i++)
        {
            if (GameData.Instance._playerData._achievementData[i] == 1)
            {
                GameData.Instance._playerData._achievementData[i] = 2;
                GetReward(i);
                GoogleAchivementProccess(_googleAchievementCode, i);
                achieveCount++;
                Debug.Log("업적 " + i + " 번째 달성");
            }
        }
        yield return _isCanShowingAchievement == res;
        if (achieveCount > 0)
        {
            // Second pass: show one notice per entry at 2, waiting for each to finish before
            // marking it 3, so notices appear one after another.
            for (int i = 0; i < _maxArchNum; i++)
            {
                if (GameData.Instance._playerData._achievementData[i] == 2)
                {
                    yield return StartCoroutine(GetArchiveProcess(i));
                    GameData.Instance._playerData._achievementData[i] = 3;
                }
            }
            achieveCount = 0;
            _isCanShowingAchievement = false;
        }
        yield return null;
    }

    public IEnumerator GetArchiveProcess(int num)
    {
        // The localization key is built from "ACHV_" and the achievement index.
        string archName = Localization.Get(GameData.Instance._localizationBuilder.SentenceBuild("ACHV_", num));
        GameData.Instance._uiMN._showAchiveIcon = true;
        GameData.Instance._uiMN.ShowAchievementBox(archName, 2.0f);
        // Matches the 2-second display time so the calling loop waits until this box is done.
        yield return new WaitForSeconds(2.0f);
        yield break;
    }

    public void GetReward(int order)
    {
        // Looks up the coin amount by the same index as the achievement.
        GameData.Instance._gm.CoinNum(_rewardCoin[order]);
    }

    public void GoogleAchivementProccess(List<string> codeList, int order)
    {
        // A progress value of 100 reports the achievement as fully complete. The success flag is
        // ignored.
        Social.ReportProgress(codeList[order], 100.0f, delegate (bool success)
        {

        });
    }

    public void IosAchivementProccess(List<string> codeList, int order)
    {
        Social.ReportProgress(codeList[order], 100.0f, delegate (bool success)
        {

        });
    }

    /// <summary>
    /// Only InitAchievement sets a state (check or failed). AchievementStateChk acts on check
    /// alone.
    /// </summary>
    public enum AchievementState
    {
        init,
        check,
        showing,
        failed
    }
}
