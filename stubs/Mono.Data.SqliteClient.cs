// Stand-in for Mono.Data.SqliteClient: hands on to Microsoft.Data.Sqlite, translating the
// "URI=file:<path>" connection string (without pooling, so a replaced file is opened anew).
namespace Mono.Data.SqliteClient
{
	public class SqliteConnection : Microsoft.Data.Sqlite.SqliteConnection
	{
		public SqliteConnection(string connectionString) : base(Translate(connectionString)) { }

		static string Translate(string connectionString)
		{
			const string uri = "URI=file:";
			return connectionString.StartsWith(uri) ? "Data Source=" + connectionString.Substring(uri.Length) + ";Pooling=False" : connectionString;
		}
	}

	public class SqliteCommand : Microsoft.Data.Sqlite.SqliteCommand
	{
		public SqliteCommand(string commandText, SqliteConnection connection) : base(commandText, connection) { }
	}
}
