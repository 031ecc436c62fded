// The start program: does the engine's part for the game's scripts. It registers the scenes
// "MainMenu" and "Level" and the resource "UI/Options" with the Unity engine stand-in in
// stubs/UnityEngine, built as the inspector would hold them, loads "MainMenu", then plays frames
// from the commands typed on standard input. Art and sound are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    public static void Main()
    {
        Register();
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Cannot do '" + line + "': " + e);
            }
        }
    }

    /// <summary>
    /// One typed command: "N [KEY ...]", "mouse X Y", "click NAME", "slide NAME VALUE" or "show".
    /// </summary>
    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]));
                break;
            case "click":
                Active<Button>(words[1]).onClick.Invoke();
                break;
            case "slide":
                Active<Slider>(words[1]).value = Number(words[2]);
                break;
            case "show":
                foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent is null)) Show(root, "");
                break;
            default:
                Engine.keys = new HashSet<KeyCode>(words.Skip(1).Select(Enum.Parse<KeyCode>));
                Engine.Step(int.Parse(words[0]));
                break;
        }
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static T Active<T>(string name) where T : Component =>
        Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name) ?? throw new ArgumentException("no active " + typeof(T).Name + " " + name);

    static void Show(Transform t, string indent)
    {
        Vector3 p = t.position, right = t.rotation * new Vector3(1, 0);
        string line = string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.##}, {3:0.##}) {4:0}deg", indent, t.name, p.x, p.y, Mathf.Atan2(right.y, right.x) * Mathf.Rad2Deg);
        Text text = t.GetComponent<Text>();
        Image image = t.GetComponent<Image>();
        Slider slider = t.GetComponent<Slider>();
        AudioSource audio = t.GetComponent<AudioSource>();
        Console.WriteLine(line + (text != null ? " \"" + text.text + "\"" : "") + (image != null ? " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : "")
            + (slider != null ? " value " + slider.value.ToString(CultureInfo.InvariantCulture) : "") + (audio != null && audio.isPlaying ? " playing" : ""));
        foreach (Transform child in t.children.Where(c => c.gameObject.activeSelf)) Show(child, indent + "  ");
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        GameObject made = new GameObject(name) { tag = tag, activeSelf = active };
        made.transform.Attach(parent?.transform);
        made.transform.localPosition = new Vector3(x, y);
        return made;
    }

    static T Add<T>(GameObject on, params object[] fields) where T : Component, new()
    {
        T added = on.AddComponent<T>();
        Engine.Set(added, fields);
        return added;
    }

    static Text Label(GameObject parent, string name, string text) => Add<Text>(Make(name, parent), "text", text);

    static Image Bar(GameObject parent, string name, float fill)
    {
        Image bar = Add<Image>(Make(name, parent));
        bar.fillAmount = fill;
        return bar;
    }

    static Slider Slide(GameObject parent, string name)
    {
        Slider slider = Add<Slider>(Make(name, parent), "maxValue", 100);
        slider.value = 100;
        return slider;
    }

    /// <summary>A button whose On Click calls target's method, when a target is given.</summary>
    static Button Click(GameObject parent, string name, Component target = null, string method = null, params object[] args)
    {
        Button button = Add<Button>(Make(name, parent));
        if (target != null) button.onClick.AddCall(target, method, args);
        return button;
    }

    static GameObject Enemy(string name, int health, GameObject coin, params object[] fields)
    {
        GameObject enemy = Make(name, tag: "Enemy");
        Add<Rigidbody2D>(enemy);
        Add<CircleCollider2D>(enemy);
        GameObject barParent = Make("HealthBarParent", enemy, 0, 0.8f);
        Add<FixRotation>(barParent);
        Add<Health>(enemy, "maxHealth", health, "healthBar", Bar(barParent, "HealthBar", 1));
        Engine.Set(Add<Enemy>(enemy, fields), "spawner", Make("Spawner", enemy, 0.6f).transform);
        Add<Drop>(enemy, "minAmount", 5, "maxAmount", 10, "gold", coin);
        return Engine.Prefab(enemy);
    }

    /// <summary>Registers the scenes and the resource; a second call does nothing.</summary>
    public static void Register()
    {
        if (Engine.scenes.Count > 0) return;

        GameObject menu = Make("MainMenu");
        MainMenu mainMenu = Add<MainMenu>(menu);
        Click(menu, "Start", mainMenu, "OnClickButton", 1);
        Click(menu, "Options", mainMenu, "OnClickButton", 2);
        Click(menu, "Exit", mainMenu, "OnClickButton", 3);
        Engine.Prefab(menu);

        GameObject title = Make("Title");
        Label(title, "PressAnyKey", "PRESS ANY KEY");
        Add<TransitionToNextMenu>(title, "nextMenu", menu, "ifClickAnyButton", true);
        Engine.Prefab(title);

        GameObject options = Make("Options");
        Click(options, "Accept", Add<Options>(options, "soundText", Label(options, "SoundText", ""), "musicText", Label(options, "MusicText", ""),
            "soundSlider", Slide(options, "SoundSlider"), "musicSlider", Slide(options, "MusicSlider")), "AcceptChanges");
        Add<TransitionToNextMenu>(options, "nextMenu", menu, "ifClickedThisButton", Click(options, "Back"));
        Engine.resources["UI/Options"] = Engine.Prefab(options);

        Engine.scenes["MainMenu"] = () => Add<TransitionToNextMenu>(Make("Splash", Make("Canvas")), "nextMenu", title, "ifCertainTime", true, "certainTime", 2);

        GameObject explosion = Make("FireExplosion");
        GameObject sprite = Make("Sprite", explosion);
        Add<Animator>(sprite, "onStart", "DeleteParentGameObject");
        Add<DeleteGameObject>(sprite);
        Engine.Prefab(explosion);

        GameObject projectile = Make("Projectile");
        Add<CircleCollider2D>(projectile, "radius", 0.2f);
        Projectile shot = Add<Projectile>(projectile, "fireExplosion", explosion);
        Engine.Prefab(projectile);

        GameObject arrow = Make("Arrow");
        Add<CircleCollider2D>(arrow, "radius", 0.2f);
        Add<LockZAxis>(arrow);
        Arrow arrowShot = Add<Arrow>(arrow);
        Engine.Prefab(arrow);

        GameObject coin = Make("Coin");
        Add<Gold>(coin);
        Add<AudioSource>(coin, "clip", new AudioClip());
        Animator coinAnimator = Add<Animator>(coin);
        coinAnimator.events["GetCoin"] = coinAnimator.events["DestroyCoin"] = "DeleteThisGameObject";
        Add<DeleteGameObject>(coin);
        Add<Rigidbody2D>(coin);
        Add<CircleCollider2D>(coin, "radius", 0.3f);
        Engine.Prefab(coin);

        GameObject melee = Enemy("MeleeEnemy", 3, coin, "enemyType", 0, "walkVelocity", 30, "range", 1, "damage", 1, "cooldown", 1);
        GameObject ranged = Enemy("RangedEnemy", 2, coin, "enemyType", 1, "walkVelocity", 20, "range", 5, "damage", 1, "cooldown", 2,
            "arrow", arrowShot, "projectileSpeed", 6, "lifeTime", 3);

        Engine.scenes["Level"] = () =>
        {
            GameObject camera = Make("Main Camera", tag: "MainCamera");
            camera.transform.localPosition = new Vector3(0, 0, -10);
            Add<Camera>(camera);
            Add<CameraScript>(camera);

            GameObject canvas = Make("Canvas");
            GameObject hud = Make("UI", canvas);
            GameObject player = Make("Player", tag: "Player");
            Add<Rigidbody2D>(player);
            Add<CircleCollider2D>(player);
            Animator animator = Add<Animator>(player);
            GameObject barParent = Make("HealthBarParent", player, 0, 0.8f);
            Add<FixRotation>(barParent);
            Add<Health>(player, "maxHealth", 10, "healthBar", Bar(barParent, "HealthBar", 1), "healthText", Label(hud, "HealthText", "10"),
                "cooldown", 1, "anim", animator);
            Player shooter = Add<Player>(player, "projectile", shot, "spellSpawner", Make("SpellSpawner", player, -0.6f).transform);
            Add<GoldMagnet>(player, "radius", 3);
            Add<AudioScript>(player, "ShootS", Add<AudioSource>(player), "ShootC", new AudioClip());
            Add<LockZAxis>(player);

            Game game = Make("Game").AddComponent<Game>();
            Make("Golds");
            Make("Arrows");
            Add<EnemySpawner>(Make("EnemySpawner", null, -6, 3), "spawnLeastWait", 1, "spawnMostWait", 2, "startWait", 2, "game", game);
            Add<EnemySpawner>(Make("EnemySpawner", null, 6, -3), "spawnLeastWait", 1, "spawnMostWait", 2, "startWait", 2, "game", game);
            foreach (var (x, y, width, height) in new[] { (0f, 5.5f, 16f, 1f), (0f, -5.5f, 16f, 1f), (-7.5f, 0f, 1f, 12f), (7.5f, 0f, 1f, 12f) })
                Add<BoxCollider2D>(Make("Wall", null, x, y, "Wall"), "size", new Vector2(width, height));

            GUI gui = Add<GUI>(hud, "gold", Label(hud, "Gold", "0"), "wave", Label(hud, "Wave", ""), "kills", Label(hud, "Kills", ""), "game", game);

            GameObject skill = Make("SkillMenu", canvas, active: false);
            SkillMenu skillMenu = Add<SkillMenu>(skill, "pointsText", Label(skill, "Points", "0"), "game", game, "player", player, "ui", hud,
                "healthText", Label(skill, "HealthCost", ""), "speedText", Label(skill, "SpeedCost", ""),
                "magnetText", Label(skill, "MagnetCost", ""), "damageText", Label(skill, "DamageCost", ""),
                "healthBar", Bar(skill, "HealthLevel", 0), "speedBar", Bar(skill, "SpeedLevel", 0),
                "magnetBar", Bar(skill, "MagnetLevel", 0), "damageBar", Bar(skill, "DamageLevel", 0),
                "skillCosts", new SkillCosts { Health = 10, Speed = 10, Magnet = 15, Damage = 20 },
                "surchargeSkillCosts", new SurchargeSkillCosts { Health = 5, Speed = 5, Magnet = 5, Damage = 10 },
                "addSkillValues", new AddSkillValues { Health = 2, Speed = 1, magnetRange = 1, magnetIntensity = 5, Damage = 1 });
            string[] buttons = { "Health", "Speed", "Magnet", "Damage", "Start" };
            for (int id = 1; id <= buttons.Length; id++) Click(skill, buttons[id - 1], skillMenu, "OnClickButton", id);

            GameObject pauseMenu = Make("PauseMenu", canvas);
            GameObject pause = Make("Pause", pauseMenu, active: false);
            PausMenu pausMenu = Add<PausMenu>(pauseMenu, "player", shooter, "pause", pause, "skillMenu", skill);
            Click(pause, "Resume", pausMenu, "OnClickButton", 1);
            Click(pause, "Exit", pausMenu, "OnClickButton", 2);

            GameObject gameOver = Make("GameOver", canvas, active: false);
            Add<GameOverMenu>(gameOver, "bar", Bar(gameOver, "Bar", 0));

            GameObject roundWin = Make("RoundWin", canvas, active: false);
            Click(roundWin, "Continue", Add<RoundWinScreen>(roundWin, "game", game), "ShowUpSkillmenu");

            Engine.Set(game, "skillScreen", skill, "gameOverScreen", gameOver, "gui", gui, "player", player, "waves", new[] {
                new WaveSettings { sortOfEnemies = new[] { melee, ranged }, numEnemies = new[] { 2, 1 } },
                new WaveSettings { sortOfEnemies = new[] { melee, ranged }, numEnemies = new[] { 3, 2 } },
                new WaveSettings { sortOfEnemies = new[] { melee, ranged }, numEnemies = new[] { 4, 3 } } });
        };
    }
}
