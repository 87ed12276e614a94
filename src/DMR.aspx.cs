/*
 * Drives a five-step ASP.NET Wizard that edits one row of DMR_TABLE and the selection and picklist
 * rows tied to it. Step 0 loads the table, name, category, description, grouping text and action
 * type. btAdd_Click collects selection conditions into a DataTable that updateSession keeps in
 * Session["dvSelSTORAGE"]. Save_Click then copies those rows into DMR_SELSET_MASTER_TEMP, and on
 * step 2 update() writes DMR_TABLE and the DMR_PICKLIST_MANUAL rows. The handlers share state
 * through Session keys and through ViewState["no"], ViewState["tab"] and ViewState["type"], so the
 * steps must run in wizard order. Cancel and Finish empty the temp tables and null every Session
 * entry.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Text;

public partial class Default2 : System.Web.UI.Page
{
    /// <summary>
    /// Runs during Init, before view state and posted values are restored, so the btTest.Text check
    /// sees the text declared in markup rather than any text set on an earlier postback.
    /// </summary>
    protected void Page_Init(Object sender, EventArgs e)
    {
        // btAdd stays disabled while btTest shows "Test"; btAdd_Click and btAddSet_Click repeat
        // this same check.
        if (btTest.Text == "Test")
        {
            btAdd.Enabled = false;
        }

        lblHeading.Text = "DMR Creation and Maintenance";
        // Master is typed as app_frame by the designer's Master property, which is why header can
        // be reached directly without a cast here.
        Master.header.Text = "DordeNia Application Services &gt; DMR Creation And Maintenance";
        Master.header.CssClass = "defaultFont";
        Master.header.Visible = true;

        // Every button gets the same pair of inline scripts, which switch its background between
        // the dark and the normal button image as the mouse enters and leaves.
        btCancel.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        btCancel.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        btSave.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        btSave.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        StartNextButton.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        StartNextButton.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";

        StepPreviousButton.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        StepPreviousButton.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        SaveButton.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        SaveButton.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        CancelButton.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        CancelButton.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        StepNextButton.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        StepNextButton.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        btEqualTo.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        btEqualTo.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        btAddSet.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        btAddSet.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        btAdd.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        btAdd.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        btTest.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        btTest.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        StartNextButton.Attributes["onmouseover"] = "this.style.backgroundImage='url(gfx/blg_button_dark.gif)'";
        StartNextButton.Attributes["onmouseout"] = "this.style.backgroundImage='url(gfx/blg_button.gif)'";
        // Returning the result of the client-side keydown() function lets that script cancel a key
        // press in the name box by returning false.
        name.Attributes["onkeydown"] = "return keydown();";
        // The lists are bound only on the first request; on postbacks their items come back from
        // view state, and rebinding would drop the user's selection.
        if (!IsPostBack)
        {
            getSelectTable(ref select_table);
            getCategory(ref category);
        }

    }

    #region " Wizzard"
    /// <summary>
    /// Dispatches on the step the wizard is showing: step 0 records the chosen operation and copies
    /// conditions, step 1 always copies conditions, and step 2 saves through update().
    /// </summary>
    protected void Save_Click(object sender, EventArgs e)
    {

        // Encodes the radio choice as 1 for list, 2 for create and 3 for delete; rbUpdate, or no
        // choice at all, leaves 0 in Session["operation"].
        if (wz_DMR.ActiveStepIndex == 0)
        {
            int operation = 0;
            if (rbList.Checked == true)
            {
                operation = 1;
            }
            else if (rbCreate.Checked == true)
            {
                operation = 2;
            }
            else if (rbDelete.Checked == true)
            {
                operation = 3;
            }
            Session["operation"] = operation;

            // Expects Session["dvSelSTORAGE"] to hold the table that updateSession stored from
            // btAdd_Click; if that entry is null, dt.Rows throws.
            if (rbAND.Checked == true)
            {
                DataTable dt = (DataTable)Session["dvSelSTORAGE"];
                int count = dt.Rows.Count;
                ViewState["count"] = count;
                StringBuilder query = new StringBuilder();
                DataRow dnews;
                // Only the create operation (2) rewrites the temp tables: it empties both of them
                // and then inserts one row per session row.
                if (operation == 2)
                {
                    update_grouping.Text = "";
                    cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP ";
                    dlib.RunSQLCommand(cmdStr);
                    cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP ";
                    dlib.RunSQLCommand(cmdStr);
                    cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP ";
                    dlib.RunSQLCommand(cmdStr);
                    cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP ";
                    dlib.RunSQLCommand(cmdStr);

                    // Each session row becomes one temp row. Columns 1 to 4 pass through SqlText
                    // and column 0 goes in as [NO]. Every row shares SELECT_NO from
                    // ViewState["no"], which is 0 when unset. Example: two rows numbered 1 and 2
                    // with ViewState["no"] = 2 give two inserts, each with SELECT_NO 2 and with NO
                    // 1 and NO 2.
                    for (int i = 0; i < count; i++)
                    {
                        dnews = dt.Rows[i];
                        int selno = Convert.ToInt32(ViewState["no"]);
                        query = new StringBuilder();
                        query.Append("INSERT INTO DMR_SELSET_MASTER_TEMP(SELECT_NO,SELECT_COLUMN_NAME,CONDITION,VALUE,SEL_OPERATOR,[NO])");
                        query.Append("VALUES(" + selno + ",'" + SqlText(dnews[1]) + "','" + SqlText(dnews[2]) + "','" + SqlText(dnews[3]) + "','" + SqlText(dnews[4]) + "'," + dnews[0] + ")");
                        dlib.RunSQLCommand(query.ToString());
                    }
                }
                // Copies update_grouping into txtGrouping and rebuilds Label1 so the grouping
                // shown on the page matches what was saved.
                lbl_grouping();
            }

            // With neither AND nor OR checked, only an error message is set and nothing is
            // written. The OR path repeats the AND work and then numbers the condition sets.
            if (rbAND.Checked == false)
            {
                if (rbOR.Checked == false)
                { lblMessage1.ForeColor = System.Drawing.Color.Red; lblMessage1.Font.Bold = true; lblMessage1.Text = "Please select OR or AND option & add the selected records"; }
                else
                {
                    DataTable dt = (DataTable)Session["dvSelSTORAGE"];
                    int count = dt.Rows.Count;
                    ViewState["count"] = count;
                    StringBuilder query = new StringBuilder();
                    DataRow dnews;
                    if (operation == 2)
                    {
                        update_grouping.Text = "";
                        cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP ";
                        dlib.RunSQLCommand(cmdStr);
                        cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP ";
                        dlib.RunSQLCommand(cmdStr);
                        cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP ";
                        dlib.RunSQLCommand(cmdStr);
                        cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP ";
                        dlib.RunSQLCommand(cmdStr);

                        for (int i = 0; i < count; i++)
                        {
                            dnews = dt.Rows[i];
                            int selno = Convert.ToInt32(ViewState["no"]);
                            query = new StringBuilder();
                            query.Append("INSERT INTO DMR_SELSET_MASTER_TEMP(SELECT_NO,SELECT_COLUMN_NAME,CONDITION,VALUE,SEL_OPERATOR,[NO])");
                            query.Append("VALUES(" + selno + ",'" + SqlText(dnews[1]) + "','" + SqlText(dnews[2]) + "','" + SqlText(dnews[3]) + "','" + SqlText(dnews[4]) + "'," + dnews[0] + ")");
                            dlib.RunSQLCommand(query.ToString());
                        }
                    }

                    DataRow lnews;
                    // Reads Session["Con_STORAGE"], a different key from the
                    // Session["con_STORAGE"] that update() reads. For row j it sets
                    // CONDITION_SET_NO to j on the temp row whose [NO] equals the row's first
                    // column. Example: rows with NO 7 and 9 get set numbers 0 and 1.
                    DataTable dtnew = (DataTable)Session["Con_STORAGE"];
                    int countnew = dtnew.Rows.Count;

                    StringBuilder queryset = new StringBuilder();
                    for (int j = 0; j < countnew; j++)
                    {
                        lnews = dtnew.Rows[j];
                        int no = Convert.ToInt32(lnews[0]);
                        queryset.Append("UPDATE [DMR_SELSET_CONDITIONSET_TEMP] SET ");
                        queryset.Append("[CONDITION_SET_NO]=" + j + "");
                        queryset.Append("WHERE [NO]=" + no + "");
                        dlib.RunSQLCommand(queryset.ToString());
                        // A fresh builder for each row ensures each UPDATE is sent on its own
                        // rather than appended to the previous one.
                        queryset = new StringBuilder();
                    }
                    lbl_grouping();
                }
            }
        }
        else if (wz_DMR.ActiveStepIndex == 1)
        {
            // Step 1 clears both temp tables and rewrites the master temp rows from the session
            // table whatever operation was chosen, then flags Session["ConFlag"].
            StringBuilder query; DataRow dnews;

            DataTable dt = (DataTable)Session["dvSelSTORAGE"];
            int count = dt.Rows.Count;
            
            cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP ";
            dlib.RunSQLCommand(cmdStr);

            cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP ";
            dlib.RunSQLCommand(cmdStr);

            for (int i = 0; i < count; i++)
            {
                dnews = dt.Rows[i];
                int selno = Convert.ToInt32(ViewState["no"]);
                query=new StringBuilder();
                query.Append("INSERT INTO DMR_SELSET_MASTER_TEMP(SELECT_NO,SELECT_COLUMN_NAME,CONDITION,VALUE,SEL_OPERATOR,[NO])");
                query.Append("VALUES(" + selno + ",'" + SqlText(dnews[1]) + "','" + SqlText(dnews[2]) + "','" + SqlText(dnews[3]) + "','" + SqlText(dnews[4]) + "'," + dnews[0] + ")");
                dlib.RunSQLCommand(query.ToString());
            }
            Session["ConFlag"] = 1;
            lbl_grouping();
     }

        else if (wz_DMR.ActiveStepIndex == 2)
        {
            // The last step's save goes through update(), which decides between delete and update
            // by the radio buttons.
            update();
        }

    }

    /// <summary>
    /// Fires after the wizard has already moved to its new step, so ActiveStepIndex here is the
    /// destination step.
    /// </summary>
    protected void wz_DMR_ActiveStepChanged(object sender, EventArgs e)
    {
        if (wz_DMR.ActiveStepIndex == 0)
        {
            SaveButton.Visible = false;
            // Reloads the step 0 fields, either from Session["table"] or from the DMR_NO lookup.
            InitializePage();
        }

        if (wz_DMR.ActiveStepIndex == 1)
        {
            StepPreviousButton.Visible = true;
            // Runs only when update_grouping is empty. Example: txtGrouping "(A)" moves to
            // update_grouping and txtGrouping is cleared, then lbl_grouping copies "(A)" back, so
            // both boxes end up holding it.
            if (update_grouping.Text == "")
            {
                update_grouping.Text = txtGrouping.Text;
                txtGrouping.Text = "";
                lbl_grouping();
            }

            // flag_grid is a plain field of the page instance, so it must be set earlier in the
            // same request; otherwise these controls are hidden.
            if (flag_grid == "Visible")
            {
                gridSelect.Visible = true;
                btEqualTo.Visible = true;
                txtValueSet.Visible = true;
                btAddSet.Visible = true;
                gridSet.Visible = true;

            }
            else
            {
                gridSelect.Visible = false;
                btEqualTo.Visible = false;
                txtValueSet.Visible = false;
                btAddSet.Visible = false;
                gridSet.Visible = false;
            }

        }
        if (wz_DMR.ActiveStepIndex == 2)
        {
            SaveButton.Visible = true;
            StepPreviousButton.Visible = true;
            // Later column and operator queries read the table number from ViewState["tab"], so it
            // must be stored before getColumns runs.
            ViewState["tab"] = select_table.SelectedValue;
            getColumns(ref Column_Name);
        }
    }

    /// <summary>
    /// Lists the columns of the table numbered ViewState["tab"] (0 when unset), ordered by name,
    /// with a leading "Select" item whose value is "0".
    /// </summary>
    protected void getColumns(ref DropDownList drp)
    {
        drp.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("COLUMN_NO") + "," + dlib.encode("COLUMN_NAME") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE " + dlib.encode("TABLE_MASTER_NO") + "=" + Convert.ToInt32(ViewState["tab"]) + " ORDER BY " + dlib.encode("COLUMN_NAME") + " ");
        drp.DataTextField = dlib.decode("COLUMN_NAME");
        drp.DataValueField = dlib.decode("COLUMN_NO");
        drp.DataBind();
        drp.Items.Insert(0, new ListItem("Select", "0"));
    }

    /// <summary>
    /// Runs before the move takes effect, so ActiveStepIndex is still the step being left.
    /// </summary>
    protected void wz_DMR_NextButtonClick(object sender, WizardNavigationEventArgs e)
    {

        if (wz_DMR.ActiveStepIndex == 0)
        {
            StepPreviousButton.Visible = false;
        }
        if (wz_DMR.ActiveStepIndex == 1)
        {
            if (rbCreate.Checked == true)
            {
                e.Cancel = true;
                // e.Cancel stops the move forward, and setting the index sends the user back to
                // step 0, where the message explains why Create was refused.
                wz_DMR.ActiveStepIndex = 0;
                lblMessage.Visible = true;
                lblMessage.Text = "The Create option is not currently usable at present ";
            }
        }
    }

    /// <summary>
    /// Leaving step 1 hides the Previous button because step 0 has nothing before it.
    /// </summary>
    protected void wz_DMR_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
    {
        if (wz_DMR.ActiveStepIndex == 1)
        {
            StepPreviousButton.Visible = false;
            txtValueSet.EnableViewState = true;
        }
        SaveButton.Visible = false;

        // With OR selected, the condition-set grid is shown again on the way back.
        if (rbOR.Checked)
        { phGridSet.Visible = true; }
    }

    /// <summary>
    /// Empties six temp tables, then resets the session before redirecting.
    /// </summary>
    protected void wz_DMR_CancelButtonClick(object sender, EventArgs e)
    {
        cmdStr = "DELETE FROM DMR_CREATE_MASTER_TEMP ";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_UPDATE_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_UPDATESET_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_UPDATESET_CONDITION_TEMP";
        dlib.RunSQLCommand(cmdStr);

        // documentaccess and userid are read first because the loop below nulls every session
        // value, including these two.
        int documentaccess = Convert.ToInt32(Session["documentaccess"]);
        object userid = Session["userid"];
        // The keys are copied into an ArrayList so the loop walks a fixed snapshot while Session
        // is being written. Keys remain present with null values, and "cancel" is then set to
        // "true".
        foreach (string key in new System.Collections.ArrayList(Session.Keys))
            Session[key] = null;
        Session["cancel"] = "true";

        // Only access levels 1 and 2 redirect, carrying the user id; any other level stays on this
        // page. Finish, by contrast, always redirects.
        if (documentaccess == 1 || documentaccess == 2)
        {
            int id = Convert.ToInt32(userid);
            Response.Redirect("home.aspx?userid=" + id + "");
        }
    }

    /// <summary>
    /// Does the same cleanup as Cancel, but always redirects: to home.aspx with the user id for
    /// access levels 1 or 2, and to plain home.aspx otherwise.
    /// </summary>
    protected void wz_DMR_FinishButtonClick(object sender, WizardNavigationEventArgs e)
    {
        cmdStr = "DELETE FROM DMR_SELSET_CONDITIONSET_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_SELSET_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_UPDATE_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_UPDATESET_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_UPDATESET_CONDITION_TEMP";
        dlib.RunSQLCommand(cmdStr);

        cmdStr = "DELETE FROM DMR_CREATE_MASTER_TEMP";
        dlib.RunSQLCommand(cmdStr);

        int documentaccess = Convert.ToInt32(Session["documentaccess"]);
        object userid = Session["userid"];
        foreach (string key in new System.Collections.ArrayList(Session.Keys))
            Session[key] = null;
        Session["cancel"] = "true";

        if (documentaccess == 1 || documentaccess == 2)
        {
            int id = Convert.ToInt32(userid);
            Response.Redirect("home.aspx?userid=" + id + "");
        }
        else
            Response.Redirect("home.aspx");
    }
    #endregion

    #region " Wizzard Step 1"
    /// <summary>
    /// Fills the step 0 fields from the DataRow in Session["table"] when one exists. Otherwise, on
    /// step 0 it rebuilds the lists and loads the record in Session["DMR_NO"].
    /// </summary>
    protected void InitializePage()
    {
        lblMessage.Visible = false;
        lblMessage.Text = "";
        if (Session["table"] != null)
        {
            DataRow dr = (DataRow)Session["table"];
            getCategory(ref category);

            // Column names come from dlib.decode applied to xdDMR constants, the same lookups
            // getDMRDetails uses.
            select_table.SelectedValue = dr[dlib.decode(xdDMR.TABLE_MASTER_TABLE_ID)].ToString();
            name.Text = dr[dlib.decode(xdDMR.TABLE_MASTER_NAME)].ToString();
            category.SelectedValue = dr[dlib.decode(xdDMR.TABLE_MASTER_CATEGORY)].ToString();
            description.Text = dr[dlib.decode(xdDMR.TABLE_MASTER_DESCRIPTION)].ToString();
            update_grouping.Text = dr[dlib.decode(xdDMR.TABLE_MASTER_UPDATE_GROUPING)].ToString();
            // Only "LIST" and "UPDATE" set a radio button; any other stored value leaves the
            // radios as they were, while ViewState["type"] still keeps the raw text.
            if (dr[dlib.decode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION)].ToString() == "LIST") { rbList.Checked = true; }
            if (dr[dlib.decode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION)].ToString() == "UPDATE") { rbUpdate.Checked = true; }
            ViewState["type"] = dr[dlib.decode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION)].ToString();
            ViewState["tab"] = select_table.SelectedValue;
        }
        else if (wz_DMR.ActiveStepIndex == 0)
        {
            // Removing all five steps and adding them back in the listed order leaves the
            // collection ordered WizardStep1, WizardStep2, Step3, Step4, Step5, and the Cancel
            // button is shown.
            if (wz_DMR.WizardSteps.Count == 5)
            {
                wz_DMR.WizardSteps.Remove(WizardStep1);
                wz_DMR.WizardSteps.Remove(WizardStep2);
                wz_DMR.WizardSteps.Remove(Step3);
                wz_DMR.WizardSteps.Remove(Step4);
                wz_DMR.WizardSteps.Remove(Step5);
                wz_DMR.WizardSteps.Add(WizardStep1);

                wz_DMR.WizardSteps.Add(WizardStep2);
                wz_DMR.WizardSteps.Add(Step3);
                wz_DMR.WizardSteps.Add(Step4);
                wz_DMR.WizardSteps.Add(Step5);
                wz_DMR.DisplayCancelButton = true;
            }
            // A WEATHER_TYPE entry is consumed once: it is cleared, and on that call the lists are
            // not rebound and no record is loaded.
            if (Session["WEATHER_TYPE"] != null)
            {
                Session["WEATHER_TYPE"] = null;
            }
            else
            {
                getSelectTable(ref select_table);
                getCategory(ref category);
                if (Session["DMR_NO"] != null)
                {
                    getDMRDetails(Convert.ToInt32(Session["DMR_NO"]));
                }
            }
        }
    }

    /// <summary>
    /// Binds the table list to DMR_TABLE ordered by TABLE_MASTER_ID, then puts a "Select" item with
    /// value "0" at the top and selects it.
    /// </summary>
    protected void getSelectTable(ref DropDownList drp)
    {
        try
        {
            // Clearing SelectedValue first drops any cached selection, so DataBind does not look
            // for an old value that the new rows may lack.
            drp.SelectedValue = null;
            drp.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("TABLE_MASTER_NO") + "," + dlib.encode("TABLE_MASTER_ID") + " FROM " + dlib.encode("DMR_TABLE") + " ORDER BY " + dlib.encode("TABLE_MASTER_ID") + " ");
            drp.DataTextField = dlib.decode("TABLE_MASTER_ID");
            drp.DataValueField = dlib.decode("TABLE_MASTER_NO");
            drp.DataBind();
            ListItem l1 = new ListItem();
            l1.Text = "Select";
            l1.Value = "0";
            drp.Items.Insert(0, l1);
            drp.SelectedValue = "0";
        }
        catch (Exception err) { }
    }

    /// <summary>
    /// Follows the same pattern as getSelectTable, but binds DMR_CATEGORY rows ordered by NAME.
    /// </summary>
    protected void getCategory(ref DropDownList drp)
    {
        try
        {
            drp.SelectedValue = null;
            drp.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("CATEGORY_NO") + "," + dlib.encode("NAME") + " FROM " + dlib.encode("DMR_CATEGORY") + " ORDER BY " + dlib.encode("NAME") + " ");
            drp.DataTextField = dlib.decode("NAME");
            drp.DataValueField = dlib.decode("CATEGORY_NO");
            drp.DataBind();
            ListItem l1 = new ListItem();
            l1.Text = "Select";
            l1.Value = "0";
            drp.Items.Insert(0, l1);
            drp.SelectedValue = "0";
        }
        catch (Exception err) { }
    }

    /// <summary>
    /// Loads one DMR_TABLE row by its number; when no row comes back, the fields keep their current
    /// values.
    /// </summary>
    protected void getDMRDetails(int no)
    {
        StringBuilder query = new StringBuilder();
        query.Append("SELECT * FROM " + dlib.encode("DMR_TABLE") + " WHERE " + dlib.encode("TABLE_MASTER_NO") + "=" + no + "");
        DataRow dr = dlib.ReturnDataRow(query.ToString());
        if (dr != null)
        {
            select_table.SelectedValue = dr[dlib.decode(xdDMR.TABLE_MASTER_TABLE_ID)].ToString();
            name.Text = dr[dlib.decode(xdDMR.TABLE_MASTER_NAME)].ToString();
            category.SelectedValue = dr[dlib.decode(xdDMR.TABLE_MASTER_CATEGORY)].ToString();
            description.Text = dr[dlib.decode(xdDMR.TABLE_MASTER_DESCRIPTION)].ToString();
            update_grouping.Text = dr[dlib.decode(xdDMR.TABLE_MASTER_UPDATE_GROUPING)].ToString();
            if (dr[dlib.decode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION)].ToString() == "LIST") { rbList.Checked = true; }
            if (dr[dlib.decode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION)].ToString() == "UPDATE") { rbUpdate.Checked = true; }
            ViewState["type"] = dr[dlib.decode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION)].ToString();
            ViewState["tab"] = select_table.SelectedValue;
        }
    }

    /// <summary>
    /// Counts only how many opening and closing parentheses appear, not their order, so ")("
    /// passes. Example: "(A AND (B)" gives 2 against 1 and shows the message. The text is
    /// upper-cased and copied in either case.
    /// </summary>
    protected void txtUpdate_Grouping_TextChanged(Object sender, EventArgs e)
    {
        int open_cnt = 0; int close_cnt = 0;
        string str = update_grouping.Text;
        for (int i = 0; i < str.Length; i++)
        {
            if (char.ToString(str[i]) == "(")
            {
                open_cnt++;
            }
            if (char.ToString(str[i]) == ")")
            {
                close_cnt++;
            }

        }

        if (open_cnt != close_cnt)
        {
            lblMessage.Visible = true;
            lblMessage.Text = "The number of parentheses are not matching ";
        }
        // The upper-cased text is what lbl_grouping then copies into txtGrouping.
        update_grouping.Text = update_grouping.Text.ToUpper();
        update_grouping.EnableViewState = true;
        lbl_grouping();

    }
    #endregion

    #region " Wizzard Step 2"
    /// <summary>
    /// operationtype picks one of DMR_OPERATION1 to DMR_OPERATION4, filtered by the category of the
    /// named column in table ViewState["tab"]. Any other value leaves cmbOperator as it is.
    /// cmb_SelectedIndexChanged passes the column's COLUMN_NO here, so only column numbers 1 to 4
    /// rebind the list.
    /// </summary>
    private void getOperatorValues(string column_name, int operationtype)
    {
        try
        {
            switch (operationtype)
            {
                case 1:
                    cmbOperator.SelectedValue = null;
                    // The category subquery is compared with =, so it must yield at most one row;
                    // if it yields more, the query fails and the catch below ends the method.
                    cmbOperator.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("NULL_STRING") + "," + dlib.encode("VALUE") + "," + dlib.encode("SELECT_DISPLAY") + "," + dlib.encode("SELECT_ORDINAL") + "  FROM  " + dlib.encode("DMR_OPERATION1") + "  WHERE  " + dlib.encode("CATEGORY_NO") + "=(SELECT  " + dlib.encode("CATEGORY_NO") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE  " + dlib.encode("TABLE_MASTER_NO") + "=" + Convert.ToInt32(ViewState["tab"]) + " AND  " + dlib.encode("COLUMN_NAME") + "='" + SqlText(column_name) + "') ORDER BY " + dlib.encode("SELECT_ORDINAL") + " ");
                    cmbOperator.DataTextField = dlib.decode("SELECT_DISPLAY");
                    cmbOperator.DataValueField = dlib.decode("SELECT_ORDINAL");
                    cmbOperator.DataBind();
                    cmbOperator.Items.Insert(0, new ListItem("Select", "0"));
                    cmbOperator.SelectedValue = "0";
                    break;
                case 2:
                    cmbOperator.SelectedValue = null;
                    cmbOperator.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("NULL_STRING") + "," + dlib.encode("VALUE") + "," + dlib.encode("SELECT_DISPLAY") + "," + dlib.encode("SELECT_ORDINAL") + "  FROM  " + dlib.encode("DMR_OPERATION2") + "  WHERE  " + dlib.encode("CATEGORY_NO") + "=(SELECT  " + dlib.encode("CATEGORY_NO") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE  " + dlib.encode("TABLE_MASTER_NO") + "=" + Convert.ToInt32(ViewState["tab"]) + " AND  " + dlib.encode("COLUMN_NAME") + "='" + SqlText(column_name) + "') ORDER BY " + dlib.encode("SELECT_ORDINAL") + " ");
                    cmbOperator.DataTextField = dlib.decode("SELECT_DISPLAY");
                    cmbOperator.DataValueField = dlib.decode("SELECT_ORDINAL");
                    cmbOperator.DataBind();
                    cmbOperator.Items.Insert(0, new ListItem("Select", "0"));
                    cmbOperator.SelectedValue = "0";
                    break;
                case 3:
                    cmbOperator.SelectedValue = null;
                    cmbOperator.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("NULL_STRING") + "," + dlib.encode("VALUE") + "," + dlib.encode("SELECT_DISPLAY") + "," + dlib.encode("SELECT_ORDINAL") + "  FROM  " + dlib.encode("DMR_OPERATION3") + "  WHERE  " + dlib.encode("CATEGORY_NO") + "=(SELECT  " + dlib.encode("CATEGORY_NO") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE  " + dlib.encode("TABLE_MASTER_NO") + "=" + Convert.ToInt32(ViewState["tab"]) + " AND  " + dlib.encode("COLUMN_NAME") + "='" + SqlText(column_name) + "') ORDER BY " + dlib.encode("SELECT_ORDINAL") + " ");
                    cmbOperator.DataTextField = dlib.decode("SELECT_DISPLAY");
                    cmbOperator.DataValueField = dlib.decode("SELECT_ORDINAL");
                    cmbOperator.DataBind();
                    cmbOperator.Items.Insert(0, new ListItem("Select", "0"));
                    cmbOperator.SelectedValue = "0";
                    break;
                case 4:
                    cmbOperator.SelectedValue = null;
                    cmbOperator.DataSource = dlib.ReturnDataSet("SELECT " + dlib.encode("NULL_STRING") + "," + dlib.encode("VALUE") + "," + dlib.encode("SELECT_DISPLAY") + "," + dlib.encode("SELECT_ORDINAL") + "  FROM  " + dlib.encode("DMR_OPERATION4") + "  WHERE  " + dlib.encode("CATEGORY_NO") + "=(SELECT  " + dlib.encode("CATEGORY_NO") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE  " + dlib.encode("TABLE_MASTER_NO") + "=" + Convert.ToInt32(ViewState["tab"]) + " AND  " + dlib.encode("COLUMN_NAME") + "='" + SqlText(column_name) + "') ORDER BY " + dlib.encode("SELECT_ORDINAL") + " ");
                    cmbOperator.DataTextField = dlib.decode("SELECT_DISPLAY");
                    cmbOperator.DataValueField = dlib.decode("SELECT_ORDINAL");
                    cmbOperator.DataBind();
                    cmbOperator.Items.Insert(0, new ListItem("Select", "0"));
                    cmbOperator.SelectedValue = "0";
                    break;
            }
        }
        catch (Exception e)
        {
        }
    }

    /// <summary>
    /// Mirrors update_grouping into txtGrouping and sets Label1 from the radio texts. Example:
    /// texts "AND" and "OR" give "( AND  )% &amp; ( OR  ) ".
    /// </summary>
    private void lbl_grouping()
    {
        txtGrouping.Text = update_grouping.Text;
        Label1.Text = "( " + rbAND.Text + " " + " )%" + " " + "&" + " " + "( " + rbOR.Text + " " + " ) ";

    }

    /// <summary>
    /// Appends one condition row to the session DataSet per click, then rebinds gridSelect.
    /// </summary>
    protected void btAdd_Click(Object sender, EventArgs e)
    {
        lblMessage1.Text = "";

        if (btTest.Text == "Test")
        {
            btAdd.Enabled = false;
        }

        // Any text in txtGrouping blocks adding. Since lbl_grouping copies update_grouping into
        // it, entering a grouping means the Test step must come first.
        if (txtGrouping.Text.Length > 0)
        {
            lblMessage1.Text = "Please click on the Test button to test the grouping";
        }
        else
        {
            // The new row's number is the count of temp rows with SELECT_NO equal to
            // ViewState["no"], plus one. Example: ViewState["no"] = 2 with three such rows gives
            // cntsel 4.
            StringBuilder querysel = new StringBuilder();
            querysel.Append("SELECT COUNT(*)AS COUNT FROM DMR_SELSET_MASTER_TEMP WHERE " + dlib.encode("SELECT_NO") + "=" + Convert.ToInt32(ViewState["no"]) + "");
            DataRow drsel = dlib.ReturnDataRow(querysel.ToString());
            int cntsel = Convert.ToInt32(drsel[0]);
            cntsel = (cntsel + 1);
            int Column_No = Convert.ToInt32(Column_Name.SelectedValue);


            DataTable dt = new DataTable();

            StringBuilder query = new StringBuilder();
            query.Append("SELECT " + dlib.encode("COLUMN_NAME") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE " + dlib.encode("COLUMN_NO") + "=" + Column_No + "");
            DataRow dr2 = dlib.ReturnDataRow(query.ToString());
            string Column_Name1 = dr2[0].ToString();


            // The table inside dsSEL is created on the first add with five untyped columns; their
            // order matters because the duplicate check and updateSession index columns by
            // position.
            if (dsSEL.Tables.Count == 0)
            {
                dsSEL.Tables.Add(dt);
                dsSEL.Tables[0].Columns.Add("No");
                dsSEL.Tables[0].Columns.Add("Column_Name");
                dsSEL.Tables[0].Columns.Add("Condition");
                dsSEL.Tables[0].Columns.Add("Value");
                dsSEL.Tables[0].Columns.Add("Operator");
            }

            bool check = false;
            // Duplicates are detected by column name (index 1). A duplicate sets the message and
            // skips the add, but the session update and grid rebind below still run.
            for (int i = 0; i <= dsSEL.Tables[0].Rows.Count - 1; i++)
            {
                if (Column_Name1 == dsSEL.Tables[0].Rows[i][1].ToString())
                {
                    lblMessage1.Text = "Already a column of this name has been selected.";
                    check = true;
                    break;
                }
            }
            if (check != true)
            {
               
                StringBuilder queryset = new StringBuilder();
                // cmbOperator is set to the VALUE of the first DMR_OPERATION1 row in the chosen
                // column's category.
                queryset.Append("SELECT " + dlib.encode("VALUE") + " FROM " + dlib.encode("DMR_OPERATION1") + " WHERE " + dlib.encode("CATEGORY_NO") + " = (SELECT " + dlib.encode("CATEGORY_NO") + " FROM " + dlib.encode("DMR_TABLE_COLUMN") + " WHERE " + dlib.encode("COLUMN_NO") + "=" + Column_No + ")");
                DataRow dr3 = dlib.ReturnDataRow(queryset.ToString());
                cmbOperator.SelectedValue = dr3[0].ToString();

                
                // Stores rbOR.Text whenever AND is unchecked, including when neither radio is
                // checked.
                string selectoperator = (rbAND.Checked == true ? rbAND.Text : rbOR.Text);

                // For a DropDownList, Text returns the selected value, so the Value column holds
                // cmbValue's value rather than its display text.
                dsSEL.Tables[0].Rows.Add(cntsel, Column_Name1, cmbCondition.SelectedItem.Text, cmbValue.Text, selectoperator);
            }

            // Passes the table's DefaultView; updateSession unwraps it to the same DataTable,
            // which Save_Click later reads from Session.
            updateSession(dsSEL.Tables[0].DefaultView);

            InitialGrid1();
            // ViewState["no"] becomes the SELECT_NO that both the next count query and
            // Save_Click's inserts use.
            ViewState["condition"] = cmbCondition.SelectedValue;
            ViewState["no"] = cntsel;
            btAdd.Enabled = false;
        }

    }

    /// <summary>
    /// Works with any object exposing a Table property, read by reflection; here that is a
    /// DataView. Trailing rows whose first column is DBNull are removed, and the same DataTable
    /// reference is stored, so dsSEL's table loses those rows as well. It returns false if an
    /// exception occurs.
    /// </summary>
    protected bool updateSession(Object source)
    {
        bool b;
        DataTable dt = (DataTable)source.GetType().InvokeMember("Table", System.Reflection.BindingFlags.GetProperty, null, source, null);

        if (Session["dvSelSTORAGE"] == null)
            Session["dvSelSTORAGE"] = new DataTable();


        try
        {
            if (dt.Rows.Count > 0)
            {
                // If every row has DBNull in column 0, the loop removes them all and then indexes
                // at -1, which throws; the catch turns that into false.
                while (dt.Rows[dt.Rows.Count - 1][0] == DBNull.Value)
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);

                Session["dvSelSTORAGE"] = dt;
            }
            b = true;
        }
        catch (Exception e)
        {
            b = false;
        }
        return b;
    }

    /// <summary>
    /// Only records the index of the row to delete in ViewState["r"]; no row is removed here.
    /// </summary>
    protected void gridSelect_OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        ViewState["r"] = e.RowIndex;
    }


    /// <summary>
    /// Makes all five columns visible before binding and hides column 0, the row number,
    /// afterwards. The session table takes precedence over dsSEL as the data source. The grid needs
    /// at least six columns, since index 5 is sized and carries the footer.
    /// </summary>
    private void InitialGrid1()
    {
        gridSelect.Columns[0].Visible = true;
        gridSelect.Columns[1].Visible = true;
        gridSelect.Columns[2].Visible = true;
        gridSelect.Columns[3].Visible = true;
        gridSelect.Columns[4].Visible = true;

        gridSelect.AutoGenerateDeleteButton = false;
        gridSelect.AutoGenerateEditButton = false;
        btAdd.Enabled = false;

        if (Session["dvSelSTORAGE"] != null)
        { gridSelect.DataSource = Session["dvSelSTORAGE"]; }
        else
        { gridSelect.DataSource = dsSEL; }
        gridSelect.DataBind();
        gridSelect.Columns[0].Visible = false;
        gridSelect.Columns[4].ItemStyle.Width = 50;
        gridSelect.Columns[3].ItemStyle.Width = 230;
        gridSelect.Columns[2].ItemStyle.Width = 140;
        gridSelect.Columns[1].ItemStyle.Width = 128;
        gridSelect.Columns[5].ItemStyle.Width = 50;
        gridSelect.FooterStyle.HorizontalAlign = HorizontalAlign.Right;
        gridSelect.FooterStyle.Font.Bold = true;
        gridSelect.FooterStyle.Font.Size = 8;
        gridSelect.FooterStyle.Font.Name = "Verdana";
        Label1.Text = "";
        // Rows.Count counts the rows rendered on the current page of the grid, and that number
        // appears in the footer.
        gridSelect.Columns[5].FooterText = "TOTAL " + Convert.ToString(gridSelect.Rows.Count) + " RECORDS ";

    }

    /// <summary>
    /// The selected item's text is the column name and its value is the COLUMN_NO, which
    /// getOperatorValues takes as its operation type.
    /// </summary>
    protected void cmb_SelectedIndexChanged(Object sender, EventArgs e)
    {
        getOperatorValues(Column_Name.SelectedItem.Text, Convert.ToInt32(Column_Name.SelectedValue));
    }
    #endregion

    #region " Wizzard Step 3"
    /// <summary>
    /// Rebinds gridSet to the session table and records the row index; no row is removed here.
    /// </summary>
    protected void gridSet_OnRowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        gridSet.DataSource = Session["dvSelSTORAGE"];

        ViewState["r"] = e.RowIndex;

        gridSet.DataBind();
    }

    /// <summary>
    /// Unlike btAdd_Click, this writes the condition straight into DMR_SELSET_MASTER_TEMP instead
    /// of into the session table.
    /// </summary>
    protected void btAddSet_Click(Object sender, EventArgs e)
    {
        lblMessage1.Text = "";
        if (btTest.Text == "Test")
        {
            btAdd.Enabled = false;
        }

        if (txtGrouping.Text.Length > 0)
        {
            lblMessage1.Text = "Please click on the Test button to test the grouping";
        }
        else
        {
            // cmbConditionSet is enabled on the first add, so the user can choose further columns.
            if (cmbConditionSet.Enabled == false)
            {
                cmbConditionSet.Enabled = true;
            }

            StringBuilder queryset = new StringBuilder();
            queryset.Append("SELECT COUNT(*)AS COUNT FROM DMR_SELSET_MASTER_TEMP WHERE " + dlib.encode("SELECT_NO") + "=" + Convert.ToInt32(ViewState["no"]) + "");
            DataRow drset = dlib.ReturnDataRow(queryset.ToString());
            int cntset = Convert.ToInt32(drset[0]);
            cntset = (cntset + 1);

            int selno = Convert.ToInt32(ViewState["no"]);
            string cond;
            queryset = new StringBuilder();
            // ">" is stored as ">=" and "<" as "<="; every other condition passes through
            // unchanged.
            if (cmbCondition.SelectedValue == ">") { cond = ">="; }
            else if (cmbCondition.SelectedValue == "<") { cond = "<="; }
            else { cond = cmbCondition.SelectedValue; }
            queryset.Append("INSERT INTO DMR_SELSET_MASTER_TEMP(SELECT_NO,SELECT_COLUMN_NAME,CONDITION,VALUE,SEL_OPERATOR,[NO])");
            // SELECT_COLUMN_NAME takes cmbConditionSet's selected value, SEL_OPERATOR is always
            // 'AND', and [NO] is the count plus one.
            queryset.Append("VALUES(" + selno + ",'" + SqlText(cmbConditionSet.SelectedValue) + "','" + SqlText(cond) + "','" + SqlText(txtValueSet.Text) + "','AND'," + cntset + ")");
            dlib.RunSQLCommand(queryset.ToString());

            lblMessage1.Text = lblMessage1.Text + "<br><br>Records that fit the Dynamic Message Radio Selection criteria are displayed below. If additional sets of the Dynamic Message Radio Selection criteria are required then please enter the criteria in the \"Set Criteria\" section.";

            updateSESSION();
        }

        // Both add buttons are disabled after every click, including when the grouping message
        // blocked the add.
        btAdd.Enabled = false;
        btAddSet.Enabled = false;
    }

    /// <summary>
    /// Trims the table already in Session["dvSelSTORAGE"] in the same way updateSession does. dt is
    /// read before the null check, so when the entry is missing dt.Rows throws and false is
    /// returned, while the session then holds a new empty table.
    /// </summary>
    protected bool updateSESSION()
    {
        bool b;
        DataTable dt = (DataTable)Session["dvSelSTORAGE"];

        if (Session["dvSelSTORAGE"] == null)
            Session["dvSelSTORAGE"] = new DataTable();

        try
        {
            if (dt.Rows.Count > 0)
            {
                while (dt.Rows[dt.Rows.Count - 1][0] == DBNull.Value)
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);

                Session["dvSelSTORAGE"] = dt;
            }
            b = true;
        }
        catch (Exception e)
        {
            b = false;
        }
        return b;
    }

    #endregion

    #region " Save"
    /// <summary>
    /// rbDelete runs the DMR_DELETE procedure for the current table. Every other choice recomputes
    /// condition numbers, saves DMR_TABLE, and then maintains DMR_PICKLIST_MANUAL rows.
    /// </summary>
    private void update()
    {
        if (rbDelete.Checked == true)
        {
            cmdStr = "EXEC DMR_DELETE " + Convert.ToInt32(ViewState["tab"]) + " ";
            // The bool returned by RunSQLCommand selects which message is shown.
            if (dlib.RunSQLCommand(cmdStr))
            {
                lblMessage.Text = "Selected records have been deleted";
            }
            else
            {
                lblMessage.Text = "Error due to combination of select criteria and delete type. Contact DMR adminstrator";
            }

        }
        else
        {
            // Each update-set row's condition number is recomputed by dbo.DMR_UPDATE_CONDITION
            // from its set number, its table number and the current grouping text.
            cmdStr = "UPDATE DMR_UPDATESET_MASTER_TEMP SET " + dlib.encode(xdDMR.UPDATESET_MASTER_CONDITION_NUMBER) + "=dbo.DMR_UPDATE_CONDITION(" + dlib.encode(xdDMR.UPDATESET_MASTER_UPDATE_SET_NUMBER) + "," + dlib.encode(xdDMR.UPDATESET_MASTER_TABLE_MASTER_NO) + ",'" + SqlText(update_grouping.Text) + "')";
            dlib.RunSQLCommand(cmdStr);
            lblMessage.Text = "";
            // Without ViewState["tab"], the table number comes from the DMR_PICKLIST_MANUAL row
            // with the highest [NO].
            if (ViewState["tab"] != null)
                update_data(Convert.ToInt32(ViewState["tab"]));
            else
            {
                DataRow dr = dlib.ReturnDataRow("SELECT " + dlib.encode("TABLE_MASTER_NO") + " FROM " + dlib.encode("DMR_PICKLIST_MANUAL") + " WHERE [NO]=(SELECT MAX(isnull([NO],0)) FROM " + dlib.encode("DMR_PICKLIST_MANUAL") + ") ");
                update_data(Convert.ToInt32(dr[0]));
            }

            // Convert.ToBoolean(null) is false, so a missing Session["unitupdate"] still runs the
            // picklist maintenance.
            if (!Convert.ToBoolean(Session["unitupdate"]))
            {
                StringBuilder query;
                int TableMasterNo = 0;
                char CD = '\'';
                DataRow drs;
                // update_data, which always runs above, has just set ViewState["type"], so this is
                // "UPDATE" whenever rbList is unchecked.
                if (ViewState["type"].ToString() == "UPDATE")
                {

                    // Both session entries must hold DataTables; a null entry throws at .Rows.
                    DataTable dtt = (DataTable)Session["Sel_STORAGE"];
                    DataTable dtt1 = (DataTable)Session["con_STORAGE"];
                    if (dtt.Rows.Count == 0 && dtt1.Rows.Count != 0)
                    {
                        query = new StringBuilder();
                        DataRow dr2 = dlib.ReturnDataRow("SELECT MAX(" + dlib.encode(xdDMR.DMR_PICKLIST_NO) + ") FROM " + dlib.encode(xdDMR.DMR_PICKLIST_TABLE) + "");
                        int no = Convert.ToInt32(dr2[0]);
                        query.Append("UPDATE [DMR_PICKLIST_MANUAL] SET");
                        query.Append("[PRIMARY_KEY_NO]=[PRIMARY_KEY_NO]");
                        query.Append("WHERE [PICKLIST_NO]=" + no + "");
                        dlib.RunSQLCommand(query.ToString());

                    }

                    // The first selected row writes its column 10 into picklist row
                    // Session["recordno"]. Each later row first runs GET_LOV and then writes into
                    // whatever row has the highest PICKLIST_NO at that moment.
                    for (int i = 0; i < dtt.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            drs = dtt.Rows[i];

                            query = new StringBuilder();
                            query.Append("UPDATE [DMR_PICKLIST_MANUAL] SET");
                            query.Append("[PRIMARY_KEY_NO]=" + drs[10] + "");
                            query.Append("WHERE [PICKLIST_NO]=" + Convert.ToInt32(Session["recordno"]) + "");
                            dlib.RunSQLCommand(query.ToString());
                        }
                        else
                        {
                            drs = dtt.Rows[i];

                            query = new StringBuilder();
                            DataRow dr2 = dlib.ReturnDataRow("SELECT MAX(" + dlib.encode(xdDMR.DMR_PICKLIST_NO) + ") FROM " + dlib.encode(xdDMR.DMR_PICKLIST_TABLE) + "");
                            int no = Convert.ToInt32(dr2[0]);
                            DataRow dr1 = dlib.ReturnDataRow("SELECT " + dlib.encode("TABLE_MASTER_NO") + " FROM " + dlib.encode("DMR_PICKLIST_MANUAL") + " WHERE " + dlib.encode("PICKLIST_NO") + "=" + Convert.ToInt32(Session["recordno"]) + "");
                            TableMasterNo = Convert.ToInt32(dr1[0]);

                            query.Append("DECLARE @table CHAR(255) ");
                            // CD is a single quote, so GET_LOV receives the literal 'M';
                            // Return_tableno supplies the current table's TABLE_MASTER_ID.
                            query.Append("EXEC GET_LOV " + Return_tableno(ViewState["tab"].ToString()) + "," + CD + "M" + CD + "," + TableMasterNo + ",@table OUTPUT ");
                            query.Append("UPDATE [DMR_PICKLIST_MANUAL] SET");
                            query.Append("[PRIMARY_KEY_NO]=" + drs[10] + "");
                            query.Append("WHERE [PICKLIST_NO]=" + no + "");
                            dlib.RunSQLCommand(query.ToString());
                        }
                    }

                    // Column 1 of each condition row is a table number, and it drives both the
                    // GET_LOV call and the primary-key lookup.
                    for (int i = 0; i < dtt1.Rows.Count; i++)
                    {
                        drs = dtt1.Rows[i];
                        TableMasterNo = Convert.ToInt32(drs[1]);
                        query = new StringBuilder();
                        // The batch selects @table after GET_LOV fills it, so ReturnDataRow finds
                        // the table name in column 0.
                        DataRow drt = dlib.ReturnDataRow("DECLARE @table CHAR(255) EXEC GET_LOV " + Return_tableno(ViewState["tab"].ToString()) + "," + CD + "M" + CD + "," + TableMasterNo + ",@table OUTPUT SELECT @table AS TABLE_NAME ");
                        string tablename = drt[0].ToString();
                        DataRow dr2 = dlib.ReturnDataRow("SELECT MAX(" + dlib.encode(xdDMR.DMR_PICKLIST_NO) + ") FROM " + dlib.encode(xdDMR.DMR_PICKLIST_TABLE) + "");
                        int no = Convert.ToInt32(dr2[0]);

                        // Table "500" is matched on the fixed column [MDT MSN]; every other table
                        // uses its looked-up table name and primary key column.
                        if (ViewState["tab"].ToString() == "500")
                        {
                            query.Append("IF EXISTS (SELECT * FROM " + Return_tableno(ViewState["tab"].ToString()) + ",");
                            query.Append("DBO.[DMR_PICKLIST_MANUAL] ");
                            query.Append("WHERE [DMR_PICKLIST_MANUAL].[PICKLIST_NO]=");
                            query.Append("" + no + " ");
                            query.Append("AND [DMR_PICKLIST_MANUAL].[PRIMARY_KEY_NO]= ");
                            query.Append("CAST([MDT MSN] AS CHAR(255))) ");
                            query.Append("DELETE FROM [DMR_PICKLIST_MANUAL] ");
                            query.Append("WHERE ");
                            query.Append("NOT EXISTS (SELECT * FROM " + Return_tableno(ViewState["tab"].ToString()) + " WHERE ");
                            query.Append("[DMR_PICKLIST_MANUAL].[PRIMARY_KEY_NO]= ");
                            query.Append("CAST([MDT MSN] AS CHAR(255)) ");
                            query.Append("AND [DMR_PICKLIST_MANUAL].[PICKLIST_NO]=");
                            query.Append("" + no + ") ");
                        }
                        else
                        {
                            // If any source row matches the latest picklist, the batch deletes
                            // that picklist's rows whose PRIMARY_KEY_NO, cast to CHAR(255), has no
                            // matching row in the source table.
                            query.Append("IF EXISTS (SELECT * FROM " + Return_tableno(ViewState["tab"].ToString()) + ",");
                            query.Append("DBO.[DMR_PICKLIST_MANUAL] ");
                            query.Append("WHERE [DMR_PICKLIST_MANUAL].[PICKLIST_NO]=");
                            query.Append("" + no + " ");
                            query.Append("AND [DMR_PICKLIST_MANUAL].[PRIMARY_KEY_NO]= ");
                            query.Append("CAST(" + tablename + ".[" + Return_primary_key(TableMasterNo) + "] AS CHAR(255))) ");
                            query.Append("DELETE FROM [DMR_PICKLIST_MANUAL] ");
                            query.Append("WHERE ");
                            query.Append("NOT EXISTS (SELECT * FROM " + Return_tableno(ViewState["tab"].ToString()) + " WHERE ");
                            query.Append("[DMR_PICKLIST_MANUAL].[PRIMARY_KEY_NO]= ");
                            query.Append("CAST(" + tablename + ".[" + Return_primary_key(TableMasterNo) + "] AS CHAR(255)) ");
                            query.Append("AND [DMR_PICKLIST_MANUAL].[PICKLIST_NO]=");
                            query.Append("" + no + ") ");
                        }
                        dlib.RunSQLCommand(query.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// cmdStr holds SQL text for a single statement; it is reassigned before each RunSQLCommand, so
    /// its value is not kept between calls.
    /// </summary>
    string cmdStr;
    string flag_grid;
    /// <summary>
    /// Creates the DataSet on first access and keeps it in Session["dsSEL"], so it survives
    /// postbacks; nulling that entry, as Cancel and Finish do, makes the next access start a fresh
    /// one.
    /// </summary>
    DataSet dsSEL
    {
        get
        {
            if (Session["dsSEL"] == null)
                Session["dsSEL"] = new DataSet();
            return (DataSet)Session["dsSEL"];
        }
    }

    /// <summary>
    /// Forwards to Save_Click, so what Save does depends on the step currently shown.
    /// </summary>
    protected void SaveButton_Click(object sender, EventArgs e)
    {
        Save_Click(sender, e);
    }

    /// <summary>
    /// Saves the step 0 fields into the DMR_TABLE row with number tab. The action is "LIST" when
    /// rbList is checked and "UPDATE" otherwise. It reports the outcome in lblMessage and records
    /// the action in ViewState["type"].
    /// </summary>
    private void update_data(int tab)
    {
        string action = (rbList.Checked == true ? "LIST" : "UPDATE");
        cmdStr = "UPDATE DMR_TABLE SET " + dlib.encode(xdDMR.TABLE_MASTER_NAME) + "='" + SqlText(name.Text) + "'," + dlib.encode(xdDMR.TABLE_MASTER_CATEGORY) + "='" + SqlText(category.SelectedValue) + "'," + dlib.encode(xdDMR.TABLE_MASTER_DESCRIPTION) + "='" + SqlText(description.Text) + "'," + dlib.encode(xdDMR.TABLE_MASTER_UPDATE_GROUPING) + "='" + SqlText(update_grouping.Text) + "'," + dlib.encode(xdDMR.TABLE_MASTER_TYPE_OF_ACTION) + "='" + action + "' WHERE " + dlib.encode("TABLE_MASTER_NO") + "=" + tab;
        lblMessage.Text = (dlib.RunSQLCommand(cmdStr) ? "The DMR has been saved" : "The DMR could not be saved");
        ViewState["type"] = action;
    }

    /// <summary>
    /// Looks up the TABLE_MASTER_ID of the given table number, which callers place into SQL as a
    /// table name; a non-numeric tab throws in Convert.ToInt32.
    /// </summary>
    private string Return_tableno(string tab)
    {
        return dlib.ReturnDataRow("SELECT " + dlib.encode("TABLE_MASTER_ID") + " FROM " + dlib.encode("DMR_TABLE") + " WHERE " + dlib.encode("TABLE_MASTER_NO") + "=" + Convert.ToInt32(tab))[0].ToString();
    }

    /// <summary>
    /// Returns the PRIMARY_KEY value stored for the given table number, which update() uses as a
    /// bracketed column name.
    /// </summary>
    private string Return_primary_key(int TableMasterNo)
    {
        return dlib.ReturnDataRow("SELECT " + dlib.encode("PRIMARY_KEY") + " FROM " + dlib.encode("DMR_TABLE") + " WHERE " + dlib.encode("TABLE_MASTER_NO") + "=" + TableMasterNo)[0].ToString();
    }

    /// <summary>
    /// Convert.ToString turns null into an empty string, and each single quote is doubled so the
    /// value stays inside its quotes. Example: it's becomes it''s.
    /// </summary>
    private static string SqlText(object value)
    {
        return Convert.ToString(value).Replace("'", "''");
    }

    #endregion
}
