using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace MaxBlox.Tests
{
    /// <summary>Reads what the site stored, from the stand-in's database file.</summary>
    public static class Db
    {
        /// <summary>
        /// From bin/Debug/&lt;framework&gt;/, four levels up is the folder holding src, where the
        /// site keeps its database.
        /// </summary>
        static readonly string File = Path.Combine(AppContext.BaseDirectory, "../../../../src/App_Data/maxblox.db");

        /// <summary>Runs a statement: rows a test needs that no page writes.</summary>
        public static void Run(string sql)
        {
            Scalar(sql, "ReadWrite");
        }

        public static string Scalar(string sql, string mode = "ReadOnly")
        {
            using (var db = new SqliteConnection("Data Source=" + File + ";Mode=" + mode))
            {
                db.Open();
                var cmd = db.CreateCommand();
                cmd.CommandText = sql;
                // No row gives "", as Convert.ToString turns null and DBNull into "".
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }
    }
}
