// Stand-in for Unity's Social API and UnityEngine.SocialPlatforms (not the engine; lets the game's scripts run).
// A plain sign-in service: signing in always succeeds, there are no friends, boards keep each best score.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface IUserProfile { }

	public interface ILocalUser : IUserProfile
	{
		void Authenticate(Action<bool> callback);
		void LoadFriends(Action<bool> callback);
		IUserProfile[] friends { get; }
		bool authenticated { get; }
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public IUserProfile[] friends { get { return new IUserProfile[0]; } }
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
			public void LoadFriends(Action<bool> callback) { callback?.Invoke(true); }
		}

		static LocalUser user = new LocalUser();
		static readonly SortedDictionary<string, long> boards = new SortedDictionary<string, long>();

		public static ILocalUser localUser { get { return user; } }

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!boards.TryGetValue(board, out long best) || score > best) boards[board] = score;
			callback?.Invoke(true);
		}

		public static void ShowLeaderboardUI()
		{
			foreach (var kv in boards) Console.WriteLine("Leaderboard " + kv.Key + ": " + kv.Value);
		}

		internal static void Reset()
		{
			user = new LocalUser();
			boards.Clear();
		}
	}
}

namespace UnityEngine.UI
{
	// Only the namespace is used (an import); this marker keeps it present.
	public static class Namespace { }
}
