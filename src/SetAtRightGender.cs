using UnityEngine;

/// <summary>
/// Child 0 must be the female spot and child 1 the male spot.
/// </summary>
public class SetAtRightGender : MonoBehaviour {
	GameObject MaleSpot;
	GameObject FemaleSpot;

	void Start () {
		FemaleSpot = transform.GetChild (0).gameObject;
		MaleSpot = transform.GetChild (1).gameObject;
	
	}
	
	// Update is called once per frame
	void Update () {
		
		

	}
}
