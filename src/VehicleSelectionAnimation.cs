/*
 * Menu entrance animations are staggered by enabling each element's Animator after fixed delays.
 * Delays add up, so rateUs starts at 0.2 s, settingsBtn at 0.4, moreApps at 0.6, playbtn at 1.1,
 * youHave at 1.3, price at 1.5 and rightbtn at 1.8 seconds.
 */
using UnityEngine;

public class VehicleSelectionAnimation : MonoBehaviour
{
    public GameObject freeCash;
    public GameObject rateUs;
    public GameObject settingsBtn;
    public GameObject moreApps;
    public GameObject playbtn;
    public GameObject price;
    public GameObject youHave;
    public GameObject rightbtn;

    private void Start()
    {
        StartCoroutine(Wait());
    }

    /// <summary>
    /// Each WaitForSeconds counts scaled time, so changing Time.timeScale stretches the whole
    /// sequence.
    /// </summary>
    private System.Collections.IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.2f);
        rateUs.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        settingsBtn.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        moreApps.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.5f);
        playbtn.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        youHave.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.2f);
        price.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(0.3f);
        rightbtn.GetComponent<Animator>().enabled = true;
        StopCoroutine(Wait());
    }
}
