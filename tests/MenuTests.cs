/*
 * Walks the menu scenes by pressing buttons and checks which scene each loads and what each writes
 * to PlayerPrefs. tiep decides how many Adv stage buttons the map shows, sprit records the chosen
 * stage and pla1 the chosen fighter. Banner state is read from admmobb's private ban field by
 * reflection.
 */
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuTests : Play
{
    [Fact]
    public void MainMenuLoadsItsScenesHidesTheBannerAndDeleWipesTheSavedKeys()
    {
        var banner = (BannerView)typeof(admmobb).GetField("ban", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Object.FindObjectOfType<admmobb>());
        Assert.True(banner.shown);
        Press("an");
        Assert.False(banner.shown);
        Press("Adva");
        Assert.Equal("Map", Engine.SceneName);
        Assert.False(banner.loaded);
        Press("Vee", "Fightt");
        Assert.Equal("Mode", Engine.SceneName);
        Press("VEE");
        PlayerPrefs.SetInt("tiep", 4);
        // Dele must leave PlayerPrefs empty, including the tiep key set just before it.
        Press("Dele");
        Assert.Empty(PlayerPrefs.All);
        Press("Quitt");
        Assert.True(Engine.QuitAsked);
    }

    [Fact]
    public void ModeMenuLoadsEachModeAndGoesBack()
    {
        Press("Fightt", "VEE");
        Assert.Equal("Menu", Engine.SceneName);
        Press("Fightt", "VS1");
        Assert.Equal("Map", Engine.SceneName);
        Press("Vee", "Fightt", "VS2");
        Assert.Equal("Choose2", Engine.SceneName);
    }

    [Fact]
    public void MapShowsOneStageButtonPerUnlockedStageAndSavesTheChoice()
    {
        Press("Adva");
        Assert.Equal(new[] { "Adv1" }, StageButtons());
        Press("Vee");
        PlayerPrefs.SetInt("tiep", 3);
        Press("Adva");
        // With no tiep saved only Adv1 shows, and a tiep of 3 yields Adv1 through Adv3 in order.
        Assert.Equal(new[] { "Adv1", "Adv2", "Adv3" }, StageButtons());
        Assert.Equal(0, PlayerPrefs.GetInt("sprit"));
        Press("Adv3");
        Assert.Equal(3, PlayerPrefs.GetInt("sprit"));
        Assert.Equal("Choose", Engine.SceneName);
    }

    static string[] StageButtons() => Game.Buttons().Select(b => b.call).Where(c => c.StartsWith("Adv")).ToArray();

    [Fact]
    public void FighterChoiceSavesPla1AndShowsTheStagePicture()
    {
        PlayerPrefs.SetInt("tiep", 2);
        Press("Adva", "Adv2");
        Assert.Equal(0, PlayerPrefs.GetInt("pla1"));
        // The Choose scene shows the picture of the stage picked on the map, stage2 for Adv2, and
        // pla1 stays 0 until a fighter is picked.
        Assert.Equal("stage2", GameObject.Find("Boss").GetComponent<Image>().sprite.name);
        Press("con15");
        Assert.Equal(15, PlayerPrefs.GetInt("pla1"));
        Press("VEE");
        Assert.Equal("Map", Engine.SceneName);
    }
}
