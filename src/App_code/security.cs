using System;
using System.Configuration;
using System.Web;

/// <summary>
/// security: the signed-in user's rights on menus, objects and records
/// </summary>
public class security
{
    // the application administrator's af_row_id in sy_usr
    public const string AFAdminRowId = "e51e0327224a2eb9";

    /// <summary>
    /// Each security instance opens its own database helper; nothing is shared between instances.
    /// </summary>
    public HDDatabase hddb = new HDDatabase();

    /// <summary>
    /// SessionExpiryURL: the sign-in page, which returns to the page asked for
    /// </summary>
    public string SessionExpiryURL
    {
        get
        {
            // RawUrl is URL-encoded so that its own "?" and "&" stay inside ReturnUrl. For
            // example, "/app/x.aspx?mn=5" becomes "%2fapp%2fx.aspx%3fmn%3d5".
            return VirtualPathUtility.ToAbsolute(ConfigurationManager.AppSettings["SessionExpiryURL"]) + "?ReturnUrl=" + HttpUtility.UrlEncode(HttpContext.Current.Request.RawUrl);
        }
    }

    private string UserRowId
    {
        // Convert.ToString turns a missing session value into "" rather than null, so the
        // comparisons below never throw.
        get { return Convert.ToString(HttpContext.Current.Session["user_afrowid"]); }
    }

    private string Quote(string value)
    {
        // Doubling each single quote keeps the value one SQL literal. For example, O'Neil becomes
        // 'O''Neil'.
        return "'" + value.Replace("'", "''") + "'";
    }

    // true when the count query finds rows; a count that fails (empty) is none
    private bool Counted(string sql)
    {
        string count = hddb.GetColumnValue(sql);
        return count != "0" && count != "";
    }

    /// <summary>
    /// getObjectRightsForUser: true when the user holds the right (read, change_owner, ...) on the object
    /// </summary>
    public bool getObjectRightsForUser(string objectid, string right)
    {
        // The administrator row holds every object right without any lookup in sy_usr_rgt.
        if (UserRowId == AFAdminRowId)
            return true;
        return Counted("select count(*) from sy_usr_rgt where user_afrowid=" + Quote(UserRowId) + " and object_id=" + Quote(objectid) + " and right_id=" + Quote(right));
    }

    /// <summary>
    /// getRightsForMRUObjects: the right on the object of the page set's first page
    /// </summary>
    public bool getRightsForMRUObjects(string pagesetid, string right)
    {
        // Ordering by page_seq makes the lowest-sequence page the one whose object is checked.
        return getObjectRightsForUser(hddb.GetColumnValue("select object_id from sy_pg where pageset_id=" + Quote(pagesetid) + " order by page_seq"), right);
    }

    /// <summary>
    /// checkObjectMenuAccess: the user may read what the menu opens
    /// </summary>
    public bool checkObjectMenuAccess(string menuid)
    {
        string pagesetid = hddb.GetColumnValue("sy_mnu", "pageset_id", "menu_id=" + Quote(menuid));
        // A menu with no page set is refused before any rights query runs.
        return pagesetid != "" && getRightsForMRUObjects(pagesetid, "read");
    }

    /// <summary>
    /// checkRecordAccess: the record (af_row_id) of the page set's table passes the user's security filter
    /// </summary>
    public bool checkRecordAccess(string pk, string pagesetid)
    {
        // The table name comes from sy_obj and goes into the next query unquoted. When no table is
        // found, the answer is no access.
        string table = hddb.GetColumnValue("select o.object_table from sy_pg p join sy_obj o on o.object_id=p.object_id where p.pageset_id=" + Quote(pagesetid) + " order by p.page_seq");
        if (table == "")
            return false;
        string sql = "select count(*) from " + table + " where af_row_id=" + Quote(pk);
        SecurityFilter objfilter = new SecurityFilter();
        // Trim leaves "" when both filters are empty, so no "and ()" is appended.
        string filter = (objfilter.QueryForAFAdmin() + " " + objfilter.QueryForCustodianFilter()).Trim();
        if (filter != "")
            sql = sql + " and (" + filter + ")";
        return Counted(sql);
    }

    /// <summary>
    /// logMenuClick: records that the user opened the menu
    /// </summary>
    public void logMenuClick(string menuid)
    {
        // CURRENT_TIMESTAMP is taken on the database server, not the web server.
        hddb.ExecuteNonQuery("insert into sy_mnu_log (menu_id, user_afrowid, click_time) values (" + Quote(menuid) + "," + Quote(UserRowId) + ",CURRENT_TIMESTAMP)");
    }
}
