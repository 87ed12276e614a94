using System;
using System.Data;
using System.Web.UI.WebControls;

/// <summary>
/// BindControl: a bind (sy_bnd) names a table and its value and text columns, read as val and fld
/// </summary>
public class BindControl
{
    public string GetBindSql(string bindid)
    {
        DataRow dr = new HDDatabase().GetTableRow("select * from sy_bnd where bind_id='" + bindid.Replace("'", "''") + "'");
        if (dr == null)
            return "";
        return "select " + dr["bind_value"] + " as val, " + dr["bind_text"] + " as fld from " + dr["bind_table"];
    }

    /// <summary>
    /// Bind: fills the list with the rows (val, fld) of the sql, and hands them back in dt
    /// </summary>
    public void Bind(string sql, ListControl ctrl, ref DataTable dt)
    {
        dt = new HDDatabase().GetDataTable(sql);
        ctrl.DataSource = dt;
        ctrl.DataValueField = "val";
        ctrl.DataTextField = "fld";
        ctrl.DataBind();
    }
}
