using System;
using System.Web;

/// <summary>
/// SecurityFilter: where-clauses that limit the rows a user sees to those he owns or his custodian owns
/// </summary>
public class SecurityFilter
{
    private string UserRowId
    {
        get { return Convert.ToString(HttpContext.Current.Session["user_afrowid"]).Replace("'", "''"); }
    }

    /// <summary>
    /// QueryForAFAdmin: nothing for the administrator, else the user's own rows
    /// </summary>
    public string QueryForAFAdmin()
    {
        if (UserRowId == security.AFAdminRowId)
            return "";
        return "owner_id = '" + UserRowId + "'";
    }

    /// <summary>
    /// QueryForCustodianFilter: "or" the rows of the user's custodian, when he has one
    /// </summary>
    public string QueryForCustodianFilter()
    {
        if (UserRowId == security.AFAdminRowId)
            return "";
        string custodian = new HDDatabase().GetColumnValue("sy_usr", "custodian_id", "af_row_id = '" + UserRowId + "'");
        if (custodian == "")
            return "";
        return "or owner_id = '" + custodian.Replace("'", "''") + "'";
    }
}
