// Stand-in for UnityEngine's Object, GameObject, Component and MonoBehaviour: only what the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		static int made;
		internal int id = ++made;
		internal bool destroyed;
		string object_name;

		public virtual string name {
			get { return object_name; }
			set { object_name = value; }
		}

		internal virtual bool gone {
			get { return destroyed; }
		}

		// a destroyed object equals null, as in Unity
		public static bool operator == (Object a, Object b) {
			bool a_null = (object)a == null || a.gone;
			bool b_null = (object)b == null || b.gone;
			if (a_null || b_null) return a_null && b_null;
			return ReferenceEquals(a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return this == other as Object;
		}

		public override int GetHashCode () {
			return id;
		}

		internal Object copy () {
			Object twin = (Object)MemberwiseClone();
			twin.id = ++made;
			return twin;
		}

		/// <summary>
		/// the original must be a GameObject, where Unity also accepts a component.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject twin = Engine.copy((GameObject)original);
			twin.transform.position = position;
			twin.transform.rotation = rotation;
			return twin;
		}

		public static void Destroy (Object obj) {
			Destroy(obj, 0);
		}

		/// <summary>
		/// only a GameObject can be passed: a component fails the cast, where Unity destroys just
		/// that component.
		/// </summary>
		public static void Destroy (Object obj, float t) {
			Engine.destroy((GameObject)obj, t);
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T> () where T : Component, new() {
			T part = new T();
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public Component GetComponent (Type type) {
			return components.Find(c => type.IsInstanceOfType(c));
		}

		public Component GetComponent (string type) {
			return components.Find(c => c.GetType().Name == type);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		public void SetActive (bool value) {
			active = value;
		}

		internal bool live {
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.live); }
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		// "/name" finds a root object of the scene
		public static GameObject Find (string path) {
			// the slash is dropped, so a bare name also matches only root objects, inactive ones
			// included, where Unity searches every active object for a bare name.
			string wanted = path.TrimStart('/');
			return Engine.objects.Find(o => o.name == wanted && o.transform.parent == null);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public string tag {
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		internal override bool gone {
			get { return gameObject.destroyed; }
		}

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.start_coroutine(this, routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class AddComponentMenu : Attribute {
		public AddComponentMenu (string menu) {
		}
	}
}
