// The start: plays Unity's part for the game's scenes. Each scene is built in code as its scene
// file would hold it, the public fields are set as the editor would, and the frame loop runs while
// a player's clicks and zone entries are fed in.
using System;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program {
	/// <summary>
	/// A new GameObject joins the frame loop's object list at once, but while inactive its
	/// behaviours get no Start, Update or coroutine steps, and FindGameObjectWithTag passes over
	/// it.
	/// </summary>
	static GameObject Obj (string name, bool active = true) {
		GameObject g = new GameObject (name);
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Each component gets a fresh object of its own, named after it, so nothing in the scene
	/// shares an object unless it is parented on purpose.
	/// </summary>
	static T Ui<T> (string name) where T : Component, new() {
		return new GameObject (name).AddComponent<T> ();
	}

	// The player walks into a zone: tagged, with a collider and one child, as the level holds it.
	static void Enter (GameObject player, string tag) {
		// The zone is built at the moment of entry, after the scene's last frame, so it has no
		// Start before the player's trigger sees it.
		GameObject zone = Obj (tag);
		zone.tag = tag;
		Obj ("Arrow").transform.SetParent (zone.transform);
		// No physics runs here, so entering is this direct call, made between frames; the collider
		// is added last, once the tag and the Arrow child are in place.
		player.GetComponent<FPSPlayerTrigger> ().OnTriggerEnter (zone.AddComponent<Collider> ());
	}

	static void Show (string step, string what) {
		// The scene name comes from the last LoadScene, and the step is padded to 22 columns so
		// the printed values line up.
		Console.WriteLine ("[" + SceneManager.GetActiveScene ().name + "] " + step.PadRight (22) + what);
	}

	static void Main () {
		// Splash
		SceneManager.LoadScene ("Splash");
		new GameObject ("Splash").AddComponent<SplashScene> ();
		// With the default step of 0.02 s, Run(1) is Math.Round(1 / 0.02) = 50 frames; the first
		// of them calls Start on the splash.
		Engine.Run (1);
		Show ("after 1 s", "ads initialized: " + Advertisements.Instance.initialized);
		// A further 105 frames, which brings the game clock to 3.1 s.
		Engine.Run (2.1f);
		Show ("after 3.1 s", "scene loaded");

		// Weapon shop, with 1000 $ saved and the pistol owned
		SceneManager.LoadScene ("WeaponSelection");
		PlayerPrefs.SetInt (StaticVariables.Cash, 1000);
		PlayerPrefs.SetInt (StaticVariables.WeaponPrefs + 0, 1);
		WeaponSelectionUI shop = Ui<WeaponSelectionUI> ("WeaponSelectionUI");
		// Weapons, WeaponPrices and weapon_Stats are indexed alike, so the Rifle is index 1 at 800
		// $, which the 1000 $ saved can cover.
		shop.Weapons = new[] { Obj ("Pistol"), Obj ("Rifle", false) };
		shop.Weapons [0].AddComponent<TireRotation> ().Gun0 = true;
		shop.WeaponPrices = new[] { 0, 800 };
		shop.weapon_Stats = new[] {
			new WeaponStats { Name = "Pistol", Damage = 20, Accuracy = 60, Range = 25 },
			new WeaponStats { Name = "Rifle", Damage = 65, Accuracy = 75, Range = 70 }
		};
		shop.Next = Obj ("Next");
		shop.Previous = Obj ("Previous");
		shop.LevelWeapons = Obj ("LevelWeapons");
		shop.PlayButton = Obj ("Play");
		shop.PauseButton = Obj ("Pause");
		shop.UpperWatchVideoButton = Obj ("WatchVideo");
		// The lock, the price tag and every popup start hidden, as the scene holds them.
		shop.Lock = Obj ("Lock", false);
		shop.PriceTag = Obj ("PriceTag", false);
		shop.UnlockButton = Obj ("Unlock", false);
		shop.WeaponLockedInst = Obj ("WeaponLocked", false);
		shop.NotEnoughCashInst = Obj ("NotEnoughCash", false);
		shop.BuyConfirmInst = Obj ("BuyConfirm", false);
		shop.WeaponBoughtInst = Obj ("WeaponBought", false);
		shop.Loading = Obj ("Loading", false);
		shop.Damage = Ui<Slider> ("Damage");
		shop.Accuracy = Ui<Slider> ("Accuracy");
		shop.Range = Ui<Slider> ("Range");
		shop.Name = Ui<Text> ("Name");
		shop.Price = Ui<Text> ("Price");
		// The soldier preview beside the rack: its gender spots and its animation buttons.
		GameObject spots = Obj ("GenderSpots");
		// The children are added in order, so FemaleSpot is child 0 and MaleSpot child 1, and both
		// exist before SetAtRightGender is added.
		Obj ("FemaleSpot").transform.SetParent (spots.transform);
		Obj ("MaleSpot").transform.SetParent (spots.transform);
		spots.AddComponent<SetAtRightGender> ();
		ChangeAnimation preview = Ui<ChangeAnimation> ("AnimationPreview");
		// The stub Animator only records the last trigger, which the "preview Salute" line prints.
		preview._anim = Ui<Animator> ("Soldier");
		preview.rootMotionToggle = Ui<Toggle> ("RootMotion");
		// The first frame calls Start on the shop, the pistol's TireRotation, the gender spots and
		// the preview; the other 49 frames let Update run.
		Engine.Run (1);
		Show ("opened", shop.Name.text + ", " + shop.Price.text + ", pistol turned " + shop.Weapons [0].transform.localEulerAngles.x);
		shop.NextButtonPressed ();
		Engine.Run (1);
		// ToString("0") rounds the damage slider to a whole number.
		Show ("Next", shop.Name.text + ", " + shop.Price.text + ", locked: " + shop.Lock.activeSelf + ", damage bar " + shop.Damage.value.ToString ("0"));
		shop.BuyButtonInitialPressed ();
		Show ("Buy", "confirmation shown: " + shop.BuyConfirmInst.activeSelf);
		shop.BuyButtonPressed ();
		Show ("confirm", "cash " + PlayerPrefs.GetInt (StaticVariables.Cash) + " $, locked: " + shop.Lock.activeSelf);
		shop.WeaponBoughtInstOkPressed ();
		// OnClick is called directly, as a UI button would call it.
		preview.OnClick ("Salute");
		Show ("preview Salute", "animator trigger: " + preview._anim.trigger);
		shop.PlayButtonPressed ();
		Show ("Play", "loading shown: " + shop.Loading.activeSelf);

		// Level 1: the player in the city, the basement below, the Hummer parked outside
		SceneManager.LoadScene ("Level1");
		// Set before any level script's Start; with levelId 1 the Hummer's spot is
		// HummerPositions[0], at (50, 0, 24).
		StaticVariables.levelId = 1;
		GameObject gc = Obj ("GameController");
		// Without this tag the scripts could not find the controller by FindGameObjectWithTag.
		gc.tag = "GameController";
		GameController main = gc.AddComponent<GameController> ();
		main.Fade = Ui<Fading> ("Fade");
		main.Fade.FadeImage = Ui<Image> ("FadeImage");
		main.FPSCamera = Obj ("FPSCamera");
		main.FPSCamera.AddComponent<SmoothMouseLook> ();
		// Parented to FPSCamera, so the weapon camera leaves the hierarchy whenever the FPS camera
		// is switched off.
		Ui<CameraControl> ("WeaponCamera").transform.SetParent (main.FPSCamera.transform);
		GameObject player = main.FPSPlayerForBackSwitch = Obj ("Player");
		player.AddComponent<Rigidbody> ();
		player.AddComponent<FPSRigidBodyWalker> ();
		player.AddComponent<FPSPlayer> ();
		player.AddComponent<FPSPlayerTrigger> ();
		main.FPSControls = Obj ("FPSControls");
		main.CommonControlsFPS = Obj ("CommonControlsFPS");
		// The RCC camera, the basement and the drivable Hummer all start inactive; the scripts
		// switch them on later.
		main.RccMainCamera = Obj ("RccMainCamera", false);
		main.PentagonCity = Obj ("PentagonCity");
		main.PentagonTraffic = Obj ("PentagonTraffic");
		main.Basement = Obj ("Basement", false);
		main.PlayerBaseEnterPosition = Obj ("BasementEntry");
		main.PlayerBaseEnterPosition.transform.position = new Vector3 (40, -6, 12);
		main.PlayerBasementExitPosition = Obj ("BasementExit");
		main.PlayerBasementExitPosition.transform.position = new Vector3 (44, 0, 20);
		main.HummerPositions = new[] { Obj ("HummerSpot1") };
		main.HummerPositions [0].transform.position = new Vector3 (50, 0, 24);
		main.HummerModel = Obj ("HummerModel");
		main.PlayerHummer = Obj ("PlayerHummer", false);
		main.ObjectiveText = Ui<Text> ("ObjectiveText");
		main.ObjectiveTextRcc = Ui<Text> ("ObjectiveTextRcc");
		main.LiveObjText = Ui<Text> ("LiveObjText");
		main.ObjectivePanelFPS = Obj ("ObjectivePanelFPS", false);
		main.ObjectivePanelRcc = Obj ("ObjectivePanelRcc", false);
		TextHandler texts = Ui<TextHandler> ("TextHandler");
		texts.ObjectiveTextFPS = "Find the terminal in the basement";
		texts.ObjectiveTextRCC = "Drive the Hummer out";
		texts.LiveObjText = "Basement";
		texts.IsFPS = true;
		// A Wait of 1 s: LevelTests expect the objective texts at once, and the live objective and
		// the FPS panel only after Wait, so all three are set by the "started" line at 1.5 s.
		texts.Wait = 1;
		TerminalHackPercentage terminal = Ui<TerminalHackPercentage> ("Terminal");
		terminal.Fillamountimage = Ui<Image> ("HackFill");
		terminal.Fillamountimage.fillAmount = 0;
		terminal.Title = Ui<Text> ("Title");
		terminal.percentage = Ui<Text> ("Percentage");
		terminal.TitleTexts = new[] { "Basement Terminal" };
		SoldierAIEnable squad = Ui<SoldierAIEnable> ("Squad");
		GameObject soldier = Obj ("Soldier");
		soldier.transform.SetParent (squad.transform);
		// The three AddComponent calls run left to right, and then the assignments run right to
		// left, so AI, NPCAttack and CharacterDamage all end up disabled.
		soldier.AddComponent<AI> ().enabled = soldier.AddComponent<NPCAttack> ().enabled = soldier.AddComponent<CharacterDamage> ().enabled = false;
		squad.RadarItem = new[] { Obj ("RadarSoldier", false) };
		SprinklerAudio sprinkler = Ui<SprinklerAudio> ("Sprinkler");
		sprinkler.fadeSpeed = 1;
		sprinkler.audioStart = Ui<AudioSource> ("SprinklerStart");
		// The start clip lasts 0.5 s; PropTests expect the loop to start once the start clip's
		// length has passed.
		sprinkler.audioStart.clip = new AudioClip { length = 0.5f };
		sprinkler.audioLoop = Ui<AudioSource> ("SprinklerLoop");
		Engine.Run (1.5f);
		Show ("started", main.ObjectiveText.text + ", live: " + main.LiveObjText.text + ", panel: " + main.ObjectivePanelFPS.activeSelf);

		Enter (player, "EnterBasement");
		Engine.Run (1);
		// LevelTests expect full darkness and the player on the entry marker after 1 s, that is
		// 1.00 and (40, -6, 12).
		Show ("enter basement, 1 s", "dark " + main.Fade.FadeImage.color.a.ToString ("0.00") + ", player at " + player.transform.position);
		Engine.Run (2);
		Show ("enter basement, 3 s", "basement on: " + main.Basement.activeSelf + ", city on: " + main.PentagonCity.activeSelf + ", dark " + main.Fade.FadeImage.color.a.ToString ("0.00"));

		// 0.421 is 42.1 %, which PropTests expect to be shown rounded up, as 43.
		terminal.Fillamountimage.fillAmount = 0.421f;
		StaticVariables.IsPicked = true;
		// A single frame is enough for Update to read IsPicked and the fill.
		Engine.Frame ();
		Show ("hack, item picked", terminal.Title.text + " " + terminal.percentage.text + " %, squad AI on: "
			+ soldier.GetComponent<AI> ().enabled + ", radar: " + squad.RadarItem [0].activeSelf);
		// Press makes the button read as down in the frame after the current one, which is the
		// first frame of the Run below.
		CF2Input.Press (0);
		Engine.Run (1);
		Show ("sprinkler pressed", "loop playing: " + sprinkler.audioLoop.isPlaying + ", volume " + sprinkler.audioLoop.volume);
		CF2Input.Release (0);
		Engine.Run (0.5f);
		// PropTests show the loop volume falling by fadeSpeed per second after release, so with
		// fadeSpeed 1 half a second leaves about 0.50.
		Show ("sprinkler released", "volume " + sprinkler.audioLoop.volume.ToString ("0.00"));

		Enter (player, "LeaveBasement");
		Engine.Run (3);
		// LevelTests expect the player on the basement exit marker, (44, 0, 20).
		Show ("leave basement", "player at " + player.transform.position + ", Hummer at " + main.HummerModel.transform.position);
		Enter (player, "GetInHummer");
		Engine.Run (3);
		// EnterBasement, LeaveBasement and GetInHummer each count once in LevelTests, so the
		// counter should read 3; after 2 s the tests expect the walking player to be off and the
		// Hummer on.
		Show ("get in Hummer", "driving: " + main.PlayerHummer.activeSelf + ", FPS player on: " + player.activeSelf + ", zones passed " + main.ParkingCounter);
	}
}
