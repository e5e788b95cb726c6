// A plain stand-in for the Unity engine: vector maths, objects and components, the frame loop,
// coroutines, input set by the host and the scene index. No renderer, audio device or physics engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 zero => default;
    public static Vector3 forward => new(0, 0, 1);
    public static Vector3 up => new(0, 1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public static implicit operator N.Vector3(Vector3 v) => new(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
}

public struct Quaternion
{
    internal N.Quaternion q;
    const float Deg = MathF.PI / 180;

    public static Quaternion identity => new() { q = N.Quaternion.Identity };

    // Unity's order: z, then x, then y, in degrees
    public static Quaternion Euler(float x, float y, float z) =>
        new() { q = N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg) };

    public static Vector3 operator *(Quaternion r, Vector3 v) => N.Vector3.Transform(v, r.q);
}

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = N.Vector3.Normalize(direction); }

    public Vector3 GetPoint(float distance) => origin + direction * distance;
}

public struct Plane
{
    Vector3 normal;
    float distance;

    public Plane(Vector3 normal, Vector3 point) { this.normal = N.Vector3.Normalize(normal); distance = -N.Vector3.Dot(this.normal, point); }

    // false for a ray parallel to the plane or pointing away from it
    public bool Raycast(Ray ray, out float enter)
    {
        float d = N.Vector3.Dot(ray.direction, normal);
        enter = MathF.Abs(d) < 1e-6f ? 0 : -(N.Vector3.Dot(ray.origin, normal) + distance) / d;
        return enter > 0;
    }
}

public struct Color
{
    public float r, g, b, a;

    public static Color blue => new() { b = 1, a = 1 };
}

#pragma warning disable 660, 661
public class Object
{
    public string name;
    internal bool destroyed;

    // a destroyed object compares equal to null
    static bool Dead(Object o) => o is null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroy acts at once in this stub. Unity defers destruction to the end of the frame.
    /// </summary>
    public static void Destroy(Object o)
    {
        if (o is GameObject g)
        {
            GameObject.all.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
        }
        else if (o is Component c)
        {
            c.gameObject.components.Remove(c);
        }
        o.destroyed = true;
    }

    // clones the whole object; returns the clone's counterpart of original
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var from = original as GameObject ?? ((Component)(Object)original).gameObject;
        var copy = new GameObject(from.name + "(Clone)") { tag = from.tag };
        copy.components = from.components.Select(c => (Component)c.MemberwiseClone()).ToList();
        foreach (var c in copy.components)
        {
            c.gameObject = copy;
            if (c is MonoBehaviour b)
                b.started = false;
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        // A clone of an inactive object is always active here, unlike Unity, which keeps the
        // original's active state. References to the original's own components are not remapped to
        // the clone.
        return original is GameObject ? copy as T : copy.components[from.components.IndexOf(original as Component)] as T;
    }

    /// <summary>
    /// Only a GameObject works here; a component throws an InvalidCastException. Unity accepts a
    /// component and keeps its GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;

    public static T[] FindObjectsOfType<T>() => Loop.All<T>().ToArray();

    public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    internal bool kept;
    public string tag = "Untagged";

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        AddComponent<Transform>();
    }

    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeSelf && g.name == name);

    // the host hands in the physics messages this way
    public void SendMessage(string methodName, object value)
    {
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            b.Send(methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public Vector3 forward => rotation * Vector3.forward;

    public void Translate(Vector3 translation) => position += rotation * translation;

    public void LookAt(Vector3 point)
    {
        N.Vector3 f = point - position;
        if (f == N.Vector3.Zero)
            return;
        f = N.Vector3.Normalize(f);
        var r = N.Vector3.Normalize(N.Vector3.Cross(N.Vector3.UnitY, f));
        var u = N.Vector3.Cross(f, r);
        rotation.q = N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1));
    }
}

public class MonoBehaviour : Component
{
    internal bool started;
    internal bool Live => this != null && gameObject.activeSelf;

    public void StartCoroutine(IEnumerator routine) => Loop.Resume(this, routine);

    public void InvokeRepeating(string methodName, float time, float repeatRate) => StartCoroutine(Repeat(methodName, time, repeatRate));

    IEnumerator Repeat(string methodName, float time, float repeatRate)
    {
        yield return new WaitForSeconds(time);
        while (true)
        {
            Send(methodName);
            yield return new WaitForSeconds(repeatRate);
        }
    }

    // messages are found by name, public or private
    internal void Send(string methodName, object value = null)
    {
        if (!Live)
            return;
        var m = GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class Rigidbody : Component
{
    public Vector3 velocity;
}

public class Collider : Component { }

public class Renderer : Component { }

public class Collision
{
    public GameObject gameObject;
}

public class AudioSource : Component
{
    public bool isPlaying;

    /// <summary>
    /// The flag is set here, but nothing is played and nothing clears it.
    /// </summary>
    public void Play() => isPlaying = true;
}

// a perspective camera casting from its position along its own axes
public class Camera : Component
{
    public float fieldOfView = 60;
    public int pixelWidth = 800, pixelHeight = 600;

    public Ray ScreenPointToRay(Vector3 pos)
    {
        float s = MathF.Tan(fieldOfView * MathF.PI / 360) / (pixelHeight / 2f);
        return new Ray(transform.position, transform.rotation * new Vector3((pos.x - pixelWidth / 2f) * s, (pos.y - pixelHeight / 2f) * s, 1));
    }
}

public static class Time
{
    public static float deltaTime, time;
}

// state that the host sets
public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> keys = new();
    public static bool[] mouse = new bool[3];
    internal static bool[] last = new bool[3];
    public static Vector3 mousePosition;

    public static bool GetKey(string name) => keys.Contains(name);
    /// <summary>
    /// An axis that was never set reads 0 here. Unity throws an ArgumentException.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetMouseButtonDown(int button) => mouse[button] && !last[button];
    public static bool GetMouseButtonUp(int button) => !mouse[button] && last[button];
}

public static class Application
{
    public static bool quit;

    public static void Quit() => quit = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
}

// the frame loop
public static class Loop
{
    static List<(MonoBehaviour owner, IEnumerator routine, float at)> waiting = new();

    internal static List<T> All<T>() => GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToList();

    static void Each(string methodName) => All<MonoBehaviour>().Where(b => b.started).ToList().ForEach(b => b.Send(methodName));

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Unity also sends Awake and OnEnable and may run FixedUpdate several times a frame. This
        // stub sends only Start, then FixedUpdate once per step.
        foreach (var b in All<MonoBehaviour>().Where(x => !x.started))
        {
            b.started = true;
            b.Send("Start");
        }
        Each("FixedUpdate");
        All<Rigidbody>().ForEach(rb => rb.transform.position += rb.velocity * deltaTime);
        Each("Update");
        foreach (var w in waiting.Where(w => Time.time >= w.at).ToList())
        {
            waiting.Remove(w);
            if (w.owner.Live)
                Resume(w.owner, w.routine);
        }
        Each("LateUpdate");
        Input.mouse.CopyTo(Input.last, 0);
    }

    // destroys every object and starts the engine's state again
    public static void Clear()
    {
        GameObject.all.ToList().ForEach(Object.Destroy);
        waiting.Clear();
        SceneManagement.SceneManager.active = 0;
        Application.quit = false;
        Input.axes.Clear();
        Input.keys.Clear();
        Input.mousePosition = default;
        Array.Clear(Input.mouse);
    }
}
