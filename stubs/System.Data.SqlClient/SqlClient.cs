// Stand-in for System.Data.SqlClient, with the members that the data layer calls. SQL Server can't
// be had here, so each command is handed on to PostgreSQL through Npgsql. PGHOST and PGPORT name the
// server (this machine's loopback by default); catalog, user and password come from the connection
// string. The server named in that string is never dialed.
using System.Data.Common;
using System.Linq;
using Npgsql;

namespace System.Data.SqlClient
{
    public class SqlConnection : IDisposable
    {
        internal readonly NpgsqlConnection Postgres;

        public SqlConnection(string connectionString)
        {
            var sqlServer = new DbConnectionStringBuilder { ConnectionString = connectionString };
            Postgres = new NpgsqlConnection(new NpgsqlConnectionStringBuilder
            {
                Host = Environment.GetEnvironmentVariable("PGHOST") ?? "127.0.0.1",
                Port = int.Parse(Environment.GetEnvironmentVariable("PGPORT") ?? "5432"),
                Database = (string)sqlServer["Initial Catalog"],
                Username = (string)sqlServer["User ID"],
                Password = (string)sqlServer["Password"]
            }.ConnectionString);
        }

        public void Open() => SqlException.Relanzar(() => { Postgres.Open(); return 0; });

        public void Dispose() => Postgres.Dispose();
    }

    public class SqlCommand : IDisposable
    {
        readonly NpgsqlCommand postgres = new NpgsqlCommand();

        public SqlCommand() => Parameters = new SqlParameterCollection(postgres.Parameters);

        public SqlConnection Connection { get; set; }
        public CommandType CommandType { get; set; }
        public string CommandText { get; set; }
        public SqlParameterCollection Parameters { get; }

        public SqlDataReader ExecuteReader() => SqlException.Relanzar(() => new SqlDataReader(Preparar().ExecuteReader()));

        public int ExecuteNonQuery() => SqlException.Relanzar(() => Preparar().ExecuteNonQuery());

        public void Dispose() => postgres.Dispose();

        // A stored procedure is the database routine of that name, called with its parameters by name.
        NpgsqlCommand Preparar()
        {
            postgres.Connection = Connection.Postgres;
            postgres.CommandText = CommandType != CommandType.StoredProcedure ? CommandText
                : $"select * from {CommandText}({string.Join(", ", postgres.Parameters.Select(p => p.ParameterName.TrimStart('@')).Select(n => $"{n} => @{n}"))})";
            return postgres;
        }
    }

    public class SqlParameterCollection
    {
        readonly NpgsqlParameterCollection postgres;

        internal SqlParameterCollection(NpgsqlParameterCollection postgres) => this.postgres = postgres;

        public void AddWithValue(string parameterName, object value) => postgres.AddWithValue(parameterName, value);
    }

    public class SqlDataReader
    {
        readonly NpgsqlDataReader postgres;

        internal SqlDataReader(NpgsqlDataReader postgres) => this.postgres = postgres;

        public bool HasRows => postgres.HasRows;
        public bool Read() => postgres.Read();
        public int GetInt32(int i) => postgres.GetInt32(i);
        public string GetString(int i) => postgres.GetString(i);
        public DateTime GetDateTime(int i) => postgres.GetDateTime(i);
        public decimal GetDecimal(int i) => postgres.GetDecimal(i);
    }

    // Whatever error the server reports.
    public class SqlException : DbException
    {
        SqlException(DbException e) : base(e.Message, e)
        {
        }

        internal static T Relanzar<T>(Func<T> accion)
        {
            try
            {
                return accion();
            }
            catch (DbException e)
            {
                throw new SqlException(e);
            }
        }
    }
}
