/*
 * Resets the time scale to 1 so the wait can run, initializes advertisements, and loads the
 * MainMenu scene three seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour {

	void Start (){
		Time.timeScale = 1;
		Advertisements.Instance.Initialize ();
		StartCoroutine(SplashCo());
	}

	void Update () {
	}

	private IEnumerator SplashCo(){
		yield return new WaitForSeconds (3);
		SceneManager.LoadScene ("MainMenu");
	}

}
