/*
 * Keeps one SQLite connection for the game's data and runs text queries through it. Awake sets the
 * working folder from the platform, so the path, copy and open methods rely on Awake having run
 * first. The bundled database is first copied out of the package (CreateDB or CopyDBToDocument),
 * then opened with OpenDB, then read or written through the query methods. Each query method
 * builds its SQL by joining strings and reuses the shared command and reader fields. Each write
 * runs one statement between BeginTran and CommitTran, and CloseDB releases the reader, the
 * command and the connection in that order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Data;
using Mono.Data.SqliteClient;
using System.Text;
using System.IO;

public class dbAccess : MonoBehaviour {
    /// <summary>
    /// CreateDB and OpenDB set connection to the last connection string they built. dbcon, dbcmd
    /// and reader are shared by every method, so each query replaces the command and reader left by
    /// the one before.
    /// </summary>
    private string connection;
    private IDbConnection dbcon;
    private IDbCommand dbcmd;
    private IDataReader reader;

    // for sqlite
    private StringBuilder builder;

    /// <summary>
    /// Folder for the working copy of the database. It is empty until Awake sets it, so a path
    /// built before then is just a slash followed by the file name.
    /// </summary>
    private string PATH = string.Empty;
    // 또는 Application.persistentDataPath 을 사용한다.
    void Awake()
    {
        // The Windows editor uses the persistent data folder. Every other platform uses a fixed
        // app-private folder instead.
        PATH = (Application.platform == RuntimePlatform.WindowsEditor) ? Application.persistentDataPath : "/data/data/com.RalriDor.Save_Earth/files";
    }
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {

	}

    public bool IsExistDB(string p)
    {
        // Checks only the working copy under PATH, not the bundled one. For example, p = "game.db"
        // checks PATH + "/game.db".
        string path = PATH + "/" + p;
        if (!File.Exists(path))
            return false;
        else
            return true;    
    }

    public bool IsExistDBOrigin(string p)
    {
        // Looks in the streaming assets folder, where the bundled original is kept. File.Exists
        // returns false whenever that path is a URL rather than a plain file path.
        string path = Application.streamingAssetsPath + "/" + p;

        Debug.Log("Unity mono dbPath = " + path);

        if (!File.Exists(path))
        {
            Debug.Log("Unity mono dbPath = false");
            return false;
        }
        else
        {
            Debug.Log("Unity mono dbPath = true");
            return true;
        }

    }

    // sqlite DB
    public void CreateDB(string p)
    {
        string path = PATH + "/" + p;
        // The bundled copy is extracted only when no working copy exists, so an existing database
        // keeps its data from one launch to the next.
        if (!File.Exists(path))
        {
            Debug.LogWarning("File \"" + path + "\" does not exist. " + "Attempting to create from \"" + Application.dataPath + "!/assets/" + p);

            /* jar:file -- idk why this works but it does
             * if it isn't obvious, this statement just parses
             * our apk, finds the assets folder and then creates
             * the db in the persistant data folder outside the
             * compressed area (see "path")
             */

            WWW loadDB = new WWW("jar:file://" + Application.dataPath + "!/assets/" + p);
            // Spins until the request finishes, so the whole read happens inside this call.
            while (!loadDB.isDone) { }
            File.WriteAllBytes(path, loadDB.bytes);
        }

        // open the db as an sqlite connection so we can actually ~use~ the damn thing
        connection = "URI=file:" + path; //"URI=file:Path to database file" 
        Debug.Log("Stablishing connection to: " + connection);
        dbcon = new SqliteConnection(connection);
        // The connection is opened after the copy step, so it always points at the working copy
        // and never at the packaged file.
        dbcon.Open();
    }

    /// <summary>
    /// Builds the working-copy path from PATH and opens it with no copy step. CreateDB or a copy
    /// method must already have put the file there if its tables are needed.
    /// </summary>
    public void OpenDB(string p)
    {
        Debug.Log("Call to OpenDB:" + p);

        // path to database file
        string pth = PATH + "/" + p;
        connection = "URI=file:" + pth;

        // open the db as an sqlite conn. 8)
        Debug.Log("Stablishing connection to: " + connection);

        dbcon = new SqliteConnection(connection);

        // A failed open is caught here, and the only trace is the database name written into
        // DataManager's test text. dbcon keeps the unopened connection, so later queries run
        // against it.
        try
        {
            dbcon.Open(); //Open connection to the database.
        }
        catch (Exception)
        {
            DataManager.instance.m_TestText.text = "test " + dbcon.Database;
        }
    }

    /// <summary>
    /// Works like the one-argument overload, but takes the folder from the caller instead of PATH.
    /// </summary>
    public void OpenDB(string p, string path)
    {
        Debug.Log("Call to OpenDB:" + p);

        // path to database file
        string pth = path + "/" + p;
        connection = "URI=file:" + pth;

        // open the db as an sqlite conn. 8)
        Debug.Log("Stablishing connection to: " + connection);

        dbcon = new SqliteConnection(connection);

        try
        {
            dbcon.Open(); //Open connection to the database.
        }
        catch (Exception)
        {
            DataManager.instance.m_TestText.text = "test " + dbcon.Database;
        }
    }

    public void CloseDB()
    {
        // The reader is closed before the command is disposed and the connection is closed. dbcon
        // must be non-null, so a second CloseDB in a row throws.
        if (reader != null) { reader.Close(); reader = null; }
        if (dbcmd != null) { dbcmd.Dispose(); dbcmd = null; }
        dbcon.Close();
        dbcon = null;
    }

    /// <summary>
    /// Runs any SQL and returns the shared reader. The next query on this object replaces the
    /// reader field, and CloseDB closes whatever reader is stored there.
    /// </summary>
    public IDataReader BasicQuery(string query)
    {
        dbcmd = dbcon.CreateCommand(); // create empty command
        dbcmd.CommandText = query; // fill the command
        reader = dbcmd.ExecuteReader(); // execute command which returns table.

        return reader;
    }

    public bool CreateTable(string name, string[] col, string[] colType)
    {
        // Builds the column list from parallel arrays. For example, col {"id","pt"} with colType
        // {"INTEGER","TEXT"} gives CREATE TABLE t(id INTEGER, pt TEXT). col needs at least one
        // entry, and colType needs at least as many entries as col.
        string query = "CREATE TABLE " + name + "(" + col[0] + " " + colType[0];
        for (int i = 1; i < col.Length; i++)
        {
            query += ", " + col[i] + " " + colType[i];
        }
        query += ")";
        // Any failure, including a table that already exists, is logged and returned as false.
        try
        {
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            reader = dbcmd.ExecuteReader();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            return false;
        }
        return true;
    }
    //테이블 및 삭제를 할 때 사용한다.
    public bool CreateTable(string query)
    {
        // Runs any statement text, so it also serves for drops and other schema changes. The
        // caller learns only whether it succeeded or failed.
        try
        {
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            reader = dbcmd.ExecuteReader();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            return false;
        }
        return true;
    }

    public int InsertIntoSingle(string tableName, string colName, string value)
    {
        // colName and value are inserted without quotes, so a text value must bring its own, as in
        // value "'abc'".
        string query = "INSERT INTO " + tableName
                + "(" + colName + ") " + "VALUES (" + value + ")";

        try
        {
            // Each insert runs inside its own Begin/Commit pair.
            BeginTran();

            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();

            CommitTran(); // 입력~Commit 하기 전가지는 다른 입력 쿼리가 처리되지 않는다.
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            RollbackTran();
            return 0;
        }
        return 1;
    } //insertIntoSingle

    // Table에 열을 지정하여 값 입력을 하고 싶을 때 사용한다.
    public int InsertIntoSpecific(string tableName, string[] col, string[] values)
    {
        // Unlike the other inserts, every column name and every value is wrapped in single quotes.
        // For example, col {"a","b"} with values {"1","x"} gives INSERT INTO t ('a', 'b') VALUES
        // ('1', 'x').
        string query = "INSERT INTO " + tableName + " ('" + col[0];

        for (int i = 1; i < col.Length; i++)
        {
            query += "', '" + col[i];
        }
        query += "') VALUES ('" + values[0];
        // values is walked by the length of col, so it needs at least as many entries as col, and
        // any extra values are ignored.
        for (int j = 1; j < col.Length; j++)
        {
            query += "', '" + values[j];
        }
        query += "')";
        Debug.Log(query);
        try
        {
            BeginTran();
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();
            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            RollbackTran();
            return 0;
        }
        return 1;
    }

    // 모든 열에 다 값을 입력한다. 다른 일부 열에만 값을 입력하고 싶다면 InsertIntoSpecific를 사용한다.
    public int InsertInto(string tableName, string[] values)
    {
        // Values are joined without quotes in the table's column order. For example, {"1","'x'"}
        // gives INSERT INTO t VALUES (1, 'x'). The count must match the table's column count or
        // SQLite rejects the statement.
        string query = "INSERT INTO " + tableName + " VALUES (" + values[0];
        for (int i = 1; i < values.Length; i++)
        {
            query += ", " + values[i];
        }
        query += ")";
        try
        {
            BeginTran();

            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();

            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log("Unity Mono " + ex);
            RollbackTran();
            return 0;
        }

        return 1;
    }


    // 또는 어떤 열에 대한 값을 불러오고 싶다.
    public string[] SingleSelectWhere(string tableName, string itemToSelect, string wCol, string wPar, string wValue)
    {
        // The three WHERE parts are joined with no spaces, so wValue brings its own quotes. For
        // example, "id", "=", "3" gives WHERE id=3.
        string query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol + wPar + wValue;
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = query;
        reader = dbcmd.ExecuteReader();

        // The array is sized from the column count before any row is read, so when no row matches
        // every entry stays null.
        string[] results = new string[reader.FieldCount];

        // Every row overwrites the same array, so when several rows match, the last row's values
        // are returned.
        while (reader.Read())
        {
            for (int i = 0; i < reader.FieldCount; i++)
            {
                results[i] = reader.GetString(i);
            }
        }

        return results;
    }

    /// <summary>
    /// Reports whether at least one row matches, using the same WHERE format as SingleSelectWhere.
    /// The inner loop returns on its first pass, so true comes back once a row with at least one
    /// column has been read.
    /// </summary>
    public bool SingleSelectCount(string tableName, string itemToSelect, string wCol, string wPar, string wValue)
    {
        string query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol + wPar + wValue;
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = query;
        reader = dbcmd.ExecuteReader();

        while (reader.Read())
        {
            for (int i = 0; i < reader.FieldCount;)
            {
                return true;
            }
        }

        return false;
    }

    // SELECT ~ WHERE ~ AND ~
    public string[] SingleSelectWhereMulti(string tableName, string itemToSelect, string[] wCol, string[] wPar, string[] wValue)
    {
        // Conditions are joined with AND. wPar and wValue are read at the same index as wCol, so
        // each needs at least as many entries as wCol.
        string query = "SELECT " + itemToSelect + " FROM " + tableName + " WHERE " + wCol[0] + wPar[0] + wValue[0];
        for (int j = 1; j < wCol.Length; j++)
        {
            query += " AND " + wCol[j] + wPar[j] + wValue[j];
        }
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = query;
        reader = dbcmd.ExecuteReader();

        string[] results = new string[reader.FieldCount];
        while (reader.Read())
        {
            int i = 0;
            for (; i < reader.FieldCount; i++)
            {
                results[i] = reader.GetString(i);
            }
            // Leaves the loop after the first row that has columns, so here the first matching row
            // is returned.
            if (i > 0) break;
        }
        return results;
    }

    // SELECT ~ But Return Value Is ArrayList
    public ArrayList SingleSelect(string tableName, string itemToSelect)
    {
        string query = "SELECT " + itemToSelect + " FROM " + tableName;
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = query;
        reader = dbcmd.ExecuteReader();

        // Each row becomes its own string array in the list, so every row reaches the caller. An
        // empty table gives an empty list.
        ArrayList al = new ArrayList();

        while (reader.Read())
        {
            string[] results = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                results[i] = reader.GetString(i);
            }

            al.Add(results);
        }

        return al;
    }

    //SELECT ~ LIMIT 
    public ArrayList SingleSelectCount(string tableName, string itemToSelect, int count)
    {
        // The table must have a DATE column. Rows come newest first and count caps how many are
        // returned, so count 5 returns at most five rows.
        string query = "SELECT " + itemToSelect + " FROM " + tableName + " ORDER BY DATE DESC LIMIT " + count;
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = query;
        reader = dbcmd.ExecuteReader();

        ArrayList al = new ArrayList();

        while (reader.Read())
        {
            string[] results = new string[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                results[i] = reader.GetString(i);
            }

            al.Add(results);
        }

        return al;
    }


    public void DropTable(string tableName)
    {
        // There is no try block, so a missing table throws to the caller, and no transaction is
        // used.
        string query = "Drop TABLE " + tableName;
        dbcmd = dbcon.CreateCommand();
        dbcmd.CommandText = query;
        dbcmd.ExecuteNonQuery();
    }

    // DELETE FROM table_name : 테이블의 레코드를 모두 삭제
    public void DeleteTable(string tableName)
    {
        // Removes every row but keeps the table. Errors are only logged, and the transaction is
        // rolled back.
        string query = "DELETE FROM " + tableName;
        try
        {
            BeginTran();
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();
            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            RollbackTran();
        }
    }

    // 테이블의 특정한 레코드를 삭제  DELETE FROM table_name WHERE some_column = some_value;
    public void DeleteWhere(string tableName, string[] strWhereName, string[] strWherePar, string[] strWhereValue)
    {
        // Here the parts are joined with spaces, and the loop runs by the length of strWhereValue.
        // For example, two entries give WHERE a = 1 AND b = 2.
        string query = "DELETE FROM " + tableName + " WHERE " + strWhereName[0] + " " + strWherePar[0] + " " + strWhereValue[0];
        for (int i = 1; i < strWhereValue.Length; i++)
        {
            query += " AND " + strWhereName[i] + " " + strWherePar[i] + " " + strWhereValue[i];
        }
        try
        {
            BeginTran();
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();
            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            RollbackTran();
        }
    }

    // 맨 처음날 저장된 게시판 삭제하기

    public void DeletePrevDay(string tableName)
    {
        // The subquery finds the smallest DATE value, and every row with exactly that value is
        // deleted. Rows with DATE 1, 1 and 2 lose both rows with 1. An empty table loses nothing.
        string query = "DELETE FROM " + tableName + " WHERE DATE = (SELECT DATE FROM " + tableName + " ORDER BY DATE ASC LIMIT 1)";
        try
        {
            BeginTran();
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();
            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            RollbackTran();
        }
    }

    // Where 으로만 값을 수정할거.

    public int UpdateWhere(string tableName, string[] colName, string[] values, string strWhereName, string strWhereValue)
    {
        // SET pairs are walked by the length of values, so colName needs at least as many entries.
        // The WHERE is one equality, with strWhereValue inserted without quotes.
        string query = "UPDATE " + tableName + " SET " + colName[0] + " = " + values[0];
        for (int i = 1; i < values.Length; i++)
        {
            query += ", " + colName[i] + " = " + values[i];
        }
        query += " Where " + strWhereName + " = " + strWhereValue;
        try
        {
            BeginTran();
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();
            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
            RollbackTran();
            return 0;
        }
        // Returns 1 whenever the statement runs, even if no row matched. Returns 0 only after a
        // logged exception.
        return 1;
    }

    /* UPDATE 와 INSERT 의 차이를 모르겠습니다. */
    public bool UpdateDB(string tableName, string[] colName, string[] values)
    {
        //UPDATE userInfo SET nickname = ..., photo1 = values[j];

        string query = "UPDATE " + tableName + " SET " + colName[0] + " = " + values[0];
        // There is no WHERE clause, so every row in the table receives the same values.
        for (int i = 1; i < values.Length; i++)
        {
            query = query + ", " + colName[i] + " = " + values[i];
        }
        Debug.Log("Unity Mono Save " + tableName + " query = " + query);
        try
        {
            BeginTran();

            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            dbcmd.ExecuteNonQuery();

            CommitTran();
        }
        catch (Exception ex)
        {
            Debug.Log(tableName + " " + ex);
            RollbackTran();
            return false;
        }
        return true;
    }

    public bool isExistTable(string table_name)
    {
        try
        {
            // A table is judged to exist if SELECT * runs, and a missing table throws and gives
            // false. The reader stays open in the shared field until the next query or CloseDB.
            string query = "SELECT * FROM " + table_name;
            dbcmd = dbcon.CreateCommand();
            dbcmd.CommandText = query;
            reader = dbcmd.ExecuteReader();

            return true;
        }
        catch (Exception)
        {
            return false;
        }

    }

    /// <summary>
    /// Sends a plain BEGIN on the same connection, so the next command runs inside that
    /// transaction. SQLite rejects a second BEGIN while one is already active.
    /// </summary>
    private void BeginTran()
    {
        using (SqliteCommand cmd = new SqliteCommand("Begin", (SqliteConnection)dbcon))
        {
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Ends the transaction that BeginTran started. SQLite raises an error for a COMMIT when no
    /// transaction is active, so the two calls must be paired.
    /// </summary>
    private void CommitTran()
    {
        using (SqliteCommand cmd = new SqliteCommand("Commit", (SqliteConnection)dbcon))
        {
            cmd.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Undoes the transaction BeginTran started when a statement in it fails, so the next BeginTran
    /// on this connection can start. SQLite may already have rolled it back; that error is only
    /// logged.
    /// </summary>
    private void RollbackTran()
    {
        try
        {
            using (SqliteCommand cmd = new SqliteCommand("Rollback", (SqliteConnection)dbcon))
            {
                cmd.ExecuteNonQuery();
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex);
        }
    }

    /// <summary>
    /// Replaces the working copy with the bundled database, deleting any existing file first, so
    /// all data saved under PATH is lost.
    /// </summary>
    public void CopyDBToDocument(string DB_Name)
    {
        try
        {
            string path = string.Empty;

            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                path = "file://d://";
            }
            string dbPath = path + Application.streamingAssetsPath + "/" + DB_Name;
            string m_dbPath = PATH + "/" + DB_Name;
            WWW loadDB = new WWW(dbPath);
            while (!loadDB.isDone)
            {
            }
            if (File.Exists(m_dbPath))
            {
                File.Delete(m_dbPath);
            }
            File.WriteAllBytes(m_dbPath, loadDB.bytes);
            // The copy is also marked hidden.
            File.SetAttributes(m_dbPath, FileAttributes.Hidden);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
        }

    }

    public void CopyDBToDocument(string DB_Name, string DB_Origin)
    {
        string dbPath = Application.streamingAssetsPath + "/" + DB_Origin;
        Debug.Log("DB Origin path : " + dbPath);
        string m_dbPath = PATH + "/" + DB_Name;
        Debug.Log("DB Target path : " + m_dbPath);

        // Only builds the two paths, and AndroidManager.Instance.CopyDB does the copy. The bundled
        // name DB_Origin and the working name DB_Name may differ.
        AndroidManager.Instance.CopyDB(dbPath, m_dbPath);
    }

    public bool CheckFile(string DB_Name)
    {
        string form = string.Empty;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            form = "file://d://";
        }

        string DB_Path = form + PATH + "/" + DB_Name;

        // A missing file throws out of this method, because File.Open is outside any try block.
        FileStream fileStream = File.Open(DB_Path, FileMode.Open);
        int dataSize = fileStream.ReadByte();
        fileStream.Close();

        Debug.Log("Unity CheckFile Path : " + DB_Path + " byte : " + dataSize);

        // ReadByte returns the first byte, or -1 for an empty file. An empty file, or one whose
        // first byte is zero, gives false.
        if (dataSize <= 0) return false;

        return true;
    }

    /// <summary>
    /// Copies in the other direction. The persistent copy is read through WWW, and its bytes are
    /// written over the streaming assets file.
    /// </summary>
    public void SaveDBToDucument(string DB_Name)
    {
        try
        {
            string path = string.Empty;

            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                path = "file://d://";
            }

            string dbPath = Application.streamingAssetsPath + "/" + DB_Name;
            string m_dbPath = Application.persistentDataPath + "/" + DB_Name;
            string dbTestPath = path + Application.persistentDataPath + "/" + DB_Name;

            WWW loadDB = new WWW(dbTestPath);
            while (!loadDB.isDone)
            {
            }
            if (File.Exists(dbPath))
            {
                File.Delete(dbPath);
            }
            File.WriteAllBytes(dbPath, loadDB.bytes);
            // The persistent file is deleted only after the write, so a failed write keeps it.
            if (File.Exists(m_dbPath))
            {
                File.Delete(m_dbPath);
            }

        }
        catch (Exception ex)
        {
            Debug.Log(ex.ToString());
            // On failure the exception text is also written to test.txt in the persistent folder.
            File.WriteAllText(Application.persistentDataPath + "/" + "test.txt", ex.ToString());
        }

    }

    public void DeleteLastFile(string DB_Name)
    {
        try
        {
            string form = string.Empty;

            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                form = "file://";
            }

            string m_dbPath = PATH + "/" + DB_Name;
            // Deletes the working copy under PATH only if it is present. Errors are logged, not
            // thrown.
            if (File.Exists(m_dbPath))
            {
                Debug.Log("Unity Delete path : " + m_dbPath);
                File.Delete(m_dbPath);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("Unity Delete " + ex.ToString());
        }

    }

}
