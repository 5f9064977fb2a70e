// The two scenes, built in code with the values a Unity scene would hold. Art and sound are blank
// placeholders. List entries are named by the role the scripts give them ("UIObj18" where the
// scripts give none); tweens start off, as scenes keep them until a script plays them.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds both scenes by creating GameObjects, adding components and filling their public fields.
/// Every builder and helper is static, and the class keeps no state between calls, so each build
/// starts from nothing.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Passes each scene name with its builder method to Host.RegisterScene. This call builds
    /// nothing itself: a builder runs only when it is called later.
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("0_Splash", BuildSplash);
        Host.RegisterScene("1_Game", BuildGame);
    }

    static void BuildSplash()
    {
        var splash = Make<SplashMN>("SplashMN");
        // Obj with active false makes the Logo start hidden under SplashMN's object. Both SplashMN
        // timers are set to 1.
        splash._logo = Obj("Logo", splash.transform, false);
        splash._GameStartTimer = 1;
        splash._logoStartTimer = 1;
    }

    // Jump (Player.Update counts per frame, 60 a second; MonsterInfo: upSpeed 20, weight 10,
    // downSpeed 15, maxHeight 250, attackRange 80). The body stands at x -450, y 0 (_bottomHeight);
    // enemies run in on the same line y 0 at _moveSpeed 400 px/s = 6.7 px/frame.
    // Touch 0.5 s = 30 frames: 13 frames up at 20/frame to 250, then 17 frames of the held fall,
    // 0.2 * (0 + 1 + .. + 16) = 27, so y 223 at release; then 15 px/frame (+0.002 more each
    // frame): y 73 after 10 frames, the ground after 15 (frame 45, 0.75 s).
    // Colliders: body radius 40, enemy 50 x scale 0.8 = 40: they touch within 80, so a standing
    // monster is run into and a raised one is not. A smash needs the enemy within 80 * 0.8 = 64
    // of x -450 - 0.04 * 400 = -466 (x -530 .. -402) when the falling body first touches it.
    // The enemy covers 6.7 * 45 = 300 px during the jump: a 0.5 s touch begun while an enemy is at
    // x -230 .. -130 (220 .. 320 px right of the monster) lands on it; about -185 gives a PERFECT.
    // A big enemy (radius 60, touching within 100) crosses x -550 .. -350 in 30 frames; the body
    // is above 100 from frame 5 to about frame 52 of a hold (250 - 0.1 n(n-1) > 100 for n < 40),
    // so a 0.8 s touch begun with it at about x -310 lets it pass under.
    static void BuildGame()
    {
        // The camera is tagged MainCamera so Camera.main can find it. The same camera object later
        // takes the background Blur and the TweenScale used as the camera shake.
        var cam = Make<Camera>("Main Camera");
        cam.tag = "MainCamera";
        // UIViewport gets a second Camera on its own object, which later also carries the lobby
        // Blur. Its two corner children sit half a unit up-left and down-right of its centre, at
        // (-0.5, 0.5) and (0.5, -0.5).
        var viewport = Make<UIViewport>("UIViewport");
        viewport.gameObject.AddComponent<Camera>();
        viewport.topLeft = Obj("ViewportTopLeft", viewport.transform).transform;
        viewport.topLeft.localPosition = new Vector3(-0.5f, 0.5f, 0);
        viewport.bottomRight = Obj("ViewportBottomRight", viewport.transform).transform;
        viewport.bottomRight.localPosition = new Vector3(0.5f, -0.5f, 0);

        // GM's respawn range, 2 to 3, matches the one given to EnemyMN further down.
        var gm = Make<GM>("GM");
        gm._minRespawnTime = 2;
        gm._maxRespawnTime = 3;
        // The builder is kept in a variable only so it can be handed to AdsManager later.
        var builder = Make<LocalizationBuilder>("LocalizationBuilder");
        Make<LoadMonsterInfo>("LoadMonsterInfo")._fileName = "MonsterInfo";
        // These managers get no field values here, so they run on their own defaults.
        Make<CouponMN>("CouponMN");
        Make<FirebaseMN>("FirebaseMN");
        Make<PurchaseMN>("PurchaseMN");
        Make<BackKeyHandler>("BackKeyHandler");
        Make<MonsterPurchase>("MonsterPurchase");
        Make<MonsterSkin>("MonsterSkin");
        Make<MonsterSaveData>("MonsterSaveData");
        var kochava = Make<KochavaMN>("KochavaMN");
        kochava._kochavaPartner = "example";
        // Each platform uses one string for both its app GUID and its app ID, set by chained
        // assignment.
        kochava._guid_AOS = kochava._appId_AOS = "example-android";
        kochava._guid_IOS = kochava._appId_IOS = "example-ios";
        var time = Make<TimeManager>("TimeManager");
        time._timer1Lim = 1;
        time._adsGiftTimer = 60;
        time._discountTimer = 1;
        time._giftPocketTimerLimit = 1200;
        var achievement = Make<AchievementMN>("AchievementMN");
        // The four achievement lists are read side by side by index, with nine entries each. For
        // example, index 6 pairs goal 100 with reward 50 and code achievement_6. The goals rise
        // over indexes 0 to 4, then rise again over 5 to 8.
        achievement._achievementGoal = new List<int> { 1, 5, 10, 20, 50, 10, 100, 500, 1000 };
        // The list is built from an int array so it already holds nine zeros with Count 9. A
        // capacity alone would leave Count at 0.
        achievement._achievementResult = new List<int>(new int[9]);
        achievement._rewardCoin = new List<int> { 10, 20, 30, 50, 100, 10, 50, 100, 200 };
        achievement._googleAchievementCode = Enumerable.Range(0, 9).Select(i => "achievement_" + i).ToList();
        achievement._chkTimerLim = 1;
        achievement._chkAchieveShowTimerLim = 3;

        // Stage: three themes, the enemy prefab, the enemy spawner.
        var enemy = Obj("Enemy", Obj("Enemies").transform, false);
        // The prefab stays inactive, built with active false, under Enemies, so its own Enemy
        // script does not run. EnemyMN.Spawn clones it under the same parent, sets the tag and
        // scale again and activates the clone.
        enemy.tag = "Enemy";
        enemy.transform.localScale = Vector3.one * 0.8f;
        enemy.AddComponent<CircleCollider2D>().radius = 50;
        enemy.AddComponent<Enemy>();
        // Theme colours are read by theme index. Theme 1, for example, gets main1 (.4, .9, .4) and
        // main2 (.2, .6, .3).
        Color[] main1 = { new Color(1f, .8f, .3f, 1), new Color(.4f, .9f, .4f, 1), new Color(.6f, .5f, 1f, 1) };
        Color[] main2 = { new Color(1f, .5f, .2f, 1), new Color(.2f, .6f, .3f, 1), new Color(.3f, .3f, .7f, 1) };
        var themes = new List<BgThemeMN>();
        for (int i = 0; i < 3; i++)
        {
            var t = Make<BgThemeMN>("BgTheme" + i);
            t.gameObject.AddComponent<UIPanel>();
            Tw<TweenAlpha>(t.gameObject);
            t.num = i;
            // Each theme's near and middle layers are TweenScale holders with their tiles as
            // children, so scaling a layer scales its tiles.
            t._nearObj = Tw<TweenScale>(Obj("NearLayer", t.transform));
            t._middleObj = Tw<TweenScale>(Obj("MiddleLayer", t.transform));
            // Each layer gets two tiles, named NearTile0 and NearTile1: a count of 2 makes one
            // comma, which splits into two empty names.
            t._nearBgObj = Objs("NearTile", 2, t._nearObj.transform);
            t._middleBgObj = Objs("MiddleTile", 2, t._middleObj.transform);
            // The second tile of each layer sits 1280 to the right of the first, which stays at 0,
            // so the pair lies side by side.
            t._nearBgObj[1].transform.localPosition = t._middleBgObj[1].transform.localPosition = new Vector3(1280, 0, 0);
            // The death background is a sprite whose TweenColor starts from red.
            t._dieBg = Tw<TweenColor>(Make<UISprite>("DieBg", t.transform).gameObject);
            t._dieBg.from = Color.red;
            // Theme 0 keeps the original prefab. Themes 1 and 2 get copies under the same Enemies
            // parent, and the copies are inactive like the original because Instantiate keeps the
            // active state.
            t._enemyObj = new List<GameObject> { i == 0 ? enemy : Object.Instantiate(enemy, enemy.transform.parent) };
            if (i > 0) t._enemyObj[0].name = "Enemy" + i; // each map its own enemies (blank art: told apart by name)
            // At 0.1, EnemyMN.Spawn's draw Random.Range(0f, 1f) < 0.1 makes about one spawn in ten
            // an item.
            t._coinRate = 0.1f;
            t._bgm = new List<AudioClip> { Clip("LobbyBgm" + i), Clip("PlayBgm" + i) };
            t._lightUse = i == 2;
            t._mainColor1 = main1[i];
            t._mainColor2 = main2[i];
            // Only theme 0 starts active, since it is the theme the stage starts on. The other two
            // wait inactive.
            t.gameObject.SetActive(i == 0);
            themes.Add(t);
        }
        var stage = Make<StageMN>("StageMN");
        stage._themeList = themes;
        // StageMN starts on theme 0, so its working fields take theme 0's own components and
        // lists. These are shared references, not copies, so a change made through the stage shows
        // in the theme too.
        stage._nowSelectedTheme = themes[0];
        stage._dieBg = themes[0]._dieBg;
        stage._nearObj = themes[0]._nearObj;
        stage._middleObj = themes[0]._middleObj;
        stage._nearBgObj = themes[0]._nearBgObj;
        stage._middleBgObj = themes[0]._middleBgObj;
        // Speed starts at its minimum of 400, with 600 as _maxSpeed. At 400, an enemy spawned at x
        // 700 reaches the monster at x -450 after 1150 / 400, about 2.9 s.
        stage._moveSpeed = stage._minSpeed = 400;
        stage._maxSpeed = 600;
        stage._diffTimerList = new List<float> { 0, 15, 30, 45, 60, 90 };
        // The mega monster effect starts inactive at the scene root.
        stage._megaMonEffect = Obj("MegaMonEffect", null, false);
        stage._ghostEffSprite = Make<UISprite>("GhostEffect");
        stage._ghostEffBg = Tw<TweenColor>(stage._ghostEffSprite.gameObject);
        // One directional light serves both StageMN and LightManager.
        stage._directLight = Make<Light>("Directional Light");
        var enemyMN = Make<EnemyMN>("EnemyMN");
        // EnemyMN starts with theme 0's item rate and the very same List object of enemy prefabs.
        enemyMN._enemyObj = themes[0]._enemyObj;
        enemyMN._coinRate = themes[0]._coinRate;
        enemyMN._minRespawnTime = 2;
        enemyMN._maxRespawnTime = 3;
        // Enemies spawn at x 700 on the ground line y 0. EnemyMN removes an enemy once x < -1000,
        // which is 1700 px later, about 4.25 s at 400 px/s.
        enemyMN._spawnPos = new Vector3(700, 0, 0);
        var light = Make<LightManager>("LightManager");
        light._light = stage._directLight;
        light._bg = Make<UISprite>("SkyBg");
        light._lightMinInten = 0.5f;
        light._lightMaxInten = 1;
        // The day colours are all white and the night colours all (.3, .3, .6), each set by
        // chained assignment. Light intensity ranges from 0.5 to 1.
        light._mainColor = light._dayG1Color = light._dayG2Color = Color.white;
        light._toColor = light._nightG1Color = light._nightG2Color = new Color(.3f, .3f, .6f, 1);
        light._timerForChangerLim = 3;
        light._use = true;

        // The monster: the body (collider, moved by the jump), its sprite, the 7 monster graphics.
        var player = Make<Player>("Player");
        // The Player component's own object is the body: it carries the collider, and _player
        // points back to it.
        var body = player.gameObject;
        body.tag = "Player";
        body.transform.localPosition = new Vector3(-450, 0, 0);
        body.AddComponent<CircleCollider2D>().radius = 40;
        player._player = body;
        // The sprite, the effects and, further down, the monster pool are children of the body, so
        // they move with it.
        player._playerSprite = Obj("PlayerSprite", body.transform);
        player._bottomHeight = 0;
        player._timerForSizeLim = 10;
        player._playerTriggerOffTimeLimit = 1;
        player._smashEffect = Obj("SmashEffect", body.transform);
        player._ddamEffect = Obj("DdamEffect", body.transform);
        player._powerSmkeEff = Obj("PowerSmokeEffect", body.transform);
        player._changeEff = Obj("ChangeEffect", body.transform);
        player._rebirthEff = Obj("RebirthEffect", body.transform);
        // The accuracy titles run from best to worst, index 0 PERFECT to index 3 MISS. The four
        // colours and shadows below are set in the same order.
        player._attackAccuracyTitle = new List<string> { "PERFECT", "GREAT", "GOOD", "MISS" };
        // Gold rates double at each step: 10, 20, 40, 80, 160.
        player._goldRate = new List<int> { 10, 20, 40, 80, 160 };
        player._perfectColor = new Color(1, .9f, .2f, 1);
        player._greatColor = new Color(.3f, 1, .3f, 1);
        player._goodColor = new Color(.3f, .7f, 1, 1);
        player._missColor = new Color(.6f, .6f, .6f, 1);
        player._perfectColorShadow = player._greatColorShadow = player._goodColorShadow = player._missColorShadow = Color.black;
        // The accuracy label gets a UILabel, an alpha tween that fades to 0 and a TweenScale with
        // default values.
        player._accuracyLabel = Obj("SmashAccuracy");
        player._accuracyLabel.AddComponent<UILabel>();
        Tw<TweenAlpha>(player._accuracyLabel).to = 0;
        Tw<TweenScale>(player._accuracyLabel);
        // Make adds the UILabel first. The fade-to-0 alpha tween and the position tween are then
        // added on the same object.
        player._msgLabel = Make<UILabel>("PlayerMessage");
        player._tweenAlpha = Tw<TweenAlpha>(player._msgLabel.gameObject);
        player._tweenAlpha.to = 0;
        player._tweenPosition = Tw<TweenPosition>(player._msgLabel.gameObject);
        // MonsterUI is later handed this same pool transform.
        var pool = Obj("MonsterPool", player._playerSprite.transform).transform;
        var monsters = new List<MonsterSprite>();
        for (int i = 1; i <= 7; i++)
        {
            var m = Make<MonsterSprite>("Monster" + i, pool);
            // _originIndex counts from 1 while the list counts from 0, so monsters[2] is Monster3
            // with _originIndex 3.
            m._originIndex = i;
            m._anim = m.gameObject.AddComponent<Animator>();
            m._spriteList = new List<SpriteRenderer> { m.gameObject.AddComponent<SpriteRenderer>() };
            // The lambda reads the loop variable i, but ToList runs the Select at once, so
            // Monster3 gets Monster3Voice0 to Monster3Voice4. If it ran lazily, it would see i
            // after the loop ended, which is 8.
            m._monsterSound = Enumerable.Range(0, 5).Select(k => Clip("Monster" + i + "Voice" + k)).ToList();
            Tw<TweenRotation>(m.gameObject);
            monsters.Add(m);
        }
        // Monster1 is the starting monster for both the Player and MonsterUI.
        player._monster = monsters[0];
        var monsterUI = Make<MonsterUI>("MonsterUI");
        monsterUI._monsterPool = pool;
        monsterUI._monsterList = monsters;
        monsterUI._nowSelected = monsters[0];
        monsterUI._skinDistance = monsterUI._mapDistance = 700;
        monsterUI._timerForSpringLim = 0.3f;
        monsterUI._timerForCloseSkinLim = 3;
        monsterUI._touchEnable = true;

        var sound = Make<SoundMN>("SoundMN");
        // SoundMN gets five blank effect clips, Effect0 to Effect4, and its three option flags all
        // start false.
        sound._soundSource = Enumerable.Range(0, 5).Select(k => Clip("Effect" + k)).ToList();
        sound._optionSettingState = new List<bool> { false, false, false };
        // SoundMN shares the same monster List object as MonsterUI.
        sound._monsterList = monsters;
        // Each AudioSource sits on its own child object of SoundMN.
        sound._bgmSource = Make<AudioSource>("BgmSource", sound.transform);
        sound._bgmPlaySource = Make<AudioSource>("BgmPlaySource", sound.transform);
        sound._monsterSource = Make<AudioSource>("MonsterSource", sound.transform);
        sound._effectSource = Make<AudioSource>("EffectSource", sound.transform);
        sound._bgmMixer = new AudioMixer { name = "BgmMixer" };
        sound._effectMixer = new AudioMixer { name = "EffectMixer" };
        sound._timerForBgmLim = sound._timerForMasterLim = 1;

        // AdsManager is wired to its three ad components, GM, the localization builder, the player
        // and, once UIMN exists, to UIMN.
        var ads = Make<AdsManager>("AdsManager");
        var admob = Make<AdsAdmob>("AdsAdmob");
        admob._advertiseId = new List<string> { "test-interstitial" };
        admob._adRewardId = new List<string> { "test-rewarded" };
        admob._adBannerId = new List<string> { "test-banner" };
        admob._adBannerCenterId = new List<string> { "test-banner-center" };
        ads._admobMN = admob;
        ads._unityAdsMN = Make<AdsUnityAds>("AdsUnityAds");
        ads._appLovinMN = Make<AdsAppLovin>("AdsAppLovin");
        ads._gm = gm;
        ads._localizationBuilder = builder;
        ads._player = player;
        var social = Make<SocialMN>("SocialMN");
        // SocialMN reuses the same AdsAdmob component as AdsManager.
        social._admobMN = admob;
        social._facebookURL = "https://www.facebook.com/ExampleStudioPage";
        social._tweeterURL = "https://twitter.com/example";
        social._instaURL = "https://www.instagram.com/example";
        social._soonsoonUrl = "https://www.example.com";
        social._storeReview = "market://details?id=com.example.monstergame";
        // There are three leaderboard ids, one per map, matching the three themes.
        social._leaderBoardAndroid = new List<string> { "leaderboard_map_0", "leaderboard_map_1", "leaderboard_map_2" };

        // UI (NGUI): UIMN's lists; the highest index each script uses is in brackets.
        var root = Obj("UI Root").transform;
        // Every NGUI list below lives under UI Root. Scripts reach entries by index, so an entry's
        // place in its comma list must not move.
        var ui = Make<UIMN>("UIMN", root);
        ads._uiMN = ui;
        // There are ten panels, 0 to 9. Every name is given, so the prefix goes unused.
        var panels = Objs("Panel", "Panel0,Panel1,InGamePanel,Panel3,PopupPanel,LoadingPopupPanel,BgBlurPanel,LobbyBlurPanel,ScreenShotPanel,StorePanel", root); // [9]
        panels.ForEach(p => { p.AddComponent<UIPanel>(); Tw<TweenAlpha>(p); });
        // InGamePanel, PopupPanel, LoadingPopupPanel, ScreenShotPanel and StorePanel start at
        // alpha 0: they are still active, but not seen.
        foreach (int i in new[] { 2, 4, 5, 8, 9 }) panels[i].GetComponent<UIPanel>().alpha = 0;
        // There are fifty objects, 0 to 49. An empty name becomes UIObj plus its index, so slot 15
        // is UIObj15 and slots 18 to 25 are UIObj18 to UIObj25. Counting the commas keeps
        // PopupPause at 27 and ContinueBtn at 49.
        var o = Objs("UIObj", ",ExpBar,UseBtn,CoinBuyBtn,EventBuyBtn,CashBuyBtn,PopupYesNo,PopupMessage,PopupGift,LikeIcon,PartnerIcon,"
            + "LobbyLeftArr,LobbyRightArr,UpgradeBtn,MaxUpgradeBtn,,InGameUI,PopupTutorial,,,,,,,,,AchievementIcon,PopupPause,HomeLeftArr,HomeRightArr,"
            + ",,,,StoreObj34,StoreObj35,StoreBoard,MapOwned,MapBuy,,PopupSkinPrice,StoreObj41,MonsterButton,MonsterButtonLV,,PopupNewMap,"
            + "PopupRevival,AchievementBox,PopupTreasure,ContinueBtn", root); // [49]
        foreach (int i in new[] { 1, 22, 30 }) Tw<TweenAlpha>(o[i]);
        foreach (int i in new[] { 36, 39, 42, 43 }) Tw<TweenScale>(o[i]);
        Tw<TweenPosition>(o[47]);
        // There are twenty-nine objects, 0 to 28. Empty slots are named TweenObj plus their index,
        // such as TweenObj13. LoadingPanel is slot 2 and LobbyPanel slot 14.
        var tw = Objs("TweenObj", ",,LoadingPanel,MonsterStage,GrowthGauge,BestScoreShow,UploadIcon,RecordingIcon,,PlayerMsg,InGameZoom,"
            + "TitleBtn,GiftBtn,,LobbyPanel,,,LobbyPanel17,AdsGiftBox,,PauseBtn,Panel21,,AdsRemoveBtn,StoreBackBtn,,,,GiftPocketBtn", root); // [28]
        // These start as sliding buttons, moved to y -1000. tw[4] also gets an alpha tween below,
        // so one object can carry tweeners of several kinds.
        foreach (int i in new[] { 4, 6, 7, 11, 12, 13, 15, 16, 18, 20, 23, 24, 25, 26, 27, 28 }) BtnTween(tw[i]);
        foreach (int i in new[] { 2, 14, 17, 21 }) tw[i].AddComponent<UIPanel>();
        foreach (int i in new[] { 2, 4, 9, 14, 17 }) Tw<TweenAlpha>(tw[i]);
        foreach (int i in new[] { 3, 10 }) Tw<TweenScale>(tw[i]);
        foreach (int i in new[] { 5, 9, 10 }) Tw<TweenPosition>(tw[i]);
        tw[9].AddComponent<UILabel>();
        // LoadingPanel fades out to 0, LobbyPanel starts at alpha 0 and LobbyPanel17 fades in from
        // 0.
        tw[2].GetComponent<TweenAlpha>().to = 0;
        tw[14].GetComponent<UIPanel>().alpha = 0;
        tw[17].GetComponent<TweenAlpha>().from = 0;
        // There are thirty-one labels, 0 to 30, all named. The same list later serves as both
        // UIMN's in-game label list and its font localization list.
        var L = Widgets<UILabel>("GrowthPercent,Score,ThemeBest,LoadingMsg,Coins,MonsterCost,PurchaseTitle,MonsterFeature,MonsterName,"
            + "MonsterLevel,MonsterExp,EventBuyText,MonsterPrice,PopupMsg,AdsGiftTimer,SkillExplain,PauseContinue,PauseQuit,MapTitle,"
            + "MapSubtitle,MapPrice,ScreenShotMsg,BestScore,RevivalCount,RevivalBites,RevivalRecord,RevivalPrice,AchievementMsg,Toast,"
            + "GoldGiftTimer,RevivalGiftTimer", root); // [30]
        foreach (int i in new[] { 1, 7, 8, 9, 18, 19 }) Tw<TweenScale>(L[i].gameObject);
        foreach (int i in new[] { 7, 8, 9 }) L[i].GetComponent<TweenScale>().to = Vector3.zero; // the monster's card shrinks away in the store
        foreach (var g in new[] { L[18].gameObject, L[19].gameObject, o[36], o[39] }) g.GetComponent<TweenScale>().from = Vector3.zero; // the store's grow in
        Tw<TweenAlpha>(L[3].gameObject);
        var S = Widgets<UISprite>("GrowthFill,ExpFill,BuffRebirthIcon,BuffMegaIcon,BestScorePopupIcon,RecordIcon", root); // [5]
        var popups = Objs("", "LoadingPopup,PurchaseConfirm,CanPurchase,CannotPurchase,FacebookLoginPopup,FacebookScreenShotPopup", root); // [5]
        var groups = Objs("", "SocialBtnGroup,OptionBtnGroup", root); // [1]
        // There are eighteen main-colour sprites, MainColorB0 to MainColorB17. The last is renamed
        // SkillExplainBox, gets a position tween and later holds the skill text label.
        var typ2 = Widgets<UISprite>(string.Join(",", Enumerable.Range(0, 18).Select(i => "MainColorB" + i)), root); // [17]
        typ2[17].name = "SkillExplainBox";
        Tw<TweenPosition>(typ2[17].gameObject);
        // The buff icon sits under InGameUI. Further down it gets a scale tween and a
        // sliding-button set.
        var buff = Obj("BuffIcon", o[16].transform);
        // The gift buttons and their ready and wait groups all go under PopupGift.
        var gift = o[8].transform;
        ui._panelObj = panels;
        ui._uiObj = o;
        ui._tweenObj = tw;
        // One List object serves both fields, so a change made through either shows in both.
        ui._inGameLabelUI = ui._fontLocaliZationList = L;
        ui._inGameSpriteUI = S;
        ui._popupObj = popups;
        ui._btnGoupObj = groups;
        ui._bgmUI = Objs("", "BgmOffIcon,SoundOffIcon,VibrationOffIcon", root); // [2]
        ui._bgmUI_On = Objs("", "BgmOnIcon,SoundOnIcon,VibrationOnIcon", root); // [2]
        // Four option buttons, OptionBtn0 to OptionBtn3, go under OptionBtnGroup, each with a
        // scale tween.
        ui._optionBtnList = Objs("OptionBtn", 4, groups[1].transform); // [1]
        ui._optionBtnList.ForEach(g => Tw<TweenScale>(g));
        ui._socialBtnList = Objs("SocialBtn", 3, groups[0].transform);
        ui._cameraOptionList = Objs("", "ShakeOnIcon,ShakeOffIcon", root); // [1]
        ui._perfomanceOptionList = Objs("", "EffectOnIcon,EffectOffIcon", root); // [1]
        // The lobby skill icons sit under LobbyPanel. The in-game ones, which get sprites, sit
        // under InGameUI.
        ui._skillIconList = Objs("SkillIcon", 3, tw[14].transform); // [skillNum 2]
        ui._inGameSkillIconList = Objs("InGameSkillIcon", 3, o[16].transform); // [skillNum 2]
        ui._inGameSkillIconList.ForEach(g => g.AddComponent<UISprite>());
        ui._mainUIListTyp1 = Widgets<UISprite>("MainColorA0,MainColorA1,MainColorA2", root);
        ui._mainUIListTyp2 = typ2;
        // All 21 main-colour sprites, 3 of type 1 and 18 of type 2, get a TweenColor.
        foreach (var w in ui._mainUIListTyp1.Concat(typ2)) Tw<TweenColor>(w.gameObject);
        ui._popupInfoTitle = new List<string> { "Buy this monster?", "Not enough coins" }; // [1]
        ui._bgBlur = cam.gameObject.AddComponent<Blur>();
        ui._lobbyBlur = viewport.gameObject.AddComponent<Blur>();
        // The camera shake is a TweenScale on the main camera's object.
        ui._shakeCam = Tw<TweenScale>(cam.gameObject);
        ui._toastPopup = Tw<TweenAlpha>(L[28].gameObject);
        ui._toastPopup.to = 0;
        // The toast label fades to 0 over a duration of 2.
        ui._toastPopup.duration = 2;
        ui._effectList = Objs("", "BestScoreEffect,ScreenShotEffect,AchievementEffect,AchievementEffect2", root); // [3]
        // ConvertAll keeps the BoxColliders, not their GameObjects. The Ready and Wait groups
        // below are plain objects.
        ui._btnCollider = Objs("", "GoldGiftBtn,RevivalGiftBtn", gift).ConvertAll(g => g.AddComponent<BoxCollider>()); // [1]
        ui._btnGroupGoldTimer = Objs("", "GoldGiftReady,GoldGiftWait", gift); // [1]
        ui._btnGroupRevivalTimer = Objs("", "RevivalGiftReady,RevivalGiftWait", gift); // [1]
        // These fonts are blank, named only.
        ui._koreanFont = new Font { name = "KoreanFont" };
        ui._worldFont = new Font { name = "WorldFont" };
        ui._adsSkillScale = Tw<TweenScale>(buff);
        // BtnTween also moves the buff icon to y -1000 under InGameUI, so it starts out of view.
        ui._adsSkillTweenSet = BtnTween(buff);
        ui._adsSkillEffect = Obj("BuffEffect", buff.transform);
        ui._leftSkillIcon = Obj("LeftSkillIcon", o[16].transform);
        ui._screenShotTexture = Make<UITexture>("ScreenShotTexture", panels[8].transform);
        // The four popup buttons sit in PopupYesNo, PopupPause, PopupSkinPrice and PopupTreasure.
        ui._popUpBtn1 = Make<UIButtonMessage>("PopUpBtn1", o[6].transform);
        ui._popUpBtn2 = Make<UIButtonMessage>("PopUpBtn2", o[27].transform);
        ui._popUpBtn3 = Make<UIButtonMessage>("PopUpBtn3", o[40].transform);
        ui._popUpBtn4 = Make<UIButtonMessage>("PopUpBtn4", o[48].transform);
        // DeathTypeMN and MalPungSunMN sit under LobbyPanel, and both are hidden at the end of the
        // build.
        ui._deathTypeMN = Make<DeathTypeMN>("DeathTypeMN", tw[14].transform);
        // The death icons are indexed 0 to 3: DeathBack, DeathFront, DeathRunInto and DeathBigger.
        ui._deathTypeMN._iconList = Objs("", "DeathBack,DeathFront,DeathRunInto,DeathBigger", ui._deathTypeMN.transform); // [3]
        ui._malPungSunMN = Make<MalPungSunMN>("MalPungSunMN", tw[14].transform);
        ui._malPungSunMN._iconList = Objs("MalPungIcon", 3, ui._malPungSunMN.transform);
        // _malList keeps the TweenScale components of MalPung0 and MalPung1.
        ui._malPungSunMN._malList = Objs("MalPung", 2, ui._malPungSunMN.transform).ConvertAll(g => Tw<TweenScale>(g));
        // A single component, under LoadingPanel, is held by both ui._monsterLobby and lobbyOpen.
        var lobbyOpen = ui._monsterLobby = Make<MonsterLobbyOpen>("MonsterLobbyOpen", tw[2].transform);
        lobbyOpen._monsterLoadingList = Objs("LoadingMonster", 3, lobbyOpen.transform);
        lobbyOpen._monsterLoadingList.ForEach(g => { Tw<TweenPosition>(g); g.SetActive(false); });
        // _max of 3 matches the three loading monsters, which start inactive.
        lobbyOpen._max = 3;
        lobbyOpen._timerForOpenLim = 0.5f;
        lobbyOpen.use = true;
        var loading = Make<Loading>("Loading", panels[5].transform);
        // The three loading dots are kept as their position tweens.
        loading._loadingLabel = Objs("LoadingDot", 3, loading.transform).ConvertAll(g => Tw<TweenPosition>(g));
        loading._loadingTimer = 0.3f;
        loading._delayTimer = 0.1f;
        loading._timerLim = 1;
        var store = Make<StoreMN>("StoreMN");
        // Two coin-buy effects go under StoreObj34 and are kept as their scale tweens.
        store._coinBuyPikaEffect = Objs("CoinBuyEffect", 2, o[34].transform).ConvertAll(g => Tw<TweenScale>(g));
        store._coinBuyPica = 0.3f;
        store._coinBuyPicaDelay = 0.1f;
        store._coinPicaTimerLimit = 3;
        for (int i = 0; i < 3; i++)
        {
            // Three maps go under StoreObj41. Map i costs 500 * i gold or i cash, so map 2 is 1000
            // gold or 2 cash. Only map 0 starts purchased.
            var map = Make<MapData>("Map" + i, o[41].transform);
            map.index = i;
            map.purchased = i == 0;
            map.priceForGold = 500 * i;
            map.priceForCash = i;
            map.canPurchaseGold = true;
            monsterUI._mapList.Add(map.gameObject);
        }

        // Where things sit, so that what a player sees (`screen`) follows the scripts' SetActive calls.
        Under(panels[2], o[16]);
        // Under sets transform.parent, and a child is active in the scene only while its parents
        // are. So hiding InGameUI later also hides ContinueBtn, the growth and score labels, the
        // growth fill and the in-game icons.
        Under(o[16], o[49], L[0], L[1], S[0]);
        // Every popup object and the popup message label go under PopupPanel, which starts at
        // alpha 0.
        Under(panels[4], o[6], o[7], o[8], o[17], o[27], o[40], o[45], o[46], o[48], L[13]);
        // The lobby's buttons, arrows and labels go under LobbyPanel, which starts at alpha 0.
        Under(tw[14], o[1], o[2], o[3], o[4], o[5], o[9], o[10], o[11], o[12], o[13], o[14], L[2], L[7], L[8], L[9], L[22]);
        Under(tw[2], L[3]);
        Under(o[1], L[10], S[1]);
        Under(o[3], L[5]);
        Under(o[4], L[11]);
        Under(o[5], L[12]);
        // PurchaseConfirm holds its title label and both the can-purchase and cannot-purchase
        // children.
        Under(popups[1], L[6], popups[2], popups[3]);
        Under(tw[18], L[14]);
        Under(typ2[17], L[15]);
        Under(o[27], L[16], L[17]);
        Under(o[41], L[18], L[19]);
        Under(o[38], L[20]);
        Under(panels[8], L[21]);
        Under(o[46], L[23], L[24], L[25], L[26]);
        Under(o[47], L[27]);
        // Each gift timer label goes under the Wait object of its own group.
        Under(ui._btnGroupGoldTimer[1], L[29]);
        Under(ui._btnGroupRevivalTimer[1], L[30]);
        Under(buff, S[2], S[3]);
        // Hiding comes after every AddComponent, so the components on these objects were added
        // while active and have already run Awake.
        Hide(o[6], o[7], o[8], o[16], o[17], o[25], o[27], o[34], o[35], o[40], o[41], o[45], o[46], o[48], o[49], tw[9], tw[17], tw[21],
            groups[0], groups[1], ui._deathTypeMN.gameObject, ui._malPungSunMN.gameObject);
        Hide(popups.ToArray());

        var tutorial = Make<TutorialMN>("TutorialMN");
        tutorial._tutorialPopup = Objs("", "TutorialDialog,TutorialPopup,TutorialSlide", root); // [2]
        Tw<TweenPosition>(tutorial._tutorialPopup[2]);
        tutorial._dialogLabel = Make<UILabel>("TutorialDialogText", tutorial._tutorialPopup[0].transform);
        var next = Make<UIButtonMessage>("TutorialNextBtn", tutorial._tutorialPopup[0].transform);
        // The next button sends NextBtnClick by message to the TutorialMN object.
        next.target = tutorial.gameObject;
        next.functionName = "NextBtnClick";
        tutorial._tutorialPopupCollider = next.gameObject.AddComponent<BoxCollider>();
        // The tutorial explain box starts inactive under InGameUI.
        tutorial._explainBox = Obj("TutorialExplainBox", o[16].transform, false);
        tutorial._explainLabel = Make<UILabel>("TutorialExplain", tutorial._explainBox.transform);
        // Hiding the dialog also hides the next button and the dialog text made under it.
        Hide(tutorial._tutorialPopup.ToArray());
    }

    /// <summary>
    /// The object is created active and parented first (a null parent leaves it at the scene root),
    /// then deactivated only if asked. A component added later to an inactive object waits for
    /// activation before its Awake runs.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        if (!active) g.SetActive(false);
        return g;
    }

    /// <summary>
    /// The component goes on a fresh active object, so its Awake runs during this call.
    /// </summary>
    static T Make<T>(string name, Transform parent = null) where T : Component => Obj(name, parent).AddComponent<T>();

    // "A,,C": one object a name; an empty name becomes prefix + index.
    static List<GameObject> Objs(string prefix, string names, Transform parent) =>
        names.Split(',').Select((n, i) => Obj(n == "" ? prefix + i : n, parent)).ToList();

    /// <summary>
    /// This makes count objects named prefix0 onward: count - 1 commas split into count empty
    /// names, so 3 gives SkillIcon0 to SkillIcon2. A count of 1 gives one object, prefix0. A count
    /// of 0 throws, because new string rejects -1.
    /// </summary>
    static List<GameObject> Objs(string prefix, int count, Transform parent) => Objs(prefix, new string(',', count - 1), parent);

    /// <summary>
    /// This adds one component per named object and returns them in order. With the empty prefix,
    /// an empty name would leave an object named by its index alone.
    /// </summary>
    static List<T> Widgets<T>(string names, Transform parent) where T : Component => Objs("", names, parent).ConvertAll(g => g.AddComponent<T>());

    /// <summary>
    /// The tweener is added to g and returned so callers can set from, to or duration. Several
    /// kinds can sit on one object, and later GetComponent calls find them by type.
    /// </summary>
    static T Tw<T>(GameObject g) where T : UITweener
    {
        var t = g.AddComponent<T>();
        t.enabled = false;
        return t;
    }

    // A button that slides between _pos1 (away) and _pos2 (shown); it starts away.
    static UIButtonTweenSet BtnTween(GameObject g)
    {
        var b = g.AddComponent<UIButtonTweenSet>();
        b._tweenPos = Tw<TweenPosition>(g);
        // The object itself is also moved to the away spot, 1000 below its parent's origin.
        g.transform.localPosition = b._pos1 = new Vector3(0, -1000, 0);
        return b;
    }

    /// <summary>
    /// The clip is blank, named only.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// T accepts a GameObject or a Component. Any other Object fails the cast and throws.
    /// </summary>
    static Transform T(Object x) => x is GameObject g ? g.transform : ((Component)x).transform;

    /// <summary>
    /// Setting transform.parent keeps each child's world position and recomputes its local position
    /// against the new parent.
    /// </summary>
    static void Under(Object parent, params Object[] children)
    {
        foreach (var c in children) T(c).parent = T(parent);
    }

    /// <summary>
    /// Each object is deactivated, and its children go unseen with it, though their own active
    /// flags stay set.
    /// </summary>
    static void Hide(params GameObject[] objects)
    {
        foreach (var g in objects) g.SetActive(false);
    }
}
