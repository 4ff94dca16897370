// Stand-in for the Unity engine (UnityEngine), not Unity itself: the objects, components and
// services that the game's scripts call, and a plain player loop (Engine) that a host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o)
    {
        return o != null && !o.destroyed;
    }
    public static void DontDestroyOnLoad(Object o)
    {
        (o as GameObject ?? ((Component)o).gameObject).kept = true;
    }
}

public class GameObject : Object
{
    public Transform transform;
    internal List<Component> components = new List<Component>();
    internal bool kept;
    bool active = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }
    public GameObject gameObject
    {
        get { return this; }
    }
    public bool activeSelf
    {
        get { return active; }
    }
    public bool activeInHierarchy
    {
        get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
    }
    public void SetActive(bool value)
    {
        active = value;
        Engine.WakeAll();
    }
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        Engine.WakeAll();
        return component;
    }
    public T GetComponent<T>() where T : Component
    {
        foreach (Component component in components)
        {
            if (component is T found)
            {
                return found;
            }
        }
        return null;
    }
    public void SendMessage(string method, object value = null)
    {
        bool received = false;
        // Components of an inactive object still get the call in this stub; Unity sends messages
        // only to active objects.
        foreach (Component component in components.ToArray())
        {
            received |= component is MonoBehaviour && Engine.Call(component, method, value);
        }
        if (!received)
        {
            Debug.LogError("SendMessage " + method + " has no receiver!");
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform
    {
        get { return gameObject.transform; }
    }
    public T GetComponent<T>() where T : Component
    {
        return gameObject.GetComponent<T>();
    }
    public void SendMessage(string method, object value = null)
    {
        gameObject.SendMessage(method, value);
    }
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public void Invoke(string method, float seconds)
    {
        Engine.invokes.Add(new Engine.Pending { owner = this, method = method, due = Time.time + seconds });
    }
    public void StartCoroutine(IEnumerator routine)
    {
        Engine.Step(new Engine.Pending { owner = this, routine = routine });
    }
    public void StopAllCoroutines()
    {
        Engine.routines.RemoveAll(r => r.owner == this);
    }
}

public class Transform : Component
{
    /// <summary>
    /// A plain world position in this stub: moving a parent leaves its children where they are,
    /// while in Unity children follow their parent.
    /// </summary>
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 forward = new Vector3(0, 0, 1);
    Transform parentTransform;
    List<Transform> children = new List<Transform>();

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = value;
            if (value != null)
            {
                value.children.Add(this);
            }
        }
    }
    public int childCount
    {
        get { return children.Count; }
    }
    public Transform GetChild(int index)
    {
        return children[index];
    }
    public void LookAt(Transform target)
    {
        // Only forward changes in this stub; Unity's LookAt rotates the whole transform.
        forward = (target.position - position).normalized;
    }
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
    public Vector3 normalized
    {
        // A zero vector gives NaN components in this stub; Unity's normalized returns the zero
        // vector when the length is tiny.
        get { return this * (1 / (float)Math.Sqrt(x * x + y * y + z * z)); }
    }
    public static Vector3 operator +(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }
    public static Vector3 operator -(Vector3 a, Vector3 b)
    {
        return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }
    public static Vector3 operator *(Vector3 a, float d)
    {
        return new Vector3(a.x * d, a.y * d, a.z * d);
    }
    public override string ToString()
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction)
    {
        this.origin = origin;
        this.direction = direction;
    }
}

public struct RaycastHit
{
    public Transform transform;
}

public class Sprite : Object
{
}

public class Rigidbody : Component
{
}

public class BoxCollider : Component
{
}

public class AudioSource : Component
{
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
    }
    public void Stop()
    {
        isPlaying = false;
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public enum KeyCode
{
    Escape
}

public static class SleepTimeout
{
    public const int NeverSleep = -1;
}

/// <summary>
/// 800 x 480 pixels at 100 pixels a world unit; rays go along +z from the camera's plane.
/// </summary>
public class Camera : Component
{
    public static Camera main
    {
        get
        {
            // Any active object with a Camera counts here, the first made winning; Unity's
            // Camera.main is the first enabled camera tagged MainCamera.
            foreach (GameObject g in Engine.objects)
            {
                if (g.activeInHierarchy && g.GetComponent<Camera>())
                {
                    return g.GetComponent<Camera>();
                }
            }
            return null;
        }
    }
    public Ray ScreenPointToRay(Vector3 p)
    {
        return new Ray(transform.position + new Vector3((p.x - 400) / 100, (p.y - 240) / 100, 0), new Vector3(0, 0, 1));
    }
    public Vector3 ScreenToViewportPoint(Vector3 p)
    {
        return new Vector3(p.x / Screen.width, p.y / Screen.height, 0);
    }
}

public static class Physics
{
    public static bool Raycast(Ray ray, out RaycastHit hit)
    {
        hit = new RaycastHit();
        foreach (GameObject g in Engine.objects)
        {
            Vector3 p = g.transform.position;
            // This stub tests only x and y within 0.5 units, ignoring z, the ray's direction and
            // the collider's size, and takes the first object made; Unity reports the nearest
            // collider the ray hits.
            if (g.activeInHierarchy && g.GetComponent<BoxCollider>() && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f)
            {
                hit.transform = g.transform;
                return true;
            }
        }
        return false;
    }
}

public static class Input
{
    public static Vector3 mousePosition;
    static bool held, wasHeld;
    static HashSet<KeyCode> keys = new HashSet<KeyCode>();

    public static bool GetKeyDown(KeyCode key)
    {
        return keys.Contains(key);
    }
    public static bool GetMouseButtonDown(int button)
    {
        // The button index is ignored in this stub, so every index reads the one simulated button;
        // Unity tracks each mouse button on its own.
        return held && !wasHeld;
    }
    public static bool GetMouseButton(int button)
    {
        return held;
    }
    public static bool GetMouseButtonUp(int button)
    {
        return !held && wasHeld;
    }
    /// <summary>Host: the key counts as pressed in the next frame.</summary>
    public static void PressKey(KeyCode key)
    {
        keys.Add(key);
    }
    /// <summary>Host: mouse button 0 held or not, at a screen point.</summary>
    public static void SetMouse(bool down, Vector3 position)
    {
        held = down;
        mousePosition = position;
    }
    internal static void EndFrame()
    {
        wasHeld = held;
        keys.Clear();
    }
    internal static void Clear()
    {
        held = wasHeld = false;
        keys.Clear();
    }
}

public static class Time
{
    public static float timeScale = 1, deltaTime, time;
}

public static class Mathf
{
    public static float Abs(float f)
    {
        return Math.Abs(f);
    }
    public static float Lerp(float a, float b, float t)
    {
        return a + (b - a) * Math.Clamp(t, 0, 1);
    }
}

public static class Random
{
    static System.Random random = new System.Random();

    public static int Range(int min, int max)
    {
        return random.Next(min, max);
    }
}

public static class Screen
{
    public static int sleepTimeout;
    public static int width = 800, height = 480;
}

/// <summary>
/// In memory only, for the life of the process.
/// </summary>
public static class PlayerPrefs
{
    static Dictionary<string, object> values = new Dictionary<string, object>();

    public static int GetInt(string key, int defaultValue = 0)
    {
        return values.TryGetValue(key, out object value) ? (int)value : defaultValue;
    }
    public static void SetInt(string key, int value)
    {
        values[key] = value;
    }
    public static string GetString(string key, string defaultValue = "")
    {
        return values.TryGetValue(key, out object value) ? (string)value : defaultValue;
    }
    public static void SetString(string key, string value)
    {
        values[key] = value;
    }
    public static bool HasKey(string key)
    {
        return values.ContainsKey(key);
    }
    public static void DeleteAll()
    {
        values.Clear();
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
    public static void LogError(object message)
    {
        Console.WriteLine("[error] " + message);
    }
}

public static class Application
{
    /// <summary>Host: the scene loaded last.</summary>
    public static string loadedLevelName;
    internal static string pendingLevel;

    /// <summary>The scene changes at the end of the frame.</summary>
    public static void LoadLevel(string name)
    {
        Debug.Log("[scene] " + name);
        pendingLevel = name;
    }
    public static void OpenURL(string url)
    {
        Debug.Log("[url] " + url);
    }
    public static void Quit()
    {
        Debug.Log("[quit]");
        Environment.Exit(0);
    }
}

/// <summary>
/// The player loop, for the host: it builds scenes through BuildScene and runs frames.
/// </summary>
public static class Engine
{
    /// <summary>Host: builds the named scene's objects; Awake runs on them afterwards.</summary>
    public static Action<string> BuildScene;
    internal static List<GameObject> objects = new List<GameObject>();
    internal static List<Pending> invokes = new List<Pending>();
    internal static List<Pending> routines = new List<Pending>();
    static bool building;
    static int frameCount;

    internal class Pending
    {
        public MonoBehaviour owner;
        public string method;
        public IEnumerator routine;
        public float due;
        public int frame;
    }

    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        frameCount++;
        List<MonoBehaviour> live = new List<MonoBehaviour>();
        foreach (GameObject g in objects.ToArray())
        {
            if (g.activeInHierarchy)
            {
                live.AddRange(Behaviours(g));
            }
        }
        foreach (MonoBehaviour b in live)
        {
            if (b && !b.started)
            {
                b.started = true;
                Call(b, "Start");
            }
        }
        foreach (MonoBehaviour b in live)
        {
            if (b && b.gameObject.activeInHierarchy)
            {
                Call(b, "Update");
            }
        }
        foreach (Pending invoke in invokes.ToArray())
        {
            if (Time.time >= invoke.due && invokes.Remove(invoke) && invoke.owner && !Call(invoke.owner, invoke.method))
            {
                Debug.LogError("Trying to Invoke method: " + invoke.owner.GetType().Name + "." + invoke.method + " couldn't be called.");
            }
        }
        foreach (Pending routine in routines.ToArray())
        {
            bool due = frameCount > routine.frame && Time.time >= routine.due;
            if ((due || !routine.owner) && routines.Remove(routine) && routine.owner)
            {
                Step(routine);
            }
        }
        string level = Application.pendingLevel;
        Application.pendingLevel = null;
        Input.EndFrame();
        if (level != null)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (!Kept(g))
                {
                    Destroy(g);
                }
            }
            Application.loadedLevelName = level;
            building = true;
            BuildScene(level);
            building = false;
            WakeAll();
        }
    }

    /// <summary>Any live object of that name, active or not.</summary>
    public static GameObject Find(string name)
    {
        return objects.Find(g => g.name == name);
    }

    /// <summary>Destroys every object, kept ones too, and sets time, input and loading back.</summary>
    public static void Reset()
    {
        foreach (GameObject g in objects.ToArray())
        {
            Destroy(g);
        }
        invokes.Clear();
        routines.Clear();
        Time.time = 0;
        Time.timeScale = 1;
        Input.Clear();
        Application.pendingLevel = null;
    }

    internal static void WakeAll()
    {
        if (building)
        {
            return;
        }
        foreach (GameObject g in objects.ToArray())
        {
            foreach (MonoBehaviour b in Behaviours(g))
            {
                if (g.activeInHierarchy && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
        }
    }

    /// <summary>Runs a coroutine to its next yield and queues the rest.</summary>
    internal static void Step(Pending routine)
    {
        if (routine.routine.MoveNext())
        {
            WaitForSeconds wait = routine.routine.Current as WaitForSeconds;
            routine.due = Time.time + (wait == null ? 0 : wait.seconds);
            routine.frame = frameCount;
            routines.Add(routine);
        }
    }

    /// <summary>Calls a method by name, private or not; an exception is logged, as Unity does.</summary>
    internal static bool Call(object target, string method, object value = null)
    {
        MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        if (m == null)
        {
            return false;
        }
        try
        {
            m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
        }
        catch (TargetInvocationException e)
        {
            Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
        }
        return true;
    }

    static IEnumerable<MonoBehaviour> Behaviours(GameObject g)
    {
        return g.components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
    }

    static bool Kept(GameObject g)
    {
        return g.kept || (g.transform.parent != null && Kept(g.transform.parent.gameObject));
    }

    static void Destroy(GameObject g)
    {
        g.destroyed = true;
        foreach (Component c in g.components)
        {
            c.destroyed = true;
        }
        objects.Remove(g);
    }
}
