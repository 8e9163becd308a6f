/*
 * Enables a button for each unlocked level and loads GamePlay for the chosen level, storing its
 * number under Level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
	
	public Button[] levelButton;
	public GameObject loading;

	public GameObject leftbtn;
	public GameObject rightbtn;
	public int pageNo;
	public GameObject[] mapPages;
	public int levelNum =1;
	public AudioClip click;
	AudioSource source;
	Camera mainCamera;
	int unlockLevelNum;


	void Start () {
		PluginManager.instance.ShowRevenueAds();
		mainCamera = Camera.main;
		source = mainCamera.GetComponent<AudioSource>();

		if (PlayerPrefs.GetInt ("UnlockedLevel") == 0) {
			// A missing key reads 0, as on first launch or after ResetAll, and level 1 is then
			// unlocked.
			PlayerPrefs.SetInt ("UnlockedLevel", 1);
			unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
		} else {
			unlockLevelNum = PlayerPrefs.GetInt ("UnlockedLevel");
		}
		levelNum = 1;
		unlockLevels(unlockLevelNum);
	}

	void unlockLevels(int num){
		// Enables levelButton[0] through levelButton[num-1], so levelButton needs at least num
		// entries.
		for (int i = 0; i < num; i++) {
			levelButton [i].interactable = true;
		}
	}
	
	

	public void LoadLevel(int number) {
		ClickFun ();
		// Level is written before the unlock check, so a click on a locked level still changes it
		// without loading anything.
		PlayerPrefs.SetInt("Level",number);
		if (unlockLevelNum >= number) { 
			loading.SetActive(true);
			SceneManager.LoadScene ("GamePlay");	
		}
	}
	
	public void BackButton() {
		ClickFun ();
		PluginManager.instance.ShowRevenueAds();
		loading.SetActive(true);
		SceneManager.LoadScene ("Vehicle Selection");
	}

	void ClickFun(){
		source.PlayOneShot(click, 1f);
	}
	


}
