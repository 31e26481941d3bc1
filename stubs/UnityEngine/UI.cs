// Stand-in for Unity's UI, events and scene loading (not on these machines), with only the
// members that the game's scripts and its example host call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_calls.Add(call);
        public void Invoke(T0 arg0) => m_calls.ForEach(call => call(arg0));
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float m_value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get => m_value;
            set { if (m_value != value) { m_value = value; onValueChanged.Invoke(value); } }
        }
    }

    public class ToggleGroup : Behaviour { }

    public class Toggle : Behaviour
    {
        bool m_isOn;
        public ToggleGroup group;

        // Switching one on switches the others of its group off.
        public bool isOn
        {
            get => m_isOn;
            set
            {
                m_isOn = value;
                foreach (Toggle other in value && group != null ? group.gameObject.GetComponentsInChildren<Toggle>() : new Toggle[0])
                    if (other.group == group && other != this)
                        other.isOn = false;
            }
        }
    }

    // Stands in for font measuring: the widest line of the Text times a fixed width per character.
    public static class LayoutUtility
    {
        public const float CharacterWidth = 10f;

        public static float GetPreferredWidth(RectTransform rect)
        {
            int widest = 0;
            foreach (string line in rect.GetComponent<Text>().text.Split('\n'))
                widest = Math.Max(widest, line.Length);
            return widest * CharacterWidth;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys the scene's objects, but those kept with DontDestroyOnLoad, and builds the scene
        // again through what the host registered in Engine.Scenes.
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject go in Engine.s_objects.ToArray())
                if (go.transform.parent == null && !go.m_keep && go.inScene)
                    Object.Destroy(go);
            Engine.Scenes[sceneName]();
        }
    }
}
