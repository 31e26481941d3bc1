/*
 * Runs a save/load panel in which each child toggle stands for one save slot. The creator sets
 * m_loadEnabled after Instantiate, and Start shows either the load or the save button from it.
 * Start then labels each slot by whether its game-state file exists. LoadGame and SaveGame act on
 * every toggle that is on. Each uses the id of the QuestionButton on that toggle as the slot
 * number.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class VNSaveLoadHandler : MonoBehaviour
{

	public GameObject m_loadButton;
	public GameObject m_saveButton;
	public GameObject m_closeButton;

	public bool m_loadEnabled;


	void Start () {

		if (m_loadEnabled) {
			m_loadButton.SetActive (true);
			m_saveButton.SetActive (false);
		} else {
			m_loadButton.SetActive(false);
			m_saveButton.SetActive (true);
		}
    
		StartCoroutine (CheckForSaveFiles ());
	}  

	void Update () {
			
	}

	void Awake () {

	}

	IEnumerator CheckForSaveFiles(){

		yield return new WaitForSeconds (0.01f);

		Toggle[] RadioButtons = gameObject.GetComponentsInChildren <Toggle>();
		for (int i = 0; i < RadioButtons.Length; i++) { 
			
			string localPath = LocalPath.GameStatePath;

		// The file is checked by loop index i, but the label shows the QuestionButton id. The two
		// agree only when ids follow child order starting from zero.
		if(BELRENEXBase.BELRENEXBaseUtilities.CheckForExists(localPath ,BELRENEXBase.BELRENEXBaseUtilities.GameStateFileName () + i.ToString())){
		
				int radioButtonID = RadioButtons[i].GetComponent<QuestionButton>().id;
				RadioButtons[i].GetComponentInChildren<Text>().text = "Saved File " + radioButtonID.ToString();
			}else{
				
				RadioButtons[i].GetComponentInChildren<Text>().text = "Empty Slot";
			}
		}


	}

	public void ClosePanel(){
		Destroy (gameObject);
	}

	public void LoadGame(){

			Toggle[] RadioButtons = gameObject.GetComponentsInChildren <Toggle>();
			foreach(Toggle radioButton in RadioButtons){ 
				
				if(radioButton.isOn){
				int radioButtonID = radioButton.GetComponent<QuestionButton>().id;
				string localPath = LocalPath.GameStatePath;
				
				// A slot whose file is missing is passed over without loading or changing scene.
				if (BELRENEXBase.BELRENEXBaseUtilities.CheckForExists(localPath ,BELRENEXBase.BELRENEXBaseUtilities.GameStateFileName () + radioButtonID.ToString())) {
					
					BELRENEXBase.GameLoader.Instance.LoadGame (radioButtonID);
					GameUtility.GetGamePlayer().isLoadGame = true;
					BELRENEXBase.Service.Get<SceneService>().VNSceneScreen(true);
					}
					
				}
			}
		

		
	}


	public void SaveGame(){

		Toggle[] RadioButtons = gameObject.GetComponentsInChildren <Toggle>();
		foreach(Toggle radioButton in RadioButtons){ 
			
			if(radioButton.isOn){
				int radioButtonID = radioButton.GetComponent<QuestionButton>().id;
				// The label is updated before saveData runs, whatever saveData then does.
				radioButton.GetComponentInChildren<Text>().text =  "Saved File " + radioButtonID.ToString();
				GameUtility.GetGameStateManager().saveData(radioButtonID);
			}
		}

	}


	
}
