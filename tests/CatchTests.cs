/*
 * Checks the catch scene from the player's side. Each test uses Catch to open a seeded city, walk
 * to a creature and press Btn_Catch. It then feeds clicks, swipes, key presses, tilts and waits
 * through Play.Run, which returns what was printed. The tests assert on scene objects, on
 * ManagerCity's counters and on the saved preferences. Preferences written in the before action
 * are in place ahead of the city's load, so a test can start the catch with chosen ball counts or
 * with creatures already unlocked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CatchTests
{
    /// <summary>
    /// Looked up again on every access, so it always reads the ManagerCity of the current scene.
    /// </summary>
    static ManagerCity Mc => Play.Get<ManagerCity>("Code");
    /// <summary>
    /// Re-evaluated on every use, so after a ball is swapped it names the new clone; it is null
    /// once no active PocketBall is left, which tests use to check that the ball has gone.
    /// </summary>
    static PocketBall Ball => Engine.objects.Select(o => o.GetComponent<PocketBall>()).FirstOrDefault(b => b != null && b.gameObject.activeInHierarchy);

    /// <summary>Walks to the creature north-east of the safe house (seed 2) and opens the catch scene.</summary>
    static Play Catch(System.Action before = null)
    {
        // Seed 2 fixes where the creatures appear, so the walk below (45 degrees of turn, then 9.5
        // units of running) ends in front of one; the interactable check fails early if it does
        // not.
        Play p = CityTests.City(2, before);
        CityTests.Walk(p, 0.45f, 0.95f);
        Assert.True(Play.Get<Button>("Btn_Catch").interactable);
        p.Run("click Btn_Catch", "wait 0.1");
        return p;
    }

    [Fact]
    public void EnteringShowsTheCreatureTheFirstBallTheCameraAndTheCatchMusic()
    {
        // With no balls saved under Cubeballs0, the first ball offered is expected to be the
        // energy one.
        Play p = Catch(() => PlayerPrefs.SetInt("Cubeballs0", 0));
        Assert.False(Play.Obj("SceneCity").activeSelf);
        Assert.Equal(Play.Obj("CreaturePlace").transform, Play.Obj("Cubeling(Clone)").transform.parent);
        Assert.Equal(1.5, Play.Obj("Cubeling(Clone)").transform.lossyScale.x, 2);
        Assert.Equal("CubeballEnergy(Clone)", Ball.name);
        Assert.True(((WebCamTexture)Play.Get<MeshRenderer>("Background").material.mainTexture).isPlaying);
        Assert.Equal("CatchTheme", Mc.audioSource.clip.name);
        Assert.True(Mc.mainCameraCatch.enabled && !Mc.mainCameraCity.enabled);
    }

    [Fact]
    public void TiltingThePhoneTurnsTheCatchCamera()
    {
        Play p = Catch();
        p.Run("tilt 0 1 0", "wait 0.5", "tilt 0 0 0");
        // Half a second of tilt rate y = 1 must leave the camera's yaw at 300 degrees, to one
        // decimal, so the turn wraps into the 0 to 360 range.
        Assert.Equal(300, Play.Obj("CatchCamera").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TheSidePanelShowsCountsDisablesEmptyKindsAndReplacesTheBall()
    {
        Play p = Catch();
        // Emptying kind 2 just before the panel opens must leave Btn_BallPower disabled, while the
        // standard button still shows its count of 10.
        Mc.cantPokeball[2] = 0;
        p.Run("click Btn_ChooseCubeball", "wait 0.1");
        Assert.Equal("x 10", Play.Get<Button>("Btn_BallStandard").GetComponentInChildren<Text>().text);
        Assert.False(Play.Get<Button>("Btn_BallPower").interactable);
        p.Run("click Btn_BallFull", "wait 0.1");
        Assert.Equal("CubeballFull(Clone)", Ball.name);
        // Choosing another kind must replace the ball, not add a second one.
        Assert.Single(Engine.objects, o => o.GetComponent<PocketBall>() != null);
    }

    [Fact]
    public void AMissedThrowComesBackOneFewerAndTheLastBallGoes()
    {
        // With kinds 1 to 3 emptied, only the 10 standard balls remain, so the counts below can be
        // traced.
        Play p = Catch(() => { PlayerPrefs.SetInt("Cubeballs1", 0); PlayerPrefs.SetInt("Cubeballs2", 0); PlayerPrefs.SetInt("Cubeballs3", 0); });
        // A straight 300-pixel flick in 0.1 s and a slower 150-pixel swipe both leave the count at
        // 10; the expected cost, one ball, only shows for the diagonal throw that follows.
        p.Run("swipe 640 100 640 400 0.1", "wait 1");
        Assert.Equal(10, Mc.cantPokeball[0]);
        p.Run("swipe 640 100 640 250 0.3", "wait 1");
        Assert.Equal(10, Mc.cantPokeball[0]);
        // Btn_BackToCity is expected to do nothing while a ball is in the air.
        Assert.Contains("ignored", p.Run("swipe 640 100 1240 400 0.3", "wait 0.2", "click Btn_BackToCity"));
        p.Run("wait 1.8");
        // The ball is paid for only after it lands: 10 becomes 9 once the 1.8 s have passed, and
        // the next ball waits at (0, -0.5, 1).
        Assert.Equal(9, Mc.cantPokeball[0]);
        Assert.Equal(new Vector3(0, -0.5f, 1), Ball.transform.position);
        // A swipe that starts and ends on the same pixel must not throw.
        p.Run("swipe 640 300 640 300 0.3", "wait 2");
        Assert.Equal(9, Mc.cantPokeball[0]);
        // A second swipe given while the first ball flies is not counted: two swipes cost one
        // ball, 9 becomes 8.
        p.Run("swipe 640 100 1240 400 0.3", "swipe 640 100 1240 400 0.3", "wait 2");
        Assert.Equal(8, Mc.cantPokeball[0]);
        // Throwing the last ball leaves no ball, shows the buy message and keeps the shop, back
        // and choose buttons on screen.
        Mc.cantPokeball[0] = 1;
        p.Run("swipe 640 100 1240 400 0.3", "wait 2");
        Assert.Null(Ball);
        Assert.Equal("You need buy more cubeballs", Play.Text("TxtCatchScene"));
        Assert.True(Play.Obj("Btn_ShopCatch").activeSelf && Play.Obj("Btn_BackToCity").activeSelf && Play.Obj("Btn_ChooseCubeball").activeSelf);
    }

    [Fact]
    public void ACaughtCreatureCountsOpensItsDataAndGoesBackToTheCity()
    {
        Play p = Catch();
        // Tests expect a catch with maxRandomCatch at 4 and an escape with it at -1.
        Ball.maxRandomCatch = 4;
        p.Run("key space", "wait 1");
        Assert.True(Mc.cantPokeball[0] == 9 && Ball.prueba);
        // The trail's colour is checked right after the throw, along with the cost of one ball (10
        // becomes 9).
        Assert.Equal(new Color(0.5f, 0.29f, 0.153f, 0.02f), Play.Get<ParticleSystem>("TrailEffect(Clone)").startColor);
        p.Run("tilt 1 0 0", "wait 0.5", "tilt 0 0 0");
        // Tilting while the ball holds the creature must leave the camera unturned.
        Assert.Equal(Vector3.zero, Play.Obj("CatchCamera").transform.eulerAngles);
        // After 7 s the success message and the hunter count of 1 are up, and the creature's spawn
        // point is free again; after 7 s more the interstitial has run and the data scene shows
        // the new creature.
        p.Run("wait 7");
        Assert.Equal("Perfect !!!  you have a new cubemon", Play.Text("TxtDontCatch"));
        Assert.Equal("Hunter\n1", Play.Text("HunterText"));
        Assert.False(Mc.pointsInUse[Mc.numberPoint]);
        string said = p.Run("wait 7");
        Assert.Contains("interstitial shown", said);
        Assert.True(Play.Get<Button>("Cubeling").interactable);
        // One creature caught, none left on screen.
        Assert.Equal((1, 0), (Mc.cubemonsCatched, Mc.contPixEnPantalla));
        Assert.True(Play.Obj("SceneCubemon").activeSelf);
        Assert.Equal("Cubeling", Play.Text("TitleCubemonData"));
        p.Run("click Btn_CloseCubemonData");
        Assert.True(Play.Obj("SceneCity").activeSelf && Mc.mainCameraCity.enabled);
    }

    [Fact]
    public void ACreatureCaughtAgainCountsOnlyForHunter()
    {
        // A creature saved as unlocked before the catch counts only towards Hunter: no data scene
        // opens and listCubemonCatched stays empty.
        Play p = Catch(() => PlayerPrefs.SetInt("CubemonUnlocked0", 1));
        Ball.maxRandomCatch = 4;
        p.Run("key space", "wait 15");
        Assert.True(Play.Obj("SceneCity").activeSelf);
        Assert.False(Play.Obj("SceneCubemon").activeSelf);
        Assert.Equal((1, 1), (Mc.cubemonsCatched, Mc.hunter));
        Assert.Empty(Mc.listCubemonCatched);
    }

    [Fact]
    public void AnEscapedCreatureIsFollowedByANewOneWithTheSameBall()
    {
        // Two energy balls are saved, so the two throws below use both.
        Play p = Catch(() => PlayerPrefs.SetInt("Cubeballs1", 2));
        p.Run("click Btn_ChooseCubeball", "wait 0.1", "click Btn_BallEnergy", "wait 0.1");
        Ball.maxRandomCatch = -1;
        p.Run("key space", "wait 9");
        Assert.Equal("I am sorry. It has escaped", Play.Text("TxtDontCatch"));
        p.Run("wait 4");
        Assert.Equal("CubeballEnergy(Clone)", Ball.name);
        // After an escape, the message clears and a new creature is placed while the energy ball
        // is kept.
        Assert.NotNull(Play.Obj("CreaturePlace").GetComponentInChildren<Pixelmon>());
        Assert.False(Play.Obj("TxtDontCatch").activeSelf);
        Ball.maxRandomCatch = -1;
        p.Run("key space", "wait 13");
        // With both energy balls spent, the next ball is the standard one; First here takes any
        // PocketBall object, active or not.
        Assert.Equal("CubeballStandard(Clone)", Engine.objects.First(o => o.GetComponent<PocketBall>() != null).name);
    }

    [Fact]
    public void TheCatchShopSellsBallsAndItsVideoAdds500()
    {
        Play p = Catch();
        // The city starts with $50; Btn_ShopBuy1 is expected to be disabled at that amount.
        p.Run("click Btn_ShopCatch", "wait 0.1", "click Btn_ShopBuy1");
        Assert.False(Play.Get<Button>("Btn_ShopBuy1").interactable);
        p.Run("click Btn_ShopBuy0", "click Btn_ConfirmBuy");
        // Buying item 0 turns 10 balls into 13 and $50 into $0.
        Assert.Equal((13, 0), (Mc.cantPokeball[0], Mc.cantCash));
        // The video panel is up after 1 s, but the $500 only lands 1.2 s later.
        p.Run("click Btn_ShopBuy4", "click Btn_ConfirmBuy", "wait 1");
        Assert.True(Play.Obj("PanelVideoCatch").activeSelf);
        Assert.Equal(0, Mc.cantCash);
        p.Run("wait 1.2");
        Assert.Equal(500, Mc.cantCash);
        Assert.Equal("$500", Play.Text("InfoCashCatch"));
    }

    [Fact]
    public void BackReturnsTheCreatureToItsPointWithTheCitysCameraAndMusic()
    {
        Play p = Catch();
        p.Run("click Btn_BackToCity", "wait 0.1");
        Assert.True(Play.Obj("SceneCity").activeSelf && Mc.mainCameraCity.enabled);
        Assert.Equal("CityTheme", Mc.audioSource.clip.name);
        // Back puts the creature again at its city point, (8, 0, 8), removes the ball and stops
        // the webcam.
        Assert.Equal(new Vector3(8, 0, 8), Play.Obj("Cubeling(Clone)").transform.position);
        Assert.Null(Ball);
        Assert.False(((WebCamTexture)Play.Get<MeshRenderer>("Background").material.mainTexture).isPlaying);
        // Going back to the same creature must not add a second copy under CreaturePlace, and its
        // throw still costs one ball.
        p.Run("click Btn_Catch", "wait 0.1", "key space", "wait 0.5");
        Assert.Single(Play.Obj("CreaturePlace").GetComponentsInChildren<Pixelmon>());
        Assert.Equal(9, Mc.cantPokeball[0]);
    }

    [Fact]
    public void ThePhotoIsSavedShownAndShared()
    {
        Play p = Catch();
        GameObject ball = Ball.gameObject;
        p.Run("click Btn_Camera");
        // Camera mode hides the ball and disables the shop, back and choose controls.
        Assert.False(ball.activeSelf);
        Assert.False(Play.Obj("Btn_ShopCatch").activeSelf || Play.Obj("Btn_BackToCity").activeSelf || Play.Get<Button>("Btn_ChooseCubeball").interactable);
        p.Run("click Btn_Photo", "wait 0.1");
        byte[] png = System.IO.File.ReadAllBytes(System.IO.Path.Combine(p.data, "screenshot.png"));
        // The saved file must start with the four bytes of the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
        Assert.True(Play.Obj("PanelShare").activeSelf && Play.Get<AudioSource>("PanelShare").isPlaying);
        Assert.Equal(1280, Play.Get<RawImage>("ImageShot").texture.width);
        // Share sends the file's name and byte length to the share sheet.
        Assert.Contains($"screenshot.png ({png.Length} bytes)", p.Run("click Btn_Share"));
        Texture first = Play.Get<RawImage>("ImageShot").texture;
        p.Run("click Btn_ClosePanelShare");
        Assert.True(Play.Obj("Btn_Photo").activeSelf);
        p.Run("click Btn_Photo", "wait 0.1", "click Btn_ClosePanelShare");
        // Taking a second photo must destroy the first texture, which then compares equal to null,
        // and show a new one.
        Assert.True(first == null && Play.Get<RawImage>("ImageShot").texture != null);
        p.Run("click Btn_ClosePhoto");
        // Closing the photo mode brings back the ball and the hidden controls.
        Assert.True(ball.activeSelf && Play.Obj("Btn_ShopCatch").activeSelf && Play.Obj("Btn_Camera").activeSelf);
    }
}
