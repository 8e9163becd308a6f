/*
 * Each frame, this casts a ray straight down from this object and reacts to the tagged marker
 * beneath it. A "Parking" marker aligned within 10 degrees starts a pickup, and an "EndPoint"
 * marker aligned the same way completes a drop-off. Both freeze the parent Rigidbody and make its
 * BoxCollider a trigger, and LeaveForDestination restores them 3 seconds later. Drops add earnings
 * in PlayerPrefs and then either advance GameManager's childPassengers index or finish the level,
 * with timers and flags kept on the shared HoodScript.
 */
using System.Collections.Generic;
using UnityEngine;

public class RayCastControllerScript : MonoBehaviour
{
    private float angle;
    private HoodScript hoodObj;
    private GameManager gameManagerObj;

    [HideInInspector]
    public int currentPassengers;

    private void Start()
    {
        gameManagerObj = FindObjectOfType<GameManager>();
        hoodObj = FindObjectOfType<HoodScript>();
    }

    private void Update()
    {
        RaycastHit raycastHit;
        // With nothing below, the frame does no work.
        if (!Physics.Raycast(transform.position, -Vector3.up, out raycastHit))
            return;
        Debug.DrawLine(transform.position, raycastHit.point, Color.red);

        if (raycastHit.collider.tag == "Parking")
        {
            // Vector3.Angle returns 0 to 180, so a vehicle facing the marker's opposite direction
            // (180) fails the under-10-degree check.
            angle = Vector3.Angle(raycastHit.transform.forward, transform.forward);
            if (angle >= 10f)
                return;
            hoodObj.picDone = true;
            // The result is 80 when mytime exceeds passengerTime, otherwise mytime: mytime 90 with
            // passengerTime 60 gives 80, and mytime 40 gives 40.
            hoodObj.passengerTime = hoodObj.mytime > hoodObj.passengerTime ? 80f : hoodObj.mytime;
            PassengerEnterAI.isBusArrive = true;
            hoodObj.passengerDropTime.gameObject.SetActive(true);
            EnableEndPositions(raycastHit.collider.transform.parent);
            // Hiding the marker stops later frames from repeating this pickup.
            raycastHit.collider.gameObject.SetActive(false);
            GetComponentInParent<BoxCollider>().isTrigger = true;
            GetComponentInParent<Rigidbody>().isKinematic = true;
            Invoke("LeaveForDestination", 3f);
        }

        // A Parking hit falls through to here and returns, since a single collider carries only
        // one tag.
        if (raycastHit.collider.tag != "EndPoint")
            return;
        angle = Vector3.Angle(raycastHit.transform.forward, transform.forward);
        if (angle >= 10f)
            return;
        GetComponentInParent<BoxCollider>().isTrigger = true;
        hoodObj.picDone = false;
        hoodObj.passengerTime = hoodObj.mytime > hoodObj.passengerTime ? 80f : hoodObj.mytime;
        hoodObj.passengerDropTime.text = "00:00 sec";
        // This is incremented before ActivitiesOnPassengerDrop reads it, so a drop from Update
        // reaches it as at least 1.
        currentPassengers++;
        ActivitiesOnPassengerDrop();
        raycastHit.collider.gameObject.SetActive(false);
        transform.parent.GetComponentInChildren<PassengersControllingScript>().GeneratePassenger();
        GetComponentInParent<Rigidbody>().isKinematic = true;
        hoodObj.ResetPassengerTimeText();
        Invoke("LeaveForDestination", 3f);
    }

    private void LeaveForDestination()
    {
        GetComponentInParent<Rigidbody>().isKinematic = false;
        GetComponentInParent<BoxCollider>().isTrigger = false;
    }

    public void ActivitiesOnPassengerDrop()
    {
        PlayerPrefs.SetInt("Earning", PlayerPrefs.GetInt("Earning") + 100);
        HoodScript.passengersDroped++;
        // tempNum indexes childPassengers, and reaching the last index ends the level instead of
        // advancing.
        if (gameManagerObj.tempNum == gameManagerObj.childPassengers.Count - 1)
        {
            if (currentPassengers == hoodObj.totalPassengers || currentPassengers >= 1)
                LevelCompleteCoroutine();
            else
                hoodObj.gameOver = true;
        }
        else
        {
            // For example, tempNum 0 becomes 1, element 1 is shown, and DisableCurrentChild hides
            // element 0 three seconds later.
            ++gameManagerObj.tempNum;
            gameManagerObj.childPassengers[gameManagerObj.tempNum].SetActive(true);
            Invoke("DisableCurrentChild", 3f);
        }
    }

    private void EnableEndPositions(Transform obj)
    {
        obj.GetChild(2).gameObject.SetActive(true);
    }

    private void DisableCurrentChild()
    {
        gameManagerObj.childPassengers[gameManagerObj.tempNum - 1].SetActive(false);
    }

    public void LevelCompleteCoroutine()
    {
        StartCoroutine(WaitForLevelComplete());
        // The count is saved at once, before the coroutine's 3-second wait.
        PlayerPrefs.SetInt("Passenger", HoodScript.passengersDroped);
    }

    private System.Collections.IEnumerator WaitForLevelComplete()
    {
        yield return new WaitForSeconds(3f);
        // This slides missCompleteImage to local x 0 with a bounce, and endPosition is set 4
        // seconds later.
        iTween.MoveTo(hoodObj.missCompleteImage, iTween.Hash(
            "x", 0f,
            "easetype", iTween.EaseType.easeInOutBounce,
            "looptype", iTween.LoopType.none,
            "islocal", true));
        yield return new WaitForSeconds(4f);
        hoodObj.endPosition = true;
        StopCoroutine(WaitForLevelComplete());
    }
}
