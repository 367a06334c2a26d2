// Stand-in for the FPS character kit's components: only the fields that the game's scripts set.
using UnityEngine;

public class FPSRigidBodyWalker : MonoBehaviour {
	public bool IsAutoSprint;
}

public class SmoothMouseLook : MonoBehaviour {
	public float rotationX;
}

public class CameraControl : MonoBehaviour {
	public bool IsPlayerRotate;
}

public class FPSPlayer : MonoBehaviour {
	public bool IsCover;
	public bool zoomed;
}

public class AI : MonoBehaviour {
}

public class NPCAttack : MonoBehaviour {
}

public class CharacterDamage : MonoBehaviour {
}
