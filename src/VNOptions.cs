/*
 * Runs an options panel with sliders for text speed, music volume and sound volume. The sliders
 * are found by child position under the panel's first child and filled from PlayerPrefs in Start.
 * Moving a volume slider previews the change through SoundService at once. Close pushes the saved
 * volumes back to SoundService before destroying the panel, which undoes unsaved previews.
 * SaveSettings stores the slider values and applies FullScreenToggle to Screen.fullScreen. Start
 * switches on the toggle that matches the current screen mode.
 */
using UnityEngine;
using UnityEngine.UI;
using BELRENEXBase;

public class VNOptions : MonoBehaviour {

	public GameObject m_closeButton;
	public GameObject m_saveButton;
	public GameObject m_defaultButton;
	
	Slider m_textSpdSlider;
	Slider m_BGMSoundSlider;
	Slider m_soundFXSlider;
	
	Toggle m_toggleDisplay;

	// Use this for initialization
	void Start () {
		
		//Getting PlayerPrefs variables for settings
		m_textSpdSlider = gameObject.transform.GetChild (0).GetChild (0).GetComponent <Slider>();
		// GetFloat returns 0 for a key never saved, so on a first run this slider starts at 0.
		m_textSpdSlider.value = PlayerPrefs.GetFloat ("TextSpeed");
		
		m_BGMSoundSlider = gameObject.transform.GetChild (0).GetChild (1).GetComponent <Slider>();
		m_BGMSoundSlider.value = PlayerPrefs.GetFloat ("BGMVolume");
        // The volume change is previewed live but not stored; only SaveSettings writes it to
        // PlayerPrefs.
        m_BGMSoundSlider.onValueChanged.AddListener((a) => { Service.Get<SoundService>().OnMusicVolumeChanged(m_BGMSoundSlider.value); });
		
		m_soundFXSlider = gameObject.transform.GetChild (0).GetChild (2).GetComponent <Slider>();
		m_soundFXSlider.value = PlayerPrefs.GetFloat ("SoundVolume");
        m_soundFXSlider.onValueChanged.AddListener((a) => { Service.Get<SoundService>().OnSFXVolumeChanged(m_soundFXSlider.value); });
		
		if (Screen.fullScreen) {
			m_toggleDisplay = GameObject.Find ("FullScreenToggle").GetComponent <Toggle>();
			m_toggleDisplay.isOn = true;
		} else {
			m_toggleDisplay = GameObject.Find ("WindowToggle").GetComponent <Toggle>();
			m_toggleDisplay.isOn = true;
		}

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Close(){
        Service.Get<SoundService>().OnMusicVolumeChanged(PlayerPrefs.GetFloat("BGMVolume"));
        Service.Get<SoundService>().OnSFXVolumeChanged(PlayerPrefs.GetFloat("SoundVolume"));
        Destroy (gameObject);
	}
	
	public void SetDefault(){
		
		float textSpdValue = 0.5f;
		float BGMSoundValue = 0.75f;
		float FXSoundValue = 0.75f;
		
		// Setting these sliders fires the volume listeners, so the default volumes are heard at
		// once. They are kept only if SaveSettings runs.
		m_textSpdSlider.value = textSpdValue;
		m_BGMSoundSlider.value = BGMSoundValue;
		m_soundFXSlider.value = FXSoundValue;


		m_toggleDisplay = GameObject.Find ("WindowToggle").GetComponent <Toggle>();
		m_toggleDisplay.isOn = true;
		
	}
	
	public void SaveSettings(){
		
		PlayerPrefs.SetFloat ("TextSpeed", m_textSpdSlider.value);
		// Lerp from 1.2 to 0 inverts the slider: 0.5 stores 0.6 and 1 stores 0. This is the
		// letter-delay factor that TextScroller in VNUIManager reads.
		float textSpdValue = Mathf.Lerp(1.2f , 0.0f, m_textSpdSlider.value);
		PlayerPrefs.SetFloat ("TextSpeedValue" , textSpdValue);
		PlayerPrefs.SetFloat ("BGMVolume", m_BGMSoundSlider.value);
		PlayerPrefs.SetFloat ("SoundVolume", m_soundFXSlider.value);
		
		// Only FullScreenToggle is read; when it is off, windowed mode is applied.
		m_toggleDisplay = GameObject.Find ("FullScreenToggle").GetComponent<Toggle>();
		
		if (m_toggleDisplay.isOn) {
			if(!Screen.fullScreen){
				Screen.fullScreen = true;
            }
		} else {
		
			if (Screen.fullScreen) {
				Screen.fullScreen = false;
			}
		}
		
		PlayerPrefs.Save ();
		
	}
	
    
    
}
