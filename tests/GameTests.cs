/*
 * Scenario tests for the forest round. Each test loads a fresh Game_Forest scene, drives it by
 * calling game methods, sending trigger messages and stepping frames, then checks hit points, car
 * durability, PlayerPrefs-backed stats and UI state. The accessor properties look their component
 * up again on every use because each Load builds new scene objects. LoadQuiet removes the scene's
 * zombie for tests that its attacks would disturb, and AddZombie places extra zombies at chosen
 * spots. Several assertions pin exact numbers, such as a 25-point zombie hit on the player and a
 * 5-point hit on the car.
 */
using System.Linq;
using Assets;
using Assets.Scripts;
using Assets.Scripts.Player;
using Assets.STORE;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    private static GameController GameCtl { get { return Find<GameController>(); } }
    private static FPSPlayer Player { get { return Find<FPSPlayer>(); } }
    private static Collider PlayerCollider { get { return Player.GetComponent<CharacterController>(); } }
    private static AIControler Zombie { get { return Find<AIControler>(); } }
    private static VehicleController Vehicle { get { return Find<VehicleController>(); } }

    /// <summary>
    /// Destroy only schedules removal, so one frame is run to make the zombie actually disappear
    /// before the test goes on.
    /// </summary>
    private static void LoadQuiet()
    {
        Load("Game_Forest");
        UnityEngine.Object.Destroy(Zombie.gameObject);
        Frames(1);
    }

    private static GameObject Zone(string name)
    {
        // Searches inactive objects too, so a zone that was hidden after use can still be found.
        return Resources.FindObjectsOfTypeAll<QuestEvent>().First(zone => zone.name == name).gameObject;
    }

    [Fact]
    public void G1_TheRoundEquipsWeaponsFromTheInventoryAndGameOverSavesAmmo()
    {
        Inventory.SetAmmoNumberForWepon(WeaponType.AK47, 40);
        Inventory.SetAmmoNumberForWepon(WeaponType.MP5, 20);
        // Bought at price 0, so the Axe is owned; the Shotgun and Katana are never bought and stay
        // unavailable.
        Inventory.PurchuseWepon(WeaponType.Axe, 0);
        Load("Game_Forest");
        var weapons = GameCtl.WeponList.ToDictionary(weapon => weapon.WeaponType);
        Assert.Equal(1, Find<Ads>().ActionsCounter);
        Assert.True(PlayerPrefs.HasKey("BestScore"));
        // Saved counts are split into a full magazine plus spare rounds: the AK47's 40 becomes 30
        // loaded and 10 spare, and the MP5's 20 becomes 20 loaded and 0 spare.
        Assert.Equal(new[] { 30, 10 }, new[] { weapons[WeaponType.AK47].bulletsLeft, weapons[WeaponType.AK47].ammo });
        Assert.Equal(new[] { 20, 0 }, new[] { weapons[WeaponType.MP5].bulletsLeft, weapons[WeaponType.MP5].ammo });
        Assert.True(weapons[WeaponType.AK47].haveWeapon && weapons[WeaponType.Axe].haveWeapon);
        Assert.False(weapons[WeaponType.Shotgun].haveWeapon || weapons[WeaponType.Katana].haveWeapon);

        // GameOver saves loaded plus spare rounds: 30 in the magazine and 4 spare give the 34
        // checked below.
        weapons[WeaponType.AK47].ammo = 4;
        Cursor.visible = false;
        GameCtl.GameOver();
        Assert.Equal(34, Inventory.GetAmmoNumberForWeponType(WeaponType.AK47));
        Assert.True(Cursor.visible);
        Frames(2);
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Find<MenuTabsController>().RoundStats.activeSelf);
    }

    [Fact]
    public void G2_TheZombieChasesAndAttacksThePlayer()
    {
        Load("Game_Forest");
        var zombie = Zombie;
        Assert.True(zombie.radarPoint.gameObject.activeSelf);
        Find<NightVisionController>().SwitchNightVision();
        Frames(1);
        Assert.True(zombie.nightVisionLight.enabled);
        // Steps up to 50 frames until the zombie lands its first hit, which costs 25 points.
        for (int i = 0; i < 50 && Player.hitPoints == 100; i++)
            Frames(1);
        Assert.Equal(75, Player.hitPoints);
        // A squared distance under 3 means the zombie is within about 1.73 units of the player.
        Assert.True((zombie.transform.position - Player.transform.position).sqrMagnitude < 3);
        // The radar marker's vertical position follows the zombie's z coordinate, compared to 3
        // decimal places.
        Assert.Equal(zombie.transform.position.z, zombie.radarPoint.rectTransform.anchoredPosition.y, 3);
    }

    [Fact]
    public void G2_OneHitLockCoversPlayerAndCarHitsFor04Seconds()
    {
        LoadQuiet();
        // The player hit starts the lock. The car hit 0.3 s later is ignored, so durability stays
        // 100, while a hit at 0.5 s lands for 5.
        GameCtl.ZombieHitsPlayer();
        Seconds(0.3f);
        GameCtl.ZombieHitsTheCar();
        Assert.Equal(100, Vehicle.carDurability);
        Seconds(0.2f);
        GameCtl.ZombieHitsTheCar();
        Assert.Equal(95, Vehicle.carDurability);
        Assert.Equal(75, Player.hitPoints);
    }

    [Fact]
    public void G2_AttackAndRunDistancesAreSquared()
    {
        Load("Game_Forest");
        // The scene's own zombie is parked far away at z = 40.
        Zombie.transform.position = new Vector3(0, 0, 40);
        // The placements bracket the thresholds: a zombie at 1.6 units attacks, one at 4.4 runs
        // and one at 4.6 only walks.
        var attacker = Scenes.AddZombie("Attacker", new Vector3(1.6f, 0, 0));
        var runner = Scenes.AddZombie("Runner", new Vector3(0, 0, 4.4f));
        var walker = Scenes.AddZombie("Walker", new Vector3(0, 0, -4.6f));
        Frames(1);
        Assert.Equal(75, Player.hitPoints);
        Assert.True(runner.GetComponent<Animation>().IsPlaying("run"));
        Assert.False(walker.GetComponent<Animation>().IsPlaying("run"));

        // Once the player is in the car, a zombie 1.9 units from the car's position damages it by
        // 5 within half a second.
        Vehicle.GetIntoTheCar();
        attacker.transform.position = Vehicle.Car.transform.position + new Vector3(1.9f, 0, 0);
        Seconds(0.5f);
        Assert.Equal(95, Vehicle.carDurability);
    }

    [Fact]
    public void G2_TheZombieTurnsAwayFromTerrainAndHeadsForTheShelterDoor()
    {
        Load("Game_Forest");
        var zombie = Zombie;
        zombie.transform.position = new Vector3(0, 0, 6);
        var rock = Scenes.Add<BoxCollider>("Rock");
        rock.tag = "Terrian";
        // The rock is 1.5 units from the zombie at z = 6. Within two frames the zombie is avoiding
        // it; 2.1 s later it has stopped avoiding and has moved off x = 0.
        rock.transform.position = new Vector3(0, 1, 4.5f);
        Frames(2);
        Assert.True(zombie.avoidingObject);
        Seconds(2.1f);
        Assert.False(zombie.avoidingObject);
        Assert.NotEqual(0f, zombie.transform.position.x);

        var shelter = Find<Shelter>();
        // Passing the player's collider into the shelter trigger retargets the zombie to the
        // shelter door; leaving the trigger retargets it back to the player.
        shelter.gameObject.SendMessage("OnTriggerEnter", PlayerCollider);
        Frames(1);
        Assert.Same(shelter.shelterDoor, zombie.followObject);
        shelter.gameObject.SendMessage("OnTriggerExit", PlayerCollider);
        Frames(1);
        Assert.Same(Player.transform, zombie.followObject);
    }

    [Fact]
    public void G3_HitsHurtAndAHeadshotKillsAndRegistersTheKillOnce()
    {
        Load("Game_Forest");
        var zombie = Zombie;
        // With one part each, the first kill completes both the first quest and the first badge.
        Game.QuestController.Quests[0].Parts = 1;
        Game.BadgesController.Badges[0].Parts = 1;
        zombie.transform.position = new Vector3(0, 0, 3);
        zombie.movingType = AIControler.MovingType.Walk;
        // A 30-damage body hit leaves health at 70, plays the getHit animation and shows at least
        // one blood splat.
        zombie.Hit(Vector3.zero, 30, new DeathInfo { WeaponType = WeaponType.AK47 });
        Assert.Equal(70, zombie.health);
        Assert.True(zombie.getHitLock && zombie.GetComponent<Animation>().IsPlaying("getHit"));
        Assert.Contains(GameCtl.OpponentBloodOnScreenSystem.BloodSplats, blood => blood.activeSelf);

        // The first 1-damage headshot kills the zombie. The second must not count again, so the
        // kill and headshot counters both stay at 1.
        zombie.Hit(Vector3.zero, 1, new DeathInfo { WasHeadShot = true, WeaponType = WeaponType.AK47 });
        zombie.Hit(Vector3.zero, 1, new DeathInfo { WasHeadShot = true, WeaponType = WeaponType.AK47 });
        Assert.Equal(1, PlayerStatsPrefs.ZombiesKilledInRound);
        Assert.Equal(1, PlayerStatsPrefs.HeadshotsScoredInRound);
        Assert.True(Game.QuestController.Quests[0].IsCompleted && Game.BadgesController.Badges[0].IsCompleted);
        Assert.Equal(50, PlayerStatsPrefs.RoundsQuestExp);
        Assert.Equal("1", Find<CurrentRoundScoreView>().PointsText.text);
        Assert.True(zombie.DeathEffect.activeSelf);
        Frames(1);
        // A frame later the radar marker is destroyed; the zombie object itself is gone within 3
        // s.
        Assert.False(zombie.radarPoint);
        Seconds(3);
        Assert.False(zombie);
    }

    [Fact]
    public void G3_NonZombieKindsRunAfterAHit()
    {
        LoadQuiet();
        // Placed at z = 30 and set to the Runner kind, it does not run until it is hit, and it
        // runs within 0.6 s after the hit.
        var runner = Scenes.AddZombie("Runner", new Vector3(0, 0, 30));
        runner.ZombieType = ZombieType.Runner;
        Frames(2);
        Assert.False(runner.GetComponent<Animation>().IsPlaying("run"));
        runner.Hit(Vector3.zero, 10, new DeathInfo());
        Seconds(0.6f);
        Assert.True(runner.GetComponent<Animation>().IsPlaying("run"));
    }

    [Fact]
    public void G4_GettingInAndOutSwapsPlayerAndCarAndAWreckOffersNoWayIn()
    {
        LoadQuiet();
        var vehicle = Vehicle;
        var area = vehicle.CloseTheCarEvent.gameObject;
        // Entering the car area offers the get-in button. Clicking it hides the player and the
        // player's UI, and activates the car, the car's UI and the car camera.
        area.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.True(vehicle.GetIntoTheCarButton.activeSelf);
        vehicle.GetIntoTheCarButtonClicked();
        Assert.False(Player.gameObject.activeSelf || vehicle.FPSPlayerUIObjects[0].activeSelf || vehicle.GetIntoTheCarButton.activeSelf);
        Assert.True(vehicle.CarUIObjects[0].activeSelf && vehicle.CarCamera.activeSelf && vehicle.Car.enabled && vehicle.GetOutTheCarButton.activeSelf);
        Assert.Same(vehicle.Car.transform, GameCtl.Player);
        // Rigidbody drag is 0 while the car is driven and 10 after the player leaves.
        Assert.Equal(0, vehicle.Car.GetComponent<Rigidbody>().drag);
        vehicle.GetOutTheCarButtonClicked();
        Assert.True(Player.gameObject.activeSelf);
        Assert.Equal(vehicle.GetOutTheCarPosition.position, Player.transform.position);
        Assert.Same(Player.transform, GameCtl.Player);
        Assert.Equal(10, vehicle.Car.GetComponent<Rigidbody>().drag);

        vehicle.ApplyDamage(30);
        // After 30 damage the bar is 70 × 19.5 = 1365 wide, and its green component is 0.2 +
        // 70/130 ≈ 0.738.
        Assert.Equal(70 * 19.5f, vehicle.CarDurablility.rectTransform.sizeDelta.x);
        Assert.Equal(0.2f + 70 / 130f, vehicle.CarDurablility.color.g, 4);
        vehicle.GetIntoTheCar();
        // The remaining 70 wrecks the car: the player is put out, the fire shows, and re-entering
        // the area no longer offers the button.
        vehicle.ApplyDamage(70);
        Assert.False(vehicle.isPlayerInCar);
        Assert.True(Player.gameObject.activeSelf && vehicle.Fire.activeSelf);
        area.SendMessage("OnTriggerExit", PlayerCollider);
        area.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.False(vehicle.GetIntoTheCarButton.activeSelf);
    }

    [Fact]
    public void G5_AZombieTouchingTheCarDiesAsACarKill()
    {
        Load("Game_Forest");
        var zombie = Zombie;
        // Touching the car-smash trigger kills the zombie as a round kill and costs the car 2
        // durability, taking it from 100 to 98.
        Find<CarSmashController>().gameObject.SendMessage("OnTriggerEnter", zombie.GetComponent<CharacterController>());
        Assert.Equal(1, PlayerStatsPrefs.ZombiesKilledInRound);
        Assert.Equal(98, Vehicle.carDurability);

        Vehicle.carDurability = 2;
        Vehicle.CloseTheCarEvent.gameObject.SendMessage("OnTriggerEnter", PlayerCollider);
        Player.transform.position = new Vector3(5, 0, 5);
        // Wrecking the car while the player stands outside leaves the player where they are. It
        // also hides the button even though the player is inside the area.
        Vehicle.ApplyDamage(2);
        Assert.Equal(new Vector3(5, 0, 5), Player.transform.position);
        Assert.True(Vehicle.Fire.activeSelf);
        Assert.False(Vehicle.GetIntoTheCarButton.activeSelf);
        // The killed zombie's controller is disabled at once, and the object is gone within 3 s.
        Assert.False(zombie.GetComponent<CharacterController>().enabled);
        Seconds(3);
        Assert.False(zombie);
    }

    [Fact]
    public void G6_KillsAreCountedAndTheFifthAloneMakesZombiesStronger()
    {
        PlayerSkillsPrefs.AttackResistance = 20;
        // The preset 9 does not carry into the round: after the seven kills below, the counter
        // reads 7.
        PlayerStatsPrefs.ZombiesKilledInRound = 9;
        LoadQuiet();
        var stats = Game.RoundStatsController;
        var message = Find<MessageWindow>();
        for (int i = 0; i < 4; i++)
            stats.RegisterZombieKilled(new DeathInfo { WeaponType = WeaponType.AK47 });
        Assert.False(message.Window.activeSelf);
        // Only the fifth kill shows the warning and sets the player's hit points and maximum to
        // 70; the sixth and seventh kills leave hit points at 10.
        stats.RegisterZombieKilled(new DeathInfo { WeaponType = WeaponType.AK47, WasHeadShot = true });
        Assert.True(message.Window.activeSelf);
        Assert.Equal("ZOMBIES ARE GETTING STRONGER!", message.MessageText.text);
        Assert.Equal(new[] { 70f, 70f }, new[] { Player.hitPoints, Player.maximumHitPoints });

        Player.hitPoints = 10;
        stats.RegisterZombieKilled(new DeathInfo { WeaponType = WeaponType.Axe, WasHeadShot = true });
        stats.RegisterZombieKilled(new DeathInfo { WeaponType = WeaponType.Katana });
        Assert.Equal(10, Player.hitPoints);
        // The Axe headshot counts as a melee kill but not as a headshot, giving 7 kills, 1
        // headshot and 2 melee kills.
        Assert.Equal(new[] { 7, 1, 2 }, new[] { PlayerStatsPrefs.ZombiesKilledInRound, PlayerStatsPrefs.HeadshotsScoredInRound, PlayerStatsPrefs.MelleKillsInRound });
        // The warning window closes by 3.1 s.
        Seconds(3.1f);
        Assert.False(message.Window.activeSelf);
    }

    [Fact]
    public void G7_QuestZonesCompleteTheirQuestsAndAUsedZoneStaysGone()
    {
        LoadQuiet();
        var suv = Scenes.Add<BoxCollider>("SUV_exterior");
        suv.tag = "Player";
        // A collider tagged Player but named SUV_exterior earns nothing; only the player's own
        // collider completes the car quest, for 20 xp.
        Zone("CarQuestZone").SendMessage("OnTriggerEnter", suv);
        Assert.Equal(0, PlayerStatsPrefs.RoundsQuestExp);
        Zone("CarQuestZone").SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(20, PlayerStatsPrefs.RoundsQuestExp);
        Assert.Equal("QUEST COMPLETED! +20 xp", Find<MessageWindow>().MessageText.text);

        var shelterZone = Zone("ShelterQuestZone");
        // The shelter quest adds 30 more, making 50. The used zone is destroyed a frame later and
        // stays inactive after the scene is reloaded.
        shelterZone.SendMessage("OnTriggerEnter", PlayerCollider);
        Assert.Equal(50, PlayerStatsPrefs.RoundsQuestExp);
        Frames(1);
        Assert.False(shelterZone);
        Load("Game_Forest");
        Assert.False(Zone("ShelterQuestZone").activeSelf);
    }

    [Fact]
    public void G8_DeathPlaysTheFallSoundThenEndsTheRound()
    {
        LoadQuiet();
        var audio = Find<AudioController>();
        // The fall sound starts between 0.9 s and 1.1 s after the lethal damage, and the menu is
        // loaded by 2.1 s.
        Player.ApplyDamage(100);
        Seconds(0.9f);
        Assert.False(audio.GetComponent<AudioSource>().isPlaying);
        Seconds(0.2f);
        Assert.True(audio.GetComponent<AudioSource>().isPlaying);
        Assert.Same(audio.Fall, audio.GetComponent<AudioSource>().clip);
        Assert.Equal("Game_Forest", Application.loadedLevelName);
        Seconds(1);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void G9_TheExitWindowEndsTheRoundOrCloses()
    {
        LoadQuiet();
        var exit = GameCtl.ExitWindowController;
        // Cancelling hides the window; confirming stops the round and loads the menu a frame
        // later.
        GameCtl.ShowExitWindow();
        Assert.True(exit.gameObject.activeSelf);
        exit.ExitCancelled();
        Assert.False(exit.gameObject.activeSelf);
        GameCtl.ShowExitWindow();
        exit.ExitConfirmed();
        Assert.False(GameCtl.IsGameRunning);
        Frames(1);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void G10_OnlyLowQualityThinsTheTerrain()
    {
        // Low quality sets tree cross-fade to 7, tree distance to 20 and detail distance to 0;
        // High gives a tree distance of 80 and a detail distance of 60.
        PlayerSettingsPrefs.GraphicsQuality = "Low";
        Load("Game_Forest");
        var terrain = Find<Terrain>();
        Assert.Equal(new[] { 7f, 20f, 0f }, new[] { terrain.treeCrossFadeLength, terrain.treeDistance, terrain.detailObjectDistance });
        PlayerSettingsPrefs.GraphicsQuality = "High";
        Load("Game_Forest");
        Assert.Equal(new[] { 80f, 60f }, new[] { Find<Terrain>().treeDistance, Find<Terrain>().detailObjectDistance });
    }

    [Fact]
    public void G11_PurchasesChargeMoneyAndAddTheWeaponOrItsAmmo()
    {
        // 500 minus 200 for the Katana and 100 for each ammo pack leaves 100; two 30-round packs
        // give 60 rounds.
        Inventory.Money = 500;
        Inventory.PurchuseWepon(WeaponType.Katana, 200);
        Inventory.PurchuseAmmo(WeaponType.AK47, 100, 30);
        Inventory.PurchuseAmmo(WeaponType.AK47, 100, 30);
        Assert.True(Inventory.ContainsWepon(WeaponType.Katana));
        Assert.False(Inventory.ContainsWepon(WeaponType.Axe));
        Assert.Equal(60, Inventory.GetAmmoNumberForWeponType(WeaponType.AK47));
        Assert.Equal(100, Inventory.Money);
    }

    [Fact]
    public void G12_TheRagdollPoseIsCopiedOntoSameNamedChildren()
    {
        var zombie = new GameObject("Zombie").AddComponent<AIControler>();
        var source = Bone("Source", null, new Vector3(1, 0, 0), 10);
        var sourceHips = Bone("Hips", source, new Vector3(1, 2, 3), 30);
        Bone("Spine", sourceHips, new Vector3(4, 5, 6), 60);
        var target = Bone("Target", null, Vector3.zero, 0);
        var targetSpine = Bone("Spine", Bone("Hips", target, Vector3.zero, 0), Vector3.zero, 0);
        var other = Bone("Other", target, new Vector3(7, 7, 7), 0);
        // Position and rotation are copied from the source onto target children matched by name
        // down the tree. Other has no counterpart in the source, so it keeps its position.
        zombie.CopyTransformsRecurse(source, target.gameObject, Vector3.up);
        Assert.Equal(source.position, target.position);
        Assert.Equal(sourceHips.rotation, target.Find("Hips").rotation);
        Assert.Equal(new Vector3(4, 5, 6), targetSpine.position);
        Assert.Equal(new Vector3(7, 7, 7), other.position);
    }

    private static Transform Bone(string name, Transform parent, Vector3 position, float yaw)
    {
        // Each bone gets a world position and a yaw in degrees about the up axis.
        var bone = Scenes.Make(name, parent).transform;
        bone.position = position;
        bone.rotation = Quaternion.AngleAxis(yaw, Vector3.up);
        return bone;
    }
}
