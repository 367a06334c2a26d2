using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades a black full-screen image: BeginFade(1) darkens it to opaque, BeginFade(-1) clears it.
/// </summary>
public class Fading : MonoBehaviour {
	public Image FadeImage;
	public float fadeSpeed = 1f;

	int fadeDir = -1;
	float alpha;

	void Update () {
		alpha = Mathf.Clamp01 (alpha + fadeDir * fadeSpeed * Time.deltaTime);
		FadeImage.color = new Color (0, 0, 0, alpha);
	}

	public void BeginFade (int direction) {
		fadeDir = direction;
	}
}
