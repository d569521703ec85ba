// Stand-in for SQL Server's client: SQL Server cannot run here, so these classes run over SQLite.
// A stored procedure [dbo].[usp_X] runs the file usp_X.sql from the connection string's
// Procedures folder; a new database file is first given that folder's Schema.sql.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.SqlClient
{
    public class SqlConnection : SqliteConnection
    {
        private static readonly object SchemaGate = new();

        /// <summary>
        /// The real SqlConnection rejects unknown keywords such as Procedures. This stub strips
        /// that key out and keeps it as the script folder, defaulting to ".".
        /// </summary>
        public SqlConnection(string connectionString) : base(Split(connectionString, out var folder)) => Procedures = folder;

        public string Procedures { get; }

        private static string Split(string connectionString, out string folder)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            folder = builder.TryGetValue("Procedures", out var value) ? value.ToString() : ".";
            builder.Remove("Procedures");
            return builder.ConnectionString;
        }

        public override void Open()
        {
            lock (SchemaGate)
            {
                var file = new SqliteConnectionStringBuilder(ConnectionString).DataSource;
                var fresh = file != "" && file != ":memory:" && !File.Exists(file);
                base.Open();
                if (!fresh) return;
                using var command = base.CreateCommand();
                command.CommandText = "PRAGMA journal_mode=WAL;\n" + File.ReadAllText(Path.Combine(Procedures, "Schema.sql"));
                command.ExecuteNonQuery();
            }
        }

        public override SqliteCommand CreateCommand() => new SqlCommand { Connection = this, CommandTimeout = DefaultTimeout, Transaction = Transaction };

        protected override DbCommand CreateDbCommand() => CreateCommand();
    }

    public class SqlCommand : SqliteCommand
    {
        private CommandType type = CommandType.Text;

        public override CommandType CommandType { get => type; set => type = value; }

        private void Resolve()
        {
            if (type == CommandType.StoredProcedure)
            {
                var name = CommandText.Replace("[", "").Replace("]", "");
                name = name.StartsWith("dbo.", StringComparison.OrdinalIgnoreCase) ? name[4..] : name;
                CommandText = File.ReadAllText(Path.Combine(((SqlConnection)Connection).Procedures, name + ".sql"));
                type = CommandType.Text;
            }
            // Any @name in the text with no matching parameter is bound to null here, whereas the
            // real SqlCommand sends only the parameters added to it.
            foreach (var used in Regex.Matches(CommandText, @"@\w+").Select(m => m.Value).Distinct())
                if (!Parameters.Contains(used) && !Parameters.Contains(used[1..]))
                    Parameters.AddWithValue(used, DBNull.Value);
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { Resolve(); return base.ExecuteDbDataReader(behavior); }

        public override int ExecuteNonQuery() { Resolve(); return base.ExecuteNonQuery(); }

        public override object ExecuteScalar() { Resolve(); return base.ExecuteScalar(); }
    }
}
