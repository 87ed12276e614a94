/*
 * Runs a wizard page that defines a data manipulation rule for a chosen object. On first load it
 * fills the table dropdown with objects the user may read, after adding a security filter and
 * extra members. It also fills the condition dropdown and binds two empty grids whose tables live
 * in ViewState. Moving past the first step loads the chosen object's page controls into both
 * column dropdowns and caches them in Session, so the column-change handler can later fill the
 * value dropdown. Add buttons append rows to the ViewState tables and delete handlers remove rows
 * by grid index. The save handlers build input against the page set layout that Page_Load loads
 * and send it as an INSERT, redirecting to the grid page when it succeeds.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.SessionState;
using System.Linq;

public partial class Default2 : System.Web.UI.Page, IRequiresSessionState
{

    #region Global Variable Declaration
    /// <summary>
    /// Default page set id, replaced by the pgs_id query value in Page_Load; it selects the
    /// heading, the icon and the page and control layout that the save methods build their input
    /// from.
    /// </summary>
    string strPageSetId = "data_manipulation_rule";
    HtmlForm frmObj;

    /// <summary>
    /// Page fields do not survive a postback, so this table is filled in the Next handler, stored
    /// in Session["dtCtrInfo"] and read back from Session by the column-change handler.
    /// </summary>
    DataTable dtCtrInfo;
    HDDatabase hdd;
    security hdds;
    ScreenReader SR;
    DataSet dsPageInfo;
    /// <summary>
    /// Receives the tables built by CreatePageDataTable in the save methods; SaveData adds one row
    /// to its first table before the INSERT.
    /// </summary>
    DataSet dseInputInfo = new DataSet();
    /// <summary>
    /// Reloaded in Page_Load on every request, postbacks included, so it is ready when a save
    /// handler runs later in the same request; the save methods read its "Page" and "PageCtrl"
    /// tables.
    /// </summary>
    DataSet dsePageInfo = new DataSet();
    DataSet dsReport = new DataSet();
    #endregion

    #region New Profile
    /// <summary>
    /// Casts the context profile to DefaultProfile; any other profile type makes the cast throw.
    /// </summary>
    protected new DefaultProfile Profile
    {
        get
        {
            return ((DefaultProfile)(this.Context.Profile));
        }
    }
    #endregion

    #region New AppInstance
    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    #endregion

    /// <summary>
    /// Theme can only be assigned up to PreInit, so it is set here from Session["Theme"], which
    /// must already hold a value; the helper objects used by Page_Load and the event handlers are
    /// created here too.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        Theme = Session["Theme"].ToString();
        Title = "MaxBlox";
        hdd = new HDDatabase();
        hdds = new security();
        SR = new ScreenReader();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {

            #region SeesionTimeOut

            // Redirect with only a URL ends the response, so nothing below runs for a user without
            // a session id.
            if (Session["userid"] == null || Session["userid"].ToString() == "")
            {
                Response.Redirect(hdds.SessionExpiryURL);
            }
            #endregion
            #region Logging
            // A menu click is logged before any access check, so denied visits are recorded as
            // well.
            if (Request.QueryString["mn"] != null)
            {
                hdds.logMenuClick(Request.QueryString["mn"]);
            }
            #endregion

            // The record check runs only when both PK and pgs_id are present; a denial hides the
            // wizard and returns before any dropdown or grid is loaded.
            if (Request.QueryString["PK"] != null && Request.QueryString["pgs_id"] != null)
            {
                if (!hdds.checkRecordAccess(Request.QueryString["PK"], Request.QueryString["pgs_id"]))
                {
                    lblMessage.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
                    wz_DMR.Visible = false;
                    return;
                }
            }

            // Menu-level check; it fails the same way as the record check, with the wizard hidden
            // and nothing loaded.
            if (Request.QueryString["mn"] != null)
            {
                if (!hdds.checkObjectMenuAccess(Request.QueryString["mn"]))
                {
                    wz_DMR.Visible = false;
                    lblMessage.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
                    return;
                }
            }

            // With the sidebar hidden, steps change only through the Next and Previous handlers
            // below.
            wz_DMR.DisplaySideBar = false;            
            if (this.Master.FindControl("Form1") != null)
            {
                frmObj = (System.Web.UI.HtmlControls.HtmlForm)this.Master.FindControl("Form1");
            }
            if (Request.QueryString["pgs_id"] != null)
            {
                strPageSetId = Request.QueryString["pgs_id"];
            }
            // Single quotes are doubled to keep the id inside the SQL literal, so an id of a'b is
            // sent as 'a''b'.
            string heading = hdds.hddb.GetColumnValue("sy_pgs", "pageset_name", "pageset_id='" + strPageSetId.Replace("'", "''") + "'");
            lblHeading.Text = "&nbsp;" + GetPageIcons(strPageSetId).Text + "&nbsp;<span style='vertical-align:bottom;'>" + heading + "</span>&nbsp;";

            // Loaded outside the IsPostBack check because SaveData and SaveData1 run on postbacks
            // and read this layout.
            PageInfoLoad pageInfoLoad = new PageInfoLoad();
            dsePageInfo = pageInfoLoad.GetPageSetPageCtrlInfo(strPageSetId);

            // The second assignment replaces the first, so Session["Column_Name"] ends up holding
            // the selected control_id, which cmb_SelectedIndexChanged reads later in the same
            // request.
            if (IsPostBack == true)
            {
                Session["Column_Name"] = Column_Name.SelectedItem.ToString();
                Session["Column_Name"] = Column_Name.SelectedValue;
            }
            if (!IsPostBack)
            {

                // applysecurity places its filter in front of "order by", so this query keeps its
                // sort after filtering.
                string SqlStr = "Select * from sy_obj order by object_name asc";
                loadObjectsinCombo(SqlStr);


                // Builds the schema of the condition grid and keeps it in ViewState under
                // CurrentTable; setInitialRow, the delete handler and the Previous handler all
                // read and rebind this same table.
                DataTable dt = new DataTable();
                dt.Columns.Add("No");
                dt.Columns.Add("Column_Name");
                dt.Columns.Add("Condition");
                dt.Columns.Add("Value");
                dt.Columns.Add("Operator");
                dt.Columns.Add("Delete");
                this.ViewState["CurrentTable"] = dt;

                gridSelect.DataSource = dt;
                gridSelect.DataBind();

                // The conditions come from one member list, ordered by mem_seq; loadCondCombo
                // orders them by mem_seq again after filtering.
                string conditionSqlStr = "select * from sy_acr_mem where acr_id ='3123fa00e7b08e2B' order by mem_seq asc";
                loadCondCombo(conditionSqlStr);


                // Schema of the set-value grid, kept under btAddSetCurrentTable for
                // btAddSetInitialRow, gridSet_OnRowDeleting and the Previous handler.
                DataTable dt1 = new DataTable();
                dt1.Columns.Add("No");
                dt1.Columns.Add("Column_Name");
                dt1.Columns.Add("Value");
                dt1.Columns.Add("Delete");
                this.ViewState["btAddSetCurrentTable"] = dt1;

                gridSet.DataSource = dt1;
                gridSet.DataBind();
            }








        }
        catch (Exception ex)
        {
            // Errors are logged and swallowed, so the page still renders with whatever was filled
            // before the failure.
            LogWriter.WriteLog("PageLoad : Error : " + ex.Message);
        }

    }
    #region GetPageIcons
    /// <summary>
    /// Builds an img tag from the page set's icon path; if the lookup throws, it falls back to
    /// PageIcons.strdefaulticon without the alignment style.
    /// </summary>
    Literal GetPageIcons(string pagesetid)
    {
        Literal ltrlPageIcons = new Literal();
        PageIcons pageIcons = new PageIcons();
        try
        {
            string strpageicon = pageIcons.geticonsfrompageset(pagesetid.Replace("'", "''"), 2);
            pageIcons = null;
            ltrlPageIcons.Text = "&nbsp;<img src = " + strpageicon + " style='vertical-align:middle;'></img>" + "&nbsp;";
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error GetPageIcons:" + ex.Message);
            ltrlPageIcons.Text = "&nbsp;<img src = " + PageIcons.strdefaulticon + "></img>" + "&nbsp; ";
        }
        finally
        {
            pageIcons = null;
        }
        return ltrlPageIcons;
    }
    #endregion


    /// <summary>
    /// From the first step, the List choice goes to step 1; any other choice goes to step 2 and
    /// loads that object's controls. The nested query resolves the object row id to its object_id,
    /// then to its page's row id, then to the control rows of that page.
    /// </summary>
    protected void wz_DMR_NextButtonClick(object sender, EventArgs e)
    {
        if (wz_DMR.ActiveStepIndex == 0)
        {
            if (rbList.Checked == true)
            {
                wz_DMR.ActiveStepIndex = 1;
            }
            else
            {
                wz_DMR.ActiveStepIndex = 2;
                // Both lists are cleared first, so pressing Next again does not add the columns
                // twice.
                Column_Name.Items.Clear();
                cmbConditionSet.Items.Clear();
                string objectid = select_table.SelectedValue;
                string whereClause = "select * from sy_pg_ctr where page_id=(select af_row_id from sy_pg where object_id=(select object_id from sy_obj where af_row_id='" + objectid.Replace("'", "''") + "'))";
                dtCtrInfo = hdd.GetDataTable(whereClause, objectid);
                Session["dtCtrInfo"] = dtCtrInfo;
                if (dtCtrInfo != null)
                {
                    // The empty-valued placeholder comes first; cmb_SelectedIndexChanged treats an
                    // empty value as a request to clear the value list.
                    Column_Name.Items.Add(new ListItem("--Select a Column--", ""));
                    cmbConditionSet.Items.Add(new ListItem("--Select a Column--", ""));
                    for (int i = 0; i < dtCtrInfo.Rows.Count; i++)
                    {
                        ListItem lst = new ListItem(dtCtrInfo.Rows[i]["control_name"].ToString(), dtCtrInfo.Rows[i]["control_id"].ToString());
                        Column_Name.Items.Add(lst);
                        cmbConditionSet.Items.Add(lst);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Fills cmbValue for the chosen column, using the control's bind definition when it has one
    /// and otherwise the distinct values stored in that column of the object's table. The column
    /// data comes from the Session copy made by the Next handler.
    /// </summary>
    protected void cmb_SelectedIndexChanged(object sender, EventArgs e)
    {

        BindControl BC = new BindControl();
        try
        {
            dtCtrInfo = (DataTable)Session["dtCtrInfo"];

            if (Column_Name.SelectedIndex == -1)
                return;
            // Page_Load saved the selected value earlier in this same request, so this writes that
            // value back onto the selected item.
            Column_Name.SelectedItem.Value = Session["Column_Name"].ToString();
            if (Column_Name.SelectedValue.Trim() == "")
            {
                cmbValue.Items.Clear(); return;
            }
            string strWhere = string.Empty;
            // dr[0] needs at least one control row with this id; when there is none the indexer
            // throws and the catch below only logs it.
            DataRow[] dr = dtCtrInfo.Select("control_id='" + Column_Name.SelectedValue.Replace("'", "''") + "'");
            // An empty bind id, including DBNull, whose ToString is empty, sends the lookup to the
            // object's own table in the else branch.
            if (dr[0]["control_bind_id"].ToString() != null && dr[0]["control_bind_id"].ToString() != "")
            {
                strWhere = "select * from sy_bnd where bind_id ='" + dr[0]["control_bind_id"].ToString().Replace("'", "''") + "'";
                DataRow drBinder = hdd.GetTableRow(strWhere);
                if (drBinder != null)
                {
                    // bind_text and bind_table from the binder row form the column list and the
                    // table name; only the first result column is used, as both text and value.
                    strWhere = "select " + drBinder["bind_text"] + " from " + drBinder["bind_table"];
                    DataTable dtBinder = hdd.GetDataTable(strWhere);
                    // When the query returns no rows, cmbValue keeps the items it already had.
                    if (dtBinder != null && dtBinder.Rows.Count > 0)
                    {
                        cmbValue.Items.Clear();
                        cmbValue.Items.Add((new ListItem("--Select a Value--", "")));
                        for (int j = 0; j < dtBinder.Rows.Count; j++)
                        {
                            ListItem ct = new ListItem(dtBinder.Rows[j][0].ToString(), dtBinder.Rows[j][0].ToString());
                            cmbValue.Items.Add(ct);
                        }
                    }
                }
            }
            else
            {
                // The control id is used as the column name, so a control id of city on an object
                // whose object_table is customers gives "select distinct city from customers".
                strWhere = "select distinct " + Column_Name.SelectedValue + " from " + hdd.GetColumnValue("select object_table from sy_obj where af_row_id='" + select_table.SelectedValue.Replace("'", "''") + "'");
                DataTable dtBinder = hdd.GetDataTable(strWhere);
                if (dtBinder != null && dtBinder.Rows.Count > 0)
                {
                    cmbValue.Items.Clear();
                    cmbValue.Items.Add((new ListItem("--Select a Value--", "")));
                    for (int j = 0; j < dtBinder.Rows.Count; j++)
                    {
                        ListItem ct = new ListItem(dtBinder.Rows[j][Column_Name.SelectedValue].ToString(), dtBinder.Rows[j][Column_Name.SelectedValue].ToString());
                        cmbValue.Items.Add(ct);
                    }
                }

            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("cmb_SelectedIndexChanged : Error : " + ex.Message);
        }
    }
    /// <summary>
    /// Resets only the text boxes and the radio buttons; the dropdowns and both grids keep their
    /// contents.
    /// </summary>
    protected void wz_DMR_CancelButtonClick(object sender, EventArgs e)
    {
        name.Text = "";
        description.Text = "";
        update_grouping.Text = "";
        rbList.Checked = false;
        rbUpdate.Checked = false;
        rbCreate.Checked = false;
        rbDelete.Checked = false;
    }
    /// <summary>
    /// Redirects only when the insert succeeded and getRefURL returned a non-empty URL; otherwise
    /// the page shows the message set by SaveData.
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {
        if (SaveData())
        {
            string refURL = getRefURL();
            if (refURL.Length > 0)
            {
                Response.Redirect(refURL);
            }
        }

    }
    #region SaveData
    /// <summary>
    /// The flag chooses the CSS class; msg is inserted as HTML, which is why callers pass markup
    /// such as img tags.
    /// </summary>
    private string wrapItAsMessage(string msg, bool isError)
    {

        return "<div class=\"" + (isError ? "mbErrorMessage" : "mbMessage") + "\">" + msg + "</div>";

    }
    /// <summary>
    /// Builds the input tables from the page layout, adds one row taken from the wizard fields, and
    /// sends them to ProcessOperation as an INSERT. The result is reported through lblMessage and
    /// returned to the caller.
    /// </summary>
    protected bool SaveData()
    {
        bool Success = true;
        ScreenReader SR = new ScreenReader();
        SR.CreatePageDataTable(dseInputInfo, dsePageInfo.Tables["Page"], dsePageInfo.Tables["PageCtrl"]);

        if (dseInputInfo.Tables[0] != null)
        {
            // Each assigned column must exist in the generated table; assigning to a column name
            // it lacks throws ArgumentException.
            DataRow dr = dseInputInfo.Tables[0].NewRow();
            dr["select_table"] = select_table.SelectedValue;
            dr["name"] = name.Text;
            dr["description"] = description.Text;
            dr["update_grouping"] = update_grouping.Text;
            // Action is set only for the List and Update choices, from a fixed member row each;
            // with neither checked, the column is left unassigned.
            if (rbList.Checked == true)
            {
                dr["Action"] = hdd.GetColumnValue("select mem_id from sy_acr_mem where af_row_id='ef85eebdfdd4e9a3'");
            }
            if (rbUpdate.Checked == true)
            {
                dr["Action"] = hdd.GetColumnValue("select mem_id from sy_acr_mem where af_row_id='68c64a6fbe930223'");
            }
            // The owner is the current user's row id from Session.
            dr["owner_id"] = System.Web.HttpContext.Current.Session["user_afrowid"].ToString();

            dseInputInfo.Tables[0].Rows.Add(dr);
            // AcceptChanges marks the new row Unchanged before the table is passed on.
            dseInputInfo.Tables[0].AcceptChanges();
        }


        // The error from CreatePageDataTable is checked only after the row is built; on error
        // nothing is sent to ProcessOperation.
        if (SR.errormessage != "")
        {
            lblMessage.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error: " + SR.errormessage, true);
            return false;
        }


        CommonFunctions.encodeData(dseInputInfo);
        Master masterObj = new Master();
        Success = masterObj.ProcessOperation(dsePageInfo, dseInputInfo, "INSERT");
        if (!Success)
        {
            lblMessage.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error: " + masterObj.ErrorMessage, true);
        }
        else
        {
            lblMessage.Text = wrapItAsMessage("&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Inserted Successfully.", false);

        }
        return Success;
    }
    #endregion SaveData
    #region getRefURL
    /// <summary>
    /// Builds the return URL from the current pgs_id and mn, so pgs_id=abc and mn=5 give
    /// DisplayGrid.aspx?pgs_id=abc&amp;mn=5; if either is missing, ToString throws and an empty
    /// string is returned, which cancels the redirect.
    /// </summary>
    string getRefURL()
    {
        try
        {
            //Retrieve the Reference URL for the Control Actions.

            string sRefURL = "DisplayGrid.aspx?pgs_id=" + Request.QueryString["pgs_id"].ToString() + "&mn=" + Request.QueryString["mn"].ToString();
            return sRefURL;
        }
        catch
        {
            return "";
        }

    }
    #endregion
    #region loadObjectsinCombo
    /// <summary>
    /// Filters the object query through applysecurity and appends extra members with
    /// AddDefaultObjects. It then lists only objects the user may read, with object_name as the
    /// text and af_row_id as the value.
    /// </summary>
    void loadObjectsinCombo(string Sql)
    {
        HDDatabase hdd = new HDDatabase();
        try
        {
            DataTable dtr;
            Sql = applysecurity(Sql);
            dtr = hdd.GetDataTable(Sql);
            AddDefaultObjects(ref dtr);
            select_table.Items.Clear();
            select_table.Items.Add(new ListItem("--Select a Table--", ""));

            // Select with a sort key sorts again, because AddDefaultObjects appends its rows at
            // the end of the table.
            foreach (DataRow dr in dtr.Select("", "object_name asc"))
            {
                if (hdds.getObjectRightsForUser(dr["object_id"].ToString(), "read"))
                {
                    ListItem lst = new ListItem(dr["object_name"].ToString(), dr["af_row_id"].ToString());
                    select_table.Items.Add(lst);
                }
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("loadObjectsinCombo : Error : " + ex.Message);
        }

    }
    #endregion
    #region loadCondCombo,applysecurity
    /// <summary>
    /// Fills the condition dropdown by the same filter-and-extend route as loadObjectsinCombo, with
    /// mem_name as the text and mem_id as the value, sorted by mem_seq.
    /// </summary>
    void loadCondCombo(string condition)
    {
        HDDatabase hdd = new HDDatabase();
        try
        {
            DataTable dtr;
            condition = applysecurity(condition);
            dtr = hdd.GetDataTable(condition);
            AddDefaultObjects(ref dtr);
            cmbCondition.Items.Clear();
            cmbCondition.Items.Add(new ListItem("--Select a Condition--", ""));


            foreach (DataRow dr in dtr.Select("", "mem_seq asc"))
            {
                ListItem lst = new ListItem(dr["mem_name"].ToString(), dr["mem_id"].ToString());
                cmbCondition.Items.Add(lst);
            }
        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("loadCondCombo : Error : " + ex.Message);
        }

    }

    /// <summary>
    /// Combines the admin query with the custodian filter and places the result in sql. Given the
    /// filter X, "Select * from sy_obj order by object_name asc" becomes "Select * from sy_obj
    /// where X order by object_name asc". A query without "order by" gets " where X" appended.
    /// </summary>
    string applysecurity(string sql)
    {
        try
        {
            SecurityFilter objfilter = new SecurityFilter();
            string securityquery = objfilter.QueryForAFAdmin();
            string securityquery1 = objfilter.QueryForCustodianFilter();
            // A custodian filter that starts with "or" extends the admin query inside parentheses;
            // any other non-empty filter is joined with " and ".
            if (securityquery1.Trim() != "")
            {
                if (securityquery1.StartsWith("or") == false)
                {
                    securityquery = securityquery + " and " + securityquery1;
                }
                else
                {
                    securityquery = "(" + securityquery + " " + securityquery1 + ") ";
                }
            }

            // The match is case-sensitive and Replace changes every "order by" in the string; "
            // where " decides between starting a clause and extending one.
            if (sql.Contains("order by"))
            {
                if (securityquery.Trim() != "")
                {
                    sql = sql.Replace("order by", (sql.Contains(" where ") ? "and " : "where ") + securityquery + " order by");
                }

            }
            else
            {
                if (securityquery.Trim() != "")
                {
                    sql = sql + " where " + securityquery;
                }
            }
        }
        catch
        {

        }

        // Any exception is swallowed and sql is returned as it stood when the exception occurred.
        return sql;
    }
    #endregion
    #region AddDefaultObjects

    /// <summary>
    /// Appends members of one list whose mem_value1 is 'true' and that are not already present,
    /// mapping mem_name to object_name and mem_id to object_id. The exclusion list starts with ''
    /// so the IN clause is never empty: rows A and B give '','A','B'. When dtInput is null, NewRow
    /// throws and the catch only logs it.
    /// </summary>
    void AddDefaultObjects(ref DataTable dtInput)
    {
        HDDatabase hdd = new HDDatabase();
        try
        {
            string wfactions = "'',";
            if (dtInput != null)
            {
                foreach (DataRow dr in dtInput.Rows)
                {
                    wfactions = wfactions + "'" + dr["object_id"].ToString() + "',";
                }
                // Only the comma added after the last id is trimmed.
                if (wfactions.EndsWith(","))
                    wfactions = wfactions.TrimEnd(',');
            }

            {
                string sql = "select mem_id,mem_name from sy_acr_mem where acr_id = '1b8bcdd101823723' and mem_value1 = 'true' and mem_id not in (" + wfactions + ") order by mem_name";
                {
                    DataTable dtaction = hdd.GetDataTable(sql);
                    if (dtaction != null && dtaction.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtaction.Rows)
                        {
                            DataRow drr = dtInput.NewRow();
                            drr["object_name"] = dr["mem_name"].ToString();
                            drr["object_id"] = dr["mem_id"].ToString();
                            dtInput.Rows.Add(drr);
                        }
                    }
                }
            }



        }
        catch (Exception ex)
        {
            LogWriter.WriteLog("Error : AddDefaultObjects : " + ex.Message);
        }
        finally
        {
            hdd = null;
        }


    }
    #endregion

    /// <summary>
    /// Going back empties both ViewState tables and rebinds the grids, so conditions and set values
    /// entered earlier are discarded.
    /// </summary>
    protected void wz_DMR_PreviousButtonClick(object sender, EventArgs e)
    {
        DataTable dt = (DataTable)this.ViewState["CurrentTable"];
        dt.Rows.Clear();
        dt.AcceptChanges();
        gridSelect.DataSource = dt;
        gridSelect.DataBind();

        DataTable dt1 = (DataTable)this.ViewState["btAddSetCurrentTable"];
        dt1.Rows.Clear();
        dt1.AcceptChanges();
        gridSet.DataSource = dt1;
        gridSet.DataBind();
    }



    protected void wz_DMR_ActiveStepChanged(object sender, EventArgs e)
    {

    }
    protected void txtUpdate_Grouping_TextChanged(object sender, EventArgs e)
    {

    }
    protected void wz_DMR_FinishButtonClick(object sender, WizardNavigationEventArgs e)
    {

    }
    protected void wz_DMR_FinishButtonClick(object sender, EventArgs e)
    {

    }

    #region setInitialRow
    /// <summary>
    /// Appends one condition row from the current selections, stores the table back in ViewState
    /// and rebinds gridSelect. Column_Name must have a selected item. Operator is OR or AND from
    /// the radio buttons and stays unset if neither is checked.
    /// </summary>
    private void setInitialRow()
    {
       
        DataTable dt = (DataTable)this.ViewState["CurrentTable"];

        DataRow dr = null;

        if (dt != null)
        {
            dr = dt.NewRow();
            // The number comes from the rendered grid, so a grid showing 2 rows gives the new row
            // 3.
            int cnt = gridSelect.Rows.Count + 1;
            dr["No"] = cnt; 
            // The column is stored by its display text, while Condition and Value are stored by
            // their selected values.
            dr["Column_Name"] = Column_Name.SelectedItem.ToString();
            dr["Condition"] = cmbCondition.SelectedValue;
            dr["Value"] = cmbValue.SelectedValue;
            if (rbOR.Checked == true)
            {
                dr["Operator"] = "OR";
            }
            else if (rbAND.Checked == true)
            {
                dr["Operator"] = "AND";
            }
            dr["Delete"] = "";

            dt.Rows.Add(dr);
            dt.AcceptChanges();
            this.ViewState["CurrentTable"] = dt;
            gridSelect.Visible = true;
            gridSelect.DataSource = dt;
            gridSelect.DataBind();
        }
    }
    #endregion setInitialRow
    #region Sort of dt and dt1
    /// <summary>
    /// Stores the table in ViewState under "dt"; StateBag.Add replaces an existing entry. The
    /// methods here declare local variables with the same name, which hide this property, so they
    /// use the CurrentTable key instead.
    /// </summary>
    protected DataTable dt
    {
        get { return (DataTable)this.ViewState["dt"]; }
        set { this.ViewState.Add("dt", value); }
    }
    protected DataTable dt1
    {
        get { return (DataTable)this.ViewState["dt1"]; }
        set { this.ViewState.Add("dt1", value); }
    }


    #endregion

    #region btAddSetInitalRow
    /// <summary>
    /// Appends one set-value row, numbered from the table's own row count, so a table with 2 rows
    /// gives 3; the column is stored by display text and the value as typed.
    /// </summary>
    private void btAddSetInitialRow()
    {
        DataTable dt1 = (DataTable)this.ViewState["btAddSetCurrentTable"];

        DataRow dr1 = null;

        if (dt1 != null)
        {
            dr1 = dt1.NewRow();
            dr1["No"] = dt1.Rows.Count + 1;
            dr1["Column_Name"] = cmbConditionSet.SelectedItem.ToString();
            dr1["Value"] = txtValueSet.Text;
            dr1["Delete"] = "";

            dt1.Rows.Add(dr1);
            dt1.AcceptChanges();
            this.ViewState["btAddSetCurrentTable"] = dt1;
            gridSet.Visible = true;
            gridSet.DataSource = dt1;
            gridSet.DataBind();
        }
    }
    #endregion btAddSetInitialRow

    #region btAdd_Click
    protected void btAdd_Click(object sender, EventArgs e)
    {
        setInitialRow();
    }
    #endregion btAdd_Click
    #region btAdd_Set_Click
    protected void btAddSet_Click(object sender, EventArgs e)
    {
        btAddSetInitialRow();
    }


    #endregion

    #region gridSelect_OnRowDeleting
    /// <summary>
    /// The grid is bound straight to this table in row order, so the grid row index is also the
    /// table row index.
    /// </summary>
    protected void gridSelect_OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        DataTable dt = (DataTable)this.ViewState["CurrentTable"];
        dt.Rows.RemoveAt(e.RowIndex);
        this.ViewState["CurrentTable"] = dt;
        dt.AcceptChanges();
        gridSelect.DataSource = dt;
        gridSelect.DataBind();

    }
    #endregion



    #region gridSet_OnRowDeleting
    /// <summary>
    /// Removes the set row at the grid's index, which matches the table row because gridSet is
    /// bound directly to this table.
    /// </summary>
    protected void gridSet_OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        DataTable dt = (DataTable)this.ViewState["btAddSetCurrentTable"];
        dt.Rows.RemoveAt(e.RowIndex);
        this.ViewState["btAddSetCurrentTable"] = dt;
        dt.AcceptChanges();
        gridSet.DataSource = dt;
        gridSet.DataBind();

    }
    #endregion



    #region SaveData1
    /// <summary>
    /// Works like Save_Click, but saves through SaveData1.
    /// </summary>
    protected void SaveButton_Click(object sender, EventArgs e)
    {
        if (SaveData1())
        {
            string refURL = getRefURL();
            if (refURL.Length > 0)
            {
                Response.Redirect(refURL);
            }
        }

    }
    #endregion
    #region SaveData1

    /// <summary>
    /// Follows the same steps as SaveData but adds no row of its own, so the INSERT gets the tables
    /// exactly as CreatePageDataTable built them.
    /// </summary>
    protected bool SaveData1()
    {
        bool Success = true;
        ScreenReader SR = new ScreenReader();
        SR.CreatePageDataTable(dseInputInfo, dsePageInfo.Tables["Page"], dsePageInfo.Tables["PageCtrl"]);

        if (dseInputInfo.Tables[0] != null)
        {
        }


        if (SR.errormessage != "")
        {
            lblMessage.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error: " + SR.errormessage, true);
            return false;
        }


        CommonFunctions.encodeData(dseInputInfo);
        Master masterObj = new Master();
        Success = masterObj.ProcessOperation(dsePageInfo, dseInputInfo, "INSERT");
        if (!Success)
        {
            lblMessage.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error: " + masterObj.ErrorMessage, true);
        }
        else
        {
            lblMessage.Text = wrapItAsMessage("&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Inserted Successfully.", false);
        }
        return Success;
    }
    #endregion SaveData
}
