using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// HDDatabase: reads the MaxBlox database through the connection string "hdconnection".
/// </summary>
public class HDDatabase
{
    public static string ConnectionString
    {
        get { return ConfigurationManager.ConnectionStrings["hdconnection"].ConnectionString; }
    }

    /// <summary>
    /// GetDataset: every result set of the sql, or null when it fails
    /// </summary>
    public DataSet GetDataset(string sql)
    {
        try
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                DataSet dse = new DataSet();
                new SqlDataAdapter(sql, con).Fill(dse);
                return dse;
            }
        }
        catch (Exception e)
        {
            LogWriter.WriteLog("Error in HDDatabase:GetDataset: " + e.Message + " SQL: " + sql);
            return null;
        }
    }

    public DataTable GetDataTable(string sql)
    {
        DataSet dse = GetDataset(sql);
        if (dse == null || dse.Tables.Count == 0)
            return null;
        return dse.Tables[0];
    }

    /// <summary>
    /// GetDataTable: the rows of an object's data, when the user may read that object (af_row_id of sy_obj)
    /// </summary>
    public DataTable GetDataTable(string sql, string objectid)
    {
        string strObjectId = GetColumnValue("sy_obj", "object_id", "af_row_id='" + objectid.Replace("'", "''") + "'");
        if (!new security().getObjectRightsForUser(strObjectId, "read"))
            return null;
        return GetDataTable(sql);
    }

    public DataRow GetTableRow(string sql)
    {
        DataTable dt = GetDataTable(sql);
        if (dt == null || dt.Rows.Count == 0)
            return null;
        return dt.Rows[0];
    }

    public string GetColumnValue(string sql)
    {
        DataRow dr = GetTableRow(sql);
        if (dr == null)
            return "";
        return dr[0].ToString();
    }

    public string GetColumnValue(string table, string column, string where)
    {
        return GetColumnValue("select " + column + " from " + table + " where " + where);
    }

    /// <summary>
    /// ExecuteNonQuery: runs a statement, false when it fails (ErrorMessage tells why)
    /// </summary>
    public bool ExecuteNonQuery(string sql)
    {
        try
        {
            using (SqlConnection con = new SqlConnection(ConnectionString))
            {
                con.Open();
                new SqlCommand(sql, con).ExecuteNonQuery();
                return true;
            }
        }
        catch (Exception e)
        {
            ErrorMessage = e.Message;
            LogWriter.WriteLog("Error in HDDatabase:ExecuteNonQuery: " + e.Message + " SQL: " + sql);
            return false;
        }
    }

    public string ErrorMessage = "";
}
