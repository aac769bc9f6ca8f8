// Stand-in for the game engine's API (UnityEngine): the frame loop, physics, input, time and
// scenes that src/ relies on, and Engine, the host's side that the example drives. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		internal static readonly HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static int frame, levelFrame, activeScene = -1, pendingScene = -1;

		// The keys the host holds this frame.
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		public static bool Quit { get; internal set; }

		public static void AddScene(string name, Action build) {
			scenes.Add((name, build));
		}

		// A GameObject kept out of the scene, as an asset to instantiate.
		public static GameObject Prefab(string name) {
			return new GameObject(name, false);
		}

		public static void Reset() {
			foreach (GameObject go in objects) Object.Destroy(go);
			objects.Clear();
			invokes.Clear();
			ignoredLayers.Clear();
			scenes.Clear();
			touching.Clear();
			Keys.Clear();
			lastKeys.Clear();
			frame = levelFrame = 0;
			activeScene = pendingScene = -1;
			Quit = false;
		}

		public static void Frame() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (go) scripts.AddRange(go.components.OfType<MonoBehaviour>());
			}
			foreach (MonoBehaviour b in scripts) {
				if (b.started || !b) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in scripts) Call(b, "Update");
			foreach (Invocation i in invokes.ToArray()) {
				if (i.due > Time.time) continue;
				if (i.repeat > 0) i.due += i.repeat;
				else invokes.Remove(i);
				Call(i.target, i.method);
			}
			invokes.RemoveAll(i => !i.target);
			Collide();
			RemoveDestroyed();
			lastKeys.Clear();
			lastKeys.UnionWith(Keys);
			frame++;
			if (pendingScene >= 0) LoadPendingScene();
		}

		// Moves rigidbodies, then sends trigger messages for the spheres that start or stop overlapping.
		static void Collide() {
			foreach (GameObject go in objects) {
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body) go.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
			// Any two overlapping colliders raise trigger messages here, even with no Rigidbody on
			// either, unlike Unity, which needs a Rigidbody on at least one of the pair.
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (ignoredLayers.Contains(LayerPair(a.gameObject.layer, b.gameObject.layer))) continue;
					if ((a.transform.position - b.transform.position).magnitude > a.radius + b.radius) continue;
					now.Add((a, b));
					if (!touching.Contains((a, b))) entered.Add((a, b));
				}
			}
			List<(Collider, Collider)> exited = touching.Where(p => p.Item1 && p.Item2 && !now.Contains(p)).ToList();
			touching = now;
			foreach ((Collider a, Collider b) in entered) {
				Send(a.gameObject, "OnTriggerEnter", b);
				Send(b.gameObject, "OnTriggerEnter", a);
			}
			foreach ((Collider a, Collider b) in exited) {
				Send(a.gameObject, "OnTriggerExit", b);
				Send(b.gameObject, "OnTriggerExit", a);
			}
		}

		static void RemoveDestroyed() {
			foreach (GameObject go in objects) {
				if (!go) go.transform.parent = null;
			}
			objects.RemoveAll(go => !go);
		}

		static void LoadPendingScene() {
			int index = pendingScene;
			pendingScene = -1;
			foreach (GameObject go in objects) {
				if (!go.kept) Object.Destroy(go);
			}
			RemoveDestroyed();
			GameObject[] kept = objects.ToArray();
			activeScene = index;
			levelFrame = frame;
			scenes[index].build();
			foreach (GameObject go in kept) Send(go, "OnLevelWasLoaded", index);
		}

		// The key of a pair of layers in the collision matrix, whichever order they come in.
		internal static (int, int) LayerPair(int a, int b) => (Math.Min(a, b), Math.Max(a, b));

		internal static void RequestScene(int index) {
			// A scene index outside the build throws here, unlike Unity, which logs an error and
			// loads nothing.
			if (index < 0 || index >= scenes.Count) throw new ArgumentException("No scene " + index + " in the build");
			pendingScene = index;
		}

		// Sends a message to every live script on the object.
		static void Send(GameObject go, string message, params object[] args) {
			foreach (Component c in go.components.ToArray()) {
				if (c is MonoBehaviour b) Call(b, message, args);
			}
		}

		// Calls a script's method by name, private or not, if the script and its object are alive.
		internal static void Call(MonoBehaviour b, string method, params object[] args) {
			if (!b || !b.gameObject) return;
			Type type = b.GetType();
			if (!methods.TryGetValue((type, method), out MethodInfo info)) {
				info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(type, method)] = info;
			}
			info?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Physics {
		// The layer collision matrix: colliders on these two layers never touch.
		public static void IgnoreLayerCollision(int layer1, int layer2) {
			Engine.ignoredLayers.Add(Engine.LayerPair(layer1, layer2));
		}
	}

	/// <summary>
	/// Only five keys exist here, unlike Unity's full KeyCode list, so Program reports any other
	/// key name as unknown input.
	/// </summary>
	public enum KeyCode { Space, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input {
		public static bool GetKey(KeyCode key) => Engine.Keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.lastKeys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine.lastKeys.Contains(key);
	}

	public static class Time {
		/// <summary>
		/// This is a fixed step of one sixtieth of a second, unlike Unity, where deltaTime is the
		/// measured length of the last frame.
		/// </summary>
		public static float deltaTime => 1f / 60;
		public static float time => Engine.frame / 60f;
		public static float timeSinceLevelLoad => (Engine.frame - Engine.levelFrame) / 60f;
	}

	public static class Application {
		public static void Quit() {
			Engine.Quit = true;
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}

		public static void LogError(object message) {
			Console.WriteLine("Error: " + message);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public struct Scene {
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager {
		public static Scene GetActiveScene() {
			int index = Engine.activeScene;
			return new Scene { buildIndex = index, name = index < 0 ? "" : Engine.scenes[index].name };
		}

		// The scene loads at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) {
			Engine.RequestScene(sceneBuildIndex);
		}

		public static void LoadScene(string sceneName) {
			int index = Engine.scenes.FindIndex(s => s.name == sceneName);
			if (index < 0) throw new ArgumentException("No scene named " + sceneName + " in the build");
			Engine.RequestScene(index);
		}
	}
}
