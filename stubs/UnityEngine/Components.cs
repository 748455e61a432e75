// Stand-in for UnityEngine's components and assets: they keep their values, and sound is printed rather than played.
using System;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class Material : Object {
	}

	public class Texture : Object {
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Console.WriteLine("sound: " + clip.name + " at volume " + volumeScale * AudioListener.volume);
		}
	}

	public class Camera : Behaviour {
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public static class RenderSettings {
		public static bool fog;
		public static float fogDensity;
		public static Color ambientLight;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class LineRenderer : Renderer {
		public Vector3[] points = new Vector3[2];

		public void SetVertexCount (int count) {
			Array.Resize(ref points, count);
		}

		public void SetPosition (int index, Vector3 position) {
			points[index] = position;
		}
	}

	public class GUITexture : Behaviour {
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public Rect pixelInset;

		// the object's position (0 to 1 of the screen) times the screen size, plus pixelInset
		public bool HitTest (Vector3 point) {
			float x = transform.position.x * Screen.width + pixelInset.x;
			float y = transform.position.y * Screen.height + pixelInset.y;
			return point.x >= x && point.x <= x + pixelInset.width && point.y >= y && point.y <= y + pixelInset.height;
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	// a box of its size around its object, rotation left out
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		// Unity's default force mode at mass 1
		public void AddForce (Vector3 force) {
			velocity = velocity + force * 0.02f;
		}
	}

	public class Collision {
	}
}
