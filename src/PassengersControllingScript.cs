/*
 * Remembers the last passenger that touched this trigger. Later it sends that passenger back out
 * from this object's position, swapping its entering behaviour for PassengerExitAI and re-enabling
 * it.
 */
using UnityEngine;

public class PassengersControllingScript : MonoBehaviour
{

    [HideInInspector]
    public GameObject m_tempPassenger;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Passengers") {            

			m_tempPassenger = other.gameObject;
		   
		}
	}
    
    public void GeneratePassenger() {
        Destroy(m_tempPassenger.GetComponent<PassengerEnterAI>());
        m_tempPassenger.AddComponent<PassengerExitAI>();
        m_tempPassenger.transform.position = transform.position;
        m_tempPassenger.SetActive(true);
    }
}
