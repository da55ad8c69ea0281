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
        Play p = City(1, () => { PlayerPrefs.SetInt("skin", 1); PlayerPrefs.SetInt("CubemonUnlocked2", 1); PlayerPrefs.SetInt("TotalHunter", 4); PlayerPrefs.SetInt("Music", 0); });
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
        p.Run("click Btn_NextTutorial", "click Btn_NextTutorial", "click Btn_NextTutorial");
        Assert.Equal("Stand in front of a cubemon and catch it", Play.Text("TutorialText"));
        p.Run("click Btn_CloseTutorial");
        Assert.False(Play.Obj("PanelTutorial").activeSelf);
        Assert.Equal("1", p.Pref("TotalTime"));
        City(1, null, p.data);
        Assert.False(Play.Obj("PanelTutorial").activeSelf);
    }
}
