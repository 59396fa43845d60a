// Stand-in of SQL Server, which can't be had here: an ADO.NET provider that runs the T-SQL of
// LINQ to SQL and of DataPage.sql on a SQLite file through Mono.Data.Sqlite. Its connection
// string is SQLite's ("Data Source=/path/file.sqlite"). Register it in a program's .config under
// DbProviderFactories and name it in the setting DBHandler.ProviderName.
using System;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace SqlServerOnSqlite
{
    public sealed class SqlServerOnSqliteFactory : DbProviderFactory
    {
        public static readonly SqlServerOnSqliteFactory Instance = new SqlServerOnSqliteFactory();

        /// <summary>
        /// Only connections are made here; CreateCommand, CreateParameter and the rest fall to
        /// DbProviderFactory and return null, unlike SqlClientFactory.
        /// </summary>
        public override DbConnection CreateConnection()
        {
            return new SqlServerOnSqliteConnection();
        }
    }

    public sealed class SqlServerOnSqliteConnection : DbConnection
    {
        internal readonly SqliteConnection Inner = new SqliteConnection();

        public override string ConnectionString
        {
            get { return Inner.ConnectionString; }
            set { Inner.ConnectionString = value; }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void Open()
        {
            Inner.Open();
        }

        public override void Close()
        {
            Inner.Close();
        }

        public override void ChangeDatabase(string databaseName)
        {
            Inner.ChangeDatabase(databaseName);
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // The requested isolation level is ignored and SQLite's default transaction is used,
            // whereas SqlConnection applies the level.
            return new SqlServerOnSqliteTransaction(this, Inner.BeginTransaction());
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlServerOnSqliteCommand(Inner.CreateCommand()) { Connection = this };
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public sealed class SqlServerOnSqliteTransaction : DbTransaction
    {
        private readonly SqlServerOnSqliteConnection _connection;
        internal readonly SqliteTransaction Inner;

        internal SqlServerOnSqliteTransaction(SqlServerOnSqliteConnection connection, SqliteTransaction inner)
        {
            _connection = connection;
            Inner = inner;
        }

        protected override DbConnection DbConnection { get { return _connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }

        public override void Commit()
        {
            Inner.Commit();
        }

        public override void Rollback()
        {
            Inner.Rollback();
        }
    }

    public sealed class SqlServerOnSqliteCommand : DbCommand
    {
        private readonly SqliteCommand _inner;
        private SqlServerOnSqliteConnection _connection;
        private SqlServerOnSqliteTransaction _transaction;

        internal SqlServerOnSqliteCommand(SqliteCommand inner)
        {
            _inner = inner;
        }

        /// <summary>
        /// Kept apart from the SQLite command and rewritten by ToSqlite at each execution, so the
        /// getter returns the T-SQL as set; SqlCommand sends the text as it is.
        /// </summary>
        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get { return _inner.CommandTimeout; }
            set { _inner.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return _inner.CommandType; }
            set { _inner.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return _inner.UpdatedRowSource; }
            set { _inner.UpdatedRowSource = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return _connection; }
            set
            {
                _connection = (SqlServerOnSqliteConnection)value;
                _inner.Connection = _connection == null ? null : _connection.Inner;
            }
        }

        protected override DbTransaction DbTransaction
        {
            get { return _transaction; }
            set
            {
                _transaction = (SqlServerOnSqliteTransaction)value;
                _inner.Transaction = _transaction == null ? null : _transaction.Inner;
            }
        }

        protected override DbParameterCollection DbParameterCollection { get { return _inner.Parameters; } }

        public override void Cancel()
        {
            _inner.Cancel();
        }

        /// <summary>
        /// Empty here, whereas SqlCommand.Prepare prepares the command on the server.
        /// </summary>
        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return _inner.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            _inner.CommandText = ToSqlite(CommandText);
            return _inner.ExecuteNonQuery();
        }

        public override object ExecuteScalar()
        {
            _inner.CommandText = ToSqlite(CommandText);
            return _inner.ExecuteScalar();
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            _inner.CommandText = ToSqlite(CommandText);
            return _inner.ExecuteReader(behavior);
        }

        /// <summary>
        /// Rewrites T-SQL into SQLite's dialect: batches (statements parted by a blank line or
        /// GO) get semicolons, the dbo schema goes, identity columns and functions become
        /// SQLite's, text compares without case, and TOP (n) becomes LIMIT n at the end of its
        /// query.
        /// </summary>
        public static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"^\s*GO\s*$", ";", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"(\r?\n){2,}", ";\n");
            sql = sql.Replace("[dbo].", "");
            if (sql.IndexOf("CREATE TABLE", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s+NOT NULL\s+PRIMARY KEY", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\(max\)", "", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\b(n?varchar(\s*\(\d+\))?)", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
            }
            sql = Regex.Replace(sql, @"CONVERT\s*\(\s*Int\s*,\s*SCOPE_IDENTITY\(\)\s*\)|SCOPE_IDENTITY\(\)|@@IDENTITY", "last_insert_rowid()", RegexOptions.IgnoreCase);
            Match top;
            // Each pass moves one TOP to the end of its query: scanning from after TOP (n), the
            // first unmatched ")" or a ";" at depth zero marks that end. For example, "SELECT TOP
            // (5) a FROM t;" becomes "SELECT a FROM t LIMIT 5;".
            while ((top = Regex.Match(sql, @"\bTOP\s*\(\s*(\d+)\s*\)\s*", RegexOptions.IgnoreCase)).Success)
            {
                int end = top.Index + top.Length;
                for (int depth = 0; end < sql.Length; end++)
                {
                    char c = sql[end];
                    if ((c == ')' && depth-- == 0) || (c == ';' && depth == 0))
                    {
                        break;
                    }
                    depth += c == '(' ? 1 : 0;
                }
                sql = sql.Substring(0, top.Index) + sql.Substring(top.Index + top.Length, end - top.Index - top.Length) + " LIMIT " + top.Groups[1].Value + sql.Substring(end);
            }
            return sql;
        }
    }
}
