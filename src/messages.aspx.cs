/*
 * Drives a form that creates, copies, edits and views one row of the my_message table. Page_Load
 * first checks the session and, when a PK is given, record access. It then stores the grid URL to
 * return to, loads page-set control metadata into dsePageInfo, and on first load fills a generated
 * id and, for edit or copy (CPY=0), the stored row. CheckEditOperation decides whether Save or
 * Update is shown. The matching click handler captures the form through ScreenReader and passes it
 * to Master.ProcessOperation as INSERT or UPDATE. strErrMessage carries any failure text to the
 * message label, and frmObj is the form that both edit and capture read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

public class app_frame_message : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Page-set key used for the metadata lookup and data capture, and as the fallback page-set id
    /// in the record access check when pgs_id is absent.
    /// </summary>
    private string strPageSetId = "ps_message";
    /// <summary>
    /// Holds the values captured by the last SaveData or UpdateData call; each call replaces it.
    /// </summary>
    private DataSet dseInputInfo = new DataSet();
    /// <summary>
    /// Control metadata for the page set; it must be loaded before CheckEditOperation, SaveData and
    /// UpdateData read it.
    /// </summary>
    private DataSet dsePageInfo = new DataSet();
    /// <summary>
    /// Last error text from capture or processing, exposed to the click handlers through
    /// ErrorMessage.
    /// </summary>
    private string strErrMessage = "";
    private string refererURL = "";

    protected Label lbl_message;

    protected Literal imgliteral;

    protected HiddenField hfRequestURL;

    protected HiddenField p_message_owner_id;

    protected TextBox p_message_msg_id;

    protected TextBox p_message_msg_title;

    protected Label lblLanguage;

    protected TextBox p_message_msg_language;

    protected TextBox p_message_msg_desc;

    protected Label Label1;

    protected TextBox txt_p_message_owner_id;

    protected HtmlTableCell tdownerid;

    protected HiddenField p_message_af_row_id;

    protected HtmlInputSubmit btnSave;

    protected HtmlInputSubmit btnUpdate;

    protected HtmlInputButton btnReset;

    protected DropDownList dd_p_message_owner_id;

    protected HtmlTable tblcontrols;

    /// <summary>
    /// Page_Load
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        //Sessin Check
        security objsecurity = new security();
        
        // A missing userid redirects to the session-expiry URL; Response.Redirect with one
        // argument ends the response, so the ToString check below is not reached for a null value.
        if (Session["userid"] == null)
        {
            Response.Redirect(objsecurity.SessionExpiryURL);
        }
        // An empty userid is treated the same as a missing one.
        if (Session["userid"].ToString() == "")
        {
            Response.Redirect(objsecurity.SessionExpiryURL);
        }

        //Check Edit Access (even if he tries via querystring)
        if (Request.QueryString["PK"] != null)
                if (!objsecurity.checkRecordAccess(Request.QueryString["PK"],Request.QueryString["pgs_id"] ?? strPageSetId))
                {
                    // On denied access the message replaces the form, the control table is hidden
                    // and the rest of the load, including the session-based field defaults, is
                    // skipped.
                    lbl_message.Text = wrapItAsMessage(@"<img src=""Images/info.gif"" alt=""""></img>&nbsp;You do not have sufficient access permission.",true);
                    tblcontrols.Visible = false;
                    return;
                }

        objsecurity = null;
        //Set the refering URL
        setRequestURL();

        //dynamic controls are added here
        loadDynamicControls();

        //Check wheather the using FormClass
        if (this.Master.FindControl("Form1") != null)
        {
            // frmObj must be set here, before CheckEditOperation and the click handlers pass it
            // on; if Form1 is not found it stays null.
            frmObj = (HtmlForm)this.Master.FindControl("Form1");
        }

        //Page info are populated here
        PageInfoLoad objPageInfo = new PageInfoLoad();
        // Loaded on every request, postbacks included, because SaveData and UpdateData read it
        // during the click events that ASP.NET raises after Page_Load.
        dsePageInfo = objPageInfo.GetPageSetPageCtrlInfo(strPageSetId);

        //load the customer/user id and afrowid to hidden field
        if (!this.Page.IsPostBack)
        {
            // The owner defaults to the signed-in user on first load only, so a changed owner
            // survives postbacks; loadMasterValues may then overwrite it with the stored owner.
            p_message_owner_id.Value = Session["user_afrowid"].ToString();
            txt_p_message_owner_id.Text = Session["userid"].ToString();
        }
        // Runs on every request, so the owner box is disabled, or the search link added, each time
        // the control tree is built.
        CheckForChangeOwner();
        //Check edit operation
        CheckEditOperation();

        //Page Loaded for the first time
        if (this.Page.IsPostBack == false)
        {
            //Getting the auto number from the database
            p_message_msg_id.Text = getSeqNumber();
            // The id is generated, so its box is disabled on first load.
            p_message_msg_id.Enabled = false;
            // CheckEditOperation shows btnUpdate when a PK is given without CPY; the stored row
            // then overwrites the fields, including the generated id.
            if (btnUpdate.Visible == true)
                loadMasterValues();

            if (Request.QueryString["CPY"] != null)
            {
                if (Request.QueryString["CPY"] == "0")
                {
                    // For CPY=0 the source row's values are loaded, and then the id and owner are
                    // reset, so the copy saves as a new row owned by the current user.
                    loadMasterValues();

                    //for the copy operation regenerating another autonumber
                    p_message_msg_id.Text = getSeqNumber();

                    //default the owner id as session owner
                    p_message_owner_id.Value = Session["user_afrowid"].ToString();
                    txt_p_message_owner_id.Text = Session["userid"].ToString();
                }
            }
        }
        else
        {
            //Page loaded after postback operation
            getpageicons();
            // On postback the method returns here, so isViewMode is skipped and the field values
            // posted by the browser are kept.
            return;
        }

        getpageicons();        
        // View mode is applied only on first load.
        isViewMode();

    }
    private void isViewMode()
    {
        // With VMODE=1 the whole page is passed to DynamicDisplayI.disableControls; any other
        // value, or no VMODE, leaves the controls editable.
        if (HttpContext.Current.Request.QueryString["VMODE"] != null)
        {
            if (HttpContext.Current.Request.QueryString["VMODE"] == "1")
            {
                DynamicDisplayI ddio = new DynamicDisplayI();
                ddio.disableControls(this);
                ddio = null;
            }
        }
    }
    /// <summary>
    /// setRequestURL
    /// </summary>
    private void setRequestURL()
    {
        // Set only on first load, and the hidden field carries the value across postbacks to
        // getRefURL; for example, pgs_id=ps_message&mn=12 gives
        // DisplayGrid.aspx?pgs_id=ps_message&mn=12. Both keys must be in the query string, or
        // ToString on null throws.
        if (!IsPostBack)
        {
            //set the referer url for the next page
            hfRequestURL.Value = "DisplayGrid.aspx?pgs_id=" + Request.QueryString["pgs_id"].ToString() + "&mn=" + Request.QueryString["mn"].ToString();
        }
    }

    /// <summary>
    /// loadMasterValues
    /// </summary>
    private void loadMasterValues()
    {
        try
        {
            string strAfrowid = "";
            if (Request.QueryString["PK"] != null)
            {
                strAfrowid = Request.QueryString["PK"];
            }

            // With no PK, or an empty one, nothing is loaded and the fields keep their current
            // values.
            if (strAfrowid == "")
            {
                return;
            }

            HDDatabase objHDD = new HDDatabase();
            DataSet dse = new DataSet();

            // Single quotes in the key are doubled before it goes into the literal, so O'x becomes
            // O''x.
            string strsql = "select * from my_message where af_row_id='" + strAfrowid.Replace("'", "''") + "'";
            dse = objHDD.GetDataset(strsql);

            if (dse.Tables.Count > 0)
            {
                // Only the first matching row is used; if no row matches, the fields stay
                // unchanged.
                if (dse.Tables[0].Rows.Count > 0)
                {
p_message_af_row_id.Value=strAfrowid;
p_message_msg_title.Text=dse.Tables[0].Rows[0]["msg_title"].ToString();
p_message_msg_desc.Text=dse.Tables[0].Rows[0]["msg_desc"].ToString();
p_message_msg_id.Text=dse.Tables[0].Rows[0]["msg_id"].ToString();
p_message_owner_id.Value=dse.Tables[0].Rows[0]["owner_id"].ToString();
LoadEditPage objleditpage = new LoadEditPage();
// The stored owner_id is a row id, and the visible box shows the user id looked up from it.
txt_p_message_owner_id.Text = objleditpage.GetUserIDFromAfrowid(p_message_owner_id.Value);
objleditpage = null;

                }
            }

            dse = null;
            objHDD = null;
        }
        catch (Exception e)
        {
            // A failure is only logged, so the form keeps whatever values were set before the
            // error.
            LogWriter.WriteLog("Error in messages.aspx:loadMasterValues: " + e.Message);
        }
    }

    /// <summary>
    /// loadDynamicControls
    /// </summary>
    private void loadDynamicControls()
    {
        // A hidden field with ID hf_ref_url is added under lbl_message on every request; its value
        // is set only when refererURL is non-empty.
        HiddenField hf_ref_url = new HiddenField();
        hf_ref_url.ID = "hf_ref_url";
        if (refererURL.Length > 0)
        {
            hf_ref_url.Value = refererURL;
        }
        lbl_message.Controls.Add(hf_ref_url);
    }

    /// <summary>
    /// getSeqNumber
    /// </summary>
    private string getSeqNumber()
    {
        try
        {
            int intSeqNumber = 0;
            HDDatabase objHDD = new HDDatabase();
            // max(msg_id + 1) yields the next id, so stored ids up to 1004 give 1005. On an empty
            // table the null result fails to convert, leaving 0, which the step below turns into
            // 1000.
            DataSet dse = objHDD.GetDataset("SELECT max(cast(msg_id as int)+1) AS Count FROM my_message");
            if (dse == null)
            {
                // A null dataset starts numbering at 1000.
                intSeqNumber = 1000;
            }
            else
            {
                try
                {
                    intSeqNumber = Convert.ToInt32(dse.Tables[0].Rows[0]["Count"].ToString());
                }
                catch (Exception e)
                {
                }

                // Values below 1000 are shifted up by 1000, so a highest id of 41 yields 42 + 1000
                // = 1042.
                if (intSeqNumber < 1000)
                {
                    intSeqNumber = intSeqNumber + 1000;
                }
            }

            objHDD = null;
            return intSeqNumber.ToString();
        }
        catch (Exception e)
        {
            //Manually you can set the start number
            return "1000";
        }
    }

    /// <summary>
    /// CheckEditOperation
    /// </summary>
    private bool CheckEditOperation()
    {
        bool status = true;
        string strMasterIdVal = "";
        bool blnMasterActive = false;

        // On first load with a PK, Master.EditOperation gets the page metadata, the form and the
        // key.
        if (this.Page.IsPostBack == false)
        {
            if (Request.QueryString["PK"] != null)
            {
                strMasterIdVal = Request.QueryString["PK"];
                blnMasterActive = true;
            }
            if (blnMasterActive == true)
            {
                //This function checks wheather to show the Add button or Save button
                Master objMC = new Master();
                status = objMC.EditOperation(dsePageInfo, frmObj, strMasterIdVal);
                if (status == false)
                {
                    strErrMessage = objMC.ErrorMessage;
                    // The error is written straight into the response, outside the page's message
                    // label.
                    Response.Write("<font color='red'>" + "Error : " + strErrMessage + "</font>");
                }
            }
        }

        // Runs on every request: CPY=0 or no PK shows Save, a PK without CPY shows Update, and any
        // other CPY value leaves both buttons as the markup set them.
        if (Request.QueryString["CPY"] != null)
        {
            if (Request.QueryString["CPY"] == "0")
            {
                btnSave.Visible = true;
                btnUpdate.Visible = false;
            }
        }
        else
        {
            if (Request.QueryString["PK"] == null)
            {
                btnSave.Visible = true;
                btnUpdate.Visible = false;
            }
            else
            {
                btnUpdate.Visible = true;
                btnSave.Visible = false;
            }
        }

        return status;
    }

    /// <summary>
    /// SaveData
    /// </summary>
    private bool SaveData()
    {
        bool status = true;

        //Catch the info and insert
        ScreenReader objSR = new ScreenReader();
        // The last argument is true here and false in UpdateData; besides that, the two methods
        // differ only in the INSERT or UPDATE operation name.
        dseInputInfo = objSR.CaptureData(strPageSetId, frmObj, dsePageInfo, true);
        // A capture error stops before Master is called and becomes the text shown by
        // btnSave_ServerClick.
        if (objSR.errormessage != "")
        {
            strErrMessage = objSR.errormessage;
            return false;
        }

        //Update the master
        Master objMaster = new Master();
        status = objMaster.ProcessOperation(dsePageInfo, dseInputInfo, "INSERT");

        if (status == false)
        {
            //problem in master operation need to get the problem
            strErrMessage = objMaster.ErrorMessage;
        }

        return status;
    }

    /// <summary>
    /// UpdateData
    /// </summary>
    private bool UpdateData()
    {
        bool status = true;

        //Catch the info and insert
        ScreenReader objSR = new ScreenReader();
        dseInputInfo = objSR.CaptureData(strPageSetId, frmObj, dsePageInfo, false);
        if (objSR.errormessage != "")
        {
            strErrMessage = objSR.errormessage;
            return false;
        }

        //Update the master
        Master objMaster = new Master();
        status = objMaster.ProcessOperation(dsePageInfo, dseInputInfo, "UPDATE");
        if (status == false)
        {
            //problem in master operation need to get the problem
            strErrMessage = objMaster.ErrorMessage;
        }

        return status;
    }


    /// <summary>
    /// The theme must be set in PreInit, the last point at which ASP.NET allows it;
    /// Convert.ToString turns a missing session value into an empty string.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        //Set the Theme
        this.Theme = Convert.ToString(Session["Theme"]);
        this.Title = "MaxBlox";
    }

    protected void btnSave_ServerClick(object sender, EventArgs e)
    {
        // After a successful insert the user goes back to the grid URL stored on first load; the
        // success text appears only if that URL is empty.
        if (SaveData())
        {
            string strRefURLValue = getRefURL();
            if (strRefURLValue.Length > 0)
            {
                Response.Redirect(strRefURLValue);
            }
            else
            {
                lbl_message.Text = "&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Inserted Successfully.";
            }
        }
        else
        {
            // ErrorMessage returns the strErrMessage set by SaveData.
            lbl_message.Text = "<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. " + "Error:" + ErrorMessage;
        }
    }

    protected void btnUpdate_ServerClick(object sender, EventArgs e)
    {
        // Same flow as btnSave_ServerClick, but it uses UpdateData and shows its error.
        if (UpdateData())
        {
            string strRefURLValue = getRefURL();
            if (strRefURLValue.Length > 0)
            {
                Response.Redirect(strRefURLValue);
            }
            else
            {
                lbl_message.Text = "&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Updated Successfully.";
            }
        }
        else
        {
            lbl_message.Text = "<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Update not successful. " + "Error:" + ErrorMessage;
        }
    }

    /// <summary>
    /// Clears only the title and description; the id, owner and language keep their values.
    /// </summary>
    protected void btnreset_ServerClick(object sender, EventArgs e)
    {
        try
        {
p_message_msg_desc.Text="";
p_message_msg_title.Text="";

        }
        catch (Exception error)
        {
        }
    }
    /// <summary>
    /// Returns the grid URL kept in the hidden field, or an empty string if reading it throws.
    /// </summary>
    private string getRefURL()
    {
        try
        {
            return hfRequestURL.Value;
        }
        catch (Exception e)
        {
            return "";
        }
    }
    public string ErrorMessage
    {
        get
        {
            return strErrMessage;
        }
    }//end of property

    protected void p_message_msg_title_TextChanged(object sender, EventArgs e)
    {

    }

    void getpageicons()
    {
        // Looks up the page set for the mn menu id in sy_mnu and renders its icon into imgliteral.
        PageIcons objpgIcons = new PageIcons();
        HDDatabase objHdd = new HDDatabase();
        try
        {
            string strPgsid = objHdd.GetColumnValue("sy_mnu", "pageset_id", "menu_id='" + Request.QueryString["mn"].ToString().Replace("'", "''") + "'");
            imgliteral.Text = objpgIcons.geticontextfrompageset(strPgsid, 2);
        }
        catch (Exception ex)
        {
            // Any failure, including a missing mn, falls back to the default icon.
            LogWriter.WriteLog("Error :getpageicons()" + ex.Message);
            imgliteral.Text = "<img src=" + PageIcons.strdefaulticon + "></img>";
        }
        finally
        {
            objHdd = null;
            objpgIcons = null;
        }
    }

    private void loadOwneridDropDown()
    {
        // Binds the drop-down to a list query read from sy_acr_mem. For one fixed session row id,
        // the current user is added as an extra item. With no PK, or with a PK plus any CPY value,
        // the current user is selected.
        HDDatabase objHDD = new HDDatabase();
        BindControl objb = new BindControl();
        DataTable dt = null;

        try
        {
            //get the intented sql from the database
            string tStrSql = objHDD.GetColumnValue("select mem_value3 from sy_acr_mem where acr_id = 'cee69885ce44589c' and mem_id = 'owner_id'");

            objb.Bind(tStrSql, dd_p_message_owner_id, ref dt);   //bind list control

            //append the admin into the dropdown
            if (Session["user_afrowid"].ToString() == "e51e0327224a2eb9")
            {
                dd_p_message_owner_id.Items.Add(new ListItem(Session["userid"].ToString(), Session["user_afrowid"].ToString()));
            }

            if (Request.QueryString["PK"] == null)
            {
                dd_p_message_owner_id.SelectedValue = Session["user_afrowid"].ToString();
            }

            //This is not to override the current owner in case of Copy
            if (Request.QueryString["PK"] != null)
            {
                if (Request.QueryString["CPY"] != null)
                {
                    dd_p_message_owner_id.SelectedValue = Session["user_afrowid"].ToString();
                }
            }
        }
        catch (Exception ex)
        {
            // Errors are only logged, leaving the list as far as it was bound.
            LogWriter.WriteLog("Error : loadOwneridDropDown :" + ex.Message);
        }
        finally
        {
            objHDD = null;
            objb = null;
            dt = null;
        }
    }

    private void CheckForChangeOwner()
    {
        try
        {
            // Without change_owner rights for pgs_id the owner box is disabled. With them, a
            // search link that fills p_message_owner_id and txt_p_message_owner_id is added to
            // tdownerid. Errors, including a missing pgs_id, are swallowed, so the box keeps its
            // markup state and gets no link.
            security sec = new security();
            bool blnAllow = false;

            blnAllow = sec.getRightsForMRUObjects(HttpContext.Current.Request.QueryString["pgs_id"].ToString(), "change_owner");
            if (!blnAllow)
                txt_p_message_owner_id.Enabled = false;
            else
            {
                PageCommonFunctions objpcf = new PageCommonFunctions();
                objpcf.AddSearchLink(ref tdownerid, "owner_id", "p_message_owner_id", "txt_p_message_owner_id", "92");
                objpcf = null;
            }
            sec = null;
        }
        catch { }
    }

    /// <summary>
    /// isError selects the mbErrorMessage CSS class, otherwise mbMessage; msg is inserted as raw
    /// HTML.
    /// </summary>
    private string wrapItAsMessage(string msg,bool isError)
    {
        return @"<div class=""" + (isError ? "mbErrorMessage" : "mbMessage") + @""">" + msg + "</div>";
    }

    /// <summary>
    /// Assigned in Page_Load from the master page's Form1; it is null if that control is absent.
    /// </summary>
    private HtmlForm frmObj;
}
