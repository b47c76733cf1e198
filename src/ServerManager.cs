/*
 * Connects the game to Google Play Games: it opens the achievement and leaderboard screens,
 * reports achievements, and stores and restores game state. saveIABList turns each purchase in
 * DataManager into JSON. SaveState joins those strings with '|', keeps the UTF-8 bytes in m_Buffer
 * and writes the text to PlayerPrefs. SavedGameOpened later commits m_Buffer to the save the
 * player picked, so SaveState has to run before a save is opened. LoadState asks the platform for
 * a slot, and OnStateLoaded splits the returned text on '|' and merges it back into DataManager.
 * Most Achieve methods map a counter to one achievement key and hand it to AchieveUpdate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi;
using System.Collections;
using System;
using System.Text;
using System.Linq;

using MiniJSON;

public class ServerManager : MonoBehaviour, OnStateLoadedListener {
	
	private static ServerManager m_Instance = null;
	/// <summary>
	/// Lazy lookup: it first reuses a ServerManager already in the scene, and only if none exists
	/// creates a new GameObject named "DataManager" to hold one. The result is cached in
	/// m_Instance, so later calls skip the scene search.
	/// </summary>
	public static ServerManager instance
	{
		get
		{
			if(m_Instance == null)
			{
				m_Instance = FindObjectOfType(typeof(ServerManager)) as ServerManager;
				if(m_Instance == null)
				{
					m_Instance = new GameObject("DataManager").AddComponent<ServerManager>();
				}	
			}
			return m_Instance;
		}
	}
		
	//ACHIEVE
	public void OpenAchieve() {
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}
	public void OpenLeader() {
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}
	
	
	//CLOUD
	public void saveIABList() {
		// The array has one element per purchase, so index i lines up with the i-th key taken from
		// m_BuyList below.
		string[] list = new string[DataManager.instance.m_BuyList.Count];
		
		ArrayList keys = new ArrayList(DataManager.instance.m_BuyList.Keys);
		
		int i = 0;
		Debug.LogError("Unity mono saveIAB " +keys.Count);
		
		foreach(string key in keys)
		{
			// Each element starts as null, and C# treats null + string as the string alone, so
			// each element ends up holding exactly one purchase's JSON.
			list[i] += Json.Serialize(DataManager.instance.m_BuyList[key]);
			i++;
		}
		
		// Slot 1 is the slot that OnStateLoaded parses as the purchase list.
		SaveState(list, 1);
		
	}
	
	
	/// <summary>
	/// Holds the bytes from the most recent SaveState call and is what SavedGameOpened commits to
	/// the cloud; it stays null until SaveState has run.
	/// </summary>
	private byte[] m_Buffer;
	public void SaveState(string[] list, int slot) {
		
		string saveData = string.Empty;
		
		// The separator goes between elements only, not after the last one: when i is the last
		// index, Length - i is 1. For example, ["a","b","c"] becomes "a|b|c", and an empty list
		// gives an empty string.
		for(int i=0; i<list.Length; i++)
		{
			saveData +=list[i];
			if(list.Length-i>1)
			{
				saveData+="|";
			}
		}
		
		byte[] bytes = new UTF8Encoding().GetBytes(saveData);
		
		m_Buffer = bytes;
		
		Debug.LogError("Unity mono saveIAB " +saveData);
		
		// The slot argument plays no part here; the text is always stored under the "IAB_Pref"
		// key.
		PlayerPrefs.SetString("IAB_Pref", saveData);
		
		Debug.LogError("Unity mono saveIAB Success " +PlayerPrefs.GetString("IAB_Pref"));
	}
	
	/// <summary>
	/// Callback for the saved-game picker, and it acts only when a save was actually chosen. A null
	/// filename falls back to "test". On a conflict the copy with the longest playtime wins, and
	/// SavedGameOpened is called next.
	/// </summary>
	public void SaveGameSelected(SelectUIStatus status, ISavedGameMetadata game) {
    if (status == SelectUIStatus.SavedGameSelected) {
            // handle selected game save
            string filename = game.Filename??"test";
            PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(filename, 
                  DataSource.ReadCacheOrNetwork, ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
        } 
	}

	/// <summary>
	/// On success it builds an update with no metadata changes and commits m_Buffer as the save's
	/// contents. SavedGameWritten receives the result.
	/// </summary>
	public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game) {
        if (status == SavedGameRequestStatus.Success) {
            // handle reading or writing of saved game.
            SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();

            SavedGameMetadataUpdate updatedMetadata = builder.Build();
            PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, updatedMetadata, m_Buffer, 
                     SavedGameWritten);
        }
	}

	public void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {
	   if (status == SavedGameRequestStatus.Success) {
	   }
	}
	
	
	
	//
	// https://developers.google.com/games/services/android/cloudsavedgames
	// 
	// Callbacks
	// 
	public void OnStateSaved(bool success, int slot) {
		Debug.LogError("Unity mono Save "+success+", "+slot);
	}
	
	
	/// <summary>
	/// Passing this as the listener makes the platform call OnStateLoaded, or OnStateConflict, on
	/// this object.
	/// </summary>
	public void LoadState(int slot) {
		Debug.LogError("Unity mono Load "+slot);
		
		PlayGamesPlatform.Instance.LoadState(slot, this);
	}

	/// <summary>
	/// Does nothing when success is false. A slot other than 0 or 1 is ignored even when the load
	/// succeeds.
	/// </summary>
	public void OnStateLoaded(bool success, int slot, byte[] data) {
		Debug.LogError("Unity mono Load "+success+", "+slot+", "+(data!=null?data.Length.ToString():"null"));
		
		string[] list = new string[1];
		
		if(success)
		{
			switch(slot)
			{
				case 0:		// earth status
					list = new UTF8Encoding().GetString(data).Split('|');
					
					// The first field is read as a level; int.Parse throws if either side is not
					// numeric. For example, local "3" and server "5" means the server array is
					// adopted. Local "5" and server "5" goes to the else branch instead.
					int localLevel = int.Parse(DataManager.instance.m_EarthStatus[0]);
					int serverLevel = int.Parse(list[0]);
					
					if(localLevel < serverLevel)
					{
						DataManager.instance.m_EarthStatus = list;
					}
					else
					{
						// When the local level is equal or higher, the local array is passed to
						// SaveState so it becomes the stored state.
						SaveState(DataManager.instance.m_EarthStatus, 0);
					}
					
					break;
					
				case 1:		// IAB list
				
					list = new UTF8Encoding().GetString(data).Split('|');
					
					Debug.LogError("Unity mono1 "+list.Length+", "+list[0]);
					
					for(int i=0; i<list.Length; i++)
					{
						Debug.LogError("Unity mono2 "+list[i]);
						
						Dictionary<string,object> purchase = DataManager.instance.parseJson(list[i]);
						
						// A purchase is added only if its productId is not already present and its
						// purchaseState is "0". An existing local entry is kept, not overwritten.
						if(!DataManager.instance.m_BuyList.ContainsKey(purchase["productId"].ToString()) && purchase["purchaseState"].ToString().Equals("0")){
							DataManager.instance.m_BuyList.Add(purchase["productId"].ToString(), purchase);	
						}
						
						// This check runs whether or not the purchase was just added, so
						// checkPurchase alone decides whether BuyResult is called for it.
						if(AndroidManager.Instance.checkPurchase(purchase["productId"].ToString()))
						{
							Debug.LogError("Unity mono3 "+true);
							AndroidManager.Instance.BuyResult(purchase);
						}
					}
					break;
					
			}
		}
	}

	public byte[] OnStateConflict(int slot, byte[] localData, byte[] serverData) {
		return null;
	}
	
	
	//ACHIEVE
	public void AchievePeace(int count) {
		string key = string.Empty;
		// Only these exact counts select a key. For example, a count of 150 leaves key empty, and
		// AchieveUpdate then does nothing, so the caller must pass the count at the moment it
		// reaches a milestone.
		switch(count)
		{
			case 100:
				key = "ACHIEVEMENT_ID_PEACE_100";
				break;
			case 200:	
				key="ACHIEVEMENT_ID_PEACE_200";
				break;
			case 365:
				key="ACHIEVEMENT_ID_PEACE_365";
				break;
			case 1095:
				key="ACHIEVEMENT_ID_PEACE_1095";
				break;
			case 1825:
				key="ACHIEVEMENT_ID_PEACE_1825";
				break;
		}
		
		AchieveUpdate(key);
	
	}
	
	public void AchieveDestroyMeteorite(int count) {
		string key=string.Empty;
		switch(count)
		{
			case 300:
				key="ACHIEVEMENT_ID_DESTROY_METEORITE_300";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_DESTROY_METEORITE_1000";
				break;
			case 2000:
				key="ACHIEVEMENT_ID_DESTROY_METEORITE_2000";
				break;
		}	
		AchieveUpdate(key);
	}
	public void AchieveDestroySlime(int count) {
		string key=string.Empty;
		switch(count)
		{
			case 300:	
				key="ACHIEVEMENT_ID_DESTROY_SLIME_300";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_DESTROY_SLIME_1000";
				break;
			case 2000:
				key="ACHIEVEMENT_ID_DESTROY_SLIME_2000";
				break;
		}	
		AchieveUpdate(key);
	}
	public void AchieveDestroyUFO(int count) {
		string key=string.Empty;
		switch(count)
		{
			case 300:
				key="ACHIEVEMENT_ID_DESTROY_UFO_300";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_DESTROY_UFO_1000";
				break;
			case 2000:
				key="ACHIEVEMENT_ID_DESTROY_UFO_2000";
				break;
		}
		AchieveUpdate(key);
	
	}
	public void AchieveDestroyBattleShip(int count) {
		string key=string.Empty;
		switch(count)
		{
			case 300:
				key="ACHIEVEMENT_ID_DESTROY_BATTLESHIP_300";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_DESTROY_BATTLESHIP_1000";
				break;
			case 2000:
				key="ACHIEVEMENT_ID_DESTROY_BATTLESHIP_2000";
				break;
		}	
		AchieveUpdate(key);
	}
	public void AchieveDestroyMonster(int count) {
		string key=string.Empty;
		switch(count)
		{
			case 300:
				key="ACHIEVEMENT_ID_DESTROY_MONSTER_300";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_DESTROY_MONSTER_1000";
				break;
			case 2000:
				key="ACHIEVEMENT_ID_DESTROY_MONSTER_2000";
				break;
		}
		AchieveUpdate(key);
	}
	public void AchieveDeath(long count) {
		string key=string.Empty;
		
		// The thresholds go from highest to lowest, so only the top tier reached is reported in a
		// call. For example, 5,250,000,000 selects DEATH_3 and reports no lower tier. These values
		// are above the int range, which is why count is a long.
		if(count >= 5500000000)
		{
			key="ACHIEVEMENT_ID_DEATH_5";
		}else if(count >= 5300000000)
		{
			key="ACHIEVEMENT_ID_DEATH_4";
		}else if(count >= 5200000000)
		{
			key="ACHIEVEMENT_ID_DEATH_3";
		}else if(count >= 5100000000)
		{
			key="ACHIEVEMENT_ID_DEATH_2";
		}else if(count >= 5000000000)
		{
			key="ACHIEVEMENT_ID_DEATH_1";
		}
		
		AchieveUpdate(key);
		
	}
	
	/// <summary>
	/// Empty names are skipped. PlayerPrefs.GetInt gives 0 for a key never stored, so a new key
	/// passes the check. The flag is set to 1 only inside the success callback, so a report that
	/// fails is sent again on the next call.
	/// </summary>
	public void AchieveUpdate(string achieveName)
	{
		if(achieveName.Length>0 && PlayerPrefs.GetInt(achieveName)==0)
		{
			Social.ReportProgress(achieveName,100.0, (bool success) => {
	                if(success)
	                {
						PlayerPrefs.SetInt(achieveName, 1);
					} else {	
	                          
	                }
	        });
		}
	}
	public void AchieveBirth(long count) {
		
		string key=string.Empty;
		
		// Same highest-first order as AchieveDeath. For example, 80,000,000 passes the 70,000,000
		// check and reports BIRTH_2; anything below 50,000,000 reports nothing.
		if(count >= 500000000)
		{
			key="ACHIEVEMENT_ID_BIRTH_5";
		}else if(count >= 200000000)
		{
			key="ACHIEVEMENT_ID_BIRTH_4";
		}else if(count >= 100000000)
		{
			key="ACHIEVEMENT_ID_BIRTH_3";
		}else if(count >= 70000000)
		{
			key="ACHIEVEMENT_ID_BIRTH_2";
		}else if(count >= 50000000)
		{
			key="ACHIEVEMENT_ID_BIRTH_1";
		}
		
		AchieveUpdate(key);
	
	}
	public void AchieveUseMoney(float count) {
		
		string key=string.Empty;
		
		if(count >= 30000)
		{
			key="ACHIEVEMENT_ID_USE_MONEY_5";
		}else if(count >= 10000)
		{
			key="ACHIEVEMENT_ID_USE_MONEY_4";
		}else if(count >= 7000)
		{
			key="ACHIEVEMENT_ID_USE_MONEY_3";
		}else if(count >= 5000)
		{
			key="ACHIEVEMENT_ID_USE_MONEY_2";
		}else if(count >= 3000)
		{
			key="ACHIEVEMENT_ID_USE_MONEY_1";
		}
		
		AchieveUpdate(key);
		
	}
	
	public void AchieveMeteoriteByMoon(int count) {
		
		string key=string.Empty;
		
		switch(count)
		{
			case 100:
				key="ACHIEVEMENT_ID_METEORITE_BY_MOON_100";
				break;
			case 200:
				key="ACHIEVEMENT_ID_METEORITE_BY_MOON_200";
				break;
			case 300:
				key="ACHIEVEMENT_ID_METEORITE_BY_MOON_300";
				break;
			case 500:
				key="ACHIEVEMENT_ID_METEORITE_BY_MOON_500";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_METEORITE_BY_MOON_1000";
				break;
		}	
		
		AchieveUpdate(key);
	}
	public void AchieveLaunchMissile(int count) {
		
		string key=string.Empty;
		
		switch(count)
		{
			case 500:
				key="ACHIEVEMENT_ID_LAUNCH_MISSILE_500";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_LAUNCH_MISSILE_1000";
				break;
			case 2000:
				key="ACHIEVEMENT_ID_LAUNCH_MISSILE_2000";
				break;
			case 3000:
				key="ACHIEVEMENT_ID_LAUNCH_MISSILE_3000";
				break;
			case 5000:
				key="ACHIEVEMENT_ID_LAUNCH_MISSILE_5000";
				break;
		}	
		
		// This key is reported directly and no PlayerPrefs flag is read or set, so every call with
		// a matching count sends the report again.
		if(key.Length>0)
		{
			Social.ReportProgress(key,100.0, (bool success) => {
				
	                if(success)
	                {
						
					} else {	
	                          
	                }
	        });
		}
	
	}
	
	
	
	public void AchieveLaunchSpaceFighter(int count) {
		
		string key = string.Empty;
		
		switch(count)
		{
			case 100:
				key="ACHIEVEMENT_ID_LAUNCH_SPACE_FIGHTER_100";
				break;
			case 300:
				key="ACHIEVEMENT_ID_LAUNCH_SPACE_FIGHTER_300";
				break;
			case 500:
				key="ACHIEVEMENT_ID_LAUNCH_SPACE_FIGHTER_500";
				break;
			case 700:
				key="ACHIEVEMENT_ID_LAUNCH_SPACE_FIGHTER_700";
				break;
			case 1000:
				key="ACHIEVEMENT_ID_LAUNCH_SPACE_FIGHTER_1000";
				break;
		}	
		
		AchieveUpdate(key);
	}
	public void AchieveLaunchRobot(int count) {
		
		string key = string.Empty;
		
		switch(count)
		{
			case 50:
				key="ACHIEVEMENT_ID_LAUNCH_ROBOT_50";
				break;
			case 100:
				key="ACHIEVEMENT_ID_LAUNCH_ROBOT_100";
				break;
			case 200:
				key="ACHIEVEMENT_ID_LAUNCH_ROBOT_200";
				break;
			case 400:
				key="ACHIEVEMENT_ID_LAUNCH_ROBOT_400";
				break;
			case 700:
				key="ACHIEVEMENT_ID_LAUNCH_ROBOT_700";
				break;
		}
		
		AchieveUpdate(key);
	
	}
	
	
	
	public void AchieveUpgrade(int count) {
		// One call adds the same count to all five upgrade achievements. Each one therefore moves
		// by count steps, whatever its own target is.
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_UPGRADE_1", count, (bool success) => {
		
        });
		
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_UPGRADE_2", count, (bool success) => {
		
        });
		
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_UPGRADE_3", count, (bool success) => {
	                	
        });

		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_UPGRADE_4", count, (bool success) => {
	                	
        });
        
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_UPGRADE_5", count, (bool success) => {
	                	
        });
	
	}
	
	public void AchieveResearch(int count) {
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_RESEARCH_1", count, (bool success) => {
		
        });
		
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_RESEARCH_2", count, (bool success) => {
		
        });
		
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_RESEARCH_3", count, (bool success) => {
	                	
        });

		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_RESEARCH_4", count, (bool success) => {
	                	
        });
        
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_RESEARCH_5", count, (bool success) => {
	                	
        });
    	
	}
	
	public void AchieveShare(int count) {
		// Adds count to each of the three share achievements in one call.
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_SHARE_1", count, (bool success) => {
		
        });
		
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_SHARE_2", count, (bool success) => {
		
        });
		
		PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_SHARE_3", count, (bool success) => {
	                	
        });
	}
	
	public void AchieveProceedDate(int count) {
		// Unlike AchieveUpgrade, only the highest tier reached is incremented, and it is
		// incremented by the whole count. For example, 7500 adds 7500 to PROCEED_DATE_7000, and
		// anything below 1000 increments nothing.
		if(count >= 10000)
		{
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PROCEED_DATE_10000", count, (bool success) => {
		                	
	        });
		}else if(count >= 7000)
		{
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PROCEED_DATE_7000", count, (bool success) => {
		                	
	        });   
		
		}else if(count >= 5000)
		{
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PROCEED_DATE_5000", count, (bool success) => {
		                	
	        });
				
		}else if(count >= 3000)
		{
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PROCEED_DATE_3000", count, (bool success) => {
		                  
	        });
			
		}else if(count >= 1000)
		{
			PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_PROCEED_DATE_1000", count, (bool success) => {
		                  
	        });
		}
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
