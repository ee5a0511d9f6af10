using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and a save folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Directory.CreateTempSubdirectory ().FullName;

	protected GameTest ()
	{
		Host.Clear ();
		Application.persistentDataPath = saveFolder;
	}

	public void Dispose ()
	{
		Host.Clear ();
		Directory.Delete (saveFolder, true);
	}

	/// <summary>
	/// An object under parent, built as a prefab would be before it is shown: inactive objects
	/// wake when they, or the root above them, are set active.
	/// </summary>
	protected static GameObject Make (string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		go.SetActive (active);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// Sets a serialized field, as the engine does from a prefab.
	/// </summary>
	protected static void Set (object target, string field, object value)
	{
		Field (target, field).SetValue (target, value);
	}

	protected static T Get<T> (object target, string field)
	{
		return (T)Field (target, field).GetValue (target);
	}

	static FieldInfo Field (object target, string field)
	{
		for (Type type = target.GetType (); ; type = type.BaseType) {
			FieldInfo info = type.GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) {
				return info;
			}
		}
	}

	/// <summary>
	/// The start object once the main menu shows, after the fade.
	/// </summary>
	protected static GameObject StartToMainMenu ()
	{
		GameObject game = FirstScene.Build ();
		Host.Run (2f);
		return game;
	}

	/// <summary>
	/// What an action prints.
	/// </summary>
	protected static string Output (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	protected static void AssertNear (Vector3 expected, Vector3 actual)
	{
		Assert.True (Math.Abs (expected.x - actual.x) < 0.5f && Math.Abs (expected.y - actual.y) < 0.5f, expected + " != " + actual);
	}

	/// <summary>
	/// Where the object's x axis points, in degrees about z.
	/// </summary>
	protected static double Angle (Transform transform)
	{
		Vector3 right = transform.TransformDirection (new Vector3 (1f, 0f, 0f));
		return Math.Atan2 (right.y, right.x) * 180 / Math.PI;
	}

	protected static string[] Children (GameObject parent)
	{
		string[] names = new string[parent.transform.childCount];
		for (int i = 0; i < names.Length; i++) {
			names [i] = parent.transform.GetChild (i).gameObject.name;
		}
		return names;
	}
}
