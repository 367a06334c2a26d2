/*
 * Holds the level's scene objects and one shared counter for the scripts that find this controller
 * through its GameController tag. The fields are wired as the editor would, and the methods switch
 * the controls, the common FPS controls or the walking player on and off. ParkingCounter only ever
 * grows, by one for each call of ParkingCounterIncrement.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level's controller, on the object tagged GameController: holds what the scripts reach.
/// </summary>
public class GameController : MonoBehaviour {
	public Fading Fade;
	public GameObject FPSCamera;
	public GameObject FPSPlayerForBackSwitch;
	public GameObject FPSControls;
	public GameObject CommonControlsFPS;
	public GameObject RccMainCamera;

	public GameObject PentagonCity;
	public GameObject PentagonTraffic;
	public GameObject Basement;
	public GameObject HQ;
	public GameObject WareHouseInterior;

	public GameObject PlayerBaseEnterPosition;
	public GameObject PlayerBasementExitPosition;
	public GameObject PlayerHQEnterPosition;
	public GameObject PlayerHQExitPosition;
	public GameObject PlayerWareHouseEnterPosition;

	public GameObject HummerModel;
	public GameObject PlayerHummer;
	public GameObject Model_Truck;
	public GameObject Player_Truck;
	// One spot for each level, indexed by levelId - 1.
	public GameObject[] HummerPositions;

	public Text ObjectiveText;
	public Text ObjectiveTextRcc;
	public Text LiveObjText;
	public GameObject ObjectivePanelFPS;
	public GameObject ObjectivePanelRcc;

	/// <summary>
	/// LevelTests expect one step here for each zone the player enters, except ReportBoss and
	/// ShowObjective, which leave it at 0.
	/// </summary>
	public int ParkingCounter;

	public void ControllsOn () {
		FPSControls.SetActive (true);
	}

	public void ControllsOff () {
		FPSControls.SetActive (false);
	}

	public void CommonControlsFPSOFF () {
		CommonControlsFPS.SetActive (false);
	}

	public void ParkingCounterIncrement () {
		ParkingCounter++;
	}

	/// <summary>
	/// The camera is its own object and not a child of the player, so both calls are needed to take
	/// the walking view out of play.
	/// </summary>
	public void FPSGameObjectOff () {
		FPSPlayerForBackSwitch.SetActive (false);
		FPSCamera.SetActive (false);
	}
}
