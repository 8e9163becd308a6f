/*
 * Loads the "Vehicle Selection" scene asynchronously 0.1 seconds after start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    private void Start()
    {
        Invoke("Wait", 0.1f);
    }

    private void Wait()
    {
        SceneManager.LoadSceneAsync("Vehicle Selection");
    }
}
