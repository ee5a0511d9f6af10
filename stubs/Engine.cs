// Stand-in for the Unity engine's object model, which can't be had here: objects and components,
// the lifecycle called by reflection, coroutines, the transform hierarchy, and the host's frame
// loop (Host), which the start and the tests run. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		/// <summary>
		/// Only blank placeholders (see Resources) are instantiated, so the copy is a new object
		/// of the same name.
		/// </summary>
		public static Object Instantiate (Object original) {
			return new GameObject (original.name);
		}

		/// <summary>
		/// Takes effect at the end of the frame.
		/// </summary>
		public static void Destroy (Object obj) {
			if (obj is GameObject go && !Host.doomed.Contains (go)) {
				Host.doomed.Add (go);
			}
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool destroyed;

		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name) : this (name, true) {
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			if (inScene) {
				Host.objects.Add (this);
			}
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			if (activeInHierarchy && component is MonoBehaviour behaviour) {
				Host.Awake (behaviour);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return (T)components.Find (c => c is T);
		}

		public Component[] GetComponents (Type type) {
			return components.FindAll (type.IsInstanceOfType).ToArray ();
		}

		public void SetActive (bool value) {
			bool wasActive = activeInHierarchy;
			activeSelf = value;
			Host.ActiveChanged (this, wasActive);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		public Component[] GetComponents (Type type) {
			return gameObject.GetComponents (type);
		}
	}

	/// <summary>
	/// World position, and rotation for directions. Children keep their offset when the parent
	/// moves; they don't turn with it.
	/// </summary>
	public sealed class Transform : Component, IEnumerable
	{
		private Vector3 worldPosition;
		private Transform parentTransform;
		private readonly List<Transform> children = new List<Transform> ();
		private double[,] rotation = Matrix (2, 0);

		public Vector3 localScale { get; set; } = new Vector3 (1f, 1f, 1f);

		public Vector3 position {
			get { return worldPosition; }
			set { Move (value - worldPosition); }
		}

		private void Move (Vector3 delta) {
			worldPosition = worldPosition + delta;
			foreach (Transform child in children) {
				child.Move (delta);
			}
		}

		/// <summary>
		/// Setting it keeps the world position.
		/// </summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				bool wasActive = gameObject.activeInHierarchy;
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
				Host.ActiveChanged (gameObject, wasActive);
			}
		}

		public Transform root {
			get { return parent == null ? this : parent.root; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public IEnumerator GetEnumerator () {
			return children.ToArray ().GetEnumerator ();
		}

		/// <summary>
		/// Turns by the angles in degrees about the object's own axes, z first, then x, then y.
		/// </summary>
		public void Rotate (float xAngle, float yAngle, float zAngle) {
			rotation = Multiply (rotation, Multiply (Matrix (1, yAngle), Multiply (Matrix (0, xAngle), Matrix (2, zAngle))));
		}

		public Vector3 TransformDirection (Vector3 direction) {
			double[] v = { direction.x, direction.y, direction.z };
			float[] result = new float[3];
			for (int row = 0; row < 3; row++) {
				result [row] = (float)(rotation [row, 0] * v [0] + rotation [row, 1] * v [1] + rotation [row, 2] * v [2]);
			}
			return new Vector3 (result [0], result [1], result [2]);
		}

		/// <summary>
		/// The rotation by angle degrees about one axis (0 x, 1 y, 2 z).
		/// </summary>
		private static double[,] Matrix (int axis, float angle) {
			double radians = angle * Math.PI / 180.0, cos = Math.Cos (radians), sin = Math.Sin (radians);
			int a = (axis + 1) % 3, b = (axis + 2) % 3;
			double[,] m = new double[3, 3];
			m [axis, axis] = 1;
			m [a, a] = cos;
			m [b, b] = cos;
			m [a, b] = -sin;
			m [b, a] = sin;
			return m;
		}

		private static double[,] Multiply (double[,] left, double[,] right) {
			double[,] m = new double[3, 3];
			for (int row = 0; row < 3; row++) {
				for (int col = 0; col < 3; col++) {
					for (int k = 0; k < 3; k++) {
						m [row, col] += left [row, k] * right [k, col];
					}
				}
			}
			return m;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken;
		internal bool started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();

		public Coroutine StartCoroutine (IEnumerator routine) {
			return Coroutine.Start (this, routine, null);
		}

		public Coroutine StartCoroutine (string methodName) {
			IEnumerator routine = (IEnumerator)Host.Call (this, methodName);
			return Coroutine.Start (this, routine, methodName);
		}

		/// <summary>
		/// Stops only the coroutines started by that name.
		/// </summary>
		public void StopCoroutine (string methodName) {
			coroutines.FindAll (c => c.methodName == methodName).ForEach (c => c.Stop ());
		}

		public void StopCoroutine (IEnumerator routine) {
			coroutines.FindAll (c => c.routine == routine).ForEach (c => c.Stop ());
		}

		public void StopAllCoroutines () {
			new List<Coroutine> (coroutines).ForEach (c => c.Stop ());
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool running = true;
		private object waitFor;
		private int waitFrame;
		private double waitUntil;

		private Coroutine (MonoBehaviour owner, IEnumerator routine, string methodName) {
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}

		/// <summary>
		/// Runs the routine at once up to its first yield.
		/// </summary>
		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string methodName) {
			Coroutine coroutine = new Coroutine (owner, routine, methodName);
			owner.coroutines.Add (coroutine);
			coroutine.Step ();
			return coroutine;
		}

		internal void Stop () {
			running = false;
			owner.coroutines.Remove (this);
		}

		internal void Step () {
			if (!routine.MoveNext ()) {
				Stop ();
				return;
			}
			waitFor = routine.Current;
			waitFrame = Host.frameCount;
			if (waitFor is WaitForSeconds wait) {
				waitUntil = Time.now + wait.seconds;
			}
		}

		/// <summary>
		/// Whether it may go on in this phase of the frame: the end of the frame for
		/// WaitForEndOfFrame, else after Update in a later frame than the one it yielded in.
		/// </summary>
		internal bool Ready (bool endOfFrame) {
			if (waitFor is WaitForEndOfFrame || endOfFrame) {
				return waitFor is WaitForEndOfFrame && endOfFrame;
			}
			if (waitFrame >= Host.frameCount) {
				return false;
			}
			if (waitFor is WaitForSeconds) {
				// Frame lengths add up in float steps, so a wait that ends on a frame's edge
				// isn't missed by a rounding error.
				return Time.now >= waitUntil - 1e-6;
			}
			return !(waitFor is Coroutine other) || !other.running;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		internal static double now;

		/// <summary>
		/// The frame's length times timeScale.
		/// </summary>
		public static float deltaTime { get; internal set; }

		public static float time {
			get { return (float)now; }
		}

		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>
	/// The host program's side: runs frames, and clears every object between tests.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		internal static int frameCount;
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// One frame of the given length in seconds: Start where due, FixedUpdate, triggers,
		/// Update, coroutines, LateUpdate, the coroutines waiting for the end of the frame, then
		/// the objects destroyed during it go.
		/// </summary>
		public static void Frame (float seconds = 1f / 60f) {
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			List<MonoBehaviour> notStarted;
			while ((notStarted = Live ().FindAll (b => !b.started)).Count > 0) {
				foreach (MonoBehaviour behaviour in notStarted) {
					behaviour.started = true;
					Call (behaviour, "Start");
				}
			}
			CallAll ("FixedUpdate");
			Physics2D.Step ();
			CallAll ("Update");
			Resume (false);
			CallAll ("LateUpdate");
			Resume (true);
			foreach (GameObject go in doomed.ToArray ()) {
				DestroyNow (go);
			}
			doomed.Clear ();
			Input.EndFrame ();
		}

		/// <summary>
		/// Runs frames of a 60th of a second for the given game time.
		/// </summary>
		public static void Run (float seconds) {
			for (int frame = (int)Math.Round (seconds * 60f); frame > 0; frame--) {
				Frame ();
			}
		}

		/// <summary>
		/// Destroys every object at once, and sets time, input and the services' stand-ins back to
		/// their start.
		/// </summary>
		public static void Clear () {
			foreach (GameObject go in objects.ToArray ()) {
				DestroyNow (go);
			}
			doomed.Clear ();
			Time.now = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			Input.Clear ();
			Physics2D.touching.Clear ();
			AudioListener.volume = 1f;
			Social.scores.Clear ();
			SelvatroAds.Clear ();
			AdmobAdsHandler.isBannerShown = false;
		}

		internal static void Awake (MonoBehaviour behaviour) {
			behaviour.awoken = true;
			Call (behaviour, "Awake");
		}

		/// <summary>
		/// Wakes the behaviours of an object that has become active, with its children; stops the
		/// coroutines of one that has become inactive.
		/// </summary>
		internal static void ActiveChanged (GameObject go, bool wasActive) {
			if (go.activeInHierarchy == wasActive || go.destroyed) {
				return;
			}
			foreach (Component component in go.components.ToArray ()) {
				if (component is MonoBehaviour behaviour) {
					if (!wasActive && !behaviour.awoken) {
						Awake (behaviour);
					} else if (wasActive) {
						behaviour.StopAllCoroutines ();
					}
				}
			}
			foreach (Transform child in go.transform) {
				if (child.gameObject.activeSelf) {
					ActiveChanged (child.gameObject, wasActive);
				}
			}
		}

		/// <summary>
		/// Calls the most derived method of that name, whatever its access, if the behaviour has
		/// one.
		/// </summary>
		internal static object Call (MonoBehaviour behaviour, string name, params object[] args) {
			Type type = behaviour.GetType ();
			if (!methods.TryGetValue ((type, name), out MethodInfo method)) {
				for (Type t = type; method == null && t != typeof (MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod (name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				}
				methods [(type, name)] = method;
			}
			try {
				return method?.Invoke (behaviour, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		/// <summary>
		/// The awoken behaviours of active objects.
		/// </summary>
		internal static List<MonoBehaviour> Live () {
			List<MonoBehaviour> live = new List<MonoBehaviour> ();
			foreach (GameObject go in objects.ToArray ()) {
				if (go.activeInHierarchy) {
					foreach (Component component in go.components) {
						if (component is MonoBehaviour behaviour && behaviour.awoken) {
							live.Add (behaviour);
						}
					}
				}
			}
			return live;
		}

		private static void CallAll (string name) {
			foreach (MonoBehaviour behaviour in Live ()) {
				if (behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.destroyed) {
					Call (behaviour, name);
				}
			}
		}

		private static void Resume (bool endOfFrame) {
			List<Coroutine> waiting = new List<Coroutine> ();
			foreach (MonoBehaviour behaviour in Live ()) {
				waiting.AddRange (behaviour.coroutines);
			}
			foreach (Coroutine coroutine in waiting) {
				if (coroutine.running && coroutine.Ready (endOfFrame)) {
					coroutine.Step ();
				}
			}
		}

		private static void DestroyNow (GameObject go) {
			if (go.destroyed) {
				return;
			}
			go.destroyed = true;
			foreach (Transform child in go.transform) {
				DestroyNow (child.gameObject);
			}
			foreach (Component component in go.components) {
				if (component is MonoBehaviour behaviour) {
					behaviour.StopAllCoroutines ();
					if (behaviour.awoken) {
						Call (behaviour, "OnDestroy");
					}
				}
			}
			go.transform.parent = null;
			objects.Remove (go);
		}
	}
}
