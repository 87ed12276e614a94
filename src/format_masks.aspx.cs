using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using AjaxControlToolkit;

namespace ASP
{
    public partial class app_frame_help : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.Label", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.Label lbl_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.Literal", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.Literal imgliteral;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.HiddenField", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.HiddenField hfRequestURL;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_name;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.RequiredFieldValidator", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.RequiredFieldValidator", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("AjaxControlToolkit.ValidatorCalloutExtender", "2.0.0.0")]
        protected global::AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender1;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("AjaxControlToolkit.ValidatorCalloutExtender", "2.0.0.0")]
        protected global::AjaxControlToolkit.ValidatorCalloutExtender ValidatorCalloutExtender2;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.HiddenField", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.HiddenField p_format_masks_af_row_id;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.HiddenField", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.HiddenField p_format_masks_owner_id;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.DropDownList", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.DropDownList p_format_masks_type;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.Label", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.Label lbl_space_1;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_mask_string;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.Label", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.Label lbl_space_2;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_tooltip_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.DropDownList", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.DropDownList p_format_masks_owner_id_dd;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox txt_p_format_masks_owner_id;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.HtmlControls.HtmlTableCell", "2.0.0.0")]
        protected global::System.Web.UI.HtmlControls.HtmlTableCell tdownerid;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.DropDownList", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.DropDownList p_format_masks_message_validator_tip;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.DropDownList", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.DropDownList p_format_masks_is_valid_empty;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_empty_value_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_empty_value_blurred_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_maximum_value;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_maximum_value_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_maximum_value_blurred_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_minimum_value;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_minimum_value_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_minimum_value_blurred_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_invalid_value_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.TextBox", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.TextBox p_format_masks_invalid_value_blurred_message;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.DropDownList", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.DropDownList p_format_masks_clear_mask_blur;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.HtmlControls.HtmlInputSubmit", "2.0.0.0")]
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnSave;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.HtmlControls.HtmlInputSubmit", "2.0.0.0")]
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnUpdate;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.HtmlControls.HtmlInputButton", "2.0.0.0")]
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnReset;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.HiddenField", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.HiddenField p_format_masks_validation_expression;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.WebControls.HiddenField", "2.0.0.0")]
        protected global::System.Web.UI.WebControls.HiddenField p_format_masks_prompt_character;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.HtmlControls.HtmlTable", "2.0.0.0")]
        protected global::System.Web.UI.HtmlControls.HtmlTable tblmain;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.UI.HtmlControls.HtmlForm", "2.0.0.0")]
        private global::System.Web.UI.HtmlControls.HtmlForm frmObj;

        protected new System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        private string strPageSetId = "format_masks";
        private System.Data.DataSet dseInputInfo = new DataSet();
        private System.Data.DataSet dsePageInfo = new DataSet();
        private string strErrMessage = "";
        private string refererURL = "";

        private string dtFormat = "MM-dd-yyyy HH:mm:ss";

        protected void Page_Load(object sender, System.EventArgs e)
        {

            putBreaksBeforeDIV();
            security objSecurity = new security();
            if (Session["userid"] == null)
            {
                Response.Redirect(objSecurity.SessionExpiryURL);
            }

            if (Session["userid"].ToString() == "")
            {
                Response.Redirect(objSecurity.SessionExpiryURL);
            }

            if (Request.QueryString["mn"] != null)
            {

                if (!objSecurity.checkObjectMenuAccess(Request.QueryString["mn"]))
                {
                    lbl_message.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
                    tblmain.Visible = false;
                    return;

                }
            }

            if (Request.QueryString["PK"] != null)
            {
                if (!objSecurity.checkRecordAccess(Request.QueryString["PK"], Request.QueryString["pgs_id"] ?? strPageSetId))
                {
                    lbl_message.Text = wrapItAsMessage("<img src=\"Images/info.gif\" alt=\"\"></img>&nbsp;You do not have sufficient access permission.", true);
                    tblmain.Visible = false;
                    return;
                }
            }

            setRequestURL();
            if (this.Master.FindControl("Form1") != null)
            {
                this.frmObj = (System.Web.UI.HtmlControls.HtmlForm)(this.Master.FindControl("Form1"));
            }

            PageInfoLoad objPageInfo = new PageInfoLoad();
            dsePageInfo = objPageInfo.GetPageSetPageCtrlInfo(strPageSetId);

            if (!this.Page.IsPostBack)
            {
                loadOwneridDropDown();
            }
            CheckForChangeOwner();
            CheckEditOperation();

            if (!IsPostBack)
            {
                if (btnUpdate.Visible)
                    loadMasterValues();

                if ((Request.QueryString["CPY"] != null) && (Request.QueryString["CPY"] == "0"))
                {
                    loadMasterValues();
                    p_format_masks_owner_id.Value=Session["user_afrowid"].ToString();
                    txt_p_format_masks_owner_id.Text=Session["userid"].ToString();
                }

                getpageicons();
                isViewMode();
            }
            
        }

        private void isViewMode()
        {
            if (System.Web.HttpContext.Current.Request.QueryString["VMODE"] != null && System.Web.HttpContext.Current.Request.QueryString["VMODE"] == "1")
            {
                DynamicDisplayI objDyn = new DynamicDisplayI();
                objDyn.disableControls(this);
                objDyn = null;
            }

        }

        private void putBreaksBeforeDIV()
        {
            lbl_space_1.Text = "<br />";
            lbl_space_2.Text = "<br />";

        }
        private void setRequestURL()
        {


            if (!IsPostBack)
            {
                hfRequestURL.Value = "DisplayGrid.aspx?pgs_id=" + Request.QueryString["pgs_id"] + "&mn=" + Request.QueryString["mn"];
            }
        }

        private void loadMasterValues()
        {
            try
            {
                string keyvalue = "";
                if (Request.QueryString["PK"] != null)
                {
                    keyvalue = Request.QueryString["PK"];
                }
                if (keyvalue == "")
                {
                    return;
                }


                HDDatabase objDB = new HDDatabase();
                DataSet inMasterDSE = new DataSet();

                string sql = "select * from sy_format_masks where af_row_id='" + keyvalue.Replace("'", "''") + "'";
                inMasterDSE = objDB.GetDataset(sql);
                if ((inMasterDSE.Tables.Count > 0) && (inMasterDSE.Tables[0].Rows.Count > 0))
                {
                    CommonFunctions.decodeData(inMasterDSE);

                    p_format_masks_af_row_id.Value = keyvalue;
                    p_format_masks_name.Text = inMasterDSE.Tables[0].Rows[0]["name"].ToString();
                    p_format_masks_type.SelectedValue = inMasterDSE.Tables[0].Rows[0]["type"].ToString();
                    p_format_masks_mask_string.Text = inMasterDSE.Tables[0].Rows[0]["mask_string"].ToString();
                    p_format_masks_tooltip_message.Text = inMasterDSE.Tables[0].Rows[0]["tooltip_message"].ToString();
                    p_format_masks_message_validator_tip.SelectedValue = inMasterDSE.Tables[0].Rows[0]["message_validator_tip"].ToString();
                    if (inMasterDSE.Tables[0].Rows[0]["is_valid_empty"].ToString() == "")
                    {
                        p_format_masks_is_valid_empty.SelectedValue = "False";
                    }
                    else
                    {
                        p_format_masks_is_valid_empty.SelectedValue = (inMasterDSE.Tables[0].Rows[0]["is_valid_empty"].ToString() == "False" ? "False" : "True");
                    }

                    p_format_masks_maximum_value.Text = inMasterDSE.Tables[0].Rows[0]["maximum_value"].ToString();
                    p_format_masks_maximum_value_message.Text = inMasterDSE.Tables[0].Rows[0]["maximum_value_message"].ToString();
                    p_format_masks_maximum_value_blurred_message.Text = inMasterDSE.Tables[0].Rows[0]["maximum_value_blurred_message"].ToString();
                    p_format_masks_minimum_value.Text = inMasterDSE.Tables[0].Rows[0]["minimum_value"].ToString();
                    p_format_masks_minimum_value_message.Text = inMasterDSE.Tables[0].Rows[0]["minimum_value_message"].ToString();
                    p_format_masks_minimum_value_blurred_message.Text = inMasterDSE.Tables[0].Rows[0]["minimum_value_blurred_message"].ToString();
                    p_format_masks_invalid_value_message.Text = inMasterDSE.Tables[0].Rows[0]["invalid_value_message"].ToString();
                    p_format_masks_invalid_value_blurred_message.Text = inMasterDSE.Tables[0].Rows[0]["invalid_value_blurred_message"].ToString();
                    p_format_masks_empty_value_message.Text = inMasterDSE.Tables[0].Rows[0]["empty_value_message"].ToString();
                    p_format_masks_empty_value_blurred_message.Text = inMasterDSE.Tables[0].Rows[0]["empty_value_blurred_message"].ToString();
                    p_format_masks_prompt_character.Value = inMasterDSE.Tables[0].Rows[0]["prompt_character"].ToString();
                    p_format_masks_owner_id.Value = inMasterDSE.Tables[0].Rows[0]["owner_id"].ToString();
                    LoadEditPage levobj = new LoadEditPage();
                    txt_p_format_masks_owner_id.Text=levobj.GetUserIDFromAfrowid(inMasterDSE.Tables[0].Rows[0]["owner_id"].ToString());
                    levobj = null;
                    if (inMasterDSE.Tables[0].Rows[0]["clear_mask_blur"].ToString() == "")
                    {
                        p_format_masks_clear_mask_blur.SelectedValue = "False";
                    }
                    else
                    {
                        p_format_masks_clear_mask_blur.SelectedValue = (inMasterDSE.Tables[0].Rows[0]["clear_mask_blur"].ToString() == "False" ? "False" : "True");
                    }

                    if (inMasterDSE.Tables[0].Columns.Contains("validation_expression"))
                    {
                        p_format_masks_validation_expression.Value = inMasterDSE.Tables[0].Rows[0]["validation_expression"].ToString();

                    }
                }
                inMasterDSE = null; objDB = null;

            }
            catch (Exception objEr)
            {
                LogWriter.WriteLog("Error in messages.aspx:loadMasterValues: " + objEr.Message);

            }
        }

        private string getDateTimeValue(string inp)
        {
            try
            {
                DynamicDisplayI obj = new DynamicDisplayI();
                string convDate = obj.getUsersDateTime(inp);
                if (convDate == "")
                    convDate = inp;

                DateTime dt = DateTime.Parse(convDate);
                return dt.ToString("MM-dd-yyyy HH:mm:ss");
            }
            catch (Exception)
            {
                return inp;
            }
        }
        private void loadDynamicControls()
        {

            HiddenField v_Ref_url = new HiddenField();
            v_Ref_url.ID = "hf_ref_url";
            v_Ref_url.EnableViewState = true;
            if (refererURL.Length > 0)
                v_Ref_url.Value = refererURL;
            lbl_message.Controls.Add(v_Ref_url);

        }

        private void loadRecurrTypes()
        {

        }

        private void loadCategory()
        {


        }

        private bool CheckEditOperation()
        {
            bool blnReadStatus = true;
            if (!this.Page.IsPostBack)
            {
                string strpkVal = "";
                bool blnEditMode = false;
                if (Request.QueryString["PK"] != null)
                {
                    strpkVal = Request.QueryString["PK"];
                    blnEditMode = true;
                }


                if (blnEditMode)
                {
                    Master objMaster = new Master();
                    blnReadStatus = objMaster.EditOperation(dsePageInfo, this.frmObj, strpkVal);
                    if (!blnReadStatus)
                    {
                        strErrMessage = objMaster.ErrorMessage;
                        Response.Write("<font color='red'>Error : " + strErrMessage + "</font>");
                    }
                }
            }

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

            return blnReadStatus;



        }

        private bool SaveData()
        {
            if (!validateOwnerid())
                return false;
            bool blnStatus = true;
            ScreenReader objScreen = new ScreenReader();
            dseInputInfo = objScreen.CaptureData(strPageSetId, this.frmObj, dsePageInfo, true);
            if (objScreen.errormessage != "")
            {
                strErrMessage = objScreen.errormessage;
                return false;

            }

            Master objMaster = new Master();

            blnStatus = objMaster.ProcessOperation(dsePageInfo, dseInputInfo, "INSERT");

            if (!blnStatus)
                strErrMessage = objMaster.ErrorMessage;

            return blnStatus;
        }

        private bool UpdateData()
        {
            if (!validateOwnerid())
                return false;
            bool blnStatus = true;
            ScreenReader objScreen = new ScreenReader();
            dseInputInfo = objScreen.CaptureData(strPageSetId, this.frmObj, dsePageInfo, false);
            if (objScreen.errormessage != "")
            {

                strErrMessage = objScreen.errormessage;

                return false;
            }

            Master objMaster = new Master();

            blnStatus = objMaster.ProcessOperation(dsePageInfo, dseInputInfo, "UPDATE");

            if (!blnStatus)
                strErrMessage = objMaster.ErrorMessage;

            return blnStatus;

        }

        protected void Page_PreInit(object sender, EventArgs e)
        {
            this.Theme = Convert.ToString(Session["Theme"]);
            this.Title = "MaxBlox";

        }


        private bool isInteger(string inp)
        {
            if (inp.Trim().Length == 0)
                return false;
            try
            {
                System.Convert.ToInt32(inp);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool isDateTime(string inp)
        {
            if (inp.Trim().Length == 0)
                return false;
            try
            {

                DateTime dt = DateTime.ParseExact(inp, dtFormat, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private bool validate()
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected void btnSave_ServerClick(object sender, System.EventArgs e)
        {
            if (SaveData())
            {
                string refURL = getRefURL();
                if (refURL.Length > 0)
                {
                    Response.Redirect(refURL);
                }
                else
                {
                    lbl_message.Text = wrapItAsMessage("&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Inserted Successfully", false);
                }
            }
            else
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Insert not successful. Error:" + HttpUtility.HtmlEncode(ErrorMessage), true);


        }

        private string wrapItAsMessage(string msg, bool isError)
        {
            return "<div class=\"" + (isError ? "mbErrorMessage" : "mbMessage") + "\">" + msg+ "</div>";
        }
        protected void btnUpdate_ServerClick(object sender, System.EventArgs e)
        {
            if (UpdateData())
            {
                string refURL = getRefURL();
                if (refURL.Length > 0)
                {
                    Response.Redirect(refURL);
                }
                else

                    lbl_message.Text = wrapItAsMessage("&nbsp;<img src='Images/info.gif' border='0'>&nbsp;Data Updated Successfully", false);
            }
            else
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp;Data Update not successful. Error:" + HttpUtility.HtmlEncode(ErrorMessage), true);

        }


        protected void btnreset_ServerClick(object sender, System.EventArgs e)
        {

            try
            {

                if ((p_format_masks_type.Items.Count > 0))
                    p_format_masks_type.SelectedIndex = 0;
            }
            catch (Exception)
            {

            }
        }
        private string getRefURL()
        {

            try
            {
                return hfRequestURL.Value;
            }
            catch (Exception)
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
        }

        private void getpageicons()
        {

            PageIcons pobj = new PageIcons();
            try
            {

            imgliteral.Text = "&nbsp;" + pobj.geticontextfrompageset(Request.QueryString["pgs_id"].ToString(), 2) + "&nbsp;";
            }
            catch (Exception e)
            {
                LogWriter.WriteLog("Error :getpageicons() " + e.Message);
                imgliteral.Text = "&nbsp;<img src =" + PageIcons.strdefaulticon + "><img>&nbsp;";
            }
            finally
            {
                pobj = null;
            }
            
        }

        private void loadOwneridDropDown()
        {
            try
            {

                if (Request.QueryString["PK"] == null)
                {
                    p_format_masks_owner_id.Value=Session["user_afrowid"].ToString();
                    txt_p_format_masks_owner_id.Text = Session["userid"].ToString();
                  
                }
                if ((Request.QueryString["PK"] != null) && (Request.QueryString["CPY"] != null))
                {
                    p_format_masks_owner_id.Value = Session["user_afrowid"].ToString();
                    txt_p_format_masks_owner_id.Text = Session["userid"].ToString();                    
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLog("Error : loadOwneridDropDown :" + ex.Message);
            }
        }

        private bool validateOwnerid()
        {
            bool varbytext = false;

            BindControl bobj = new BindControl();
            HDDatabase objHDb = new HDDatabase();
            System.Data.DataSet dse = new DataSet();
            string ctlsql = bobj.GetBindSql("92");
            dse = objHDb.GetDataset(ctlsql);
            if ((dse != null) && (dse.Tables.Count > 0) && (dse.Tables[0].Rows.Count > 0))
            {
                System.Data.DataRow[] dr = dse.Tables[0].Select("fld = '" + txt_p_format_masks_owner_id.Text.Trim().Replace("'", "''") + "'");
                if (dr.Length > 0)
                {
                    p_format_masks_owner_id.Value = dr[0]["val"].ToString();
                    varbytext = true;
                }

            }
            if (!(varbytext))
            {
                lbl_message.Text = wrapItAsMessage("<img src=\"Images/error.gif\" alt=\"Error\"></img>&nbsp; Error: Invalid data for Owner :" + HttpUtility.HtmlEncode(txt_p_format_masks_owner_id.Text), true);
                strErrMessage = "Invalid data for Owner :" + txt_p_format_masks_owner_id.Text;
              
            }

            return varbytext;

        }


       
        private void CheckForChangeOwner()
        {
            try
            {
                security objSecurity = new security();
                bool allowchangeown = false;
                allowchangeown = objSecurity.getRightsForMRUObjects("ps_pageset", "change_owner");
                if (!allowchangeown)
                {
                    txt_p_format_masks_owner_id.Enabled = false;
                }
                else
                {
                    PageCommonFunctions objPageFunction = new PageCommonFunctions();
                    objPageFunction.AddSearchLink(ref tdownerid, "owner_id", // PageField objects key_field ,
                            "p_format_masks_owner_id", //Hidden field id,
                          "txt_p_format_masks_owner_id", //Text box id,
                        "92" //Object id of the bind
                        );
                }
                objSecurity = null;
            }
            catch { }

        }


    }
}
