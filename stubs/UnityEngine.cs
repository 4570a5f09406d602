// A plain stand-in for the Unity engine, written from what src/ calls: only those members, plus
// the host's part (Host: the frame loop, overlap contacts and scene loading). No rendering, sound
// or real physics; the screen is the lines it writes on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    /// <summary>
    /// Only a GameObject can be passed here: a component throws InvalidCastException, while Unity
    /// removes just that component.
    /// </summary>
    public static void Destroy(Object obj) => Host.doomed.Add((GameObject)obj);

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        foreach (var component in copy.components)
        {
            component.gameObject = copy;
            // A field that points at the original's own component points at the copy's.
            foreach (var field in component.GetType().GetFields(Host.all))
            {
                int own = original.components.IndexOf(field.GetValue(component) as Component);
                if (own >= 0)
                {
                    field.SetValue(component, copy.components[own]);
                }
            }
        }
        Host.scene.Add(copy);
        return copy;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public Transform transform = new Transform();
    public List<Component> components = new List<Component>();

    public GameObject(string name) => this.name = name;

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// An undefined tag gives null here instead of throwing as in Unity.
    /// </summary>
    public static GameObject FindWithTag(string tag) => Host.scene.FirstOrDefault(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { owner = this, routine = routine };
        Host.coroutines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }

    public static void print(object message) => Debug.Log(message);
}

public class Coroutine
{
    public MonoBehaviour owner;
    public IEnumerator routine;
    public float resumeAt;

    public void Step()
    {
        if (routine.MoveNext())
        {
            resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
        else
        {
            Host.coroutines.Remove(this);
        }
    }
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform
{
    public Vector3 position;
    /// <summary>
    /// Always world up, ignoring rotation, unlike Unity's Transform.up.
    /// </summary>
    public Vector3 up => Vector3.up;

    public void Translate(Vector3 translation) => position = position + translation;
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public static class Time
{
    public static float time;
    /// <summary>
    /// A fixed 20 ms step; in Unity deltaTime changes from frame to frame.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public enum KeyCode { P, M, Escape, Delete }

public static class Input
{
    public static bool GetKeyDown(string name) => name == Host.key;

    /// <summary>
    /// True only in the frame of the press, while Unity's GetKey stays true as long as the key is
    /// held.
    /// </summary>
    public static bool GetKey(KeyCode key) => GetKeyDown(key.ToString().ToLower());
}

public class Rigidbody2D : Component
{
    public Vector3 velocity;
    public float gravityScale = 1;

    public void AddForce(Vector3 force) => velocity = velocity + force * Time.deltaTime;
}

public class BoxCollider2D : Component
{
    public Vector3 size;
}

public class Collision2D
{
    public GameObject gameObject;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    /// <summary>
    /// volumeScale is ignored and nothing plays; the clip's name is printed instead.
    /// </summary>
    public void PlayOneShot(AudioClip clip, float volumeScale) => Console.WriteLine("[" + gameObject.name + "] plays " + clip.name);
}

public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";

    static Dictionary<string, int> Load() => File.Exists(file) ? File.ReadAllLines(file).ToDictionary(l => l.Split('=')[0], l => int.Parse(l.Split('=')[1])) : new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => Load().GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static void DeleteAll() => File.Delete(file);
}

public static class Application
{
    public static void Quit() => Host.running = false;
}

/// <summary>
/// The host's part: the running scene, one frame of the loop, contacts and scene loading.
/// </summary>
public static class Host
{
    public const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public static List<GameObject> scene = new List<GameObject>(), doomed = new List<GameObject>();
    public static List<Coroutine> coroutines = new List<Coroutine>();
    static HashSet<Component> started = new HashSet<Component>();
    static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
    public static Action<int> builder;
    public static int nextScene = -1;
    public static string key;
    public static bool running = true;

    static void Call(IEnumerable<Component> components, string method, params object[] args)
    {
        foreach (var script in components.OfType<MonoBehaviour>().ToList())
        {
            script.GetType().GetMethod(method, all)?.Invoke(script, args);
        }
    }

    /// <summary>
    /// One frame, in which the key named is pressed (none where null).
    /// </summary>
    public static void Frame(string pressed)
    {
        key = pressed;
        Time.time += Time.deltaTime;
        var components = scene.SelectMany(o => o.components).ToList();
        Call(components.Where(started.Add), "Start");
        Call(components, "Update");
        coroutines.Where(c => Time.time >= c.resumeAt).ToList().ForEach(c => c.Step());
        foreach (var body in scene.SelectMany(o => o.components).OfType<Rigidbody2D>())
        {
            body.velocity = body.velocity + new Vector3(0, -9.81f * body.gravityScale, 0) * Time.deltaTime;
            body.transform.Translate(body.velocity * Time.deltaTime);
        }
        var solids = scene.Where(o => o.GetComponent<BoxCollider2D>() != null).ToList();
        for (int i = 0; i < solids.Count; i++)
        {
            for (int j = i + 1; j < solids.Count; j++)
            {
                GameObject a = solids[i], b = solids[j];
                Vector3 p = a.transform.position, q = b.transform.position;
                Vector3 sa = a.GetComponent<BoxCollider2D>().size, sb = b.GetComponent<BoxCollider2D>().size;
                // Any two overlapping boxes report contact, with or without a Rigidbody2D, and
                // they pass through each other; Unity needs a Rigidbody2D for collision messages
                // and pushes the bodies apart.
                if (Math.Abs(p.x - q.x) * 2 >= sa.x + sb.x || Math.Abs(p.y - q.y) * 2 >= sa.y + sb.y)
                {
                    touching.Remove((a, b));
                }
                else if (touching.Add((a, b)))
                {
                    Call(a.components, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                    Call(b.components, "OnCollisionEnter2D", new Collision2D { gameObject = a });
                }
            }
        }
        scene.RemoveAll(doomed.Contains);
        coroutines.RemoveAll(c => doomed.Contains(c.owner.gameObject));
        doomed.Clear();
        if (nextScene >= 0)
        {
            Load(nextScene);
        }
    }

    /// <summary>
    /// Replaces the running scene with the one the start's builder makes for this index.
    /// </summary>
    public static void Load(int index)
    {
        scene.Clear();
        coroutines.Clear();
        started.Clear();
        touching.Clear();
        nextScene = -1;
        builder(index);
        Console.WriteLine("Scene " + index + " loaded");
    }
}
