/*
 * Tests drive the menu through Play, which builds a game host and feeds it scripted commands
 * (clicks, keys, swipes, timed waits), then check scene objects, UI text and the saved preferences
 * file. Each test starts a fresh Play with its own data folder. Building a second Play over the
 * first one's data folder acts as a relaunch: prefs written earlier, including ones set directly
 * with PlayerPrefs between launches, are loaded instead of the defaults. Waits move game time
 * forward, so values checked right after a wait show timed effects such as camera steps, reward
 * delays and scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Reads the material colour of the object named after the character plus "Skin"; tests compare
    /// it with white to tell a character's look before and after buying it.
    /// </summary>
    static Color Skin(string character) => Play.Get<SkinnedMeshRenderer>(character + "Skin").material.color;

    [Fact]
    public void FirstLaunchSavesTheDefaultsAndTheNextLaunchLoadsThem()
    {
        Play p = new Play();
        Assert.Equal(" x 50", Play.Text("InfoCash"));
        // Pref reads the prefs file on disk, so these defaults must already be saved by the first
        // launch itself, without any input.
        Assert.Equal(new[] { "10", "10", "1", "1", "1", "1", "1", "1", "1" }, new[] { p.Pref("Keys"), p.Pref("Cubeballs0"), p.Pref("Cubeballs1"), p.Pref("Cubeballs2"),
            p.Pref("Cubeballs3"), p.Pref("UnlockedPlayer0"), p.Pref("UnlockedPlayer1"), p.Pref("Music"), p.Pref("Sound") });
        p.Run("click Btn_Sound");
        // Written between launches so the relaunch shows whether stored values are loaded:
        // Cubeballs0 must come back as 7, not the default 10.
        PlayerPrefs.SetInt("Cubeballs0", 7);
        Play again = new Play(data: p.data);
        Assert.Equal(" x 50", Play.Text("InfoCash"));
        Assert.Equal(7, Play.Get<Test>("MenuCamera").cubeballs[0]);
        Assert.Equal("SoundOff", Play.Get<Image>("Btn_Sound").sprite.name);
    }

    [Fact]
    public void ChoosingACharacterStepsTheCameraAndLocksPlay()
    {
        Play p = new Play();
        // A leftward drag of 600 pixels over 0.3 s steps the camera one character to the right,
        // three units along x.
        p.Run("swipe 900 300 300 300 0.3", "wait 1");
        Assert.Equal(3, Play.Obj("MenuCamera").transform.position.x, 1);
        Assert.True(Play.Get<Button>("Btn_Play").interactable);
        p.Run("key space", "wait 1");
        Assert.Equal(6, Play.Obj("MenuCamera").transform.position.x, 1);
        // Two steps reach the third character, which is not white and cannot be played until
        // bought.
        Assert.NotEqual(Color.white, Skin("Ninja"));
        Assert.False(Play.Get<Button>("Btn_Play").interactable);
        // From x = 6, three right drags would reach -3 at three units each, yet the camera ends at
        // 0, so the first character is the left limit.
        p.Run("swipe 300 300 900 300 0.3", "swipe 300 300 900 300 0.3", "swipe 300 300 900 300 0.3", "wait 1");
        Assert.Equal(0, Play.Obj("MenuCamera").transform.position.x, 1);
        // A 50-pixel drag is too short to change the selection.
        p.Run("swipe 600 300 650 300 0.3", "wait 1");
        Assert.Equal(0, Play.Get<Test>("MenuCamera").selectedPlayer);
    }

    [Fact]
    public void BuyingTheChosenCharacterUnlocksItAndTakesItsPrice()
    {
        Play p = new Play();
        // Two presses select character 2, the one whose unlock flag is checked below.
        p.Run("key space", "key space", "click Btn_BuyPlayer");
        Assert.Equal(Color.white, Skin("Ninja"));
        Assert.True(Play.Get<Button>("Btn_Play").interactable);
        // Cash starts at 50, so ending at -250 means the purchase took a price of 300.
        Assert.Equal("-250", p.Pref("Cash"));
        Assert.Equal("1", p.Pref("UnlockedPlayer2"));
    }

    [Fact]
    public void TheShopSellsWhatTheCashPaysFor()
    {
        Play p = new Play();
        p.Run("click Btn_Shop");
        Assert.True(Play.Get<Animator>("PanelShop").GetBool("Show"));
        // With 50 cash, item 0 is affordable, item 1 is not, and item 5 stays available.
        Assert.True(Play.Get<Button>("Btn_ShopBuy0").interactable);
        Assert.False(Play.Get<Button>("Btn_ShopBuy1").interactable);
        Assert.True(Play.Get<Button>("Btn_ShopBuy5").interactable);
        // Clicking a disabled button does nothing except a "not interactable" line in Run's
        // output.
        Assert.Contains("not interactable", p.Run("click Btn_ShopBuy4"));
        p.Run("click Btn_ShopBuy0");
        Assert.Equal(("Cubeballs Standard X 3", "50 % chance of catching a cubemon", "50"), (Play.Text("TittleShop"), Play.Text("DescriptionShop"), Play.Text("TextConfirmBuy")));
        p.Run("click Btn_ConfirmBuy");
        // 50 - 50 leaves 0 cash, and the pack adds 3 balls to the default 10, giving 13.
        Assert.Equal(("0", "13"), (p.Pref("Cash"), p.Pref("Cubeballs0")));
        // With 0 cash, item 0 is no longer affordable.
        Assert.False(Play.Get<Button>("Btn_ShopBuy0").interactable);
        p.Run("click Btn_CloseShop");
        Assert.False(Play.Get<Animator>("PanelShop").GetBool("Show"));
    }

    [Fact]
    public void AFinishedVideoAddsCashAfterItsPanelAndASkippedOneDoesNot()
    {
        Play p = new Play();
        // Item 5 plays an ad video; its output carries the ads log line.
        Assert.Contains("[Unity Ads]", p.Run("click Btn_Shop", "click Btn_ShopBuy5", "click Btn_ConfirmBuy", "wait 1"));
        Assert.Equal("Great!!! \n You win 500 Blockycash", Play.Text("TextResult"));
        // The result panel shows first; the reward is not yet added.
        Assert.Equal(" x 50", Play.Text("InfoCash"));
        p.Run("wait 1.2");
        // After the extra 1.2 s the 500 reward lands: 50 + 500 = 550, which makes item 4
        // affordable.
        Assert.Equal(" x 550", Play.Text("InfoCash"));
        Assert.True(Play.Get<Button>("Btn_ShopBuy4").interactable);
        // "video skip" makes the next video end as skipped, so no cash is added.
        p.Run("video skip", "click Btn_ShopBuy5", "click Btn_ConfirmBuy", "wait 2.5");
        Assert.Equal("Video was skipped", Play.Text("TextResult"));
        Assert.Equal(" x 550", Play.Text("InfoCash"));
    }

    [Fact]
    public void TheInventoryShowsEmptyImagesOnlyForZeroCounts()
    {
        Play p = new Play();
        p.Run("click Btn_Shop", "click Btn_ShopBuy0", "click Btn_ConfirmBuy", "click Btn_CloseShop", "click Btn_Inventory");
        // The pack bought beforehand raises Standard to 13, while Keys keeps its default 10.
        Assert.Equal((" X 13", " X 10"), (Play.Text("TxtStandard"), Play.Text("TxtKeys")));
        Assert.False(Play.Get<Image>("EmptyStandard").enabled);
        // Cash is 0 after the purchase, so its empty image shows, while Standard's stays hidden.
        Assert.True(Play.Get<Image>("EmptyCash").enabled);
    }

    [Fact]
    public void TheCollectionOpensACaughtCreaturesDataAndModel()
    {
        Play p = new Play();
        // Marks creature 1 as caught; the relaunch then reads it, giving 1 of 4 collected.
        PlayerPrefs.SetInt("CubemonUnlocked1", 1);
        p = new Play(data: p.data);
        Assert.Equal("Collector\n1/4", Play.Text("CatchedText"));
        // An uncaught creature's button stays disabled.
        Assert.False(Play.Get<Button>("Cubeling").interactable);
        Assert.DoesNotContain("Exception", p.Run("click Btn_Cubemons", "click Blokko", "wait 0.5"));
        Assert.Equal(("Blokko", "55\n45\n35\n30 kg\nRock"), (Play.Text("TittleCubemonData"), Play.Text("Datos")));
        Assert.True(Play.Get<Camera>("CubemonCamera").enabled);
        p.Run("click Btn_ImgCubemonData");
        // Clicking the image spawns a clone of the creature model that plays its spell animation
        // and clip.
        Assert.True(Play.Get<Animator>("Blokko(Clone)").GetBool("Cast Spell"));
        Assert.Equal("BlokkoSpell", Play.Get<AudioSource>("Blokko(Clone)").clip.name);
        Assert.DoesNotContain("Exception", p.Run("click Btn_CloseCubemonData", "wait 1"));
        // Closing destroys the clone within a second and hides the data panel.
        Assert.Null(Play.Obj("Blokko(Clone)"));
        Assert.False(Play.Obj("PanelCubemonData").activeSelf);
    }

    [Fact]
    public void MusicAndSoundButtonsSwitchAndAreSavedAtOnce()
    {
        Play p = new Play();
        p.Run("click Btn_Music", "click Btn_Sound");
        Assert.Equal(("MusicOff", "SoundOff"), (Play.Get<Image>("Btn_Music").sprite.name, Play.Get<Image>("Btn_Sound").sprite.name));
        Assert.False(Play.Get<AudioSource>("MenuMusic").isPlaying);
        // Both prefs are 0 right after the clicks, with no quit or scene change needed.
        Assert.Equal(("0", "0"), (p.Pref("Music"), p.Pref("Sound")));
    }

    [Fact]
    public void PlaySavesShowsATipThenOpensTheCity()
    {
        Play p = new Play();
        // Buying first spends the cash to 0, which the City later shows as "$0"; space selects
        // character 1.
        p.Run("click Btn_Shop", "click Btn_ShopBuy0", "click Btn_ConfirmBuy", "key space", "click Btn_Play");
        Assert.Equal("1", p.Pref("skin"));
        Assert.True(Play.Obj("PanelTips").activeSelf);
        // The tip is one of the texts listed on the menu camera's component.
        Assert.Contains(Play.Get<Text>("TipText").text, Play.Get<Test>("MenuCamera").textTips);
        p.Run("wait 2.1");
        // The City loads once the 2.1 s tip delay has passed.
        Assert.Equal("City", Play.Scene);
        Assert.Equal("$0", Play.Text("TextCash"));
        Assert.NotNull(Play.Obj("Ranger(Clone)"));
    }

    [Fact]
    public void EscapeClosesAnOpenPanelBeforeItPrompts()
    {
        // A fixed seed keeps randomised behaviour the same on every run.
        Play p = new Play(seed: 1);
        p.Run("click Btn_Shop", "click Btn_Inventory", "key escape 0.2", "wait 0.1");
        Assert.False(Play.Get<Animator>("PanelShop").GetBool("Show"));
        Assert.False(Play.Get<Animator>("PanelInventory").GetBool("Show"));
        // Escape closes every open panel first and opens neither prompt.
        Assert.False(Play.Obj("PanelRate").activeSelf || Play.Obj("PanelExit").activeSelf);
        p.Run("key escape");
        Assert.True(Play.Obj("PanelRate").activeSelf);
        p.Run("click Btn_RateNo");
        Assert.True(Play.Obj("PanelExit").activeSelf);
        p.Run("click Btn_ExitNo");
        Assert.False(Play.Obj("PanelExit").activeSelf);
        // The full path, escape then "no" to rating then "yes" to exit, ends with the quit log.
        Assert.Contains("[Application] Quit", p.Run("key escape", "click Btn_RateNo", "click Btn_ExitYes"));
    }

    [Fact]
    public void RatingOpensTheStoreSavesRatedAndQuitsThenOnlyTheExitPromptComes()
    {
        Play p = new Play(seed: 1);
        string said = p.Run("key escape", "click Btn_RateYes");
        Assert.Contains("[Application] OpenURL https://play.google.com/store/apps/details?id=com.social.pixelmongo", said);
        Assert.Contains("[Application] Quit", said);
        // Rating saves "Yes", which a relaunch reads to skip the rating prompt.
        Assert.Equal("Yes", p.Pref("Rated"));
        new Play(seed: 1, data: p.data).Run("key escape");
        Assert.False(Play.Obj("PanelRate").activeSelf);
        Assert.True(Play.Obj("PanelExit").activeSelf);
    }

    [Fact]
    public void PlayGamesShareAndTheBannerReachTheirStandIns()
    {
        Play p = new Play();
        Assert.Contains("[Play Games] achievements: none", p.Run("click Btn_Achievements"));
        Assert.Contains("[Play Games] leaderboards: none", p.Run("click Btn_Leaderboards"));
        Assert.Contains("android.intent.extra.SUBJECT=", p.Run("click Btn_Share"));
        // No banner within the first 2.9 s of waiting; the next 0.2 s bring it.
        Assert.DoesNotContain("banner shown", p.Run("wait 2.9"));
        Assert.Contains("banner shown", p.Run("wait 0.2"));
    }

    [Fact]
    public void TheCarouselFollowsTheDragSnapsAndGrowsTheCentreItem()
    {
        Play p = new Play();
        // A leftward drag of 240 pixels over 0.2 s; the carousel then snaps to the next item.
        p.Run("swipe 640 150 400 150 0.2");
        p.Run("wait 1");
        Assert.Equal("Item1", Play.Text("ItemName"));
        // Item1 settles on x = 640, the screen centre, grown to 170 wide while Item0 shrinks to
        // 68.
        Assert.Equal(640, Play.Obj("Item1").transform.position.x, 0);
        Assert.Equal(170, ((RectTransform)Play.Obj("Item1").transform).sizeDelta.x, 0);
        Assert.Equal(68, ((RectTransform)Play.Obj("Item0").transform).sizeDelta.x, 0);
    }

    [Fact]
    public void TheCubeInLineWithTheCameraSlidesForwardAndIdles()
    {
        Play p = new Play();
        p.Run("wait 1");
        // Before any step, the first cube sits at z = -11.
        Assert.Equal(-11, Play.Obj("Rookie").transform.position.z, 1);
        p.Run("key space", "wait 2");
        // After a step and 2 s, that cube has slid to z = 0 while the next one is at -11.
        Assert.Equal(0, Play.Obj("Rookie").transform.position.z, 1);
        Assert.Equal(-11, Play.Obj("Ranger").transform.position.z, 1);
        int changes = 0, last = -1;
        // Samples the idle animation index every 0.25 s over 15 s; the first sample always counts
        // as a change because last starts at -1.
        for (int i = 0; i < 60; i++)
        {
            p.Run("wait 0.25");
            int now = (int)Play.Get<Animator>("Rookie").parameters["Animation_int"];
            if (now != last) changes++;
            last = now;
        }
        // Between 4 and 12 changes means the idle animation varies, but not on every sample.
        Assert.InRange(changes, 4, 12);
    }

    [Fact]
    public void TheCharacterChooserShowsTheSkinAndPlayOpensTheCity()
    {
        Play p = new Play();
        // Neither character model shows until a button is pressed.
        Assert.False(Play.Obj("Man").activeSelf || Play.Obj("Woman").activeSelf);
        p.Run("click Btn_Man");
        Assert.True(Play.Obj("Man").activeSelf);
        p.Run("click Btn_Woman");
        // Choosing one model hides the other.
        Assert.False(Play.Obj("Man").activeSelf);
        Assert.True(Play.Obj("Woman").activeSelf);
        p.Run("click Btn_PlayChooser");
        Assert.Equal("City", Play.Scene);
    }

    [Fact]
    public void TheLoaderOpensTheCityWhenItsButtonIsPressed()
    {
        Play p = new Play("Inicio");
        p.Run("wait 1");
        // The loader scene does not move on by itself within a second.
        Assert.Equal("Inicio", Play.Scene);
        p.Run("click Btn_Start");
        Assert.Equal("City", Play.Scene);
    }
}
