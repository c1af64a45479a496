// The example: plays Unity's part for the game. It builds the scenes in code, as the Inspector
// would set them (art left out), loads the main menu, then reads commands, a line each, and runs a
// frame after each. The commands are listed in the README.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Invector.vCharacterController;
using Invector.vCharacterController.AI;
using Invector.vItemManager;
using Invector.vShooter;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    static void Main()
    {
        Run(Console.In, Console.Out);
    }

    public static void Run(TextReader input, TextWriter output)
    {
        // Console.WriteLine here and Engine.Write in the engine both go through Console.Out.
        // Redirecting it sends every line of output to the given writer.
        Console.SetOut(output);
        // Parsing and printing then use a dot for decimals whatever the machine's locale, so "wait
        // 0.5" reads as half a second.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Registration order sets the build indices: MainMenu 0, GamePlay 1, Loading 2.
        // LoadScene(0) only marks the main menu as pending, and Time.Run(0) runs the one frame
        // that builds it and sets Application.isPlaying, which the read loop needs.
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("GamePlay", GamePlay);
        SceneManager.AddScene("Loading", () => new GameObject("AsynchLoading").AddComponent<AsynchLoading>());
        SceneManager.LoadScene(0);
        Time.Run(0);
        string line;
        // The loop ends at the end of input or as soon as a command or a script has quit the game.
        // A blank line still runs a frame.
        while (Application.isPlaying && (line = input.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0;
            try
            {
                // A failing command leaves seconds at zero, so one frame still runs after it.
                seconds = Command(words);
            }
            catch (Exception e)
            {
                // Reflection wraps an exception thrown inside an invoked script method, so its
                // inner exception carries the script's own message. Parse errors and a missing
                // word come through as they are.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
            Time.Run(seconds);
        }
        if (Application.isPlaying)
        {
            // Quitting at the end of input gives every behaviour its OnApplicationQuit call and
            // writes the closing quit line.
            Application.Quit();
        }
    }

    static float Command(string[] words)
    {
        // Only wait returns more than zero, and Time.Run turns zero into one frame; "wait 2"
        // returns 2, which runs 60 frames at the engine's 30 a second. Any first word that is not
        // a command here goes to Call as an object name.
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "key":
                // Enum.Parse throws for a name that is not a KeyCode member. The key counts as
                // down during the next frame only.
                Input.Press(Enum.Parse<KeyCode>(words[1]));
                break;
            case "drag":
                // "drag joystick 200 150" hands the position (200, 150) to every IDragHandler on
                // the joystick. An unknown object name makes Find return null, and the call then
                // throws, which Run prints as an error.
                var data = new PointerEventData { position = new Vector2(float.Parse(words[2]), float.Parse(words[3])) };
                Array.ForEach(Find(words[1]).GetComponents<IDragHandler>(), handler => handler.OnDrag(data));
                break;
            case "release":
                Array.ForEach(Find(words[1]).GetComponents<IPointerUpHandler>(), handler => handler.OnPointerUp(new PointerEventData()));
                break;
            case "wait":
                return float.Parse(words[1]);
            case "show":
                Show(Find(words[1]));
                break;
            case "load":
                SceneManager.LoadScene(words[1]);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Call(words);
                break;
        }
        return 0;
    }

    // A scene object by its name, active or not.
    static GameObject Find(string name)
    {
        // Inactive objects are included, so commands reach hidden panels. With duplicate names the
        // first object listed wins, and no match gives null.
        return Object.FindObjectsOfType<GameObject>(true).FirstOrDefault(g => g.name == name);
    }

    // OBJECT METHOD [ARG ...]: calls the method on each of the object's components that has it, as
    // a button, an animation event or the Invector pack would; OBJECT FIELD VALUE sets a field
    // instead where no such method is, as Invector's damage sets an AI's currentHealth.
    static void Call(string[] words)
    {
        // A missing object leaves the component list empty, so the command ends in the "no" line
        // rather than an exception.
        var target = Find(words[0]);
        var args = words.Skip(2).ToArray();
        bool called = false;
        foreach (var component in target?.GetComponents<Component>() ?? new Component[0])
        {
            // Methods are matched by name and argument count only, public or not, and the first
            // one reflection returns is taken. GetField without flags finds public fields only.
            var method = component.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == args.Length);
            var field = component.GetType().GetField(words[1]);
            // A method wins over a field of the same name. Every component that has either is
            // acted on, so one command can reach several scripts on the object.
            if (method != null)
            {
                method.Invoke(component, method.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray());
                called = true;
            }
            else if (field != null && args.Length == 1)
            {
                // For example, "Shooter1 currentHealth 0" finds no such method on v_AIController,
                // so it sets its public currentHealth field to 0f.
                field.SetValue(component, Parse(args[0], field.FieldType));
                called = true;
            }
        }
        if (!called)
        {
            // For example, "no Patrol Fly" is printed when nothing on Patrol took Fly.
            Console.WriteLine("no " + string.Join(" ", words.Take(2)));
        }
    }

    static object Parse(string word, Type type)
    {
        // A GameObject parameter is given by object name and looked up with Find, giving null when
        // absent. Other types go through Convert.ChangeType under the invariant culture, so "1.5"
        // becomes 1.5f for a float, and a string passes unchanged.
        return type == typeof(GameObject) ? Find(word) : Convert.ChangeType(word, type);
    }

    static void Show(GameObject g)
    {
        if (g == null)
        {
            Console.WriteLine("none");
            return;
        }
        Console.WriteLine(g.name + (g.activeInHierarchy ? " active" : " inactive") + " at " + g.transform.position + " rotation " + g.transform.rotation.eulerAngles);
        // Only these kinds of component are printed, each on its own indented line with its
        // ToString. Scripts and colliders are left out.
        foreach (var c in g.GetComponents<Component>().Where(c => c is Text or Image or Slider or Button or Rigidbody or LineRenderer or NavMeshAgent or Animator))
        {
            Console.WriteLine("  " + c);
        }
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        // Coordinates are world positions, because the position is set after the parent. That is
        // why child hands at x 0.4 and z -10 sit beside a player at z -10. SetActive comes last,
        // so an inactive object is built complete and then switched off.
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = new Vector3(x, y, z);
        g.SetActive(active);
        return g;
    }

    // An AudioSource on the object, with its clip.
    static AudioSource Source(string clip, GameObject owner)
    {
        var source = owner.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void Sounds()
    {
        // Both scenes call this, so each scene builds its own SoundManager with the same named
        // clips.
        var g = Make("SoundManager");
        var sound = g.AddComponent<SoundManager>();
        sound.soundManagerAudioSource = g.AddComponent<AudioSource>();
        sound.generalButtonAudioSource = g.AddComponent<AudioSource>();
        sound.generalButtonClip = new AudioClip { name = "buttonClick" };
        sound.typewriter = new AudioClip { name = "typewriter" };
        sound.humanHit = new AudioClip { name = "humanHit" };
        sound.humanDeath = new AudioClip { name = "humanDeath" };
    }

    static void MainMenu()
    {
        Make("UserPreferences").AddComponent<UserPreferences>();
        Sounds();
        var menu = Make("MainMenuManager").AddComponent<MainMenuManager>();
        // Only mainMenuPanel starts active, and the scroll bar inside level selection starts at
        // the value 1.
        menu.mainMenuPanel = Make("mainMenuPanel");
        menu.levelSelectionPanel = Make("levelSelectionPanel", null, false);
        menu.garagePanel = Make("garagePanel", null, false);
        menu.exitPanel = Make("exitPanel", null, false);
        menu.scrollValue = Make("scrollValue", menu.levelSelectionPanel);
        menu.scrollValue.AddComponent<Scrollbar>().value = 1;
        // Child 0 of a level button is its lock image, child 1 its highlight.
        menu.lockImgs = new GameObject[10];
        // Buttons are named 1 to 10, and lockImgs[i - 1] holds button i's lock. Only level 1's
        // lock is hidden: i = 1 gives an inactive lock1, and i = 3 an active lock3.
        for (int i = 1; i <= 10; i++)
        {
            var button = Make(i.ToString(), menu.levelSelectionPanel);
            menu.lockImgs[i - 1] = Make("lock" + i, button, i > 1);
            Make("highlight" + i, button, false);
        }
        menu.loadingScreen = Make("loadingScreen", null, false);
        menu.slider = Make("slider", menu.loadingScreen).AddComponent<Slider>();
        menu.loadingText = Make("loadingText", menu.loadingScreen).AddComponent<Text>();
    }

    // Level n's spawn point and objects stand at x = 50 * (n - 1); level 1's are at the origin.
    static void GamePlay()
    {
        // The MainCamera tag is what Camera.main looks for. Level1 also finds the camera by name,
        // so it must exist before Level1 runs.
        Make("MainCamera", null, true, 0, 2, -5).AddComponent<Camera>().gameObject.tag = "MainCamera";
        Make("wall", null, true, 0, 6.81f, 20).AddComponent<SphereCollider>().radius = 2;
        Sounds();

        var player = Make("Player", null, true, 0, 0, -10);
        player.tag = "Player";
        // Layer 8 sets the player apart in raycast layer masks: a mask with bit 8 (value 256) can
        // hit it, and one without cannot.
        player.layer = 8;
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<vThirdPersonController>();
        player.AddComponent<vLockOn>();
        player.AddComponent<CustomAttack>();
        player.AddComponent<RFX4_EffectEvent>();
        var rightHand = Make("rightHand", player, true, 0.4f, 1.2f, -10);
        var leftHand = Make("leftHand", player, true, -0.4f, 1.2f, -10);
        var activities = player.AddComponent<PlayerActivities>();
        activities.shieldHand = Make("shieldHand", leftHand, false, -0.4f, 1.2f, -10);
        // Three shield points stand one unit ahead of the player, at the centre, left and right.
        // shield starts as three empty slots.
        activities.shieldInsPoint = new[] { Make("shieldPoint1", player, true, 0, 1, -9), Make("shieldPoint2", player, true, -1, 1, -9), Make("shieldPoint3", player, true, 1, 1, -9) };
        activities.shieldThrough = new[] { Make("sh"), Make("sh1"), Make("sh2") };
        activities.shield = new GameObject[3];
        foreach (var prefab in activities.shieldThrough)
        {
            prefab.isPrefab = true;
            prefab.AddComponent<throughSheild>();
        }

        var manager = Make("GamePlaymanager").AddComponent<GamePlaymanager>();
        manager.character = player;
        manager.minimapTarget = Make("minimapTarget");
        manager.dieSound = Source("dieSound", manager.gameObject);
        manager.shieldThroughSound = Source("shieldThroughSound", manager.gameObject);
        manager.RopeThroughSound = Source("RopeThroughSound", manager.gameObject);

        var ui = Make("GamePlayUI").AddComponent<GamePlayUI>();
        ui.pauseBtn = Make("pauseBtn");
        ui.timerPanal = Make("timerPanal");
        ui.timer = Make("Timer", ui.timerPanal);
        // The Timer object's Text is shared between the UI, which holds the object, and the
        // manager, which holds the Text.
        manager.Timer = ui.timer.AddComponent<Text>();
        ui.limitPanel = Make("limitPanel");
        manager.deadEnemy = Make("deadEnemy", ui.limitPanel).AddComponent<Text>();
        // The panels from here on start hidden.
        ui.spirel = Make("spirel", null, false);
        ui.successPanel = Make("successPanel", null, false);
        ui.failPanel = Make("failPanel", null, false);
        ui.pausePanel = Make("pausePanel", null, false);
        ui.objectivPanel = Make("objectivPanel", null, false);
        ui.rateUsPanel = Make("rateUsPanel", null, false);

        var levels = Make("LevelsManager").AddComponent<LevelsManager>();
        levels.limitText = Make("limitText", ui.limitPanel).AddComponent<Text>();
        levels.levels = new GameObject[10];
        levels.characterSpawnPoint = new GameObject[10];
        // Slot i holds level i + 1: Level3 and SpawnPoint3, for example, stand at x 100. Levels
        // start hidden, while every spawn point is active.
        for (int i = 0; i < 10; i++)
        {
            levels.levels[i] = Make("Level" + (i + 1), null, false, 50 * i);
            levels.characterSpawnPoint[i] = Make("SpawnPoint" + (i + 1), null, true, 50 * i);
        }
        var controls = Make("controlButtons");
        var joystick = Make("joystick", null, true, 150, 150);
        joystick.AddComponent<InvectorJoystick>();
        levels.playerControls = new[] { joystick, controls };
        levels.skipCutSceneButton = Make("skipCutSceneButton", null, false);
        levels.cutObj = Make("cutObj", null, false);
        levels.cutObj.AddComponent<Text>();
        levels.cutObj.AddComponent<UITextTypeWriter>();
        // Level n's cutscene is cutscens[n - 1]; levels 1 to 5 and 7 have one, the other slots stay empty.
        levels.cutscens = new GameObject[10];
        foreach (var n in new[] { 1, 2, 3, 4, 5, 7 })
        {
            levels.cutscens[n - 1] = Make("Cutscene" + n, null, false);
            // Each cutscene's cutscenManager is pointed at its own object.
            levels.cutscens[n - 1].AddComponent<cutscenManager>().currentScene = levels.cutscens[n - 1];
        }
        // cutscens[3] is level 4's cutscene.
        Civilians(levels.cutscens[3]);

        var magic = Make("MagicAttack").AddComponent<MagicAttack>();
        magic.player = player;
        magic.effectpos = Make("effectpos", null, false);
        magic.clip = new AnimationClip { name = "magic", length = 2 };
        magic.rightHand = rightHand.transform;
        magic.leftHand = leftHand.transform;
        Make("magicButton1", controls).AddComponent<Button>();
        Make("magicButton2", controls).AddComponent<Button>();

        var rope = Make("DrawLine");
        rope.AddComponent<LineRenderer>();
        var drawLine = rope.AddComponent<DrawLine>();
        drawLine.origin = rightHand.transform;
        drawLine.player = player;
        drawLine.isShooter = true;
        var equip = Make("EquipArea").AddComponent<vEquipArea>();
        // The pistol slot starts active and the rest hidden, in the order pistol, rifle, shotgun,
        // empty hands.
        equip.equipSlots = new[] { Make("pistol", equip.gameObject), Make("rifle", equip.gameObject, false), Make("shotgun", equip.gameObject, false), Make("emptyHands", equip.gameObject, false) };

        // Only level 1 gets contents; the other nine level objects stay empty.
        Level1(levels.levels[0], player);
        // Find sees only objects that already exist, so the magic target can be found only after
        // Level1 has built Patrol.
        magic.target = Find("Patrol");
    }

    // Level 4's cutscene: two civilians walking to their target, and the blast (Bang) among them.
    static void Civilians(GameObject cutscene)
    {
        // x 150 is level 4's place under the 50 * (n - 1) rule, and Bang starts hidden at that
        // same point.
        cutscene.transform.position = new Vector3(150, 0, 40);
        var end = Make("lvl4CutScene", cutscene).AddComponent<lvl4CutScene>();
        end.currentScene = cutscene;
        end.Bang = Make("Bang", cutscene, false, 150, 0, 40);
        var bang = end.Bang.AddComponent<bigBang>();
        bang.blast = Source("blast", end.Bang);
        // The civilians start beside the cutscene's position. Their target is about 41 units ahead
        // along z, and their agents move at 1.2 units a second.
        var target = Make("civilianTarget", cutscene, true, 150, 0, 80);
        bang.civilians = new[] { Make("Civilian1", cutscene, true, 150, 0, 39), Make("Civilian2", cutscene, true, 152, 0, 38) };
        foreach (var civilian in bang.civilians)
        {
            // navAgentMove comes before the NavMeshAgent here. The scene wakes its behaviours only
            // after the whole build, so both components are on the object by then.
            civilian.AddComponent<navAgentMove>().target = target.transform;
            civilian.AddComponent<NavMeshAgent>().speed = 1.2f;
            civilian.AddComponent<Animator>();
            civilian.AddComponent<Rigidbody>();
            civilian.AddComponent<SphereCollider>();
        }
    }

    static void Level1(GameObject level, GameObject player)
    {
        // The patrol starts at the centre of a square of four waypoints, at x 4 and 8 and z 8 and
        // 12, listed in order around it.
        var patrol = Make("Patrol", level, true, 6, 0, 10);
        patrol.AddComponent<NavMeshAgent>();
        patrol.AddComponent<EnemyAI>().target = new[] { Make("waypoint1", level, true, 4, 0, 8), Make("waypoint2", level, true, 8, 0, 8), Make("waypoint3", level, true, 8, 0, 12), Make("waypoint4", level, true, 4, 0, 12) };

        // Shooter1 carries the Invector AI whose public currentHealth a command can set. Its gun
        // and aim point are children, and the gunShot1 source sits on the gun.
        var shooter1 = Make("Shooter1", level, true, 0, 0, 4);
        shooter1.AddComponent<v_AIController>();
        shooter1.AddComponent<Animator>();
        shooter1.AddComponent<Rigidbody>();
        shooter1.AddComponent<SphereCollider>();
        var distanceCalc = shooter1.AddComponent<ShootDistanceCalc>();
        distanceCalc.gun = Make("gun1", shooter1, true, 0.3f, 1.2f, 4.3f);
        distanceCalc.gun.AddComponent<vShooterWeapon>();
        Source("gunShot1", distanceCalc.gun);
        distanceCalc.aimpos = Make("aimpos1", shooter1, true, 0, 1, 0);

        var shooter2 = Make("Shooter2", level, true, -3, 0, 3);
        shooter2.AddComponent<Animator>();
        var shooting = shooter2.AddComponent<shootingAiCustom>();
        shooting.player = player;
        shooting.gun = Make("gun2", shooter2, true, -2.7f, 1.2f, 2.7f);
        shooting.gun.AddComponent<vShooterWeapon>();
        Source("gunShot2", shooting.gun);
        shooting.aimpos = Make("aimpos2", shooter2, true, 0, 1, 0);

        var healthBar = Make("enemyHealthBar", level);
        healthBar.AddComponent<Image>();
        healthBar.AddComponent<EnemyHealth>();
        // The police effect starts hidden at the police's own position.
        Make("Police", level, true, -6, 0, 8).AddComponent<policeDieEffect>().effect = Make("policeEffect", level, false, -6, 0, 8);
        Make("billboard", level, true, 3, 2, 6).AddComponent<CameraFacing>();
        // lineOrigin gets the camera by name, which works because GamePlay made it before calling
        // Level1.
        Make("lineOrigin", level).AddComponent<lineOrigin>().cam = Find("MainCamera");
        Make("arrow", level, true, 0, 3, 5).AddComponent<ArrowPointing>();
        Make("spellCast", level).AddComponent<spellCast>();
    }
}
