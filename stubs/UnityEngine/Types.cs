// Stand-in for the game engine's API (UnityEngine): math, random numbers, and the camera, physics,
// sound and screen components that src/ uses. Sound and text write a line to the console; clips
// and sprites are blank placeholders with a name. Not the engine.
using System;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

		public static Vector3 Normalize(Vector3 value) {
			float length = value.magnitude;
			return length > 1e-5f ? value * (1 / length) : new Vector3();
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf {
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random {
		static System.Random generator = new System.Random();

		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}

		// The upper bound is excluded.
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
		public static float value => (float)generator.NextDouble();
	}

	// The editor's drawing: there is nothing to draw on here.
	public static class Gizmos {
		public static void DrawWireSphere(Vector3 center, float radius) {
		}
	}

	// Looks straight down (-y) with a vertical field of view in degrees.
	public class Camera : Component {
		public float fieldOfView = 60, aspect = 1;

		public static Camera main {
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera camera = go.GetComponent<Camera>();
					if (camera) return camera;
				}
				return null;
			}
		}

		// Viewport x maps to world x and viewport y to world z, at depth z below the camera.
		public Vector3 ViewportToWorldPoint(Vector3 position) {
			float height = 2 * position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (position.x - 0.5f) * height * aspect, eye.y - position.z, eye.z + (position.y - 0.5f) * height);
		}
	}

	// A trigger sphere.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Console.WriteLine("[" + name + "] plays " + clip?.name);
		}

		public void Stop() {
			isPlaying = false;
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Console.WriteLine("[sound] " + clip?.name);
		}
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		string shown;

		public string text {
			get => shown;
			set {
				if (value != shown) Console.WriteLine("[" + name + "] " + value);
				shown = value;
			}
		}
	}
}
