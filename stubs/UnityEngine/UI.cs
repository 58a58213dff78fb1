// Stand-in for the Unity engine (Unity 4 API): the uGUI Text, Image and Button, and the events that buttons call.
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		string value = "";

		public string text {
			get { return value; }
			set {
				if (this.value != value) Engine.Show (gameObject.name + ".text = " + value);
				this.value = value;
			}
		}
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		bool on = true;
		public UnityEvent onClick = new UnityEvent ();

		public Image image { get { return GetComponent<Image> (); } }

		public bool interactable {
			get { return on; }
			set {
				if (on != value) Engine.Show (gameObject.name + ".interactable = " + value);
				on = value;
			}
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();

	/// <summary>The calls a scene wires to a button.</summary>
	public class UnityEvent {
		UnityAction calls;

		public void AddListener (UnityAction call) { calls += call; }
		public void Invoke () { if (calls != null) Engine.Safe ("onClick", () => calls ()); }
	}
}
