// Stand-in for Microsoft SQL Server Compact 4.0 (System.Data.SqlServerCe), a Windows-only engine:
// only the members SQLCeRepairTools calls. The database is an SQLite file; the work is handed on to Mono.Data.Sqlite.
using System.Collections.Generic;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum RepairOption { DeleteCorruptedRows, RecoverCorruptedRows }

    public class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        // PRAGMA integrity_check; its lines go to the log beside the database
        public bool Verify()
        {
            var connection = new SqlCeConnection(connectionString);
            var lines = new List<string>();
            connection.Open();
            using (var reader = new SqliteCommand("PRAGMA integrity_check", connection.Connection).ExecuteReader())
            {
                while (reader.Read()) { lines.Add(reader.GetString(0)); }
            }
            connection.Close();
            File.WriteAllLines(Path.ChangeExtension(connection.DataSource, ".log"), lines);
            return lines.Count == 1 && lines[0] == "ok";
        }

        // Rebuilds the indexes from the rows, then the file
        public void Repair(string connectionString, RepairOption options)
        {
            var connection = new SqlCeConnection(connectionString ?? this.connectionString);
            connection.Open();
            // The options argument is ignored and both choices run the same REINDEX and VACUUM,
            // unlike SQL Server Compact, where the option decides whether corrupted rows are
            // deleted or recovered.
            new SqlCeCommand("REINDEX", connection).ExecuteNonQuery();
            new SqlCeCommand("VACUUM", connection).ExecuteNonQuery();
            connection.Close();
        }

        public void Dispose()
        {
        }
    }

    public class SqlCeConnection
    {
        internal readonly string DataSource;
        internal readonly SqliteConnection Connection;

        // "Data source = <path>", with the Windows separators the engine takes
        public SqlCeConnection(string connectionString)
        {
            DataSource = connectionString.Substring(connectionString.IndexOf('=') + 1).Trim().Replace('\\', Path.DirectorySeparatorChar);
            Connection = new SqliteConnection("Data Source=" + DataSource);
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }
    }

    public class SqlCeCommand
    {
        private readonly SqliteCommand command;

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            command = new SqliteCommand(commandText, connection.Connection);
        }

        public int ExecuteNonQuery()
        {
            return command.ExecuteNonQuery();
        }
    }
}
