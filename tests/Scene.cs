using System.Linq;
using System.Reflection;
using UnityEngine;

static class Scene {
	// Links every unset public GameObject or component field to a new object named after it, as
	// the editor would; the objects named in hidden start inactive.
	public static T Wire<T> (T script, params string[] hidden) where T : Component {
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			if (f.GetValue (script) != null || !(f.FieldType == typeof (GameObject) || f.FieldType.IsSubclassOf (typeof (Component))))
				continue;
			GameObject g = new GameObject (f.Name);
			g.SetActive (!hidden.Contains (f.Name));
			f.SetValue (script, f.FieldType == typeof (GameObject) ? g
				: typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (f.FieldType).Invoke (g, null));
		}
		return script;
	}
}
