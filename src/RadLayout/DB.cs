/*
 * Opens a fresh SQL Server connection for each reader and records it in the current request's item
 * store, so closeConnection can close every connection the request opened; callers call it once
 * they finish reading.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;

/// <summary>
/// DB: readers over the application's database; closeConnection closes what the request opened
/// </summary>
public class DB
{
    private static List<SqlConnection> Connections
    {
        get
        {
            List<SqlConnection> connections = (List<SqlConnection>)HttpContext.Current.Items["DB.connections"];
            if (connections == null)
                HttpContext.Current.Items["DB.connections"] = connections = new List<SqlConnection>();
            return connections;
        }
    }

    public static SqlDataReader getDataReader(string sql)
    {
        SqlConnection con = new SqlConnection(HDDatabase.ConnectionString);
        con.Open();
        // Recorded before the command runs, so closeConnection also reaches this connection when
        // ExecuteReader throws.
        Connections.Add(con);
        return new SqlCommand(sql, con).ExecuteReader();
    }

    public static void closeConnection()
    {
        foreach (SqlConnection con in Connections)
            con.Close();
        Connections.Clear();
    }
}
