/*
 * Opens the options panel through VNUIManager and checks that sliders change the SoundService
 * volumes at once. It also checks that closing unsaved drops them, and that saved volumes, text
 * speed and screen toggles return when reopened.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : SceneTest
{
    static float[] Volumes()
    {
        // Index 0 is the music source and 1 the sound source, as the first test pairs 0.2 with
        // MusicSlider and 0.9 with SoundSlider.
        AudioSource[] sources = GameObject.Find("SoundService").GetComponentsInChildren<AudioSource>();
        return new[] { sources[0].volume, sources[1].volume };
    }

    static VNOptions Open(VNUIManager manager)
    {
        manager.OptionsPanel();
        Engine.Run(0f);
        return Object.FindObjectOfType<VNOptions>();
    }

    [Fact]
    public void SlidersPreviewVolumesAndSavedSettingsComeBack()
    {
        VNOptions options = Open(Manager);
        Find<Slider>("MusicSlider").value = 0.2f;
        Find<Slider>("SoundSlider").value = 0.9f;
        Assert.Equal(new[] { 0.2f, 0.9f }, Volumes());
        options.Close();
        Assert.Equal(new[] { 0f, 0f }, Volumes());

        options = Open(Manager);
        options.SetDefault();
        // Defaults give both volumes 0.75 and text speed 0.5. After saving with FullScreenToggle
        // on, the reopened panel shows it on and WindowToggle off.
        Assert.True(Find<Toggle>("WindowToggle").isOn);
        Find<Toggle>("FullScreenToggle").isOn = true;
        options.SaveSettings();
        options.Close();
        Assert.Equal(new[] { 0.75f, 0.75f }, Volumes());
        Assert.True(Screen.fullScreen);

        Open(Manager);
        Assert.Equal(0.5f, Find<Slider>("TextSpeedSlider").value);
        Assert.Equal(0.75f, Find<Slider>("MusicSlider").value);
        Assert.True(Find<Toggle>("FullScreenToggle").isOn);
        Assert.False(Find<Toggle>("WindowToggle").isOn);
    }

    [Fact]
    public void SavedTextSpeedSetsTheDelayPerLetter()
    {
        VNOptions options = Open(Manager);
        Find<Slider>("TextSpeedSlider").value = 0.25f;
        options.SaveSettings();
        // A slider value of 0.25 is stored as 0.9, compared to four decimals. Showing 3 to 5
        // letters in 0.5 s means roughly 0.1 to 0.17 s per letter.
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("TextSpeedValue"), 4);
        Manager.StartSentence("abcdefghij", "Alex");
        Engine.Run(0.5f);
        Assert.InRange(Find<Text>("TextBox").text.Length, 3, 5);
    }
}
