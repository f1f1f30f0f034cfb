/*
 * Plays levels through the menu: each test calls StartLevel to save a level and a weapon and open
 * that level, then drives it with Do commands (walk to an object, wait game seconds, press a
 * button). It checks the printed screen, positions, shown objects and script fields. WaitFor steps
 * time in half seconds, so timing asserts bracket an event between two waits.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// A property, so each use reads PlayerScripting.instance afresh after StartLevel builds the
    /// level.
    /// </summary>
    static PlayerScripting Hero => PlayerScripting.instance;

    [Fact]
    public void FirstLevelStartsWithTheTutorial()
    {
        StartLevel(1, weapon: 2);
        var screen = Do("wait 0.1");
        Assert.Contains("EnemyLeft: 1", screen);
        Assert.Contains("music: playing", screen);
        // With WeaponIndex 2 saved, the weapon on Level1Item is the Pan that the player walks to
        // below.
        Assert.Equal(Find("Level1Item").transform.position, Find("Pan").transform.position);
        Assert.Equal(Find("Level1Player").transform.position, Find("Player").transform.position);
        Assert.True(Vector3.Distance(Find("Player").transform.forward, Vector3.forward) < 0.01f);
        // The tutorial hides the hero panel until NextTut is pressed.
        Assert.True(Shown("hand") && Shown("swipeText") && Shown("NextTut") && !Shown("heropanel"));
        Do("NextTut");
        Assert.True(Shown("Text1") && Shown("heropanel") && Shown("NextTut2") && !Shown("NextTut"));
        Assert.Contains("Text2: Walk to the weapon", Do("NextTut2"));
        Assert.Contains("Text3: Pick it up", Do("walk Pan"));
        // Text4 needs the player to reach the enemy; waiting alone does not bring it.
        Assert.DoesNotContain("Text4", Do("wait 0.1"));
        Assert.Contains("Text4: Fight!", Do("walk Enemy1"));
    }

    [Fact]
    public void OtherLevelsPlaceTheirOwnEnemiesWithoutTutorial()
    {
        StartLevel(3, weapon: 6);
        var screen = Do("wait 0.1");
        Assert.Contains("EnemyLeft: 3", screen);
        Assert.Equal(Find("Level3Item").transform.position, Find("SBat").transform.position);
        Assert.Equal(Find("Level3Player").transform.position, Find("Player").transform.position);
        // Later levels skip the tutorial hand and hide the first level's object.
        Assert.True(Shown("heropanel") && !Shown("hand") && Shown("Enemy3") && !Shown("Level1"));
    }

    [Fact]
    public void EnemiesTurnWalkUpAndAttackInCombos()
    {
        StartLevel(1);
        var enemy = Find("Enemy1").GetComponent<EnemyScripting>();
        Do("wait 1");
        Assert.False(enemy.isLooking);
        Assert.True(Shown("Marker"));
        // At (0, 0, 8) the player is in sight: the enemy starts looking and sets isFight.
        Find("Player").transform.position = new Vector3(0, 0, 8);
        Do("wait 0.1");
        Assert.True(enemy.isLooking && enemy.GetComponent<Animator>().GetBool("isFight"));
        Do("walk Enemy1");
        Assert.True(enemy.isLooking);
        Assert.False(Shown("Marker"));
        Assert.False(enemy.GetComponent<Animator>().GetBool("toPlayer"));
        Do("wait 1");
        // Players start at 90 health, so a second at the enemy brings a hit.
        Assert.True(Hero.CPlayerHealth < 90);
        Assert.True(enemy.EnemyStaminaSlider.fillAmount > EnemyStamina("Enemy1") / 10);
        WaitFor(() => EnemyStamina("Enemy1") <= 0, 30);
        Assert.False(EnemyScripting.EhasStamina);
        float health = Hero.CPlayerHealth;
        // Stamina returns between 2.9 s and 3.1 s after the check that found it empty, with no hit
        // on the player meanwhile; one second later it stands at 5 to 9.
        Do("wait 2.9");
        Assert.Equal(health, Hero.CPlayerHealth);
        Do("wait 0.2");
        Assert.True(EnemyStamina("Enemy1") > 0 && EnemyScripting.EhasStamina);
        Do("wait 1");
        Assert.InRange(EnemyStamina("Enemy1"), 5, 9);
    }

    [Fact]
    public void PunchAndKickShowWhileAnEnemyLooksAndStaminaLasts()
    {
        StartLevel(1);
        Assert.Contains("Punch is hidden.", Do("Punch"));
        Do("walk Enemy1");
        var screen = Do("Kick", "wait 0.1");
        Assert.Contains("sounds: KickSound", screen);
        Assert.Contains("KickTrail trail", screen);
        // Enemies start at 15 health; with nothing picked up, a kick and a punch each take 1.
        Assert.Equal(14, EnemyHealth("Enemy1"));
        screen = Do("wait 1", "Punch", "wait 0.1");
        Assert.Contains("sounds: PunchSound", screen);
        Assert.Contains("HandTrail1 trail", screen);
        Assert.Equal(13, EnemyHealth("Enemy1"));
        Assert.True(Hero.CPlayerStamina < 10);
        // Punching until the button hides drains stamina to 0 and hides Kick too; both return
        // after 3.1 s, and after a punch and 1 s more stamina stands at 5 to 9.
        WaitFor(() => { Do("Punch"); return !Shown("Punch"); }, 30);
        Assert.True(Hero.CPlayerStamina <= 0 && !Shown("Kick"));
        Do("wait 3.1");
        Assert.True(Shown("Punch") && Shown("Kick"));
        Do("Punch", "wait 1");
        Assert.InRange(Hero.CPlayerStamina, 5, 9);
    }

    [Theory]
    [InlineData(null, 0, 1f)]
    [InlineData("Knife", 1, 1.5f)]
    [InlineData("Hammer", 2, 2f)]
    [InlineData("Pan", 3, 1f)]
    [InlineData("BBat", 4, 2.5f)]
    [InlineData("Axe", 5, 3f)]
    [InlineData("machete", 6, 2.75f)]
    [InlineData("SBat", 7, 3.5f)]
    public void PickedWeaponIsHeldInItsHandAndSetsTheDamage(string weapon, int hand, float damage)
    {
        // The saved WeaponIndex is the weapon's place in Scenes.WeaponNames; the unarmed row saves
        // 0 and picks nothing.
        StartLevel(1, weapon == null ? 0 : Array.IndexOf(Scenes.WeaponNames, weapon));
        if (weapon != null)
        {
            Assert.Contains("Pick [button]", Do("walk " + weapon));
            Do("Pick", "wait 0.1");
            Assert.False(Shown("Pick"));
            Assert.Equal(Find("handPos" + hand).transform.position, Find(weapon).transform.position);
        }
        Do("walk Enemy1", "Punch", "wait 0.1");
        // One punch takes the row's damage from 15: the Axe row leaves 12.
        Assert.Equal(15 - damage, EnemyHealth("Enemy1"));
    }

    [Fact]
    public void KillingTheLastEnemyWinsTheLevel()
    {
        StartLevel(1, weapon: 6);
        // The SBat hits for 3.5, so five punches take 15 health to -2.5.
        Do("walk SBat", "Pick");
        Kill("Enemy1");
        WaitFor(() => GameManagerScript.instance.TempTarget == 0, 5);
        var screen = Do("wait 0.1");
        Assert.Contains("EnemyLeft: 0", screen);
        Assert.Contains("music: stopped", screen);
        Assert.False(Shown("Punch") || Shown("Kick"));
        // The clap and the Win animation come within 2 s, before the complete panel.
        Assert.Contains("sounds: clap", Do("wait 2"));
        Assert.Equal("Win", Find("Player").GetComponent<Animator>().current.name);
        Assert.False(Shown("Enemy1") || Shown("MissionCompletePanel"));
        screen = Do("wait 3");
        // Within 3 s more the panel shows 100 coins and 50 cash, and both totals and one finished
        // level are saved.
        Assert.Contains("TCoinsMC: 100", screen);
        Assert.Contains("TCashMC: 50", screen);
        Assert.Equal((100, 50, 1), (PlayerPrefs.GetInt("TotalCoins"), PlayerPrefs.GetInt("TotalCash"), PlayerPrefs.GetInt("Levels")));
        screen = Do("Next");
        Assert.Contains("LevelSelectionPanel", screen);
        Assert.Contains("Level2 [button]", screen);
    }

    [Fact]
    public void DyingOffersOneReviveThenFails()
    {
        PlayerPrefs.SetInt("currentBoost", 1);
        StartLevel(1);
        var health = Find("Health").GetComponent<Image>();
        Do("walk Enemy1");
        WaitFor(() => Hero.CPlayerHealth <= 50, 200);
        Assert.NotEqual(Color.white, health.color);
        WaitFor(() => GameManagerScript.PlayerDied, 200);
        var enemy = Find("Enemy1").transform.position;
        var screen = Do("wait 1");
        Assert.Contains("RedScreen", screen);
        Assert.Contains("music: stopped", screen);
        Assert.Equal(enemy, Find("Enemy1").transform.position);
        // Pressing Boost while dead leaves the saved boost unused.
        Do("Boost");
        Assert.Equal(1, PlayerPrefs.GetInt("currentBoost"));
        // The reward offer comes within 4 s; RewardVideo revives the player to about 90 health and
        // restarts the music.
        Assert.Contains("RewardPanel", Do("wait 4"));
        screen = Do("RewardVideo");
        Assert.InRange(Hero.CPlayerHealth, 89, 90);
        Assert.Contains("music: playing", screen);
        Assert.DoesNotContain("RewardPanel", screen);
        Assert.DoesNotContain("RedScreen", screen);
        WaitFor(() => { Do("Punch"); return !Shown("Punch"); }, 30);
        Do("wait 3.1");
        Assert.True(Shown("Punch"));
        WaitFor(() => GameManagerScript.PlayerDied, 200);
        screen = Do("wait 0.1");
        // The second death goes straight to the fail panel; no reward offer follows within 6 s.
        Assert.Contains("MissionFailPanel", screen);
        Assert.DoesNotContain("RewardPanel", Do("wait 6"));
        screen = Do("Retry");
        Assert.Equal(90, Hero.CPlayerHealth);
        Assert.DoesNotContain("MissionFailPanel", screen);
    }

    [Fact]
    public void CancellingTheRewardFails()
    {
        StartLevel(1);
        Do("walk Enemy1");
        WaitFor(() => Shown("RewardPanel"), 300);
        var screen = Do("CancelReward");
        // Declining the offer fails the level and requests the LevelFail ad.
        Assert.Contains("MissionFailPanel", screen);
        Assert.Contains("Ads: LevelFail", screen);
        Assert.DoesNotContain("RewardPanel", Do("wait 6"));
    }

    [Fact]
    public void BoostRefillsHealthWhileThereAreBoosts()
    {
        PlayerPrefs.SetInt("currentBoost", 1);
        StartLevel(1);
        Do("walk Enemy1");
        WaitFor(() => Hero.CPlayerHealth < 88, 30);
        // The one boost refills health to 90 and shows 0 left; a second press, with none left,
        // changes nothing.
        Assert.Contains("TotalBoost: 0", Do("Boost"));
        Assert.Equal(90, Hero.CPlayerHealth);
        WaitFor(() => Hero.CPlayerHealth < 88, 30);
        float health = Hero.CPlayerHealth;
        Do("Boost");
        Assert.Equal(health, Hero.CPlayerHealth);
    }

    [Fact]
    public void PauseHoldsTimeInvokesAndMusic()
    {
        StartLevel(1, weapon: 6);
        var screen = Do("Pause");
        Assert.Contains("MissionPausePanel", screen);
        Assert.Contains("music: stopped", screen);
        Assert.Contains("music: playing", Do("Resume"));
        // Retry from pause closes the panel and sets timeScale back to 1.
        Do("Pause", "Retry");
        Assert.False(Shown("MissionPausePanel"));
        Assert.Equal(1, Time.timeScale);
        Do("walk SBat", "Pick");
        Kill("Enemy1");
        WaitFor(() => GameManagerScript.instance.TempTarget == 0, 5);
        Do("Pause");
        // Paused after the win, timeScale is 0, so 6 s of waiting do not bring the complete panel;
        // after Resume it shows within 5 s.
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("MissionCompletePanel", Do("wait 6"));
        Do("Resume");
        Assert.Contains("MissionCompletePanel", Do("wait 5"));
        Do("Home");
        // Home loads scene 1, the main menu.
        Assert.True(Application.loadedLevel == 1 && Shown("MainMenuPanel"));
    }

    [Fact]
    public void LightCyclesAndTheCarDrivesToItsWaypoint()
    {
        StartLevel(2);
        var light = GameManagerScript.instance.lt;
        var wheel = Find("Wheel1").transform;
        Do("wait 0.1");
        var (color, turn) = (light.color, wheel.forward);
        Do("wait 0.3");
        Assert.NotEqual(color, light.color);
        // Within 0.3 s the light shifts to a mix with green 0 and red plus blue equal to 1.
        Assert.True(light.color.g == 0 && Math.Abs(light.color.r + light.color.b - 1) < 0.001f);
        Assert.NotEqual(turn, wheel.forward);
        Do("wait 10");
        // Within 10 s the car comes within 1 unit of the waypoint, after which the wheel stops
        // turning.
        Assert.True(Vector3.Distance(Find("Car").transform.position, Find("Waypoint").transform.position) <= 1);
        turn = wheel.forward;
        Do("wait 1");
        Assert.Equal(turn, wheel.forward);
    }
}
