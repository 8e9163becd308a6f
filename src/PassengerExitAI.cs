/*
 * Walks a passenger toward the object tagged Hardle and removes it after six seconds.
 */
using UnityEngine;

public class PassengerExitAI : MonoBehaviour {

	public float speed;
	public string targetTagName;
	Transform target;

	Animator m_animatorObj;
	GameObject tempObj;

	void Awake () {
		speed = 1f;
		// Set in Awake so the tag is ready before Start looks it up. Start also overwrites speed
		// to 2.
		targetTagName = "Hardle";
	}
	void Start ()
    {
		m_animatorObj = transform.GetChild (0).GetComponent<Animator>();
        speed = 2f;
        tempObj = GameObject.FindGameObjectWithTag(targetTagName);
        target = tempObj.transform;
        m_animatorObj.SetBool("IsParked", true);
    }
	void Update () {
			Quaternion _lookRotation = Quaternion.LookRotation (target.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, _lookRotation, Time.deltaTime * 6.0f); 
			transform.Translate (0, 0, Time.deltaTime * speed);
		// Called every frame, but the earliest scheduled destroy fires six seconds after the first
		// Update.
		Destroy(gameObject, 6f);
	}
}
