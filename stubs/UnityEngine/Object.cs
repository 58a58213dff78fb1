// Stand-in for the Unity engine (Unity 4 API): the object graph. Not Unity's code; only what the game calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		internal virtual bool Gone { get { return destroyed; } }

		static bool Alive (Object o) { return (object)o != null && !o.Gone; }

		// A destroyed object compares equal to null and is false as a bool, as in Unity.
		public static bool operator == (Object a, Object b) { return Alive (a) ? (object)a == (object)b : !Alive (b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return Alive (o); }
		public override bool Equals (object o) { return base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static void Destroy (Object obj) { Destroy (obj, 0f); }

		public static void Destroy (Object obj, float t) {
			// The object is cast to GameObject, so destroying a component throws here, unlike
			// Unity, which removes just that component.
			if (obj) Engine.destroys.Add (new KeyValuePair<GameObject, int> ((GameObject)obj, Engine.frame + Engine.Frames (t)));
		}

		/// <summary>
		/// Only a GameObject is accepted here; Unity also takes a component and keeps its
		/// GameObject.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { ((GameObject)target).kept = true; }

		/// <summary>Copies the object with its children and components; references into the copied hierarchy point at the copies.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy ((GameObject)original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue (c) as Object, n;
						if ((object)v != null && map.TryGetValue (v, out n)) f.SetValue (c, n);
					}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Show ("created " + copy.name);
			return copy;
		}

		static GameObject Copy (GameObject src, Transform parent, Dictionary<Object, Object> map) {
			var go = (GameObject)src.MemberwiseClone ();
			map [src] = go;
			go.components = src.components.Select (c => {
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = go;
				k.Copied ();
				return (Component)(map [c] = k);
			}).ToList ();
			go.transform.parent = parent;
			Engine.objects.Add (go);
			foreach (Transform child in src.transform.children) Copy (child.gameObject, go.transform, map);
			return go;
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;

		/// <summary>A new object joins the scene.</summary>
		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
			Engine.Show ("created " + name);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public bool activeSelf { get { return active; } }
		internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			if (active != value) Engine.Show (name + ".active = " + value);
			active = value;
		}

		public bool CompareTag (string tag) { return this.tag == tag; }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		/// <summary>Calls the method (private ones too) on every script of the object; an IEnumerator result runs as a coroutine.</summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ()) Engine.Call (b, methodName, value);
		}

		/// <summary>
		/// Names are matched exactly, so a hierarchy path with "/" finds nothing in this stub,
		/// unlike Unity, which follows the path.
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray (); }
	}

	public class Component : Object {
		public GameObject gameObject;

		internal override bool Gone { get { return destroyed || gameObject.Gone; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider { get { return GetComponent<Collider2D> (); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		internal virtual void Copied () { }
	}

	public class Behaviour : Component {
		bool on = true;

		public bool enabled {
			get { return on; }
			set {
				if (on != value) Engine.Show (gameObject.name + "." + GetType ().Name + ".enabled = " + value);
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.Step (new Engine.Routine { owner = this, it = routine }); }
	}

	/// <summary>Position, scale and z turn; the world position is the parent's plus the local offset turned by the parent's angle.</summary>
	public class Transform : Component {
		Transform up;
		float angle;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		float worldAngle { get { return angle + (up == null ? 0 : up.worldAngle); } }

		public Transform parent {
			get { return up; }
			set {
				if ((object)up != null) up.children.Remove (this);
				up = value;
				if ((object)up != null) up.children.Add (this);
			}
		}

		public Vector3 position {
			get { return up == null ? localPosition : up.position + Turn (localPosition, up.worldAngle); }
			set { localPosition = up == null ? value : Turn (value - up.position, -up.worldAngle); }
		}

		public Vector3 eulerAngles {
			get { return new Vector3 (0, 0, (worldAngle % 360 + 360) % 360); }
			set { angle = value.z - (up == null ? 0 : up.worldAngle); }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler (0, 0, worldAngle); }
			set { eulerAngles = new Vector3 (0, 0, 2 * Mathf.Atan2 (value.z, value.w) * Mathf.Rad2Deg); }
		}

		public Vector3 right { get { return Turn (new Vector3 (1, 0, 0), worldAngle); } }

		/// <summary>
		/// The x and y angles are ignored in this stub, unlike Unity, which rotates about all three
		/// axes.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) { angle += zAngle; }

		/// <summary>Direct children, active or not.</summary>
		public Transform FindChild (string name) { return children.FirstOrDefault (c => c.gameObject.name == name); }

		static Vector3 Turn (Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180, c = Math.Cos (r), s = Math.Sin (r);
			return new Vector3 ((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}

		internal override void Copied () { children = new List<Transform> (); }
	}
}
