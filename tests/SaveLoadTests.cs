/*
 * Saves the scene to a slot through VNSaveLoadHandler, changes the scene, then loads the slot and
 * checks background, text, name tag, portrait and characters. It also checks that loading with no
 * slot or an empty slot leaves the scene alone. A load that takes place leaves a new VNUIManager,
 * which the test looks up again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveLoadTests : SceneTest
{
    /// <summary>
    /// Opens the load or save panel and runs 0.1 s. If a slot name is given, it switches that
    /// slot's Toggle on, then returns the handler.
    /// </summary>
    VNSaveLoadHandler OpenPanel(bool load, string slot)
    {
        if (load)
            Manager.LoadGamePanel();
        else
            Manager.SaveGamePanel();
        Engine.Run(0.1f);
        if (slot != null)
            Find<Toggle>(slot).isOn = true;
        return Object.FindObjectOfType<VNSaveLoadHandler>();
    }

    [Fact]
    public void SavedScreenComesBackWithRunningTweensAtTheirTargets()
    {
        Manager.BGChange("Park");
        Manager.InstantiateSprite(-50, 50, "Alex");
        Manager.InstantiateSprite(0, 50, "Lilian");
        Manager.PortraitChange("Alex", "Happy");
        Manager.StartSentence("Hello there", "Alex");
        Engine.Run(1f);
        // Only 0.2 s of these 0.5 s tweens passes before saving, yet after loading Lilian is at x
        // 0.8 and Alex at scale 1.5. So the save holds the tween targets.
        Manager.CharMove("Lilian", 0.5f, 80);
        Manager.CharScale("Alex", 75, 0.5f);
        Engine.Run(0.2f);
        VNSaveLoadHandler panel = OpenPanel(false, "Slot2");
        panel.SaveGame();
        Assert.Equal("Saved File 2", GameObject.Find("Slot2").GetComponentInChildren<Text>().text);
        panel.ClosePanel();

        Manager.DestroyAllSprite();
        Manager.BGChange("Night");
        Manager.StartSentence("Something else", "Lilian");
        Engine.Run(1f);
        // No slot is chosen yet here, so the labels are read as the panel first shows them.
        panel = OpenPanel(true, null);
        Assert.Equal("Saved File 2", GameObject.Find("Slot2").GetComponentInChildren<Text>().text);
        Assert.Equal("Empty Slot", GameObject.Find("Slot1").GetComponentInChildren<Text>().text);
        Find<Toggle>("Slot2").isOn = true;
        panel.LoadGame();
        Engine.Run(0f);

        VNUIManager loaded = Object.FindObjectOfType<VNUIManager>();
        Assert.NotSame(Manager, loaded);
        Assert.Equal("Park", Find<SpriteRenderer>("Background").sprite.name);
        // The trailing space comes from the wrapping, which leaves a space after every word.
        Assert.Equal("Hello there ", Find<Text>("TextBox").text);
        Assert.Equal("Alex", Find<Text>("NameTag").text);
        Assert.Equal("Happy", Find<Image>("Portrait").sprite.name);
        Assert.Equal(0.8f, loaded.m_CharDictionary["Lilian"].transform.position.x, 3);
        Assert.Equal(1.5f, loaded.m_CharDictionary["Alex"].transform.localScale.x, 3);
        // Destroying and recreating Alex on the loaded manager checks that its character
        // dictionary still works.
        loaded.DestroySprite("Alex");
        loaded.InstantiateSprite(10, 50, "Alex");
    }

    [Fact]
    public void EmptySlotOrNoSlotLoadsNothing()
    {
        Manager.BGChange("Park");
        VNSaveLoadHandler panel = OpenPanel(false, "Slot0");
        panel.SaveGame();
        panel.ClosePanel();
        panel = OpenPanel(true, null);
        panel.LoadGame();
        panel.ClosePanel();
        // Slot1 was never saved, so loading it keeps the same manager.
        OpenPanel(true, "Slot1").LoadGame();
        Engine.Run(0f);
        Assert.Same(Manager, Object.FindObjectOfType<VNUIManager>());
    }
}
