// The start: the host's part. It builds each scene's objects as the Unity scene would hold them,
// and runs the stand-in's frames in real time; each line of standard input is one press.
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Input lines pass from the reader thread to the frame loop through this queue, so a
        // blocking ReadLine never stalls a frame.
        var lines = new ConcurrentQueue<string>();
        // IsBackground lets the process end once Application.Quit stops the loop, even while
        // ReadLine still waits.
        new Thread(() =>
        {
            for (string line; (line = Console.ReadLine()) != null;)
            {
                lines.Enqueue(line.Trim());
            }
        }) { IsBackground = true }.Start();
        // Load calls the builder to fill the scene, so the builder must be set first.
        Host.builder = Build;
        Host.Load(0);
        while (Host.running)
        {
            // At most one line is taken per frame; on an empty queue line stays null and the frame
            // runs with no key.
            lines.TryDequeue(out string line);
            // A UI button's method is called on the "UI" object, as the menu's button would.
            var button = line == null ? null : typeof(UIManagerScript).GetMethod(line, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // DeclaredOnly keeps inherited methods such as StartCoroutine from matching; Build
            // makes a "UI" object for every index, so the lookup finds one.
            button?.Invoke(GameObject.FindWithTag("UI").GetComponent<UIManagerScript>(), null);
            // The same line is also the frame's key, compared exactly: KeyCode keys are matched by
            // lowercase name, so "p" presses P but "P" does not.
            Host.Frame(line);
            // One deltaTime, 20 ms, between frames keeps the pace near real time; the frame's own
            // work adds to each step.
            Thread.Sleep((int)(Time.deltaTime * 1000));
        }
    }

    /// <summary>
    /// A positive width gives a box collider of width by height centred on the position; width 0
    /// gives none, so Host never tests the object for contact. With inScene false the object is a
    /// prefab that Frame never updates.
    /// </summary>
    static GameObject Make(string name, string tag, float x, float y, float width, float height, bool inScene = true)
    {
        var gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        if (width > 0)
        {
            gameObject.AddComponent<BoxCollider2D>().size = new Vector3(width, height, 0);
        }
        if (inScene)
        {
            Host.scene.Add(gameObject);
        }
        return gameObject;
    }

    static GameObject Prefab<T>(string name, string tag, float width, float height) where T : MonoBehaviour, new()
    {
        var prefab = Make(name, tag, 0, 0, width, height, false);
        prefab.AddComponent<T>();
        return prefab;
    }

    /// <summary>
    /// Scene 0 is the menu, 1 the level, 2 and 3 the ends of a run. Prefabs stay out of the scene.
    /// </summary>
    public static void Build(int index)
    {
        // The UI and its two texts come before the index check, so every scene has them.
        var ui = Make("UI", "UI", 0, 0, 0, 0).AddComponent<UIManagerScript>();
        ui.scoreText = Make("Score", "Untagged", 0, 0, 0, 0).AddComponent<Text>();
        ui.Highscore = Make("Highscore", "Untagged", 0, 0, 0, 0).AddComponent<Text>();
        if (index != 1)
        {
            return;
        }
        var hero = Prefab<HeroScript>("Hero", "Hero", 1, 1);
        var heroScript = hero.GetComponent<HeroScript>();
        // Player points at the prefab's own Rigidbody2D, so Instantiate repoints the copy's field
        // at the copy's body.
        heroScript.Player = hero.AddComponent<Rigidbody2D>();
        heroScript.Player.gravityScale = 0.5f;
        heroScript.thrust = 200;
        hero.AddComponent<AudioSource>();
        heroScript.kaching = new AudioClip { name = "kaching" };
        heroScript.pop = new AudioClip { name = "pop" };
        // Only this copy enters the scene; the prefab stays out and is also given to Add Hero
        // below.
        UnityEngine.Object.Instantiate(hero, hero.transform.position, Quaternion.identity);
        Make("Kill Point Top", "Untagged", 0, 6, 2, 1).AddComponent<KillPointHero>();
        Make("Kill Point Bottom", "Untagged", 0, -6, 2, 1).AddComponent<KillPointHero>();
        var spawnPoint = Make("Spawn Point", "Untagged", 12, -4, 0, 0).AddComponent<SpawnPoint>();
        spawnPoint.pillarSmall = Prefab<PlatformScript>("Pillar Small", "Untagged", 1, 2);
        spawnPoint.pillarMedium = Prefab<PlatformScript>("Pillar Medium", "Untagged", 1, 4);
        spawnPoint.pillarLarge = Prefab<PlatformScript>("Pillar Large", "Untagged", 1, 6);
        spawnPoint.Add10BTC = Prefab<Add10BTC>("Add10BTC", "Ether", 1, 1);
        Make("Spawn Point Coin", "Untagged", 12, 0, 0, 0).AddComponent<SpawnPointCoin>().Coin = Prefab<CoinScript>("Coin", "Coin", 1, 1);
        Make("Spawn Background", "Untagged", 16, 0, 0, 0).AddComponent<SpawnBackground>().Background = Prefab<Background>("Background", "Untagged", 4, 10);
        Make("Destroy Point", "Destroy Point", -12, 0, 1, 20);
        Make("Background Destroy", "Background Destroy", -16, 0, 1, 20);
        Make("Add Hero", "Untagged", 0, 3, 1, 1).AddComponent<AddHero>().Hero = hero;
    }
}
