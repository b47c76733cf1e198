// Stand-in for the Google Play Games plug-in: the platform keeps scores, achievements and saved games
// in memory and answers success; its achievement and leaderboard screens only print that they open.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : Local
	{
		public static bool DebugLogEnabled;
		public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
		public Dictionary<string, int> increments = new Dictionary<string, int>();
		public ISavedGameClient SavedGame { get; } = new SavedGameClient();

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public void ShowAchievementsUI() { Console.WriteLine("achievements open"); }
		public void ShowLeaderboardUI() { Console.WriteLine("leaderboards open"); }

		/// <summary>
		/// Steps only add up locally, and the callback always gets true, where the real platform
		/// reports the service's answer.
		/// </summary>
		public void IncrementAchievement(string achievement, int steps, Action<bool> callback)
		{
			int count;
			increments.TryGetValue(achievement, out count);
			increments[achievement] = count + steps;
			callback(true);
		}

		// Reads the saved game that was committed under the slot's number.
		public void LoadState(int slot, OnStateLoadedListener listener)
		{
			byte[] data = ((SavedGameClient)SavedGame).Read(slot.ToString());
			listener.OnStateLoaded(data != null, slot, data);
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }
	public enum ConflictResolutionStrategy { UseLongestPlaytime }

	public interface OnStateLoadedListener
	{
		void OnStateLoaded(bool success, int slot, byte[] data);
		byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData);
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public enum SelectUIStatus { SavedGameSelected }
	public enum SavedGameRequestStatus { Success }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public class Builder
		{
			public SavedGameMetadataUpdate Build() { return new SavedGameMetadataUpdate(); }
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
	}

	class SavedGameClient : ISavedGameClient
	{
		class Metadata : ISavedGameMetadata
		{
			public string Filename { get; set; }
		}

		Dictionary<string, byte[]> games = new Dictionary<string, byte[]>();

		internal byte[] Read(string filename) { byte[] data; return games.TryGetValue(filename, out data) ? data : null; }

		/// <summary>
		/// Source and strategy are ignored; the real client opens the file on the service and
		/// settles conflicts by the strategy.
		/// </summary>
		public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy strategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			callback(SavedGameRequestStatus.Success, new Metadata { Filename = filename });
		}

		public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate update, byte[] data,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
		{
			// The metadata update is ignored; the real client stores it with the data.
			games[metadata.Filename] = data;
			callback(SavedGameRequestStatus.Success, metadata);
		}
	}
}
