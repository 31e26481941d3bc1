/*
 * Builds the scene graph in code and starts it. Load registers Build under the scene name before
 * loading, then runs one frame so that Start has run before the caller looks for the VNUIManager.
 * Build sets the manager's private fields by reflection. It makes the character sprite and the
 * three panels as prefabs, which stay out of the scene and its frames until instantiated.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The VN scene, built in code as the scene file would hold it (scenes are not written), and
/// registered with the stand-in under the VN scene's name so that SceneService can load it anew.
/// </summary>
public static class VNScene
{
    /// <summary>
    /// Registers and loads the scene, then runs its first frame.
    /// </summary>
    public static VNUIManager Load()
    {
        // Must come before LoadScene, which looks the builder up by this name; a later Load
        // replaces it.
        Engine.Scenes[SceneService.VNScene] = Build;
        SceneManager.LoadScene(SceneService.VNScene);
        Engine.Run(0f);
        return Object.FindObjectOfType<VNUIManager>();
    }

    static void Build()
    {
        new GameObject("VNPlayer").AddComponent<VNPlayer>();
        GameObject ui = new GameObject("VNUI");
        VNUIManager manager = ui.AddComponent<VNUIManager>();
        Text textBox = Child<Text>(ui, "TextBox");
        textBox.rectTransform.rect.width = 40 * LayoutUtility.CharacterWidth;
        // The name must match a private instance field exactly, or GetField gives null and
        // SetValue throws.
        Serialize(manager, "m_VNTextBox", textBox);
        Serialize(manager, "m_VNNameTag", Child<Text>(ui, "NameTag"));
        Serialize(manager, "m_VNPortrait", Child<Image>(ui, "Portrait"));
        Serialize(manager, "m_VNSpriteBG", Child<SpriteRenderer>(ui, "Background"));

        manager.CharSprite = Engine.Prefab("CharSprite");
        // The tweens start disabled, so every copy of the prefab stays idle until a script enables
        // one.
        manager.CharSprite.AddComponent<TweenMove>().enabled = false;
        manager.CharSprite.AddComponent<TweenScale>().enabled = false;
        TweenFade fade = Child<SpriteRenderer>(manager.CharSprite, "Sprite").gameObject.AddComponent<TweenFade>();
        fade.enabled = false;
        // A rate of 1 / 0.5 = 2 per second, so a fade takes 25 frames of 0.02 seconds.
        fade.fadeTime = 0.5f;

        manager.m_VNSaveLoadPanel = Engine.Prefab("SaveLoadPanel");
        VNSaveLoadHandler handler = manager.m_VNSaveLoadPanel.AddComponent<VNSaveLoadHandler>();
        handler.m_loadButton = Child(manager.m_VNSaveLoadPanel, "LoadButton");
        handler.m_saveButton = Child(manager.m_VNSaveLoadPanel, "SaveButton");
        handler.m_closeButton = Child(manager.m_VNSaveLoadPanel, "CloseButton");
        ToggleGroup slots = manager.m_VNSaveLoadPanel.AddComponent<ToggleGroup>();
        // Four slots sharing one ToggleGroup, so only one is picked at a time; each QuestionButton
        // id (0 to 3) is the slot number used for the save file.
        for (int i = 0; i < 4; i++)
        {
            Toggle slot = Child<Toggle>(manager.m_VNSaveLoadPanel, "Slot" + i);
            slot.group = slots;
            slot.gameObject.AddComponent<QuestionButton>().id = i;
            Child<Text>(slot.gameObject, "Label");
        }

        manager.m_VNOptionsPanel = Engine.Prefab("OptionsPanel");
        manager.m_VNOptionsPanel.AddComponent<VNOptions>();
        GameObject sliders = Child(manager.m_VNOptionsPanel, "Sliders");
        foreach (string slider in new[] { "TextSpeedSlider", "MusicSlider", "SoundSlider" })
        {
            Child<Slider>(sliders, slider);
        }
        // A separate group, so full screen and window exclude each other without touching the
        // slots.
        ToggleGroup display = manager.m_VNOptionsPanel.AddComponent<ToggleGroup>();
        Child<Toggle>(manager.m_VNOptionsPanel, "FullScreenToggle").group = display;
        Child<Toggle>(manager.m_VNOptionsPanel, "WindowToggle").group = display;

        manager.m_VNBacklogPanel = Engine.Prefab("BacklogPanel");
    }

    static GameObject Child(GameObject parent, string name)
    {
        // Made with a RectTransform, so every child counts as a UI element.
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform);
        return child;
    }

    static T Child<T>(GameObject parent, string name) where T : Component, new()
    {
        return Child(parent, name).AddComponent<T>();
    }

    // What the engine does for a [SerializeField] field.
    static void Serialize(VNUIManager manager, string field, object value)
    {
        typeof(VNUIManager).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, value);
    }
}
