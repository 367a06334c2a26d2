// Stand-in for the ads service: it only records that it was initialized and shows no ads.
public class Advertisements {
	public static readonly Advertisements Instance = new Advertisements ();
	public bool initialized;

	public void Initialize () {
		initialized = true;
	}
}
