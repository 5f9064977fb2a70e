// The lobby and its maps: browsing, unlocks and level-ups, store and maps, options.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LobbyTests
{
    /// <summary>
    /// The property has an expression body, so each use reads Game.Data afresh, and after
    /// Game.Restart it gives whatever player data the game then holds.
    /// </summary>
    static GameData.PlayerData Save => Game.Data._playerData;
    /// <summary>
    /// First throws if no object has the name, so a misspelt name fails with an
    /// InvalidOperationException rather than a false assertion. With duplicate names, the first in
    /// Host.Objects wins.
    /// </summary>
    static GameObject Obj(string name) => Host.Objects.First(g => g.name == name);
    static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();

    /// <summary>
    /// Sends the method to the object named MonsterUI, then lets half a second of game time pass
    /// before the caller checks labels.
    /// </summary>
    static void Arrow(string method) { Game.Send("MonsterUI", method); Game.Run(0.5f); }
    /// <summary>
    /// In the tests below, a dx of -50 moves to the next entry and 50 to the one before, as the
    /// asserted names show: from Chomp, -50 gives Bonk and 50 gives Chomp again.
    /// </summary>
    static void Drag(float dx) { Program.Drag(dx); Game.Run(0.5f); }

    // A popup's yes button, then the purchase's one second of loading.
    static void Confirm() { Game.Send("PopUpBtn1", "OnClick"); Game.Run(1.5f); }

    /// <summary>
    /// The level is compared as its full label text, such as "Level 0", not as a number.
    /// </summary>
    static void Monster(string name, string feature, string level)
    {
        Assert.Equal(name, Game.Label("MonsterName"));
        Assert.Equal(feature, Game.Label("MonsterFeature"));
        Assert.Equal(level, Game.Label("MonsterLevel"));
    }

    [Fact]
    public void BrowsingShowsEachMonsterAndStopsAtTheEnds()
    {
        Game.Lobby();
        Monster("Blob", "A round blob that loves to smash.", "Level 1");
        Assert.Equal("0 / 20", Game.Label("MonsterExp"));
        Assert.True(Game.Shown("UseBtn") && Game.Shown("SkillIcon0") && !Game.Shown("LobbyLeftArr"));
        // Blob is the left end, so the left arrow leaves it shown.
        Arrow("SelectLeft");
        Assert.Equal("Blob", Game.Label("MonsterName"));

        Arrow("SelectRight");
        Monster("Chomp", "Big teeth and a bigger appetite.", "Level 0");
        Assert.True(Game.Shown("CoinBuyBtn") && !Game.Shown("UseBtn"));
        Assert.Equal("200", Game.Label("MonsterCost"));
        Drag(-50);
        Monster("Bonk", "Hard head. Gets back up once.", "Level 0");
        Assert.True(Game.Shown("SkillIcon1") && !Game.Shown("SkillIcon0"));
        Assert.True(Game.Shown("HomeLeftArr") && Game.Shown("HomeRightArr"));
        Drag(50);
        Assert.Equal("Chomp", Game.Label("MonsterName"));
        // Chomp is index 2 in the save, the same key that LevelsAboveThreeAreCappedAndRefunded and
        // the coin test use for it in _monsterSaveDataDic.
        Assert.Equal(2, Save._nowMonster);

        // Four steps from Chomp at 2 reach Thumbs at 6, whose buy text is a page link instead of a
        // price.
        for (int i = 0; i < 4; i++) Arrow("SelectRight");
        Assert.Equal("Thumbs", Game.Label("MonsterName"));
        Assert.Equal("Like our page", Game.Label("EventBuyText"));
        Arrow("SelectRight");
        Monster("Crown", "The king of monsters. Gets back up once.", "Level 0");
        Assert.Equal("0.99 $", Game.Label("MonsterPrice"));
        Assert.True(Game.Shown("CashBuyBtn") && !Game.Shown("LobbyRightArr") && !Game.Shown("HomeRightArr"));
        // Crown at 7 is the last entry: neither the right arrow nor a leftward drag moves past it,
        // and only its model Monster7 is shown.
        Arrow("SelectRight");
        Drag(-50);
        Assert.Equal("Crown", Game.Label("MonsterName"));
        Assert.True(Game.Shown("Monster7") && !Game.Shown("Monster6"));
        Arrow("SelectLeft");
        Assert.Equal("Thumbs", Game.Label("MonsterName"));
    }

    [Fact]
    public void CoinsUnlockAndLevelUpMonstersAndEventsUnlockByLink()
    {
        Game.Lobby();
        Arrow("SelectRight");
        // 150 is under Chomp's price of 200, so the confirm gives the not-enough popup and the
        // level stays 0.
        Save._coinCount = 150;
        Game.Send("MonsterPurchase", "PurchaseMonsterCoin");
        Assert.Equal("Buy Chomp for 200 coins?", Game.Label("PopupMsg"));
        Confirm();
        Assert.True(Game.Shown("PopupMessage"));
        Assert.Equal("Not enough coins.", Game.Label("PopupMsg"));
        Assert.Equal("Level 0", Game.Label("MonsterLevel"));
        // The back key closes that popup before the next purchase.
        Game.Key();

        // 350 - 200 leaves 150 after the unlock, and the 100 level-up then leaves 50.
        Save._coinCount = 350;
        Game.Send("MonsterPurchase", "PurchaseMonsterCoin");
        Confirm();
        Assert.Equal("Level 1", Game.Label("MonsterLevel"));
        Assert.Equal("150", Game.Label("Coins"));
        Assert.True(Game.Shown("UseBtn"));
        Game.Send("MonsterPurchase", "LevelUpMonsterCoin");
        Assert.Equal("Level up Chomp for 100 coins?", Game.Label("PopupMsg"));
        Confirm();
        Assert.Equal("Level 2", Game.Label("MonsterLevel"));
        Assert.Equal("50", Game.Label("Coins"));

        // Three steps from Chomp at 2 reach index 5, Zap, which unlocks by opening the partner
        // link and costs no coins.
        for (int i = 0; i < 3; i++) Arrow("SelectRight");
        Game.Send("MonsterPurchase", "PurchaseMonsterEvent");
        Assert.Equal("Install our partner game to get Zap!", Game.Label("PopupMsg"));
        // Output captures the console, where the stub's OpenURL only logs the address.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.partnergame", Game.Output(Confirm));
        Assert.Equal("Level 1", Game.Label("MonsterLevel"));
        Assert.Equal("50", Game.Label("Coins"));

        Game.Restart();
        // After the restart, the levels come back from the save: Chomp at 2 has level 2 and Zap at
        // 5 has level 1.
        Assert.Equal(2, Save._monsterSaveDataDic[2]._lv);
        Assert.Equal(1, Save._monsterSaveDataDic[5]._lv);
        Assert.Equal("50", Game.Label("Coins"));
    }

    [Fact]
    public void StoreBrowsesBuysAndSelectsMapsAndTheThemeFollows()
    {
        Game.Lobby();
        // 700 coins cover the 500 map but not the 1000 one. The best score 42 on theme 1 shows
        // that ThemeBest follows the selected map.
        Save._coinCount = 700;
        Save._themeBestScore[1] = 42;
        Game.Send("StoreMN", "StoreConnect");
        Game.Run(1);
        Assert.Equal(GM.GameState.store, Game.Data._gm._gameState);
        Assert.Equal("Green Meadow", Game.Label("MapTitle"));
        Assert.True(Game.Shown("MapOwned"));
        Drag(-50);
        Assert.Equal("Sandy Desert", Game.Label("MapTitle"));
        Assert.True(Game.Shown("MapBuy") && !Game.Shown("MapOwned"));
        Assert.Equal("500", Game.Label("MapPrice"));
        // A map being browsed shows its background theme before it is bought, and leaving the
        // store returns to the selected theme 0.
        Assert.True(Game.Shown("BgTheme1"));
        Game.Send("StoreMN", "StoreConnect");
        Game.Run(1);
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Assert.True(Game.Shown("BgTheme0") && !Game.Shown("BgTheme1"));

        Game.Send("StoreMN", "StoreConnect");
        Game.Run(1);
        // Three drags from Green Meadow reach Frozen Peak, the third and last map, so the third
        // drag stays on it.
        Drag(-50);
        Drag(-50);
        Drag(-50);
        Assert.Equal("Frozen Peak", Game.Label("MapTitle"));
        Game.Send("MonsterPurchase", "PurchaseMapCoin");
        Assert.Equal("Unlock Frozen Peak for 1000 coins?", Game.Label("PopupMsg"));
        Confirm();
        Assert.Equal("Not enough coins.", Game.Label("PopupMsg"));
        Game.Key();
        Game.Run(2);
        // One drag back lands on Sandy Desert. Buying it leaves 700 - 500 = 200 coins, selects it
        // and returns to the lobby with theme 1 and its best score of 42.
        Drag(50);
        Game.Send("MonsterPurchase", "PurchaseMapCoin");
        Confirm();
        Game.Run(1);
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Assert.Equal("200", Game.Label("Coins"));
        Assert.Equal("42", Game.Label("ThemeBest"));
        Assert.True(Game.Shown("BgTheme1") && !Game.Shown("BgTheme0"));
        Assert.Equal("LobbyBgm1", Get<AudioSource>("BgmSource").clip.name);
        Assert.Equal(new Color(.4f, .9f, .4f, 1), Get<UISprite>("MainColorA0").color);
        Game.Send("GM", "GameStartStateChange");
        Game.Run(4);
        // A run on theme 1 spawns Enemy1 clones and no plain Enemy ones.
        Assert.Contains(Host.Objects, g => g.name == "Enemy1(Clone)");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Enemy(Clone)");

        Game.Restart();
        // Only maps 0 and 1 are owned after the restart, and the selected theme is kept.
        Assert.Equal(new[] { true, true, false }, Save._mapSaveData);
        Assert.True(Game.Shown("BgTheme1") && !Game.Shown("BgTheme0"));
        Assert.Equal("42", Game.Label("ThemeBest"));
        Game.Send("StoreMN", "StoreConnect");
        Game.Run(1);
        // Dragging back to Green Meadow and saving the selection restores theme 0, whose best
        // score is 0, and its music.
        Drag(50);
        Game.Send("MonsterUI", "SaveSelectMap");
        Game.Run(1);
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Assert.True(Game.Shown("BgTheme0") && !Game.Shown("BgTheme1"));
        Assert.Equal("0", Game.Label("ThemeBest"));
        Assert.Equal("LobbyBgm0", Get<AudioSource>("BgmSource").clip.name);
    }

    /// <summary>
    /// Sends the click, lets 0.1 s pass and checks the label where the option shows its toast. The
    /// vibration and performance options use SkillExplain rather than Toast.
    /// </summary>
    static void Toggle(string obj, string method, string toastLabel, string toast)
    {
        Game.Send(obj, method);
        Game.Run(0.1f);
        Assert.Equal(toast, Game.Label(toastLabel));
    }

    [Fact]
    public void OptionsToggleShowTheirToastAndAreKeptAfterARestart()
    {
        Game.Lobby();
        Game.Send("UIMN", "OptionBtnClick");
        Assert.True(Game.Shown("OptionBtnGroup"));
        // The music, sound and vibration options take the UIMN button message and then the SoundMN
        // one, and the toast is checked after the second.
        Game.Send("UIMN", "BgmOnOffBtnClick");
        Toggle("SoundMN", "BgmOnOff", "Toast", "Music off. Tap to turn it on.");
        Assert.False(Get<AudioSource>("BgmSource").isPlaying);
        Game.Send("UIMN", "SoundOnOffBtnClick");
        Toggle("SoundMN", "SoundOnOff", "Toast", "Sound off. Tap to turn it on.");
        Game.Send("UIMN", "ViberatorOnOffBtnClick");
        Toggle("SoundMN", "VibraterOnOff", "SkillExplain", "Vibration off. Tap to turn it on.");
        Assert.True(Game.Shown("VibrationOffIcon") && !Game.Shown("VibrationOnIcon"));
        // A second vibration toggle turns it back on, which is why the restart loop checks only
        // music, sound, shake and effects as off.
        Game.Send("UIMN", "ViberatorOnOffBtnClick");
        Toggle("SoundMN", "VibraterOnOff", "SkillExplain", "Vibration on. Tap to turn it off.");
        Assert.True(Game.Shown("VibrationOnIcon") && !Game.Shown("VibrationOffIcon"));
        Toggle("UIMN", "ShakeCamOnOffBtnClick", "Toast", "Screen shake off. Tap to turn it on.");
        Toggle("UIMN", "PerformanceOnOffBtnClick", "SkillExplain", "Effects off for speed. Tap to turn them on.");
        // Effects off is stored as 0 under performanceChk, the value that
        // PerformanceOptionComesFromPlayerPrefs shows makes a first start come up with effects
        // off.
        Assert.Equal(0, PlayerPrefs.GetInt("performanceChk", -1));
        Toggle("UIMN", "BestScoreBtn", "Toast", "Best score popup off. Tap to turn it on.");
        // Recording is off at first, so the first toggle turns it on and the second turns it off
        // again.
        Toggle("UIMN", "RecordOnOff", "Toast", "Recording on. Tap to turn it off.");
        Assert.True(Save._playRecord);
        Toggle("UIMN", "RecordOnOff", "Toast", "Recording off. Tap to turn it on.");
        Game.Send("UIMN", "OptionBtnClick");
        Game.Run(0.6f);
        Assert.False(Game.Shown("OptionBtnGroup"));
        Game.Send("UIMN", "SocialBtnClick");
        Assert.True(Game.Shown("SocialBtnGroup"));
        Game.Send("UIMN", "SocialBtnClick");
        Game.Run(0.6f);
        Assert.False(Game.Shown("SocialBtnGroup"));
        // With both groups open, a single back key closes both.
        Game.Send("UIMN", "SocialBtnClick");
        Game.Send("UIMN", "OptionBtnClick");
        Game.Key();
        Game.Run(0.6f);
        Assert.False(Game.Shown("SocialBtnGroup") || Game.Shown("OptionBtnGroup"));

        Game.Restart();
        foreach (var off in new[] { "Bgm", "Sound", "Shake", "Effect" })
            Assert.True(Game.Shown(off + "OffIcon") && !Game.Shown(off + "OnIcon"), off);
        Assert.False(Get<AudioSource>("BgmSource").isPlaying);
        // After the restart, the best score popup being off shows as icon alpha 0.3, recording off
        // as a white icon, and effects off as the disabled Blur on Main Camera.
        Assert.Equal(0.3f, Get<UISprite>("BestScorePopupIcon").alpha);
        Assert.Equal(Color.white, Get<UISprite>("RecordIcon").color);
        Assert.False(Save._playRecord);
        Assert.False(Get<UnityStandardAssets.ImageEffects.Blur>("Main Camera").enabled);
    }

    // The maps' purchase flags in the save against the 3 maps of the scene: none (a save from
    // before maps), fewer (a map added since), more (kept as they are).
    [Theory]
    [InlineData(null, "TFF")]
    [InlineData("TT", "TTF")]
    [InlineData("TFTT", "TFTT")]
    public void MapSaveDataIsMatchedToTheScenesMaps(string saved, string expected)
    {
        Game.Lobby();
        // null stands for a save with no map list, and each T in the string becomes true.
        Save._mapSaveData = saved?.Select(c => c == 'T').ToList();
        // SaveData writes the altered list so that the restart reads it back.
        Game.Data.SaveData();
        Game.Restart();
        Assert.Equal(expected.Select(c => c == 'T'), Save._mapSaveData);
        Game.Send("StoreMN", "StoreConnect");
        Game.Run(1);
        // Starting on map 0, each drag moves to the next map, whose owned mark must match its
        // flag. In "TFTT" the fourth flag is never browsed, since the scene has three maps.
        for (int map = 1; map < 3; map++)
        {
            Drag(-50);
            Assert.Equal(expected[map] == 'T', Game.Shown("MapOwned"));
        }
    }

    // A save from before the levels were capped at 3: the levels above 3 are refunded at the
    // level-2 price, once.
    [Theory]
    [InlineData(5, 3, 410)]
    [InlineData(2, 2, 10)]
    public void LevelsAboveThreeAreCappedAndRefunded(int level, int shown, int coins)
    {
        Game.Lobby();
        Save._coinCount = 10;
        var chomp = Save._monsterSaveDataDic[2];
        chomp._lv = level;
        // The changed entry is written back into the dictionary, so the save holds the new level
        // whatever the entry's type.
        Save._monsterSaveDataDic[2] = chomp;
        Game.Data.SaveData();
        Game.Restart();
        // For level 5, the two levels above 3 refund 400, so 10 becomes 410. Level 2 refunds
        // nothing and stays at 10.
        Assert.Equal(coins.ToString(), Game.Label("Coins"));
        Arrow("SelectRight");
        Assert.Equal("Level " + shown, Game.Label("MonsterLevel"));
        // A second restart must not refund again, so the coins stay as they were.
        Game.Restart();
        Assert.Equal(coins.ToString(), Game.Label("Coins"));
    }

    // PlayerPrefs "performanceChk" decides the performance option of a first start: 0 on, 1 or none off.
    [Theory]
    [InlineData(-1, false)]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void PerformanceOptionComesFromPlayerPrefs(int pref, bool on)
    {
        // A fresh folder is set as PERSISTENT_DATA_PATH before the pref is written, so the stub's
        // PlayerPrefs.txt lands in it and no earlier test's prefs are read.
        string folder = Path.Combine(Path.GetTempPath(), "monster-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        // A pref of -1 stands for no key at all.
        if (pref >= 0) PlayerPrefs.SetInt("performanceChk", pref);
        Game.Start(folder);
        Assert.Equal(on, Game.Shown("EffectOffIcon"));
        Assert.Equal(!on, Game.Shown("EffectOnIcon"));
        // Effects off also sets the frame rate target to 60; effects on sets it to 100.
        Assert.Equal(on ? 60 : 100, Application.targetFrameRate);
    }
}
