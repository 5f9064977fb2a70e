/*
 * Checks that the first start opens the tutorial at its first dialog line, and that after
 * _tutorialChk is saved as true a restart lands in the lobby.
 */
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartShowsTutorialThenLaterStartGoesToLobby()
    {
        Game.Start();
        Assert.True(Game.Data._tutorialMN._isTutorial);
        Assert.Equal("Hi! I am a little monster. Let me show you how to play.", Game.Label("TutorialDialogText"));
        Game.Data._playerData._tutorialChk = true;
        Game.Data.SaveData();
        Game.Restart();
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
    }
}
