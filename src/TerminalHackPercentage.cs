/*
 * Sets the title for the 1-based current level and shows the image's fill amount as a rounded-up
 * percentage, e.g. 0.423 becomes 43.
 */
using UnityEngine;
using UnityEngine.UI;
public class TerminalHackPercentage : MonoBehaviour {

	public Image Fillamountimage;
	public Text Title;
	public Text percentage;
	public string[] TitleTexts;

	void Start (){
		Title.text = TitleTexts [StaticVariables.levelId - 1];
	}

	void Update() {
		percentage.text = Mathf.CeilToInt (Fillamountimage.fillAmount * 100).ToString ();
	}

}
