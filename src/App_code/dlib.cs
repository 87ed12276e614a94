/*
 * Static wrappers that create a new HDDatabase for each call and pass its results through, plus
 * helpers that add or strip square brackets around a name. xdDMR only holds name strings.
 */
using System;
using System.Data;

/// <summary>
/// dlib: the DMR pages' database calls; names are written bracketed (encode) and read plain (decode)
/// </summary>
public class dlib
{
    /// <summary>
    /// The HDDatabase is discarded after the call, so on false the failure text it stored is lost
    /// here and is kept only in the log.
    /// </summary>
    public static bool RunSQLCommand(string sql)
    {
        return new HDDatabase().ExecuteNonQuery(sql);
    }

    public static DataSet ReturnDataSet(string sql)
    {
        return new HDDatabase().GetDataset(sql);
    }

    public static DataRow ReturnDataRow(string sql)
    {
        return new HDDatabase().GetTableRow(sql);
    }

    public static string encode(string name)
    {
        // Stripping first keeps a bracketed name from being wrapped twice: 'name' and '[name]'
        // both give '[name]'.
        return "[" + decode(name) + "]";
    }

    public static string decode(string name)
    {
        // Every outer bracket is removed, so '[[a]]' gives 'a', but an inner one, as in 'a]b',
        // stays.
        return name.Trim('[', ']');
    }
}

/// <summary>
/// xdDMR: the columns and tables of the DMR data
/// </summary>
public class xdDMR
{
    public const string TABLE_MASTER_TABLE_ID = "TABLE_ID";
    public const string TABLE_MASTER_NAME = "NAME";
    public const string TABLE_MASTER_CATEGORY = "CATEGORY";
    public const string TABLE_MASTER_DESCRIPTION = "DESCRIPTION";
    public const string TABLE_MASTER_UPDATE_GROUPING = "UPDATE_GROUPING";
    public const string TABLE_MASTER_TYPE_OF_ACTION = "TYPE_OF_ACTION";
    public const string UPDATESET_MASTER_CONDITION_NUMBER = "CONDITION_NUMBER";
    public const string UPDATESET_MASTER_UPDATE_SET_NUMBER = "UPDATE_SET_NUMBER";
    public const string UPDATESET_MASTER_TABLE_MASTER_NO = "TABLE_MASTER_NO";
    public const string DMR_PICKLIST_NO = "PICKLIST_NO";
    public const string DMR_PICKLIST_TABLE = "DMR_PICKLIST_MANUAL";
}
