/*
 * Drives the main menu through Example.Start and Do, checking the printed screen, the buttons, the
 * sprites and the values saved in PlayerPrefs. Each test saves the progress it needs before
 * starting, on top of the PlayerPrefs that the base constructor clears.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void MenuOpensWithTheSavedProgressAndTheTitleSounds()
    {
        PlayerPrefs.SetInt("TotalCoins", 120);
        PlayerPrefs.SetInt("TotalCash", 30);
        PlayerPrefs.SetInt("currentBoost", 2);
        PlayerPrefs.SetInt("Levels", 1);
        var screen = Example.Start();
        Assert.Contains("sounds: sound1", screen);
        // sound1 plays at once and sound2 within 1.1 s, when the saved totals show.
        screen = Do("wait 1.1");
        Assert.Contains("TotalCoins: 120", screen);
        Assert.Contains("TotalCash: 30", screen);
        Assert.Contains("TotalBoost: 2", screen);
        Assert.Contains("sounds: sound2", screen);
        // One finished level saved opens Level2 only.
        Assert.True(Find("Level2").GetComponent<Button>().interactable);
        Assert.False(Find("Level3").GetComponent<Button>().interactable);
        Assert.Equal("MusicOn", Find("Music").GetComponent<Button>().image.sprite.name);
        Assert.Equal("SoundOn", Find("Sound").GetComponent<Button>().image.sprite.name);
    }

    [Fact]
    public void StoreWalksTheWeaponsAndBuysWithCash()
    {
        PlayerPrefs.SetInt("TotalCash", 120);
        Example.Start();
        var screen = Do("Play");
        // The store starts at the Knife, already owned, with no weapon before it.
        Assert.Contains("Knife at", screen);
        Assert.Contains("PrevWeapon [locked]", screen);
        Assert.Contains("Go [button]", screen);
        screen = Do("NextWeapon");
        Assert.Contains("Hammer at", screen);
        // The Hammer costs 50 cash: buying it leaves 70 of 120, marks Weapon1 owned and selects
        // it.
        Assert.Contains("WeaponCost: 50", screen);
        Assert.Contains("BuyWeapon [button]", screen);
        Assert.DoesNotContain("Go [button]", screen);
        Assert.Contains("Go [button]", Do("BuyWeapon"));
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCash"));
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon1"));
        Assert.Equal(1, PlayerPrefs.GetInt("WeaponIndex"));
        // Five steps on from the Hammer reach the SBat, the last weapon; 70 cash cannot buy it, so
        // the in-app panel opens and no cash is taken.
        screen = Do("NextWeapon", "NextWeapon", "NextWeapon", "NextWeapon", "NextWeapon");
        Assert.Contains("SBat at", screen);
        Assert.Contains("NextWeapon [locked]", screen);
        Assert.Contains("InappPanel", Do("BuyWeapon"));
        Assert.Equal(70, PlayerPrefs.GetInt("TotalCash"));
        Assert.DoesNotContain("InappPanel", Do("ExitInApp"));
        screen = Do("PrevWeapon", "PrevWeapon", "PrevWeapon", "PrevWeapon", "PrevWeapon");
        // Back at the owned Hammer, Go shows again.
        Assert.Contains("Hammer at", screen);
        Assert.Contains("Go [button]", screen);
        Assert.Contains("LevelSelectionPanel", Do("Go"));
        Assert.Contains("StorePanel", Do("BackToStore"));
        Assert.Contains("MainMenuPanel", Do("BackToMain"));
    }

    [Fact]
    public void BoostsAreBoughtWithCoins()
    {
        PlayerPrefs.SetInt("TotalCoins", 400);
        Example.Start();
        Assert.Contains("BuyBoostPanel", Do("BuyBoost"));
        // The two boost offers together add four boosts for 350 coins, leaving 50, too few for
        // Boost1.
        Do("Boost1", "Boost2");
        Assert.Equal(4, PlayerPrefs.GetInt("currentBoost"));
        Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Contains("InappPanel", Do("Boost1"));
        Assert.Equal(4, PlayerPrefs.GetInt("currentBoost"));
        Do("ExitInApp");
        Assert.False(Shown("BuyBoostPanel") || Shown("InappPanel"));
        // InApp from the boost panel swaps it for the in-app panel.
        Do("BuyBoost", "InApp");
        Assert.True(Shown("InappPanel") && !Shown("BuyBoostPanel"));
        Do("ExitInApp", "BuyBoost", "ExitBuyBoost");
        Assert.False(Shown("BuyBoostPanel"));
    }

    [Fact]
    public void SettingsTurnMusicSoundAndVolume()
    {
        Example.Start();
        // The volume slider only works once Settings is open.
        Assert.Contains("The volume slider is hidden.", Do("volume 0.3"));
        Do("Settings", "Sound");
        Assert.Equal("SoundOff", Find("Sound").GetComponent<Button>().image.sprite.name);
        // With sound off, pressing Music logs that a disabled audio source cannot play, and the
        // listener pauses.
        Assert.Contains("Can not play a disabled audio source", Do("Music"));
        Assert.True(AudioListener.pause);
        Assert.Equal("MusicOff", Find("Music").GetComponent<Button>().image.sprite.name);
        Do("Sound");
        Assert.Equal("SoundOn", Find("Sound").GetComponent<Button>().image.sprite.name);
        // With sound back on, Music plays the click and unpauses the listener.
        Assert.Contains("sounds: ClickSound", Do("Music"));
        Assert.False(AudioListener.pause);
        Do("volume 0.3");
        Assert.Equal(0.3f, AudioListener.volume, 3);
        Assert.Contains("MainMenuPanel", Do("BackToMain"));
    }

    [Fact]
    public void QuitAsksFirst()
    {
        Example.Start();
        Assert.Contains("QuitPanel", Do("Quit"));
        Assert.Contains("MainMenuPanel", Do("No"));
        // No returns to the menu without quitting; Yes quits.
        Assert.False(Example.Quit);
        Do("Quit", "Yes");
        Assert.True(Example.Quit);
    }

    [Fact]
    public void RateOpensTheGamesAddress()
    {
        Example.Start();
        // Rate is expected to log an OpenURL call for the game's page.
        Assert.Contains("log: Opening market://details?id=com.example.streetfight", Do("Rate"));
    }

    [Fact]
    public void AnUnlockedLevelLoadsAfterTwoSeconds()
    {
        Example.Start();
        Do("Play", "Go");
        Assert.Contains("Level2 is locked.", Do("Level2"));
        var screen = Do("Level1");
        Assert.Contains("LoadingPanel", screen);
        Assert.Contains("Ads: ShowInterstitial", screen);
        // The level, scene 2, loads between 1.9 s and 2.1 s after Level1 is pressed; then coins
        // 100, cash 50 and one target are set.
        Assert.Contains("scene 1", Do("wait 1.9"));
        Assert.Contains("scene 2", Do("wait 0.2"));
        Assert.Equal((100, 50, 1), (GUIScripting.currentCoins, GUIScripting.currentCash, GUIScripting.Targets));
    }
}
