// Stand-in for the Google Play Games plugin's GooglePlayGames.PlayGamesPlatform (not its code):
// the social platform of sign-in, achievements and leaderboards. Sign-in succeeds at once;
// Activate makes it Social.Active; achievement progress, increments and scores are kept in memory
// and logged (DebugLogEnabled), and their callbacks get true; the UIs are only logged; SignOut signs out.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		private static PlayGamesPlatform instance;

		public static bool DebugLogEnabled { get; set; }

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new PlayGamesPlatform();
				}
				return instance;
			}
		}

		private readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		/// <summary> Achievement progress (percent) by id. </summary>
		public Dictionary<string, double> Progress { get; private set; } = new Dictionary<string, double>();
		/// <summary> Incremented steps by achievement id. </summary>
		public Dictionary<string, int> Steps { get; private set; } = new Dictionary<string, int>();
		/// <summary> Last reported score by leaderboard id. </summary>
		public Dictionary<string, long> Scores { get; private set; } = new Dictionary<string, long>();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			instance = new PlayGamesPlatform();
			Log("InitializeInstance");
		}

		public static void Activate()
		{
			Social.Active = Instance;
			Log("Activate");
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Progress[achievementID] = progress;
			Log("ReportProgress :: " + achievementID + " :: " + progress);
			callback?.Invoke(true);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			int total;
			Steps.TryGetValue(achievementID, out total);
			Steps[achievementID] = total + steps;
			Log("IncrementAchievement :: " + achievementID + " :: " + Steps[achievementID]);
			callback?.Invoke(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			Scores[board] = score;
			Log("ReportScore :: " + board + " :: " + score);
			callback?.Invoke(true);
		}

		public void ShowAchievementsUI()
		{
			Log("ShowAchievementsUI");
		}

		public void ShowLeaderboardUI()
		{
			Log("ShowLeaderboardUI");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Log("ShowLeaderboardUI :: " + leaderboardId);
		}

		public void SignOut()
		{
			user.SignOut();
			Log("SignOut");
		}

		private static void Log(string text)
		{
			if (DebugLogEnabled)
			{
				Debug.Log(":: PlayGamesPlatform :: " + text);
			}
		}
	}

	/// <summary> The signed-in player; Authenticate succeeds at once. </summary>
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }

		public string userName
		{
			get { return authenticated ? "Player" : string.Empty; }
		}

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log(":: PlayGamesPlatform :: Authenticate :: signed in");
			callback?.Invoke(true);
		}

		internal void SignOut()
		{
			authenticated = false;
		}
	}
}
