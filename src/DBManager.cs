/*
 * Keeps the player's save in a SQLite file and makes a fresh copy from a per-language original
 * when needed. Every public method gets the sibling dbAccess component and checks that the save
 * file exists. It then opens the file, runs one query or update, and closes it again, so no
 * connection stays open between calls. setLanguage rewrites the two file names and has to run
 * before Open or any read or write, or they use the default file names. Reads return null when the
 * file is missing or the table is empty.
 */
using UnityEngine;
using System.Collections;

public class DBManager : MonoBehaviour
{
    //////////// Table Name ////////////
	//////// EarthStatus ////////
	#region DEFINE TABLE
    public const string ACT_EARTH_STATUS_TB = "ACT_EARTH_STATUS_TB";  //지구상태표
	//columns
	public const string COL_ROW_ID = "rowid";
	public const string COL_DATE = "DATE"; 
	public const string COL_TEMPERATURE = "TEMPERATURE"; 
	public const string COL_MONEY = "MONEY"; 
	public const string COL_POPULATION = "POPULATION"; 
	public const string COL_RESEARCH_POINT = "RESEARCH_POINT"; 
	public const string COL_USED_RESEARCH_POINT = "USED_RESEARCH_POINT";   
	public const string COL_IS_HARD_MODE = "IS_HARD_MODE"; 
	
	public const string ACT_RESEARCH_TB = "ACT_RESEARCH_INFO_TB";  //연구 정보 테이블
	//columns
	public const string COL_LEVEL = "LEVEL"; 
	public const string COL_NAME = "NAME";
	
	public const string ACT_UPGRADE_TB = "ACT_UPGRADE_INFO_TB";  //업그레이드 정보 테이블
	//columns
	public const string COL_UPGRADE_NAME = "UPGRADE_NAME";

	public const string ACT_DAMAGE_TB = "ACT_DAMAGE_TB";  //피해 정보 테이블
	//columns
	public const string COL_DAMAGE = "DAMAGE";
	public const string COL_TYPE = "TYPE";
	
	//그래프 데이터
	public const string ACT_EARTH_GRAPH_TB = "ACT_EARTH_GRAPH_TB";
	
    public const string ACT_GAMEDATA_TB = "ACT_GAMEDATA_TB";  //단계별 데이터 테이블
	
	//이벤트 정보
	public const string ACT_EVENT_INFO_TB = "ACT_EVENT_INFO_TB";
	
	public const string ACT_EVENT_DATA_TB = "ACT_EVENT_DATA_TB";
	public const string ACT_LAST_TARGET_TB = "ACT_LAST_TARGET_TB";
	#endregion
	
	/// <summary>
	/// LANGUAGE is not read anywhere in this class; the language choice goes through setLanguage
	/// instead.
	/// </summary>
	private const string LANGUAGE = "kr";
	
	/// <summary>
	/// DB_ORIGIN and DB_SAVEEARTH are mutable because setLanguage rewrites them, and every later
	/// call uses the rewritten names.
	/// </summary>
	private string DB_ORIGIN = "SaveEarth.sqlite";
	private string DB_SAVEEARTH = "SAABVCEDEEAFRGTHHI.IARBOCNDCEOFWG";
	
	private string DB_GAMEDATA = "GameData.sqlite";
	
	/// <summary>
	/// Wraps a value in single quotes and doubles any quote inside, so O'Neil becomes 'O''Neil'. A
	/// null value becomes an empty quoted literal.
	/// </summary>
	private static string QuoteSql(string value)
	{
		return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
	}
	
	/// <summary>
	/// Copies the original over the save when the save is missing or when CheckFile rejects it.
	/// Otherwise it opens the existing save. In every path it closes again, so it only prepares the
	/// file. Only UnityException is caught and logged; other exceptions reach the caller.
	/// </summary>
	public void Open()
	{
		try
		{
			dbAccess db = GetComponent<dbAccess>();
			if(!db.IsExistDB(DB_SAVEEARTH))
		   	{
                db.CopyDBToDocument(DB_SAVEEARTH, DB_ORIGIN);
				db.OpenDB(DB_SAVEEARTH);
			}
			else
			{
				if(!db.CheckFile(DB_SAVEEARTH))
				{
					db.CopyDBToDocument(DB_SAVEEARTH, DB_ORIGIN);
					db.OpenDB(DB_SAVEEARTH);
				}
				else
				{
					db.OpenDB(DB_SAVEEARTH);
				}
			}

			db.CloseDB();
		}
		catch(UnityException e) 
		{
			Debug.Log(e);
		}
	}
	
	/// <summary>
	/// Returns true only when the save file exists and CheckFile also accepts it. Any
	/// UnityException is logged and gives false.
	/// </summary>
	public bool isExistDB()
	{
		try
		{
			dbAccess db = GetComponent<dbAccess>();
			if(db.IsExistDB(DB_SAVEEARTH))
			{
				if(db.CheckFile(DB_SAVEEARTH))
					return true;
			}
		}
		catch(UnityException e) 
		{
			Debug.Log(e);
		}
		
		return false;
	}
	
	public void DeleteDB()
	{
		try
		{
			dbAccess db = GetComponent<dbAccess>();
			if(db.IsExistDB(DB_SAVEEARTH))
			{
				// Nothing is deleted when the save file does not exist.
				db.DeleteLastFile(DB_SAVEEARTH);
			}
		}
		catch(UnityException e) 
		{
			Debug.Log(e);
		}
	}
	
	/// <summary>
	/// Splits each name on '.' and puts the suffix before the extension. For example,
	/// "SaveEarth.sqlite" with "English" becomes "SaveEarth_En.sqlite", while "Korean" and
	/// "Japanese" keep the name as it is. Each call builds on the current names, so a second
	/// non-Korean call gives "SaveEarth_En_En.sqlite"; call it once per session.
	/// </summary>
	public void setLanguage(string language)
	{		
        string[] originDBName = DB_ORIGIN.Split('.');
        string[] savedbDBName = DB_SAVEEARTH.Split('.');
        
        string dbFileName = string.Empty;
        if(language.Equals("Korean"))
        {
            dbFileName = string.Empty;
        }
        else if(language.Equals("Japanese"))
        {
            dbFileName = string.Empty;
        }
        else
        {
            dbFileName = "_En";
        }
        
        // Only the first two parts of the split are kept, so this relies on each name having
        // exactly one dot.
        DB_ORIGIN = string.Format("{0}{1}.{2}", originDBName[0], dbFileName, originDBName[1]);
        DB_SAVEEARTH = string.Format("{0}{1}.{2}", savedbDBName[0], dbFileName, savedbDBName[1]);
        
        Debug.Log("DB Name is " + DB_ORIGIN);
	}
	
	public void CopyDB()
	{
        // Unlike Open and ResetData, this calls CopyDBToDocument with only the save name.
        dbAccess db = GetComponent<dbAccess>();
		if(!db.IsExistDB(DB_SAVEEARTH))
		{
			db.CopyDBToDocument(DB_SAVEEARTH);
			db.OpenDB(DB_SAVEEARTH);
		}
		else
		{
			db.CopyDBToDocument(DB_SAVEEARTH);
			db.OpenDB(DB_SAVEEARTH);
		}
		
		db.CloseDB();
	}
	
	void Update()
	{
	}

	/// <summary>
	/// Opens and closes the save, copies the language-specific original over it, then opens and
	/// closes again. After this, all saved progress comes from the original file.
	/// </summary>
	public void ResetData()
	{
        dbAccess db = GetComponent<dbAccess>();

		db.OpenDB(DB_SAVEEARTH);
		db.CloseDB();

		db.CopyDBToDocument(DB_SAVEEARTH, DB_ORIGIN);
		
		db.OpenDB(DB_SAVEEARTH);
		
		db.CloseDB();
	}
	
	public void SaveDBFile()
	{
		dbAccess db = GetComponent<dbAccess>();
		// Passes only the save file name; the dbAccess component decides where the data goes.
		db.SaveDBToDucument(DB_SAVEEARTH);
	}

	private void CreateTable(dbAccess db)
	{
	}
	
	//지구 기본정보 가져오기//

	public string[] getEarthState()
	{
        dbAccess db = GetComponent<dbAccess>();

        string itemToSelect = "*";

		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			// Only the first row is returned, as one string array in the table's column order.
			ArrayList list = db.SingleSelect(ACT_EARTH_STATUS_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return (string[])list[0];
			}
			
			db.CloseDB();
		}
		
		return null;
	}
	
	/// <summary>
	/// Creates the damage table with DATE and DAMAGE as INT and TYPE as TEXT, but only when the
	/// save exists and the table does not. It closes and returns early once the table is found.
	/// </summary>
	public void isExistDamageTable()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			
			if(db.isExistTable(ACT_DAMAGE_TB))
			{
				db.CloseDB();
				return;
			}
            
            string[] columns = new string[3];
            string[] types = new string[3];
        
            columns[0] = COL_DATE;
            columns[1] = COL_DAMAGE;
            columns[2] = COL_TYPE;
        
            types[0] = "INT";
            types[1] = "INT";
            types[2] = "TEXT";
            
            db.CreateTable(ACT_DAMAGE_TB, columns, types);
			db.CloseDB();
		}
	}
	
	/// <summary>
	/// Values are matched by position to DATE, TEMPERATURE, MONEY, POPULATION, RESEARCH_POINT and
	/// USED_RESEARCH_POINT. An optional seventh value goes to IS_HARD_MODE. The array must hold at
	/// least six entries, because the first six column slots are always filled.
	/// </summary>
	public void UpdateTable_EarthStatus(string[] values)
	{
		string[] columns = new string[values.Length];
		
		columns[0] = COL_DATE;
		columns[1] = COL_TEMPERATURE;
		columns[2] = COL_MONEY;
		columns[3] = COL_POPULATION;
		columns[4] = COL_RESEARCH_POINT;
		columns[5] = COL_USED_RESEARCH_POINT;
		if(values.Length > 6)
			columns[6] = COL_IS_HARD_MODE;
		
		dbAccess db = GetComponent<dbAccess>();

        if (db.IsExistDB(DB_SAVEEARTH))
        {
            db.OpenDB(DB_SAVEEARTH);
            db.UpdateDB(ACT_EARTH_STATUS_TB, columns, values);
            db.CloseDB();
        }
	}
	
	/// <summary>
	/// Works as an upsert keyed on the date in values[0]. If no graph row has that date, the whole
	/// array is inserted by position; otherwise the listed columns are updated. The array needs at
	/// least twelve entries in the column order below.
	/// </summary>
	public void UpdateTable_EarthGraphData(string[] values)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		//rowid, date, delivery, natural, accidental, warming, revenue, missile, aa, fighter, robot
		string[] columns = new string[values.Length];
		columns[0] = COL_DATE;
		columns[1] = COL_MONEY;
		columns[2] = COL_POPULATION;
		columns[3] = "DELIVERY";
		columns[4] = "NATURAL_DEATH";
		columns[5] = "ACCIDENTAL_DEATH";
		columns[6] = "WARMING_DEATH";
		columns[7] = "REVENUE";
		columns[8] = "MISSILE_COST";
		columns[9] = "AA_COST";
		columns[10] = "FIGHTER_COST";
		columns[11] = "ROBOT_COST";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			
			bool isSelected = db.SingleSelectCount(ACT_EARTH_GRAPH_TB, "*", COL_DATE, "=", values[0]);
			
            db.CloseDB();
			
			if(!isSelected)
            {
                db.OpenDB(DB_SAVEEARTH);
            	// InsertInto takes the values with no column list, so their order must match the
            	// table's own column layout.
            	db.InsertInto(ACT_EARTH_GRAPH_TB, values);
				db.CloseDB();
			}
			else
            {
                db.OpenDB(DB_SAVEEARTH);
				db.UpdateDB(ACT_EARTH_GRAPH_TB, columns, values);
                db.CloseDB();
			}
		}
	}
	
	/// <summary>
	/// Turns each object into text with ToString, so every entry must be non-null. The array needs
	/// at least twelve entries in the order of the column names below.
	/// </summary>
	public void UpdateTable_EventData(object[] list)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		//운석 공격
		//UFO 공격
		//함선 공격
		//괴물 공격
		//운석 파괴
		//UFO 파괴
		//함선 파괴
		//괴물 파괴
		//연속 공격 날짜
		//연속 공격 안한 날짜
		//인구 퍼센트
		//경제력 퍼센트
		string[] columns = new string[list.Length];
		columns[0] = "METEOR_DAMAGE";
		columns[1] = "UFO_DAMAGE";
		columns[2] = "BATTLESHIP_DAMAGE";
		columns[3] = "MONSTER_DAMAGE";
		columns[4] = "METEOR_DESTROY";
		columns[5] = "UFO_DESTROY";
		columns[6] = "BATTLESHIP_DESTROY";
		columns[7] = "MONSTER_DESTROY";
		columns[8] = "CHAIN_DAMAGE_DATE";
		columns[9] = "NON_CHAIN_DAMAGE_DATE";
		columns[10] = "POPULATION_PERCENT";
		columns[11] = "MONEY_PERCENT";
		
		string[] values = new string[list.Length];
		
		for(int i=0; i<list.Length; ++i)
		{
			values[i] = list[i].ToString();
		}
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			
			db.UpdateDB(ACT_EVENT_DATA_TB, columns, values);
			
			db.CloseDB();
		}
	}
	
	public void UpdateTable_EventInfo(DataManager.Event even)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string[] columns = new string[1];
		columns[0] = "event_playdate";
		
		string[] values = new string[1];
		// Only the play date is written, and only on the row whose idx equals the event's index.
		// The index is numeric, so it is passed unquoted.
		values[0] = even.event_playdate.ToString();
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			
			db.UpdateWhere(ACT_EVENT_INFO_TB, columns, values, "idx", even.index.ToString());
			
			db.CloseDB();
		}
	}
	
	public ArrayList getGraphData(int count)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			// The rows come back reversed, so callers get the opposite of the order dbAccess
			// returns. An empty result gives null instead of an empty list.
			ArrayList list = db.SingleSelectCount(ACT_EARTH_GRAPH_TB, itemToSelect, count);
			if(list.Count > 0)
			{
				db.CloseDB();
				list.Reverse();
				return list;
			}
			
			db.CloseDB();
		}
		return null;
	}
	
	public ArrayList getResearchInfo()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			ArrayList list = db.SingleSelect(ACT_RESEARCH_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return list;
			}
			
			db.CloseDB();
		}
		return null;
	}
	
	/// <summary>
	/// Writes only the LEVEL column, on the row whose NAME matches the research name. The name is
	/// quoted with QuoteSql so an apostrophe in it cannot break the WHERE clause.
	/// </summary>
	public void UpdateTable_ResearchInfo(DataManager.Research research)
	{
		//rowid, level, name
		string[] columns = new string[1];
		columns[0] = COL_LEVEL;
		
		string[] values = new string[1];
		values[0] = research.Level.ToString();
		
		dbAccess db = GetComponent<dbAccess>();
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
            db.UpdateWhere(ACT_RESEARCH_TB, columns, values, COL_NAME, QuoteSql(research.Name));
            db.CloseDB();
		}
	}
	
	//기본 업그레이드 정보 가져오기//
	
	public ArrayList getUpgradeInfo()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			ArrayList list = db.SingleSelect(ACT_UPGRADE_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return list;
			}
			
			db.CloseDB();
		}
		return null;
	}
	
	//이벤트 정보 가져오기//
	public ArrayList getEventInfo()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			ArrayList list = db.SingleSelect(ACT_EVENT_INFO_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return list;
			}
			
			db.CloseDB();
		}
		return null;
	}
	
	/// <summary>
	/// Like getEarthState, this returns only the first row of the event data table.
	/// </summary>
	public string[] getEventData()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			ArrayList list = db.SingleSelect(ACT_EVENT_DATA_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return (string[])list[0];
			}
			
			db.CloseDB();
		}
		return null;
	}
	
	public ArrayList getDamageList()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			ArrayList list = db.SingleSelect(ACT_DAMAGE_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return list;
			}
			
			db.CloseDB();
		}
		
		return null;
	}
	
	/// <summary>
	/// Same scheme as UpdateTable_ResearchInfo, but the row is matched on UPGRADE_NAME.
	/// </summary>
	public void UpdateTable_UpgradeInfo(DataManager.Upgrade upgrade)
	{
		//rowid, level, name
		string[] columns = new string[1];
		columns[0] = COL_LEVEL;
		
		string[] values = new string[1];
		values[0] = upgrade.Level.ToString();
		
		dbAccess db = GetComponent<dbAccess>();
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
            db.UpdateWhere(ACT_UPGRADE_TB, columns, values, COL_UPGRADE_NAME, QuoteSql(upgrade.Upgrade_Name));
            db.CloseDB();
		}
	}
	
	//게임 데이터 가져오기//
	public ArrayList getGameData()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		// Copies the current DB_ORIGIN into the game data file before each read. After
		// setLanguage, the rows therefore come from the language-specific original. This method
		// does not check whether the file exists first.
		db.CopyDBToDocument(DB_GAMEDATA, DB_ORIGIN);
		db.OpenDB(DB_GAMEDATA);
		ArrayList list = db.SingleSelect(ACT_GAMEDATA_TB, itemToSelect);
		if(list.Count > 0)
		{
			db.CloseDB();
			return list;
		}
		
		db.CloseDB();
		
		return null;
	}
	
	//최근 타겟 데이터 가져오기//
	public ArrayList getLastTargetData()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string itemToSelect = "*";
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
            db.OpenDB(DB_SAVEEARTH);
			ArrayList list = db.SingleSelect(ACT_LAST_TARGET_TB, itemToSelect);
			if(list.Count > 0)
			{
				db.CloseDB();
				return list;
			}
			
			db.CloseDB();
		}
		
		return null;
	}
	
	/// <summary>
	/// values[0] is quoted in place, so the caller's array is changed. Passing the same array again
	/// would quote it a second time.
	/// </summary>
	public void InsertLastTargetData(string[] values)
	{
		values[0] = QuoteSql(values[0]);
		dbAccess db = GetComponent<dbAccess>();
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			
			db.InsertInto(ACT_LAST_TARGET_TB, values);
			
			db.CloseDB();
		}
	}
	
	public void DeleteLastTargetData()
	{
		dbAccess db = GetComponent<dbAccess>();
		
		if(db.IsExistDB(DB_SAVEEARTH))
		{
			db.OpenDB(DB_SAVEEARTH);
			int count = db.SingleSelect(ACT_LAST_TARGET_TB, "*").Count;
			db.CloseDB();
			
			if(count > 0)
			{
				db.OpenDB(DB_SAVEEARTH);
				
				db.DeleteTable(ACT_LAST_TARGET_TB);
				
				db.CloseDB();
			}
		}
	}
	
	/// <summary>
	/// Inserts a damage record only when no row matches all three of DATE, DAMAGE and TYPE at once,
	/// so an identical record is never added twice. Values must be in that order, with at least
	/// three entries.
	/// </summary>
	public void UpdateTable_Damage(string[] values)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		string[] col = new string[values.Length];
        string[] par = new string[values.Length];
		
		col[0] = COL_DATE;
        col[1] = COL_DAMAGE;
        col[2] = COL_TYPE;
		
        par[0] = "=";
        par[1] = "=";
        par[2] = "=";

        if(db.IsExistDB(DB_SAVEEARTH))
        {
            db.OpenDB(DB_SAVEEARTH);
            
            string[] list = db.SingleSelectWhereMulti(ACT_DAMAGE_TB, "*", col, par, values);
            
            db.CloseDB();
            
            // A null first element from the multi-column select is taken to mean no matching row
            // exists.
            if(list[0] == null)
            {
                db.OpenDB(DB_SAVEEARTH);
                db.InsertInto(ACT_DAMAGE_TB, values);
                db.CloseDB();
            }
		}
	}
	
	    //특정 테이블의 날짜 데이터 가져오기//
	
	public string[] getData(string dbName, string strTableName, string colName, string colValue)
	{
		dbAccess db = GetComponent<dbAccess>();

        if(db.IsExistDB(dbName))
        {
            db.OpenDB(dbName);
            string[] list = db.SingleSelectWhere(strTableName, "*", colName, "=", colValue);
            if(list.Length > 0)
            {
                db.CloseDB();
                return list;
            }
            
            db.CloseDB();
        }
		
		return null;
	}
	
	/// <summary>
	/// Returns true whenever the table holds at least one row, and false when it is empty or the
	/// file is missing.
	/// </summary>
	public bool isExistRow(string dbName, string strTableName)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		if(db.IsExistDB(dbName))
		{
			db.OpenDB(dbName);
			ArrayList list = db.SingleSelect(strTableName, "*");
			if(list.Count > 0)
			{
				db.CloseDB();
				return true;
			}
			
			db.CloseDB();
		}
		
		return false;
	}
	
	///////////////////////TableRow 갯수///////////////////////////
	public int getRowCount(string dbName, string strTableName)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		int count = 0;
		
		if(db.IsExistDB(dbName))
		{
			db.OpenDB(dbName);
			ArrayList list = db.SingleSelect(strTableName, "*");
			count = list.Count;
			db.CloseDB();
		}
		return count;
	}
	
	/////////////Is Select Where//////////////
	public bool isSelectWhere(string dbName, string strTableName, string itemToSelect, string wCol, string wPar, string wValue)
	{
		dbAccess db = GetComponent<dbAccess>();
		
		if(db.IsExistDB(dbName))
		{
			db.OpenDB(dbName);
			
			string[] list = db.SingleSelectWhere(strTableName, itemToSelect, wCol, wPar, wValue);
		
			if(list.Length > 0)
			{
				db.CloseDB();
				return true;
			}
			
			db.CloseDB();
		}
		
		return false;
	}
}
