// The services around the game: reward ads, timers, achievements, leaderboard, the save file,
// purchase restore, and the small helpers (MiniJSON, UIViewport, LightManager).
#pragma warning disable SYSLIB0011 // the save file is the game's BinaryFormatter file
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServicesTests
{
    /// <summary>
    /// The path of the save file under Game.Folder. Saved and EditSave read and write it directly
    /// with BinaryFormatter, so tests can check what was persisted and change it between runs.
    /// </summary>
    static string SaveFile => Path.Combine(Game.Folder, "SaveFile0.dat");

    /// <summary>
    /// Deserializes the whole file as one PlayerData. It throws if the file is missing or holds
    /// another type, so call it only after the game has saved.
    /// </summary>
    static GameData.PlayerData Saved()
    {
        using (var f = File.OpenRead(SaveFile)) return (GameData.PlayerData)new BinaryFormatter().Deserialize(f);
    }

    /// <summary>
    /// A read-modify-write of the save file. File.Create overwrites the old content. The live Data
    /// object is not touched, so the edit only reaches code that reads the file afterwards, such as
    /// the next Game.Restart.
    /// </summary>
    static void EditSave(Action<GameData.PlayerData> edit)
    {
        var data = Saved();
        edit(data);
        using (var f = File.Create(SaveFile)) new BinaryFormatter().Serialize(f, data);
    }

    /// <summary>
    /// The in-memory player data, as opposed to Saved(), which reads the file. Asserting both shows
    /// that a value was both changed and persisted.
    /// </summary>
    static GameData.PlayerData Data => Game.Data._playerData;
    /// <summary>
    /// The gift tests read a y of 0 as the object standing in its shown place and any other value
    /// as moved away.
    /// </summary>
    static float Y(string name) => GameObject.Find(name).transform.localPosition.y;

    [Fact]
    public void StoreCoinsAdPaysOncePerDailyAllowance()
    {
        Game.Lobby();
        Game.Send("AdsManager", "CallCoinRewardAds");
        Assert.Equal("Watch a video to get 100 coins?", Game.Label("PopupMsg"));
        Game.Send("PopUpBtn1", "OnClick"); Game.Run(0.5f);
        Assert.Equal("You got 100 coins!", Game.Label("PopupMsg"));
        Assert.Equal("100", Game.Label("Coins"));
        Assert.Equal(100, Saved()._coinCount);
        // One paid store ad leaves 9, so the daily allowance starts at 10 and counts down.
        Assert.Equal(9, Data._dailyStoreAdsCount);
        Game.Key();
        // Saving a count of 0 uses up the allowance. The restart keeps the same _lastPlayTime, so
        // the allowance is not refilled, and the offer becomes a plain message popup with no
        // yes/no choice.
        Data._dailyStoreAdsCount = 0;
        Game.Data.SaveData();
        Game.Restart();                         // the same day: still none
        Game.Send("AdsManager", "CallCoinRewardAds");
        Assert.True(Game.Shown("PopupMessage"));
        Assert.False(Game.Shown("PopupYesNo"));
        Game.Key();
        // Moving _lastPlayTime back by one day's ticks makes the next start see a new day, which
        // refills the allowance so the yes/no offer returns.
        EditSave(d => d._lastPlayTime -= TimeSpan.TicksPerDay);
        Game.Restart();                         // a day later: ten again
        Game.Send("AdsManager", "CallCoinRewardAds");
        Assert.True(Game.Shown("PopupYesNo"));
    }

    // AdsManager.Callback by reward type (0 coin gift, 1 revival, 2 mega, 4 store, 5 pocket), watched or not.
    [Theory]
    [InlineData("RewardCoin", true, 50, 10800, 0, 0, "You got 50 coins!")]
    [InlineData("RewardRebirth", true, 0, 0, 10800, 0, "You get a free revive in your next run!")]
    [InlineData("RewardMegaMon", true, 0, 0, 0, 0, "You grow twice as fast in your next run!")]
    [InlineData("RewardCoinStore", true, 100, 0, 0, 0, "You got 100 coins!")]
    [InlineData("RewardCoinPocket", true, 40, 0, 0, 1200, "You got 40 coins!")]
    [InlineData("RewardCoin", false, 0, 10800, 0, 0, null)]
    [InlineData("RewardRebirth", false, 0, 0, 10800, 0, null)]
    [InlineData("RewardCoinStore", false, 0, 0, 0, 0, null)]
    [InlineData("RewardCoinPocket", false, 0, 0, 0, 1200, null)]
    public void RewardAdPaysItsTypeOrRestartsItsTimerWhenUnwatched(string button, bool watched, int coins, int gold, int revival, int pocket, string msg)
    {
        Game.Lobby();
        // This is set before the button is sent, so the ad that the button plays ends watched or
        // unwatched as the row asks.
        RewardBasedVideoAd.NextEndsUnwatched = !watched;
        Game.Send("AdsManager", button); Game.Run(0.5f);
        // A null msg marks the unwatched rows, which all show the same failure text.
        Assert.Equal(msg ?? "The video could not be played. Try again later.", Game.Label("PopupMsg"));
        Assert.Equal(coins.ToString(), Game.Label("Coins"));
        Assert.Equal(coins, Saved()._coinCount);
        // Each timer is allowed to be one second below its expected value because it may tick
        // during Game.Run(0.5f); an expected 0 means the timer never started. RewardCoin starts
        // the 10800 s gold timer even when the ad is unwatched, and the pocket ad starts the 1200
        // s pocket timer either way.
        Assert.InRange(Data._adsGiftGoldTimer, gold - 1, gold);
        Assert.InRange(Data._adsGiftRevivalTimer, revival - 1, revival);
        Assert.InRange(Data._giftPocketTimer, pocket - 1, pocket);
        // Only a watched revival ad sets _tmpRebirth to 1, and only a watched mega ad doubles
        // _tmpMaxMon from 1 to 2.
        Assert.Equal(watched && button == "RewardRebirth" ? 1 : 0, Game.Data._player._tmpRebirth);
        Assert.Equal(watched && button == "RewardMegaMon" ? 2 : 1, Game.Data._player._tmpMaxMon);
    }

    // Type 3: the in-run continue offered after a death with 10 bites.
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ContinueAdResumesTheRunOrEndsItWhenUnwatched(bool watched)
    {
        Game.Lobby();
        Game.Send("GM", "GameStartStateChange"); Game.Run(1);
        Game.Data._gm._biteNum = 10; // as after ten smashes
        // Polls in 0.1 s steps for at most 30 s until the revival popup shows. The loop itself
        // never fails, so the timeScale check below is what proves the death happened.
        for (int i = 0; i < 300 && !Game.Shown("PopupRevival"); i++) Game.Run(0.1f);
        Assert.Equal(0, Time.timeScale);
        RewardBasedVideoAd.NextEndsUnwatched = !watched;
        Game.Send("AdsManager", "ProcessRewardAds"); Game.Run(0.5f);
        // The popup had paused the game with timeScale 0, and both outcomes set it back to 1.
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.Shown("PopupRevival"));
        if (watched)
        {
            Assert.Equal(GM.GameState.inGame, Game.Data._gm._gameState);
            Assert.Equal("Revived! Keep smashing!", Game.Label("AchievementMsg"));
            // After the revival the run goes on to the next death, and the popup offers a second
            // revival, shown as 2 in the count label.
            for (int i = 0; i < 300 && !Game.Shown("PopupRevival"); i++) Game.Run(0.1f);
            Assert.Equal("(2/5)", Game.Label("RevivalCount")); // the next death offers it again
        }
        else
        {
            Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
            Assert.Equal("The video could not be played. Try again later.", Game.Label("PopupMsg"));
        }
    }

    [Fact]
    public void GiftTimersCountOnAcrossARestartFromTheSavedTime()
    {
        Game.Lobby();
        // The coin gift ad starts the gold timer at 10800 s, and the pocket ad starts the pocket
        // timer at 1200 s and closes the pocket.
        Game.Send("AdsManager", "RewardCoin"); Game.Run(0.5f); Game.Key();
        Game.Send("AdsManager", "RewardCoinPocket"); Game.Run(0.5f); Game.Key();
        Assert.False(Game.Data._timeManager._giftPocketChk);
        EditSave(d => d._lastPlayTime -= TimeSpan.FromMinutes(30).Ticks); // closed half an hour ago
        Game.Restart();
        Game.Run(2);
        // Half an hour is 1800 s, so the gold timer resumes from 10800 - 1800 = 9000. The 5 s of
        // slack covers the two seconds run and the start-up.
        Assert.InRange(Data._adsGiftGoldTimer, 10800 - 1800 - 5, 10800 - 1800);
        // The pocket's 1200 s is shorter than the 1800 s that passed, so its timer has reached 0
        // and the pocket is open again.
        Assert.Equal(0, Data._giftPocketTimer);
        Assert.True(Game.Data._timeManager._giftPocketChk);
        Assert.Equal(0, Y("GiftPocketBtn"));
        Game.Send("AdsManager", "CallRewardAds"); Game.Run(1.05f);
        // 9000 s is 2:30:00, and with a few seconds already gone the label reads 02:29:5x.
        Assert.StartsWith("02:29:5", Game.Label("GoldGiftTimer"));
        // The revival gift is ready because its timer was never started here.
        Assert.True(Game.Shown("GoldGiftWait") && Game.Shown("RevivalGiftReady"));
    }

    // TimeManager.AdsGiftTimerChk each second: the gift timers go down, the pocket opens at 0.
    [Fact]
    public void GiftTimersTickEachSecondAndThePocketOpensAtZero()
    {
        Game.Lobby();
        Game.Send("AdsManager", "RewardCoinPocket"); Game.Run(0.5f); Game.Key(); // the pocket goes away for 20 minutes
        Assert.NotEqual(0, Y("GiftPocketBtn"));
        // The timers are set in memory only, so the save file plays no part in this test.
        Data._giftPocketTimer = 2;
        Data._adsGiftGoldTimer = 3725;
        Game.Send("AdsManager", "CallRewardAds");
        Game.Run(1.05f);
        Assert.Equal("01:02:04", Game.Label("GoldGiftTimer")); // 3725 s less the second just counted
        Game.Run(1);
        Assert.Equal("01:02:03", Game.Label("GoldGiftTimer"));
        // More than four seconds have passed since the pocket timer was set to 2, so it has
        // reached 0 and the pocket button is back at y 0.
        Game.Run(2);
        Assert.True(Game.Data._timeManager._giftPocketChk);
        Assert.Equal(0, Y("GiftPocketBtn"));
    }

    // TimeManager.AdsTimerReset after its first call, and AdsTimerChk: a 60..119 s wait shown as mm:ss, then the gift box.
    [Fact]
    public void AdsTimerCountsDownThenOffersTheGiftBox()
    {
        Game.Lobby();
        // In the lobby the gift box starts out available. AdsTimerReset draws a wait of 60..119 s
        // and closes the box.
        Assert.True(Game.Data._timeManager._giftChk);
        Game.Data._timeManager.AdsTimerReset();
        Assert.InRange(Data._adsTimer, 60, 119);
        Assert.False(Game.Data._timeManager._giftChk);
        Data._adsTimer = 95;
        Game.Run(1.05f);
        // 95 s is 1 min 35 s, shown as mm:ss.
        Assert.Equal("01:35", Game.Label("AdsGiftTimer"));
        Data._adsTimer = 3;
        Game.Run(3);
        // At 0 the label empties, _giftChk turns true again and the box moves to y 0.
        Assert.Equal("", Game.Label("AdsGiftTimer"));
        Assert.Equal(0, Data._adsTimer);
        Assert.True(Game.Data._timeManager._giftChk);
        Assert.Equal(0, Y("AdsGiftBox"));
    }

    [Fact]
    public void FirstRunMeetsAnAchievementThatIsReportedAndShown()
    {
        Game.Lobby();
        Game.RunUntilDeath(smashFirst: true);
        Assert.Equal("Rookie Player", Game.Label("AchievementMsg"));
        // The first run reports only achievement_0, at 100, and the coin label reads 10
        // afterwards.
        Assert.Equal(100, PlayGamesPlatform.Instance.achievements["achievement_0"]);
        Assert.Equal("10", Game.Label("Coins"));
        Assert.Single(PlayGamesPlatform.Instance.achievements);
    }

    // Play-count goals (1, 5, 10, ...) met by a count already past them at the start, and the last
    // achievement left, are paid and reported.
    [Theory]
    [InlineData("000000000", 7, "01")]
    [InlineData("033333333", 1, "0")]
    public void AchievementsMetAtTheStartArePaid(string saved, int plays, string paid)
    {
        Game.Lobby();
        // Each character of saved is one achievement's stored level, parsed to an int.
        Data._achievementData = saved.Select(c => c - '0').ToList();
        Data._totalPlayCount = plays;
        Game.Data.SaveData();
        Game.Restart();
        // The all-zero row with 7 plays expects achievement_0 and achievement_1 to be reported.
        // The row of 0 followed by eight 3s, with 1 play, expects only achievement_0.
        Game.Run(4);
        Assert.Equal(paid.Select(c => "achievement_" + c), PlayGamesPlatform.Instance.achievements.Keys.OrderBy(k => k));
        // The coin count must equal the sum of _rewardCoin for the paid indexes, so it has to
        // start from 0.
        Assert.Equal(paid.Sum(c => Game.Data._achievementMN._rewardCoin[c - '0']), Data._coinCount);
    }

    [Fact]
    public void MapsBestGoesToTheLeaderboardThatTheButtonShows()
    {
        Game.Lobby();
        Data._bestByteCount = 6;                // a best of 6 on map 0, and map 1 bought and selected
        Data._mapSaveData = new List<bool> { true, true, false };
        Data._nowMapNum = 1;
        Game.Data.SaveData();
        Game.Restart();
        Game.RunUntilDeath(smashFirst: true);
        // The lobby label still shows the best of 6, while the run's score of 1 is what goes to
        // map 1's board.
        Assert.Equal("6", Game.Label("BestScore"));
        Assert.Equal(1, PlayGamesPlatform.Instance.bestScores["leaderboard_map_1"]);
        // The board that ShowLeaderBoard prints is the selected map's board, the same one the
        // score went to.
        Assert.Contains("Leaderboard leaderboard_map_1: best 1", Game.Output(() => Game.Send("SocialMN", "ShowLeaderBoard")));
    }

    [Fact]
    public void SavedDataComesBackAfterARestart()
    {
        Game.Lobby();
        Data._coinCount = 1234;
        Data._bestByteCount = 7;
        Data._bestScorePopup = false;
        Game.Data.SaveData();
        Game.Restart();
        Assert.Equal("1234", Game.Label("Coins"));
        Assert.Equal("7", Game.Label("BestScore"));
        Assert.False(Data._bestScorePopup);
        // With _bestScorePopup off, its icon is drawn at alpha 0.3.
        Assert.Equal(0.3f, GameObject.Find("BestScorePopupIcon").GetComponent<UISprite>().alpha);
        Assert.True(Data._tutorialChk);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OwnedAdRemovalIsRestoredAtStart(bool owned)
    {
        AppStore.SetOwned("ads_remove", owned);
        // The finally clears ownership so that later tests start without it, even if Lobby throws.
        try { Game.Lobby(); } finally { AppStore.SetOwned("ads_remove", false); }
        Assert.Equal(owned, Saved()._adsRemove);
        Assert.Equal(!owned, Game.Shown("AdsRemoveBtn"));
        Assert.Equal(!owned, Game.Data._adsManager._admobMN._bannerView.shown);
    }

    [Fact]
    public void CouponListMissingFromAnOldSaveIsMade()
    {
        Game.Lobby();
        // A null list stands for a save without the field. After the restart it is non-null both
        // in memory and in the file, so loading creates it and saves it.
        Data._couponEnable = null;
        Game.Data.SaveData();
        Game.Restart();
        Assert.NotNull(Data._couponEnable);
        Assert.NotNull(Saved()._couponEnable);
    }

    [Fact]
    public void MiniJsonTurnsTablesToJsonAndBack()
    {
        var table = new Hashtable { { "name", "Blob" }, { "level", 2 } };
        Hashtable back = table.toJson().hashtableFromJson();
        Assert.Equal("Blob", back["name"]);
        // The number may come back as another numeric type, so it is converted before comparing.
        Assert.Equal(2, Convert.ToInt32(back["level"]));
        Assert.Equal("x", new Dictionary<string, string> { { "k", "x" } }.toJson().hashtableFromJson()["k"]);
        Assert.Equal(3, "[1,2,3]".arrayListFromJson().Count);
        // JSON of the wrong shape gives null instead of throwing.
        Assert.Null("[1,2,3]".hashtableFromJson());
        Assert.Null("{\"a\":1}".arrayListFromJson());
    }

    [Fact]
    public void ViewportCameraFollowsItsCornersAndTurnsOffWithThem()
    {
        Game.Lobby();
        var view = GameObject.Find("UIViewport").GetComponent<UIViewport>();
        var cam = view.GetComponent<Camera>();
        // Main camera: orthographic size 1 on 1280 x 720, so 2 units high and 3.56 wide.
        Assert.Equal(460f / 1280, cam.rect.x, 4);
        Assert.Equal(0.25f, cam.rect.y, 4);
        Assert.Equal(360f / 1280, cam.rect.width, 4);
        Assert.Equal(0.5f, cam.rect.height, 4);
        Assert.Equal(0.5f, cam.orthographicSize, 4);
        // Moving the bottom-right corner to y -1, the bottom of the 2-unit view, moves the rect's
        // bottom from 0.25 to 0. The height becomes 0.75, which is 1.5 of 2 units, and the
        // orthographic size follows as half that span.
        view.bottomRight.localPosition = new Vector3(0.5f, -1, 0);
        Host.Frame();
        Assert.Equal(0, cam.rect.y, 4);
        Assert.Equal(0.75f, cam.rect.height, 4);
        Assert.Equal(0.75f, cam.orthographicSize, 4);
        // Deactivating a corner disables the camera, and reactivating it enables the camera again.
        view.topLeft.gameObject.SetActive(false);
        Host.Frame();
        Assert.False(cam.enabled);
        view.topLeft.gameObject.SetActive(true);
        Host.Frame();
        Assert.True(cam.enabled);
    }

    [Fact]
    public void LightTurnsToNightAfterTheStartAndBackWhenReversed()
    {
        Game.Lobby();
        var light = GameObject.Find("LightManager").GetComponent<LightManager>(); // 3 s, intensity 0.5 .. 1
        Assert.False(light._use);
        Assert.Equal(1, light._light.intensity);
        Assert.Equal(new Color(.3f, .3f, .6f, 1), light._light.color);
        // With _reverse set, the light runs from intensity 1 down toward 0.5 once _use is on.
        light._reverse = true;
        light._use = true;
        Game.Run(1.5f);
        // Halfway through the 3 s, the intensity is halfway, at 0.75.
        Assert.InRange(light._light.intensity, 0.74f, 0.76f);
        Assert.InRange(light._bg.gradientTop.r, 0.64f, 0.66f); // 0.3 .. white
        Game.Run(2);
        // After 3.5 s the run has finished, so the intensity stays at 0.5 and the bottom gradient
        // is white.
        Assert.Equal(0.5f, light._light.intensity);
        Assert.Equal(Color.white, light._bg.gradientBottom);
    }
}
