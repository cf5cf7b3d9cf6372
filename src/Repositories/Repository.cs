using Npgsql;

namespace AlneVio.Application.Repositories
{
    /// <summary>
    /// Base of the repositories: each call opens its own connection to the ERP database.
    /// </summary>
    public class Repository
    {
        private readonly string _connectionString;

        public Repository(string connectionString)
        {
            _connectionString = connectionString;
        }

        protected NpgsqlConnection Connection()
        {
            return new NpgsqlConnection(_connectionString);
        }
    }
}
