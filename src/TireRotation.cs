/*
 * Spins its object every frame by a fixed amount chosen from the first set flag, checked in
 * declaration order.
 */
using UnityEngine;

public class TireRotation : MonoBehaviour {
	public float Speed = 5F;
	public bool BriefCase;
	public bool Gun0;
	public bool Gun1;
	public bool Gun2;
	public bool Gun3;
	public bool Gun4;
	public bool Gun5;


	void Start () {
		
	}
	
	void Update () {
		if (BriefCase == true) {
			// Only the briefcase uses Speed; the amount is degrees per frame, so the spin rate
			// follows the frame rate.
			gameObject.transform.Rotate (0, Speed, 0);

		}
		else if(Gun0 == true){
			gameObject.transform.Rotate (0.5f, 0, 0);
		}
		else if(Gun1 == true){
			gameObject.transform.Rotate (-0.5f, 0, 0);
		}
		else if(Gun2 == true){
			gameObject.transform.Rotate (0, 0.5f, 0);
		}
		else if(Gun3 == true){
			gameObject.transform.Rotate (0, 0.5f, 0);
		}
		else if(Gun4 == true){
			gameObject.transform.Rotate (0, 0.5f, 0);
		}
		else if(Gun5 == true){
			gameObject.transform.Rotate (0, -0.5f, 0);
		}

        else if (StaticVariables.AnimationON == true)
        {
            // Reached only when no flag is set; the global animation switch gives a fast spin of
            // 15 degrees per frame around X.
            gameObject.transform.Rotate(15, 0, 0);
        }


        else {
			// Zero rotation, so the object stays still.
			gameObject.transform.Rotate (0, 0, 0);
		}
	}
}
