// The engine's part for the scripts on the stand-in engine (stubs/): builds the menu and the arena
// scenes in code, runs the frame loop and turns typed commands into clicks, key presses and each
// fighter's input actions.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Only active objects are visible to GameObject.Find. These four icons are built inactive, so
    /// Show lists one only after something has activated it.
    /// </summary>
    static readonly string[] Icons = { "P1KeyboardIcon", "P1ControllerIcon", "P2KeyboardIcon", "P2ControllerIcon" };

    /// <summary>
    /// Commands are read until input ends or Application.Quit sets Engine.quit. The flag is tested
    /// before each read, so a command that quits ends the loop without waiting for another line.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>Registers the scenes by build index, loads the menu and runs its first frame.</summary>
    public static void Start()
    {
        // Clearing objects, scenes, time and the quit flag first lets Start be called again for a
        // fresh run.
        Engine.Reset();
        Engine.AddScene(0, "Menu", BuildMenu);
        // Build indices 1 to 5 all use BuildArena, so the five arenas share one layout under
        // different scene names.
        for (int i = 1; i <= 5; i++) Engine.AddScene(i, "Arena" + i, BuildArena);
        SceneManager.LoadScene(0);
        // LoadScene only marks the scene as due. This frame loads, builds and wakes the menu and
        // runs its first Start and Update calls, so the first command can find its objects.
        Engine.Frame();
    }

    public static void Do(string command)
    {
        // Runs of spaces count as one separator, and a blank line does nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // The name is every word after the verb joined by single spaces, so "click Play Button"
        // finds Play Button. With exactly four words, as in "move Fighter 1 0", only the second
        // word is the name.
        GameObject target = GameObject.Find(words.Length == 4 ? words[1] : string.Join(" ", words.Skip(1)));
        switch (words[0])
        {
            // A pressed key is only down in the following frame, and Wait(0) still runs one frame,
            // so GetKeyDown sees the key exactly once.
            case "key": Input.Press(words[1]); Wait(0); return;
            case "wait": Wait(Number(words[1])); return;
            case "show": Show(); return;
        }
        // Usage is printed when the name matches no live active object. An unknown verb whose
        // words do name an object falls through both switches and does nothing.
        if (!target)
        {
            Console.WriteLine("commands: click NAME, key NAME, move|aim PLAYER X Y, swing|roll PLAYER, wait SECONDS, show");
            return;
        }
        switch (words[0])
        {
            // click expects a Button on the named object, as the menu's Play Button and Quit
            // Button have.
            case "click": target.GetComponent<Button>().onClick.Invoke(); break;
            // SendMessage calls the named method on every component of the fighter that has one.
            // move and aim pass X and Y as a Vector2, while swing and roll pass 1 as a pressed
            // button.
            case "move": target.SendMessage("OnMove", new InputValue(new Vector2(Number(words[2]), Number(words[3])))); break;
            case "aim": target.SendMessage("OnRotatePlayer", new InputValue(new Vector2(Number(words[2]), Number(words[3])))); break;
            case "swing": target.SendMessage("OnSwingWeapon", new InputValue(1f)); break;
            case "roll": target.SendMessage("OnRoll", new InputValue(1f)); break;
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same under any locale. A word that is no number
    /// makes float.Parse throw FormatException.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Runs frames for the time given, one at the least, until the game quits.</summary>
    public static void Wait(float seconds)
    {
        // The frame count is seconds over the fixed 0.02 step, rounded, with at least one frame.
        // For example, wait 1 runs 50 frames and wait 0 runs 1. The loop also stops as soon as the
        // game quits.
        for (int i = 0; i < Math.Max(1, Math.Round(seconds / Time.deltaTime)) && !Engine.quit; i++) Engine.Frame();
    }

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (string icon in Icons.Where(icon => GameObject.Find(icon)))
            Console.WriteLine("icon shown " + icon);
        foreach (var text in UnityEngine.Object.FindObjectsOfType<TextMeshProUGUI>())
            Console.WriteLine($"text {text.gameObject.name}: {text.text}");
        foreach (var fighter in UnityEngine.Object.FindObjectsOfType<PlayerController>())
            Console.WriteLine($"{fighter.gameObject.name} at {fighter.transform.position} facing {fighter.transform.rotation.eulerAngles.y:F0} health {fighter.Health} weapons {string.Join(", ", fighter.GetComponent<WeaponManager>().WeaponList)}");
        // Prefab originals are outside the object list, so only spawned copies appear here. A copy
        // with no Player is reported as lying on the floor.
        foreach (var weapon in UnityEngine.Object.FindObjectsOfType<Weapon>().Where(w => w.Player == null))
            Console.WriteLine($"weapon {weapon.gameObject.name} on the floor at {weapon.transform.position}");
        // The menu builds no camera tagged MainCamera, so this line is skipped there.
        if (Camera.main) Console.WriteLine("camera at " + Camera.main.transform.position);
        // The box list is cleared each frame before OnGUI runs, so this shows only the boxes of
        // the last frame.
        foreach (var box in GUI.boxes) Console.WriteLine("health bar box " + box);
        // Only Play sets isPlaying and nothing clears it, so a source stays listed once it has
        // played.
        foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
            Console.WriteLine($"sound {source.gameObject.name}: {source.clip}");
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void BuildMenu()
    {
        var manager = Make("GameManager");
        manager.AddComponent<Persistor>();
        var screen = Make("RoundScreen", manager.transform);
        screen.AddComponent<Rounds>();
        Make("RoundText", screen.transform).AddComponent<TextMeshProUGUI>();
        Make("CountDownTimer", screen.transform).AddComponent<TextMeshProUGUI>();
        Make("Play Button").AddComponent<Button>();
        var quit = Make("Quit Button");
        // AddComponent returns the new component, so the MainMenu is added and wired to Quit
        // Button's click in one statement. Play Button's Button gets no listener here.
        quit.AddComponent<Button>().onClick.AddListener(quit.AddComponent<MainMenu>().QuitGame);
        var detection = Make("InputDetection");
        detection.AddComponent<InputDetection>();
        foreach (string icon in Icons)
            Make(icon, detection.transform).SetActive(false);
        Music();
    }

    /// <summary>
    /// Each scene builds its own Music object carrying all five themes.
    /// </summary>
    static void Music()
    {
        var music = Make("Music");
        music.AddComponent<AudioSource>();
        var themes = music.AddComponent<BackgroundSound>();
        themes.MenuTheme = new AudioClip("Menu Theme");
        themes.ArenaTheme1 = new AudioClip("Arena Theme 1");
        themes.ArenaTheme2 = new AudioClip("Arena Theme 2");
        themes.ArenaTheme3 = new AudioClip("Arena Theme 3");
        themes.CreditsTheme = new AudioClip("Credits Theme");
    }

    static void BuildArena()
    {
        var container = Make("Camera Container");
        container.AddComponent<CameraController>().minimumHeight = 8;
        var movement = Make("Camera Movement Container", container.transform);
        // The camera sits 14 up and 14 back and is pitched 45 degrees down. Its forward (0, -0.71,
        // 0.71) therefore passes through the arena origin. The MainCamera tag is what Camera.main
        // looks for.
        var camera = Make("Main Camera", movement.transform, 0, 14, -14, "MainCamera");
        camera.transform.localRotation = Quaternion.Euler(45, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<ActionShot>().speed = 0.05f;
        var creator = camera.AddComponent<WeaponCreator>();
        creator.DropFrequency = 8;
        // Drops fall within x -12..12 and z -8..8, inside the walls at x ±15 and z ±10.
        creator.minX = -12;
        creator.maxX = 12;
        creator.minZ = -8;
        creator.maxZ = 8;
        var bullet = Projectile("Bullet");
        var pellet = Projectile("Pellet");
        // Each entry is a prefab. The lambda runs after Weapon's shared settings, so it can
        // override any of them.
        creator.Weapons = new List<GameObject>
        {
            Weapon("Sword", 25, w => { }),
            Weapon("Pistol", 10, w => w.Projectile = bullet),
            Weapon("Shotgun", 5, w => { w.isShotgun = true; w.BulletCount = 5; w.shotgunPellet = pellet; }),
            Weapon("Rifle", 5, w => { w.isAutomatic = true; w.fireSpeed = 0.1f; w.Projectile = bullet; }),
        };

        var arena = Make("Arena", tag: "Arena");
        arena.AddComponent<AudioSource>();
        var audience = arena.AddComponent<AudienceSound>();
        audience.AudienceSounds = new List<AudioClip> { new AudioClip("Crowd Cheer"), new AudioClip("Crowd Gasp") };
        audience.Win = new AudioClip("Crowd Win");
        // Each wall is 40 long, so the walls fence x -15..15 and z -10..10 and overrun one another
        // at the corners.
        Wall(-15, 0, 1, 40);
        Wall(15, 0, 1, 40);
        Wall(0, -10, 40, 1);
        Wall(0, 10, 40, 1);
        Make("Health Bars").AddComponent<PlayerHealthBars>();
        Music();
        // Both fighters are named Fighter. Find returns the earliest in the object list, which is
        // the one built here at x -6 while it is live.
        Fighter(-6);
        Fighter(6);
    }

    /// <summary>A weapon prefab whose Blade child hits and is picked up; all but the Sword are ranged.</summary>
    static GameObject Weapon(string name, int damage, Action<Weapon> kind)
    {
        var weapon = Make(name);
        var w = weapon.AddComponent<Weapon>();
        w.Damage = damage;
        w.isRanged = name != "Sword";
        w.RangedSpeed = 1500;
        w.RigPoint1 = new Vector3(1, 0, 0);
        w.RigPoint2 = new Vector3(0.6f, 0, 0.4f);
        w.RigPoint3 = new Vector3(0.6f, 0, -0.4f);
        w.minRigRotation2 = new Vector3(0, -30, 0);
        w.maxRigRotation3 = new Vector3(0, 30, 0);
        kind(w);
        weapon.AddComponent<AudioSource>();
        weapon.AddComponent<WeaponSound>().ClipToPlay = new AudioClip(name + " Sound");
        // Blade sits one unit along x, the same offset as RigPoint1. It carries the collider, so
        // overlaps reach the Blade's WeaponHit, not the weapon root.
        var blade = Make("Blade", weapon.transform, 1);
        blade.AddComponent<Collider>();
        blade.AddComponent<WeaponHit>();
        // The original stays outside the scene as a template; only copies made by Instantiate are
        // updated and hit.
        return Engine.Prefab(weapon);
    }

    static GameObject Projectile(string name)
    {
        var projectile = Make(name);
        projectile.AddComponent<Bullet>();
        // With a Rigidbody, each copy is moved by its velocity every frame before overlaps are
        // checked.
        projectile.AddComponent<Rigidbody>();
        projectile.AddComponent<Collider>().size = new Vector3(0.2f, 0.2f, 0.2f);
        return Engine.Prefab(projectile);
    }

    static void Wall(float x, float z, float width, float depth)
    {
        Make("Wall", null, x, 1, z, "Wall").AddComponent<Collider>().size = new Vector3(width, 4, depth);
    }

    static void Fighter(float x)
    {
        var fighter = Make("Fighter", null, x, 0, 0, "Player");
        var body = fighter.AddComponent<CharacterController>();
        // The box is 2 tall and centred 1 up, so a fighter at y 0 stands on the floor.
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(0.8f, 2, 0.8f);
        var controller = fighter.AddComponent<PlayerController>();
        controller.Health = 100;
        var weapons = fighter.AddComponent<WeaponManager>();
        weapons.swingAngle = 90;
        weapons.swingSpeed = 0.3f;
        // WeaponList starts empty rather than null, since Show joins it for every fighter.
        weapons.WeaponList = new List<GameObject>();
        fighter.AddComponent<PlayerSound>();
        fighter.AddComponent<AudioSource>();
        // The Animator sits on a child, so GetComponent on the fighter itself does not find it.
        Make("Rigify_craftshooter", fighter.transform).AddComponent<Animator>();
    }
}
