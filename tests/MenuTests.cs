// The start, the back key and the menus: what a player sees through the example's scenes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads activeSelf, the object's own flag regardless of its parents. First throws if no object
    /// has the name.
    /// </summary>
    static bool Active(string name) => Host.Objects.First(g => g.name == name).activeSelf;

    // An empty save file, or one that is not a save.
    [Theory]
    [InlineData("")]
    [InlineData("not a save file")]
    public void UnreadableSaveFileShowsTheLoadErrorPopup(string content)
    {
        var folder = Path.Combine(Path.GetTempPath(), "monster-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        // Writing SaveFile0.dat into the folder handed to Game.Start makes it the save the game
        // tries to load, as the failed state shows.
        File.WriteAllText(Path.Combine(folder, "SaveFile0.dat"), content);
        Game.Start(folder);
        Assert.Equal(GM.GameState.failed, Game.Data._gm._gameState);
        Assert.True(Game.Shown("PopupMessage"));
        Assert.Equal("Loading failed. Please restart the game.", Game.Label("PopupMsg"));
        // The same message appears both in the popup and on the loading screen.
        Assert.Equal("Loading failed. Please restart the game.", Game.Label("LoadingMsg"));
    }

    [Fact]
    public void StartLoadsThroughEveryManagerWithoutAnException()
    {
        // Output captures the console, where all of the stub's Debug methods, LogException
        // included, write. An exception logged anywhere during the start and a whole run therefore
        // shows up in the text.
        var log = Game.Output(() => { Game.Lobby(); Game.RunUntilDeath(); });
        Assert.DoesNotContain("Exception", log);
        Assert.Contains("Firebase analytics collection on", log);
        Assert.NotNull(Game.Data._playerData._couponEnable);
    }

    [Fact]
    public void BackKeyClosesPopupsAndGroupsElsePausesOrAsksToQuit()
    {
        Game.Lobby();
        Game.Send("UIMN", "OptionBtnClick");
        Assert.True(Game.Shown("OptionBtnGroup"));
        // With the option group open, the back key only closes it and does not open the pause
        // popup.
        Game.Key(); Game.Run(1);
        Assert.False(Game.Shown("OptionBtnGroup"));
        Assert.False(Game.Shown("PopupPause"));

        Game.Key(); // nothing open in the lobby: the quit question
        Assert.True(Game.Shown("PopupPause"));
        Assert.Equal("Paused", Game.Label("PopupMsg"));
        Assert.Equal("Quit", Game.Label("PauseQuit"));
        // A second back key closes the question and leaves the time scale at 1.
        Game.Key();
        Assert.False(Game.Shown("PopupPause"));
        Assert.Equal(1, Time.timeScale);
        Game.Key();
        // PopUpBtn2 on the quit question quits, and the stub's Application.Quit records this in
        // Host.Quit.
        Game.Send("PopUpBtn2", "OnClick");
        Assert.True(Host.Quit);

        Game.Restart();
        Game.Send("GM", "GameStartStateChange"); Game.Run(1);
        Game.Key(); // in a run: the pause popup, the game stands still
        Assert.True(Game.Shown("PopupPause"));
        // In a run, the pause popup sets the time scale to 0. The next back key restores 1, and
        // the run goes on.
        Assert.Equal(0, Time.timeScale);
        Game.Key();
        Assert.False(Game.Shown("PopupPause"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(GM.GameState.inGame, Game.Data._gm._gameState);
        Game.Key();
        // The same button in a run returns to the lobby rather than quitting.
        Game.Send("PopUpBtn2", "OnClick"); // quit the run
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
    }

    [Fact]
    public void LobbyShowsHowTheLastRunEnded()
    {
        Game.Lobby();
        Assert.False(Game.Shown("DeathTypeMN"));
        Game.RunUntilDeath(); // run into by an enemy
        Assert.True(Game.Shown("DeathRunInto"));
        // Active checks each object's own flag, so the other death signs are off themselves, not
        // just hidden by a parent.
        Assert.False(Active("DeathBack") || Active("DeathFront") || Active("DeathBigger"));
        // Starting a new run hides the sign again.
        Game.Send("GM", "GameStartStateChange"); Game.Run(1);
        Assert.False(Game.Shown("DeathTypeMN"));
    }

    [Fact]
    public void SocialGroupOpensWithItsButtonsAfterARun()
    {
        Game.Lobby();
        Game.RunUntilDeath();
        Game.Send("UIMN", "SocialBtnClick");
        Assert.True(Game.Shown("SocialBtn0") && Game.Shown("SocialBtn1") && Game.Shown("SocialBtn2"));
    }

    [Fact]
    public void TutorialPlaysThroughToTheLobby()
    {
        // Unlike the other tests, this one starts with no folder and lands in the tutorial.
        Game.Start();
        Game.Send("TutorialNextBtn", "OnClick");
        Assert.Equal("Hold the screen to jump. Jump twice.", Game.Label("TutorialDialogText"));
        Game.Send("TutorialNextBtn", "OnClick");
        Assert.False(Game.Shown("TutorialDialog"));
        // Two half-second holds are the two jumps the text asks for.
        Game.Touch(0.5f); Game.Run(1);
        Game.Touch(0.5f); Game.Run(1);
        Assert.Equal("Let go above an enemy to smash it. Smash two.", Game.Label("TutorialExplain"));
        // The texts show which pass each step: false twice completes the smashing step, and true
        // twice completes the dodging one.
        Game.TouchFor(false); Game.TouchFor(false);
        Assert.Equal("Big enemies are too strong. Dodge two of them.", Game.Label("TutorialExplain"));
        Game.TouchFor(true); Game.TouchFor(true);
        Assert.Equal("Smash enemies to grow into a Mega Monster!", Game.Label("TutorialExplain"));
        Game.TouchFor(false); Game.TouchFor(false);
        Game.WaitFor(() => Game.Shown("TutorialDialog"));
        Assert.Equal("Well done! Now go smash them all.", Game.Label("TutorialDialogText"));
        Game.Send("TutorialNextBtn", "OnClick");
        Game.Run(1);
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Assert.True(Game.Shown("PopupTutorial"));
        // After the tutorial is finished, a restart goes straight to the lobby.
        Game.Restart();
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
    }

    [Fact]
    public void ReviewPopupOpensTheStoreAndLinksOpenTheirPages()
    {
        Game.Lobby();
        // Setting both counts to 11 makes the end of this run the one that asks for a review.
        Game.Data._playerData._totalPlayCount = Game.Data._gm._playReviewCount = 11; // as after eleven runs
        Game.RunUntilDeath();
        Assert.Equal("Do you like the game? Please rate it!", Game.Label("PopupMsg"));
        var log = Game.Output(() =>
        {
            Game.Send("PopUpBtn1", "OnClick");
            // The links go through OpenURL, which the stub only logs, so the log holds each
            // address.
            foreach (var link in new[] { "FaceBookLink", "TweeterLink", "SoonsoonLink" }) Game.Send("SocialMN", link);
        });
        Assert.False(Game.Shown("PopupYesNo"));
        Assert.Contains("OpenURL market://details?id=com.example.monstergame", log);
        Assert.Contains("OpenURL https://www.facebook.com/ExampleStudioPage", log);
        Assert.Contains("OpenURL https://twitter.com/example", log);
        Assert.Contains("OpenURL https://www.example.com", log);
        // The yes answer is kept as GameReview = 1 in PlayerPrefs.
        Assert.Equal(1, PlayerPrefs.GetInt("GameReview"));
    }

    [Fact]
    public void NewBestScoreTakesAScreenshotAndBackKeyClosesIt()
    {
        Game.Lobby();
        Game.Send("GM", "GameStartStateChange"); Game.Run(1);
        // A score of 11 makes this run end with a new best.
        Game.Data._gm._biteNum = 11; // as after eleven smashes
        Game.WaitFor(() => Game.Shown("PopupRevival"));
        // The back key on the continue popup declines it.
        Game.Key(); // no continue: the run ends with a new best
        Game.Run(2);
        Assert.Equal("11", Game.Label("BestScore"));
        var png = File.ReadAllBytes(Path.Combine(Game.Folder, "ScreenShot.png"));
        // The first four bytes are the PNG signature, so an image file was written into the game's
        // folder.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, png.Take(4));
        Assert.Equal("New best score! Save a screenshot?", Game.Label("ScreenShotMsg"));
        Assert.True(GameObject.Find("ScreenShotPanel").GetComponent<UIPanel>().alpha > 0);
        // The gift button is hidden while the screenshot panel is up, and comes back once the back
        // key fades the panel out.
        Assert.False(Game.Shown("GiftBtn"));
        Game.Key(); Game.Run(1);
        Assert.True(GameObject.Find("ScreenShotPanel").GetComponent<UIPanel>().alpha < 0.01f);
        Assert.True(Game.Shown("GiftBtn"));
    }
}
