// Stand-in for Microsoft.Data.SqlClient's SqlCommand (see README): runs the program's SQL as it
// is written on PostgreSQL, only T-SQL "SELECT TOP n ..." becomes "SELECT ... LIMIT n".
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public class SqlCommand : DbCommand
    {
        private static readonly Regex SelectTop = new Regex(@"^\s*SELECT\s+TOP\s+(\d+)\s+(.*?);?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly NpgsqlCommand _command;

        internal SqlCommand(NpgsqlCommand command)
        {
            _command = command;
        }

        public override string CommandText
        {
            get => _command.CommandText;
            set => _command.CommandText = SelectTop.Replace(value, "SELECT $2 LIMIT $1");
        }

        public override int CommandTimeout
        {
            get => _command.CommandTimeout;
            set => _command.CommandTimeout = value;
        }

        public override CommandType CommandType
        {
            get => _command.CommandType;
            set => _command.CommandType = value;
        }

        public override bool DesignTimeVisible
        {
            get => _command.DesignTimeVisible;
            set => _command.DesignTimeVisible = value;
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get => _command.UpdatedRowSource;
            set => _command.UpdatedRowSource = value;
        }

        protected override DbConnection? DbConnection
        {
            get => _command.Connection;
            // Only an NpgsqlConnection passes this cast, so assigning a SqlConnection throws
            // InvalidCastException, where the real SqlCommand accepts one; reading the property
            // gives the NpgsqlConnection, not a SqlConnection.
            set => _command.Connection = (NpgsqlConnection?)value;
        }

        protected override DbParameterCollection DbParameterCollection => _command.Parameters;

        protected override DbTransaction? DbTransaction
        {
            get => _command.Transaction;
            set => _command.Transaction = (NpgsqlTransaction?)value;
        }

        public override void Cancel() => _command.Cancel();

        public override void Prepare() => _command.Prepare();

        protected override DbParameter CreateDbParameter() => _command.CreateParameter();

        public override int ExecuteNonQuery() => _command.ExecuteNonQuery();

        public override object? ExecuteScalar() => _command.ExecuteScalar();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => _command.ExecuteReader(behavior);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                _command.Dispose();
            base.Dispose(disposing);
        }
    }
}
