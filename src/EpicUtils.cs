using UnityEngine;

public static class EpicUtils
{
	/// <summary>
	/// The first descendant of parent with that name, inactive ones included, searched depth
	/// first; null when there is none.
	/// </summary>
	public static GameObject FindObject (GameObject parent, string name)
	{
		foreach (Transform child in parent.transform) {
			if (child.gameObject.name == name) {
				return child.gameObject;
			}
			GameObject found = FindObject (child.gameObject, name);
			if (found != null) {
				return found;
			}
		}
		return null;
	}

	public static void DestroyAllChildren (GameObject parent)
	{
		foreach (Transform child in parent.transform) {
			Object.Destroy (child.gameObject);
		}
	}
}
