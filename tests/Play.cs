using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example, as a player types.</summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.DeleteAll();
        GameManagerScript.isNext = false;
    }

    /// <summary>Runs the commands and returns the screens they printed.</summary>
    protected static string Do(params string[] commands) => string.Concat(commands.Select(Example.Do));

    /// <summary>The named object, an active one first.</summary>
    protected static GameObject Find(string name) => Engine.objects.Where(o => o.name == name).OrderByDescending(o => o.activeInHierarchy).First();

    protected static bool Shown(string name) => Engine.objects.Any(o => o.name == name && o.activeInHierarchy);

    protected static float EnemyHealth(string name) => Enemy(name, "CEnemyHealth");

    protected static float EnemyStamina(string name) => Enemy(name, "CEnemyStamina");

    static float Enemy(string name, string field) => (float)typeof(EnemyScripting).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find(name).GetComponent<EnemyScripting>());

    /// <summary>Opens the menu and chooses the level with the weapon saved as chosen.</summary>
    protected static void StartLevel(int level, int weapon = 0)
    {
        PlayerPrefs.SetInt("Levels", level - 1);
        PlayerPrefs.SetInt("WeaponIndex", weapon);
        Example.Start();
        Do("Play", "Go", "Level" + level, "wait 2");
    }

    /// <summary>Waits in steps until the condition holds, for at most the given game seconds.</summary>
    protected static void WaitFor(Func<bool> condition, float seconds)
    {
        for (float waited = 0; !condition() && waited < seconds; waited += 0.5f) Do("wait 0.5");
        Assert.True(condition());
    }

    protected static void Kill(string enemy)
    {
        Do("walk " + enemy);
        WaitFor(() => { Do("Punch"); return EnemyHealth(enemy) <= 0; }, 60);
    }
}
