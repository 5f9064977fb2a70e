// Stand-in for Google Play Games (plugin 10.x API): a local sign-in; scores and achievements are kept
// in memory and its screens are printed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance = new PlayGamesPlatform();

        public Dictionary<string, long> bestScores = new Dictionary<string, long>();
        public Dictionary<string, double> achievements = new Dictionary<string, double>();

        PlayGamesLocalUser _user = new PlayGamesLocalUser();

        public ILocalUser localUser { get { return _user; } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
            callback(true);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            achievements[achievementID] = progress;
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + achievements.Count);
            foreach (KeyValuePair<string, double> a in achievements) Debug.Log("  " + a.Key + " " + a.Value + "%");
        }

        public void ShowLeaderboardUI(string board)
        {
            long best;
            bestScores.TryGetValue(board, out best);
            Debug.Log("Leaderboard " + board + ": best " + best);
        }

        public void SignOut()
        {
            _user = new PlayGamesLocalUser();
        }
    }

    // The local player: signed in as soon as asked.
    public class PlayGamesLocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public Texture2D image { get; private set; }
        public string userName { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            userName = "Player";
            image = new Texture2D(96, 96, TextureFormat.RGB24, false);
            callback(true);
        }
    }
}

// The plugin's other namespaces, imported by SocialMN but not used; a namespace needs a type to exist.
namespace GooglePlayGames.BasicApi
{
    internal class Unused { }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal class Unused { }
}
