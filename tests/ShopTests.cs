/*
 * Tests of the weapon shop screen, driven by calling its button handlers directly. Shop loads the
 * scene, builds a WeaponSelectionUI with three weapons, their prices and stats, lets Scene.Wire
 * create its remaining fields, seeds cash and ownership in PlayerPrefs and runs one frame. Each
 * test then presses buttons and checks which objects are active, what PlayerPrefs hold and which
 * scene is active. ControlsShown and LockShown collapse groups of objects that must toggle
 * together into one bool.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShopTests {
	// Weapon 0 and 2 are owned, weapon 1 is not.
	static WeaponSelectionUI Shop (int cash = 0) {
		SceneManager.LoadScene ("WeaponSelection");
		WeaponSelectionUI ui = new GameObject ("WeaponSelectionUI").AddComponent<WeaponSelectionUI> ();
		ui.Weapons = new[] { new GameObject ("Pistol"), new GameObject ("Rifle"), new GameObject ("Sniper") };
		ui.Weapons [1].SetActive (false);
		ui.Weapons [2].SetActive (false);
		ui.WeaponPrices = new[] { 0, 500, 2000 };
		ui.weapon_Stats = new[] {
			new WeaponStats { Name = "Pistol", Damage = 20, Accuracy = 40, Range = 10 },
			new WeaponStats { Name = "Rifle", Damage = 60, Accuracy = 70, Range = 50 },
			new WeaponStats { Name = "Sniper", Damage = 90, Accuracy = 95, Range = 100 }
		};
		// The listed objects start inactive, so every notice panel, the lock group and the loading
		// screen begin hidden, while other unset fields get active new objects.
		Scene.Wire (ui, "Lock", "PriceTag", "UnlockButton", "WeaponLockedInst", "NotEnoughCashInst", "BuyConfirmInst", "WeaponBoughtInst", "Loading");
		PlayerPrefs.SetInt (StaticVariables.Cash, cash);
		// Ownership is keyed by WeaponPrefs plus the weapon index, with 1 meaning owned.
		for (int i = 0; i < 3; i++)
			PlayerPrefs.SetInt (StaticVariables.WeaponPrefs + i, i == 1 ? 0 : 1);
		Engine.Frame ();
		return ui;
	}

	/// <summary>
	/// Asserts that the play, pause and upper video buttons share one active state, so a test can
	/// check a single bool.
	/// </summary>
	static bool ControlsShown (WeaponSelectionUI ui) {
		Assert.Equal (ui.PlayButton.activeSelf, ui.PauseButton.activeSelf);
		Assert.Equal (ui.PlayButton.activeSelf, ui.UpperWatchVideoButton.activeSelf);
		return ui.PlayButton.activeSelf;
	}

	/// <summary>
	/// The same check for the lock, price tag and unlock button.
	/// </summary>
	static bool LockShown (WeaponSelectionUI ui) {
		Assert.Equal (ui.Lock.activeSelf, ui.PriceTag.activeSelf);
		Assert.Equal (ui.Lock.activeSelf, ui.UnlockButton.activeSelf);
		return ui.Lock.activeSelf;
	}

	[Fact]
	public void NextShowsTheNextWeaponWithItsLockPriceAndStats () {
		WeaponSelectionUI ui = Shop ();
		Assert.False (ui.Previous.activeSelf);
		ui.NextButtonPressed ();
		Assert.False (ui.Weapons [0].activeSelf);
		Assert.True (ui.Weapons [1].activeSelf);
		Assert.True (ui.Previous.activeSelf);
		Assert.True (LockShown (ui));
		// Price, stats and name are read only after Engine.Run (3), so the test does not require
		// NextButtonPressed itself to set them.
		Engine.Run (3);
		Assert.Equal ("PRICE: 500 $", ui.Price.text);
		Assert.Equal (500, StaticVariables.WeaponPrice);
		Assert.Equal (60, ui.Damage.value, 0.1);
		Assert.Equal (70, ui.Accuracy.value, 0.1);
		Assert.Equal (50, ui.Range.value, 0.1);
		Assert.Equal ("Rifle", ui.Name.text);
	}

	[Fact]
	public void NextHidesAtTheLastWeaponAndPreviousAtTheFirst () {
		WeaponSelectionUI ui = Shop ();
		ui.NextButtonPressed ();
		ui.NextButtonPressed ();
		Assert.True (ui.Weapons [2].activeSelf);
		Assert.False (ui.Next.activeSelf);
		Assert.False (LockShown (ui));
		ui.PreviousButtonPressed ();
		Assert.True (ui.Next.activeSelf);
		Assert.True (LockShown (ui));
		ui.PreviousButtonPressed ();
		Assert.True (ui.Weapons [0].activeSelf);
		Assert.False (ui.Weapons [1].activeSelf);
		Assert.False (ui.Previous.activeSelf);
		Assert.Equal (0, StaticVariables.WeaponId);
	}

	[Fact]
	public void BuyingChargesThePriceOnceAndUnlocksTheWeapon () {
		// Cash of 600 against the rifle's price of 500 should leave 100 after one purchase.
		WeaponSelectionUI ui = Shop (600);
		ui.NextButtonPressed ();
		Engine.Frame ();
		ui.BuyButtonInitialPressed ();
		Assert.True (ui.BuyConfirmInst.activeSelf);
		Assert.False (ControlsShown (ui));
		ui.BuyButtonPressed ();
		// The second confirm press must charge nothing, so cash stays at 100 rather than going
		// negative.
		ui.BuyButtonPressed ();
		Assert.Equal (100, PlayerPrefs.GetInt (StaticVariables.Cash));
		Assert.Equal (1, PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + 1));
		Assert.False (LockShown (ui));
		Assert.False (ui.BuyConfirmInst.activeSelf);
		Assert.True (ui.WeaponBoughtInst.activeSelf);
		ui.WeaponBoughtInstOkPressed ();
		Assert.True (ControlsShown (ui));
		Assert.False (ui.WeaponBoughtInst.activeSelf);
	}

	[Fact]
	public void TooLittleCashShowsTheNoticeAndCancelBringsTheControlsBack () {
		// 499 is one below the rifle's 500, which must be refused.
		WeaponSelectionUI ui = Shop (499);
		ui.NextButtonPressed ();
		Engine.Frame ();
		ui.BuyButtonInitialPressed ();
		Assert.True (ui.NotEnoughCashInst.activeSelf);
		Assert.False (ui.BuyConfirmInst.activeSelf);
		Assert.False (ControlsShown (ui));
		ui.NotEnoughCashInstOkPressed ();
		Assert.True (ControlsShown (ui));
		Assert.False (ui.NotEnoughCashInst.activeSelf);
		// Raising cash to exactly 500 shows that a price equal to the cash is accepted.
		PlayerPrefs.SetInt (StaticVariables.Cash, 500);
		ui.BuyButtonInitialPressed ();
		Assert.True (ui.BuyConfirmInst.activeSelf);
		ui.BuyConfirmInst_CanclePressed ();
		Assert.True (ControlsShown (ui));
		Assert.False (ui.BuyConfirmInst.activeSelf);
		// Cancelling the confirmation charges nothing.
		Assert.Equal (500, PlayerPrefs.GetInt (StaticVariables.Cash));
	}

	[Fact]
	public void PlayLoadsLevelSelectionOnlyWithAnOwnedWeaponAndBackLoadsMainMenu () {
		WeaponSelectionUI ui = Shop ();
		ui.NextButtonPressed ();
		// Weapon 1 is not owned, so Play must stay in WeaponSelection and show the locked notice
		// instead.
		ui.PlayButtonPressed ();
		Assert.Equal ("WeaponSelection", SceneManager.GetActiveScene ().name);
		Assert.True (ui.WeaponLockedInst.activeSelf);
		Assert.False (ControlsShown (ui));
		ui.OkButtonCharLockedInstPressed ();
		Assert.True (ControlsShown (ui));
		Assert.False (ui.WeaponLockedInst.activeSelf);
		ui.PreviousButtonPressed ();
		ui.PlayButtonPressed ();
		Assert.True (ui.Loading.activeSelf);
		Assert.Equal ("LevelSelection", SceneManager.GetActiveScene ().name);
		// A fresh Shop reloads the shop scene, since the previous step left LevelSelection active.
		ui = Shop ();
		ui.BackButtonPressed ();
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}
}
