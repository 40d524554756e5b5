// A plain stand-in for the Unity engine: objects, components and the player loop that runs the scripts.
// No physics simulation, no rendering, no asset system.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class SerializeField : Attribute
{
}

public class Object
{
    internal bool destroyed;

    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
    }
}

public class GameObject : Object
{
    internal static List<GameObject> all = new List<GameObject>();
    internal List<Component> components = new List<Component>();

    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform = new Transform();
    public Scene scene = SceneManager.GetActiveScene();

    /// <summary>
    /// The name is dropped in this stub; in Unity it becomes the object's name.
    /// </summary>
    public GameObject(string name)
    {
        all.Add(this);
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
        // Awake and OnEnable are never called here; Unity calls them when a component is added to
        // an active object.
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>()
    {
        return components.OfType<T>().FirstOrDefault();
    }

    public bool CompareTag(string tag)
    {
        return this.tag == tag;
    }

    public static GameObject FindGameObjectWithTag(string tag)
    {
        return all.FirstOrDefault(o => o.activeSelf && !o.destroyed && o.tag == tag);
    }

    // Wie der Host Nachrichten zustellt, etwa OnTriggerEnter2D von der Physik
    public void SendMessage(string methodName, object value)
    {
        // A message that no script receives is dropped silently here, while Unity's SendMessage
        // logs an error by default.
        foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
        {
            behaviour.Call(methodName, value);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>()
    {
        return gameObject.GetComponent<T>();
    }

    public bool CompareTag(string tag)
    {
        return gameObject.CompareTag(tag);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    private List<Coroutine> routines = new List<Coroutine>();

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { routine = routine, frame = Engine.frame };
        if (coroutine.Step())
        {
            routines.Add(coroutine);
        }
        return coroutine;
    }

    public void StopCoroutine(IEnumerator routine)
    {
        routines.RemoveAll(c => c.routine == routine);
    }

    internal void Call(string name, params object[] args)
    {
        var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        var method = GetType().GetMethod(name, flags, null, args.Select(a => a.GetType()).ToArray(), null);
        if (method != null && method.Invoke(this, args) is IEnumerator routine)
        {
            StartCoroutine(routine);
        }
    }

    internal void RunCoroutines()
    {
        routines.RemoveAll(c => !c.Tick());
    }
}

public class Coroutine
{
    internal IEnumerator routine;
    internal int frame;
    private float wait;

    internal bool Step()
    {
        if (!routine.MoveNext())
        {
            return false;
        }
        wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
        return true;
    }

    internal bool Tick()
    {
        if (frame == Engine.frame)
        {
            return true;
        }
        wait -= Time.deltaTime;
        return wait > 0 || Step();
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

public class Transform
{
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Vector3 eulerAngles;

    // Die Oberseite nach der Drehung: Unity dreht um z, dann um x, dann um y
    public Vector3 up
    {
        get
        {
            double r = Math.PI / 180, x = eulerAngles.x * r, y = eulerAngles.y * r, z = eulerAngles.z * r;
            return new Vector3((float)(Math.Cos(z) * Math.Sin(x) * Math.Sin(y) - Math.Sin(z) * Math.Cos(y)), (float)(Math.Cos(z) * Math.Cos(x)), (float)(Math.Sin(z) * Math.Sin(y) + Math.Cos(z) * Math.Sin(x) * Math.Cos(y)));
        }
    }

    public void Rotate(Vector3 eulers)
    {
        eulerAngles = new Vector3((eulerAngles.x + eulers.x) % 360, (eulerAngles.y + eulers.y) % 360, (eulerAngles.z + eulers.z) % 360);
    }
}

// Der Host: Unitys Player, der die Szenen baut und die Frames laufen lässt
public static class Engine
{
    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    internal static int frame;

    // Ein Frame: Szenenwechsel, Start, FixedUpdate, Update, dann die Coroutinen
    public static void Frame()
    {
        SceneManager.Load();
        frame++;
        Each(b =>
        {
            if (!b.started)
            {
                b.started = true;
                b.Call("Start");
            }
        });
        Each(b => b.Call("FixedUpdate"));
        Each(b => b.Call("Update"));
        Each(b => b.RunCoroutines());
        GameObject.all.RemoveAll(o => o.destroyed);
        Input.down.Clear();
    }

    private static void Each(Action<MonoBehaviour> action)
    {
        foreach (var o in GameObject.all.ToArray())
        {
            foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToArray())
            {
                // Only the object's active flag is checked here, not a behaviour's enabled flag,
                // so disabled scripts still get Start and Update, unlike in Unity.
                if (o.activeSelf && !o.destroyed)
                {
                    action(behaviour);
                }
            }
        }
    }
}
