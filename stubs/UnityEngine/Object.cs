// Stand-in for the Unity engine (not on these machines): objects, components and behaviours, with
// only the members that the game's scripts and its example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool m_destroyed;

    // As in Unity, a destroyed object compares equal to null.
    public static bool operator ==(Object a, Object b)
    {
        bool aNull = a is null || a.m_destroyed, bNull = b is null || b.m_destroyed;
        return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) => !(a == b);
    public override bool Equals(object other) => base.Equals(other);
    public override int GetHashCode() => base.GetHashCode();

    // Copies the whole hierarchy with its components; references inside it point at the copies.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        var copies = new Dictionary<Object, Object>();
        var source = original as GameObject;
        foreach (GameObject go in source.Hierarchy())
        {
            copies[go] = (Object)go.MemberwiseClone();
            foreach (Component component in go.m_components)
                copies[component] = (Object)component.MemberwiseClone();
        }
        foreach (Object copy in copies.Values)
            for (Type type = copy.GetType(); type != null; type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(copy, CopyOf(field.GetValue(copy), copies));
        var root = (GameObject)copies[source];
        root.name = source.name + "(Clone)";
        root.m_prefab = root.m_keep = false;
        // Only the position is applied. The rotation argument is ignored here, whereas Unity's
        // Instantiate also sets the copy's rotation.
        root.transform.position = position;
        Engine.s_objects.AddRange(root.Hierarchy());
        foreach (GameObject go in root.Hierarchy())
            go.m_components.ForEach(component => Engine.Call(component, "Awake"));
        return (T)copies[original];
    }

    static object CopyOf(object value, Dictionary<Object, Object> copies)
    {
        if (value is Object original && copies.TryGetValue(original, out Object copy))
            return copy;
        if (value is Events.UnityEventBase)
            return Activator.CreateInstance(value.GetType());
        if (value is not IList list || !value.GetType().IsGenericType)
            return value;
        var copied = (IList)Activator.CreateInstance(value.GetType());
        foreach (object item in list)
            copied.Add(CopyOf(item, copies));
        return copied;
    }

    public static void Destroy(Object obj)
    {
        // Destruction is immediate in this stub: the object compares equal to null and leaves the
        // scene at once, whereas Unity delays destruction until after the current Update loop.
        obj.m_destroyed = true;
        if (obj is GameObject go)
        {
            go.transform.SetParent(null);
            foreach (GameObject part in go.Hierarchy())
            {
                part.m_destroyed = true;
                part.m_components.ForEach(component => component.m_destroyed = true);
                Engine.s_objects.Remove(part);
            }
        }
    }

    public static void Destroy(Object obj, float t) => Engine.s_delayedDestroys.Add((obj, Time.time + t));

    public static T FindObjectOfType<T>() where T : Object
    {
        foreach (GameObject go in Engine.SceneObjects())
            if (go.GetComponent<T>() is T found)
                return found;
        return null;
    }

    /// <summary>
    /// Casts to GameObject, so passing a component throws InvalidCastException here; Unity accepts
    /// a component and keeps its whole GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).m_keep = true;
}

public sealed class GameObject : Object
{
    internal List<Component> m_components = new List<Component>();
    internal bool m_active = true, m_prefab, m_keep;
    public Transform transform;

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = Array.Exists(components, type => type == typeof(RectTransform)) ? AddComponent<RectTransform>() : AddComponent<Transform>();
        Engine.s_objects.Add(this);
    }

    public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    internal bool inScene
    {
        get
        {
            Transform root = transform;
            while (root.parent != null)
                root = root.parent;
            return !m_destroyed && !root.gameObject.m_prefab;
        }
    }

    internal IEnumerable<GameObject> Hierarchy()
    {
        yield return this;
        foreach (Transform child in transform.m_children)
            foreach (GameObject go in child.gameObject.Hierarchy())
                yield return go;
    }

    public void SetActive(bool value) => m_active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        m_components.Add(component);
        if (transform != null && inScene)
            Engine.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => (T)(object)m_components.Find(component => component is T);

    public T[] GetComponents<T>() => m_components.FindAll(component => component is T).ConvertAll(component => (T)(object)component).ToArray();

    public T[] GetComponentsInChildren<T>()
    {
        var found = new List<T>();
        foreach (GameObject go in Hierarchy())
            if (go.activeInHierarchy)
                found.AddRange(go.GetComponents<T>());
        return found.ToArray();
    }

    public T GetComponentInChildren<T>() => GetComponentsInChildren<T>() is { Length: > 0 } found ? found[0] : default(T);

    public static GameObject Find(string name)
    {
        foreach (GameObject go in Engine.SceneObjects())
            if (go.name == name)
                return go;
        return null;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool m_started;

    public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

    public void StartCoroutine(string methodName)
    {
        MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
    }

    public void StopCoroutine(string methodName) => Engine.s_routines.RemoveAll(routine => routine.owner == this && routine.name == methodName);
}

public class Transform : Component
{
    internal List<Transform> m_children = new List<Transform>();
    public Transform parent;
    public Vector3 position;
    public Vector3 localScale = new Vector3(1, 1, 1);

    public int childCount => m_children.Count;
    public Transform GetChild(int index) => m_children[index];

    public void SetParent(Transform newParent)
    {
        parent?.m_children.Remove(this);
        parent = newParent;
        parent?.m_children.Add(this);
    }
}

public class RectTransform : Transform
{
    public Rect rect;
}
