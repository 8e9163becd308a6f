/*
 * Walks a waiting passenger to the object tagged targetTagName once the static isBusArrive flag is
 * raised, then hides the passenger when it touches that object.
 */
using UnityEngine;

public class PassengerEnterAI : MonoBehaviour {

	static PassengerEnterAI instance;
	
	public float speed;
	public string targetTagName;
	Transform target;
	/// <summary>
	/// Shared by all passengers and cleared by each one's Start, so a single assignment releases
	/// every passenger at once.
	/// </summary>
	public static bool isBusArrive;
	Animator m_animatorObj;

	void Start () {
		instance = this;
	    speed = 2f;
		target =  GameObject.FindGameObjectWithTag (targetTagName).transform;
		isBusArrive = false;
		m_animatorObj = transform.GetChild (0).GetComponent<Animator> ();
	}

	void Update () {
		if (isBusArrive) {
			m_animatorObj.SetBool("IsParked",true);
			Quaternion _lookRotation = Quaternion.LookRotation (target.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, _lookRotation, Time.deltaTime * 6.0f); 
			transform.Translate (0, 0, Time.deltaTime * speed);	
						
		
		}
	}
	void OnTriggerEnter (Collider other) {
		if (other.tag == targetTagName) {
            gameObject.SetActive(false);
		}
	}
}
