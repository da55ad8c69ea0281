// The City scene, as the editor would lay it out: the city (SceneCity) with the player at the safe house and
// the places around it, its HUD and panels; the catch scene (SceneCatch); the creature's data scene (SceneCubemon).
// East of the safe house: dumpsters, a box point, the drink machine. West: the office, an energy pickup, the bags.
// North: the sliding door. South: water, then the Dead fall zone.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Writes a field by name through reflection, looking at both public and non-public instance
    /// fields, so it can fill a field that has no public assignment here. If the name matches no
    /// field, GetField returns null and the SetValue call throws.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);

    /// <summary>
    /// Combines three steps: Obj places the object under parent, then it gets a MeshRenderer, then
    /// Box gets the three sizes. Unlike the trigger boxes further down, no fourth argument is
    /// passed to Box.
    /// </summary>
    static GameObject Mesh(string name, Transform parent, float x, float y, float z, float sx, float sy, float sz, string tag = null)
    {
        GameObject go = Obj(name, parent, x, y, z, tag);
        go.Add<MeshRenderer>();
        go.Box(sx, sy, sz);
        return go;
    }

    /// <summary>
    /// Gives the root both a ParticleSystem and a MeshRenderer. Each of the `children` child
    /// objects gets only a ParticleSystem and is named after the root. For example, "ResultEffect"
    /// with 2 yields ResultEffectPart0 and ResultEffectPart1; with the default 0 no children are
    /// made.
    /// </summary>
    static GameObject Effect(string name, int children = 0)
    {
        GameObject e = Obj(name);
        e.Add<ParticleSystem>();
        e.Add<MeshRenderer>();
        for (int i = 0; i < children; i++) Obj(name + "Part" + i, e.transform).Add<ParticleSystem>();
        return e;
    }

    /// <summary>
    /// The order of steps matters. The manager pair must exist before its sound, prefab and HUD
    /// fields are filled. The player controller and the orbit camera must exist before the HUD
    /// joysticks are attached to them. The catch scene is built last from the same two managers.
    /// </summary>
    static void City()
    {
        AdsObject();
        // The ManagerCatch sits on its own object tagged "CodeMaster", and the city manager
        // reaches it through mc.managerCatch.
        GameObject codeMaster = Obj("CodeMaster", null, 0, 0, 0, "CodeMaster");
        ManagerCatch catcher = codeMaster.Add<ManagerCatch>();
        ManagerCity mc = Obj("Code", null, 0, 0, 0, "Code").Add<ManagerCity>();
        mc.managerCatch = catcher;
        // CubemonData is placed on the manager's own object and gets a back reference to it.
        mc.gameObject.Add<CubemonData>().mc = mc;

        // Sounds and music.
        Transform sounds = mc.transform;
        // Unlike the effect sources, the music source gets null for its clip and true as a fourth
        // argument. The two theme clips are kept separately in soundBackgroundCity and
        // soundBackgroundCatch.
        mc.audioSource = Audio("CityMusic", sounds, null, true);
        mc.audioButton = Audio("ButtonSound", sounds, "Click");
        mc.audioEat = Audio("EatSound", sounds, "Eat");
        mc.audioDrink = Audio("DrinkSound", sounds, "Drink");
        mc.audioBuy = Audio("BuySound", sounds, "Buy");
        // ItemSound gets no clip name, unlike the sources around it. The four item clips on the
        // next lines are held as separate fields.
        mc.audioItem = Audio("ItemSound", sounds);
        mc.soundATM = Audio("ATMSound", sounds, "ATM");
        mc.soundItemFood = Clip("ItemFood"); mc.soundItemCash = Clip("ItemCash");
        mc.soundItemKeys = Clip("ItemKeys"); mc.soundItemCubeballs = Clip("ItemCubeballs");
        mc.soundBackgroundCity = Clip("CityTheme"); mc.soundBackgroundCatch = Clip("CatchTheme");
        mc.soundBag = Clip("Bag"); mc.soundGarbage = Clip("Garbage");

        // Prefabs: creatures, balls, boxes, the six gift items, effects.
        mc.cubemons = Creatures();
        mc.effect = Prefab(Effect("SpawnEffect")); mc.effect.Add<EffectCubemon>();
        mc.bigEffect = Prefab(Effect("BigSpawnEffect")); mc.bigEffect.Add<EffectCubemon>();
        // The two arrays are read in parallel: index i pairs a tag with an object name. The three
        // foods share the tag "GiftFood". For example, index 4 yields an object "Chicken" tagged
        // "GiftFood".
        string[] gifts = { "GiftCash", "GiftKey", "GiftPokeball", "GiftFood", "GiftFood", "GiftFood" };
        string[] giftNames = { "Cash", "Key", "Cubeballs", "Burger", "Chicken", "Pizza" };
        mc.items = new GameObject[gifts.Length];
        for (int i = 0; i < gifts.Length; i++)
        {
            GameObject g = Obj(giftNames[i], null, 0, 0, 0, gifts[i]);
            // From 1 above a dumpster, as far as the dumpster's own trigger (3) reaches.
            g.Sphere(3.2f);
            // regItem is 0 for Cash, Key and Cubeballs. For the foods it counts from 0: i - 3
            // gives Burger 0, Chicken 1 and Pizza 2.
            g.Add<Gift>().regItem = i < 3 ? 0 : i - 3;
            Obj(giftNames[i] + "Model", g.transform).Add<MeshRenderer>();
            mc.items[i] = Prefab(g);
        }
        // Index 0 is the wooden box and index 1 the metal one. In this method they differ only in
        // name.
        mc.box = new GameObject[2];
        for (int b = 0; b < 2; b++)
        {
            GameObject box = Obj(b == 0 ? "WoodBox" : "MetalBox");
            box.Box(5, 4, 5, true);
            box.Add<Animation>();
            Box script = box.Add<Box>();
            script.points = new Transform[3];
            // The three gift points sit in a row along x, half a unit up. p - 1 centres the row on
            // the box, giving x = -1, 0 and 1.
            for (int p = 0; p < 3; p++) script.points[p] = Obj("GiftPoint" + p, box.transform, p - 1, 0.5f, 0).transform;
            Obj("Lid", box.transform, 0, 1, 0).Add<MeshRenderer>();
            mc.box[b] = Prefab(box);
        }
        // balls, catchRolls and rays share one index per ball type. catchRolls gives 2, 2, 3 and 4
        // for Standard, Energy, Power and Full, and each value becomes that ball's maxRandomCatch.
        mc.pokeball = new GameObject[4];
        string[] balls = { "Standard", "Energy", "Power", "Full" };
        int[] catchRolls = { 2, 2, 3, 4 };
        // Every ball is handed the same rays array of four materials, each named "Ray" plus its
        // ball type. Every ball also shares the same six effect prefabs made on the next two
        // lines.
        Material[] rays = new Material[4];
        GameObject particle = Prefab(Effect("RayEffect")), particle1 = Prefab(Effect("OpenEffect")), particle2 = Prefab(Effect("TrailEffect"));
        // ResultEffect is the only effect built with children, two of them.
        GameObject cloud = Prefab(Effect("CloudEffect")), star = Prefab(Effect("StarEffect")), efect = Prefab(Effect("ResultEffect", 2));
        for (int i = 0; i < 4; i++)
        {
            rays[i] = new Material { name = "Ray" + balls[i] };
            GameObject ball = Obj("Cubeball" + balls[i], null, 0, 0, 0, "Cubeball");
            ball.Body(false, true);
            ball.Sphere(0.25f);
            ball.Add<Animation>();
            Obj("Shell", ball.transform).Add<MeshRenderer>();
            Obj("BtnCtro", ball.transform, 0, 0, 0.2f, "BtnCtroPokeball").Add<MeshRenderer>();
            PocketBall pb = ball.Add<PocketBall>();
            // numReg equals the ball's index, 0 for Standard through 3 for Full, the same index
            // used in mc.pokeball and in rays.
            pb.numReg = i;
            pb.maxRandomCatch = catchRolls[i];
            pb.animOpen = "Open"; pb.animCatch = "Catch"; pb.animCatchYes = "CatchYes";
            pb.particle = particle; pb.particle1 = particle1; pb.particle2 = particle2;
            pb.cloud = cloud; pb.star = star; pb.efect = efect;
            pb.materialRay = rays;
            mc.pokeball[i] = Prefab(ball);
        }

        // The city.
        GameObject city = Obj("SceneCity", null, 0, 0, 0, "SceneCity");
        Transform world = city.transform;
        GameObject safe = Obj("SafeHouse", world, 0, 0, 0, "SafeHouse");
        safe.Sphere(4);
        safe.Add<SafeHouse>();
        // Six creature spawn points, given as x,z pairs at ground level. Four sit at the corners
        // of a 16-wide square centred on the safe house, and two lie further north at z 16.
        float[][] points = { new float[] { 8, 8 }, new float[] { -8, 8 }, new float[] { 8, -8 }, new float[] { -8, -8 }, new float[] { 16, 16 }, new float[] { -16, 16 } };
        for (int i = 0; i < points.Length; i++) Obj("PointCreate" + i, world, points[i][0], 0, points[i][1], "PointCreate");
        // The two box points sit east at x 20: one level with the safe house and one 30 units
        // south, each beside a dumpster at x 10.
        Obj("PointBox0", world, 20, 0, 0, "PointBox");
        Obj("PointBox1", world, 20, 0, -30, "PointBox");
        GameObject container = Obj("Container");
        container.Add<Animation>();
        // container is replaced by its prefab, so each dumpster below receives the prefab as
        // contenedor, not the scene object.
        container = Prefab(container);
        for (int i = 0; i < 2; i++)
        {
            // Dumpster0 is at z 0 and Dumpster1 at z -30, matching the two box points.
            GameObject dumpster = Obj("Dumpster" + i, world, 10, 0, -30 * i);
            dumpster.Sphere(3);
            dumpster.Add<Dumpster>().contenedor = container;
        }
        Mesh("Lamp", world, 0, 1, -4, 1, 3, 1);

        GameObject door = Obj("SlidingDoor", world, 0, 0, 22);
        door.Sphere(3);
        Doors doors = door.Add<Doors>();
        // The slab starts at DoorClosed's local position (0, 1, 1). DoorOpened lies 3 units
        // further along x.
        doors.door = Mesh("DoorSlab", door.transform, 0, 1, 1, 3, 3, 0.2f);
        doors.closeDoor = Obj("DoorClosed", door.transform, 0, 1, 1).transform;
        doors.openDoor = Obj("DoorOpened", door.transform, 3, 1, 1).transform;
        doors.speed = 2;

        Office office = Obj("Office", world, -10, 0, 0).Add<Office>();
        // The office has two doors, one at ground level and one 10 units up. Both get a radius-2
        // sphere and DoorOffice, and the Office keeps both transforms.
        GameObject down = Obj("DoorDown", office.transform, 0, 0, 0);
        down.Sphere(2);
        down.Add<DoorOffice>();
        GameObject up = Obj("DoorUp", office.transform, 0, 10, 0);
        up.Sphere(2);
        up.Add<DoorOffice>();
        office.doorDown = down.transform;
        office.doorUp = up.transform;

        GameObject energy = Obj("Energy", world, -20, 0, 0);
        energy.Add<MeshRenderer>();
        energy.Sphere(1);
        energy.Add<Energizing>();
        for (int i = 0; i < 2; i++)
        {
            // The bags sit at x -28 and -34. numPlayer 2 and 3 are the indexes of "Ninja" and
            // "Robot" in skins below. numBag 0 and 1 index the two-entry spritePlayers and
            // spriteBags.
            GameObject bag = Obj("Bag" + i, world, -28 - 6 * i, 0, 0, "Bag");
            bag.Sphere(1);
            bag.Add<Animation>();
            UnlockedPlayers unlock = bag.Add<UnlockedPlayers>();
            unlock.numPlayer = 2 + i;
            unlock.numBag = i;
        }
        GameObject drink = Obj("DrinkMachine", world, 30, 0, 0);
        drink.Sphere(3);
        drink.Add<DrinkMachine>();
        // Going south from the safe house: Water at z -14, then the Dead box at z -26, then
        // DeadFloor at z -29. Dead has a box only, with a true fourth argument, and no renderer.
        Mesh("Water", world, 0, 0, -14, 6, 2, 6, "Water");
        Obj("Dead", world, 0, 0, -26).Box(6, 2, 2, true);
        Mesh("DeadFloor", world, 0, 0, -29, 6, 2, 2);

        // The player, its skins and the cameras that follow it.
        GameObject player = Obj("Player", world, 0, 0, 0, "Player");
        player.Body();
        player.Sphere(0.5f, false);
        // The player carries one looping AudioSource. The controller swaps the walk, run and water
        // clips on it, with pitch 1 for walking and 1.5 for running.
        AudioSource steps = player.Add<AudioSource>();
        steps.loop = true;
        PlayerController pc = player.Add<PlayerController>();
        pc.sound = steps;
        pc.camina = Clip("Walk"); pc.corre = Clip("Run"); pc.agua = Clip("Water");
        pc.dead = Clip("Dead"); pc.deadInWater = Clip("DeadInWater");
        pc.pitch_walk = 1; pc.pitch_run = 1.5f;
        // Each skin is a prefab holding only an Animator, stored in personajes in this order.
        string[] skins = { "Rookie", "Ranger", "Ninja", "Robot" };
        pc.personajes = new GameObject[skins.Length];
        for (int i = 0; i < skins.Length; i++)
        {
            GameObject skin = Obj(skins[i]);
            skin.Add<Animator>();
            pc.personajes[i] = Prefab(skin);
        }
        // The city camera starts 5 units south of the player. The orbit camera looks at the player
        // transform, and its stick is attached further down.
        GameObject camCity = Obj("CityCamera", world, 0, 0, -5);
        mc.mainCameraCity = camCity.Add<Camera>();
        camCity.Body(false, true);
        camCity.Sphere(1.5f);
        camCity.Add<ColliderCamera>();
        CamaraOrbital orbit = camCity.Add<CamaraOrbital>();
        orbit.lookAt = player.transform;
        // rate is kept so the Quit and Rate prompts near the end of the method can call back into
        // it.
        RateAndExit rate = camCity.Add<RateAndExit>();
        GameObject zoom = Obj("ZoomCamera", world, 0, 8, -8, "ZoomCamera");
        zoom.Add<Camera>();
        zoom.Add<ZoomCamera>();
        GameObject map = Obj("MapCamera", world, 0, 60, 0);
        // The map camera sits 60 up and is pitched 90 degrees so it looks straight down. Its
        // Camera goes into mc's mapCamera field through Set.
        map.transform.eulerAngles = new Vector3(90, 0, 0);
        Set(mc, "mapCamera", map.Add<Camera>());

        // The city's HUD and panels.
        Transform hud = Obj("CityCanvas", world).transform;
        // Key and cash counters each use a Ui holder with a Text and an animated icon placed 40 to
        // the left of the text.
        mc.infoKey = Ui("InfoKey", hud, 1100, 680);
        Txt("TextKey", mc.infoKey.transform, 1100, 680, "", "TextKey");
        mc.imageKey = Img("ImageKey", mc.infoKey.transform, 1060, 680, "Key").gameObject;
        mc.imageKey.Add<Animation>();
        mc.infoCash = Ui("InfoCash", hud, 1220, 680);
        Txt("TextCash", mc.infoCash.transform, 1220, 680, "", "TextCash");
        mc.imageCash = Img("ImageCash", mc.infoCash.transform, 1180, 680, "Cash").gameObject;
        mc.imageCash.Add<Animation>();
        mc.health = Ui("Health", hud, 200, 680);
        mc.healthBar = Img("HealthBar", mc.health.transform, 200, 680, "HealthFrame").gameObject;
        mc.healthBar.Add<Animation>();
        pc.imageHealth = Img("ImageHealth", mc.health.transform, 200, 680, "Health");
        mc.catchedText = Txt("CatchedText", hud, 100, 600);
        mc.hunterText = Txt("HunterText", hud, 100, 560);
        GameObject moveHolder = Ui("MoveStickHolder", hud, 150, 150, "Btn_Personaje");
        // Each stick is a Ui child of its holder, built with 200 as the last argument, with a
        // Joystick on it.
        pc.joy = Ui("MoveStick", moveHolder.transform, 150, 150, null, 200).Add<Joystick>();
        GameObject camHolder = Ui("CameraStickHolder", hud, 1130, 150, "Btn_Camara");
        orbit.camJoy = Ui("CameraStick", camHolder.transform, 1130, 150, null, 200).Add<Joystick>();
        // null is passed as the action, so this call adds no click handler. The button carries
        // only a tag as its last argument, as do Btn_Open, Btn_CheckDumpster and Btn_Office.
        Btn("Btn_Catch", hud, 640, 200, null, "Catch", "btn_Catch");
        mc.imageBtn_Menu = Img("ImageBtnMenu", hud, 1220, 600, "Menu").gameObject;
        mc.imageBtn_Menu.Add<Animation>();
        // Btn_Menu is parented to its animated image, not to the HUD directly.
        Btn("Btn_Menu", mc.imageBtn_Menu.transform, 1220, 600, mc.Menu, "Menu", "btn_Menu");
        Btn("Btn_Gps", hud, 1220, 520, mc.Map, "Map", "Btn_Gps");
        // WithdrawCash takes true here and false from the money panel's Close button. Shop,
        // inventory, creatures, tutorial and the drink machine follow the same true-opens,
        // false-closes pairing.
        Btn("Btn_Cash", hud, 1220, 440, () => mc.WithdrawCash(true), "ATM", "Btn_Cash");
        mc.btn_Save = Btn("Btn_Save", hud, 640, 600, mc.SaveData, "Save").gameObject;
        // Btn_Open, Btn_OpenBox, Btn_CheckDumpster, Btn_Office and Btn_DrinkMachine all share
        // position 640,280.
        Btn("Btn_Open", hud, 640, 280, null, "Open", "btn_Open");
        // Hidden until a Box shows them to a player with a key standing at it.
        Button openBox = Btn("Btn_OpenBox", hud, 640, 280, null, "Open", "Btn_OpenBox");
        // The chained assignment writes false into all four parts: interactable, the Button, its
        // Image and its child Text. Host.Click therefore reports the button as hidden, because the
        // Button is disabled.
        openBox.interactable = openBox.enabled = openBox.GetComponent<Image>().enabled = openBox.GetComponentInChildren<Text>().enabled = false;
        // WithKeyBox starts disabled, whereas WithKey a few lines down stays enabled.
        Img("WithKeyBox", hud, 700, 280, "Key", "WithKeyBox").enabled = false;
        Btn("Btn_CheckDumpster", hud, 640, 280, null, "Check", "Btn_CheckDumpster");
        Btn("Btn_Office", hud, 640, 280, null, "Enter", "Btn_Office");
        Img("WithKey", hud, 700, 280, "Key", "WithKey");
        GameObject msjKey = Ui("MsjKey", hud, 640, 360, "MsjKey");
        Txt("MsjKeyText", msjKey.transform, 640, 360, "You need a key");
        Img("MsjKeyIcon", msjKey.transform, 580, 360, "Key");
        Txt("TxtEmpty", hud, 640, 420, "It is empty", "TxtEmpty");
        Txt("TxtEnergyDrink", hud, 640, 460, "Free energy drink!", "Txt_Energy");
        Btn("Btn_DrinkMachine", hud, 640, 280, () => mc.BuyDrink(true), "Drink", "Btn_Drink");

        mc.panelItemFood = Img("PanelItemFood", hud, 640, 360, "Food").gameObject;
        mc.panelItemKey = Img("PanelItemKey", hud, 640, 360, "Key").gameObject;
        mc.panelItemCash = Img("PanelItemCash", hud, 640, 360, "Cash").gameObject;
        mc.panelItemCubeballs = Img("PanelItemCubeballs", hud, 640, 360, "Cubeballs").gameObject;
        foreach (GameObject p in new[] { mc.panelItemFood, mc.panelItemKey, mc.panelItemCash, mc.panelItemCubeballs }) p.Add<Animation>();

        // The side menu of food.
        GameObject sideOpen = Btn("Btn_MenuLateral", hud, 60, 400, mc.MenuLateralItems, "Food", "Btn_MenuLateral").gameObject;
        sideOpen.Add<Animation>();
        GameObject side = Panel("MenuLateral", hud, "MenuLateral");
        string[] foods = { "Burger", "Chicken", "Pizza", "HotDog", "Banana", "Drink" };
        UnityEngine.Events.UnityAction[] eat = { mc.Btn_MenuLateralBurger, mc.Btn_MenuLateralChicken, mc.Btn_MenuLateralPizza, mc.Btn_MenuLateralHotDog, mc.Btn_MenuLateralBanana, mc.Btn_MenuLateralDrink };
        mc.Btn_MenuLateral = new Button[foods.Length];
        // foods and eat are read in parallel. The buttons step down 90 from y 650, so i = 5
        // (Drink) lands at 200.
        for (int i = 0; i < foods.Length; i++) mc.Btn_MenuLateral[i] = Btn("Btn_" + foods[i], side.transform, 60, 650 - i * 90, eat[i], "");
        Btn("Btn_CloseMenuLateral", side.transform, 160, 650, mc.MenuLateralItems, "Close");

        // The menu panel and what it opens.
        GameObject menu = Panel("PanelMenu", hud, "PanelMenu");
        Btn("Btn_Shop", menu.transform, 500, 500, () => mc.ButtonShop(true), "Shop");
        Btn("Btn_Inventory", menu.transform, 640, 500, () => mc.ButtonInventory(true), "Inventory");
        Btn("Btn_Cubemons", menu.transform, 780, 500, () => mc.ButtonCubemons(true), "Cubemons");
        Btn("Btn_Tutorial", menu.transform, 500, 360, () => mc.Tutorial(true), "Tutorial");
        // The four sprites come back in argument order: music on, music off, sound on, sound off.
        Sprite[] audioSprites = Sprites("MusicOn", "MusicOff", "SoundOn", "SoundOff");
        mc.imgBtnMusicOn = audioSprites[0]; mc.imgBtnMusicOff = audioSprites[1];
        mc.imgBtnSoundOn = audioSprites[2]; mc.imgBtnSoundOff = audioSprites[3];
        mc.btn_Music = Btn("Btn_Music", menu.transform, 640, 360, mc.ButtonMusic, "Music");
        mc.btn_Sound = Btn("Btn_Sound", menu.transform, 780, 360, mc.ButtonSound, "Sound");
        Btn("Btn_Back", menu.transform, 640, 220, mc.ButtonBack, "Back");

        GameObject shop = Panel("PanelShopCity", hud, "PanelShopCity");
        // The city shop gets six int values and the catch shop five; in both the last value is 0.
        mc.btn_ShopBuy = Shop(shop.transform, new[] { 50, 80, 120, 150, 200, 0 }, mc.ShopBuy, () => mc.ButtonShop(false));
        Txt("TextCashShop", shop.transform, 1000, 600, "", "TextCashShop");
        mc.btn_ShopImage = Sprites("OfferStandard", "OfferEnergy", "OfferPower", "OfferFull", "OfferKeys", "Cash", "OfferVideo");
        mc.sprite_videoShop = Sprite("Video");
        (mc.tittleShop, mc.shopImage, mc.descriptionShop, mc.image_ConfirmBuy, mc.text_confirmBuy, mc.Btn_ConfirmBuy) =
            BuyPanel(Panel("PanelBuyCity", hud, "PanelBuyCity").transform, mc.ConfirmBuy, mc.CloseShopBuy);
        GameObject inventory = Panel("PanelInventoryCity", hud, "PanelInventoryCity");
        (mc.img_Inventory, mc.text_Inventory) = Inventory(inventory.transform, () => mc.ButtonInventory(false));
        // Collection receives the creature prefabs built above and CubemonData as the action, and
        // its result fills mc.Btn_cubemon.
        mc.Btn_cubemon = Collection(Panel("PanelCubemons", hud, "PanelCubemons").transform, mc.cubemons, mc.CubemonData, () => mc.ButtonCubemons(false));

        GameObject money = Panel("PanelMoney", hud, "PanelMoney");
        Btn("Btn_VideoCash", money.transform, 640, 360, mc.VideoForCash, "Watch a video: 500");
        Btn("Btn_CloseMoney", money.transform, 900, 600, () => mc.WithdrawCash(false), "Close");
        GameObject drinkPanel = Panel("PanelDrink", hud, "PanelDrink");
        mc.Btn_BuyDrink = Btn("Btn_BuyDrink", drinkPanel.transform, 640, 360, mc.BuyDrinkCash, "Buy a drink: 200");
        Btn("Btn_CloseDrink", drinkPanel.transform, 900, 600, () => mc.BuyDrink(false), "Close");

        // Tutorial, player-unlocked, dead and video panels are all built with a null tag and
        // false. The video panel is also switched inactive explicitly.
        mc.panelTutorial = Panel("PanelTutorial", hud, null, false);
        Txt("TutorialText", mc.panelTutorial.transform, 640, 200);
        mc.imgTutorial = Img("ImgTutorial", mc.panelTutorial.transform, 640, 420);
        mc.spriteTutorial = Sprites("TutorialMove", "TutorialCatch", "TutorialBoxes", "TutorialSave");
        // The four tutorial texts pair by index with the four tutorial sprites above.
        mc.textTutorial = new[] { "Walk with the left stick", "Stand in front of a cubemon and catch it", "Keys open boxes and offices", "Save at the safe house" };
        Btn("Btn_NextTutorial", mc.panelTutorial.transform, 900, 200, mc.ContinueTutorial, "Next");
        mc.btn_CloseTutorial = Btn("Btn_CloseTutorial", mc.panelTutorial.transform, 1100, 650, () => mc.Tutorial(false), "Close").gameObject;

        mc.panelPlayerUnlocked = Panel("PanelPlayerUnlocked", hud, null, false);
        Transform unlocked = mc.panelPlayerUnlocked.transform;
        mc.txt_PanelPlayerUnlocked = Txt("TxtPanelPlayerUnlocked", unlocked, 640, 600);
        mc.btn_OpenBag = Btn("Btn_OpenBag", unlocked, 640, 400, mc.OpenBag, "").gameObject;
        mc.img_Players = Img("ImgPlayers", unlocked, 640, 400);
        mc.txt_PlayersName = Txt("TxtPlayersName", unlocked, 640, 250);
        mc.btn_ClosePanelPlayerUnlocked = Btn("Btn_ClosePanelPlayerUnlocked", unlocked, 900, 600, mc.BUttonClosePanelPlayerUnlocked, "Close").gameObject;
        mc.spritePlayers = Sprites("Ninja", "Robot");
        mc.spriteBags = Sprites("BagRed", "BagBlue");

        mc.panel_Dead = Panel("PanelDead", hud, null, false);
        Txt("TxtDead", mc.panel_Dead.transform, 640, 500, "You died");
        Btn("Btn_DeadSave", mc.panel_Dead.transform, 540, 300, mc.DeadSave, "Save (video)");
        Btn("Btn_DeadNotSave", mc.panel_Dead.transform, 740, 300, mc.DeadNotSave, "Not Save");
        // Prompt builds a yes/no panel. "Leave the city?" answers to mc.Exit, while the quit and
        // rate prompts answer to the RateAndExit on the city camera.
        mc.panelExit = Prompt("Exit", hud, "Leave the city?", () => mc.Exit(true), () => mc.Exit(false));
        rate.panelExit = Prompt("Quit", hud, "Do you want to exit?", () => rate.Exit(true), () => rate.Exit(false));
        rate.panelRate = Prompt("Rate", hud, "Do you like the game? Rate it!", () => rate.Rate(true), () => rate.Rate(false));
        mc.panelVideo = Panel("PanelVideo", hud, null, false);
        mc.panelVideo.SetActive(false);
        mc.textResult = Txt("TextResult", mc.panelVideo.transform, 640, 360);

        // The creature's data scene.
        GameObject cubemonScene = Obj("SceneCubemon", null, 0, -200, 0);
        mc.sceneCubemon = cubemonScene;
        Obj("CubemonCamera", cubemonScene.transform, 0, 1, -5).Add<Camera>();
        mc.pointInstance = Obj("PointInstance", cubemonScene.transform).transform;
        mc.titleCubemonData = Txt("TitleCubemonData", cubemonScene.transform, 640, 650);
        mc.datos = Txt("Datos", cubemonScene.transform, 300, 400);
        Btn("Btn_ImgCubemonData", cubemonScene.transform, 640, 400, mc.Btn_ImgCubemonData, "");
        Btn("Btn_CloseCubemonData", cubemonScene.transform, 1100, 650, mc.CloseCubemonData, "Close");

        CatchScene(mc, catcher);
    }

    /// <summary>The catch scene around the origin: the creature ahead and below, the ball before the camera,
    /// pitched so that a throw arcs down onto the creature; the ground below catches a miss.</summary>
    static void CatchScene(ManagerCity mc, ManagerCatch catcher)
    {
        GameObject scene = Obj("SceneCatch", null, 0, 0, 0, "SceneCatch");
        catcher.sceneCatch = scene;
        Transform t = scene.transform;
        // The catch camera sits at the origin, tagged MainCamera. It is registered both as
        // mc.mainCameraCatch and as catcher.cameraCatch.
        GameObject cam = Obj("CatchCamera", t, 0, 0, 0, "MainCamera");
        mc.mainCameraCatch = cam.Add<Camera>();
        cam.Add<moveCamera>().mc = catcher;
        catcher.cameraCatch = cam;
        // Because the ball position is a child of the camera, it moves with it.
        GameObject ballPlace = Obj("PokeballPos", cam.transform, 0, -0.5f, 1, "PokeballPos");
        ballPlace.transform.localEulerAngles = new Vector3(60, 0, 0);
        GameObject background = Obj("Background", t, 0, 0, 30, "Background");
        background.Add<MeshRenderer>();
        catcher.bc = background.Add<backgroundCamera>();
        catcher.fondo = background;
        // The creature spot is 6 ahead and 2.1 down. The ground is a 100 by 100 slab centred 5
        // below and 10 ahead.
        catcher.zoomObj = Obj("CreaturePlace", t, 0, -2.1f, 6, "EnemyCollider").transform;
        Obj("Ground", t, 0, -5, 10, "Ground").Box(100, 2, 100, true);
        // The right, left and centre spots are 4 ahead and 0.5 up, 1.5 to either side. posFinal
        // and finalPosCubeball are both 2.5 ahead, the ball's spot 0.5 lower.
        catcher.posDerecha = Obj("PosRight", t, 1.5f, 0.5f, 4).transform;
        catcher.posIzquierda = Obj("PosLeft", t, -1.5f, 0.5f, 4).transform;
        catcher.posCentro = Obj("PosCenter", t, 0, 0.5f, 4).transform;
        catcher.posFinal = Obj("PosFinal", t, 0, 0, 2.5f).transform;
        catcher.finalPosCubeball = Obj("FinalPosCubeball", t, 0, -0.5f, 2.5f, "FinalPosCubeball").transform;

        Transform ui = Obj("CatchCanvas", t).transform;
        catcher.infoCashText = Txt("InfoCashCatch", ui, 1220, 680);
        catcher.textBuyCubeballs = Txt("TxtCatchScene", ui, 640, 500, "", "TxtCatchScene").gameObject;
        catcher.txt_CubemonEscape = Txt("TxtDontCatch", ui, 640, 560, "", "TxtDontCatch").gameObject;
        // Tagged "DontTouch". Host.Click refuses every tap while an object with that tag is found.
        catcher.panelDontTouch = Img("PanelDontTouch", ui, 640, 360, null, "DontTouch").gameObject;
        GameObject side = Panel("MenuLateralCatch", ui, "MenuLateralCatch");
        string[] balls = { "Standard", "Energy", "Power", "Full" };
        catcher.Btn_MenuLateral = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            // The lambda gets its own copy of the index. If it captured i directly, every button
            // would see 4, the loop variable's value after the loop ends.
            int j = i;
            catcher.Btn_MenuLateral[i] = Btn("Btn_Ball" + balls[i], side.transform, 60, 600 - i * 100, () => catcher.ElijoPokeball(j), "");
        }
        // The same button object is stored as btn_ChosseCubeball and Button_MenuLateral, and below
        // it also becomes photo.btn_Menu.
        catcher.btn_ChosseCubeball = Btn("Btn_ChooseCubeball", ui, 60, 360, catcher.PanelLateral, "Balls").gameObject;
        catcher.Button_MenuLateral = catcher.btn_ChosseCubeball;
        catcher.Button_Shop = Btn("Btn_ShopCatch", ui, 1220, 360, () => catcher.ButtonShop(true), "Shop").gameObject;
        // Btn_Shop is the Button component of the Button_Shop object.
        catcher.Btn_Shop = catcher.Button_Shop.GetComponent<Button>();
        catcher.Button_Close = Btn("Btn_BackToCity", ui, 60, 680, catcher.Back, "Back").gameObject;

        GameObject shop = Panel("PanelShopCatch", ui, "PanelShopCatch");
        catcher.btn_ShopBuy = Shop(shop.transform, new[] { 50, 80, 120, 150, 0 }, catcher.ShopBuy, () => catcher.ButtonShop(false));
        catcher.btn_ShopImage = Sprites("OfferStandard", "OfferEnergy", "OfferPower", "OfferFull", "Cash");
        catcher.sprite_videoShop = Sprite("Video");
        (catcher.tittleShop, catcher.shopImage, catcher.descriptionShop, catcher.image_ConfirmBuy, catcher.text_confirmBuy, catcher.Btn_ConfirmBuy) =
            BuyPanel(Panel("PanelBuyCatch", ui, "PanelBuyCatch").transform, catcher.ConfirmBuy, catcher.CloseShopBuy);
        catcher.panelVideo = Panel("PanelVideoCatch", ui, null, false);
        catcher.textResult = Txt("TextResultCatch", catcher.panelVideo.transform, 640, 360);

        // The photo.
        SaveScreen photo = Obj("Photo", t).Add<SaveScreen>();
        photo.btn_Camera = Btn("Btn_Camera", ui, 1220, 560, () => photo.TakePhoto(true), "Photo mode").gameObject;
        photo.btn_Photo = Btn("Btn_Photo", ui, 640, 80, photo.ButtonScreenShot, "Shot").gameObject;
        photo.btn_ClosePhoto = Btn("Btn_ClosePhoto", ui, 1220, 560, () => photo.TakePhoto(false), "Leave photo mode").gameObject;
        photo.btn_Menu = catcher.btn_ChosseCubeball;
        photo.btn_Shop = catcher.Button_Shop;
        photo.btn_Close = catcher.Button_Close;
        photo.panelShare = Panel("PanelShare", ui, null, false);
        photo.panelShare.Add<AudioSource>().clip = Clip("Shutter");
        photo.imageShot = Ui("ImageShot", photo.panelShare.transform, 640, 400).Add<RawImage>();
        Btn("Btn_Share", photo.panelShare.transform, 540, 150, photo.ShareImage, "Share");
        Btn("Btn_ClosePanelShare", photo.panelShare.transform, 740, 150, photo.ClosePanelShare, "Close");
    }
}
