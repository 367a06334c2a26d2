using UnityEngine;
using UnityEngine.UI;

public class ChangeAnimation : MonoBehaviour {

	public Animator _anim;
	public Toggle rootMotionToggle;
	private Vector3 resetPos;
	// Use this for initialization
	void Start () {
		// Store the start position so toggling root motion can put the model back.
		resetPos = _anim.transform.position;
		_anim.applyRootMotion = rootMotionToggle.isOn;
	}
	
	public void OnClick(string param)
	{
		_anim.SetTrigger (param);
	}

	//Turn the rootMotion of the animator on and off
	public void OnToggle(bool val)
	{
		_anim.applyRootMotion = val;
		// Root motion may have moved the model, so it returns to its start position.
		_anim.transform.position = resetPos;
	}
}
