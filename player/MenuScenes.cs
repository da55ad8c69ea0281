// The menu scene (Marquesina) and the loader scene (Inicio), as the editor would lay them out.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class Scenes
{
    /// <summary>
    /// Engine.LoadNow runs the builder stored under the scene's name, so each name passed to a
    /// scene load must appear here; a name that is missing throws KeyNotFoundException from the
    /// dictionary.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["Marquesina"] = Marquesina;
        Engine.scenes["Inicio"] = Inicio;
        Engine.scenes["City"] = City;
    }

    /// <summary>The object tagged "Ads" that each scene brings; only the first one lives on.</summary>
    static Ads AdsObject() => Obj("Ads", null, 0, 0, 0, "Ads").Add<Ads>();

    static void Marquesina()
    {
        // The builder returns before Awake runs, because Engine.EndBuild wakes the objects after
        // the whole scene is built. On a reload, Ads.Awake then finds Ads.instance set and
        // destroys this copy, so the Ads object from the first load is the one that stays.
        AdsObject();
        // The camera gets the MainCamera tag and Test lives on it. Outside the City,
        // Ads.HandleShowResult sends HandleShowResultBalls to the MainCamera-tagged object, and
        // this is how that message reaches Test.
        GameObject cam = Obj("MenuCamera", null, 0, 1, -15, "MainCamera");
        cam.Add<Camera>();
        Test test = cam.Add<Test>();
        Transform canvas = Obj("Canvas").transform;

        // The characters, 3 units apart, each with its skin as first child and a padlock above it.
        string[] names = { "Rookie", "Ranger", "Ninja", "Robot" };
        // personajes, padlock and playerValue are filled in parallel with names, so index i means
        // the same character in each. Adding a character means adding an entry to names and to the
        // playerValue literal.
        test.personajes = new GameObject[names.Length];
        test.padlock = new GameObject[names.Length];
        test.playerValue = new[] { 0, 0, 300, 500 };
        for (int i = 0; i < names.Length; i++)
        {
            // The x positions are 0, 3, 6 and 9 for Rookie, Ranger, Ninja and Robot.
            GameObject p = Obj(names[i], null, i * 3, 0, 0);
            Obj(names[i] + "Skin", p.transform).Add<SkinnedMeshRenderer>();
            p.Add<Animator>();
            // Each character's CuboMarquesina gets the menu camera.
            p.Add<CuboMarquesina>().camara = cam;
            test.personajes[i] = p;
            test.padlock[i] = Obj("Padlock" + i, p.transform, 0, 2, 0);
            test.padlock[i].Add<MeshRenderer>();
        }
        test.smoothTime = 0.3f;
        test.minSwipeDistX = 100;

        test.audioSource = Audio("MenuMusic", cam.transform, null, true);
        test.soundBackgroundMenu = Clip("MenuTheme");
        test.audioButton = Audio("ButtonSound", cam.transform, "Click");
        test.audioBuy = Audio("BuySound", cam.transform, "Buy");
        test.audioScroll = Audio("ScrollSound", cam.transform, "Scroll");

        test.infoCash = Txt("InfoCash", canvas, 1180, 680);
        test.catchedText = Txt("CatchedText", canvas, 100, 680);
        test.hunterText = Txt("HunterText", canvas, 260, 680);

        GameObject playHolder = Ui("PlayHolder", canvas, 640, 80);
        playHolder.Add<Animator>();
        test.btn_Play = Btn("Btn_Play", playHolder.transform, 640, 80, test.Btn_Play, "Play");
        Btn("Btn_BuyPlayer", canvas, 800, 80, test.PlayerBuy, "Buy");
        Btn("Btn_Shop", canvas, 1200, 400, () => test.ButtonShop(true), "Shop");
        Btn("Btn_Inventory", canvas, 1200, 300, () => test.ButtonInventory(true), "Inventory");
        Btn("Btn_Cubemons", canvas, 1200, 200, () => test.ButtonCubemons(true), "Cubemons");
        Btn("Btn_Achievements", canvas, 80, 400, test.Achievements, "Achievements");
        Btn("Btn_Leaderboards", canvas, 80, 300, test.Leaderboards, "Leaderboards");
        // ShareApp is added to the camera here, and its shareText method becomes the Share
        // button's action.
        Btn("Btn_Share", canvas, 80, 200, cam.Add<ShareApp>().shareText, "Share");
        Sprite[] audioSprites = Sprites("MusicOn", "MusicOff", "SoundOn", "SoundOff");
        // The four sprites are used by index in the order of the names passed to Sprites: 0 and 1
        // are music on and off, 2 and 3 are sound on and off.
        test.imgBtnMusicOn = audioSprites[0]; test.imgBtnMusicOff = audioSprites[1];
        test.imgBtnSoundOn = audioSprites[2]; test.imgBtnSoundOff = audioSprites[3];
        test.btn_Music = Btn("Btn_Music", canvas, 80, 600, test.ButtonMusic, "Music");
        test.btn_Sound = Btn("Btn_Sound", canvas, 180, 600, test.ButtonSound, "Sound");

        // The shop: five offers whose prices match ShopBuy and ConfirmBuy, and the video last.
        test.panelShop = Panel("PanelShop", canvas);
        // The sixth price, 0, belongs to the video offer that the heading puts last. The close
        // action calls ButtonShop(false), the opposite of the Shop button's ButtonShop(true).
        test.btn_ShopBuy = Shop(test.panelShop.transform, new[] { 50, 80, 120, 150, 200, 0 }, test.ShopBuy, () => test.ButtonShop(false));
        test.btn_ShopImage = Sprites("OfferStandard", "OfferEnergy", "OfferPower", "OfferFull", "OfferKeys", "Cash", "OfferVideo");
        test.sprite_videoShop = Sprite("Video");
        test.shopBuy = Panel("PanelShopBuy", canvas);
        (test.tittleShop, test.shopImage, test.descriptionShop, test.image_ConfirmBuy, test.text_confirmBuy, test.Btn_ConfirmBuy) =
            BuyPanel(test.shopBuy.transform, test.ConfirmBuy, test.CloseShopBuy);
        test.image_NoMoney = Img("ImageNoMoney", test.shopBuy.transform, 640, 200);

        // The inventory: balls by kind, keys and cash, each with its empty image.
        test.panelInventory = Panel("PanelInventory", canvas);
        (test.img_Inventory, test.text_Inventory) = Inventory(test.panelInventory.transform, () => test.ButtonInventory(false));

        // The collection: one button a creature, named after it, and the creature's data panel.
        test.cubemons = Creatures();
        // test.cubemons must be assigned first, because Collection builds its buttons from that
        // array. Each button's action is test.CubemonData, and the close action is
        // ButtonCubemons(false).
        test.Btn_cubemon = Collection(Panel("PanelCubemons", canvas, "PanelCubemons").transform, test.cubemons, test.CubemonData, () => test.ButtonCubemons(false));
        test.panelCubemonData = Panel("PanelCubemonData", canvas, null, false);
        Txt("TittleCubemonData", test.panelCubemonData.transform, 640, 650);
        test.datos = Txt("Datos", test.panelCubemonData.transform, 300, 400);
        Btn("Btn_ImgCubemonData", test.panelCubemonData.transform, 640, 400, test.Btn_ImgCubemonData, "");
        Btn("Btn_CloseCubemonData", test.panelCubemonData.transform, 1100, 650, test.CloseCubemonData, "Close");
        // The creature camera and its spawn point sit at x 50, well away from the menu characters
        // (x 0 to 9) and the chooser (x -10).
        test.cubemonCamera = Obj("CubemonCamera", null, 50, 1, -5);
        test.cubemonCamera.Add<Camera>();
        test.pointInstance = Obj("PointInstance", null, 50, 0, 0).transform;

        // Tips shown while the City loads.
        test.panelTips = Panel("PanelTips", canvas, null, false);
        Txt("TipText", test.panelTips.transform, 640, 200);
        test.imgTips = Img("ImgTips", test.panelTips.transform, 640, 400);
        // spriteTips and textTips are parallel: three sprites and three strings in the same order,
        // so the balls tip goes with TipBalls, and so on.
        test.spriteTips = Sprites("TipBalls", "TipKeys", "TipHealth");
        test.textTips = new[] { "Better balls catch more often", "Keys open boxes and offices", "Eat to get your health back" };

        test.panelExit = Prompt("Exit", canvas, "Do you want to exit?", () => test.Exit(true), () => test.Exit(false));
        test.panelRate = Prompt("Rate", canvas, "Do you like the game? Rate it!", () => test.Rate(true), () => test.Rate(false));
        test.panelVideo = Panel("PanelVideo", canvas, null, false);
        test.textResult = Txt("TextResult", test.panelVideo.transform, 640, 360);

        // The swipe strip at the bottom of the menu.
        Marquesina strip = Ui("Marquesina", canvas, 640, 150).Add<Marquesina>();
        // The strip always gets exactly three item images, Item0 to Item2.
        strip.players = new Transform[3];
        for (int i = 0; i < 3; i++) strip.players[i] = Img("Item" + i, strip.transform, 640, 150, "Item" + i).transform;
        strip.nameToUI = Txt("ItemName", canvas, 640, 40);
        // names is set to an empty array rather than left null.
        strip.names = new string[0];

        // The character chooser: its skins are people[3] (Man) and people[15] (Woman) in hierarchy order.
        GameObject chooser = Obj("ChoosePlayer", null, -10, 0, 0);
        string[] parts = { "Rig", "Accessory", "Man" };
        // A worked example of the loop: i = 1, 2 and 3 give Rig, Accessory and Man; i = 4 to 14
        // give Part4 to Part14; i = 15 gives Woman. With the chooser itself at index 0 of the
        // hierarchy, child i sits at index i, which is why Man is people[3] and Woman is
        // people[15].
        for (int i = 1; i <= 15; i++)
        {
            GameObject part = Obj(i <= 3 ? parts[i - 1] : i == 15 ? "Woman" : "Part" + i, chooser.transform);
            // Only the two skins, i = 3 and i = 15, get the Skin tag.
            if (i == 3 || i == 15) part.tag = "Skin";
        }
        MenuChoosePlayer choose = chooser.Add<MenuChoosePlayer>();
        // The chooser's own object is the player.
        choose.player = chooser;
        Btn("Btn_Man", canvas, 480, 240, choose.ChooseMan, "Man");
        Btn("Btn_Woman", canvas, 800, 240, choose.ChooseWoman, "Woman");
        Btn("Btn_PlayChooser", canvas, 640, 240, choose.Play, "Go");

        Host.touchBegan = test.OnPointerEnter;
    }

    /// <summary>
    /// The loader scene holds only a camera, the Inicio behaviour on its own object, and a canvas
    /// with one Start button that calls Inicio.Button.
    /// </summary>
    static void Inicio()
    {
        Obj("LoaderCamera", null, 0, 0, -10).Add<Camera>();
        Inicio loader = Obj("Inicio").Add<Inicio>();
        Btn("Btn_Start", Obj("Canvas").transform, 640, 360, loader.Button, "Start");
    }
}
