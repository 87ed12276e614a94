using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace MaxBlox.Tests
{
    /// <summary>Reads what the site stored, from the stand-in's database file.</summary>
    public static class Db
    {
        static readonly string File = Path.Combine(AppContext.BaseDirectory, "../../../../src/App_Data/maxblox.db");

        public static string Scalar(string sql)
        {
            using (var db = new SqliteConnection("Data Source=" + File + ";Mode=ReadOnly"))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
