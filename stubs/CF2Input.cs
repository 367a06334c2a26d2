// Stand-in for Control Freak 2's touch input (ControlFreak2.CF2Input): the host presses and
// releases a mouse button, and the script reads it during the one frame that follows.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2 {
	public static class CF2Input {
		static readonly Dictionary<int, int> downFrame = new Dictionary<int, int> ();
		static readonly Dictionary<int, int> upFrame = new Dictionary<int, int> ();

		public static void Press (int button) {
			downFrame [button] = Time.frameCount + 1;
		}

		public static void Release (int button) {
			upFrame [button] = Time.frameCount + 1;
		}

		public static bool GetMouseButtonDown (int button) {
			return downFrame.TryGetValue (button, out int frame) && frame == Time.frameCount;
		}

		public static bool GetMouseButtonUp (int button) {
			return upFrame.TryGetValue (button, out int frame) && frame == Time.frameCount;
		}
	}
}
