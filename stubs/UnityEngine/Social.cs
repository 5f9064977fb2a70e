// Stand-in for Unity's Social API: every call goes to the active platform (set by PlayGamesPlatform.Activate).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// With no platform set, every call here throws a NullReferenceException, unlike Unity,
        /// which falls back to a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
        Texture2D image { get; }
        string userName { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }
}
