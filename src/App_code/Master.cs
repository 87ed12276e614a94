/*
 * Works with the per-page tables that ScreenReader builds, one DataTable per page named by its
 * page_id, and maps each page to the object_table in the Page table of the page info.
 * ProcessOperation writes each row as one SQL statement. EditOperation reads one record per page
 * back into controls named p_[page]_[column]. Both stop at the first failure and leave its text
 * for ErrorMessage. Statements that ran before the failure stay applied.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Master: writes a page set's captured rows to the tables of its pages, and loads a record into the form
/// </summary>
public class Master
{
    /// <summary>
    /// This is set only when a call fails and is never reset, so after a success it can still hold
    /// an earlier failure's text.
    /// </summary>
    private string strErrorMessage = "";

    public string ErrorMessage
    {
        get { return strErrorMessage; }
    }

    /// <summary>
    /// Every value becomes a quoted literal with single quotes doubled, so O'Neil gives 'O''Neil'
    /// and the number 5 gives '5'. Only DBNull gives the bare NULL.
    /// </summary>
    private static string SqlValue(object value)
    {
        if (value == DBNull.Value)
            return "NULL";
        return "'" + value.ToString().Replace("'", "''") + "'";
    }

    /// <summary>
    /// Finds the page row whose page_id equals the input table's name. An unknown page gives "",
    /// which ProcessOperation reports as an error.
    /// </summary>
    private static string GetTable(DataSet dsePageInfo, string pageid)
    {
        DataRow[] drPage = dsePageInfo.Tables["Page"].Select("page_id = '" + pageid.Replace("'", "''") + "'");
        return drPage.Length > 0 ? drPage[0]["object_table"].ToString() : "";
    }

    /// <summary>
    /// ProcessOperation: INSERT or UPDATE (by af_row_id) each captured row
    /// </summary>
    public bool ProcessOperation(DataSet dsePageInfo, DataSet dseInputInfo, string operation)
    {
        HDDatabase objHDD = new HDDatabase();
        foreach (DataTable dt in dseInputInfo.Tables)
        {
            string strTable = GetTable(dsePageInfo, dt.TableName);
            if (strTable == "")
            {
                strErrorMessage = "No table for page " + dt.TableName;
                return false;
            }
            foreach (DataRow dr in dt.Rows)
            {
                StringBuilder sql = new StringBuilder();
                if (operation == "INSERT")
                {
                    // An af_row_id that is already captured is kept. An empty one gets the first
                    // 16 of the 32 hex digits of a new GUID.
                    if (dr["af_row_id"] == DBNull.Value || dr["af_row_id"].ToString() == "")
                        dr["af_row_id"] = Guid.NewGuid().ToString("N").Substring(0, 16);
                    StringBuilder values = new StringBuilder();
                    foreach (DataColumn dc in dt.Columns)
                    {
                        // Names and values are appended in the same column order, so the n-th name
                        // matches the n-th value. For example, columns af_row_id and name give
                        // insert into T (af_row_id,name) values ('…','x').
                        sql.Append(sql.Length == 0 ? "" : ",").Append(dc.ColumnName);
                        values.Append(values.Length == 0 ? "" : ",").Append(SqlValue(dr[dc]));
                    }
                    sql.Insert(0, "insert into " + strTable + " (").Append(") values (").Append(values).Append(")");
                }
                else
                {
                    // Any operation other than the exact string INSERT comes here. af_row_id is
                    // left out of the SET list and serves only as the key.
                    foreach (DataColumn dc in dt.Columns)
                    {
                        if (dc.ColumnName != "af_row_id")
                            sql.Append(sql.Length == 0 ? "" : ",").Append(dc.ColumnName + "=" + SqlValue(dr[dc]));
                    }
                    sql.Insert(0, "update " + strTable + " set ").Append(" where af_row_id=" + SqlValue(dr["af_row_id"]));
                }
                // Each statement opens its own connection. On the first failure the database's
                // message is copied and the remaining rows are not written.
                if (!objHDD.ExecuteNonQuery(sql.ToString()))
                {
                    strErrorMessage = objHDD.ErrorMessage;
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// EditOperation: puts the record's values into the page controls; false when a page has no such record
    /// </summary>
    public bool EditOperation(DataSet dsePageInfo, HtmlForm form, string pk)
    {
        HDDatabase objHDD = new HDDatabase();
        foreach (DataRow drPage in dsePageInfo.Tables["Page"].Rows)
        {
            string strPageId = drPage["page_id"].ToString();
            // The same pk is looked up in every page's table, and a single page without that
            // af_row_id fails the whole call.
            DataRow dr = objHDD.GetTableRow("select * from " + drPage["object_table"] + " where af_row_id=" + SqlValue(pk));
            if (dr == null)
            {
                strErrorMessage = "Record not found.";
                return false;
            }
            foreach (DataColumn dc in dr.Table.Columns)
            {
                // Controls are found by ID anywhere in the form. A column with no matching control
                // is skipped. A list value missing from the list's items leaves the selection as
                // it was.
                Control ctrl = ScreenReader.FindControl(form, "p_" + strPageId + "_" + dc.ColumnName);
                string strValue = dr[dc].ToString();
                if (ctrl is TextBox)
                    ((TextBox)ctrl).Text = strValue;
                else if (ctrl is HiddenField)
                    ((HiddenField)ctrl).Value = strValue;
                else if (ctrl is ListControl && ((ListControl)ctrl).Items.FindByValue(strValue) != null)
                    ((ListControl)ctrl).SelectedValue = strValue;
            }
        }
        return true;
    }
}
