// A plain stand-in for the Unity engine, which can't be had here: only the members that the game's
// scripts and the example host call, doing the engine's work in its simplest form.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public float x, y, z, w;

    // Unity's order: z, then x, then y.
    public static Quaternion Euler(Vector3 e)
    {
        float r = MathF.PI / 360, cx = MathF.Cos(e.x * r), sx = MathF.Sin(e.x * r), cy = MathF.Cos(e.y * r),
            sy = MathF.Sin(e.y * r), cz = MathF.Cos(e.z * r), sz = MathF.Sin(e.z * r);
        return new Quaternion { x = cy * sx * cz + sy * cx * sz, y = sy * cx * cz - cy * sx * sz, z = cy * cx * sz - sy * sx * cz, w = cy * cx * cz + sy * sx * sz };
    }

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var u = new Vector3(q.x, q.y, q.z);
        var t = Vector3.Cross(u, v) * 2;
        return v + t * q.w + Vector3.Cross(u, t);
    }
}

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public float xMin => x;
    public float yMin => y;
}

// The stand-in renderer keeps only the turn of the GUI.
public struct Matrix4x4 { public float angle; }

public class ExecuteInEditMode : Attribute { }

public class Object
{
    public string name;
    public static T[] FindObjectsOfType<T>() where T : Object => GameObject.scene.SelectMany(o => o.components).OfType<T>().ToArray();
}

public class GameObject : Object
{
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    public string tag;
    public Transform transform => (Transform)components[0];
    public GameObject(string name) { this.name = name; scene.Add(this); AddComponent<Transform>(); }
    public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
    public static GameObject Find(string name) => scene.Find(o => o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

// A child follows its parent's position; its rotation is its own.
public class Transform : Component
{
    Vector3 localPosition, angles;
    public Transform parent;
    public Vector3 position { get => parent == null ? localPosition : parent.position + localPosition; set => localPosition = parent == null ? value : value - parent.position; }
    public Vector3 eulerAngles { get => angles; set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
    static float Wrap(float angle) => (angle % 360 + 360) % 360;
    public Quaternion rotation => Quaternion.Euler(angles);
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        eulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
    }
}

public class Texture : Object { public int width, height; }
public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
public class RenderTexture : Texture
{
    public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    /// <summary>
    /// This does nothing here, whereas Unity's Release frees the texture's hardware resources.
    /// </summary>
    public void Release() { }
}
public class Material : Object { public Texture mainTexture; }
public class Camera : Component { public RenderTexture targetTexture; }

public class Collider : Component { }

public class SphereCollider : Collider
{
    public float radius = 0.5f;
    internal bool Contains(Vector3 point) => (point - transform.position).magnitude < radius;
}

public struct RaycastHit { public Collider collider; public float distance; }

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit { distance = maxDistance };
        foreach (var c in Object.FindObjectsOfType<SphereCollider>())
        {
            var to = c.transform.position - origin;
            float along = Vector3.Dot(to, direction), distance = along - MathF.Sqrt(c.radius * c.radius - Vector3.Dot(to, to) + along * along);
            if (distance >= 0 && distance <= hitInfo.distance)
                hitInfo = new RaycastHit { collider = c, distance = distance };
        }
        return hitInfo.collider != null;
    }
}

// Stands on the ground, the plane y = 0.
public class CharacterController : Component
{
    public bool isGrounded;

    public void Move(Vector3 motion)
    {
        var from = transform.position;
        var to = from + motion;
        isGrounded = to.y <= 0;
        if (isGrounded)
            to.y = 0;
        transform.position = to;
        // Nothing blocks the move, and a sphere's object gets OnCollisionEnter only when the end
        // point enters it; Unity's CharacterController is stopped by colliders and reports hits
        // through OnControllerColliderHit instead.
        foreach (var c in Object.FindObjectsOfType<SphereCollider>())
            if (c.Contains(to) && !c.Contains(from))
                PlayerLoop.Send(c.gameObject, "OnCollisionEnter");
    }
}

// The frame loop, that the host calls once per frame: a fixed step for each 0.02 s of time gone by, then the frame.
public static class PlayerLoop
{
    static float fixedTime;

    public static void Step()
    {
        for (fixedTime += Time.deltaTime; fixedTime >= 0.02f; fixedTime -= 0.02f)
            Send(null, "FixedUpdate");
        foreach (var message in new[] { "Update", "LateUpdate", "OnGUI" })
            Send(null, message);
        if (SceneManager.next < 0)
            return;
        GameObject.scene.Clear();
        SceneManager.scenes[SceneManager.next]();
        SceneManager.next = -1;
        Send(null, "Start");
    }

    internal static void Send(GameObject to, string message)
    {
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>())
            if (to == null || b.gameObject == to)
                b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, null);
    }
}

public static class Application
{
    public static bool isEditor => false;
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public static class Screen
{
    /// <summary>
    /// The size is fixed at 800 by 600 here, whereas Unity gives the current window size in pixels.
    /// </summary>
    public static int width => 800;
    public static int height => 600;
}

public static class Time
{
    /// <summary>
    /// A settable field fixed at 0.02 s, whereas Unity's deltaTime is read-only and is the measured
    /// frame time.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public enum KeyCode { E, Escape }

// What the host sets for the current step: axes by name, and 1 for each key or button pressed.
public static class Input
{
    public static Vector3 mousePosition;
    public static readonly Dictionary<string, float> state = new();
    public static float GetAxis(string axisName) => state.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
    public static bool GetKeyDown(KeyCode key) => GetAxis(key.ToString()) != 0;
}

public static class GUI
{
    public static int depth;
    public static Matrix4x4 matrix;

    /// <summary>
    /// This prints the texture's name, the rectangle and the summed turn instead of drawing, and
    /// skips a null texture, whereas Unity draws the image.
    /// </summary>
    public static void DrawTexture(Rect position, Texture image)
    {
        if (image != null)
            Console.WriteLine($"{image.name} at ({position.x}, {position.y}, {position.width}, {position.height}) turned {matrix.angle}");
    }
}

public static class GUIUtility
{
    /// <summary>
    /// The pivot is ignored and the angle is only added to the stored turn, whereas Unity rotates
    /// GUI.matrix about that screen point.
    /// </summary>
    public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix.angle += angle;
}

public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static readonly Dictionary<string, float> prefs = File.Exists(file)
        ? File.ReadLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
        : new();
    public static float GetFloat(string key) => prefs.GetValueOrDefault(key);
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
}
