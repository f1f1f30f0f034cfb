/*
 * Builds each scene in code. Splash only asks for scene 1. Menu wires a GUIScripting with its top
 * bar, panels, store, level buttons and settings. Level wires a GameManagerScript and a
 * PlayerScripting player with animator states, plus the enemies of each level, weapon pickups,
 * sounds, a light and a car. Small helpers make named objects under a parent, sometimes inactive,
 * and add a Text, Button, filled Image, AudioSource or Animator. The builders also fill Example's
 * static fields, which Example clears before each build. Some script fields are taken by child
 * index, so the order in which children are made matters.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes by build order, as Unity would load them from its scene files: each object
/// that a script's field names, assigned the way the scene would, and the button clicks bound as
/// OnClick would be.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The index is shared by the menu's weapon models, the WeaponCostInt prices and the level's
    /// weapon objects, so Pan, at index 2, costs 100. In the level, each name is also the weapon's
    /// tag.
    /// </summary>
    public static readonly string[] WeaponNames = { "Knife", "Hammer", "Pan", "BBat", "Axe", "machete", "SBat" };

    /// <summary>
    /// The parent is set before SetActive. A null parent makes a root object, and the engine
    /// awakens roots after the scene is built.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Height is always 0, so everything stands on one ground plane.
    /// </summary>
    static GameObject At(GameObject o, float x, float z)
    {
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        var label = Obj(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each button also gets an Image. Its onClick is set to the single given action, replacing any
    /// earlier one.
    /// </summary>
    static GameObject Btn(string name, GameObject parent, Action click, bool active = true)
    {
        var o = Obj(name, parent, active);
        o.AddComponent<Image>();
        o.AddComponent<Button>().onClick = click;
        return o;
    }

    /// <summary>
    /// Filled, so Example prints the bar's fill as a percentage.
    /// </summary>
    static Image Bar(string name, GameObject parent)
    {
        var bar = Obj(name, parent).AddComponent<Image>();
        bar.type = Image.Type.Filled;
        return bar;
    }

    /// <summary>
    /// The tag lets scripts find a sound by tag, such as PSound. A source made inactive with
    /// playOnAwake set is meant to play once a script activates it.
    /// </summary>
    static AudioSource Sound(string name, string tag = "Untagged", bool playOnAwake = false, GameObject parent = null, bool active = true)
    {
        var o = Obj(name, parent, active);
        o.tag = tag;
        var source = o.AddComponent<AudioSource>();
        source.playOnAwake = playOnAwake;
        return source;
    }

    /// <summary>
    /// The Animator takes the first state whose name is queued, and otherwise the first whose
    /// trigger is set, so the order of states decides ties.
    /// </summary>
    static Animator Controller(GameObject o, params AnimatorState[] states)
    {
        var animator = o.AddComponent<Animator>();
        animator.states.AddRange(states);
        return animator;
    }

    static AnimatorBehaviour Behaviour(string name) => new AnimatorBehaviour { currentAnimation = name };
    static AB2 Hit(string name) => new AB2 { currentAnimation = name };

    /// <summary>Scene 0: a splash that goes straight on to the menu.</summary>
    public static void Splash() => Application.LoadLevel(1);

    /// <summary>Scene 1: the menu.</summary>
    public static void Menu()
    {
        // The click sound made here is played before every menu button's handler runs.
        var gui = Obj("GUI").AddComponent<GUIScripting>();
        var click = Sound("ClickSound");
        // The button's name is the command passed to gui.Buttons, so renaming a button changes
        // what it does.
        Action buttons(string name) => () => { click.Play(); gui.Buttons(name); };
        // Reads Example.Canvas at call time, so panel must only be called after Canvas is set
        // below.
        GameObject panel(string name, bool active, params string[] names)
        {
            var p = Obj(name, Example.Canvas, active);
            foreach (var b in names) Btn(b, p, buttons(b));
            return p;
        }
        Example.Canvas = Obj("Canvas");
        var top = Obj("TopBar", Example.Canvas);
        gui.TotalCoins = Label("TotalCoins", top);
        gui.TotalCash = Label("TotalCash", top);
        gui.TotalBoost = Label("TotalBoost", top);
        Btn("BuyBoost", top, buttons("BuyBoost"));

        gui.MainMenuPanel = panel("MainMenuPanel", true, "Play", "Settings", "Quit", "Rate");
        var title = Obj("Title", gui.MainMenuPanel);
        title.AddComponent<Image>();
        // gui1 has length 0, so it ends on the first advance after it starts and moves on to gui2,
        // which never ends by time. Play only queues gui1, so it starts at the next advance.
        Controller(title, new AnimatorState { name = "gui1", length = 0, behaviours = new[] { Hit("gui1") }, next = "gui2" },
            new AnimatorState { name = "gui2", behaviours = new[] { Hit("gui2") }, final = true }).Play("gui1");
        gui.sound1 = Sound("sound1", playOnAwake: true, active: false).gameObject;
        gui.sound2 = Sound("sound2", playOnAwake: true, active: false).gameObject;

        gui.StorePanel = panel("StorePanel", false, "PrevWeapon", "NextWeapon", "BuyWeapon", "Go", "BackToMain");
        // These indexes follow the order of the names given to panel: PrevWeapon 0, NextWeapon 1,
        // BuyWeapon 2, Go 3. The WeaponCost label is added after them, at index 5.
        gui.prevWeapon = gui.StorePanel.transform.GetChild(0).gameObject;
        gui.nextWeapon = gui.StorePanel.transform.GetChild(1).gameObject;
        gui.BuyButton = gui.StorePanel.transform.GetChild(2).gameObject;
        gui.GoButton = gui.StorePanel.transform.GetChild(3).gameObject;
        gui.WeaponCost = Label("WeaponCost", gui.StorePanel);
        gui.Weapon = Obj("Weapon");
        // Each model starts hidden and is listed in Things, so it appears on the screen once it is
        // shown.
        foreach (var name in WeaponNames) Example.Things.Add(Obj(name, gui.Weapon, false).AddComponent<weaponScript>().gameObject);
        gui.WeaponCostInt = new[] { 0, 50, 100, 150, 200, 250, 300 };

        gui.LevelSelectionPanel = panel("LevelSelectionPanel", false, "BackToStore");
        gui.Levelcontent = Obj("Levelcontent", gui.LevelSelectionPanel);
        for (int level = 1; level <= 3; level++)
        {
            // A fresh copy is taken each time round, because every closure would otherwise share
            // the loop variable and see its last value, 4.
            int chosen = level;
            Btn("Level" + level, gui.Levelcontent, () => { click.Play(); gui.SetTargets(chosen); gui.SelectLevel(chosen); });
        }
        Btn("ComingSoon", gui.Levelcontent, () => click.Play());
        // Children 0 to 3 are Level1, Level2, Level3 and ComingSoon, so all four start locked.
        for (int i = 0; i < 4; i++) gui.Levelcontent.transform.GetChild(i).GetComponent<Button>().interactable = false;
        // One reward per level, in level order.
        gui.CoinReward = new[] { 100, 150, 200 };
        gui.CashReward = new[] { 50, 100, 150 };
        gui.LoadingPanel = Obj("LoadingPanel", Example.Canvas, false);
        Label("Loading", gui.LoadingPanel, "Loading...");

        gui.QuitPanel = panel("QuitPanel", false, "Yes", "No");
        Label("Question", gui.QuitPanel, "Quit the game?");
        gui.BuyBoostPanel = panel("BuyBoostPanel", false, "Boost1", "Boost2", "InApp", "ExitBuyBoost");
        gui.InappPanel = panel("InappPanel", false, "ExitInApp");
        gui.SettingsPanel = panel("SettingsPanel", false, "Music", "Sound", "BackToMain");
        // Index 0 is the Music button and 1 is the Sound button, in the order given to panel.
        gui.MusicButton = gui.SettingsPanel.transform.GetChild(0).gameObject;
        gui.SoundButton = gui.SettingsPanel.transform.GetChild(1).gameObject;
        // In each pair, index 0 is the on sprite and index 1 the off sprite.
        gui.musicOnOff = new[] { new Sprite { name = "MusicOn" }, new Sprite { name = "MusicOff" } };
        gui.soundOnOff = new[] { new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" } };
        var volume = Obj("Volume", gui.SettingsPanel);
        Example.Volume = volume.AddComponent<Slider>();
        // The same slider is the volumupdown script's sound and the target of the volume command.
        volume.AddComponent<volumupdown>().sound = Example.Volume;
        gui.ClickSound = click.gameObject;
        gui.url = "market://details?id=com.example.streetfight";
    }

    /// <summary>
    /// The arrays are indexed by level number minus one. Level 1 has one enemy, level 2 two and
    /// level 3 three.
    /// </summary>
    static readonly Vector3[] PlayerStart = { new Vector3(0, 0, 0), new Vector3(0, 0, 2), new Vector3(1, 0, 0) };
    static readonly Vector3[] ItemStart = { new Vector3(2, 0, 4), new Vector3(-3, 0, 5), new Vector3(3, 0, 4) };
    static readonly Vector3[][] EnemyStart =
    {
        new[] { new Vector3(0, 0, 20) },
        new[] { new Vector3(-3, 0, 22), new Vector3(3, 0, 24) },
        new[] { new Vector3(-4, 0, 21), new Vector3(0, 0, 25), new Vector3(4, 0, 23) },
    };

    /// <summary>Scene 2: the levels, the player, the enemies and the HUD.</summary>
    public static void Level()
    {
        // The player gets the Player tag and a solid collider, so enemies and walls of other
        // colliders push against it and touch it.
        var game = Obj("GameManager").AddComponent<GameManagerScript>();
        var player = Obj("Player");
        player.tag = "Player";
        player.AddComponent<Rigidbody>();
        player.AddComponent<Collider>();
        var hero = player.AddComponent<PlayerScripting>();
        Example.Player = game.Player = player;
        Example.Things.Add(player);
        Example.Canvas = Obj("Canvas");
        var hud = Obj("HUD", Example.Canvas);
        // The button's name is the command passed to game.Button. Home and Retry appear in several
        // panels, and Click presses the one on the shown panel.
        void tap(string name, GameObject parent, bool active = true) => Btn(name, parent, () => game.Button(name), active);

        game.EnemyLeft = Label("EnemyLeft", hud);
        game.TotalCoins = Label("TotalCoins", hud);
        game.TotalCash = Label("TotalCash", hud);
        game.TotalBoost = Label("TotalBoost", hud);
        hero.PlayerHealthSlider = Bar("Health", hud);
        hero.HealthBar = hero.PlayerHealthSlider.gameObject;
        hero.PlayerStaminaSlider = Bar("Stamina", hud);
        tap("Pause", hud);
        Btn("Boost", hud, game.BoostHealth);
        // dead starts on dieReaction and lasts 1.5 s before lying, which holds until the Revive
        // bool is set. Punch and Kick strike, so their touches are sent again, and at start they
        // call the named trail method on the player's scripts. They then go to PlayerStaminaInc
        // for 0.5 s, which has no next state.
        var anim = Controller(player,
            new AnimatorState { name = "dead", trigger = "dieReaction", length = 1.5f, behaviours = new[] { Behaviour("dead") }, next = "lying" },
            new AnimatorState { name = "lying", final = true, unless = "Revive" },
            new AnimatorState { name = "Win", trigger = "Win", final = true },
            new AnimatorState { name = "Punch", trigger = "Punch", length = 0.5f, behaviours = new StateMachineBehaviour[] { Behaviour("Pcombo"), Hit("hit") }, events = new[] { "StartPTrail" }, strikes = true, next = "PlayerStaminaInc" },
            new AnimatorState { name = "Kick", trigger = "Kick", length = 0.6f, behaviours = new StateMachineBehaviour[] { Behaviour("Pcombo"), Hit("hit4") }, events = new[] { "StartKickTrail" }, strikes = true, next = "PlayerStaminaInc" },
            new AnimatorState { name = "PlayerStaminaInc", length = 0.5f, behaviours = new[] { Behaviour("PlayerStaminaInc") } });
        // Punch, Kick and Pick start hidden, so they can be clicked only after a script shows
        // them.
        hero.PunchButton = Btn("Punch", hud, () => anim.SetTrigger("Punch"), false);
        hero.KickButton = Btn("Kick", hud, () => anim.SetTrigger("Kick"), false);
        hero.PickButton = Btn("Pick", hud, hero.PickItem, false);
        hero.RedScreen = Obj("RedScreen", hud, false);
        hero.RedScreen.AddComponent<Image>().color = Color.red;
        // Full health is 90 and full stamina 10.
        hero.TPlayerHealth = 90;
        hero.TPlayerStamina = 10;
        var hands = new Transform[7];
        // All seven hand positions share one spot, (0.4, 0, 0.4).
        for (int i = 0; i < 7; i++) hands[i] = At(Obj("handPos" + (i + 1), player), 0.4f, 0.4f).transform;
        (hero.handPos1, hero.handPos2, hero.handPos3, hero.handPos4, hero.handPos5, hero.handPos6, hero.handPos7) = (hands[0], hands[1], hands[2], hands[3], hands[4], hands[5], hands[6]);
        hero.Trail = Obj("KickTrail", player);
        hero.Trail1 = Obj("HandTrail1", player);
        hero.Trail2 = Obj("HandTrail2", player);
        // Each trail gets a MeleeWeaponTrail, so Example lists it while it emits.
        foreach (var trail in new[] { hero.Trail, hero.Trail1, hero.Trail2 }) trail.AddComponent<MeleeWeaponTrail>();

        var tutorial = Obj("Tutorial", Example.Canvas);
        game.hand = Obj("hand", tutorial, false);
        game.hand.AddComponent<Image>();
        game.swipeText = Label("swipeText", tutorial, "Swipe the joystick to walk", false).gameObject;
        tap("NextTut", tutorial, false);
        // The tutorial's children so far are hand 0, swipeText 1 and NextTut 2, so index 2 is
        // NextTut. Text1 is then index 3 and NextTut2 index 4.
        game.NextButton = tutorial.transform.GetChild(2).gameObject;
        game.Text1 = Label("Text1", tutorial, "Punch and kick when an enemy faces you", false).gameObject;
        tap("NextTut2", tutorial, false);
        game.NextButton2 = tutorial.transform.GetChild(4).gameObject;
        game.Text2 = Label("Text2", tutorial, "Walk to the weapon", false).gameObject;
        game.Text3 = Label("Text3", tutorial, "Pick it up", false).gameObject;
        game.Text4 = Label("Text4", tutorial, "Fight!", false).gameObject;
        game.heropanel = Obj("heropanel", tutorial);
        game.heropanel.AddComponent<Image>();

        // All four end panels start hidden.
        game.MissionCompletePanel = Obj("MissionCompletePanel", Example.Canvas, false);
        game.TCoinsMC = Label("TCoinsMC", game.MissionCompletePanel);
        game.TCashMC = Label("TCashMC", game.MissionCompletePanel);
        tap("Next", game.MissionCompletePanel);
        tap("Home", game.MissionCompletePanel);
        game.MissionFailPanel = Obj("MissionFailPanel", Example.Canvas, false);
        tap("Retry", game.MissionFailPanel);
        tap("Home", game.MissionFailPanel);
        game.MissionPausePanel = Obj("MissionPausePanel", Example.Canvas, false);
        tap("Resume", game.MissionPausePanel);
        tap("Home", game.MissionPausePanel);
        tap("Retry", game.MissionPausePanel);
        game.RewardPanel = Obj("RewardPanel", Example.Canvas, false);
        Btn("RewardVideo", game.RewardPanel, game.RewardVideo);
        tap("CancelReward", game.RewardPanel);

        // The music plays when the scene starts. Its object is also the parent of each level's
        // enemy group, and both scripts share it as Levels.
        var music = Sound("Levels", playOnAwake: true);
        Example.Music = music;
        game.Levels = hero.Levels = music.gameObject;
        game.PlayerPositions = Obj("PlayerPositions");
        game.ItemPosition = Obj("ItemPosition");
        for (int level = 0; level < 3; level++)
        {
            At(Obj("Level" + (level + 1) + "Player", game.PlayerPositions), PlayerStart[level].x, PlayerStart[level].z);
            At(Obj("Level" + (level + 1) + "Item", game.ItemPosition), ItemStart[level].x, ItemStart[level].z);
            // Each level's enemy group starts inactive, under Levels, named Level1 to Level3.
            var enemies = Obj("Level" + (level + 1), game.Levels, false);
            for (int n = 0; n < EnemyStart[level].Length; n++) Example.Things.Add(Enemy("Enemy" + (n + 1), enemies, player, EnemyStart[level][n]));
        }
        // Each weapon starts inactive and is tagged with its own name. Its Pickup child has a
        // trigger collider tagged Object, so the player walking into it gets a trigger message
        // instead of being pushed back.
        game.Weapons = Obj("Weapons");
        foreach (var name in WeaponNames)
        {
            var weapon = Obj(name, game.Weapons, false);
            weapon.tag = name;
            var pickup = Obj("Pickup", weapon);
            pickup.tag = "Object";
            pickup.AddComponent<Collider>().isTrigger = true;
            Example.Things.Add(weapon);
        }

        // These sounds are active but do not play on awake; scripts find them by their tags.
        Sound("PunchSound", "PSound");
        Sound("ObjectHitSound", "OHSound");
        Sound("ComboSound", "CSound");
        Sound("KickSound", "KSound");
        Obj("Blood").tag = "Blood";
        // The clap starts inactive with playOnAwake, so it plays when a script shows it.
        game.clap = Sound("clap", playOnAwake: true, active: false).gameObject;
        var light = Obj("Light");
        light.tag = "Light";
        light.AddComponent<Light>();
        Example.Things.Add(light);

        // The car starts at (-10, 30), 40 units from its waypoint at (-10, -10), and moves at
        // speed 5.
        var car = At(Obj("Car"), -10, 30).AddComponent<CarMovementScript>();
        car.waypoints = At(Obj("Waypoint"), -10, -10);
        car.minDist = 1;
        car.speed = 5;
        car.wheels = new Transform[4];
        for (int i = 0; i < 4; i++) car.wheels[i] = Obj("Wheel" + (i + 1), car.gameObject).transform;
        // Wspeed is private, so it is set by reflection. If the field were renamed, GetField would
        // give null and SetValue would throw.
        typeof(CarMovementScript).GetField("Wspeed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(car, 10f);
        Example.Things.Add(car.gameObject);
        // Only the first wheel is listed, so its turning can be seen on the screen.
        Example.Things.Add(car.wheels[0].gameObject);
    }

    /// <summary>
    /// Each enemy goes under its level's inactive group, with the Enemy tag and a solid collider.
    /// Ecombo cannot be entered while the PlayerDead bool is set. EnemyDead lasts 1 s and then goes
    /// to gone, which never ends.
    /// </summary>
    static GameObject Enemy(string name, GameObject level, GameObject player, Vector3 position)
    {
        var enemy = At(Obj(name, level), position.x, position.z);
        enemy.tag = "Enemy";
        enemy.AddComponent<Collider>();
        Controller(enemy,
            new AnimatorState { name = "EnemyDead", trigger = "dieReaction", length = 1, behaviours = new[] { Behaviour("EnemyDead") }, next = "gone" },
            new AnimatorState { name = "gone", final = true },
            new AnimatorState { name = "Ecombo", trigger = "combo", length = 0.8f, unless = "PlayerDead", behaviours = new StateMachineBehaviour[] { Behaviour("Ecombo"), Hit("hit3") }, strikes = true, next = "EnemyStaminaInc" },
            new AnimatorState { name = "EnemyStaminaInc", length = 0.4f, behaviours = new[] { Behaviour("EnemyStaminaInc") } });
        var script = enemy.AddComponent<EnemyScripting>();
        var overhead = Obj("Overhead", enemy);
        // The marker is a plain image, which Example shows as [image].
        Obj("Marker", overhead).AddComponent<Image>();
        script.EnemyHealthSlider = Bar("Health", overhead);
        script.EnemyStaminaSlider = Bar("Stamina", overhead);
        script.Player = player;
        script.speed = 2;
        // Full enemy health is 15 and full stamina 10, with walking speed 2.
        script.TEnemyHealth = 15;
        script.TEnemyStamina = 10;
        return enemy;
    }
}
