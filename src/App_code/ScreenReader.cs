using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// ScreenReader: reads a page set's controls, named p_[page]_[control], into one table a page
/// </summary>
public class ScreenReader
{
    public string errormessage = "";

    /// <summary>
    /// CreatePageDataTable: an empty table a page, named by page_id, with af_row_id and a column a control
    /// </summary>
    public void CreatePageDataTable(DataSet dseInput, DataTable dtPage, DataTable dtPageCtrl)
    {
        foreach (DataRow drPage in dtPage.Rows)
        {
            DataTable dt = new DataTable(drPage["page_id"].ToString());
            dt.Columns.Add("af_row_id");
            foreach (DataRow drCtrl in dtPageCtrl.Select("page_id = '" + drPage["af_row_id"].ToString().Replace("'", "''") + "'"))
            {
                dt.Columns.Add(drCtrl["control_id"].ToString());
            }
            dseInput.Tables.Add(dt);
        }
    }

    /// <summary>
    /// CaptureData: one row a page from the form; a new af_row_id for an insert; a required control left empty is an error
    /// </summary>
    public DataSet CaptureData(string pagesetid, HtmlForm form, DataSet dsePageInfo, bool isInsert)
    {
        DataSet dse = new DataSet(pagesetid);
        CreatePageDataTable(dse, dsePageInfo.Tables["Page"], dsePageInfo.Tables["PageCtrl"]);
        foreach (DataRow drPage in dsePageInfo.Tables["Page"].Rows)
        {
            string strPageId = drPage["page_id"].ToString();
            DataTable dt = dse.Tables[strPageId];
            DataRow dr = dt.NewRow();
            dr["af_row_id"] = isInsert ? Guid.NewGuid().ToString("N").Substring(0, 16) : GetValue(FindControl(form, "p_" + strPageId + "_af_row_id"));
            foreach (DataRow drCtrl in dsePageInfo.Tables["PageCtrl"].Select("page_id = '" + drPage["af_row_id"].ToString().Replace("'", "''") + "'"))
            {
                string strValue = GetValue(FindControl(form, "p_" + strPageId + "_" + drCtrl["control_id"]));
                if (strValue.Trim() == "" && drCtrl["control_required"].ToString() == "true")
                {
                    errormessage = errormessage + drCtrl["control_name"] + " is required. ";
                }
                dr[drCtrl["control_id"].ToString()] = strValue;
            }
            dt.Rows.Add(dr);
        }
        return dse;
    }

    /// <summary>
    /// FindControl: the control of that ID anywhere under the root, across naming containers
    /// </summary>
    public static Control FindControl(Control root, string id)
    {
        if (root == null)
            return null;
        if (root.ID == id)
            return root;
        foreach (Control child in root.Controls)
        {
            Control found = FindControl(child, id);
            if (found != null)
                return found;
        }
        return null;
    }

    private static string GetValue(Control ctrl)
    {
        if (ctrl is TextBox)
            return ((TextBox)ctrl).Text;
        if (ctrl is HiddenField)
            return ((HiddenField)ctrl).Value;
        if (ctrl is ListControl)
            return ((ListControl)ctrl).SelectedValue;
        return "";
    }
}
