// Stand-in for the Unity engine's player loop (not on these machines). Not a Unity API: the host
// (the example, the tests) builds prefabs, registers scenes and runs frames through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    internal class Routine { public MonoBehaviour owner; public IEnumerator body; public string name; public float resumeAt; public int frame; }

    internal static List<GameObject> s_objects = new List<GameObject>();
    internal static List<Routine> s_routines = new List<Routine>();
    internal static List<(Object obj, float time)> s_delayedDestroys = new List<(Object, float)>();
    static int s_frame;

    // What the host builds for each scene name; SceneManager.LoadScene calls it.
    public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

    // A prefab is an asset, not a scene object: Find, FindObjectOfType and the frame loop skip it
    // and its children, and Instantiate copies it into the scene.
    public static GameObject Prefab(string name) => new GameObject(name) { m_prefab = true };

    // The scene's active objects (those kept with DontDestroyOnLoad included), oldest first.
    public static IEnumerable<GameObject> SceneObjects()
    {
        foreach (GameObject go in s_objects.ToArray())
            if (go.inScene && go.activeInHierarchy)
                yield return go;
    }

    // Runs frames of Time.deltaTime for the given time, at least one: pending Starts, Updates,
    // coroutines that are due, then due delayed Destroys.
    public static void Run(float seconds)
    {
        for (int frames = Math.Max(1, (int)Math.Round(seconds / Time.deltaTime)); frames > 0; frames--)
        {
            Time.time = ++s_frame * Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.m_started)
                {
                    behaviour.m_started = true;
                    Call(behaviour, "Start");
                }
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.m_started)
                    Call(behaviour, "Update");
            foreach (Routine routine in s_routines.ToArray())
                if (routine.owner == null)
                    s_routines.Remove(routine);
                else if (routine.frame < s_frame && Time.time >= routine.resumeAt && s_routines.Contains(routine))
                    Step(routine);
            foreach (var due in s_delayedDestroys.FindAll(due => due.time <= Time.time))
            {
                s_delayedDestroys.Remove(due);
                Object.Destroy(due.obj);
            }
        }
    }

    static List<MonoBehaviour> Behaviours()
    {
        var found = new List<MonoBehaviour>();
        foreach (GameObject go in SceneObjects())
            foreach (Component component in go.m_components)
                if (component is MonoBehaviour { enabled: true } behaviour)
                    found.Add(behaviour);
        return found;
    }

    internal static void Call(Component component, string method)
    {
        component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
    }

    // As in Unity, the routine runs at once up to its first yield.
    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
    {
        var routine = new Routine { owner = owner, body = body, name = name };
        s_routines.Add(routine);
        Step(routine);
    }

    static void Step(Routine routine)
    {
        routine.frame = s_frame;
        if (!routine.body.MoveNext())
            s_routines.Remove(routine);
        else
            routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f);
    }
}
