using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the progress in a plain text file under Application.persistentDataPath, one "name value"
/// line each: curLevel, totalScore, then the lives of each cleared level.
/// </summary>
public class DataManager : MonoBehaviour
{
	string FileName
	{
		get { return Path.Combine (Application.persistentDataPath, "gamestate.txt"); }
	}

	public void SaveGameState ()
	{
		List<string> lines = new List<string> ();
		lines.Add ("curLevel " + Managers.Level.curLevel);
		lines.Add ("totalScore " + Managers.Level.totalScore);
		foreach (KeyValuePair<string, int> item in Managers.Level.levelLifeDict) {
			lines.Add (item.Key + " " + item.Value);
		}
		File.WriteAllLines (FileName, lines);
	}

	/// <summary>
	/// Does nothing when nothing was saved yet.
	/// </summary>
	public void LoadGameState ()
	{
		if (!File.Exists (FileName)) {
			return;
		}
		Dictionary<string, int> data = new Dictionary<string, int> ();
		foreach (string line in File.ReadAllLines (FileName)) {
			string[] pair = line.Split (' ');
			data [pair [0]] = int.Parse (pair [1]);
		}
		Managers.Level.curLevel = data ["curLevel"];
		Managers.Level.totalScore = data ["totalScore"];
		data.Remove ("curLevel");
		data.Remove ("totalScore");
		Managers.Level.levelLifeDict = data;
	}
}
