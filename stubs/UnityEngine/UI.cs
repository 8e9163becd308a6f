// Stand-in for the engine's UI: a text and a button that the host taps.
using System;

namespace UnityEngine.UI {
	public class Text : MonoBehaviour {
		public string text;
		public Color color;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public Action onClick;
	}
}
