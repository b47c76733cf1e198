/*
 * Keeps one MonoBehaviour alive across scenes that loads, holds and saves the game's tables: earth
 * status, research, upgrades, events, last targets, damage history and graph points. It also opens
 * the menu popups and turns the two purchasable features on or off. Setting drives start-up: it
 * picks a language suffix, then loads each table. A table comes either from the SQLite database
 * through DBManager, which is then copied into PlayerPrefs, or from PlayerPrefs with the bundled
 * JSON in StreamingAssets as fallback. The get...Json methods build each save string by reading
 * the bundled template and overlaying in-memory values, so the templates fix the shape of every
 * saved table.
 */
using UnityEngine;
using System.Collections;
using Mono.Data.SqliteClient;
using System.Data;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using SimpleJSON;
using MiniJSON;

public class DataManager : MonoBehaviour 
{
	/// <summary>
	/// Cached by the instance getter; stays null until the first access finds or creates the
	/// component.
	/// </summary>
	private static DataManager _instance;
	public bool m_isDataClear;

	public string m_NickName = string.Empty;
	public int m_Time;

	public UILabel m_Label_Nickname;
	public UILabel m_Label_Title;
	public UILabel m_Label_Load;
	public UILabel m_Label_New;
	public UILabel m_Label_Alliance;

	public GameObject m_ExitPopup;
	public GameObject m_NewGamePopup;
	public GameObject m_InputPopup;

	DBManager m_DBManager;
	
	/// <summary>
	/// Earth status as strings in template order; LoadEarthStatus reads slot 6 as the hard-mode
	/// flag, and setNewGame changes slots 2, 3 and 4 when a start boost applies.
	/// </summary>
	public string[] m_EarthStatus;

	public List<Research> m_ResearchList = new List<Research>();
	public List<Upgrade> m_UpgradeList = new List<Upgrade>();
	public List<Event> m_EventList = new List<Event>();
	public List<LastTarget> m_LastTargetList = new List<LastTarget>();
	/// <summary>
	/// Maps the first column of ACT_GAMEDATA_TB to its second column; onSpeed and onAuto read their
	/// popup texts from here by key.
	/// </summary>
	public Dictionary<string, string> m_GameDataList = new Dictionary<string, string>();
	public List<InappData> m_InappList = new List<InappData>();
	public List<Damaged> m_DamageList = new List<Damaged>();
	/// <summary>
	/// Filled by setBuyList with productId mapped to the parsed purchase record; a repeated
	/// productId makes Dictionary.Add throw.
	/// </summary>
	public Dictionary<string, Dictionary<string, object>> m_BuyList = new Dictionary<string, Dictionary<string, object>>();
	/// <summary>
	/// Maps the part of an upgrade name before its first underscore to an entry of
	/// Defines.MAX_LEVEL, taken in the order the prefixes first appear; DataLoadOld does not clear
	/// it, so prefixes from an earlier load are kept and not re-added.
	/// </summary>
	public Dictionary<string, int> m_UpgradeMaxLevel = new Dictionary<string, int>();
	/// <summary>
	/// Buffer of graph rows, each a string[] whose first element is an integer date that
	/// compareDate sorts on.
	/// </summary>
	private ArrayList m_GraphData = new ArrayList();

	/// <summary>
	/// Month lengths for getDate, which rewrites the February entry to 29 or 28 on every pass.
	/// </summary>
	private int[] m_Days = {31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};

	public bool m_DBLoad;
	public bool m_ServerLoad;
	
	public string m_Title;
	public string m_Press;
	public string m_Upgrade_Need;
	public string m_Research_Need;
	public string[] m_EventData;
	public string m_AllianceName;

	public Popup m_Exit_Popup;
	public NewGamePopup m_New_Game_Popup;
	public InputPopup m_Input_Popup;

	public bool m_isExitPopupOpen;
	public bool m_isAutoResearch;
	public bool m_isSpeedBooster;

	public GameObject m_OptionPopup;
	public UIButton m_AutoButton;
	public UIButton m_SpeedButton;

	public IABPopup m_IABPopup;
	public GameObject m_AutoButtonOn;
	public GameObject m_AutoButtonLock;
	
	public UILabel m_TestText;

	public bool m_isHardMode;
	public bool m_isHardModeOpen;

	public int m_KarmaValue;

	public string m_SystemLanguage;
	/// <summary>
	/// True while this run is reading from the SQLite database; Setting sets it back to false after
	/// the database is deleted.
	/// </summary>
	public bool m_isDBLoad;

	public string m_LastLanguage;

	/// <summary>
	/// Start-boost definitions from StartBooster JSON, either one object or an array of objects
	/// (see setNewGame).
	/// </summary>
	public SimpleJSON.JSONNode m_StartBoostList;

	/// <summary>
	/// Marks that Setting has already checked for a database, so a retried Setting deletes the
	/// database instead of loading it again.
	/// </summary>
	public bool m_isDBLoadTry;

	// Data class
	public class Research
	{
		public string Name;
		public string Research_Name;
		public string Desc;
		public int Base_Cost;
		public int Add_Research_Cost;
		public int Ui_Position_X;
		public int Ui_Position_Y;
		public string Pre_Research_Name;
		public int Pre_Research_Level;
		public int Level;

		/// <summary>
		/// Expects ten fields in this order; int.Parse throws FormatException on any non-numeric
		/// cost, position or level field. The JSONNode overload below reads the same positions.
		/// </summary>
		public Research(string[] list)
		{
			this.Name = list[0];
			this.Research_Name = list[1];
			this.Desc = list[2];
			this.Base_Cost = int.Parse(list[3]);
			this.Add_Research_Cost = int.Parse(list[4]);
			this.Ui_Position_X = int.Parse(list[5]);
			this.Ui_Position_Y = int.Parse(list[6]);
			this.Pre_Research_Name = list[7];
			this.Pre_Research_Level = int.Parse(list[8]);
			this.Level = int.Parse(list[9]);
		}

		public Research(JSONNode list)
		{
			this.Name = list[0];
			this.Research_Name = list[1];
			this.Desc = list[2];
			this.Base_Cost = int.Parse(list[3]);
			this.Add_Research_Cost = int.Parse(list[4]);
			this.Ui_Position_X = int.Parse(list[5]);
			this.Ui_Position_Y = int.Parse(list[6]);
			this.Pre_Research_Name = list[7];
			this.Pre_Research_Level = int.Parse(list[8]);
			this.Level = int.Parse(list[9]);
		}
		
		//공식 Base_Cost * ( Add_Research_Cost * Level * 0.01f ) + Base_Cost
		public int cost{
			get{
				// Cost grows by Add_Research_Cost percent of the base per level, truncated to int
				// before the base is added: Base 100, Add 50, Level 3 gives 100 * 1.5 = 150, plus
				// 100 = 250.
				return (int)(this.Base_Cost * ( Add_Research_Cost * Level * 0.01f )) + this.Base_Cost;
			}
		}
	}

	public class Upgrade
	{
		public string Name;
		public string Upgrade_Name;
		public string Category;
		public string Desc;
		public int Base_Cost;
		public int Add_Upgrade_Cost;
		public int Ui_Position_X;
		public int Ui_Position_Y;
		public string Pre_Upgrade_Name;
		public int Pre_Upgrade_Level;
		public int Level;
		
		/// <summary>
		/// Same layout as Research but with Category at index 2, so every later field moves up by
		/// one and Level sits at index 10.
		/// </summary>
		public Upgrade(string[] list)
		{
			this.Name = list[0];
			this.Upgrade_Name = list[1];
			this.Category = list[2];
			this.Desc = list[3];
			this.Base_Cost = int.Parse(list[4]);
			this.Add_Upgrade_Cost = int.Parse(list[5]);
			this.Ui_Position_X = int.Parse(list[6]);
			this.Ui_Position_Y = int.Parse(list[7]);
			this.Pre_Upgrade_Name = list[8];
			this.Pre_Upgrade_Level = int.Parse(list[9]);
			this.Level = int.Parse(list[10]);
		}

		public Upgrade(JSONNode list)
		{
			this.Name = list[0];
			this.Upgrade_Name = list[1];
			this.Category = list[2];
			this.Desc = list[3];
			this.Base_Cost = int.Parse(list[4]);
			this.Add_Upgrade_Cost = int.Parse(list[5]);
			this.Ui_Position_X = int.Parse(list[6]);
			this.Ui_Position_Y = int.Parse(list[7]);
			this.Pre_Upgrade_Name = list[8];
			this.Pre_Upgrade_Level = int.Parse(list[9]);
			this.Level = int.Parse(list[10]);
		}
		
		//공식 Base_Cost * ( Add_Upgrade_Cost * Level * 0.01f ) + Base_Cost
		public long cost{
			get{
				// Same formula as Research.cost, returned as long; the product is computed in
				// float before the cast, so large values lose precision.
				return (long)(this.Base_Cost * ( Add_Upgrade_Cost * Level * 0.01f )) + this.Base_Cost;
			}
		}
	}
	
	public class Event
	{
		public int index;
		public string name;
		public string desc;
		public int condition_type;
		public float condition_value;
		public int condition_value2;
		public int count;
		public int cooltime;
		public int effect_type;
		public float effect_value;
		public int effect_staytime;
		public int is_goodnews;
		public int playdate;

		/// <summary>
		/// Set by the event_playdate setter and cleared by SaveEventInfo once the row is written to
		/// the database.
		/// </summary>
		public bool isChanged;

		/// <summary>
		/// Private month table for dateTofloat and getDate; getDate rewrites the February entry, so
		/// dateTofloat uses whatever value getDate last stored.
		/// </summary>
		private float[] m_Days = {31f, 28f, 31f, 30f, 31f, 30f, 31f, 31f, 30f, 31f, 30f, 31f};

		public Event(string[] list)
		{
			this.index = int.Parse(list[0]);
			this.name = list[1];
			this.desc = list[2];
			this.condition_type = int.Parse(list[3]);
			this.condition_value = float.Parse(list[4]);
			this.condition_value2 = int.Parse(list[5]);
			this.count = int.Parse(list[6]);
			this.cooltime = int.Parse(list[7]);
			this.effect_type = int.Parse(list[8]);
			this.effect_value = float.Parse(list[9]);
			this.effect_staytime = int.Parse(list[10]);
			this.is_goodnews = int.Parse(list[11]);
			this.playdate = int.Parse(list[12]);
		}

		public Event(JSONNode list)
		{
			this.index = int.Parse(list[0]);
			this.name = list[1];
			this.desc = list[2];
			this.condition_type = int.Parse(list[3]);
			this.condition_value = float.Parse(list[4]);
			this.condition_value2 = int.Parse(list[5]);
			this.count = int.Parse(list[6]);
			this.cooltime = int.Parse(list[7]);
			this.effect_type = int.Parse(list[8]);
			this.effect_value = float.Parse(list[9]);
			this.effect_staytime = int.Parse(list[10]);
			this.is_goodnews = int.Parse(list[11]);
			this.playdate = int.Parse(list[12]);
		}

		/// <summary>
		/// Writes go through this setter so the event is flagged for SaveEventInfo; assigning the
		/// field playdate directly skips the flag.
		/// </summary>
		public int event_playdate
		{
			get{
				return this.playdate;
			}
			
			set{
				isChanged = true;
				this.playdate = value;
			}
		}


		/// <summary>
		/// Decides whether this event fires for the measured value (and value2 for the count rules)
		/// against its condition, then applies the play-once, cooldown and hard-mode filters that
		/// can veto a match.
		/// </summary>
		public bool isEventPlay(float value, float value2 = 0){
			bool isPlay = false;

			// The remainder by 1000 picks the comparison rule and the thousands digit picks the
			// mode: condition_type 1003 compares with rule 3 and, through the check below, fires
			// only in hard mode.
			switch(this.condition_type % 1000){
			case Earth.POPULATION_UP:
				if( this.condition_value <= value ){
					isPlay = true;
				}
				break;

			case Earth.NON_DAMAGED_DAY:
			case Earth.DAMAGED_DAY:
			case Earth.MONEY_UP:
			case Earth.TEMPERATURE:
			case Earth.RESEARCH_TOTAL:
				if( this.condition_value <= value ){
					isPlay = true;
				}
				break;

			case Earth.POPULATION_DOWN:
				if( this.condition_value >= value ){
					isPlay = true;
				}
				break;

			case Earth.MONEY_DOWN:
				if( this.condition_value >= value ){
					isPlay = true;
				}
				break;

			// The stored condition is a packed date turned into a day count by dateTofloat, and it
			// must equal the current day count exactly.
			case Earth.EVENT_DAY:
				float tempCon = dateTofloat(this.condition_value);
				if( tempCon == value ){
					isPlay = true;
				}
				break;

			// getDate turns the day count into month*100+day, so the condition is a month-day
			// value such as 1231 that matches on that day of any year.
			case Earth.ANNIVERSARY:
				if( getDate(value) == this.condition_value ){
					isPlay = true;
				}
				break;

			case Earth.METEOR_DAMAGE:
			case Earth.UFO_DAMAGE:
			case Earth.BATTLESHIP_DAMAGE:
			case Earth.MONSTER_DAMAGE:
			case Earth.METEOR_DESTROY:
			case Earth.UFO_DESTROY:
			case Earth.BATTLESHIP_DESTROY:
			case Earth.MONSTER_DESTROY:
			case Earth.SLIME_DESTROY:
				if( this.condition_value == value ){
					isPlay = true;
				}
				break;

			// value must equal the condition exactly and value2 must be at least condition_value2,
			// e.g. condition 5 with condition_value2 10 fires for (5, 12) but not for (5, 8).
			case Earth.UPGRADE_COUNT:
				if( this.condition_value == value && this.condition_value2 <= value2 ){
					isPlay = true;
				}
				break;

			case Earth.RESEARCH_COUNT:
				if( this.condition_value == value && this.condition_value2 <= value2 ){
					isPlay = true;
				}
				break;

			case Earth.DISASTER:
				if( this.condition_value == value ){
					isPlay = true;
				}
				break;

			default:

				break;
			}

			// With count above zero, an event that has a playdate never fires again.
			if( this.count > 0 && this.event_playdate > 0 ){
				isPlay = false;
			}
			// Cooldown: played on day 100 with cooltime 30, the event is blocked while the current
			// date is below 130.
			if( this.event_playdate > 0 && this.cooltime > 0 && this.event_playdate + this.cooltime > GameManager.instance.m_Earth.m_Date){
				isPlay = false;
			}
			// Thousands digit 1 marks hard-mode-only events, which stay off unless
			// DataManager.m_isHardMode is set.
			if(this.condition_type/1000 == 1 && !DataManager.instance.m_isHardMode){
				isPlay = false;
			}

			return isPlay;
		}
		
		/// <summary>
		/// Splits date+1 as a packed year, month and day and returns a day count: 20240315 becomes
		/// 2024/3/16, giving 2024*365 + 16 + 506 leap days + 31 + 28 = 739341.
		/// </summary>
		public float dateTofloat(float date){
			int t_date = (int)date +1;
			int year = t_date / 10000;
			int month = t_date % 10000 / 100;
			int day = t_date % 100;
			int leapYear = year / 4;
			float result = year * 365 + day + leapYear ;
			for(int i=0; i<month-1; i++){
				result += m_Days[i];
			}
			return result;
		}
		
		/// <summary>
		/// Turns a day count back into month*100+day for the ANNIVERSARY rule, using the same steps
		/// as DataManager.getDate; 730 gives 1231.
		/// </summary>
		public float getDate(float date){
			float year = date/365f;
			int leap = (int)(year/4);
			year = (int)((date - leap - 1) / 365);
			
			float t_day = (date - leap - 1) % 365 + 1;
			float month = 1;
			int idx = 0;
			while(t_day > 0){
				if(year % 4 == 0){
					m_Days[1] = 29;
				}else{
					m_Days[1] = 28;
				}
				if(t_day - m_Days[idx] > 0){
					t_day -= m_Days[idx];
					month += 1;
				}else{
					break;
				}
				idx++;
			}
			float result = month * 100 + t_day;
			return result;
		}

		/// <summary>
		/// True only on the exact day playdate + effect_staytime, e.g. played on day 200 with
		/// staytime 5 gives true on 205 only; a staytime of 0 never ends.
		/// </summary>
		public bool isStayEnd(int date){
			if( this.event_playdate + this.effect_staytime == date && this.effect_staytime > 0){
				return true;
			}
			return false;
		}
	}
	
	public class LastTarget
	{
		public string KIND;
		public Vector3 POSITION;
		public float HP;

		/// <summary>
		/// Fields are kind, x, y, z and hp, the same order getLastTargetJson writes.
		/// </summary>
		public LastTarget(string[] list)
		{
			this.KIND = list[0];
			float x = float.Parse( list[1] );
			float y = float.Parse( list[2] );
			float z = float.Parse( list[3] );
			this.POSITION = new Vector3(x,y,z);
			this.HP = float.Parse(list[4]);
		}

		public LastTarget(JSONNode list)
		{
			this.KIND = list[0];
			float x = float.Parse( list[1] );
			float y = float.Parse( list[2] );
			float z = float.Parse( list[3] );
			this.POSITION = new Vector3(x,y,z);
			this.HP = float.Parse(list[4]);
		}
	}


	public class InappData{
		public string orderId;
		public string Sku;
		public string purchaseData;
		public string signature;
		public InappData(string[] list)
		{
			this.orderId = list[0];
			this.Sku = list[1];
			this.purchaseData = list[2];
			this.signature = list[3];
		}
	}
	
	public class Damaged
	{
		public int Date;
		public int Damage;
		public string Type;
		
		/// <summary>
		/// Builds a record directly from a date, an amount and a type.
		/// </summary>
		public Damaged(int date, int damage, string type){
			this.Date = date;
			this.Damage = damage;
			this.Type = type;
		}
		public Damaged(string[] list)
		{
			this.Date = int.Parse(list[0]);
			this.Damage = int.Parse(list[1]);
			this.Type = list[2];
		}

		/// <summary>
		/// JSON rows hold date, type, damage in that order, unlike the string[] rows from the
		/// database (date, damage, type); getDamageJson writes the JSON order.
		/// </summary>
		public Damaged(JSONNode list)
		{
			this.Date = int.Parse(list[0]);
			this.Damage = int.Parse(list[2]);
			this.Type = list[1];
		}

		/// <summary>
		/// Returns the values in database column order with the type wrapped in single quotes as an
		/// SQL string literal.
		/// </summary>
		public string[] getDBData(){
			string[] strList = new string[3];
			strList[0] = this.Date.ToString();
			strList[1] = this.Damage.ToString();
			strList[2] = "'"+this.Type+"'";
			return strList;
		}
	}

	/// <summary>
	/// Sorts graph rows by their first element as an int, in descending order, so after sorting
	/// index 0 holds the latest date and trimming to 30 keeps the newest rows.
	/// </summary>
	public class compareDate : IComparer
	{
		public compareDate(){}
		
		
		public int Compare(System.Object a, System.Object b)
		{
			int a_Date = int.Parse(((string[])a)[0]);
			int b_Date = int.Parse(((string[])b)[0]);
			if(a_Date < b_Date){
				return 1;
			}else if(a_Date > b_Date){
				return -1;
			}else{
				return 0;
			}
		}
	}

	/// <summary>
	/// Finds an existing DataManager in the scene, or else creates one on a new GameObject together
	/// with dbAccess and DBManager components, which Setting and Awake then look up with
	/// GetComponent.
	/// </summary>
	public static DataManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DataManager)) as DataManager;
				
				if (_instance == null)
				{
					// Create DataManager Object, If does not exist
					_instance = new GameObject("DataManager", typeof(DataManager)).GetComponent<DataManager>();
					
					// DB Access Component
					_instance.gameObject.AddComponent<dbAccess>();
					_instance.gameObject.AddComponent<DBManager>();
				}
				
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Start-up sequence. The language must be set first because every JSON path uses
	/// m_LastLanguage. The database is read only on the first try, and the table loads run in
	/// DataLoadOld before game data and start boosts. After a database load the database is
	/// deleted, so later runs read from PlayerPrefs, and the main scene is opened last.
	/// </summary>
	public void Setting()
	{
		try{
			m_SystemLanguage = Application.systemLanguage.ToString();
			if(m_DBManager == null){
				m_DBManager = GetComponent<DBManager>();
			}

			m_DBManager.setLanguage(m_SystemLanguage);
			setLanguage(m_SystemLanguage);

			// A second call, reached through the catch below, deletes the database instead of
			// loading it, so a failing database read falls back to PlayerPrefs and JSON.
			if( !m_isDBLoadTry){
				m_isDBLoadTry = true;
				m_isDBLoad = m_DBManager.isExistDB();
			}else{
				m_isDBLoad = false;
				m_DBManager.DeleteDB();
			}
		
			if( m_isDBLoad )
			{
				Debug.Log("Unity DataLoad DB Load");
				m_DBManager.Open();
			}
			Debug.Log("Unity DataLoad Start, Language is "+m_SystemLanguage);
			DataLoadOld();
			Debug.Log("Unity DataLoad Complete, Language is "+m_SystemLanguage);

			LoadGameData();
			Debug.Log("Unity GameData Complete, Language is "+m_SystemLanguage);

			LoadStartBoost();

			m_AllianceName = PlayerPrefs.GetString("ALLIANCE_NAME");
			Debug.Log("Unity DataManager Alliance Name is "+m_AllianceName);

			// The database contents have been copied into PlayerPrefs by the load methods, so it
			// is deleted here.
			if( m_isDBLoad ){
				Debug.Log("Unity DB Delete");
				m_isDBLoad = false;
				m_DBManager.DeleteDB();
			}

			ChangeScene(Defines.MAIN_SCENE);
		}catch(UnityException e){
			Debug.Log("Unity Setting Error : "+e);
			this.Setting();
		}
	}
	
	/// <summary>
	/// Adds the purchase record to m_InappList; when Contains reports it as present, every entry
	/// with the same orderId is replaced instead.
	/// </summary>
	public void addInappData(string[] list){
		InappData inappData = new InappData(list);
		if ( !this.m_InappList.Contains(inappData) ) {
			this.m_InappList.Add(inappData);
		}else{
			for (int i=0; i<m_InappList.Count; i++) {
				if( m_InappList[i].orderId.Equals(inappData.orderId)){
					m_InappList[i] = inappData;
				}
			}
		}
	}
	
	/// <summary>
	/// Turns a day count into a "yyyy.MM.dd" string by removing one leap day per four years, then
	/// walking the month table. For example, 730 gives year 1, day-of-year 365 and "0001.12.31".
	/// </summary>
	public string getDate(int date){
		int year = date / 365;
		int leap = year / 4;
		year = (date-leap-1) / 365;
		
		int day = (date -leap-1) % 365 + 1;
		int month = 1;
		int idx = 0;
		while(day > 0){
			if(year % 4 == 0){
				m_Days[1] = 29;
			}else{
				m_Days[1] = 28;
			}
			if(day - m_Days[idx] > 0){
				day -= m_Days[idx];
				month += 1;
			}else{
				break;
			}
			idx++;
		}
		
		return string.Format("{0:0000}.{1:00}.{2:00}",year,month,day);
	}

	/// <summary>
	/// Korean maps to an empty suffix, Japanese to _Jp and every other system language to _En; the
	/// suffix picks which bundled JSON files load.
	/// </summary>
	public void setLanguage(string language){
		if(language.Equals("Korean")){
			this.m_LastLanguage = string.Empty ;
		}else if(language.Equals("Japanese")){
			m_LastLanguage = "_Jp";
		}else{
			m_LastLanguage = "_En";
		}
	}

	/// <summary>
	/// Clears the in-memory lists and reloads them in order. The earth status comes first, then the
	/// research, upgrade and event tables, then event data, last targets and damage history.
	/// m_GameDataList and m_UpgradeMaxLevel are not cleared here.
	/// </summary>
	public void DataLoadOld()
	{
		this.m_UpgradeList.Clear();
		this.m_ResearchList.Clear();
		this.m_LastTargetList.Clear();
		this.m_EventList.Clear();
		this.m_GraphData.Clear();
		this.m_DamageList.Clear();
		// Called only for its effect on the database; the result is not used.
		if(m_isDBLoad){
			m_DBManager.isExistDamageTable();
		}
		
		LoadEarthStatus();
		LoadResearchInfo();
		LoadUpgradeInfo();
		LoadEventInfo();
		
		LoadEventData();
		LoadLastTarget();
		LoadDamageList();
	}

	/// <summary>
	/// Escape opens the exit popup, creating it under "UI Root" the first time in a scene. A second
	/// Escape calls onNo on it and marks it closed.
	/// </summary>
	void Update()
	{
		if( Input.GetKeyDown(KeyCode.Escape))
		{
			if( m_isExitPopupOpen == false ){
				if( Application.loadedLevel == Defines.GAME_SCENE ){
					// In the game scene an open game popup is first closed by clicking its own
					// button.
					if( GameManager.instance.m_isPopup ){
						GameManager.instance.m_GameButton[GameManager.instance.m_nPopupNo].OnClick();
					}
				}
				if(m_Exit_Popup == null)
				{
					GameObject popup = Instantiate(m_ExitPopup) as GameObject;
					popup.transform.parent = GameObject.Find("UI Root").transform;
					popup.transform.localPosition = Vector3.zero;
					popup.transform.localScale = Vector3.one;
					m_Exit_Popup = popup.GetComponent<Popup>();
				}else{
					m_Exit_Popup.gameObject.SetActive(true);
				}
				
				m_isExitPopupOpen = true;
			}else{
				m_Exit_Popup.onNo();
				m_isExitPopupOpen = false;
			}
		}
	}
	
	/// <summary>
	/// Reads PlayerPrefs IAB_Pref as JSON records separated by '|'. Each record is stored by
	/// productId, and AndroidManager.BuyResult is replayed for every product that checkPurchase
	/// confirms.
	/// </summary>
	public void setBuyList(){
		string prefs = PlayerPrefs.GetString("IAB_Pref");
		if( prefs.Length == 0 ){
			return ;
		}
		string[] list = prefs.Split('|');
		for(int i=0; i<list.Length; i++){
			Dictionary<string, object> json = parseJson(list[i]);
			m_BuyList.Add( json["productId"].ToString(), json );
			if( AndroidManager.Instance.checkPurchase( json["productId"].ToString() ) ){
				AndroidManager.Instance.BuyResult(json);
			}
		}
	}

	/// <summary>
	/// DontDestroyOnLoad keeps this object, and with it the loaded tables, through
	/// Application.LoadLevel calls.
	/// </summary>
	void Awake()
	{
		m_DBManager = GetComponent<DBManager>();
		DontDestroyOnLoad(this);
	}
	
	public void Signin()
	{
	}
	
	/// <summary>
	/// Loads the earth status from the database when m_isDBLoad is set, copying it to PlayerPrefs.
	/// Otherwise it uses the PlayerPrefs JSON, falling back to the bundled template for a new game.
	/// </summary>
	public void LoadEarthStatus()
	{
		//시작 하면 State 값 체크
		//있으면 DB에서 로딩
		//없으면 업으면 기본값 세팅
		
		if( m_isDBLoad ){
			this.m_EarthStatus = m_DBManager.getEarthState();
			this.m_DBLoad = true;
			Debug.Log("Unity DataLoad EarthStatus "+this.m_EarthStatus[0]);
			// Once hard mode is on it is never read back from the database, so a saved false
			// cannot turn it off.
			if( !m_isHardMode && this.m_EarthStatus.Length>6 ){
				m_isHardMode = bool.Parse( m_EarthStatus[6] );
			}
		
			Debug.Log("Unity DataLoad EarthStatus "+PlayerPrefs.GetString("ACT_EARTH_STATUS_TB")+", "+this.m_EarthStatus.Length);
			
			PlayerPrefs.SetString("ACT_EARTH_STATUS_TB", getEarthStatusJson(m_EarthStatus));
			
			Debug.Log("Unity DataLoad EarthStatus "+PlayerPrefs.GetString("ACT_EARTH_STATUS_TB"));
			return;
		}else{
			string EarthState = PlayerPrefs.GetString("ACT_EARTH_STATUS_TB");
			
			if(EarthState.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EARTH_STATUS_TB"+m_LastLanguage+ ".Json";
				WWW reader = new WWW(filePath);
				// Blocks the main thread until the StreamingAssets read completes, which is why
				// every loader below returns with its data already parsed.
				while (!reader.isDone) {}
				
				EarthState = reader.text;
			}
			
			Debug.Log("Unity DataLoad EarthStatus "+EarthState);
			JSONNode jsonTable = JSON.Parse(EarthState);
			m_EarthStatus = new string[jsonTable.Count];
			for (int i = 0; i < jsonTable.Count; i++) {
				// "NULL" entries are skipped, leaving a null slot in m_EarthStatus at that index.
				if(jsonTable[i].Value.Equals("NULL"))continue;
				m_EarthStatus[i] = jsonTable[i].Value;
			}
			
			m_DBLoad = true;
		}
	}

	/// <summary>
	/// Always read from the bundled file, never from PlayerPrefs or the database.
	/// </summary>
	public void LoadStartBoost()
	{
		string filePath = Application.streamingAssetsPath + "/JsonData/StartBooster"+m_LastLanguage+ ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		string StartBoost = reader.text;
		m_StartBoostList = JSON.Parse(StartBoost);
	}
	
	/// <summary>
	/// A null list from the database leaves m_LastTargetList empty and skips the PlayerPrefs copy.
	/// On the JSON path each array element becomes one LastTarget.
	/// </summary>
	public void LoadLastTarget()
	{
		if( m_isDBLoad ){
			ArrayList LastTargetList = m_DBManager.getLastTargetData();
			
			if(LastTargetList == null)
			{
				return;
			}
			
			for (int i = 0; i < LastTargetList.Count; i++) {
				this.m_LastTargetList.Add(new LastTarget(((string[])LastTargetList[i])));
			}
			
			PlayerPrefs.SetString("ACT_LAST_TARGET_TB", getLastTargetJson());
			
			Debug.Log("Unity DataLoad LastTarget "+PlayerPrefs.GetString("ACT_LAST_TARGET_TB"));
		}else{
			string LastTarget = PlayerPrefs.GetString("ACT_LAST_TARGET_TB");
			
			if(LastTarget.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_LAST_TARGET_TB"+m_LastLanguage + ".Json";
				WWW reader = new WWW(filePath);
				while (!reader.isDone) {}
				
				LastTarget = reader.text;
			}
			
			Debug.Log("Unity DataLoad LastTarget "+LastTarget);
			JSONNode jsonTable = JSON.Parse(LastTarget);
			
			for (int i = 0; i < jsonTable.Count; i++) {
				if(jsonTable[i].Value.Equals("NULL"))continue;
				this.m_LastTargetList.Add(new LastTarget(jsonTable[i]));
			}
		}
	}

	/// <summary>
	/// Same pattern as LoadLastTarget; JSON rows are read by the Damaged(JSONNode) constructor in
	/// date, type, damage order.
	/// </summary>
	public void LoadDamageList()
	{
		if( m_isDBLoad ){
			ArrayList DamageList = m_DBManager.getDamageList();
			
			if(DamageList == null)
			{
				return;
			}
			
			for (int i = 0; i < DamageList.Count; i++) {
				this.m_DamageList.Add(new Damaged(((string[])DamageList[i])));
			}
			
			PlayerPrefs.SetString("ACT_DAMAGE_TB", getDamageJson());
			Debug.Log("Unity DataLoad LoadDamageList "+PlayerPrefs.GetString("ACT_DAMAGE_TB"));
			
		}else{
			string Damage = PlayerPrefs.GetString("ACT_DAMAGE_TB");
			
			if(Damage.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_DAMAGE_TB"+m_LastLanguage + ".Json";
				WWW reader = new WWW(filePath);
				while (!reader.isDone) {}
				
				Damage = reader.text;
			}
			
			Debug.Log("Unity DataLoad LoadDamageList "+Damage);
			JSONNode jsonTable = JSON.Parse(Damage);
			
			for (int i = 0; i < jsonTable.Count; i++) {
				if(jsonTable[i].Value.Equals("NULL"))continue;
				this.m_DamageList.Add(new Damaged(jsonTable[i]));
			}
		}
	}

	/// <summary>
	/// Plays the click sound, then creates the new-game popup under "UI Root" once per scene,
	/// re-showing the same instance on later calls.
	/// </summary>
	public void onNewGame(){
		AudioManager.Instance.PlayOneShot("es_ui_click");

		if(m_New_Game_Popup == null)
		{
			GameObject popup = Instantiate(m_NewGamePopup) as GameObject;
			popup.transform.parent = GameObject.Find("UI Root").transform;
			popup.transform.localPosition = Vector3.zero;
			popup.transform.localScale = Vector3.one;
			m_New_Game_Popup = popup.GetComponent<NewGamePopup>();
		}else{
			m_New_Game_Popup.gameObject.SetActive(true);
		}
	}

	public void onInputPopup(){
		if(m_Input_Popup == null)
		{
			GameObject popup = Instantiate(m_InputPopup) as GameObject;
			popup.transform.parent = GameObject.Find("UI Root").transform;
			popup.transform.localPosition = Vector3.zero;
			popup.transform.localScale = Vector3.one;
			m_Input_Popup = popup.GetComponent<InputPopup>();
		}else{
			m_Input_Popup.gameObject.SetActive(true);
		}
	}

	public void DeleteLastTargetData(){
		m_DBManager.DeleteLastTargetData();
	}
	
	/// <summary>
	/// Slots 0 to 5 come from values, so at least six values are needed. Every index past 5 writes
	/// slot 6 with m_isHardMode in single quotes, and the result goes through the template in
	/// getEarthStatusJson.
	/// </summary>
	public void SaveEarthStatus(params object[] values)
	{
		string[] state = new string[m_EarthStatus.Length];
		for (int i = 0; i < state.Length; i++) {
			if( i > 5 ){
				state[6] = string.Format("'{0}'",m_isHardMode.ToString());
			}else{
				state[i] = values[i].ToString();
			}
			Debug.Log("Unity Mono list["+i+"] is "+state[i]+" count = "+state.Length);
		}
		PlayerPrefs.SetString("ACT_EARTH_STATUS_TB", getEarthStatusJson(state));
	}

	/// <summary>
	/// Only appends to m_LastTargetList; the parameterless overload below writes the whole list to
	/// PlayerPrefs.
	/// </summary>
	public void SaveLastTarget(params object[] values)
	{
		string[] state = new string[values.Length];
		for (int i = 0; i < state.Length; i++) {
			state[i] = values[i].ToString();
		}
		this.m_LastTargetList.Add(new LastTarget(state));
	}

	public void SaveLastTarget()
	{
		PlayerPrefs.SetString("ACT_LAST_TARGET_TB", getLastTargetJson());
	}


	public void SaveEarthGraphData(params object[] values)
	{
		string[] state = new string[values.Length];
		for (int i = 0; i < state.Length; i++) {
			state[i] = values[i].ToString();
		}
		m_GraphData.Add(state);
		SaveEarthGraphData();
	}

	public void SaveDamageList()
	{
			PlayerPrefs.SetString("ACT_DAMAGE_TB", getDamageJson());
	}

	/// <summary>
	/// Sorts newest first, keeps at most 30 rows, saves them and then empties the buffer, so rows
	/// stacked by StackGraphData are written once and not kept in memory.
	/// </summary>
	public void SaveEarthGraphData()
	{
		m_GraphData.Sort(new compareDate());
		if(m_GraphData.Count > 30){
			m_GraphData.RemoveRange(30,m_GraphData.Count - 30);
		}
		PlayerPrefs.SetString("ACT_EARTH_GRAPH_TB", getEarthGraphJson());
		m_GraphData.Clear();
	}

	/// <summary>
	/// Buffers a row without saving; once there are more than 30 rows the buffer is sorted newest
	/// first and trimmed back to 30.
	/// </summary>
	public void StackGraphData(params object[] values){
		string[] state = new string[values.Length];
		for (int i = 0; i < state.Length; i++) {
			state[i] = values[i].ToString();
		}
		m_GraphData.Add(state);
		if(m_GraphData.Count > 30){
			m_GraphData.Sort(new compareDate());
			m_GraphData.RemoveRange(30,m_GraphData.Count - 30);
		}
	}
	
	/// <summary>
	/// values must hold at least as many entries as the ACT_EVENT_DATA_TB template, since
	/// getEventDataJson indexes values by template position. Event info is saved alongside from
	/// m_EventList.
	/// </summary>
	public void SaveEventData(params object[] values)
	{
		PlayerPrefs.SetString("ACT_EVENT_DATA_TB", getEventDataJson(values));
		PlayerPrefs.SetString("ACT_EVENT_INFO_TB", getEventInfoJson());
	}

	/// <summary>
	/// Writes only events whose playdate changed through event_playdate, clearing each flag before
	/// the database update.
	/// </summary>
	public void SaveEventInfo()
	{
		for (int i=0; i<m_EventList.Count; i++) {
			if(m_EventList[i].isChanged){
				m_EventList[i].isChanged = false;
				m_DBManager.UpdateTable_EventInfo(m_EventList[i]);
			}
		}
	}
	
	/// <summary>
	/// Research rows come from the database or from PlayerPrefs, which holds them as Base64 written
	/// by getResearchJson; a new game falls back to the bundled template.
	/// </summary>
	void LoadResearchInfo()
	{
		//시작 하면 State 값 체크
		//있으면 DB에서 로딩
		//없으면 업으면 기본값 세팅
		if( m_isDBLoad ){
			
			ArrayList ResearchInfo = m_DBManager.getResearchInfo();
			for (int i = 0; i < ResearchInfo.Count; i++) {
				this.m_ResearchList.Add(new Research(((string[])ResearchInfo[i])));
			}
			
			PlayerPrefs.SetString("ACT_RESEARCH_INFO_TB", getResearchJson());
			
			Debug.Log("Unity DataLoad Research "+PlayerPrefs.GetString("ACT_RESEARCH_INFO_TB"));
		}else{
			string Research = PlayerPrefs.GetString("ACT_RESEARCH_INFO_TB");
			
			if(Research.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_RESEARCH_INFO_TB"+m_LastLanguage + ".Json";
				WWW reader = new WWW(filePath);
				while (!reader.isDone) {}
				
				Research = reader.text;
			}else{
				// Saved research is Base64 from SaveToBase64, so it is decoded and turned back
				// into JSON text for the parse below.
				JSONNode original = JSONNode.LoadFromBase64(Research);
				Research = original.ToString();
			}
			
			Debug.Log("Unity DataLoad Research "+Research);
			JSONNode jsonTable = JSON.Parse(Research);
			
			for (int i = 0; i < jsonTable.Count; i++) {
				if(jsonTable[i].Value.Equals("NULL"))continue;
				this.m_ResearchList.Add(new Research(jsonTable[i]));
			}
			// Rebuilds the list from the template overlaid with the loaded levels, so only rows
			// named in the current language template survive and their texts and costs come from
			// the template.
			JSONNode tempJson = JSONNode.LoadFromBase64(getResearchJson());
			this.m_ResearchList.Clear();
			for (int i = 0; i < tempJson.Count; i++) {
				if(tempJson[i].Value.Equals("NULL"))continue;
				this.m_ResearchList.Add(new Research(tempJson[i]));
			}
		}
	}
	
	/// <summary>
	/// The exit popup lives under the scene's UI Root and goes away with the scene, so the
	/// reference is cleared and Update creates a new one.
	/// </summary>
	public void ChangeScene(int SceneNo)
	{
		this.m_Exit_Popup = null;
		Application.LoadLevel(SceneNo);
	}
	
	/// <summary>
	/// Stores the current research levels as Base64 through getResearchJson.
	/// </summary>
	public void SaveResearchInfo(int slotNo)
	{
		PlayerPrefs.SetString("ACT_RESEARCH_INFO_TB", getResearchJson());
	}
	
	void LoadUpgradeInfo()
	{
		//시작 하면 State 값 체크
		//있으면 DB에서 로딩
		//없으면 업으면 기본값 세팅
		
		if( m_isDBLoad ){
			
			ArrayList UpgradeInfo = m_DBManager.getUpgradeInfo();
			for (int i = 0; i < UpgradeInfo.Count; i++) {
				Upgrade temp = new Upgrade(((string[])UpgradeInfo[i]));
				m_UpgradeList.Add(temp);
				// Each new prefix takes the next Defines.MAX_LEVEL entry: names A_1, A_2 and B_1
				// give A entry 0 and B entry 1.
				string[] temp2 = temp.Upgrade_Name.Split('_');
				if(!m_UpgradeMaxLevel.ContainsKey(temp2[0])){
					m_UpgradeMaxLevel.Add(temp2[0],Defines.MAX_LEVEL[m_UpgradeMaxLevel.Count]);
				}
			}
			PlayerPrefs.SetString("ACT_UPGRADE_INFO_TB", getUpgradeJson());
			
			Debug.Log("Unity DataLoad Upgrade "+PlayerPrefs.GetString("ACT_UPGRADE_INFO_TB"));
		}else{
			string Upgrade = PlayerPrefs.GetString("ACT_UPGRADE_INFO_TB");
			
			if(Upgrade.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_UPGRADE_INFO_TB"+m_LastLanguage + ".Json";
				WWW reader = new WWW(filePath);
				while (!reader.isDone) {}
				
				Upgrade = reader.text;
			}else{
				JSONNode original = JSONNode.LoadFromBase64(Upgrade);
				Upgrade = original.ToString();
			}
			
			Debug.Log("Unity DataLoad Upgrade "+Upgrade);
			JSONNode jsonTable = JSON.Parse(Upgrade);
			
			for (int i = 0; i < jsonTable.Count; i++) {
				if(jsonTable[i].Value.Equals("NULL"))continue;
				Upgrade temp = new Upgrade(jsonTable[i]);
				this.m_UpgradeList.Add(temp);
				string[] temp2 = temp.Upgrade_Name.Split('_');
				if(!m_UpgradeMaxLevel.ContainsKey(temp2[0])){
					m_UpgradeMaxLevel.Add(temp2[0],Defines.MAX_LEVEL[m_UpgradeMaxLevel.Count]);
				}
			}
			// As in LoadResearchInfo, the list is rebuilt from the template with levels matched by
			// Name; m_UpgradeMaxLevel was already filled from the first pass.
			JSONNode tempJson = JSONNode.LoadFromBase64(getUpgradeJson());
			this.m_UpgradeList.Clear();
			for (int i = 0; i < tempJson.Count; i++) {
				if(tempJson[i].Value.Equals("NULL"))continue;
				Upgrade temp = new Upgrade(tempJson[i]);
				this.m_UpgradeList.Add(temp);
			}
		}
	}
	
	/// <summary>
	/// Event rows follow the same sources as research, Base64 in PlayerPrefs. The list is not
	/// rebuilt through the template, so a row missing from PlayerPrefs stays missing.
	/// </summary>
	void LoadEventInfo()
	{
		//시작 하면 State 값 체크
		//있으면 DB에서 로딩
		//없으면 업으면 기본값 세팅
		if( m_isDBLoad ){
			
			ArrayList Event = m_DBManager.getEventInfo();
			for (int i = 0; i < Event.Count; i++) {
				this.m_EventList.Add(new Event(((string[])Event[i])));
			}
			
			PlayerPrefs.SetString("ACT_EVENT_INFO_TB", getEventInfoJson());
			
			Debug.Log("Unity DataLoad EventInfo "+PlayerPrefs.GetString("ACT_EVENT_INFO_TB"));
		}else{
			string EventInfo = PlayerPrefs.GetString("ACT_EVENT_INFO_TB");
			
			if(EventInfo.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EVENT_INFO_TB"+m_LastLanguage + ".Json";
				WWW reader = new WWW(filePath);
				while (!reader.isDone) {}
				
				EventInfo = reader.text;
			}else{
				JSONNode original = JSONNode.LoadFromBase64(EventInfo);
				EventInfo = original.ToString();
			}
			
			Debug.Log("Unity DataLoad EventInfo "+EventInfo);
			JSONNode jsonTable = JSON.Parse(EventInfo);
			
			for (int i = 0; i < jsonTable.Count; i++) {
				if(jsonTable[i].Value.Equals("NULL"))continue;
				this.m_EventList.Add(new Event(jsonTable[i]));
			}
		}
	}
	
	/// <summary>
	/// Event data is stored as plain JSON, not Base64. "NULL" entries leave a null slot in
	/// m_EventData.
	/// </summary>
	void LoadEventData()
	{
		if( m_isDBLoad ){
			m_EventData = m_DBManager.getEventData();
			PlayerPrefs.SetString("ACT_EVENT_DATA_TB", getEventDataJson(m_EventData));
		}else{
			string EventData = PlayerPrefs.GetString("ACT_EVENT_DATA_TB");
			
			if(EventData.Length == 0)
			{
				//New Game
				//Get Json Data
				string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EVENT_DATA_TB"+m_LastLanguage + ".Json";
				WWW reader = new WWW(filePath);
				while (!reader.isDone) {}
				
				EventData = reader.text;
			}
			
			Debug.Log("Unity DataLoad EvemtData "+EventData);
			JSONNode jsonTable = JSON.Parse(EventData);
			this.m_EventData = new string[jsonTable.Count];
			for (int i = 0; i < jsonTable.Count; i++) {
				if(jsonTable[i].Value.Equals("NULL"))continue;
				this.m_EventData[i] = jsonTable[i].Value;
			}
		}
	}
	
	/// <summary>
	/// Stores the current upgrade levels as Base64 through getUpgradeJson.
	/// </summary>
	public void SaveUpgradeInfo(int slotNo)
	{
		string upgrade = getUpgradeJson();
		PlayerPrefs.SetString("ACT_UPGRADE_INFO_TB", upgrade);
	}
	
	/// <summary>
	/// Always read from the bundled file. A key that appears twice, or a second load in the same
	/// run, makes Dictionary.Add throw.
	/// </summary>
	void LoadGameData(){
		//Get Json Data
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_GAMEDATA_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		string GameData = reader.text;
		
		Debug.Log("Unity DataLoad GameData "+GameData);
		JSONNode jsonTable = JSON.Parse(GameData);
		
		for (int i = 0; i < jsonTable.Count; i++) {
			if(jsonTable[i].Value.Equals("NULL"))continue;
			Debug.Log("Unity DataLoad GameData "+jsonTable[i][1].Value);
			this.m_GameDataList.Add(jsonTable[i][0].Value,jsonTable[i][1].Value);
		}
	}

    //게임이 정상 종료 되었을때, 어스 관련 자료를 지운다. 재시작시 어스 생성 완료를 예측하는 방법중 하나.
    public void GameEnd() {
        PlayerPrefs.SetString("ACT_DAMAGE_TB"         , string.Empty);
        PlayerPrefs.SetString("ACT_EARTH_GRAPH_TB"    , string.Empty);
        PlayerPrefs.SetString("ACT_EARTH_STATUS_TB"   , string.Empty);
        PlayerPrefs.SetString("ACT_EVENT_DATA_TB"     , string.Empty);
        PlayerPrefs.SetString("ACT_EVENT_INFO_TB"     , string.Empty);
        PlayerPrefs.SetString("ACT_LAST_TARGET_TB"    , string.Empty);
        PlayerPrefs.SetString("ACT_RESEARCH_INFO_TB"  , string.Empty);
        PlayerPrefs.SetString("ACT_UPGRADE_INFO_TB"   , string.Empty);
    }

	/// <summary>
	/// Clears the same eight keys as GameEnd, then reloads with DataLoadOld so every list rebuilds
	/// from the bundled templates when m_isDBLoad is false.
	/// </summary>
	public void ResetData(){
		PlayerPrefs.SetString("ACT_DAMAGE_TB",string.Empty);
		PlayerPrefs.SetString("ACT_EARTH_GRAPH_TB",string.Empty);
		PlayerPrefs.SetString("ACT_EARTH_STATUS_TB",string.Empty);
		PlayerPrefs.SetString("ACT_EVENT_DATA_TB",string.Empty);
		PlayerPrefs.SetString("ACT_EVENT_INFO_TB",string.Empty);
		PlayerPrefs.SetString("ACT_LAST_TARGET_TB",string.Empty);
		PlayerPrefs.SetString("ACT_RESEARCH_INFO_TB",string.Empty);
		PlayerPrefs.SetString("ACT_UPGRADE_INFO_TB",string.Empty);
		DataLoadOld();
	}
	
	/// <summary>
	/// Opens the database and reloads, then either asks for an alliance name or overwrites status
	/// slots 0 to 4 with fixed values and chooses a scene from slot 0.
	/// </summary>
	public void setTestMode(){
		//Temp Test Value
		m_DBManager.Open();
		DataLoadOld();
		
		m_AllianceName = PlayerPrefs.GetString("ALLIANCE_NAME");
		if(m_AllianceName.Length == 0){
			onInputPopup();
		}else{
			m_EarthStatus[0] = "739632"+string.Empty;
			m_EarthStatus[1] = "16"+string.Empty;
			m_EarthStatus[2] = "99999"+string.Empty;
			m_EarthStatus[3] = "5000000000"+string.Empty;
			m_EarthStatus[4] = "1000";
			
			if( instance.m_EarthStatus[0].Equals("737806")){
				ChangeScene(Defines.INTRO_SCENE);
			}else{
				ChangeScene(Defines.GAME_SCENE);
			}
		}
	}

	/// <summary>
	/// Asks the database for the rows still missing up to 30. When it returns null, the live
	/// m_GraphData list itself is returned; otherwise the last 30 buffered rows at most are
	/// appended.
	/// </summary>
	public ArrayList getGraphData(){
		int count = m_GraphData.Count;
		ArrayList list = m_DBManager.getGraphData(30-count);
		if( list == null ){
			list = m_GraphData;
		}else{
			for (int i=m_GraphData.Count-30<0?0:m_GraphData.Count-30; i<m_GraphData.Count; i++) {
				list.Add(m_GraphData[i]);
			}
		}

		return list;
	}

	/// <summary>
	/// Only events whose full condition_type matches, thousands digit included, are tested. The
	/// first one that fires is stamped with the current date, which also flags it for
	/// SaveEventInfo.
	/// </summary>
	public Event isEventPlay(int condition_type, float value, float value2 = 0){
		Event tempEvent = null;

		for (int i = 0; i < m_EventList.Count; i++) {
			if( condition_type == this.m_EventList[i].condition_type ){
				if(this.m_EventList[i].isEventPlay(value, value2)){
					tempEvent = this.m_EventList[i];
					this.m_EventList[i].event_playdate = GameManager.instance.m_Earth.m_Date;
					break;
				}
			}
		}

		return tempEvent;
	}

	/// <summary>
	/// Without a stored alliance name the name popup opens instead of a scene.
	/// </summary>
	public void onLoadGame(){
		m_AllianceName = PlayerPrefs.GetString("ALLIANCE_NAME");
		if(m_AllianceName.Length == 0){
			onInputPopup();
		}else{
			if( this.m_EarthStatus[0].Equals("737806") ){
				// Slot 0 matching the literal and the fourteenth loaded event never having played
				// sends the player to the intro scene.
				if(this.m_EventList[13].event_playdate.Equals(0)){
					ChangeScene(Defines.INTRO_SCENE);
				}else{
					ChangeScene(Defines.GAME_SCENE);
				}
			}else{
				ChangeScene(Defines.GAME_SCENE);
			}
		}
	}
	
	public void onNewGameStart()
	{
		onInputPopup();
	}
	
	/// <summary>
	/// Clears the saved tables and resets the PlayerPrefs counters, then applies any start boost
	/// whose date range includes today.
	/// </summary>
	public void setNewGame(){
		// Old Table Delete;
		ResetData();
		
		PlayerPrefs.SetInt( "Last_Date", 737806  );
		PlayerPrefs.SetFloat( "Use_Money", 0 );
		PlayerPrefs.SetString( "Add_Population", "0" );
		PlayerPrefs.SetString( "Maximum_Population", "0" );
		PlayerPrefs.SetInt( "Destroy_Moon", 0 );
		PlayerPrefs.SetInt( "Launch_Missile_Count", 0 );
		PlayerPrefs.SetInt( "Launch_SpaceFighter_Count", 0 );
		PlayerPrefs.SetInt( "Launch_Robot_Count", 0 );
		PlayerPrefs.SetString( "Total_Death", "0" );
		PlayerPrefs.SetFloat( "Slime_Damage", 0 );
		PlayerPrefs.SetFloat( "Slime_Destroy", 0 );
		// Karma is the previous Last_Servive_Date divided by 100 with integer division, so 1234
		// gives 12, before the stored value is reset.
		m_KarmaValue = PlayerPrefs.GetInt( "Last_Servive_Date" )/100;
		PlayerPrefs.SetInt( "Last_Servive_Date", 0 );


		// A list of exactly 8 entries is taken as one boost object with 8 fields and checked once;
		// any other count is taken as an array of boosts.
		int count = instance.m_StartBoostList.Count == 8 ? 1 : instance.m_StartBoostList.Count ;

		for (int i = 0; i < count; i++) {
			JSONNode json = instance.m_StartBoostList.Count == 8 ? instance.m_StartBoostList : instance.m_StartBoostList[i] ;
			int StartDate = json["START_DATE"].AsInt;
			int EndDate = json["END_DATE"].AsInt;
			// Today packed as yyyyMMdd, e.g. 20240315, so plain integer comparison with START_DATE
			// and END_DATE works as a date comparison.
			int nowDate = int.Parse(string.Format("{0}{1:00}{2:00}", System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day));
			if( StartDate <= nowDate && EndDate >= nowDate ){
				m_EarthStatus[2] = (int.Parse(m_EarthStatus[2]) + json[4].AsInt).ToString();
				m_EarthStatus[3] = (long.Parse(m_EarthStatus[3]) + json[5].AsInt).ToString();
				m_EarthStatus[4] = json[3].Value;
			}
		}
	}
	
	public void saveDB(){
	}
	
	public void onRestart(){
	}
	
	public void onShare(){
		AndroidManager.Instance.Share(false);
		ServerManager.instance.AchieveShare(1);
	}
	
	public void onAchieve(){
		ServerManager.instance.OpenAchieve();
	}
	
	public void onLeader(){
		ServerManager.instance.OpenLeader();
	}
	
	public void onOption(){
		//옵션팝업 보여줌
		m_OptionPopup.SetActive(true);
	}
	
	/// <summary>
	/// On Android, without the booster, a purchase popup opens with type 1 and its texts come from
	/// m_GameDataList. On other platforms the booster is enabled directly.
	/// </summary>
	public void onSpeed(){
		if(Application.platform == RuntimePlatform.Android){
			if( !m_isSpeedBooster ){
				m_IABPopup.gameObject.SetActive(true);
				string title = instance.m_GameDataList["SPEEDTITLE"];
				string value = instance.m_GameDataList["SPEED"];
				m_IABPopup.setPopup(title,value, 1);
			}
		}else{
			//인앱 없이 할 때
			SpeedSetting();
		}
	}
	
	/// <summary>
	/// Same as onSpeed with purchase type 0 and the auto-collect texts.
	/// </summary>
	public void onAuto(){
		if(Application.platform == RuntimePlatform.Android){
			if( !m_isAutoResearch ){
				m_IABPopup.gameObject.SetActive(true);
				string title = instance.m_GameDataList["AUTOCOLLECTTITLE"];
				string value = instance.m_GameDataList["AUTOCOLLECT"];
				m_IABPopup.setPopup(title,value, 0);
			}
		}else{
			//인앱 없이 할 때
			AutoSetting();
		}
	}
	
	/// <summary>
	/// The type matches the third argument given to setPopup: 0 buys the auto-research item, 1 the
	/// speed booster.
	/// </summary>
	public void onIABBuy(int type){
		m_IABPopup.gameObject.SetActive(false);
		if( type == 0 ){
			AndroidManager.Instance.BuyItem("se_autoresearch");
		}else if( type == 1 ){
			AndroidManager.Instance.BuyItem("se_speedbooster");
		}
	}
	
	public void onIABClose(){
		m_IABPopup.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Sets the flag, then updates whichever scene is loaded: the main scene's button sprite, or
	/// the game manager's booster.
	/// </summary>
	public void SpeedSetting(){
		m_isSpeedBooster = true;
		if( Application.loadedLevel.Equals(Defines.MAIN_SCENE) ){
			MainManager.instance.m_SpeedButton.normalSprite = "icon_speed_4";
		}
		if( Application.loadedLevel.Equals(Defines.GAME_SCENE) ){
			GameManager.instance.onSpeedBooster();
		}
	}

	/// <summary>
	/// Sets the flag, then unlocks the main scene's auto button or starts auto research in the game
	/// scene.
	/// </summary>
	public void AutoSetting(){
		m_isAutoResearch = true;
		if( Application.loadedLevel.Equals(Defines.MAIN_SCENE) ){
			MainManager.instance.m_AutoButtonLock.SetActive(false);
			MainManager.instance.m_AutoButtonOn.SetActive(true);
		}
		if( Application.loadedLevel.Equals(Defines.GAME_SCENE) ){
			GameManager.instance.onAutoResearch();
		}
	}
	
	/// <summary>
	/// Returns null when the text is not a JSON object, since the cast uses as.
	/// </summary>
	public Dictionary<string, object> parseJson(string list){
		Dictionary<string, object> dict = Json.Deserialize( list ) as Dictionary<string, object>;
		return dict;
	}
	
	/// <summary>
	/// Walks the digits from the right and puts a comma after every digit at position 4, 7 and so
	/// on: "1234567" becomes "1,234,567". An empty string returns empty, and a leading minus sign
	/// is treated like a digit.
	/// </summary>
	public string setComma(string number){
		
		string target = string.Empty;
		
		for (int i = 1; i <= number.Length; i++) {
			if( i > 1 && i % 3 == 1 ){
				target = number[number.Length - i] + "," + target;
			}else{
				target = number[number.Length - i] + target;
			}
		}
		return target;
	}
	
	/// <summary>
	/// Going to the background ends the plugin's session. Coming back runs AndroidManager's
	/// RootingCheck on Android and then starts a new session.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		if (pauseStatus){
			Debug.Log("go to Background");
			IgaworksUnityPluginAOS.Common.endSession();
		}else{
			Debug.Log("go to Foreground");
			if(Application.platform == RuntimePlatform.Android){
				AndroidManager.Instance.RootingCheck();
			}
			IgaworksUnityPluginAOS.Common.startSession();
		}
	}

	/// <summary>
	/// Reads the language template and writes the in-memory Level into each row whose first column
	/// equals a research Name. Rows with no match keep their template level, and the result is
	/// Base64.
	/// </summary>
	public string getResearchJson(){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_RESEARCH_INFO_TB"+m_LastLanguage+ ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode jsonTable = JSON.Parse(reader.text);
		for (int i = 0; i < jsonTable.Count; i++) {
			for (int j = 0; j < this.m_ResearchList.Count; j++) {
				if(jsonTable[i][0].Value.Equals(this.m_ResearchList[j].Name)){
					jsonTable[i]["LEVEL"].AsInt = this.m_ResearchList[j].Level;
				}
			}
		}
		return jsonTable.SaveToBase64();
	}
	
	/// <summary>
	/// Same overlay as getResearchJson, but for upgrades; the result is Base64.
	/// </summary>
	public string getUpgradeJson(){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_UPGRADE_INFO_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode jsonTable = JSON.Parse(reader.text);
		for (int i = 0; i < jsonTable.Count; i++) {
			for (int j = 0; j < this.m_UpgradeList.Count; j++) {
				if(jsonTable[i][0].Value.Equals(this.m_UpgradeList[j].Name)){
					jsonTable[i]["LEVEL"].AsInt = this.m_UpgradeList[j].Level;
				}
			}
		}
		return jsonTable.SaveToBase64();
	}
	
	/// <summary>
	/// Output length comes from the template. Template slots past data.Length take m_isHardMode as
	/// text, so a six-value array still gets a hard-mode entry.
	/// </summary>
	public string getEarthStatusJson(string[] data){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EARTH_STATUS_TB"+m_LastLanguage + ".Json";
		
		Debug.Log("Unity DataLoad EarthStatus path "+filePath);
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode jsonTable = JSON.Parse(reader.text);
		Debug.Log("Unity DataLoad EarthStatus "+jsonTable.ToString());
		for (int i = 0; i < jsonTable.Count; i++) {
			if( i < data.Length ){
				jsonTable[i].Value = data[i];
				Debug.Log("Unity DataLoad EarthStatus "+data[i]);
			}else{
				jsonTable[i].Value = this.m_isHardMode.ToString();
			}
		}
		Debug.Log("Unity DataLoad EarthStatus "+jsonTable.ToString());
		return jsonTable.ToString();
	}
	
	/// <summary>
	/// Each buffered row is copied by position into a fresh copy of the template, and the copies
	/// are collected in a JSON array. A row shorter than the template makes the string[] index
	/// throw.
	/// </summary>
	public string getEarthGraphJson(){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EARTH_GRAPH_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode mainjsonTable = JSON.Parse("[]");
		for (int i=0; i<this.m_GraphData.Count; i++) {
			JSONNode jsonTable = JSON.Parse(reader.text);
			for (int j = 0; j < jsonTable.Count; j++) {
				jsonTable[j].Value = ((string[])this.m_GraphData[i])[j];
			}
			mainjsonTable.Add(jsonTable);
		}
		return mainjsonTable.ToString();
	}
	
	/// <summary>
	/// Each damage record becomes a template copy in date, type, damage order, which the
	/// Damaged(JSONNode) constructor reads back.
	/// </summary>
	public string getDamageJson(){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_DAMAGE_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode mainjsonTable = JSON.Parse("[]");
		for (int i=0; i<this.m_DamageList.Count; i++) {
			JSONNode jsonTable = JSON.Parse(reader.text);
			jsonTable[0].AsInt = this.m_DamageList[i].Date;
			jsonTable[1].Value = this.m_DamageList[i].Type;
			jsonTable[2].AsInt = this.m_DamageList[i].Damage;
			mainjsonTable.Add(jsonTable);
		}
		return mainjsonTable.ToString();
	}
	
	/// <summary>
	/// Indexes data by template position, so a shorter data array throws IndexOutOfRangeException.
	/// </summary>
	public string getEventDataJson(object[] data){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EVENT_DATA_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode jsonTable = JSON.Parse(reader.text);
		for (int i = 0; i < jsonTable.Count; i++) {
			jsonTable[i].Value = data[i].ToString();
		}
		return jsonTable.ToString();
	}
	
	/// <summary>
	/// Matches template rows by their first column against each event's index as text and writes
	/// event_playdate; the result is Base64, as LoadEventInfo expects.
	/// </summary>
	public string getEventInfoJson(){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_EVENT_INFO_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode jsonTable = JSON.Parse(reader.text);
		for (int i = 0; i < jsonTable.Count; i++ ){
			for (int j = 0; j < m_EventList.Count; j++) {
				if( jsonTable[i][0].Value.Equals(""+m_EventList[j].index)){
					jsonTable[i]["event_playdate"].AsInt = m_EventList[j].event_playdate;
					Debug.Log("Unity DataLoad EventInfo "+m_EventList[j].event_playdate);
				}
			}
		}
		return jsonTable.SaveToBase64();
	}
	
	/// <summary>
	/// Each last target becomes a template copy holding kind, x, y, z and hp as strings, in the
	/// order the LastTarget(JSONNode) constructor reads them.
	/// </summary>
	public string getLastTargetJson(){
		string filePath = Application.streamingAssetsPath + "/JsonData/ACT_LAST_TARGET_TB"+m_LastLanguage + ".Json";
		WWW reader = new WWW(filePath);
		while (!reader.isDone) {}
		
		JSONNode mainjsonTable = JSON.Parse("[]");
		for (int i=0; i<this.m_LastTargetList.Count; i++) {
			JSONNode jsonTable = JSON.Parse(reader.text);
			jsonTable[0].Value = this.m_LastTargetList[i].KIND;
			jsonTable[1].Value = this.m_LastTargetList[i].POSITION.x.ToString();
			jsonTable[2].Value = this.m_LastTargetList[i].POSITION.y.ToString();
			jsonTable[3].Value = this.m_LastTargetList[i].POSITION.z.ToString();
			jsonTable[4].Value = this.m_LastTargetList[i].HP.ToString();
			mainjsonTable.Add(jsonTable);
		}
		return mainjsonTable.ToString();
	}
}
