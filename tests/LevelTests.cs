/*
 * Builds a level in code much as its scene holds it, walks the player into a zone by calling the
 * trigger directly, and then steps the frame loop in exact 0.02 s frames to check the state just
 * before and just after each timed step. Each test starts with a scene load that destroys the
 * objects of the one before, but statics such as levelId and IsBossMove carry over unless a test
 * sets them. Markers are placed at distinct positions and yaws, so each assertion can tell which
 * marker was used.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests {
	/// <summary>
	/// xUnit makes a new instance of the class for each test, so Level fills these fresh every
	/// time.
	/// </summary>
	GameController main;
	FPSPlayerTrigger trigger;
	SmoothMouseLook look;
	CameraControl cameraControl;
	FPSRigidBodyWalker walker;

	// The level as its scene holds it: the player in the city, the Hummer parked, each marker and
	// model at its own position and yaw.
	void Level (int levelId = 1) {
		// The load comes first, so that the objects of the last test are gone before the new ones
		// are built.
		SceneManager.LoadScene ("Level");
		StaticVariables.levelId = levelId;
		main = new GameObject ("GameController") { tag = "GameController" }.AddComponent<GameController> ();
		main.Fade = Scene.Wire (new GameObject ("Fade").AddComponent<Fading> ());
		main.FPSCamera = new GameObject ("FPSCamera");
		look = main.FPSCamera.AddComponent<SmoothMouseLook> ();
		// Disabled, so that TakePosition can show the script turning mouse look back on one frame
		// later.
		look.enabled = false;
		cameraControl = new GameObject ("CameraControl").AddComponent<CameraControl> ();
		cameraControl.transform.SetParent (main.FPSCamera.transform);
		main.FPSPlayerForBackSwitch = new GameObject ("Player");
		main.FPSPlayerForBackSwitch.AddComponent<Rigidbody> ();
		walker = main.FPSPlayerForBackSwitch.AddComponent<FPSRigidBodyWalker> ();
		main.FPSPlayerForBackSwitch.AddComponent<FPSPlayer> ();
		trigger = main.FPSPlayerForBackSwitch.AddComponent<FPSPlayerTrigger> ();
		// The seven spots sit at n = 101 to 107, so HummerPositions[levelId - 1] can be told apart
		// from every marker.
		main.HummerPositions = Enumerable.Range (1, 7).Select (i => Placed (new GameObject ("HummerPosition"), 100 + i)).ToArray ();
		Scene.Wire (main, "Basement", "HQ", "WareHouseInterior", "PlayerHummer", "Player_Truck", "RccMainCamera", "ObjectivePanelFPS", "ObjectivePanelRcc", "FPSControls");
		int n = 1;
		// n runs from 1 to 7 in this order: BaseEnter is 1, BasementExit 2, HQEnter 3, HQExit 4,
		// WareHouseEnter 5, HummerModel 6 and Model_Truck 7.
		foreach (GameObject g in new[] { main.PlayerBaseEnterPosition, main.PlayerBasementExitPosition, main.PlayerHQEnterPosition,
			main.PlayerHQExitPosition, main.PlayerWareHouseEnterPosition, main.HummerModel, main.Model_Truck })
			Placed (g, n++);
		// One frame, so that Start runs on every level object before the test acts.
		Engine.Frame ();
	}

	static GameObject Placed (GameObject g, float n) {
		// For example, n = 50 gives (50, 0, 50) with a yaw of 500, and n = 9 gives (9, 0, 9) with
		// a yaw of 90.
		g.transform.position = new Vector3 (n, 0, n);
		g.transform.localEulerAngles = new Vector3 (0, 10 * n, 0);
		return g;
	}

	GameObject Field (string name) {
		// GetField looks the field up by name, so a misspelt name in InlineData gives null and
		// GetValue throws.
		return (GameObject)typeof (GameController).GetField (name).GetValue (main);
	}

	// A zone as the scene holds it: tagged, with a collider and one child; walking in is the
	// physics engine calling the player's OnTriggerEnter.
	Collider Enter (string tag, float n = 50) {
		GameObject zone = Placed (new GameObject (tag) { tag = tag }, n);
		new GameObject ("Arrow").transform.SetParent (zone.transform);
		Collider c = zone.AddComponent<Collider> ();
		trigger.OnTriggerEnter (c);
		return c;
	}

	float Darkness () {
		// The value is rounded to three places, so that fifty steps of 0.02 compare equal to 1.
		return System.MathF.Round (main.Fade.FadeImage.color.a, 3);
	}

	[Fact]
	public void TakePositionFacesTheZoneThenLooksZoomed () {
		Level ();
		walker.IsAutoSprint = true;
		cameraControl.IsPlayerRotate = true;
		Collider zone = Enter ("TakePosition");
		Assert.False (walker.IsAutoSprint);
		Assert.True (main.FPSControls.activeSelf);
		Assert.False (zone.gameObject.activeSelf);
		// 500 is the yaw of a zone placed at the default n = 50.
		Assert.Equal (500, look.rotationX);
		Assert.False (look.enabled);
		Engine.Frame ();
		Assert.False (cameraControl.IsPlayerRotate);
		Assert.True (look.enabled);
		Assert.True (main.FPSPlayerForBackSwitch.GetComponent<FPSPlayer> ().zoomed);
	}

	[Theory]
	[InlineData ("EnterBasement", "PlayerBaseEnterPosition", "Basement", "PentagonCity", false)]
	[InlineData ("LeaveBasement", "PlayerBasementExitPosition", "PentagonCity", "Basement", true)]
	[InlineData ("GetInHQ", "PlayerHQEnterPosition", "HQ", "PentagonCity", false)]
	[InlineData ("GetOutHQ", "PlayerHQExitPosition", "PentagonCity", "HQ", true)]
	[InlineData ("GetInWareHouse", "PlayerWareHouseEnterPosition", "WareHouseInterior", "PentagonCity", true)]
	public void ZoneMovesThePlayerToItsAreaUnderTheFade (string tag, string marker, string areaOn, string areaOff, bool hummerShown) {
		Level ();
		// Each area starts in the state opposite to the one expected, so the asserts show the
		// switch happen.
		Field (areaOff).SetActive (true);
		Field (areaOn).SetActive (false);
		Collider zone = Enter (tag);
		Assert.Equal (1, main.ParkingCounter);
		Assert.False (zone.gameObject.activeSelf);
		Assert.Equal (0, zone.transform.childCount);
		Assert.True (cameraControl.IsPlayerRotate);
		// 0.98 s is 49 frames; at 0.02 per frame the fade has reached 0.98, just short of the
		// move, and the 50th frame completes it.
		Engine.Run (0.98f);
		Assert.NotEqual (Field (marker).transform.position, main.FPSPlayerForBackSwitch.transform.position);
		Engine.Run (0.02f);
		Assert.Equal (1, Darkness ());
		Assert.Equal (Field (marker).transform.position, main.FPSPlayerForBackSwitch.transform.position);
		// For example, BaseEnter at n = 1 gives a look yaw of 10.
		Assert.Equal (Field (marker).transform.localEulerAngles.y, look.rotationX);
		Assert.True (Field (areaOn).activeSelf);
		Assert.False (Field (areaOff).activeSelf);
		Assert.Equal (main.PentagonCity.activeSelf, main.PentagonTraffic.activeSelf);
		// At a fade speed of 1 per second, the fade back from full dark to 0 takes 1 s of these 3.
		Engine.Run (3);
		Assert.False (cameraControl.IsPlayerRotate);
		Assert.Equal (hummerShown, main.HummerModel.activeSelf);
		Assert.Equal (0, Darkness ());
	}

	[Fact]
	public void WareHouseIsEnteredInCoverAndSprintReturnsAfterTheFadeIn () {
		Level ();
		Enter ("GetInWareHouse");
		Engine.Run (2);
		Assert.True (main.FPSPlayerForBackSwitch.GetComponent<FPSPlayer> ().IsCover);
		Assert.True (StaticVariables.IsWithInWareHouse);
		Assert.False (main.FPSControls.activeSelf);
		Assert.False (main.CommonControlsFPS.activeSelf);
		// Sprint is off at 3.98 s after entry and on at 4.00 s, that is after frame 200.
		Engine.Run (1.98f);
		Assert.False (walker.IsAutoSprint);
		Engine.Run (0.02f);
		Assert.True (walker.IsAutoSprint);
	}

	[Theory]
	[InlineData ("LeaveBasement", 3, 3)]
	[InlineData ("GetOutHQ", 4, 4)]
	[InlineData ("GetOutHQ", 3, 0)]
	public void HummerIsParkedForTheLevel (string tag, int levelId, int parkedAt) {
		Level (levelId);
		main.HummerModel.SetActive (false);
		Vector3 before = main.HummerModel.transform.position;
		Enter (tag);
		Engine.Run (3);
		Assert.Equal (parkedAt > 0, main.HummerModel.activeSelf);
		// On level 3, LeaveBasement parks the Hummer at spot 3, (103, 0, 103); on level 3,
		// GetOutHQ leaves it hidden at (6, 0, 6).
		Assert.Equal (parkedAt > 0 ? main.HummerPositions [parkedAt - 1].transform.position : before, main.HummerModel.transform.position);
	}

	[Theory]
	[InlineData ("GetInHummer", "HummerModel", "PlayerHummer")]
	[InlineData ("GetInTruck", "Model_Truck", "Player_Truck")]
	public void GettingInSwapsTheModelForTheDrivableVehicle (string tag, string model, string vehicle) {
		Level ();
		Enter (tag);
		Assert.True (main.FPSPlayerForBackSwitch.GetComponent<Rigidbody> ().isKinematic);
		Assert.Equal (1, main.ParkingCounter);
		Engine.Run (1);
		Assert.False (Field (model).activeSelf);
		Assert.True (Field (vehicle).activeSelf);
		// The drivable vehicle takes the parked model's pose exactly.
		Assert.Equal (Field (model).transform.rotation, Field (vehicle).transform.rotation);
		Assert.Equal (Field (model).transform.position, Field (vehicle).transform.position);
		Assert.True (main.RccMainCamera.activeSelf);
		Assert.True (main.FPSPlayerForBackSwitch.activeSelf);
		Engine.Run (1);
		Assert.False (main.FPSPlayerForBackSwitch.activeSelf);
		Assert.False (main.FPSCamera.activeSelf);
		Engine.Run (1);
		Assert.Equal (0, Darkness ());
	}

	[Theory]
	[InlineData (2, true)]
	[InlineData (3, false)]
	public void InstructionsPlaceThePlayerAndMoveTheBossOnLevelTwoOnly (int levelId, bool bossMoves) {
		Level (levelId);
		// Reset here because the static keeps its value from earlier tests.
		StaticVariables.IsBossMove = false;
		// At n = 9 the zone sits at (9, 0, 9) with a yaw of 90, which the player should take.
		Collider zone = Enter ("TakingInstructions", 9);
		Engine.Run (1);
		Assert.Equal (zone.transform.position, main.FPSPlayerForBackSwitch.transform.position);
		Assert.Equal (90, look.rotationX);
		Engine.Run (1);
		Assert.Equal (bossMoves, StaticVariables.IsBossMove);
	}

	[Fact]
	public void ReportBossFadesWithoutCountingAndShowObjectiveSetsTheObjective () {
		Level ();
		Enter ("ReportBoss");
		Engine.Run (2);
		Assert.Equal (1, Darkness ());
		Engine.Run (1);
		Assert.Equal (0, Darkness ());
		Enter ("ShowObjective");
		// Neither ReportBoss nor ShowObjective adds to the counter.
		Assert.Equal (0, main.ParkingCounter);
		Assert.Equal ("Now Pick The Bat First To Start The Training...", main.ObjectiveText.text);
		Assert.True (main.ObjectivePanelFPS.activeSelf);
		Assert.Equal ("Pick Bat", main.LiveObjText.text);
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void ObjectiveTextsShowAtOnceAndTheLiveObjectiveAndPanelAfterWait (bool isFPS) {
		Level ();
		// Added after the first frame of Level, so its Start runs in the Frame below, and Wait is
		// counted from that frame.
		TextHandler texts = new GameObject ("TextHandler").AddComponent<TextHandler> ();
		texts.ObjectiveTextFPS = "Reach the HQ";
		texts.ObjectiveTextRCC = "Drive to the HQ";
		texts.LiveObjText = "HQ";
		texts.IsFPS = isFPS;
		texts.Wait = 2;
		Engine.Frame ();
		Assert.Equal ("Reach the HQ", main.ObjectiveText.text);
		Assert.Equal ("Drive to the HQ", main.ObjectiveTextRcc.text);
		// 99 frames bring the time to 1.98 s after Start; the 100th frame reaches 2 s, and only
		// then do the live text and the panel appear.
		Engine.Run (1.98f);
		Assert.Null (main.LiveObjText.text);
		Assert.False (main.ObjectivePanelFPS.activeSelf || main.ObjectivePanelRcc.activeSelf);
		Engine.Frame ();
		Assert.Equal ("HQ", main.LiveObjText.text);
		Assert.Equal (isFPS, main.ObjectivePanelFPS.activeSelf);
		Assert.Equal (!isFPS, main.ObjectivePanelRcc.activeSelf);
	}

	[Fact]
	public void FaderDarkensOverASecondAndClearsAgain () {
		SceneManager.LoadScene ("Fade");
		Fading fade = Scene.Wire (new GameObject ("Fade").AddComponent<Fading> ());
		fade.BeginFade (1);
		// 25 frames at 0.02 each raise alpha from 0 to 0.5; the next second is clamped at 1, and
		// two seconds back are clamped at 0.
		Engine.Run (0.5f);
		Assert.Equal (0.5f, fade.FadeImage.color.a, 0.001f);
		Engine.Run (1);
		Assert.Equal (1, fade.FadeImage.color.a);
		fade.BeginFade (-1);
		Engine.Run (2);
		Assert.Equal (0, fade.FadeImage.color.a);
	}
}
