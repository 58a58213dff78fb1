// Stand-in for the Unity engine (Unity 4 API): the components the game uses, the camera, GUITextures and 2D physics queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Animator : Behaviour {
		Dictionary<string, int> ints = new Dictionary<string, int> ();

		public int GetInteger (string name) {
			int v;
			return ints.TryGetValue (name, out v) ? v : 0;
		}

		public void SetInteger (string name, int value) {
			if (GetInteger (name) != value) Engine.Show (gameObject.name + "." + name + " = " + value);
			ints [name] = value;
		}

		internal override void Copied () { ints = new Dictionary<string, int> (ints); }
	}

	public class Material : Object {
		public Color color;
	}

	public class Renderer : Behaviour {
		public Material material = new Material ();
	}

	public class SpriteRenderer : Renderer { }

	/// <summary>No simulation: AddForce changes the velocity by force x step / mass (1), and nothing moves the body.</summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;

		public void AddForce (Vector2 force) {
			velocity = new Vector2 (velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
	}

	/// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectsWithTag ("MainCamera").FirstOrDefault ();
				return go == null ? null : go.GetComponent<Camera> ();
			}
		}

		float scale { get { return Screen.height / (2 * orthographicSize); } }

		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) * scale + Screen.width / 2f, (p.y - c.y) * scale + Screen.height / 2f, 0);
		}

		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3 ((p.x - Screen.width / 2f) / scale + c.x, (p.y - Screen.height / 2f) / scale + c.y, 0);
		}
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D (int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object {
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return new Sprite { name = texture.name }; }
	}

	/// <summary>A HUD image: its screen rectangle is pixelInset moved by the transform's position in screen fractions.</summary>
	public class GUITexture : Behaviour {
		public Texture texture;
		public Rect pixelInset;

		public Rect GetScreenRect (Camera camera = null) {
			Vector3 p = transform.position;
			return new Rect (p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest (Vector3 screenPosition, Camera camera) { return GetScreenRect (camera).Contains (screenPosition); }
	}

	public struct LayerMask {
		/// <summary>The layer names are the host's (Engine.layers); -1 when there is none.</summary>
		public static int NameToLayer (string layerName) { return Engine.layers.IndexOf (layerName); }
	}

	public static class Physics2D {
		/// <summary>True when the segment crosses the box of an enabled BoxCollider2D, on an active object, whose layer is in the mask.</summary>
		public static bool Linecast (Vector2 start, Vector2 end, int layerMask) {
			return Engine.objects.Any (o => o.activeInHierarchy && (layerMask & 1 << o.layer) != 0 && o.GetComponents<BoxCollider2D> ().Any (b => b.enabled && Crosses (start, end, o.transform.position, b.size)));
		}

		static bool Crosses (Vector2 a, Vector2 b, Vector2 centre, Vector2 size) {
			float[] from = { a.x, a.y }, step = { b.x - a.x, b.y - a.y }, mid = { centre.x, centre.y }, half = { size.x / 2, size.y / 2 };
			float t0 = 0, t1 = 1;
			for (int i = 0; i < 2; i++) {
				if (step [i] == 0) {
					if (Math.Abs (from [i] - mid [i]) > half [i]) return false;
					continue;
				}
				float u = (mid [i] - half [i] - from [i]) / step [i], v = (mid [i] + half [i] - from [i]) / step [i];
				t0 = Math.Max (t0, Math.Min (u, v));
				t1 = Math.Min (t1, Math.Max (u, v));
			}
			return t0 <= t1;
		}
	}
}
