/*
 * Builds the format mask edit page's control tree in code. The constructor sets the page's path,
 * and FrameworkInitialize attaches the app-frame master and fills its ContentPlaceHolder3 through
 * BuildContent. BuildContent lays out a message label and a two-column table of labelled fields,
 * then calls WireControls. Small static helpers make each row, cell, text box and list, so each
 * field row is one label cell and one control cell. Field IDs follow the p_format_masks_[column]
 * form that ScreenReader.CaptureData looks up, so renaming one changes what is captured.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// The control tree of format_masks.aspx, which RadLayout/FormatMasks.aspx (formatmasks) shares;
    /// each page wires its own handlers in WireControls.
    /// </summary>
    public partial class app_frame_help
    {
        public app_frame_help()
        {
            AppRelativeVirtualPath = "~/format_masks.aspx";
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            MasterPageFile = "~/app-frame.master";
            // BuildContent runs only when the master instantiates the ContentPlaceHolder3
            // template, so the control fields are unset before then.
            AddContentTemplate("ContentPlaceHolder3", new CompiledTemplateBuilder(BuildContent));
        }

        /// <summary>
        /// WireControls: the buttons run this page's handlers; the owner is typed in (the list stays hidden)
        /// </summary>
        protected virtual void WireControls()
        {
            // An override such as formatmasks replaces these wirings with its own and also chooses
            // which owner control shows.
            btnSave.ServerClick += btnSave_ServerClick;
            btnUpdate.ServerClick += btnUpdate_ServerClick;
            btnReset.ServerClick += btnreset_ServerClick;
        }

        private void BuildContent(Control container)
        {
            IParserAccessor parser = container;
            parser.AddParsedSubObject(new LiteralControl("<table width=\"100%\" border=\"0\" cellpadding=\"0\" cellspacing=\"0\"><tr><td>"));
            // With view state off, a message set on one response is not restored on the next
            // postback, so it shows only once.
            lbl_message = new Label { ID = "lbl_message", CssClass = "controlfont", EnableViewState = false };
            parser.AddParsedSubObject(lbl_message);
            parser.AddParsedSubObject(new LiteralControl("</td></tr><tr><td>"));
            parser.AddParsedSubObject(BuildMainTable());
            parser.AddParsedSubObject(new LiteralControl("</td></tr></table>"));
            // Must stay after BuildMainTable: wiring btnSave, btnUpdate and btnReset earlier would
            // dereference fields that are still null.
            WireControls();
        }

        private HtmlTable BuildMainTable()
        {
            tblmain = new HtmlTable { ID = "tblmain", Width = "100%" };

            imgliteral = new Literal { ID = "imgliteral" };
            hfRequestURL = new HiddenField { ID = "hfRequestURL" };
            p_format_masks_af_row_id = new HiddenField { ID = "p_format_masks_af_row_id" };
            p_format_masks_owner_id = new HiddenField { ID = "p_format_masks_owner_id" };
            // The header cell also carries the hidden fields for the request URL, the record's
            // af_row_id and its owner id, so they post with every save or update.
            HtmlTableCell header = Cell(imgliteral, Text("Format Masks"), hfRequestURL, p_format_masks_af_row_id, p_format_masks_owner_id);
            // Spans both columns, the label column and the field column, of the rows below.
            header.ColSpan = 2;
            header.Attributes["class"] = "Dynamic_PageHeaderRow";
            tblmain.Rows.Add(Row(header));

            p_format_masks_name = TextBox("p_format_masks_name");
            // ControlToValidate names the text box by its ID string, and the callout names the
            // validator the same way, so both must match those IDs exactly.
            RequiredFieldValidator1 = new RequiredFieldValidator { ID = "RequiredFieldValidator1", ControlToValidate = "p_format_masks_name", ErrorMessage = "Name is required", Display = ValidatorDisplay.Dynamic };
            ValidatorCalloutExtender1 = new AjaxControlToolkit.ValidatorCalloutExtender { ID = "ValidatorCalloutExtender1", TargetControlID = "RequiredFieldValidator1" };
            AddRow("Name", p_format_masks_name, RequiredFieldValidator1, ValidatorCalloutExtender1);

            // Each option's value equals its text; the first has value "" and only its text
            // changes below, so RequiredFieldValidator2, whose initial value defaults to "", fails
            // while "--Select a Type--" stays chosen.
            p_format_masks_type = List("p_format_masks_type", "", "Number", "Date", "Time", "DateTime");
            p_format_masks_type.Items[0].Text = "--Select a Type--";
            RequiredFieldValidator2 = new RequiredFieldValidator { ID = "RequiredFieldValidator2", ControlToValidate = "p_format_masks_type", ErrorMessage = "Type is required", Display = ValidatorDisplay.Dynamic };
            ValidatorCalloutExtender2 = new AjaxControlToolkit.ValidatorCalloutExtender { ID = "ValidatorCalloutExtender2", TargetControlID = "RequiredFieldValidator2" };
            lbl_space_1 = new Label { ID = "lbl_space_1" };
            AddRow("Type", p_format_masks_type, RequiredFieldValidator2, ValidatorCalloutExtender2, lbl_space_1);

            p_format_masks_mask_string = TextBox("p_format_masks_mask_string");
            lbl_space_2 = new Label { ID = "lbl_space_2" };
            AddRow("Mask", p_format_masks_mask_string, lbl_space_2);

            p_format_masks_tooltip_message = TextBoxRow("Tooltip Message", "p_format_masks_tooltip_message");

            // By default the owner is typed into the text box and the drop-down stays hidden; a
            // WireControls override can swap which one shows, as formatmasks does.
            p_format_masks_owner_id_dd = new DropDownList { ID = "p_format_masks_owner_id_dd", Visible = false };
            txt_p_format_masks_owner_id = TextBox("txt_p_format_masks_owner_id");
            // The owner cell is the only cell given an ID, so it is the only one an ID lookup such
            // as ScreenReader.FindControl can reach.
            tdownerid = Cell(p_format_masks_owner_id_dd, txt_p_format_masks_owner_id);
            tdownerid.ID = "tdownerid";
            tblmain.Rows.Add(Row(Cell(Text("Owner")), tdownerid));

            // These True/False lists have no empty option, so "True" is selected when nothing else
            // is set.
            p_format_masks_message_validator_tip = List("p_format_masks_message_validator_tip", "True", "False");
            AddRow("Message Validator Tip", p_format_masks_message_validator_tip);
            p_format_masks_is_valid_empty = List("p_format_masks_is_valid_empty", "True", "False");
            AddRow("Is Valid Empty", p_format_masks_is_valid_empty);

            p_format_masks_empty_value_message = TextBoxRow("Empty Value Message", "p_format_masks_empty_value_message");
            p_format_masks_empty_value_blurred_message = TextBoxRow("Empty Value Blurred Message", "p_format_masks_empty_value_blurred_message");
            p_format_masks_maximum_value = TextBoxRow("Maximum Value", "p_format_masks_maximum_value");
            p_format_masks_maximum_value_message = TextBoxRow("Maximum Value Message", "p_format_masks_maximum_value_message");
            p_format_masks_maximum_value_blurred_message = TextBoxRow("Maximum Value Blurred Message", "p_format_masks_maximum_value_blurred_message");
            p_format_masks_minimum_value = TextBoxRow("Minimum Value", "p_format_masks_minimum_value");
            p_format_masks_minimum_value_message = TextBoxRow("Minimum Value Message", "p_format_masks_minimum_value_message");
            p_format_masks_minimum_value_blurred_message = TextBoxRow("Minimum Value Blurred Message", "p_format_masks_minimum_value_blurred_message");
            p_format_masks_invalid_value_message = TextBoxRow("Invalid Value Message", "p_format_masks_invalid_value_message");
            p_format_masks_invalid_value_blurred_message = TextBoxRow("Invalid Value Blurred Message", "p_format_masks_invalid_value_blurred_message");

            p_format_masks_clear_mask_blur = List("p_format_masks_clear_mask_blur", "True", "False");
            AddRow("Clear Mask On Blur", p_format_masks_clear_mask_blur);

            btnSave = new HtmlInputSubmit { ID = "btnSave", Value = "Save" };
            btnUpdate = new HtmlInputSubmit { ID = "btnUpdate", Value = "Update" };
            // Reset is a plain button rather than a submit, so the browser does not submit the
            // form for it; it posts back only through its wired ServerClick.
            btnReset = new HtmlInputButton { ID = "btnReset", Value = "Reset" };
            p_format_masks_validation_expression = new HiddenField { ID = "p_format_masks_validation_expression" };
            p_format_masks_prompt_character = new HiddenField { ID = "p_format_masks_prompt_character" };
            // The empty first cell keeps the buttons under the field column; the hidden validation
            // expression and prompt character fields sit in the same cell and post with the form.
            tblmain.Rows.Add(Row(Cell(), Cell(btnSave, btnUpdate, btnReset, p_format_masks_validation_expression, p_format_masks_prompt_character)));
            return tblmain;
        }

        /// <summary>
        /// Appends to tblmain, so it works only after BuildMainTable has assigned that field; rows
        /// appear in the order of the calls.
        /// </summary>
        private void AddRow(string label, params Control[] controls)
        {
            tblmain.Rows.Add(Row(Cell(Text(label)), Cell(controls)));
        }

        private TextBox TextBoxRow(string label, string id)
        {
            TextBox textBox = TextBox(id);
            AddRow(label, textBox);
            return textBox;
        }

        private static TextBox TextBox(string id)
        {
            // Each text box made here is 250 pixels wide.
            return new TextBox { ID = id, Width = new Unit(250d, UnitType.Pixel) };
        }

        private static DropDownList List(string id, params string[] values)
        {
            DropDownList list = new DropDownList { ID = id };
            foreach (string value in values)
            {
                // Text and value are the same string, so the posted value is exactly what the user
                // reads.
                list.Items.Add(new ListItem(value, value));
            }
            return list;
        }

        private static HtmlTableRow Row(params HtmlTableCell[] cells)
        {
            HtmlTableRow row = new HtmlTableRow();
            foreach (HtmlTableCell cell in cells)
            {
                row.Cells.Add(cell);
            }
            return row;
        }

        private static HtmlTableCell Cell(params Control[] children)
        {
            // With no children this yields an empty cell, as the first column of the button row
            // uses.
            HtmlTableCell cell = new HtmlTableCell("td");
            foreach (Control child in children)
            {
                cell.Controls.Add(child);
            }
            return cell;
        }

        private static LiteralControl Text(string text)
        {
            // The label is inserted into the markup unencoded; "Format Masks", for example,
            // renders as a 10pt Verdana span.
            return new LiteralControl("<span style=\"font-size: 10pt; font-family: Verdana\">" + text + "</span>");
        }
    }
}
