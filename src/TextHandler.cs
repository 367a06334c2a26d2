/*
 * Pushes the objective strings into the tagged GameController's text fields at start, then after
 * Wait seconds sets the live objective text and opens the FPS or Rcc objective panel depending on
 * IsFPS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TextHandler : MonoBehaviour {
	public string ObjectiveTextFPS;
	public string LiveObjText;
	public string ObjectiveTextRCC;
	GameController main;
	public bool IsFPS;

	public float Wait;

	void Start() {
		// Requires an object tagged GameController that carries a GameController component.
		main = GameObject.FindGameObjectWithTag ("GameController").GetComponent<GameController> ();
		main.ObjectiveText.text = ObjectiveTextFPS;
		main.ObjectiveTextRcc.text = ObjectiveTextRCC;
		StartCoroutine (WaitForObjectivePanel ());
	}

	IEnumerator WaitForObjectivePanel(){
		yield return new WaitForSeconds (Wait);
		main.LiveObjText.text = LiveObjText;
		if (IsFPS) {
			main.ObjectivePanelFPS.SetActive (true);
		} else {
			main.ObjectivePanelRcc.SetActive (true);
		}
	}
}
