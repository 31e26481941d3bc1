/*
 * Presents the visual-novel screen: name tag, text box, speaker portrait, background sprite and
 * character sprites keyed by string. StartSentence starts the TextScroller coroutine, which lays
 * out words with wrapping and reveals them letter by letter. FinishText stops the coroutine and
 * shows the whole line, and both raise FinishSentenceAction. Character sprites live in
 * m_CharDictionary and are faded, moved or scaled by enabling tween components on them. ToDict and
 * FromDict save and restore the screen as nested dictionaries, and the panel methods instantiate
 * the save, load, backlog and options prefabs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using BELRENEXBase;
using UnityExtensions;

public class VNUIManager : MonoBehaviour
{
	[SerializeField]
	Text m_VNNameTag;

	[SerializeField]
	Text m_VNTextBox;

	[SerializeField]
	Image m_VNPortrait;

	public GameObject m_VNSaveButton;
	public GameObject m_VNLoadButton;

	public GameObject m_VNSaveLoadPanel;
	public GameObject m_VNBacklog;
	public GameObject m_VNBacklogPanel;
	public GameObject m_VNOptions;
	public GameObject m_VNOptionsPanel;
	public GameObject m_VNAutoButton;
	public GameObject m_VNSkipButton;
   
	private int m_currentLetterIndex;
	string[] words;
	/// <summary>
	/// Measured once in Start and used as the wrap limit by TextScroller and FinishText.
	/// </summary>
	float m_sentenceTextboxWidth;
	
	private string m_currentSentence;
	/// <summary>
	/// The wrapped text laid out so far, with a newline before any word that would overflow and a
	/// space after every word. m_currentLetterIndex counts how much of it the box already shows.
	/// </summary>
	private string m_sentenceToPrint;
	private int m_currentWordIndex;

	public float m_sentenceTextSpeed;

	public GameObject CharSprite;
	public Dictionary<string, GameObject> m_CharDictionary;
	private Dictionary<string, string> m_CharPortrait;
    private string m_currentSpeaker;

	/// <summary>
	/// Static, so all VNUIManager instances share one handler list. TextScroller raises it after
	/// the last letter, and FinishText raises it too.
	/// </summary>
	public static BELRENEXAction FinishSentenceAction;

	[SerializeField]
	SpriteRenderer m_VNSpriteBG;

	void Start() {
		m_CharDictionary =new Dictionary<string, GameObject>();
		m_CharPortrait = new Dictionary<string, string>();
		m_sentenceTextboxWidth =  m_VNTextBox.rectTransform.rect.width;
		
	}

	void Update() {

	}

	void Awake() {

	}



	#region Public Methods
	/// <summary>
	/// The box is not cleared here. On its first tick TextScroller has nothing to reveal, so it
	/// sets the box to the empty m_sentenceToPrint before placing the first word.
	/// </summary>
	public void StartSentence(string sentence, string name) {
		ChangeName(name);
		m_currentLetterIndex = 0;
		m_sentenceToPrint = string.Empty;
		m_currentWordIndex = 0;
		m_currentSentence = sentence;
		// Splitting on single spaces keeps empty entries, so "a  b" gives an empty middle word
		// that adds one extra space.
		words = m_currentSentence.Split(' ');
		StartCoroutine("TextScroller");
	}

	#endregion
	#region private methods
	
	private IEnumerator TextScroller() {

		// A slider at 0.5 was saved as 0.6, so each letter waits 0.06 seconds. With no saved key,
		// GetFloat returns 0 and the wait is zero seconds.
		m_sentenceTextSpeed = PlayerPrefs.GetFloat ("TextSpeedValue");

		while (true) {
			

			yield return new WaitForSeconds(m_sentenceTextSpeed * 0.1f);

			// Each tick either copies one more letter of the wrapped text or, once the box has
			// caught up, places the next word.
			if (m_currentLetterIndex < m_sentenceToPrint.Length) {

				m_VNTextBox.text += m_sentenceToPrint[m_currentLetterIndex];
				m_currentLetterIndex++;
			} else {

				if (m_currentWordIndex >= words.Length) {
					FinishSentenceAction.InvokeEvent();
					
					break;
				}

				// For the trial layout, the box briefly holds the text plus the next word so its
				// preferred width can be measured. In a 300-wide box, a word that pushes the width
				// to 320 gets a newline before it.
				string tempSentence = m_sentenceToPrint;
				bool isExcess = false;
				tempSentence += words[m_currentWordIndex];
				m_VNTextBox.text = tempSentence;

				if (LayoutUtility.GetPreferredWidth(m_VNTextBox.rectTransform) > m_sentenceTextboxWidth) {

					isExcess = true;
				}

				// The box is set back to the revealed text within the same frame, so the trial
				// text is never drawn.
				m_VNTextBox.text = m_sentenceToPrint;

				if (isExcess) {
					m_sentenceToPrint += "\n";
				}

				

				m_sentenceToPrint += words[m_currentWordIndex];
				m_sentenceToPrint += " ";
				m_currentWordIndex++;
			}

		}

		yield return null;
	}

	public void FinishText(string sentence) {

		StopCoroutine ("TextScroller");
        m_currentWordIndex = 0;
		// Wrapping is redone from the first word with the same width test, so the same sentence
		// wraps as the scroller would wrap it. The name tag is left unchanged.
		words = sentence.Split (' ');
      
		m_sentenceToPrint = string.Empty;
		for (int i = 0; i < words.Length; i++) {
			string tempSentence = m_sentenceToPrint;
			bool isExcess = false;
			tempSentence += words [i];
			m_VNTextBox.text = tempSentence;
			if (LayoutUtility.GetPreferredWidth (m_VNTextBox.rectTransform) > m_sentenceTextboxWidth)
				isExcess = true;
			if (isExcess)
				m_sentenceToPrint += "\n";
			m_sentenceToPrint += words [i];
			m_sentenceToPrint += " ";

			m_VNTextBox.text = m_sentenceToPrint;
		}
		
		// Raised whether or not TextScroller had already reached the end and raised it.
		FinishSentenceAction.InvokeEvent ();




	}

	
	public void InstantiateSprite(int pos,int size, string Key)
	{
		// pos -100..100 maps to x -1..1, and size 0..100 maps to scale 0..2, always at y -1. For
		// example, pos 50 and size 50 give x 0.5 at scale 1.
		float posValue = Mathf.Clamp (pos, -100, 100) * 0.01f;
		float sizeValue = Mathf.Clamp (size, 0, 100) * 0.02f;

        GameObject tempObject = Instantiate (CharSprite, new Vector3 (posValue, -1.0f, 0), Quaternion.identity);
		tempObject.transform.localScale =  new Vector2(sizeValue,sizeValue);
		// Add throws on a key already present, so each shown character needs an unused key.
		m_CharDictionary.Add(Key,tempObject);

        TweenFade fade = m_CharDictionary[Key].GetComponentInChildren<TweenFade>();
        fade.fromAlpha = 0f;
        fade.toAlpha = 1f;
        fade.enabled = true;

    }

	public void DestroySprite(string Key)
	{
		if (m_CharDictionary.ContainsKey(Key))
		{
            TweenFade fade = m_CharDictionary[Key].GetComponentInChildren<TweenFade>();
            fade.fromAlpha = 1f;
            fade.toAlpha = 0f;
            float fadeTime = fade.fadeTime;
            fade.enabled = true;

            // Destruction is delayed by the fade time so the fade-out can finish. The key is freed
            // at once, so the character can be shown again.
            Destroy(m_CharDictionary[Key], fadeTime);
            m_CharDictionary.Remove(Key);
		}
		else
		{
			Debug.Log ("Attempting to destroy character that is not existing");
			return;
		}

	}

	public void DestroyAllSprite ()
	{
        // Objects are destroyed at once with no fade. The dictionary is cleared after the loop
        // because changing it while enumerating would throw.
        foreach(KeyValuePair<string,GameObject> property in m_CharDictionary) {
            Destroy(m_CharDictionary[property.Key]);
        }
		m_CharDictionary.Clear ();
	}

	public void EmptyText()
	{
		m_VNTextBox.text = string.Empty;
		m_VNNameTag.text = string.Empty;
	}

	public void CharMove(string Key, float speed, int pos)
	{
		// Unlike CharScale, speed is clamped to 0..1, and pos uses the same map as
		// InstantiateSprite. The key must be present, or the indexer throws KeyNotFoundException.
		float speedValue = Mathf.Clamp (speed, 0f, 1f);
		float posValue = Mathf.Clamp (pos, -100, 100) * 0.01f;

        TweenMove move = m_CharDictionary[Key].GetComponent<TweenMove>();
        move.objSpeed = speedValue;
        move.fromPosition = m_CharDictionary[Key].transform.position;
        move.toPosition = new Vector2(posValue, -1.0f) ;
        move.enabled = true;
	}

    public void ChangeName(string VNName)
    {
        // no need to change
        if (this.name == m_VNNameTag.text)
        {
            return;
        }
        else if (!VNScriptNames.names.ContainsKey(VNName))
        {
            // After an unknown name the portrait is left as it was, yet the code below still
            // writes that name to the tag.
            D.Error("ERROR: CHARACTER NAME DOES NOT EXIST PLEASE CHECK", false);
        }
        else
        {
            //changes portrait 
            if (m_CharPortrait.Count != 0 && m_CharPortrait.ContainsKey(VNName))
            {
                // A speaker with a stored emotion loads Portraits/<speaker>/<emotion>. If
                // Resources.Load finds no such sprite, the portrait becomes null.
                m_VNPortrait.sprite = Resources.Load("Portraits/"+VNName+"/" + m_CharPortrait[VNName], typeof(Sprite)) as Sprite;
            }
            else
            {
                m_VNPortrait.sprite = null ;
            }
        }

        // "None" clears the tag and the portrait, overriding any portrait loaded above.
        if (VNName == "None")
        {
            m_currentSpeaker = string.Empty;
            m_VNNameTag.text = string.Empty;
            m_VNPortrait.sprite = null;
        }
        else
        {
            m_currentSpeaker = VNName;
            m_VNNameTag.text = VNName;
        }



        
    }

	public void BGChange(string BGName)
	{
		m_VNSpriteBG.sprite = Resources.Load("Background/"+BGName, typeof(Sprite)) as Sprite;
	}

    //0 - 100, max size 100
    public void CharScale(string Key, int size,float speed)
    {
        // size 100 gives scale 2 and 25 gives 0.5, the same map InstantiateSprite uses; speed is
        // passed on unclamped.
        float cursize = Mathf.Clamp(size, 0, 100)*0.02f;
      
        // The null test also catches an object destroyed elsewhere whose key was kept, since Unity
        // reports destroyed objects as equal to null.
        if (m_CharDictionary.ContainsKey(Key) && m_CharDictionary[Key]!= null)
        {
            TweenScale scale = m_CharDictionary[Key].GetComponent<TweenScale>();
            scale.toScale = new Vector2(cursize, cursize);
            scale.fromScale = m_CharDictionary[Key].transform.localScale;
            scale.scaleSpeed = speed;
            scale.enabled = true;
        }
        else
        {
            Debug.Log("Attempting to scale character that is not existing");
            return;
        }
    }

	public void CharEmote(string Key, string emotion)
	{
		Debug.Log (Key + " is " + emotion);
	}

    
	public void PortraitChange(string Key, string emotion)
	{
		// Emotions are only stored here; the shown portrait changes at the next ChangeName for
		// that speaker. "None" forgets every stored emotion.
		if (Key == "None") {
			m_CharPortrait.Clear ();
		} else if (m_CharPortrait.ContainsKey (Key)) {
		   m_CharPortrait[Key] = emotion;
		}  else {
			m_CharPortrait.Add(Key,emotion); 
		}
	}

    public void SaveGamePanel()
    {
         // m_loadEnabled is set right after Instantiate, before the new panel's Start runs, so
         // Start sees the intended mode.
         GameObject tempPanel = Instantiate(m_VNSaveLoadPanel, new Vector2(0, 0), Quaternion.identity);
         tempPanel.GetComponent<VNSaveLoadHandler>().m_loadEnabled = false;
     
    }

    public void LoadGamePanel()
    {
        GameObject tempPanel = Instantiate(m_VNSaveLoadPanel, new Vector2(0, 0), Quaternion.identity);
        tempPanel.GetComponent<VNSaveLoadHandler>().m_loadEnabled = true;
    }
    public void BacklogPanel()
    {
        Instantiate(m_VNBacklogPanel, new Vector2(0, 0), Quaternion.identity);
    }

    public void OptionsPanel()
    {
        Instantiate(m_VNOptionsPanel, new Vector2(0, 0), Quaternion.identity);
    }

    //Saving Dictionary for easy serialization
    public Dictionary<string, object> ToDict()
    {
        Dictionary<string, object> Output = new Dictionary<string, object>();
        Output.Add("VNName", m_VNNameTag.text);
        // A background sprite must be set, since its name is read without a null check. The saved
        // text is what the box shows, which is partial mid-scroll.
        Output.Add("VNBg", m_VNSpriteBG.sprite.name);
        Output.Add("VNCharacter", charDict());
        Output.Add("VNText", m_VNTextBox.text);
        Output.Add("VNPortrait", portDict());
    
        return Output;
    }

    // Character dictionary containing position and scale info
    Dictionary<string, object> charDict()
    {
        Dictionary<string, object> Output = new Dictionary<string, object>();
        foreach (KeyValuePair<string, GameObject> charSprite in m_CharDictionary)
        {
            if (charSprite.Value != null)
            {
                Dictionary<string, object> charInfo = new Dictionary<string, object>();
                charInfo.Add("pos", m_CharDictionary[charSprite.Key].transform.position.x);
                charInfo.Add("scale", m_CharDictionary[charSprite.Key].transform.localScale.x);
                TweenMove move = m_CharDictionary[charSprite.Key].GetComponent<TweenMove>();
                TweenScale scale = m_CharDictionary[charSprite.Key].GetComponent<TweenScale>();

                // While a move or scale tween is enabled, its target is saved instead of the
                // current value. A sprite at x 0.2 heading to 0.8 is saved at 0.8.
                if (move != null && move.enabled)
                {
                    charInfo["pos"] = move.toPosition.x;
                }
                if (scale != null && scale.enabled)
                {
                    charInfo["scale"] = scale.toScale.x;
                }
                Output.Add(charSprite.Key, charInfo);
            }
           
        }
        return Output;
    }

    // Portrait dictionary containing to retrieve current emotion and speaker
    Dictionary<string, object> portDict()
    {
        Dictionary<string, object> Output = new Dictionary<string, object>();
        Dictionary<string, object> dict = new Dictionary<string, object>();
        foreach (KeyValuePair<string, string> portSprite in m_CharPortrait)
        {
            dict.Add(portSprite.Key, portSprite.Value);
        }
        Output.Add("portraitDictionary", dict);
        if (m_VNPortrait.sprite != null)
        {
            Output.Add("portraitSprite", m_VNPortrait.sprite.name);
        }
        else
        {
            Output.Add("portraitSprite",null);
        }
        return Output;
    }

    public void FromDict(DictionaryExtended info)
    {
        m_VNNameTag.text = info.Get<string>("VNName");
        string bgName = info.Get<string>("VNBg");
        m_VNSpriteBG.sprite = Resources.Load("Background/" + bgName, typeof(Sprite)) as Sprite;
        Dictionary<string, object> objects = info.Get<Dictionary<string, object>>("VNCharacter");
        foreach (KeyValuePair<string, object> character in objects)
        {
            Dictionary<string, object> characterInfo = (Dictionary<string, object>)character.Value;
            // Values are parsed from their text, so any boxed number type the serializer produced,
            // such as double, reads back as float.
            float characterPos = float.Parse(characterInfo["pos"].ToString());
            float characterScale = float.Parse(characterInfo["scale"].ToString());
            GameObject tempObject = Instantiate(CharSprite, new Vector3(characterPos, -1.0f, 0), Quaternion.identity);
            tempObject.transform.localScale = new Vector2(characterScale, characterScale);
            // Characters come back at their saved x and scale, at y -1, with no fade-in. Add
            // throws on a key already present, so the dictionary should be empty first, as after
            // DestroyAllSprite.
            m_CharDictionary.Add(character.Key, tempObject);
        }
        m_VNTextBox.text = info.Get<string>("VNText");

        Dictionary<string, object> ports = info.Get<Dictionary<string, object>>("VNPortrait");
        Dictionary<string, object> portDict = (Dictionary<string, object>)ports["portraitDictionary"];
        foreach (KeyValuePair<string, object> port in portDict)
        {
            m_CharPortrait.Add(port.Key, (string)port.Value);
        }
        string portSprite = (string)ports["portraitSprite"];
        if (portSprite != null) {
            // The folder is the restored name tag text, so the portrait loads only when the tag
            // holds a speaker name.
            m_VNPortrait.sprite = Resources.Load("Portraits/" + m_VNNameTag.text + "/" + portSprite, typeof(Sprite)) as Sprite;
        }
        else {
            m_VNPortrait.sprite = null ;
        }
    }

    //Dummy function for LoadUI
    public void UILoad() { }
    #endregion
}
