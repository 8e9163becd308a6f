/*
 * Shows the result screen for the outcome string that HoodScript stores under GameOver.
 * LevelComplete, TimeUp and Crash each activate their own panel, and a completion may unlock the
 * next level. Start also adds the level's Earning to TotalEarning and fills the time, passenger
 * and earning texts. The buttons replay the level, advance to the next one, or return to vehicle
 * selection.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {

	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject loading;
	int totalEarning;
	public Text totalEarningTxt;
	public Text timeTxt;
	public Text passengersDroped;
	public AudioClip clip;
	AudioSource source;
	public GameObject nextButton;

	private int levelpref;

	private void Awake(){
		source = GetComponent <AudioSource> ();
		source.playOnAwake = false;
		levelpref = PlayerPrefs.GetInt ("Level");
	}

	void Start (){
		AudioListener.volume = 1;
		Time.timeScale = 1;
		// Odd level numbers show revenue ads and even ones show cross-promotion ads.
		if(levelpref % 2 !=0)
		{
			PluginManager.instance.ShowRevenueAds();
		}else{
			PluginManager.instance.ShowCrossPromotionAds();
		}

		if (PlayerPrefs.GetString ("GameOver") == "LevelComplete") {
			// Unlocks only when the level just played is the highest unlocked one, so replaying an
			// older level changes nothing. For example, UnlockedLevel 3 with Level 3 gives 4.
			if (PlayerPrefs.GetInt ("UnlockedLevel") == PlayerPrefs.GetInt ("Level")) {
				PlayerPrefs.SetInt ("UnlockedLevel", PlayerPrefs.GetInt ("UnlockedLevel") + 1);
			}
			if(PlayerPrefs.GetInt("Level") < 10){
				nextButton.SetActive(true);
				levelComplete.SetActive(true);
			}
			// Level 10 is the last, so the next button stays hidden.
			if(PlayerPrefs.GetInt("Level") == 10){ // win game dialog code
				levelComplete.SetActive(true);
				nextButton.SetActive(false);
			}
		}

		if (PlayerPrefs.GetString ("GameOver") == "TimeUp") {
			timeUp.SetActive (true);
		}
		if (PlayerPrefs.GetString ("GameOver") == "Crash") {
			crash.SetActive (true);
		}
		// On the TimeUp and Crash paths HoodScript zeroes Earning first, so those outcomes add
		// nothing here.
		totalEarning = PlayerPrefs.GetInt ("TotalEarning") + PlayerPrefs.GetInt ("Earning");
		PlayerPrefs.SetInt ("TotalEarning", totalEarning);
		passengersDroped.text = PlayerPrefs.GetInt ("Passenger") + "";
		timeTxt.text = " " + PlayerPrefs.GetInt ("Time") + " Sec";
		totalEarningTxt.text = PlayerPrefs.GetInt ("Earning")+ " $";

		// Ads manager when scene loads...
		if(levelpref % 2 !=0)
		{
			PluginManager.instance.ShowRevenueAds();
		}else{
			PluginManager.instance.ShowCrossPromotionAds();
		}

	}

	void Update () {
	
	}

	public void NextBtnFun (){
		Click ();
		// Past level 10 this button does nothing.
		if (PlayerPrefs.GetInt("Level") < 10) {
			loading.SetActive(true);
			PlayerPrefs.SetInt("Level",PlayerPrefs.GetInt("Level") + 1);
			SceneManager.LoadScene("GamePlay");
		}
	}

	public void RestartBtnFun (){
		Click ();
		loading.SetActive(true);
		SceneManager.LoadScene("GamePlay");
	}

	public void HomeBtnFun(){
		Click ();
		PluginManager.instance.ShowRevenueAds();
		loading.SetActive(true);
		SceneManager.LoadScene("Vehicle Selection");
	}

	void Click(){
		source.PlayOneShot(clip,1f);
	}
}
