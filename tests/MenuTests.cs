using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FirstLaunchGrantsAndSavesTheDefaults()
    {
        Play p = new Play();
        Assert.Equal(" x 50", Play.Text("InfoCash"));
        Assert.Equal("10", p.Pref("Keys"));
        Assert.Equal(new[] { "10", "1", "1", "1" }, new[] { p.Pref("Cubeballs0"), p.Pref("Cubeballs1"), p.Pref("Cubeballs2"), p.Pref("Cubeballs3") });
        Assert.Equal("1", p.Pref("UnlockedPlayer1"));
        Assert.Equal("1", p.Pref("Music"));
    }
}
