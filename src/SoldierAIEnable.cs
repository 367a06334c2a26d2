/*
 * Waits each frame until StaticVariables.IsPicked is set, then enables the AI, attack and damage
 * components on every child and shows the radar items.
 */
using UnityEngine;

public class SoldierAIEnable : MonoBehaviour {
	public GameObject[] RadarItem;
	void Start () {
		
	}

	void Update () {
		if(StaticVariables.IsPicked){
			
			for (int i = 0; i < transform.childCount; i++) {
				transform.GetChild (i).gameObject.GetComponent<AI> ().enabled = true;
				transform.GetChild (i).gameObject.GetComponent<NPCAttack> ().enabled = true;
				transform.GetChild (i).gameObject.GetComponent<CharacterDamage> ().enabled = true;	
			}

			for (int i = 0; i < RadarItem.Length; i++) {
				RadarItem [i].SetActive (true);
			}
			// Disabling itself makes this switch-on run only once.
			gameObject.GetComponent<SoldierAIEnable>().enabled = false;
		}
	}
}
