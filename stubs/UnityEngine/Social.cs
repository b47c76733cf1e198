// Stand-in for the Unity engine's Social API: the active platform records scores and achievements in
// memory and answers success; sign-in succeeds with a local player name.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Active is a public static field in this stub, so callers swap platforms by plain
		/// assignment; in Unity, Social.Active is a static property with a getter and setter.
		/// </summary>
		public static ISocialPlatform Active = new Local();
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ReportProgress(string achievement, double progress, Action<bool> callback) { Active.ReportProgress(achievement, progress, callback); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		string userName { get; }
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievement, double progress, Action<bool> callback);
	}

	public class Local : ISocialPlatform, ILocalUser
	{
		public Dictionary<string, long> scores = new Dictionary<string, long>();
		public Dictionary<string, double> achievements = new Dictionary<string, double>();
		public string userName { get; private set; }
		public bool authenticated { get { return userName != null; } }
		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback)
		{
			userName = Environment.UserName;
			callback(true);
		}
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			callback(true);
		}
		public void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			achievements[achievement] = progress;
			callback(true);
		}
	}
}
