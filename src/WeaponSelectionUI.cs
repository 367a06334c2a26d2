/*
 * Next and Previous step a counter through Weapons, mirror it into StaticVariables.WeaponId, and
 * show or hide the lock UI from a per-weapon PlayerPrefs flag. Update and FixedUpdate read
 * WeaponId each frame to show the price and ease the stat sliders toward that weapon's
 * WeaponStats. Buying takes two steps: a cash check that opens a confirm or not-enough-cash popup,
 * then the purchase itself. Popups hide the Play, Pause and video buttons, and their OK or cancel
 * handlers restore them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Per-weapon stats indexed by WeaponId, each limited to 0 to 100 in the Inspector.
/// </summary>
[Serializable]
public class WeaponStats
{
	public string Name;
	[Range (0,100)]
	public float Damage;
	[Range (0,100)]
	public float Accuracy;
	[Range (0,100)]
	public float Range;


	void Start () {
		
	}
	
	void Update ()
    {
		
	}
}



public class WeaponSelectionUI : MonoBehaviour {
	public GameObject Next;
	public GameObject Previous;
	public GameObject[] Weapons;
	public int[] WeaponPrices;
	public GameObject WeaponLockedInst;
	public GameObject LevelWeapons;
	public GameObject Lock;
	public GameObject PriceTag;
	public GameObject UnlockButton;
	public GameObject NotEnoughCashInst;
	public GameObject BuyConfirmInst;
	public GameObject WeaponBoughtInst;
	public GameObject PlayButton;
	public GameObject PauseButton;
	public GameObject UpperWatchVideoButton;
	public GameObject Loading;
	public Slider Damage;
	public Slider Accuracy;
	public Slider Range;
	public Text Name;
	public Text Price;
	public WeaponStats[] weapon_Stats;

	/// <summary>
	/// Index of the weapon shown; the Next and Previous handlers keep WeaponId equal to it.
	/// </summary>
	int counter;
	void Start () {
		Time.timeScale = 1;
		// On a fresh screen counter is 0, so Previous is hidden and WeaponId reset to the first
		// weapon.
		if (counter == 0) {
			Previous.SetActive (false);
			StaticVariables.WeaponId = 0;
		}
		Debug.Log (counter);
	}
	
	// Update is called once per frame
	void Update () {
		// The price is cached in WeaponPrice for the cash check in BuyButtonInitialPressed.
		Price.text = "PRICE: " + WeaponPrices [StaticVariables.WeaponId]+ " $";
		StaticVariables.WeaponPrice =  WeaponPrices [StaticVariables.WeaponId];
	}

	void FixedUpdate(){
		// Each step covers 3 times deltaTime of the remaining gap, e.g. with a fixed step of 0.02
		// a slider at 0 heading to 50 reaches 3, so sliders ease rather than jump.
		Damage.value = Mathf.Lerp (Damage.value, weapon_Stats [StaticVariables.WeaponId].Damage, Time.deltaTime * 3f);
		Accuracy.value = Mathf.Lerp (Accuracy.value, weapon_Stats [StaticVariables.WeaponId].Accuracy, Time.deltaTime * 3f);
		Range.value = Mathf.Lerp (Range.value, weapon_Stats [StaticVariables.WeaponId].Range, Time.deltaTime * 3f);
		Name.text = weapon_Stats [StaticVariables.WeaponId].Name;
	}

	public void NextButtonPressed(){
		Debug.Log ("InsideNext");
		Weapons [counter].SetActive (false);
		counter++;
		StaticVariables.WeaponId = counter;
		Debug.Log ("Weapon ID : " + StaticVariables.WeaponId);
		// Next is hidden at the last index below, which keeps counter in range while the buttons
		// are the only callers.
		Weapons [counter].SetActive (true);
		Previous.SetActive (true);
		// Only the selected index acts: a flag of 1 under WeaponPrefs plus the index means owned
		// and hides the lock UI; any other value, including a missing key's 0, shows it.
		for (int i = 0; i < Weapons.Length; i++) {
			if (i == StaticVariables.WeaponId) {
				if (PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + i) == 1) {
					Lock.SetActive (false);
					PriceTag.SetActive (false);
					UnlockButton.SetActive (false);
				} else {
					Lock.SetActive (true);
					PriceTag.SetActive (true);
					UnlockButton.SetActive (true);
				}
			}
		}

		if (counter == Weapons.Length - 1) {
			Next.SetActive (false);
		}
	}

	/// <summary>
	/// Mirrors NextButtonPressed going back; Previous is hidden at index 0.
	/// </summary>
	public void PreviousButtonPressed(){
		Weapons [counter].SetActive (false);
		counter--;
		StaticVariables.WeaponId = counter;
		Debug.Log ("Weapon ID : " + StaticVariables.WeaponId);
		Weapons [counter].SetActive (true);
		Next.SetActive (true);
		for (int i = 0; i < Weapons.Length; i++) {
			if (i == StaticVariables.WeaponId) {
				if (PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + i) == 1) {
					Lock.SetActive (false);
					PriceTag.SetActive (false);
					UnlockButton.SetActive (false);
				} else {
					Lock.SetActive (true);
					PriceTag.SetActive (true);
					UnlockButton.SetActive (true);
				}
			}
		}

		if (counter == 0) {
			Previous.SetActive (false);
			Next.SetActive (true);
		}
	}

	/// <summary>
	/// Loads LevelSelection only if the selected weapon is owned; otherwise shows the locked popup.
	/// </summary>
	public void PlayButtonPressed(){
		for (int i = 0; i < Weapons.Length; i++) {
			if (i == StaticVariables.WeaponId) {
				if (PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + i) == 1) {
					LevelWeapons.SetActive (false);
					Loading.SetActive (true);
					SceneManager.LoadScene ("LevelSelection");
				} else {
					PlayButton.SetActive (false);
					PauseButton.SetActive (false);
					UpperWatchVideoButton.SetActive (false);
					WeaponLockedInst.SetActive (true);
				}
			}
		}
		Debug.Log ("Weapon ID in Level Selection : " + StaticVariables.WeaponId);
	}

	public void OkButtonCharLockedInstPressed(){
		PlayButton.SetActive (true);
		PauseButton.SetActive (true);
		UpperWatchVideoButton.SetActive (true);
		WeaponLockedInst.SetActive (false);
	}

	
	public void BackButtonPressed(){
		LevelWeapons.SetActive (false);
		Loading.SetActive (true);
		SceneManager.LoadScene ("MainMenu");
	}

	/// <summary>
	/// Refreshes the lock UI for the current WeaponId, called after a purchase.
	/// </summary>
	public void ClearUnlockButtons(){
		for (int i = 0; i < Weapons.Length; i++) {
			if (i == StaticVariables.WeaponId) {
				if (PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + i) == 1) {
					Lock.SetActive (false);
					PriceTag.SetActive (false);
					UnlockButton.SetActive (false);
				} else {
					Lock.SetActive (true);
					PriceTag.SetActive (true);
					UnlockButton.SetActive (true);
				}
			}
		}
	}

	public void BuyButtonInitialPressed(){
		// E.g. cash 500 against price 300 opens the confirm popup, while cash 200 opens the
		// not-enough-cash popup.
		if (PlayerPrefs.GetInt (StaticVariables.Cash) >= StaticVariables.WeaponPrice) {
			PlayButton.SetActive (false);
			PauseButton.SetActive (false);
			UpperWatchVideoButton.SetActive (false);
			BuyConfirmInst.SetActive(true);
		} else {
			PlayButton.SetActive (false);
			PauseButton.SetActive (false);
			UpperWatchVideoButton.SetActive (false);
			NotEnoughCashInst.SetActive(true);
			BuyConfirmInst.SetActive(false);
		}
	}

	public void BuyConfirmInst_CanclePressed(){
		PlayButton.SetActive (true);
		PauseButton.SetActive (true);
		UpperWatchVideoButton.SetActive (true);
		BuyConfirmInst.SetActive (false);
	}

	public void BuyButtonPressed(){
		for (int i = 0; i < Weapons.Length; i++) {
			// Charges only while the flag is 0, so a repeat press after buying costs nothing; e.g.
			// cash 500 and price 300 leave 200 and set the flag to 1.
			if (i == StaticVariables.WeaponId && PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + i) == 0) {
				// Cash is not checked here; this is reached through the confirm popup, which opens
				// only when cash covers the price.
				PlayerPrefs.SetInt (StaticVariables.Cash, PlayerPrefs.GetInt (StaticVariables.Cash) - StaticVariables.WeaponPrice);
				Debug.Log ("Player Cash : " + PlayerPrefs.GetInt (StaticVariables.Cash));
				PlayerPrefs.SetInt (StaticVariables.WeaponPrefs + i, 1);
				ClearUnlockButtons ();
				BuyConfirmInst.SetActive (false);
				WeaponBoughtInst.SetActive (true);
				Debug.Log ("Index at weapon prefs" + i + " : " + PlayerPrefs.GetInt (StaticVariables.WeaponPrefs + i));
			}
		}
	}

	/// <summary>
	/// Closes both purchase popups and restores the hidden buttons.
	/// </summary>
	public void NotEnoughCashInstOkPressed(){
		PlayButton.SetActive (true);
		PauseButton.SetActive (true);
		UpperWatchVideoButton.SetActive (true);
		NotEnoughCashInst.SetActive (false);
		BuyConfirmInst.SetActive (false);
	}

	public void WeaponBoughtInstOkPressed(){
		PlayButton.SetActive (true);
		PauseButton.SetActive (true);
		UpperWatchVideoButton.SetActive (true);
		WeaponBoughtInst.SetActive (false);
	}
}
