/// <summary>
/// The game state that the scenes share, and the PlayerPrefs keys for cash and owned weapons.
/// </summary>
public class StaticVariables {
	public static bool IsPicked;
	public static bool AnimationON;
	public static bool IsWithInWareHouse;
	public static bool IsBossMove;
	// Levels count from 1.
	public static int levelId = 1;
	public static int WeaponId;
	public static int WeaponPrice;
	// A weapon's owned flag is kept under WeaponPrefs with its index appended.
	public static string WeaponPrefs = "WeaponPrefs";
	public static string Cash = "Cash";
}
