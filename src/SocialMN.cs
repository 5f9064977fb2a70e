/*
 * Connects the game to Google Play Games through Unity's Social API and opens outside links.
 * SocialChk must run first: it activates the Play Games platform and starts sign-in, and the
 * callback stores the result in _socialLogin. Leaderboard calls pick an Android leaderboard ID
 * using the theme number held by the stage manager. The link and review methods play effect sound
 * 0 before handing a URL to the operating system.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine.SocialPlatforms;

public class SocialMN : MonoBehaviour {
    public AdsAdmob _admobMN;
    public string _facebookURL;
    public string _tweeterURL;
    public string _instaURL;
    public string _soonsoonUrl;
    public string _storeReview;

    public List<string> _leaderBoardIos = new List<string>();
    public List<string> _leaderBoardAndroid = new List<string>();
    public List<string> _achievementIos = new List<string>();
    public List<string> _achievementAndroid = new List<string>();

    public bool _socialLogin { get; set; }

    void Awake()
    {
        // Registers itself on the GameData singleton so other managers can reach it as
        // GameData.Instance._socialMN.
        GameData.Instance._socialMN = this;
    }

    public void SocialChk()
    {
        // Activation makes PlayGamesPlatform the Social.Active platform, which the cast in
        // LogoutGPGS relies on.
        PlayGamesPlatform.Activate();
        Social.localUser.Authenticate(ProcessAuthentication);
    }

    public void ProcessAuthentication(bool success)
    {
        _socialLogin = success;
        Debug.Log("ProcessAuthentication " + success);
    }

    public void LogoutGPGS()
    {
        if (Social.localUser.authenticated)
        {
            ((PlayGamesPlatform)Social.Active).SignOut();
            _socialLogin = false;
        }
    }

    public Texture2D GetImageGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.image;
        }
        return null;
    }

    public string GetNameGPGS()
    {
        if (Social.localUser.authenticated)
        {
            return Social.localUser.userName;
        }
        return null;
    }

    public void ShowLeaderBoard()
    {
        GameData.Instance._gm.externalProcess=true;
        // Only the Android ID list is read here; the current theme number must be a valid index
        // into it, or the indexer throws.
        PlayGamesPlatform.Instance.ShowLeaderboardUI(_leaderBoardAndroid[GameData.Instance._stageMN._nowSelectThemeNum]);
    }
    public void UpdateLeaderBoard(int score)
    {
        string leaderBoardId = _leaderBoardAndroid[GameData.Instance._stageMN._nowSelectThemeNum];
      
        // Reporting is asynchronous and its outcome is only logged, so the caller is never told
        // whether the score was stored.
        Social.ReportScore(score, leaderBoardId, success => {
            if (success)
            {
                Debug.Log("Update Score Success");
            }
            else
            {
                Debug.Log("Update Score Fail");
            }
        });
    }

    public void ShowAchievements()
    {
         GameData.Instance._gm.externalProcess=true;
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public void AchievementsRecord()
    {
    }

    #region SNS

    public void FaceBookLink()
    {
        GameData.Instance._soundMN.CallEffectSound(0);
        Debug.Log("개발사 페이스북 열기");
        // A length above one is required, so an empty URL field set in the inspector skips opening
        // while the click sound still plays.
        if (_facebookURL.Length > 1)
        {
            Application.OpenURL(_facebookURL);
        }
    }

    public void TweeterLink()
    {
        GameData.Instance._soundMN.CallEffectSound(0);
        Debug.Log("개발사 트위터 열기");
        if (_tweeterURL.Length > 1)
        {
            Application.OpenURL(_tweeterURL);
        }
    }

    public void SoonsoonLink()
    {
        GameData.Instance._soundMN.CallEffectSound(0);
        Debug.Log("개발사 트위터 열기");
        if (_soonsoonUrl.Length > 1)
        {
            Application.OpenURL(_soonsoonUrl);
        }
    }
    #endregion

    #region Review
    public void OpenAppStore()
    {
        // Shows a confirmation pop-up with the localized review prompt, handing it this object and
        // the name of AppStoreReview.
        GameData.Instance._uiMN.PopUPBox(0,Localization.Get("GameStoreReview"), this.gameObject, "AppStoreReview");
    }
    public void AppStoreReview()
    {
        // Clears the visit flag and records GameReview as 1 in PlayerPrefs, so both are set before
        // the store page is opened.
        GameData.Instance._playerData._appStoreVisit = false;
        PlayerPrefs.SetInt("GameReview", 1);
        GameData.Instance._soundMN.CallEffectSound(0);
        GameData.Instance._uiMN.PopUPClose();
        Application.OpenURL(_storeReview);
    }
    #endregion
}
