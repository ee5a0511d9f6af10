// Stand-in for the sign-in and leaderboard services, which can't be had here: the local user is
// signed in at once, reported scores are kept under their board, and a board that is asked for is
// printed with them.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long> ();

		public static LocalUser localUser { get; } = new LocalUser ();

		public static void ReportScore (long score, string board, Action<bool> callback) {
			scores [board] = score;
			callback (true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public void Authenticate (Action<bool> callback) {
			callback (true);
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();

		public static PlayGamesPlatform Activate () {
			return Instance;
		}

		public void ShowLeaderboardUI (string board) {
			UnityEngine.Social.scores.TryGetValue (board, out long score);
			Console.WriteLine ("Leaderboard " + board + ": " + score);
		}
	}
}
