/*
 * Checks the city scene: progress loaded from preferences, movement and health, creature spawning,
 * dumpsters, boxes, keys, shops, saving, cameras, menus and difficulty. City opens the menu scene
 * on a fresh data folder and presses Play, and Walk steers the player with the movement stick.
 * Seeds fix the creature and item layout, so fixed turn and run times reach known spots.
 * Preferences written before a scene loads set the starting state, and p.Pref reads what the game
 * saved. Several tests reopen the city on the same data folder to check that progress carried
 * over.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CityTests
{
    /// <summary>The City, opened by the menu's Play on the progress that a first launch saved.</summary>
    public static Play City(int seed = 1, System.Action before = null, string data = null)
    {
        data ??= new Play().data;
        before?.Invoke();
        Play p = new Play("Marquesina", seed, data);
        p.Run("click Btn_Play", "wait 2.1");
        return p;
    }

    /// <summary>Turns the player (100 degrees a second), then runs (10 units a second).</summary>
    public static string Walk(Play p, float turn, float run, float side = 1) =>
        p.Run($"stick MoveStick {side} 0", $"wait {turn}", "stick MoveStick 0 1", $"wait {run}", "stick MoveStick 0 0", "wait 0.1");

    static ManagerCity Mc => Play.Get<ManagerCity>("Code");
    static PlayerController Player => Play.Get<PlayerController>("Player");

    [Fact]
    public void TheCityStartsFromTheSavedProgress()
    {
        // Progress is written before the City scene itself loads, skipping the menu, so these
        // values are what it starts from.
        string data = new Play().data;
        PlayerPrefs.SetInt("skin", 1); PlayerPrefs.SetInt("CubemonUnlocked2", 1); PlayerPrefs.SetInt("TotalHunter", 4); PlayerPrefs.SetInt("Music", 0);
        Play p = new Play("City", 1, data);
        p.Run("wait 0.1");
        // With CubemonUnlocked2 saved, one of four creatures counts as caught and Pixie's button
        // is enabled; saved hunter, music and skin values show as well.
        Assert.Equal(("X 10", "$50", "Hunter\n4", "Catched\n1/4"), (Play.Text("TextKey"), Play.Text("TextCash"), Play.Text("HunterText"), Play.Text("CatchedText")));
        Assert.Equal(new[] { 10, 1, 1, 1 }, Mc.cantPokeball);
        Assert.Equal(new[] { 3, 3, 3, 3, 3, 0 }, Mc.cantItems);
        Assert.True(Play.Get<Button>("Pixie").interactable);
        Assert.False(Play.Get<AudioSource>("CityMusic").isPlaying);
        Assert.NotNull(Play.Obj("Ranger(Clone)"));
        Assert.Equal(Vector3.zero, Play.Obj("Player").transform.position);
        Assert.True(Play.Obj("Btn_Save").activeSelf);
        Assert.Equal(1, Mc.contPixEnPantalla);
        Assert.True(Play.Obj("PanelTutorial").activeSelf);
        Assert.Equal(4, Play.Get<CubemonData>("Code").dato5.Length);
    }

    [Fact]
    public void TheTutorialPagesGoOnWrapAndClose()
    {
        Play p = City();
        Assert.False(Play.Obj("Btn_CloseTutorial").activeSelf);
        p.Run("click Btn_NextTutorial");
        Assert.Equal("Stand in front of a cubemon and catch it", Play.Text("TutorialText"));
        // One click showed this page and three more show it again, so the pages wrap in a cycle of
        // three.
        p.Run("click Btn_NextTutorial", "click Btn_NextTutorial", "click Btn_NextTutorial");
        Assert.Equal("Stand in front of a cubemon and catch it", Play.Text("TutorialText"));
        p.Run("click Btn_CloseTutorial");
        Assert.False(Play.Obj("PanelTutorial").activeSelf);
        Assert.Equal("1", p.Pref("TotalTime"));
        // Reopening on the same data folder must not show the tutorial again.
        City(1, null, p.data);
        Assert.False(Play.Obj("PanelTutorial").activeSelf);
    }

    [Fact]
    public void WalkingRunningAndWaterDrainHealthAndStandingStillHeals()
    {
        Play p = City();
        // A stick at 0.3 moves 1.5 units in a second and costs 0.5 health; at full stick the
        // player covers 10 units (1.5 to 11.5) and loses 1.
        p.Run("stick MoveStick 0 0.3", "wait 1");
        Assert.Equal(1.5, Play.Obj("Player").transform.position.z, 1);
        Assert.Equal(99.5, Player.curHealth, 1);
        Assert.Equal("Walk", Player.sound.clip.name);
        p.Run("stick MoveStick 0 1", "wait 1");
        Assert.Equal(11.5, Play.Obj("Player").transform.position.z, 1);
        Assert.Equal(98.5, Player.curHealth, 1);
        Assert.Equal("Run", Player.sound.clip.name);
        // Health 98.5 out of 100 gives a fill near 0.985.
        Assert.InRange(Play.Get<Image>("ImageHealth").fillAmount, 0.98, 0.99);
        // Standing still heals 1 a second (98.5 to 99.5) and stops the steps sound; two more
        // seconds stop at the cap of 100.
        p.Run("stick MoveStick 0 0", "wait 1");
        Assert.Equal(99.5, Player.curHealth, 1);
        Assert.False(Player.sound.isPlaying);
        p.Run("wait 2");
        Assert.Equal(100, Player.curHealth, 1);
        // Turning 180 degrees and running 23 units reaches water, where half a second of running
        // costs 4 health and standing does not heal.
        Walk(p, 1.8f, 2.3f);
        Assert.True(Player.inWater);
        Assert.Equal("Water", Player.sound.clip.name);
        float before = Player.curHealth;
        p.Run("stick MoveStick 0 1", "wait 0.5");
        Assert.Equal(before - 4, Player.curHealth, 0);
        p.Run("stick MoveStick 0 0", "wait 1");
        Assert.Equal(before - 4, Player.curHealth, 0);
    }

    [Fact]
    public void WeakPlayersCrawlAndDieWhenHealthRunsOut()
    {
        Play p = City();
        // At 10 health, full stick covers only 2.5 units a second and costs 0.25 health.
        Player.curHealth = 10;
        p.Run("stick MoveStick 0 1", "wait 1");
        Assert.Equal(2.5, Play.Obj("Player").transform.position.z, 1);
        Assert.Equal(9.75, Player.curHealth, 1);
        // At 0.5 health the player dies within 1.2 s; leaving without saving returns to the menu
        // without writing Item5.
        Player.curHealth = 0.5f;
        p.Run("wait 1.2");
        Assert.True(Play.Obj("PanelDead").activeSelf);
        Assert.Equal("Dead", Player.sound.clip.name);
        p.Run("wait 1");
        Assert.False(Player.sound.isPlaying);
        p.Run("click Btn_DeadNotSave", "wait 0.1");
        Assert.Equal("Marquesina", Play.Scene);
        Assert.Null(p.Pref("Item5"));
    }

    [Fact]
    public void TheDeadZoneKillsAtTheNextCollisionAndAVideoSavesTheProgress()
    {
        Play p = City();
        // Turning around and running 11 units stops short of the dead zone; running 2.4 s further
        // and waiting lets the next collision kill the player.
        Walk(p, 1.8f, 1.1f);
        Assert.False(Player.isDown);
        p.Run("stick MoveStick 0 1", "wait 2.4", "stick MoveStick 0 0", "wait 1.2");
        Assert.True(Player.isDown);
        Assert.True(Play.Obj("PanelDead").activeSelf);
        Mc.cantCash = 77;
        // Saving by video turns the panel black after 1 s, then returns to the menu with the cash
        // of 77 saved.
        p.Run("click Btn_DeadSave", "wait 1");
        Assert.Equal(new Color(0, 0, 0, 1), Play.Get<Image>("PanelVideo").color);
        p.Run("wait 1.2");
        Assert.Equal("Marquesina", Play.Scene);
        Assert.Equal("77", p.Pref("Cash"));
    }

    [Fact]
    public void TheCameraStickOrbitsTheCamera()
    {
        Play p = City();
        Vector3 before = Play.Obj("CityCamera").transform.position;
        p.Run("stick CameraStick 3 0", "wait 0.5");
        // Stick input of 3 is clamped to 1, and releasing the stick resets it to 0.
        Assert.Equal((1f, 0f), (Play.Get<Joystick>("CameraStick").horizontal, Play.Get<Joystick>("CameraStick").vertical));
        p.Run("stick CameraStick 0 0");
        Assert.Equal(0, Play.Get<Joystick>("CameraStick").horizontal);
        Assert.True(Play.Get<CamaraOrbital>("CityCamera").currentX < -50);
        Assert.NotEqual(before, Play.Obj("CityCamera").transform.position);
        // Orbiting keeps the camera 5 units from the player, to one decimal.
        Assert.Equal(5, (Play.Obj("CityCamera").transform.position - Play.Obj("Player").transform.position).magnitude, 1);
    }

    [Fact]
    public void CreaturesComeUpToTheCapAndLeaveAfterTheirLifetime()
    {
        Play p = City();
        int most = 0;
        // Forty rounds of 5 s give the spawner 200 s; setting every creature's time to 1000 each
        // round keeps them all, so the count can only climb.
        for (int i = 0; i < 40; i++)
        {
            p.Run("wait 5");
            foreach (Pixelmon c in Engine.objects.Select(o => o.GetComponent<Pixelmon>()).Where(x => x != null)) c.time = 1000;
            most = System.Math.Max(most, Mc.contPixEnPantalla);
        }
        // The cap is 5 creatures, each holding one spawn point.
        Assert.Equal(5, most);
        Assert.Equal(5, Mc.pointsInUse.Count(b => b));
        Pixelmon first = Engine.objects.Select(o => o.GetComponent<Pixelmon>()).First(x => x != null);
        // A time of 0.01 makes that creature leave within 0.1 s and frees its point: 5 points in
        // use become 4.
        first.time = 0.01f;
        p.Run("wait 0.1");
        Assert.Equal(4, Mc.pointsInUse.Count(b => b));
        Assert.False(Mc.pointsInUse[first.numPoint]);
    }

    [Fact]
    public void DumpstersGiveTheirItemAfterTheSearchOrSayTheyAreEmpty()
    {
        Play p = City(2);
        Walk(p, 0.9f, 0.7f);
        Assert.False(Play.Get<Image>("Btn_OpenBox").enabled || Play.Get<Image>("WithKeyBox").enabled);
        // A single listener shows the button is not wired twice.
        Assert.Single(Play.Get<Button>("Btn_CheckDumpster").onClick.listeners);
        p.Run("click Btn_CheckDumpster");
        Assert.Equal("Garbage", Mc.audioItem.clip.name);
        // A second click while searching is refused, since the button is hidden; after 1.3 s this
        // dumpster says it is empty.
        Assert.Contains("hidden", p.Run("click Btn_CheckDumpster"));
        p.Run("wait 1.3");
        Assert.True(Play.Get<Text>("TxtEmpty").enabled);
        // The next dumpster gives its item: the total of items, balls, keys and cash rises once
        // the search is over.
        Walk(p, 0.9f, 2.95f);
        int[] items = Mc.cantItems.ToArray(), balls = Mc.cantPokeball.ToArray();
        int keys = Mc.cantKey, cash = Mc.cantCash;
        p.Run("click Btn_CheckDumpster", "wait 1.2");
        Assert.False(Play.Get<Text>("TxtEmpty").enabled);
        p.Run("wait 1.5");
        Assert.True(Mc.cantItems.Sum() + Mc.cantPokeball.Sum() + Mc.cantKey + Mc.cantCash > items.Sum() + balls.Sum() + keys + cash);
    }

    [Fact]
    public void ABoxTakesAKeyZoomsTheCameraAndGivesBothGifts()
    {
        Play p = City(1);
        Walk(p, 0.9f, 1.85f);
        Assert.True(Play.Get<Image>("Btn_OpenBox").enabled);
        // The single listener shows Btn_OpenBox is wired once, and the box holds 2 gifts.
        Assert.Single(Play.Get<Button>("Btn_OpenBox").onClick.listeners);
        int gifts = Play.Obj("MetalBox(Clone)").GetComponentsInChildren<Gift>().Length;
        Assert.Equal(2, gifts);
        int before = Mc.cantKey + Mc.cantCash + Mc.cantPokeball.Sum() + Mc.cantItems.Sum();
        p.Run("click Btn_OpenBox", "wait 0.1");
        Assert.True(Mc.zoomCamera.enabled);
        // The zoom camera aims at the box's target, (20, 0, 0), within 0.01 on the unit vectors.
        Assert.Equal(new Vector3(20, 0, 0), Player.target);
        Vector3 look = Play.Obj("ZoomCamera").transform.forward, toBox = (Player.target - Play.Obj("ZoomCamera").transform.position).normalized;
        Assert.True((look - toBox).magnitude < 0.01f);
        p.Run("wait 1");
        Assert.False(Mc.zoomCamera.enabled);
        p.Run("wait 0.3");
        // The key is spent 1.3 s after opening: 10 becomes 9.
        Assert.Equal(9, Mc.cantKey);
        p.Run("wait 4");
        Assert.Empty(Play.Obj("MetalBox(Clone)").GetComponentsInChildren<Gift>());
        // With one key spent, a total of at least before + 1 means the gifts added at least 2.
        Assert.True(Mc.cantKey + Mc.cantCash + Mc.cantPokeball.Sum() + Mc.cantItems.Sum() >= before + 1);
    }

    [Fact]
    public void WithoutAKeyABoxAndTheOfficeShowTheNoKeyMessage()
    {
        // With no keys, the box shows the key message instead of its button, and the office
        // ignores clicks.
        Play p = City(1, () => PlayerPrefs.SetInt("Keys", 0));
        Walk(p, 0.9f, 1.85f);
        Assert.True(Play.Get<Text>("MsjKeyText").enabled);
        Assert.False(Play.Get<Image>("Btn_OpenBox").enabled);
        Walk(p, 1.8f, 2.75f);
        Assert.True(Play.Get<Text>("MsjKeyText").enabled);
        Assert.Contains("ignored", p.Run("click Btn_Office"));
    }

    [Fact]
    public void TheOfficeTakesThePlayerUpForAKeyAndBringsHimDown()
    {
        Play p = City();
        // Side -1 turns the other way, towards the office.
        Walk(p, 0.9f, 0.85f, -1);
        Assert.True(Play.Get<Image>("WithKey").enabled);
        Assert.Single(Play.Get<Button>("Btn_Office").onClick.listeners);
        p.Run("click Btn_Office", "wait 0.1");
        // Going up costs one key (10 to 9) and lifts the player to height 10; coming down lowers
        // him to 0 for free.
        Assert.Equal(10, Play.Obj("Player").transform.position.y, 1);
        Assert.Equal(9, Mc.cantKey);
        p.Run("click Btn_Office");
        Assert.Equal(0, Play.Obj("Player").transform.position.y, 1);
        Assert.Equal(9, Mc.cantKey);
    }

    [Fact]
    public void TheSlidingDoorOpensFromTheButtonInFrontOfIt()
    {
        Play p = City();
        // From the start the button is hidden.
        Assert.Contains("hidden", p.Run("click Btn_Open"));
        // Running 20 units ahead, then turning around and running 10 back leaves the button
        // hidden; turning again and running 10 returns to where the first run ended, facing ahead,
        // where it works.
        p.Run("stick MoveStick 0 1", "wait 2", "stick MoveStick 0 0", "wait 0.1");
        Walk(p, 1.8f, 1);
        Assert.Contains("hidden", p.Run("click Btn_Open", "wait 2"));
        Assert.Equal(0, Play.Obj("DoorSlab").transform.position.x, 1);
        Walk(p, 1.8f, 1);
        p.Run("click Btn_Open", "wait 2");
        // The slab slides from x 0 to x 3, and the button disappears.
        Assert.Equal(3, Play.Obj("DoorSlab").transform.position.x, 1);
        Assert.False(Play.Get<Image>("Btn_Open").enabled);
    }

    [Fact]
    public void TheEnergyPickupGivesADrinkAndGoes()
    {
        Play p = City();
        Walk(p, 0.9f, 1.85f, -1);
        Assert.True(Play.Obj("TxtEnergyDrink").activeSelf);
        p.Run("wait 1.5");
        // Within 1.5 s of reaching it, the pickup adds one drink to slot 5, which started at 0,
        // and is destroyed.
        Assert.Equal(1, Mc.cantItems[5]);
        Assert.Null(Play.Obj("Energy"));
        Assert.False(Play.Obj("TxtEnergyDrink").activeSelf);
    }

    [Fact]
    public void ABagUnlocksItsCharacterAtTheNextSave()
    {
        Play p = City();
        Walk(p, 0.9f, 2.65f, -1);
        Assert.True(Play.Obj("PanelPlayerUnlocked").activeSelf);
        Assert.Equal("BagRed", Play.Get<Image>("Btn_OpenBag").sprite.name);
        p.Run("click Btn_OpenBag");
        Assert.Equal(("Unlocked!", "Ninja"), (Play.Text("TxtPanelPlayerUnlocked"), Play.Text("TxtPlayersName")));
        p.Run("click Btn_ClosePanelPlayerUnlocked");
        Assert.False(Play.Obj("PanelPlayerUnlocked").activeSelf);
        // Turning around and running the same 26.5 units brings the player back to the start,
        // where Btn_Save is shown.
        Walk(p, 1.8f, 2.65f, -1);
        p.Run("click Btn_Save", "wait 0.1");
        Assert.Equal("Marquesina", Play.Scene);
        // A white skin material shows the character is unlocked on the menu; the city then keeps
        // Bag1 and drops Bag0.
        Assert.Equal(Color.white, Play.Get<SkinnedMeshRenderer>("NinjaSkin").material.color);
        p.Run("click Btn_Play", "wait 2.1");
        Assert.Null(Play.Obj("Bag0"));
        Assert.NotNull(Play.Obj("Bag1"));
    }

    [Fact]
    public void FoodFromTheSideMenuHealsUpTo100AndEmptyFoodIsDisabled()
    {
        Play p = City();
        Player.curHealth = 50;
        p.Run("click Btn_MenuLateral", "wait 0.1");
        Assert.True(Mc.lateralShow);
        p.Run("click Btn_Banana");
        // A banana heals 12 (50 to 62) and spends one of the 3 starting bananas; using food also
        // closes the side menu.
        Assert.Equal(62, Player.curHealth, 0);
        Assert.Equal(2, Mc.cantItems[4]);
        Assert.False(Mc.lateralShow);
        Player.curHealth = 95;
        p.Run("click Btn_MenuLateral", "click Btn_Burger");
        // A burger at 95 stops at the cap of 100.
        Assert.Equal(100, Player.curHealth, 0);
        // Slot 5 starts at 0 drinks, so the drink button is disabled and black.
        Assert.Contains("not interactable", p.Run("click Btn_MenuLateral", "click Btn_Drink"));
        Assert.Equal(new Color(0, 0, 0, 1), Play.Get<Image>("Btn_Drink").color);
    }

    [Fact]
    public void TheDrinkMachineSellsADrinkFor200()
    {
        Play p = City();
        Assert.False(Play.Obj("Btn_DrinkMachine").activeSelf);
        Walk(p, 0.9f, 2.75f);
        p.Run("click Btn_DrinkMachine");
        // The machine's button is disabled at the starting $50.
        Assert.False(Play.Get<Button>("Btn_BuyDrink").interactable);
        Mc.cantCash = 250;
        p.Run("click Btn_CloseDrink", "click Btn_DrinkMachine", "click Btn_BuyDrink", "wait 1");
        // $250 minus the $200 price leaves $50, and slot 5 goes from 0 to 1.
        Assert.Equal((50, 1), (Mc.cantCash, Mc.cantItems[5]));
    }

    [Fact]
    public void TheAtmOpensAfterItsSoundAndItsVideoAdds500()
    {
        Play p = City();
        p.Run("click Btn_Cash");
        Assert.True(Mc.soundATM.isPlaying);
        Assert.False(Play.Get<Animator>("PanelMoney").GetBool("Show"));
        // The panel opens only once the 1.3 s ATM sound has played.
        p.Run("wait 1.3");
        Assert.True(Play.Get<Animator>("PanelMoney").GetBool("Show"));
        p.Run("click Btn_VideoCash", "wait 2.2");
        Assert.Equal("Great!!! \n You win 500 Blockycash", Play.Text("TextResult"));
        p.Run("wait 1.5");
        // The video's $500 is added 1.5 s after its message: $50 becomes $550.
        Assert.Equal(550, Mc.cantCash);
        Assert.False(Play.Get<Animator>("PanelMoney").GetBool("Show"));
        // With sound switched off, the panel opens at once.
        p.Run("click Btn_Menu", "click Btn_Sound", "click Btn_Menu", "click Btn_Cash", "wait 0.1");
        Assert.True(Play.Get<Animator>("PanelMoney").GetBool("Show"));
    }

    [Fact]
    public void TheCityShopSellsKeysAndItsVideoAdds500()
    {
        Play p = City();
        Mc.cantCash = 200;
        p.Run("click Btn_Menu", "click Btn_Shop", "click Btn_ShopBuy4");
        // Item 4 sells 5 keys for $200.
        Assert.Equal(("Keys X 5", "x 200"), (Play.Text("TittleShop"), Play.Text("TextConfirmBuy")));
        p.Run("click Btn_ConfirmBuy");
        // 10 keys become 15 and $200 becomes $0, so Btn_ShopBuy0 is disabled.
        Assert.Equal((15, 0), (Mc.cantKey, Mc.cantCash));
        Assert.False(Play.Get<Button>("Btn_ShopBuy0").interactable);
        // A skipped video adds nothing; a watched one adds $500 and enables Btn_ShopBuy0 again.
        p.Run("video skip", "click Btn_ShopBuy5", "click Btn_ConfirmBuy", "wait 2.5");
        Assert.Equal(0, Mc.cantCash);
        p.Run("click Btn_ShopBuy5", "click Btn_ConfirmBuy", "wait 2.5");
        Assert.Equal(500, Mc.cantCash);
        Assert.True(Play.Get<Button>("Btn_ShopBuy0").interactable);
    }

    [Fact]
    public void SavingAtTheSafeHouseWritesProgressReportsTheBestAndUnlocksAchievements()
    {
        Play p = City();
        Mc.cantCash = 321;
        Mc.cantItems[5] = 2;
        Mc.hunter = 6;
        Mc.cubemonsCatched = 5;
        Mc.listCubemonCatched.Add(3);
        // Saving writes these values, reports the hunter score of 6 and unlocks only the amateur
        // achievement.
        string said = p.Run("click Btn_Save", "wait 0.1");
        Assert.Equal("Marquesina", Play.Scene);
        Assert.Equal(("321", "2", "6", "1"), (p.Pref("Cash"), p.Pref("Item5"), p.Pref("TotalHunter"), p.Pref("CubemonUnlocked3")));
        Assert.Contains("score 6 reported to YOUR_LEADERBOARD_HUNTER_CUP_ID", said);
        Assert.Contains("unlocked: YOUR_ACHIEVEMENT_AMATEUR_ID", said);
        Assert.DoesNotContain("YOUR_ACHIEVEMENT_PRO_ID", said);
        Assert.Equal("Hunter\n6", Play.Text("HunterText"));
        p.Run("click Btn_Play", "wait 2.1");
        // Saving again with no new hunts reports no score.
        Assert.DoesNotContain("reported", p.Run("click Btn_Save", "wait 0.1"));
    }

    [Fact]
    public void TheMapSwapsCamerasAndHidesTheHud()
    {
        Play p = City();
        p.Run("click Btn_Gps");
        Assert.True(Play.Get<Camera>("MapCamera").enabled);
        Assert.False(Mc.mainCameraCity.enabled || Play.Obj("Health").activeSelf || Play.Obj("MoveStickHolder").activeSelf);
        // While the map is open, the stick does not move the player.
        p.Run("stick MoveStick 0 1", "wait 0.5");
        Assert.Equal(0, Play.Obj("Player").transform.position.z, 1);
        p.Run("stick MoveStick 0 0", "click Btn_Gps");
        Assert.True(Mc.mainCameraCity.enabled && Play.Obj("Health").activeSelf);
    }

    [Fact]
    public void TheCreaturesDataScenePausesTheMusicAndClosingResumesIt()
    {
        Play p = City(1, () => PlayerPrefs.SetInt("CubemonUnlocked0", 1));
        p.Run("click Btn_Menu", "click Btn_Inventory");
        // Both inventory texts read " X 10".
        Assert.Equal((" X 10", " X 10"), (Play.Text("TxtStandard"), Play.Text("TxtKeys")));
        p.Run("click Btn_CloseInventory", "click Btn_Cubemons", "click Cubeling");
        Assert.False(Play.Obj("SceneCity").activeSelf);
        Assert.Equal("Cubeling", Play.Text("TitleCubemonData"));
        // Music pauses while the data scene is open and resumes when it closes.
        Assert.False(Mc.audioSource.isPlaying);
        p.Run("click Btn_ImgCubemonData");
        // Clicking the image sets the model's "Cast Spell" animator flag.
        Assert.True(Play.Get<Animator>("Cubeling(Clone)").GetBool("Cast Spell"));
        p.Run("click Btn_CloseCubemonData");
        Assert.True(Play.Obj("SceneCity").activeSelf);
        Assert.True(Mc.audioSource.isPlaying);
    }

    [Fact]
    public void TheMenuPanelShowsTheBannerAndBackLeadsToTheDeathPanel()
    {
        Play p = City();
        Assert.Contains("banner shown", p.Run("click Btn_Menu"));
        Assert.True(Play.Get<Animator>("PanelMenu").GetBool("MenuOn"));
        p.Run("click Btn_Back");
        Assert.True(Play.Obj("PanelExit").activeSelf);
        // Closing the exit panel also hides the banner.
        Assert.Contains("banner hidden", p.Run("click Btn_ExitNo"));
        Assert.False(Play.Obj("PanelExit").activeSelf);
        // Confirming exit shows the death panel within 1.1 s.
        p.Run("click Btn_Menu", "click Btn_Back", "click Btn_ExitYes", "wait 1.1");
        Assert.True(Play.Obj("PanelDead").activeSelf);
    }

    [Fact]
    public void MusicAndSoundButtonsSwitch()
    {
        Play p = City();
        p.Run("click Btn_Menu", "click Btn_Music", "click Btn_Sound");
        Assert.False(Mc.audioSource.isPlaying);
        // Both buttons switch their sprites to the off ones.
        Assert.Equal(("MusicOff", "SoundOff"), (Play.Get<Image>("Btn_Music").sprite.name, Play.Get<Image>("Btn_Sound").sprite.name));
        p.Run("click Btn_Music");
        Assert.True(Mc.audioSource.isPlaying);
    }

    [Fact]
    public void EscapeOnTheCityCameraPromptsToRateOrExit()
    {
        // With seed 3, Escape shows exactly one of the rate and quit panels.
        Play p = City(3);
        p.Run("key escape");
        Assert.True(Play.Obj("PanelRate").activeSelf ^ Play.Obj("PanelQuit").activeSelf);
        p.Run("click Btn_RateNo", "click Btn_QuitNo");
        Assert.False(Play.Obj("PanelQuit").activeSelf);
        Assert.True(Mc.mainCameraCity.enabled);
        PlayerPrefs.SetString("Rated", "Yes");
        // Once Rated is "Yes", Escape goes straight to the quit panel, and Yes prints the stub's
        // Quit line.
        p = City(3, null, p.data);
        p.Run("key escape");
        Assert.True(Play.Obj("PanelQuit").activeSelf);
        Assert.Contains("Quit", p.Run("click Btn_QuitYes"));
    }

    [Fact]
    public void TheCameraHidesAMeshInItsWayAndEffectsGo()
    {
        Play p = City(1);
        p.Run("wait 0.1");
        // At the start the lamp blocks the camera's view, so its renderer is off; half a second of
        // running clears the view.
        Assert.False(Play.Get<MeshRenderer>("Lamp").enabled);
        Assert.NotNull(Play.Obj("SpawnEffect(Clone)"));
        p.Run("stick MoveStick 0 1", "wait 0.5");
        Assert.True(Play.Get<MeshRenderer>("Lamp").enabled);
        p.Run("wait 4");
        // The spawn effect is gone within about 4.6 s.
        Assert.Null(Play.Obj("SpawnEffect(Clone)"));
    }

    [Fact]
    public void TheDifficultyBandsSlowTheCreaturesAndLowerTheCap()
    {
        Play p = City();
        // Reads private fields through reflection; a wrong name makes GetField return null and the
        // test throws.
        float Field(string name) => (float)typeof(ManagerCity).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Mc);
        int cap() => (int)typeof(ManagerCity).GetField("maxCubemons", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Mc);
        // Each row is total play time against the expected (t1, t2, cap): from 100 s up, t1 goes
        // 5, 20, 30, 50 and t2 30, 60, 90, 120, while the cap drops from 5 to 4 only at 4900 s.
        foreach (var (time, t1, t2, max) in new[] { (100f, 5f, 30f, 5), (700f, 20f, 60f, 5), (1300f, 30f, 90f, 5), (2500f, 50f, 120f, 5), (4900f, 50f, 120f, 4) })
        {
            Mc.totalTimeGame = time;
            // The 0.1 s wait gives the game a frame to recompute the band from the new time.
            p.Run("wait 0.1");
            Assert.Equal((t1, t2, max), (Field("t1"), Field("t2"), cap()));
        }
    }
}
