/*
 * Builds a scene's objects in code. Build first runs BuildMenu or BuildGame, which create the
 * components and set their cross references by hand. WireAll then gives every still-null public or
 * [SerializeField] GameObject, Text, Image, Toggle or Slider field a fresh child object.
 * FinishMenu or FinishGame then adjust those generated children. The order is fixed: fields set by
 * hand are non-null and so skipped by WireAll, and the Finish steps use children that only WireAll
 * creates. Make, Add and Set are the shared helpers, and the static LevelScoresApiUrl may be
 * replaced by Program before the first build.
 */
using System;
using System.Linq;
using System.Reflection;
using Assets.Game.Settings;
using Assets.Scripts.BadgesAndQuests;
using Assets.Scripts.LevelScores;
using Assets.STORE;
using Assets._AGame.LevelScores;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the Menu and game scenes from the game's classes, wired as the Unity scenes wire them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program may overwrite this from the environment before any Build, and BuildMenu copies
    /// whatever value it holds into the ExpirienceDatabase.
    /// </summary>
    public static string LevelScoresApiUrl = "http://127.0.0.1:5080";

    /// <summary>
    /// Colours handed to the components' colour fields; Color is a struct, so each assignment gives
    /// the component its own copy.
    /// </summary>
    private static readonly Color Red = new Color(0.8f, 0.2f, 0f);
    private static readonly Color White = new Color(1f, 1f, 1f);
    private static readonly Color Yellow = new Color(1f, 1f, 0f);
    private static readonly Color Green = new Color(0f, 1f, 0f);

    /// <summary>
    /// Builds the named scene; false for a scene that is not here (Store).
    /// </summary>
    public static bool Build(string scene)
    {
        // These GameInfo statics are set on every call, even for a scene name that then returns
        // false.
        GameInfo.GameName = "ZombieSurvival";
        GameInfo.InstalledGameVersion = "1.0";
        GameInfo.PrivacyPolicyUrl = "https://zombie-survival.example/privacy";
        // "Menu" must match exactly, while any name starting with "Game_" (e.g. "Game_Forest")
        // gets the same game build; any other name builds nothing, and Program stops when it sees
        // false.
        if (scene == "Menu")
            BuildMenu();
        else if (scene.StartsWith("Game_"))
            BuildGame();
        else
            return false;
        // Must run after the Build step, so hand-set fields are already non-null and kept, and
        // before the Finish step, which dereferences children that only this call creates.
        WireAll();
        if (scene == "Menu")
            FinishMenu();
        else
            FinishGame();
        return true;
    }

    /// <summary>
    /// Returns whichever object of type T the search yields first, or null when there is none;
    /// Program's RunStep relies on the null to skip its status line outside the game scene.
    /// </summary>
    public static T Find<T>() where T : Object
    {
        return Resources.FindObjectsOfTypeAll<T>().FirstOrDefault();
    }

    /// <summary>
    /// The object is parented before SetActive, so one made with active false under a parent is
    /// inactive from the start; a null parent leaves it at the root.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// The component sits on a new object of its own, so name labels that object, and it is the
    /// path segment Program prints.
    /// </summary>
    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// Reaches instance fields whether public or not, which is how private fields such as
    /// _playerSkills or _terrain get set. If no field has that name, GetField returns null and the
    /// call throws NullReferenceException.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }

    /// <summary>
    /// Gives every unset GameObject, Text, Image, Toggle or Slider field of the scene's scripts a
    /// fresh child object named after the field.
    /// </summary>
    private static void WireAll()
    {
        // Field types are compared for exact equality, so arrays such as GameObject[] and
        // subclasses of these types are never filled.
        Type[] plainTypes = { typeof(GameObject), typeof(Text), typeof(Image), typeof(Toggle), typeof(Slider) };
        // The array is fetched once before the loop, so components added while wiring are not
        // wired in turn.
        foreach (var component in Resources.FindObjectsOfTypeAll<MonoBehaviour>())
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // A field is filled only when it is null and could be set in a Unity scene, that
                // is, it is public or marked [SerializeField].
                if (!plainTypes.Contains(field.FieldType) || field.GetValue(component) != null
                    || (!field.IsPublic && !field.IsDefined(typeof(SerializeField))))
                    continue;
                // The child takes the field's name under the component's object, e.g. TopBarInfo's
                // Level becomes TopBar/Level in Program's printed paths.
                var child = Make(field.Name, component.transform);
                // A GameObject field gets the child itself; any other type gets a new component of
                // exactly that type on the child, which is active.
                field.SetValue(component, field.FieldType == typeof(GameObject) ? child : (object)child.AddComponent(field.FieldType));
            }
        }
    }

    private static void BuildMenu()
    {
        var menu = Add<MenuController>("MenuController");
        var sceneLoaded = Add<SceneLoaded>("SceneLoaded");
        // The database takes the scores URL and both repository components onto its own object, so
        // nothing else has to find them.
        var database = Add<ExpirienceDatabase>("ExpirienceDatabase");
        database.LevelScoresApiUrl = LevelScoresApiUrl;
        database.ExpirienceScoresRepository = database.gameObject.AddComponent<ExpirienceScoresRepository>();
        database.ExpirienceScoresRepositoryForIos = database.gameObject.AddComponent<ExpirienceScoresRepositoryForIos>();

        var topBar = Add<TopBarInfo>("TopBar");
        topBar.RankUpSprite = new Sprite { name = "RankUp" };
        topBar.RankDownSprite = new Sprite { name = "RankDown" };

        var tabs = Add<MenuTabsController>("Tabs");
        var statsTab = Make("StatsTab", tabs.transform);
        // The settings tab starts inactive while statsTab is recorded as CurrentWindowActive, so
        // the menu opens on the stats tab.
        var settings = Add<SettingsController>("SettingsTab", tabs.transform, false);
        settings.Low = Red;
        settings.Medium = Yellow;
        settings.High = Green;
        tabs.StatsTab = statsTab;
        tabs.SettingsTab = settings.gameObject;
        tabs.CurrentWindowActive = statsTab;
        tabs.SettingsController = settings;
        tabs.sceneLoaded = sceneLoaded;

        var skills = Add<PlayerSkillsView>("PlayerSkills", statsTab.transform);
        skills.topBarInfo = topBar;
        skills.StartColor = Red;
        var stats = Add<PlayerStatsView>("PlayerStats", statsTab.transform);
        // RoundStats starts hidden; its skills and stats views are private fields, so Set is used
        // to assign them.
        var roundStats = Add<RoundStats>("RoundStats", statsTab.transform, false);
        roundStats.MoneyEarnedMultiplier = 5;
        roundStats.TopBarInfo = topBar;
        Set(roundStats, "_playerSkills", skills);
        Set(roundStats, "_playerStats", stats);
        tabs.RoundStats = roundStats.gameObject;

        var shortList = Add<ExpirienceRankingListController>("RankingsWindow", statsTab.transform);
        shortList.Db = database;
        shortList.TopBarInfo = topBar;
        shortList.ScoresLabelColor = White;
        shortList.CurrentScoreLabelColor = Yellow;
        // Six rows, named Row1 to Row6, because Rows numbers its rows from 1.
        shortList.Rows = Rows("Row", 6, shortList.transform, topBar);
        tabs.RankingsWindow = shortList.gameObject;
        tabs.BadgesListViewWindow = Make("BadgesListViewWindow", statsTab.transform);
        tabs.QuestsWindow = Make("QuestsWindow", statsTab.transform);
        // Five zombie kills for 50 exp; the same QuestInfo is handed to the location window below
        // as its city-unlock quest.
        var cityQuest = Quest("UnlockCityQuest", QuestType.ZombieKilled, 5, 50, tabs.QuestsWindow.transform);

        // MoreRankingsWindow sits at the root, inactive; each LongList call gives it one inactive
        // panel.
        var moreRankings = Add<MoreRankingsController>("MoreRankingsWindow", null, false);
        var longLists = Make("LongRankings");
        // Each chained assignment stores one list instance in both the tabs and the short list.
        // The third argument names the MoreRankingsController field that receives that list's
        // panel.
        tabs.TopRankings = shortList.TopRankings = LongList("TopRankings", true, "TopRanks", longLists, moreRankings, database, topBar);
        tabs.TopRankingsAlone = shortList.TopRankingsAlone = LongList("TopRankingsAlone", true, "TopRanksAlone", longLists, moreRankings, database, topBar);
        tabs.PlayerRankings = shortList.PlayerRankings = LongList("PlayerRankings", false, "PlayerRanks", longLists, moreRankings, database, topBar);

        var nameWindow = Add<ChooseNameWindowController>("ChooseNameWindow", null, false);
        // The window's own object goes into its ChooseNameWindow field.
        Set(nameWindow, "ChooseNameWindow", nameWindow.gameObject);
        Set(nameWindow, "ExpirienceDatabase", database);

        var popUp = Add<MoneyRewardPopUp>("MoneyRewardPopUp", null, false);
        popUp.rewardWindow = popUp.gameObject;
        popUp.topBarInfo = topBar;
        var dailyReward = Add<DailyReward>("DailyRewardWindow", null, false);
        dailyReward.moneyRewardPopUp = popUp;
        dailyReward.MenuController = menu;
        dailyReward.Reward1Money = 100;
        dailyReward.Reward2Money = 200;
        dailyReward.Reward3Money = 300;
        dailyReward.Reward4Money = 500;
        // The title is a plain child, not a field, so WireAll leaves it alone.
        Add<Text>("Title", dailyReward.transform).text = "DAILY REWARDS";

        var location = Add<ChooseLocationWindowController>("ChooseLocationWindow", null, false);
        location.UnlockCityLocationQuestInfo = cityQuest;

        var deleting = Add<DeleteAccountInProgressController>("DeleteAccountInProgress", null, false);
        deleting.SuccessfulColor = Green;
        deleting.UnSuccessfulColor = Red;
        var profile = Add<PlayerProfileWindowController>("PlayerProfileWindow", null, false);
        profile.TopBarInfo = topBar;
        profile.ExpirienceDatabase = database;
        profile.DeleteAccountInProgressController = deleting;
        profile.ChooseNameWindowController = nameWindow;
        // The confirmation window is made here at the root, inactive, with its question text; the
        // field's spelling must stay as declared for the assignment to compile.
        profile.DeleteAccountConfirmationWidow = Make("DeleteAccountConfirmationWindow", null, false);
        Add<Text>("Question", profile.DeleteAccountConfirmationWidow.transform).text = "Delete your account?";

        // The top bar and menu controller are wired last because they refer to objects created
        // above.
        topBar.MenuTabsController = tabs;
        topBar.ChooseNameWindowController = nameWindow;
        topBar.PlayerProfileWindowController = profile;

        menu.TopBarInfo = topBar;
        menu.MenuTabsController = tabs;
        menu.ChoosePlayerNameWindow = nameWindow;
        // Both fields get the same short-list controller.
        menu.ShortListController = menu.ShortRankings = shortList;
        menu.DailyRewardWindow = dailyReward.gameObject;
        menu.ChooseLocationWindow = location.gameObject;
        menu.MoreRankingsWindow = moreRankings.gameObject;
        menu.SceneLoaded = sceneLoaded;
    }

    /// <summary>
    /// Every field used here (StatsText, GetButton2 to GetButton4, Loading, BackToMenuButton,
    /// CityLocationActiveFrame, RankingArrow, the stats texts) is a child created by WireAll, since
    /// BuildMenu sets none of them.
    /// </summary>
    private static void FinishMenu()
    {
        var tabs = Find<MenuTabsController>();
        tabs.StatsText.text = "STATS";
        tabs.SettingsText.text = "SETTINGS";
        var dailyReward = Find<DailyReward>();
        // Of the four daily-reward buttons, only the first stays active.
        dailyReward.GetButton2.SetActive(false);
        dailyReward.GetButton3.SetActive(false);
        dailyReward.GetButton4.SetActive(false);
        Find<ExpirienceRankingListController>().Loading.SetActive(false);
        Find<DeleteAccountInProgressController>().BackToMenuButton.SetActive(false);
        Find<ChooseLocationWindowController>().CityLocationActiveFrame.SetActive(false);
        var topBar = Find<TopBarInfo>();
        topBar.RankingArrow.gameObject.SetActive(false);
        foreach (var text in new[] { topBar.Level, Find<PlayerSkillsView>().SkillPointsText })
            text.gameObject.AddComponent<Enlarge>();
        var stats = Find<PlayerStatsView>();
        foreach (var text in new[] { stats.ZombieKilled, stats.HeadShot, stats.MelleKills, stats.RoundPlayed })
            text.gameObject.AddComponent<Enlarge>();
    }

    /// <summary>
    /// Names run from name1 to name+count, e.g. Rows("Row", 6, …) gives Row1 to Row6. Each row gets
    /// an inactive RankingArrow image and the shared top bar and colours.
    /// </summary>
    private static ExpirienceScoreRowGui[] Rows(string name, int count, Transform parent, TopBarInfo topBar)
    {
        var rows = new ExpirienceScoreRowGui[count];
        for (int i = 0; i < count; i++)
        {
            rows[i] = Add<ExpirienceScoreRowGui>(name + (i + 1), parent);
            rows[i].TopBarInfo = topBar;
            rows[i].RankingArrow = Add<Image>("RankingArrow", rows[i].transform, false).gameObject;
            rows[i].StartColor = Red;
            rows[i].CurrentRecordColor = Yellow;
            rows[i].NormalRecordColor = White;
        }
        return rows;
    }

    private static ExpirienceRankList LongList(string name, bool isTopRanks, string panelField, GameObject parent,
        MoreRankingsController moreRankings, ExpirienceDatabase database, TopBarInfo topBar)
    {
        // The panel is made inactive under MoreRankingsWindow and stored through Set in the field
        // named panelField, so that name must match a field of MoreRankingsController.
        var panel = Make(panelField, moreRankings.transform, false);
        Set(moreRankings, panelField, panel);
        var list = Add<ExpirienceRankList>(name, parent.transform);
        list.IsTopRanks = isTopRanks;
        list.Database = database;
        list.MoreRankingsController = moreRankings;
        // Fifteen rows, named e.g. TopRankingsRow1 to TopRankingsRow15, go under the panel rather
        // than under the list's own object.
        list.PlayerRankRows = Rows(name + "Row", 15, panel.transform, topBar);
        return list;
    }

    private static QuestInfo Quest(string name, QuestType questType, int parts, int exp, Transform parent)
    {
        // With parent null, as in the game scene, the quest object sits at the root.
        var quest = Add<QuestInfo>(name, parent);
        quest.QuestType = questType;
        quest.Parts = parts;
        quest.Exp = exp;
        return quest;
    }

    /// <summary>
    /// AddZombie, called last, looks up the radar, night vision, shelter and vehicle controller, so
    /// all of them must be created before it.
    /// </summary>
    private static void BuildGame()
    {
        Add<SceneLoaded>("SceneLoaded");
        Add<Ads>("Ads");
        var canvas = Make("Canvas");
        var player = Add<FPSPlayer>("Player");
        player.tag = "Player";
        player.gameObject.AddComponent<CharacterController>();

        var game = Add<GameController>("GameController");
        game.gameObject.AddComponent<AudioSource>();
        game.FpsPlayer = player;
        game.Player = player.transform;
        game.Canvas = canvas;
        // One PlayerWeapons component is stored in both GameController fields.
        game.PlayerWeapons = game.playerWeapons = player.gameObject.AddComponent<PlayerWeapons>();
        // One WeaponBehavior per WeaponType value, in enum order (Axe, Katana, Shotgun, MP5,
        // AK47), each a child of the player.
        game.WeponList = Enum.GetValues(typeof(WeaponType)).Cast<WeaponType>().Select(type => Weapon(type, player.transform)).ToList();
        game.CurrentRoundScoreView = Add<CurrentRoundScoreView>("CurrentRoundScore", canvas.transform);
        game.PlayerBloodOnScreenSystem = Add<PlayerBloodOnScreenSystem>("PlayerBlood", canvas.transform);
        game.OpponentBloodOnScreenSystem = Add<OpponentBloodOnScreenSystem>("OpponentBlood", canvas.transform);
        // Three inactive splats, Blood1 to Blood3, for the opponent blood system to choose from.
        game.OpponentBloodOnScreenSystem.BloodSplats = Enumerable.Range(1, 3).Select(i => Make("Blood" + i, canvas.transform, false)).ToArray();
        game.ExitWindowController = Add<ExitWindowController>("ExitWindow", canvas.transform, false);
        Add<Text>("Question", game.ExitWindowController.transform).text = "Leave the round?";
        game.survivalWindowController = Add<SurviveWindowController>("SurviveWindow", canvas.transform, false);

        Set(Add<RoundStatsController>("RoundStatsController"), "_fpsPlayer", player);
        var messages = Add<MessageWindow>("MessageWindow", canvas.transform);
        // The message window starts hidden until ShowMessage activates it.
        messages.Window = Make("Window", messages.transform, false);
        messages.MessageText = Add<Text>("Message", messages.Window.transform);
        var audio = Add<AudioController>("AudioController");
        audio.gameObject.AddComponent<AudioSource>();
        audio.Fall = new AudioClip { name = "Fall" };
        Add<RadarController>("Radar", canvas.transform);
        Add<NightVisionController>("NightVision");
        var shelter = Add<Shelter>("Shelter");
        shelter.shelterDoor = Make("ShelterDoor", shelter.transform).transform;
        // The door's world position, (30, 0, 30).
        shelter.shelterDoor.position = new Vector3(30, 0, 30);

        // These game-scene quests are separate objects from the menu's UnlockCityQuest; they are
        // five kills for 50 exp, one vehicle entry for 20 and one place reached for 30.
        Add<QuestController>("QuestController").Quests = new[]
        {
            Quest("UnlockCityQuest", QuestType.ZombieKilled, 5, 50, null),
            Quest("EnterCarQuest", QuestType.EnteredVehicle, 1, 20, null),
            Quest("ReachShelterQuest", QuestType.PlaceReached, 1, 30, null)
        };
        // A single badge needing ten headshots and giving 0 exp.
        Add<BadgesController>("BadgesController").Badges = new[] { Quest("HeadHunterBadge", QuestType.HeadShot, 10, 0, null) };
        var carZone = Add<QuestEvent>("CarQuestZone");
        carZone.QuestEventType = QuestType.EnteredVehicle;
        // The shelter zone is a child of the shelter and has DestroyAfter set; the car zone has
        // neither.
        var shelterZone = Add<QuestEvent>("ShelterQuestZone", shelter.transform);
        shelterZone.QuestEventType = QuestType.PlaceReached;
        shelterZone.DestroyAfter = true;

        var car = Add<RCCCarControllerV2>("SUV");
        // The car starts disabled at world x = 10.
        car.enabled = false;
        car.transform.position = new Vector3(10, 0, 0);
        car.gameObject.AddComponent<Rigidbody>();
        Add<CarSmashController>("SmashTrigger", car.transform);
        var vehicle = Add<VehicleController>("VehicleController", canvas.transform);
        vehicle.Car = car;
        vehicle.CloseTheCarEvent = Add<CloseTheCarEvent>("CarArea", car.transform);
        vehicle.FPSPlayer = new[] { player.gameObject };
        vehicle.GetOutTheCarPosition = Make("GetOutPosition", car.transform).transform;
        // The exit point is at world (8, 0, 0), two units short of the car's x = 10.
        vehicle.GetOutTheCarPosition.position = new Vector3(8, 0, 0);
        // The on-foot controls start active and the car controls hidden, so the round begins on
        // foot.
        vehicle.FPSPlayerUIObjects = new[] { Make("FPSControls", canvas.transform) };
        vehicle.CarUIObjects = new[] { Make("CarControls", canvas.transform, false) };
        vehicle.StartColor = Red;
        game.VehicleController = vehicle;

        var terrain = Add<Terrain>("Terrain");
        terrain.treeDistance = 80;
        terrain.detailObjectDistance = 60;
        // GraphicsQualityAdjuster reaches the terrain through its _terrain field, set by
        // reflection.
        Set(Add<GraphicsQualityAdjuster>("GraphicsQualityAdjuster"), "_terrain", terrain);

        // The scene's one zombie, at (0, 0, 8), eight units ahead of the player's origin.
        AddZombie("Zombie", new Vector3(0, 0, 8));
    }

    private static void FinishGame()
    {
        // The buttons, car camera and Fire object hidden here are children made by WireAll; the
        // score label starts at "0".
        var vehicle = Find<VehicleController>();
        foreach (var gameObject in new[] { vehicle.GetIntoTheCarButton, vehicle.GetOutTheCarButton, vehicle.CarCamera, vehicle.Fire })
            gameObject.SetActive(false);
        Find<CurrentRoundScoreView>().PointsText.text = "0";
    }

    private static WeaponBehavior Weapon(WeaponType weaponType, Transform player)
    {
        // Each object is named after its enum value, e.g. "MP5"; the Shotgun gets 8 bullets per
        // clip and every other weapon 30.
        var weapon = Add<WeaponBehavior>(weaponType.ToString(), player);
        weapon.WeaponType = weaponType;
        weapon.bulletsPerClip = weaponType == WeaponType.Shotgun ? 8 : 30;
        return weapon;
    }

    /// <summary>
    /// A zombie as the scene's prefab makes it, with its radar point, light, head and clips.
    /// </summary>
    public static AIControler AddZombie(string name, Vector3 position)
    {
        // The zombie needs RadarController, NightVisionController, Shelter and VehicleController
        // already in the scene; the radar is dereferenced below, so without one this call throws.
        var zombie = Add<AIControler>(name);
        zombie.tag = "Zombie";
        zombie.transform.position = position;
        zombie.gameObject.AddComponent<CharacterController>();
        zombie.gameObject.AddComponent<Animation>();
        zombie.gameObject.AddComponent<AudioSource>();
        zombie.walkAnimationClip = new AnimationClip { name = "walk" };
        zombie.shambleAnimationClip = new AnimationClip { name = "shamble" };
        zombie.crawlAnimationClip = new AnimationClip { name = "crawl" };
        zombie.runningAnimationClip = new AnimationClip { name = "run" };
        zombie.getHitAnimationClip = new AnimationClip { name = "getHit" };
        zombie.attackAnimationClips = new[] { new AnimationClip { name = "attack" } };
        zombie.attackSound = new AudioClip { name = "attack" };
        zombie.walkingSound = new AudioClip { name = "walking" };
        zombie.startRunningSound = new AudioClip { name = "startRunning" };
        zombie.deathSound = new AudioClip { name = "death" };
        zombie.radarController = Find<RadarController>();
        // The radar point is an inactive Image under the radar, named e.g. ZombieRadarPoint.
        zombie.radarPoint = Add<Image>(name + "RadarPoint", zombie.radarController.transform, false);
        zombie.nightVisionLight = Add<Light>("NightVisionLight", zombie.transform);
        zombie.nightVisionController = Find<NightVisionController>();
        zombie.DeathEffect = Make("DeathEffect", zombie.transform, false);
        zombie.shelter = Find<Shelter>();
        zombie.VehiceController = Find<VehicleController>();
        // The head is a 0.3-unit box whose Head component points back at the zombie. It sits 1.7
        // above the given position, so a zombie at (0, 0, 8) has its head at (0, 1.7, 8).
        zombie.ZombieHeadCollider = Add<BoxCollider>("Head", zombie.transform);
        zombie.ZombieHeadCollider.gameObject.AddComponent<Head>().AIControler = zombie;
        zombie.ZombieHeadCollider.size = new Vector3(0.3f, 0.3f, 0.3f);
        zombie.ZombieHeadCollider.transform.position = position + new Vector3(0, 1.7f, 0);
        return zombie;
    }
}
