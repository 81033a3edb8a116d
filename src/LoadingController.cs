/*
 * Waits 5.5 seconds on the loading screen, then loads the gameplay scene.
 */
using UnityEngine;
using System.Collections;

public class LoadingController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // WaitForSeconds counts scaled time, so the wait could not finish while timeScale is 0.
        Time.timeScale = 1f;
        StartCoroutine(LoadingGame());
	}
	
    IEnumerator LoadingGame()
    {
        yield return new WaitForSeconds(5.5f);
        Application.LoadLevel("gameplay");
    }
}
