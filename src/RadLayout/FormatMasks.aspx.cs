/*
 * Creates or edits one row of af_format_masks through a web form. On the first request the "i"
 * query-string value picks the mode: an empty value means a new record, so the owner dropdown is
 * filled and the update button hidden; any other value loads that row into the controls and hides
 * the save button. The hidden field p_format_masks_af_row_id carries the row id across postbacks
 * for update and reset. Insert and update pair page_columns with page_values() by position, and
 * each database call is followed by DB.closeConnection().
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using ASP;

public partial class formatmasks : app_frame_help
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // An empty message label is shown on a white background, while messages set by the
        // handlers use light blue.
        if (lbl_message.Text == "")
        {
            lbl_message.BackColor = System.Drawing.Color.White;
        }

        // Mode setup runs only on the first request, so postbacks keep what the user typed instead
        // of reloading it.
        if (!Page.IsPostBack)
        { 
        string afrowid = app_libclass.apputil.getQueryStringValue(this.Page, "i");

            // An empty id means a new record, and "0" is stored as its placeholder row id.
            if (afrowid == "")
            {
                p_format_masks_af_row_id.Value = "0";
                load_owner_id();
                btnUpdate.Visible = false; 
            }
            else
            {
                p_format_masks_af_row_id.Value = afrowid;
                load_page_info(afrowid);
                btnSave.Visible = false;
            }
        }
        // Runs on every request, first load and postback alike, after the mode setup.
        mt_page_load();
    }


    private void load_page_info(string afrowid)
    {
        long rowid;
        // A value that doesn't parse leaves rowid at 0, so only a number ever reaches the query
        // text; for example "abc" queries af_row_id = 0.
        long.TryParse(afrowid, out rowid);
        string page_sql = "select *  from af_format_masks a where af_row_id = " + rowid;

        hfRequestURL.Value = "/RadLayout/FormatMasks.aspx?i=" + afrowid;

        SqlDataReader pagereader = DB.getDataReader(page_sql);
        // If no row matches, the controls keep their current values; if several match, the last
        // row read wins.
        while (pagereader.Read())
        {
            p_format_masks_name.Text = pagereader["format_masks_name"].ToString();
            // Each dropdown needs the stored value to be one of its items for SelectedValue to
            // take it.
            p_format_masks_type.SelectedValue = pagereader["format_masks_type"].ToString();
            p_format_masks_tooltip_message.Text = pagereader["format_masks_tooltip_message"].ToString();
            p_format_masks_message_validator_tip.SelectedValue = pagereader["format_masks_message_validator_tip"].ToString();
            p_format_masks_is_valid_empty.SelectedValue = pagereader["format_masks_is_valid_empty"].ToString();
            p_format_masks_empty_value_message.Text = pagereader["format_masks_empty_value_message"].ToString();
            p_format_masks_empty_value_blurred_message.Text = pagereader["format_masks_empty_value_blurred_message"].ToString();
            p_format_masks_maximum_value.Text = pagereader["format_masks_maximum_value"].ToString();
            p_format_masks_maximum_value_message.Text = pagereader["format_masks_maximum_value_message"].ToString();
            p_format_masks_maximum_value_blurred_message.Text = pagereader["format_masks_maximum_value_blurred_message"].ToString();
            p_format_masks_minimum_value.Text = pagereader["format_masks_minimum_value"].ToString();
            p_format_masks_minimum_value_message.Text = pagereader["format_masks_minimum_value_message"].ToString();
            p_format_masks_minimum_value_blurred_message.Text = pagereader["format_masks_minimum_value_blurred_message"].ToString();
            p_format_masks_invalid_value_message.Text = pagereader["format_masks_invalid_value_message"].ToString();
            p_format_masks_invalid_value_blurred_message.Text = pagereader["format_masks_invalid_value_blurred_message"].ToString();
            p_format_masks_clear_mask_blur.SelectedValue = pagereader["format_masks_clear_mask_blur"].ToString();
            p_format_masks_validation_expression.Value = pagereader["format_masks_validation_expression"].ToString();

        }

        pagereader.Close();
        DB.closeConnection();

    }

    private void load_owner_id()
    {
        // Unions ids from seven tables, each tagged with a key, then left-joins af_object on that
        // key to get obj_label. App rows use af_apache_path as the key, and a key with no matching
        // object gives a null label.
        string sql_owner = "  select rto_1 owner_id, obj_label from (select af_app.af_app_id rto_1, af_app.af_apache_path  art_text_default_value from af_app union select af_organization.af_organization_id rto_1, 'Org: ' art_text_default_value from af_organization union select af_user.af_user_id rto_1, 'Person: ' art_text_default_value from af_user union select af_region.af_region_id rto_1, 'Reg: ' art_text_default_value from af_region union select af_area.af_area_id rto_1, 'Area: ' art_text_default_value from af_area union select af_app_rule.af_app_rule_id rto_1, 'Rule: ' art_text_default_value from af_app_rule union select af_app_page.af_app_page_id rto_1, 'Page: ' art_text_default_value from af_app_page) ro left outer join af_object obj on ro.art_text_default_value = obj.af_object_class_name";
 
        SqlDataReader reader = DB.getDataReader(sql_owner);
        p_format_masks_owner_id_dd.DataSource = reader;
        p_format_masks_owner_id_dd.DataValueField = "owner_id";
        p_format_masks_owner_id_dd.DataTextField = "obj_label";
        p_format_masks_owner_id_dd.DataBind();
        reader.Close();
        DB.closeConnection();
    }
    protected void btnSave_ServerClick(object sender, EventArgs e)
    {
        // Saving goes ahead only while lbl_message is empty, so any message already on the page
        // blocks a new insert.
        if (lbl_message.Text == "")
        {
            if (p_format_masks_owner_id_dd.SelectedValue == "")
            {
                lbl_message.Text = "Please select tha task owner.";
                lbl_message.BackColor = System.Drawing.Color.LightBlue;
                DB.closeConnection();
                return;
            }
            else if (p_format_masks_name.Text.Replace(" ", "") == "")
            {
                lbl_message.Text = "Please give a proper value for format_masks_name";
                lbl_message.BackColor = System.Drawing.Color.LightBlue;
                p_format_masks_name.Text = "";
                p_format_masks_name.Focus();
                DB.closeConnection();
                return;
            }
            // Single quotes in each value are doubled before wrapping, so O'Neil is written as
            // 'O''Neil'. owner_id is appended after the page_columns values, matching its place in
            // the column list.
            store_page_info("insert into af_format_masks (" + string.Join(",", page_columns) + ",owner_id) values ('" + string.Join("','", page_values().Select(v => v.Replace("'", "''"))) + "','" + p_format_masks_owner_id_dd.SelectedValue.Replace("'", "''") + "')");
        }
    }

    /// <summary>
    /// The order must match page_values() exactly, because insert and update pair columns and
    /// values by index.
    /// </summary>
    private readonly string[] page_columns = { "format_masks_name", "format_masks_type", "format_masks_tooltip_message", "format_masks_message_validator_tip", "format_masks_is_valid_empty", "format_masks_empty_value_message", "format_masks_empty_value_blurred_message", "format_masks_maximum_value", "format_masks_maximum_value_message", "format_masks_maximum_value_blurred_message", "format_masks_minimum_value", "format_masks_minimum_value_message", "format_masks_minimum_value_blurred_message", "format_masks_invalid_value_message", "format_masks_invalid_value_blurred_message", "format_masks_clear_mask_blur", "format_masks_validation_expression" };

    private string[] page_values()
    {
        // Reads the controls in the same order as page_columns, using Text, SelectedValue or Value
        // according to the control.
        return new string[] { p_format_masks_name.Text, p_format_masks_type.SelectedValue, p_format_masks_tooltip_message.Text, p_format_masks_message_validator_tip.SelectedValue, p_format_masks_is_valid_empty.SelectedValue, p_format_masks_empty_value_message.Text, p_format_masks_empty_value_blurred_message.Text, p_format_masks_maximum_value.Text, p_format_masks_maximum_value_message.Text, p_format_masks_maximum_value_blurred_message.Text, p_format_masks_minimum_value.Text, p_format_masks_minimum_value_message.Text, p_format_masks_minimum_value_blurred_message.Text, p_format_masks_invalid_value_message.Text, p_format_masks_invalid_value_blurred_message.Text, p_format_masks_clear_mask_blur.SelectedValue, p_format_masks_validation_expression.Value };
    }

    private void store_page_info(string sql)
    {
        // The statement runs through a data reader that is closed at once, and the success message
        // is set only if that call returns without throwing.
        DB.getDataReader(sql).Close();
        DB.closeConnection();
        lbl_message.Text = "The format mask has been saved.";
        lbl_message.BackColor = System.Drawing.Color.LightBlue;
    }

    protected void btnUpdate_ServerClick(object sender, EventArgs e)
    {
        // Unlike save, update checks neither the owner nor an existing message.
        if (p_format_masks_name.Text.Replace(" ", "") == "")
        {
            lbl_message.Text = "Please give a proper value for format_masks_name";
            lbl_message.BackColor = System.Drawing.Color.LightBlue;
            p_format_masks_name.Text = "";
            p_format_masks_name.Focus();
            DB.closeConnection();
            return;
        }
        string[] values = page_values();
        // Each column becomes column='value' with quotes doubled, e.g. format_masks_name='A''B'.
        // long.Parse throws if the hidden row id isn't numeric.
        store_page_info("update af_format_masks set " + string.Join(",", page_columns.Select((column, i) => column + "='" + values[i].Replace("'", "''") + "'")) + " where af_row_id = " + long.Parse(p_format_masks_af_row_id.Value));
    }

    protected void btnreset_ServerClick(object sender, EventArgs e)
    {
        // Reloads the stored row and discards unsaved edits; in new-record mode the id is "0", so
        // the query uses row 0.
        load_page_info(p_format_masks_af_row_id.Value);
    }
}
