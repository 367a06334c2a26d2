using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The game keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SplashTests {
	[Fact]
	public void SplashLoadsMainMenuAfterThreeSeconds () {
		SceneManager.LoadScene ("Splash");
		Time.timeScale = 0;
		new GameObject ("Splash").AddComponent<SplashScene> ();
		// The first frame starts the splash, which sets the time scale back to 1.
		Engine.Frame ();
		Assert.True (Advertisements.Instance.initialized);
		Assert.Equal (1, Time.timeScale);
		Engine.Run (2.9f, 0.1f);
		Assert.Equal ("Splash", SceneManager.GetActiveScene ().name);
		Engine.Run (0.1f, 0.1f);
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}
}
