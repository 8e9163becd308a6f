/*
 * Runs the vehicle-choice screen. The arrow buttons step activeObjectIdx through carList and show
 * one car with its price and details entries. Every Update recomputes the arrow visibility and
 * isLocked from the PlayerPrefs ownership flags Vehicle1 to Vehicle3. NextBtnFun either starts a
 * purchase check for a locked car or saves the choice and loads level selection. Purchases spend
 * the TotalEarning balance, which GameOver adds to.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarChange : MonoBehaviour {

	/// <summary>
	/// Rewritten every frame by setLocks, so a value set anywhere else lasts only until the next
	/// Update.
	/// </summary>
	bool isLocked;
	public Text totalEarningTxt;
	public Vector3 cameraOffset;
	public int activeObjectIdx;
	public GameObject rightButton;
	public GameObject leftButton;
	public GameObject[] carList;
	public int Vehicle2Price;
	public int Vehicle3Price;
	public GameObject insuficientCash;
	public Transform[] Car_Prices;
	public Transform[] car_details;
	public GameObject loading;
	public GameObject About;


	void Start () {
		AudioListener.volume = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;
		isLocked = false;
		totalEarningTxt.text = "" + PlayerPrefs.GetInt("TotalEarning")+" $";
		// Marks the first car as owned on every visit, including after ResetAll has cleared all
		// keys.
		PlayerPrefs.SetInt ("Vehicle1", 1);
		}

	void Update () {
		totalEarningTxt.text = "" + PlayerPrefs.GetInt("TotalEarning") + " $";
		setLeftRightButtons (activeObjectIdx, 0, carList.Length - 1);
		setLocks ();
		if (Input.GetKey (KeyCode.Escape) && Application.platform == RuntimePlatform.Android) {
			Application.Quit();
		}
	}

	public void LeftFun(){
		// There is no bounds check here. The index stays in range only because setLeftRightButtons
		// hides the left arrow at 0 and the right arrow at the last index.
		activeObjectIdx--;
		setAllGameObjectFalse (carList);
		setGameObjectActive (carList, activeObjectIdx);
	}
	
	public void RightFun(){
		activeObjectIdx++;
		setAllGameObjectFalse (carList);
		setGameObjectActive (carList,activeObjectIdx);
	}

	/// <summary>
	/// These are three independent ifs rather than else-if, so when more than one matches, the
	/// later one decides.
	/// </summary>
	void setLeftRightButtons(int number, int min,int max){
		if (number != min && number != max) {
			rightButton.SetActive (true);
			leftButton.SetActive (true);
		}if (number == min){
			rightButton.SetActive (true);
			leftButton.SetActive (false);
		}if (number == max){
			rightButton.SetActive (false);
			leftButton.SetActive (true);
		}
	}
	void showDialogs(){
		// A balance equal to the price is enough, as in unlockFunction.
		if (activeObjectIdx ==1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price && PlayerPrefs.GetInt("Vehicle2")==0) {
			unlockFunction ();
		}else if (activeObjectIdx ==2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price && PlayerPrefs.GetInt("Vehicle3")==0) {
			unlockFunction ();
		}
		else{
			insuficientCash.SetActive (true);
			iTween.PunchScale (insuficientCash, iTween.Hash ("x", 1.5f,"y", 1.5f,"time", 1f));
			Invoke("Wait",2.5f);
		}


	}	

	void unlockFunction(){
		// Example: a balance of 5000 with Vehicle2Price 3000 leaves 2000 and sets Vehicle2 to 1.
		// The next setLocks then sees the flag and clears isLocked.
		if (activeObjectIdx ==1 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle2Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle2Price);
			PlayerPrefs.SetInt ("Vehicle2", 1);
			isLocked = true;
		}if (activeObjectIdx ==2 && PlayerPrefs.GetInt("TotalEarning") >= Vehicle3Price) {
			PlayerPrefs.SetInt ("TotalEarning", PlayerPrefs.GetInt ("TotalEarning") - Vehicle3Price);
			PlayerPrefs.SetInt ("Vehicle3", 1);
			isLocked = true;
		}
	}

	/// <summary>
	/// Index 0 always stays unlocked; indices 1 and 2 stay locked until bought.
	/// </summary>
	void setLocks(){
		isLocked = false;
		if (activeObjectIdx == 0 && PlayerPrefs.GetInt ("Vehicle1") == 0) {
			isLocked = false;
		}if (activeObjectIdx == 1 && PlayerPrefs.GetInt ("Vehicle2") == 0) {
			isLocked = true;
		}if (activeObjectIdx == 2 && PlayerPrefs.GetInt ("Vehicle3") == 0) {
			isLocked = true;
		}
	}

	/// <summary>
	/// Loops over mlist's length but indexes carList, Car_Prices and car_details, so Car_Prices and
	/// car_details need at least as many entries as the list passed in.
	/// </summary>
	void setAllGameObjectFalse(GameObject[] mlist){
		for (int i = 0; i < mlist.Length; i++) {
			carList [i].SetActive (false);
			Car_Prices[i].gameObject.SetActive(false);
			car_details[i].gameObject.SetActive(false);
		}
	}

	void setGameObjectActive(GameObject[] mlist, int n){
		carList [n].SetActive(true);
		Car_Prices[n].gameObject.SetActive(true);
		car_details[n].gameObject.SetActive(true);
	}

	public void UnlockYesFun(){
		unlockFunction ();
	}

	public void NextBtnFun (){
		if (isLocked) {
			showDialogs ();
		} 
		else {
			loading.SetActive(true);
			// Stored 1-based: index 2 is saved as 3, which GameManager maps back to vehicles[2].
			PlayerPrefs.SetInt("Vehicle",activeObjectIdx+1);
			SceneManager.LoadScene ("Level Selection");
		}
	}

	void Wait(){
		insuficientCash.SetActive (false);
	}

	public void AboutUs(){

		About.SetActive (true);
		iTween.PunchScale (About, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", 1f));
		Invoke("Wait",2.5f);
	
	}
	
	public void Close(){
		
		About.SetActive (false);
		
	}

	public void OpenUrl(){
		Application.OpenURL ("http://studio.example/privacypolicy.php");
	}

	public void ResetAll(){
		// Clears every key, including the balance, car ownership, unlocked levels and quality
		// choices.
		PlayerPrefs.DeleteAll ();		
	}
}
