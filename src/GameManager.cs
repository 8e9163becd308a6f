/*
 * Places the chosen vehicle at the spawn point for the current level and enables only that level's
 * parking point, whose children are the passengers to serve. Level and vehicle come from
 * PlayerPrefs as 1-based numbers. Level N uses spawn and parking index N-1, and Vehicle values 1
 * to 3 select vehicles[0] to vehicles[2]. HoodScript reads childPassengers and tempNum and
 * advances tempNum.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

	public GameObject parkingPoint;
	public GameObject spawnPoint;
	public GameObject[] vehicles;

	[HideInInspector]
	public GameObject Vehicle;
	[HideInInspector]
	public List<GameObject> childPassengers = new List<GameObject> ();
	[HideInInspector]
	public int tempNum;

	List<GameObject> parkingPoints = new List<GameObject> ();
	List<GameObject> spawnPoints = new List<GameObject> ();
	private int levelpref;
	GameObject currentLevel;


	// Use this for initialization
	void Awake () {
		
		levelpref = PlayerPrefs.GetInt ("Level");

		// spawn points 
		for (int i = 0; i< spawnPoint.transform.childCount;i++) {
			// Children are paired by index, so parkingPoint needs at least as many children as
			// spawnPoint.
			spawnPoints.Add(spawnPoint.transform.GetChild(i).gameObject);
			parkingPoints.Add (parkingPoint.transform.GetChild(i).gameObject);
		}

		// vehicle select 
		if(PlayerPrefs.GetInt("Vehicle") == 1){
			Vehicle = vehicles[0];
			Vehicle.SetActive(true);
		}if(PlayerPrefs.GetInt("Vehicle") == 2){
			Vehicle = vehicles[1];
			Vehicle.SetActive(true);
		}if(PlayerPrefs.GetInt("Vehicle") == 3){
			Vehicle = vehicles[2];
			Vehicle.SetActive(true);
		}
		// car spawning 
		Vehicle.transform.position =  spawnPoints [levelpref - 1].transform.position;
		Vehicle.transform.rotation = spawnPoints [levelpref - 1].transform.rotation;

		// level parkings
		for (int i = 0; i < parkingPoints.Count; i++) {
			parkingPoints[i].SetActive(false);
		}
		parkingPoints [levelpref - 1].SetActive(true);

		//child pedestrian setting
		currentLevel = parkingPoints[levelpref - 1];
		for (int i = 0; i < currentLevel.transform.childCount; i++) {
			// All are hidden here. Start shows only the first, and the rest are revealed one at a
			// time by HoodScript.
			childPassengers.Add(currentLevel.transform.GetChild(i).gameObject);
			childPassengers[i].SetActive(false);
		}
	}

	void Start () {
		tempNum = 0;
		childPassengers [tempNum].SetActive (true);
	}
}
