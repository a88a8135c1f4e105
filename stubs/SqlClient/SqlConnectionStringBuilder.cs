// Stand-in for Microsoft.Data.SqlClient's SqlConnectionStringBuilder (see README): the four SQL
// Server keywords the launcher sets; other keys of a parsed connection string are kept.
using System.Data.Common;

namespace Microsoft.Data.SqlClient
{
    public class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        public SqlConnectionStringBuilder()
        {
        }

        public SqlConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string DataSource
        {
            get => Get("Data Source");
            set => this["Data Source"] = value;
        }

        public string InitialCatalog
        {
            get => Get("Initial Catalog");
            set => this["Initial Catalog"] = value;
        }

        public string UserID
        {
            get => Get("User ID");
            set => this["User ID"] = value;
        }

        public string Password
        {
            get => Get("Password");
            set => this["Password"] = value;
        }

        private string Get(string keyword) => TryGetValue(keyword, out var value) ? (string)value : string.Empty;
    }
}
