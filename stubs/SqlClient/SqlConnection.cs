// Stand-in for Microsoft.Data.SqlClient's SqlConnection (see README): opens a PostgreSQL
// connection through Npgsql. "Data Source" is "host" or "host,port" (5432 when no port is given).
using System.Data;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public class SqlConnection : DbConnection
    {
        private readonly NpgsqlConnection _connection;

        public SqlConnection(string connectionString)
        {
            // Only host, port, user ID, password and initial catalog carry over to Npgsql, so
            // other keywords such as Connect Timeout are dropped here, while the real
            // SqlConnection honors them.
            var sql = new SqlConnectionStringBuilder(connectionString);
            var server = sql.DataSource.Split(',');
            var postgres = new NpgsqlConnectionStringBuilder
            {
                Host = server[0].Trim(),
                Port = server.Length > 1 ? int.Parse(server[1]) : 5432,
                Username = sql.UserID,
                Password = sql.Password,
                Database = sql.InitialCatalog
            };
            _connection = new NpgsqlConnection(postgres.ConnectionString);
        }

        public override string ConnectionString
        {
            get => _connection.ConnectionString;
            set => _connection.ConnectionString = value;
        }

        public override string Database => _connection.Database;

        public override string DataSource => _connection.DataSource;

        public override string ServerVersion => _connection.ServerVersion;

        public override ConnectionState State => _connection.State;

        public override void ChangeDatabase(string databaseName) => _connection.ChangeDatabase(databaseName);

        public override void Open() => _connection.Open();

        public override Task OpenAsync(CancellationToken cancellationToken) => _connection.OpenAsync(cancellationToken);

        public override void Close() => _connection.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => _connection.BeginTransaction(isolationLevel);

        protected override DbCommand CreateDbCommand() => new SqlCommand(_connection.CreateCommand());

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _connection.Dispose();
            base.Dispose(disposing);
        }
    }
}
