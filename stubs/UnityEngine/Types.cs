// A plain stand-in for the Unity engine: the values, input, settings and bodies that the scripts use.
// Rigidbody2D only keeps its velocity: no physics simulation.
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector2 up => new Vector2(0, 1);

    public Vector2 normalized
    {
        get
        {
            float length = (float)Math.Sqrt(x * x + y * y);
            return length > 0 ? new Vector2(x / length, y / length) : this;
        }
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static bool operator ==(Vector2 a, Vector2 b) => a.x == b.x && a.y == b.y;
    public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override bool Equals(object o) => o is Vector2 v && v == this;
    public override int GetHashCode() => (x, y).GetHashCode();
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

    public static Vector3 up => new Vector3(0, 1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
    {
        t = Math.Clamp(t, 0, 1);
        return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }

    // Winkel in Grad; 0 wenn ein Vektor keine Länge hat
    public static float Angle(Vector3 from, Vector3 to)
    {
        double lengths = Math.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
        if (lengths == 0)
        {
            return 0;
        }
        double dot = (from.x * to.x + from.y * to.y + from.z * to.z) / lengths;
        return (float)(Math.Acos(Math.Clamp(dot, -1, 1)) * 180 / Math.PI);
    }
}

public static class Time
{
    /// <summary>
    /// Fixed at 0.02 in this stub; in Unity, deltaTime is the measured length of the last frame.
    /// </summary>
    public static float deltaTime = 0.02f;
    public static float fixedDeltaTime = 0.02f;
}

public enum KeyCode
{
    Space, R, UpArrow, LeftArrow, RightArrow, Mouse0, JoystickButton1, JoystickButton5
}

public static class Input
{
    internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
    internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

    // Der Host drückt und lässt los
    public static void Press(KeyCode key)
    {
        held.Add(key);
        down.Add(key);
    }

    public static void Release(KeyCode key)
    {
        held.Remove(key);
    }

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

    // Horizontal folgt den Pfeiltasten, Jump der Leertaste
    public static float GetAxisRaw(string axisName)
    {
        if (axisName == "Jump")
        {
            return GetKey(KeyCode.Space) ? 1 : 0;
        }
        return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }
}

// Im Speicher
public static class PlayerPrefs
{
    private static Dictionary<string, object> prefs = new Dictionary<string, object>();

    private static T Get<T>(string key, T none) => prefs.TryGetValue(key, out var value) && value is T t ? t : none;

    public static int GetInt(string key) => Get(key, 0);
    public static float GetFloat(string key) => Get(key, 0f);
    public static string GetString(string key) => Get(key, "");
    public static void SetInt(string key, int value) => prefs[key] = value;
    public static void SetFloat(string key, float value) => prefs[key] = value;
    public static void SetString(string key, string value) => prefs[key] = value;
    public static void DeleteAll() => prefs.Clear();
}

public static class Application
{
    public static bool quitted;

    public static void Quit()
    {
        quitted = true;
    }
}

public static class Debug
{
    public static void Log(object message)
    {
        Console.WriteLine(message);
    }
}

public static class Random
{
    private static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    // Masse 1: Kraft mal fixedDeltaTime
    public void AddForce(Vector2 force)
    {
        velocity += force * Time.fixedDeltaTime;
    }
}

public class Animator : Behaviour
{
    private Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
}

public class Collider2D : Behaviour
{
}

public class EdgeCollider2D : Collider2D
{
}

public class Collision2D
{
    public Collider2D collider;
    public ContactPoint2D[] contacts;
}

public struct ContactPoint2D
{
    public Vector2 normal;
}

public class WWWForm
{
    internal Dictionary<string, string> fields = new Dictionary<string, string>();

    public void AddField(string fieldName, string value)
    {
        fields[fieldName] = value;
    }
}

public class WWW
{
    public string text = "";

    public WWW(string url)
    {
        try
        {
            // The request finishes inside the constructor here, while Unity's WWW downloads in the
            // background and is complete only once isDone is true.
            text = UnityWebRequest.client.GetStringAsync(UnityWebRequest.Url(url)).Result;
        }
        catch (Exception)
        {
        }
    }
}
