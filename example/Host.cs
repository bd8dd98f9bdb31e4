// The start: does the engine host's part on the stand-in. It builds the menu (0) and game (1) scenes
// in code, plays typed input one line a step, and prints what the screen would show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    static GameObject menu;

    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load(0);
        Console.WriteLine(Screen());
        for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
        {
            Step(line);
            Console.WriteLine(Screen());
        }
    }

    public static void Load(int index)
    {
        Engine.Reset();
        SceneManager.sceneBuilder = Build;
        SceneManager.LoadScene(index);
        Engine.Frame();
    }

    // A line: the keys held, @X,Y for the mouse in screen pixels, *N for N frames; or "click NAME".
    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        Input.held.Clear();
        if (words.Length == 2 && words[0] == "click")
        {
            menu.SendMessage(words[1]);
            words = new string[0];
        }
        foreach (var word in words)
        {
            if (word[0] == '@')
            {
                var xy = word.Substring(1).Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                Input.mousePosition = new Vector3(xy[0], xy[1], 0);
            }
            else if (word[0] == '*')
            {
                frames = int.Parse(word.Substring(1));
            }
            else
            {
                Input.held.Add(Enum.Parse<KeyCode>(word, true));
            }
        }
        for (int i = 0; i < frames && !Application.quit; i++)
        {
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        var screen = $"scene {SceneManager.GetActiveScene().buildIndex} time {Time.time:0.00}";
        foreach (var g in Engine.Objects)
        {
            Vector3 p = g.transform.position, up = g.transform.up;
            var shown = new[] { g.GetComponent<Animator>()?.state, g.GetComponent<Text>()?.text, $"{g.GetComponent<Slider>()?.value:0.00}" };
            screen += $"\n  {g.name} ({p.x:0.00}, {p.y:0.00}) up ({up.x:0.00}, {up.y:0.00}) {string.Join(" ", shown.Where(s => !string.IsNullOrEmpty(s)))}".TrimEnd();
        }
        return screen;
    }

    // Each scene as the engine would load it; private [SerializeField] fields are set by reflection.
    static void Build(int index)
    {
        menu = Make("Menu", 0, 0);
        Add<MainMenuUI>(menu);
        if (index == 0)
        {
            Add<DontDestroy>(Make("Music", 0, 0));
            return;
        }
        var player = Make("Player", 0, 0, "Player");
        Add<Animator>(player);
        Circle(player, 0.5f, false);
        Add<PlayerMovement>(player, "movementSpeed", 5f, "rb2D", Add<Rigidbody2D>(player));
        Add<PlayerHealth>(player, "defaultHealth", 100, "healthBar", Add<Slider>(Make("HealthBar", -5, 4)));
        Add<PlayerScore>(player, "scoreText", Add<Text>(Make("Money", 5, 4)));

        var bullet = Circle(Make("Bullet", 0, 0), 0.1f);
        Add<Bullet>(bullet);
        Add<Rigidbody2D>(bullet);
        bullet.SetActive(false);
        var gun = MakeGun("Gun", player, bullet, 0.3f, 10f, 1);
        var strongGun = MakeGun("StrongGun", player, bullet, 0.1f, 15f, 3);
        strongGun.SetActive(false);

        var enemy = Circle(Make("Enemy", 0, 0, "Enemy"), 0.8f);
        Add<Enemy>(enemy, "defaultHealth", 3, "scoreOnKill", 7, "speed", 0.05f, "DMG", 5, "timeToAttack", 1f);
        Add<Rigidbody2D>(enemy);
        Add<Animator>(enemy);
        enemy.SetActive(false);

        var camera = Make("Main Camera", 0, 0, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(camera);
        Add<TargetFollow>(camera, "target", player, "dragSpeed", 5f);

        var banner = Make("Banner", 0, 3);
        var bannerAnimator = Add<Animator>(banner);
        bannerAnimator.events["NewWave"] = "TriggerSpawn";
        Add<TriggeringSpawner>(banner);
        Add<WaveManager>(Make("WaveManager", 0, 0), "enemies", new[] { enemy }, "spawnPoints", new[] { Point(9, 6), Point(-9, -6), Point(14, 0) },
            "startingNumberOfEnemies", 2, "moreEnemiesEachWave", 2, "spawnOffset", 1f, "animator", bannerAnimator, "text", Add<Text>(banner));

        Circle(Make("WaveEnabler", 0, 0, "WaveEnabler"), 30f);
        var room = Circle(Make("Room", 14, 0, "WaveDisabler"), 3f);
        var door = Circle(Make("Door", 10, 0, "Obstacle"), 1f, false);
        Circle(Make("Wall", 0, -4, "Obstacle"), 1f, false);
        Add<PlaceDoorOpener>(Circle(Make("DoorSpot", 7, 0), 1f), "buyUI", Prompt("DoorPrompt"), "price", 20, "thing", "door", "toDelete", new[] { door, room });
        Add<PlaceUpgrade>(Circle(Make("GunSpot", -7, 0), 1f), "buyUI", Prompt("GunPrompt"), "price", 20, "thing", "a better gun",
            "toActivate", strongGun, "toDeactivate", gun);

        // The first wave stands in the scene.
        UnityEngine.Object.Instantiate(enemy, new Vector3(6, 4, 0), Quaternion.identity);
        UnityEngine.Object.Instantiate(enemy, new Vector3(-6, 4, 0), Quaternion.identity);
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged", GameObject parent = null)
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static T Add<T>(GameObject g, params object[] fields) where T : Component, new()
    {
        var component = g.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
        {
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        }
        return component;
    }

    static GameObject Circle(GameObject g, float radius, bool isTrigger = true)
    {
        Add<CircleCollider2D>(g, "radius", radius, "isTrigger", isTrigger);
        return g;
    }

    static GameObject MakeGun(string name, GameObject player, GameObject bullet, float interval, float speed, int damage)
    {
        var gun = Make(name, 0, 0, parent: player);
        Add<Gun>(gun, "gunChamber", Make(name + "Chamber", 0, 0.7f, parent: gun).transform, "shootInterval", interval,
            "bulletPrefab", bullet, "bulletSpeed", speed, "bulletDMG", damage, "bulletLife", 1f);
        return gun;
    }

    static Transform Point(float x, float y)
    {
        var point = Circle(Make("SpawnPoint", x, y), 0.1f);
        Add<SpawnPoint>(point);
        Add<Rigidbody2D>(point);
        return point.transform;
    }

    // A shop spot's prompt, with its Text and Animator on a child.
    static GameObject Prompt(string name)
    {
        var prompt = Make(name, 0, -3);
        var label = Make(name + "Text", 0, 0, parent: prompt);
        Add<Text>(label);
        Add<Animator>(label);
        return prompt;
    }
}
