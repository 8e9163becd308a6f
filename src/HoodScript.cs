/*
 * Drives one gameplay level. setLevelValues loads the time limit and passenger count for the
 * stored Level. Each Update, gameCalculation counts down the level clock and, after a pickup, the
 * passenger drop clock. When a drop clock runs out, the next passenger in GameManager's list is
 * revealed; at the last passenger, the level ends. The level ends as completed, time up or crash
 * by writing PlayerPrefs keys that GameOver reads and then loading the Game Over scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class HoodScript : MonoBehaviour
{
	[HideInInspector]
	public int totalPassengers;
	[HideInInspector]
	public float levelTime;
	[HideInInspector]
	public float passengerTime;	
	[HideInInspector]
	public bool isPause;
	[HideInInspector]
	public bool gameOver;
	[HideInInspector]
	public bool endPosition;
	[HideInInspector]
	public bool picDone;
	[HideInInspector]
	public float mytime;
	[HideInInspector]
	public float timeBarValue;
	[HideInInspector]
	public float totalTime;
	[HideInInspector]
	public int earning;
	public static int passengersDroped = 0;

	public GameObject pauseMenu;
	public GameObject loading;
	public GameObject goodJobImage;
	public GameObject missCompleteImage;
	public GameObject passengerMissed;
	public GameObject missionFailed;
	
	public Text timeText;
	public Text passengerDropTime;
	public Text passengerEarning;
	public AudioClip buttonclick;
	
	float amount;
	TimeSpan remainTime;
	AudioSource source;

	RayCastControllerScript raycastObj;
	GameManager gameManagerObj;
	// Use this for initialization
	void Start ()
	{		
		// Static, so it survives scene reloads and must be reset on each run.
		passengersDroped = 0;
		remainTime = TimeSpan.FromSeconds(mytime);
		AudioListener.volume = 1;
		gameManagerObj = FindObjectOfType<GameManager>();
		raycastObj = FindObjectOfType<RayCastControllerScript>();
		source = Camera.main.GetComponent<AudioSource> ();
		Time.timeScale = 1;
		setLevelValues ();
		// Taken after setLevelValues so that it holds the level's full limit.
		totalTime = mytime;
		timeBarValue = 1;
	}



	// Update is called once per frame
	void Update ()
	{
		remainTime = TimeSpan.FromSeconds(mytime);
		gameCalculation ();
		// current time text setting
		if (remainTime > TimeSpan.FromSeconds (60)) {
			// TimeSpan text is hh:mm:ss, so 300 s gives 00:05:00 and this slice gives 5:00. One
			// minute digit covers every limit setLevelValues assigns, which are at most 450 s. At
			// 45.3 s the text is 00:00:45.3000000 and the seconds slice gives 45.
			timeText.text = " " + remainTime.ToString().Substring(4,4);
		}else{
			timeText.text = " " + remainTime.ToString().Substring(6,2) + " Sec";
		}
	}
	
	
	// game calculation methods ,Time bar methods , actions related methods
	public void gameCalculation ()
	{
		if (!isPause) {
			passengerEarning.text = PlayerPrefs.GetInt("Earning")+" XP";
			if(picDone){
				passengerTime = passengerTime - Time.deltaTime;
				passengerDropTime.text = (int)passengerTime +" sec";
				// Under 11 seconds the drop clock turns red and pulses until
				// ResetPassengerTimeText stops it.
				if(passengerTime < 11){
					iTween.ScaleTo(passengerDropTime.gameObject, iTween.Hash("x", 1.5f , "y", 1.5f ,"easetype", iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong));
					passengerDropTime.color = Color.red;
				}
				if(passengerTime <= 0){
					iTween.MoveTo(passengerMissed,iTween.Hash ("x",0f,"easetype",iTween.EaseType.easeInOutBounce,"looptype",iTween.LoopType.none,"islocal",true));
					iTween.MoveTo(passengerMissed,iTween.Hash ("x",-1000f,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none,"islocal",true,"delay",3f));

					// If more passengers remain, the next one appears. At the last one, the level
					// completes when at least one was delivered and fails otherwise.
					if(gameManagerObj.tempNum != gameManagerObj.childPassengers.Count-1){
						gameManagerObj.tempNum++;
						gameManagerObj.childPassengers[gameManagerObj.tempNum].SetActive(true);

					}else if(gameManagerObj.tempNum == gameManagerObj.childPassengers.Count-1){
						if(raycastObj.currentPassengers == totalPassengers || raycastObj.currentPassengers >= 1){
							raycastObj.LevelCompleteCoroutine();
						}else{
							gameOver = true;
						}
					}													
					
					// After the increment, tempNum-1 is the passenger just missed. It is hidden
					// once the 3-second miss panel has played.
					Invoke("DisableCurrentChild",3);
                    ResetPassengerTimeText ();
					passengerDropTime.gameObject.SetActive(false);
					picDone = false;
				}
			}
			mytime = mytime - Time.deltaTime;
		}
		if (endPosition && !gameOver) { // level complete..
			// The cast truncates toward zero, so a clock of -0.02 after timing out is saved as 0.
			PlayerPrefs.SetInt("Time",(int)mytime);
			PlayerPrefs.SetString ("GameOver", "LevelComplete");
			SceneManager.LoadScene ("Game Over");

		}
		if (mytime <= 0) {// time over
			// When a delivery has been made, running out of time counts as completion. Setting
			// endPosition makes the check above load the completed result on the next frame.
			if(raycastObj.currentPassengers >= 1){
				PlayerPrefs.SetInt("Passenger", passengersDroped);
				endPosition = true;
			}else{
				gameOver = true;
				PlayerPrefs.SetInt("Earning",0);
				PlayerPrefs.SetInt("Time",0);
				PlayerPrefs.SetString ("GameOver", "TimeUp");
				SceneManager.LoadScene ("Game Over");
			}
		}else if (gameOver) {
			PlayerPrefs.SetInt("Earning",0);
			PlayerPrefs.SetInt("Time",0);
			PlayerPrefs.SetString ("GameOver", "Crash"); 		
			SceneManager.LoadScene ("Game Over");
		}if (mytime < 11) {
			iTween.ScaleTo(timeText.gameObject, iTween.Hash("x", 1.5f , "y", 1.5f ,"easetype", iTween.EaseType.linear, "looptype",iTween.LoopType.pingPong));
			timeText.color = Color.red;
		}
	}
	
	public void pauseFunction ()
	{
		ClickFun ();
		PluginManager.instance.ShowRevenueAds();
		// The near-zero scale slows physics and tweens, while isPause halts both clocks.
		Time.timeScale = 0.001f;
		isPause = true;
		pauseMenu.SetActive (true);
		AudioListener.volume = 0;
	}
	
	// feed level value in respective level...
	void setLevelValues(){
		
		PlayerPrefs.SetInt("Earning",0);
		// Levels outside 0 to 10 leave mytime and totalPassengers unchanged.
		switch (PlayerPrefs.GetInt("Level")) {
		case 0:
			mytime = 160;
			totalPassengers = 1;
			break;
		case 1:
			mytime = 300;
			totalPassengers = 2;
			break;
		case 2:
			mytime = 350;
			totalPassengers = 1;
			break;
		case 3:
			mytime = 350;
			totalPassengers = 1;
			break;
		case 4:
			mytime = 400;
			totalPassengers = 2;
			break;
		case 5:
			mytime = 400;
			totalPassengers = 2;
			break;
		case 6:
			mytime = 400;
			totalPassengers = 2;
			break;
		case 7:
			mytime = 450;
			totalPassengers = 3;
			break;
		case 8:
			mytime = 450;
			totalPassengers = 3;
			break;
		case 9:
			mytime = 450;
			totalPassengers = 3;
			break;
		case 10:
			mytime = 450;
			totalPassengers = 4;
			break;
		}
	}
	
	// operations done via onclick methods..//
	public void MenuFun ()
	{
		ClickFun ();
		PluginManager.instance.ShowRevenueAds();
		loading.SetActive (true);
		SceneManager.LoadScene ("Vehicle Selection");
	}
	
	public void RestartFun ()
	{
		ClickFun ();
		// Reset first because WaitForSeconds uses scaled time. At the pause value of 0.001, the
		// 2-second wait would last 2000 seconds.
		Time.timeScale = 1;
		loading.SetActive(true);
		StartCoroutine(waitforLevelLoad());
	}
	
	public void ResumeFun ()
	{
		ClickFun ();
		Time.timeScale = 1;
		pauseMenu.SetActive (false);
		AudioListener.volume = 1;
		isPause = false;
	}
	
	public void LevelSkip ()
	{
		ClickFun ();
		// GameOver matches none of its panels for this string, but it still adds the current
		// Earning to the balance.
		PlayerPrefs.SetString ("GameOver", "LevelSkipped");
		SceneManager.LoadScene ("Game Over");
	}
	
	IEnumerator waitforLevelLoad ()
	{
		yield return new WaitForSeconds(2);
		SceneManager.LoadScene("GamePlay");
		StopCoroutine(waitforLevelLoad());
	}

	void DisableCurrentChild(){
		gameManagerObj.childPassengers [gameManagerObj.tempNum-1].SetActive (false);

	}

	private void ClickFun ()
	{
		source.PlayOneShot (buttonclick, 1f);
	}

	public void ResetPassengerTimeText(){
		passengerDropTime.color = Color.green;
		passengerDropTime.transform.localScale = Vector3.one;
		iTween.Stop(passengerDropTime.gameObject);

	}

	void Wait(){
		// The next gameCalculation then loads Game Over as a crash, unless time has already run
		// out.
		gameOver = true;
	}
	
}
