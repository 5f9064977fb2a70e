// The run and its enemies: a run from the lobby, the continue after death, and
// the rules they rest on (hit window and death types, growth, difficulty steps, revivals).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    static Player P => Game.Data._player;
    static EnemyMN Enemies => Game.Data._enemyMN;

    static void StartRun()
    {
        Game.Send("GM", "GameStartStateChange");
        Game.Run(0.5f);
        Assert.Equal(GM.GameState.inGame, Game.Data._gm._gameState);
    }

    // Waits until the next enemy (or item) ahead of the monster reaches x ≈ -180, then a 0.5 s touch,
    // which lands on it (example/Scenes.cs), and waits till the monster is ready again.
    static void Smash()
    {
        GameObject next() => Enemies._existEnemyObj.Concat(Enemies._existItemObj)
            .Where(e => e.transform.localPosition.x > -230).OrderBy(e => e.transform.localPosition.x).FirstOrDefault();
        for (int i = 0; i < 600 && (next() == null || next().transform.localPosition.x > -180); i++) Host.Frame();
        Game.Touch(0.5f);
        Game.Run(0.35f);
    }

    // Stands still until an enemy runs into the monster (a death or a revival).
    static void RunInto()
    {
        int lives = P._revivalSave;
        for (int i = 0; i < 600 && Game.Data._gm._gameState == GM.GameState.inGame && Time.timeScale == 1 && P._revivalSave == lives; i++) Host.Frame();
    }

    [Fact]
    public void ARunFromTheLobby()
    {
        Game.Lobby();
        StartRun();
        Game.Touch(0.5f);                       // no enemy yet: the landing is a miss
        Game.Run(0.35f);
        Assert.Equal("MISS", Game.Label("SmashAccuracy"));
        Assert.Equal("0", Game.Label("Score"));
        Smash();
        Assert.Equal("1", Game.Label("Score"));
        Assert.Contains(Game.Label("SmashAccuracy"), new[] { "PERFECT", "GREAT", "GOOD" });
        Smash();
        Assert.Equal("2", Game.Label("Score"));
        RunInto();
        Game.Run(1);
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Assert.True(Game.Shown("DeathRunInto"));
        Assert.Equal("2", Game.Label("BestScore"));
        Assert.Equal(2, GooglePlayGames.PlayGamesPlatform.Instance.bestScores["leaderboard_map_0"]);
        Game.Restart();
        Assert.Equal(2, Game.Data._playerData._bestByteCount);
        Assert.Equal(2, Game.Data._playerData._themeBestScore[0]);
        Assert.Equal(1, Game.Data._playerData._monsterSaveDataDic[1]._dieWithRun);
    }

    [Fact]
    public void TheContinueAfterDeath()
    {
        Game.Lobby();
        StartRun();
        while (Game.Data._gm._biteNum < 10) Smash();
        RunInto();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.Shown("PopupRevival"));
        Assert.Equal("(1/5)", Game.Label("RevivalCount"));
        Assert.Equal("10", Game.Label("RevivalPrice"));
        Game.Data._playerData._coinCount = 15;  // a player with 15 coins (achievements may have paid some)
        Game.Send("Player", "RevivalCoin");      // pay 10
        Assert.False(Game.Shown("PopupRevival"));
        Assert.Equal(5, Game.Data._playerData._coinCount);
        Assert.Equal("5", Game.Label("Coins"));
        Assert.Equal(1, Time.timeScale);
        int bites = Game.Data._gm._biteNum;
        Smash();
        Assert.Equal((bites + 1).ToString(), Game.Label("Score"));
        RunInto();
        Assert.Equal("(2/5)", Game.Label("RevivalCount"));
        Assert.Equal("20", Game.Label("RevivalPrice"));
        int coins = Game.Data._playerData._coinCount;
        Assert.True(coins < 20);
        Game.Send("Player", "RevivalCoin");      // too few coins
        Assert.True(Game.Shown("PopupTreasure"));
        Assert.Equal(Localization.Get("Error_MSG_4"), Game.Label("PopupMsg"));
        Assert.Equal(coins, Game.Data._playerData._coinCount);
        Game.Send("PopUpBtn4", "OnClick");
        Assert.True(Game.Shown("PopupRevival"));
        Game.Send("AdsManager", "ProcessRewardAds");   // watch an ad instead
        Game.Run(0.5f);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(Localization.Get("ADS_DODGE_MODE"), Game.Label("AchievementMsg"));
        Smash();
        Assert.Equal(GM.GameState.inGame, Game.Data._gm._gameState);
        RunInto();
        Assert.Equal("(3/5)", Game.Label("RevivalCount"));
        Assert.Equal("40", Game.Label("RevivalPrice"));
        Game.Send("UIMN", "PopUPClose");         // decline
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Game.Run(1);
        Assert.False(Game.Shown("PopupRevival"));
        Assert.Equal(1, Time.timeScale);
        bites = Game.Data._gm._biteNum;
        Assert.Equal(bites.ToString(), Game.Label("BestScore"));
        Game.Restart();
        Assert.Equal(bites, Game.Data._playerData._bestByteCount);
        Assert.Equal(coins, Game.Data._playerData._coinCount);
    }

    [Fact]
    public void EveryRunsFirstContinueOfferIsTheFirst()
    {
        Game.Lobby();
        for (int run = 0; run < 2; run++)
        {
            StartRun();
            Game.Data._gm._biteNum = 10;        // as after ten smashes
            RunInto();
            Assert.Equal("(1/5)", Game.Label("RevivalCount"));
            Assert.Equal("10", Game.Label("RevivalPrice"));
            Game.Send("UIMN", "PopUPClose");     // decline: the run ends
            Game.Run(1);
        }
    }

    [Fact]
    public void SmashedItemPaysTheMonstersCoinsAndGoes()
    {
        Game.Lobby();
        StartRun();
        Enemies._coinRate = 1;                  // every spawn an item
        Smash();                                // the first smash also pays an achievement
        int coins = Game.Data._playerData._coinCount;
        Smash();
        Assert.Equal("2", Game.Label("Score"));
        Assert.Equal((coins + P._coinGet).ToString(), Game.Label("Coins"));
        Assert.Equal(1, P._coinGet);            // Blob's coinGet
        bool behind(GameObject g) => g.transform.localPosition.x < -230;   // smashed, not yet reached
        Assert.DoesNotContain(Game.Data._gm._itemObj.Concat(Enemies._existItemObj), behind);
        Assert.DoesNotContain(Host.Objects, g => g.tag == "EnemyItem" && behind(g));
    }

    // Player.OnTriggerEnter2D on an enemy dx from the monster (x -450).
    static void Hit(bool armed, float dx, float scale)
    {
        var enemy = Object.Instantiate(Enemies._enemyObj[0]);   // not active: only this touch counts
        enemy.tag = "Enemy";
        enemy.transform.localPosition = new Vector3(-450 + dx, 0, 0);
        enemy.transform.localScale = Vector3.one * scale;
        if (armed) P._playerAttackState = Player.PlayerAttackState.canAttack;
        P.SendMessage("OnTriggerEnter2D", enemy.GetComponent<CircleCollider2D>());
    }

    static readonly string[] DeathIcons = { "DeathBack", "DeathFront", "DeathRunInto", "DeathBigger" };

    // Armed (falling after a release), a bite needs dx in -80 .. 48 (range 80 x scale 0.8 either side,
    // shifted by 4% of speed 400): distance < 5 PERFECT, < 20 GREAT, else GOOD; outside it the monster
    // dies (0 with the enemy ahead, 1 behind). An enemy over 1.1 x the monster's scale kills it (3);
    // unarmed, any touch (2).
    [Theory]
    [InlineData(true, 0f, 0.8f, "PERFECT", -1)]
    [InlineData(true, 10f, 0.8f, "GREAT", -1)]
    [InlineData(true, 45f, 0.8f, "GOOD", -1)]
    [InlineData(true, -78f, 0.8f, "GOOD", -1)]
    [InlineData(true, 52f, 0.8f, null, 0)]
    [InlineData(true, -84f, 0.8f, null, 1)]
    [InlineData(false, 0f, 0.8f, null, 2)]
    [InlineData(true, 0f, 1.2f, null, 3)]
    public void HitWindowAndDeathTypes(bool armed, float dx, float scale, string accuracy, int deathType)
    {
        Game.Lobby();
        StartRun();
        Hit(armed, dx, scale);
        Game.Run(1);
        Assert.Equal(accuracy == null ? "0" : "1", Game.Label("Score"));
        if (accuracy != null) Assert.Equal(accuracy, Game.Label("SmashAccuracy"));
        Assert.Equal(deathType < 0 ? GM.GameState.inGame : GM.GameState.lobby, Game.Data._gm._gameState);
        for (int i = 0; i < 4; i++) Assert.Equal(i == deathType, Game.Shown(DeathIcons[i]));
    }

    // SizeCheck, called at each smash: growth data 60 or more grows at 60/40/20 bites by level, else
    // at 30/20/10; the rebirth buff (_tmpMaxMon) multiplies the bites. The mega monster shrinks after
    // _timerForSizeLim.
    [Theory]
    [InlineData(30, 1, 1, 30)]
    [InlineData(30, 2, 1, 20)]
    [InlineData(30, 3, 1, 10)]
    [InlineData(60, 1, 1, 60)]
    [InlineData(60, 2, 1, 40)]
    [InlineData(60, 3, 1, 20)]
    [InlineData(30, 1, 2, 15)]
    public void GrowthLadder(int growth, int level, int multiplier, int bites)
    {
        Game.Lobby();
        StartRun();
        Enemies.enabled = false;
        Game.Data._monsterData._growth = growth;
        P._tmpMaxMon = multiplier;
        P._myBite = bites - 2;
        P.SizeCheck(level);
        P._myBite = bites - 1;
        P.SizeCheck(level);
        Assert.False(Game.Shown("MegaMonEffect"));
        Assert.Equal(((bites - 1f) * multiplier / P._growth * 100).ToString("N1") + " %", Game.Label("GrowthPercent"));
        P._myBite = bites;
        P.SizeCheck(level);
        Assert.True(Game.Shown("MegaMonEffect"));
        Game.Run(9.5f);
        Assert.True(Game.Shown("MegaMonEffect"));
        Assert.True(P._playerSprite.transform.localScale.x > 1.1f);
        Game.Run(1);
        Assert.False(Game.Shown("MegaMonEffect"));
        Assert.True(P._playerSprite.transform.localScale.x < 0.9f);
    }

    // StageMN.SetDifficult by play time (steps at 0, 15, 30, 45, 60, 90 s in the scene): speed gain
    // per second, respawn wait, and the chance in 10 of a big enemy.
    [Fact]
    public void DifficultySteps()
    {
        Game.Lobby();
        StartRun();
        Enemies.enabled = false;
        var stage = Game.Data._stageMN;
        var steps = new[] { (0f, 1f, .7f, 1.5f, 0), (16, 50f / 15, .6f, 1, 1), (31, 50f / 15, .4f, .6f, 2),
            (46, 10f / 15, .3f, .5f, 5), (61, 1f / 6, .2f, .5f, 6), (91, 1f / 6, .2f, .5f, 7) };
        foreach (var (time, gain, min, max, size) in steps)
        {
            stage._timerForEnemy = time;
            Game.Run(0.1f);
            float speed = stage._moveSpeed;
            Game.Run(1);
            Assert.Equal(gain, stage._moveSpeed - speed, 2);
            Assert.Equal((min, max, size), (Enemies._minRespawnTime, Enemies._maxRespawnTime, Enemies._enemySize));
        }
    }

    // Enemies run in from the right, scroll left at the stage speed and are removed past x -1000;
    // big ones (1.2) come with chance _enemySize in 10.
    [Fact]
    public void EnemiesScrollLeftAndGrowMoreOftenBig()
    {
        Game.Lobby();
        StartRun();
        P._player.GetComponent<CircleCollider2D>().enabled = false;    // the monster lets them pass
        // The share of big ones among the enemies that come in the next 10 s.
        float BigShare()
        {
            var old = new HashSet<GameObject>(Enemies._existEnemyObj, ReferenceEqualityComparer.Instance);
            var seen = new Dictionary<GameObject, float>(ReferenceEqualityComparer.Instance);
            for (int f = 0; f < 600; f++)
            {
                var before = Enemies._existEnemyObj.Select(e => (e, e.transform.localPosition)).ToList();
                Host.Frame();
                foreach (var (e, pos) in before)
                {
                    if (!old.Contains(e)) seen[e] = e.transform.localScale.x;
                    if (pos.x < -1000) Assert.True(e == null && !Game.Data._gm._enemyObj.Contains(e) && !Enemies._existEnemyObj.Contains(e));
                    else Assert.Equal(pos.x - Game.Data._stageMN._moveSpeed / 60, e.transform.localPosition.x, 1);
                }
            }
            Assert.True(seen.Count >= 5);
            return seen.Values.Count(v => v == 1.2f) / (float)seen.Count;
        }
        Assert.Equal(0, BigShare());                        // step 0: _enemySize 0
        Game.Data._stageMN._timerForEnemy = 91;             // step 5: _enemySize 7
        Assert.InRange(BigShare(), 0.4f, 0.9f);             // about 7 in 10
    }

    // During the dodge (Fuzz, index 4: a smash starts it for downDelay 0.5 s) a touch neither kills
    // nor spends the rebirth buff's revive; after it, the buff still saves the monster once.
    [Fact]
    public void DodgeIgnoresTouchesAndKeepsTheRevive()
    {
        Game.Lobby();
        Game.Data._playerData._nowMonster = 4;
        StartRun();
        Enemies.enabled = false;
        P._tmpRebirth = 1;                      // as the rebirth reward ad gives
        Hit(true, 0, 0.8f);
        Assert.True(P._dodge);
        Game.Run(0.15f);
        Hit(false, 0, 0.8f);
        Game.Run(0.1f);
        Assert.Equal(0, P._revivalSave);
        Game.Run(0.5f);
        Assert.False(P._dodge);
        Hit(false, 0, 0.8f);
        Game.Run(0.1f);
        Assert.Equal(1, P._revivalSave);
        Assert.Equal(GM.GameState.inGame, Game.Data._gm._gameState);
    }

    // A monster with one revival (Bonk, index 3) survives the first death of a run.
    [Fact]
    public void OneRevivalSurvivesOneDeath()
    {
        Game.Lobby();
        Game.Data._playerData._nowMonster = 3;
        StartRun();
        Assert.Equal(1, P._revival);
        RunInto();
        Game.Run(0.2f);
        Assert.Equal(GM.GameState.inGame, Game.Data._gm._gameState);
        Assert.True(Game.Shown("RebirthEffect"));
        RunInto();
        Game.Run(1);
        Assert.Equal(GM.GameState.lobby, Game.Data._gm._gameState);
        Assert.True(Game.Shown("DeathRunInto"));
    }
}
