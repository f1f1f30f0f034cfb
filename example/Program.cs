/*
 * Runs the game as a text loop. Start puts the three scene builders into the scene list, loads
 * scene 0, runs frames until the loads stop and prints the screen. Main then reads one command per
 * line, and Do turns it into a button click, a walk, a volume change or a wait, lets any scene
 * load it caused finish, and prints the screen again. Each scene build first clears the shared
 * static fields (Canvas, Player, Music, Volume, Things), so the commands and Screen see only the
 * current scene's objects. Screen also empties the engine's sound and log lists, so each screen
 * shows only what happened since the last one.
 */
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does Unity's part: loads the scenes, runs the frames, turns each typed command into the touch a
/// player makes, and prints the screen after it.
/// </summary>
public static class Example
{
    /// <summary>
    /// Set by the scene builders, and null in a scene that has no such object; Screen, Walk and
    /// SetVolume check for null before using them.
    /// </summary>
    public static GameObject Canvas, Player;
    public static AudioSource Music;
    public static Slider Volume;
    /// <summary>The objects of the scene whose place is shown.</summary>
    public static readonly List<GameObject> Things = new List<GameObject>();
    /// <summary>
    /// Ends Main's loop, either through the quit command or when Application.quitting fires.
    /// </summary>
    public static bool Quit;
    const float WalkSpeed = 3;

    /// <summary>
    /// The static constructor runs once, so the handler is added only once however often Start is
    /// called.
    /// </summary>
    static Example() => Application.quitting += () => Quit = true;

    /// <summary>
    /// The loop also stops when input ends, because ReadLine then gives null.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        string line;
        while (!Quit && (line = Console.ReadLine()) != null) Console.WriteLine(Do(line));
    }

    /// <summary>Opens the game: the splash, then the menu.</summary>
    public static string Start()
    {
        // Clearing first keeps a second call to Start from adding the builders twice, so a scene's
        // index stays its place here: 0 splash, 1 menu, 2 level.
        SceneManager.scenes.Clear();
        foreach (var build in new Action[] { Scenes.Splash, Scenes.Menu, Scenes.Level })
            SceneManager.scenes.Add(() =>
            {
                // The reset runs before every build, so objects of the previous scene are no
                // longer referenced or listed once the new one is built.
                Canvas = Player = null;
                Music = null;
                Volume = null;
                Things.Clear();
                build();
            });
        Quit = false;
        // The count is taken before the load so that Settle can tell whether a load happened.
        int loads = Engine.Loads;
        Application.LoadLevel(0);
        Engine.Frame();
        Settle(loads);
        return Screen();
    }

    /// <summary>
    /// Split with a count of 2 keeps everything after the first space as one argument, such as the
    /// number after wait or volume. A line that is not a known command is tried as a button name.
    /// </summary>
    public static string Do(string line)
    {
        var words = line.Trim().Split(' ', 2);
        string said = null;
        // Taken before the command, so a click that loads a scene, such as Play or Home, shows the
        // new scene and not the old one.
        int loads = Engine.Loads;
        if (words[0] == "quit") Quit = true;
        else if (words[0] == "wait" && words.Length == 2) Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "walk" && words.Length == 2) said = Walk(words[1]);
        else if (words[0] == "volume" && words.Length == 2) said = SetVolume(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] != "") said = Click(line.Trim());
        // An empty line skips every command and only settles and reprints the screen.
        Settle(loads);
        return (said == null ? "" : said + "\n") + Screen();
    }

    /// <summary>A scene that loaded on the last frame starts before the screen is shown.</summary>
    static void Settle(int loads)
    {
        // Runs frames while the last frame changed the load count, and one frame more after the
        // last load so the new scene's scripts start. For example, with loads 0 and Engine.Loads
        // 1, it sets loads to 1 and runs a frame; if that frame loads again (Loads 2), it sets
        // loads to 2 and runs another frame, then stops at 2 == 2.
        for (; loads != Engine.Loads; Engine.Frame()) loads = Engine.Loads;
    }

    static string Click(string name)
    {
        // Several panels reuse a name, such as Home in three of the level's panels, so every
        // button with that name is found and the first active one is clicked.
        var named = Engine.objects.Where(o => o.name == name && o.GetComponent<Button>() != null).ToArray();
        if (named.Length == 0) return "There is no " + name + " button here.";
        var shown = named.FirstOrDefault(o => o.activeInHierarchy);
        if (shown == null) return name + " is hidden.";
        var button = shown.GetComponent<Button>();
        if (!button.interactable) return name + " is locked.";
        // Safe logs an exception from the handler instead of ending the program. The frame after
        // it lets the click's effects run before the screen is printed.
        Engine.Safe(button.onClick);
        Engine.Frame();
        return null;
    }

    static string SetVolume(float value)
    {
        if (Volume == null || !Volume.gameObject.activeInHierarchy) return "The volume slider is hidden.";
        // The value is clamped, so volume 5 sets the slider to its maxValue and a negative value
        // sets it to 0.
        Volume.value = Math.Clamp(value, 0, Volume.maxValue);
        Engine.Frame();
        return null;
    }

    /// <summary>Stands in for the joystick: walks the player toward the object until they touch.</summary>
    static string Walk(string name)
    {
        // Only objects listed in Things can be walked to, and only while they are active.
        var target = Things.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        if (Player == null || target == null) return "There is no " + name + " to walk to.";
        var me = Player.GetComponent<Collider>();
        // 60 / Step is 1800 frames, which is 60 seconds of game time. Each frame moves the player
        // WalkSpeed * Step * timeScale, which is 0.1 units at timeScale 1. With timeScale 0 the
        // player does not move and the walk ends as out of reach.
        for (int frame = 0; frame < 60 / Engine.Step; frame++)
        {
            // Checked before moving, so a target already in contact ends the walk without a step.
            if (Touching(target.transform, me)) return null;
            Player.transform.LookAt(target.transform.position);
            Player.transform.position += Player.transform.forward * WalkSpeed * Engine.Step * Time.timeScale;
            Engine.Frame();
        }
        return name + " is out of reach.";
    }

    /// <summary>
    /// Searches the target's children too, because a weapon's collider sits on its child Pickup.
    /// The player's own collider and inactive subtrees never count.
    /// </summary>
    static bool Touching(Transform t, Collider me)
    {
        if (!t.gameObject.activeInHierarchy) return false;
        var collider = t.GetComponent<Collider>();
        if (collider != null && collider != me && collider.Touches(me)) return true;
        return Enumerable.Range(0, t.childCount).Any(i => Touching(t.GetChild(i), me));
    }

    /// <summary>The active UI, the sounds, where things stand and what was logged since the last screen.</summary>
    public static string Screen()
    {
        // Formatted with the invariant culture, so decimals always use a dot.
        var screen = new StringBuilder(FormattableString.Invariant($"== scene {Application.loadedLevel}, {Time.time:0.0} s ==\n"));
        if (Canvas != null) screen.Append(Describe(Canvas.transform, ""));
        foreach (var thing in Things.Where(t => t.activeInHierarchy))
        {
            screen.Append(thing.name + " at " + thing.transform.position + " facing " + thing.transform.forward + Details(thing));
            // Distance to the player is given for every shown object but the player itself.
            if (Player != null && thing != Player) screen.Append(FormattableString.Invariant($", {Vector3.Distance(thing.transform.position, Player.transform.position):0.0} away"));
            screen.Append("\n");
            // Children are listed indented under their object, for example an enemy's health and
            // stamina bars.
            for (int i = 0; i < thing.transform.childCount; i++) screen.Append(Describe(thing.transform.GetChild(i), "  "));
        }
        if (Music != null) screen.Append("music: " + (Music.isPlaying ? "playing" : "stopped") + "\n");
        screen.Append(FormattableString.Invariant($"listener: {(AudioListener.pause ? "paused" : "on")}, volume {AudioListener.volume:0.00}\n"));
        if (Engine.Sounds.Count > 0) screen.Append("sounds: " + string.Join(", ", Collapse(Engine.Sounds)) + "\n");
        // Collapse groups equal lines in order of first appearance, so the lines a, b, a become "a
        // (x2)" and then "b".
        foreach (var line in Collapse(Engine.Log)) screen.Append("log: " + line + "\n");
        // Emptied after they are shown, so the next screen starts fresh.
        Engine.Sounds.Clear();
        Engine.Log.Clear();
        return screen.ToString();
    }

    /// <summary>Repeated lines as one, with their count, as Unity's console collapses them.</summary>
    static IEnumerable<string> Collapse(List<string> lines) => lines.GroupBy(l => l).Select(g => g.Count() > 1 ? g.Key + " (x" + g.Count() + ")" : g.Key);

    static string Describe(Transform t, string indent)
    {
        // An inactive object and its whole subtree are left out.
        if (!t.gameObject.activeInHierarchy) return "";
        var inner = string.Concat(Enumerable.Range(0, t.childCount).Select(i => Describe(t.GetChild(i), indent + "  ")));
        var details = Details(t.gameObject);
        // A node with no details of its own is printed only as a header for children that have
        // details; otherwise it is dropped.
        return details == "" && inner == "" ? "" : indent + t.gameObject.name + details + "\n" + inner;
    }

    static string Details(GameObject o)
    {
        var details = "";
        if (o.GetComponent<Text>() is Text text) details += ": " + text.text;
        if (o.GetComponent<Button>() is Button button) details += button.interactable ? " [button]" : " [locked]";
        // An image is tagged only if nothing was found before it, so a button's own image shows
        // [button] and not [image].
        if (o.GetComponent<Image>() is Image image)
        {
            if (image.type == Image.Type.Filled) details += FormattableString.Invariant($" {image.fillAmount * 100:0}%");
            if (image.sprite != null) details += " (" + image.sprite.name + ")";
            // Only a non-white tint is printed, such as the red of RedScreen.
            if (image.color.r != 1 || image.color.g != 1 || image.color.b != 1) details += " " + image.color;
            if (details == "") details = " [image]";
        }
        if (o.GetComponent<Slider>() is Slider slider) details += FormattableString.Invariant($" slider {slider.value:0.00}");
        if (o.GetComponent<Light>() is Light light) details += " light " + light.color;
        // A trail is listed only while it emits.
        if (o.GetComponent<MeleeWeaponTrail>() is MeleeWeaponTrail trail && trail.Emit) details += " trail";
        return details;
    }
}
