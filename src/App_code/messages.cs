/*
 * Builds the control tree of the messages page in code. The constructor reads a string resource
 * once and keeps it in static fields shared by all instances. FrameworkInitialize selects the
 * master page and registers BuildContent as the template for ContentPlaceHolder3. When the
 * template runs, BuildContent places slices of that resource around a label and the table returned
 * by BuildControlsTable. The builder methods assign the page's control fields as they go, so those
 * fields stay null until the placeholder content is instantiated.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace ASP
{
    public class messages_aspx : app_frame_message
    {
        /// <summary>
        /// Static, so the resource is read at most once per application domain and then reused by
        /// every later page instance.
        /// </summary>
        private static bool initialized;
        private static object stringResource;

        public messages_aspx()
        {
            AppRelativeVirtualPath = "~/messages.aspx";
            if (!initialized)
            {
                // The result must be stored before FrameworkInitialize runs, because
                // SetStringResourcePointer hands it to the page there.
                stringResource = ReadStringResource();
                initialized = true;
            }
            // This sits outside the one-time block, so it runs for every page instance.
            Server.ScriptTimeout = 30000000;
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // CreateResourceBasedLiteralControl reads from this pointer, so the pointer must be
            // set before BuildContent runs.
            SetStringResourcePointer(stringResource, 0);
            EnableEventValidation = false;
            MasterPageFile = "app-frame.master";
            InitializeCulture();
            // Nothing is built at this point. BuildContent runs only when the master page
            // instantiates the placeholder, so the control fields are null before then.
            AddContentTemplate("ContentPlaceHolder3", new CompiledTemplateBuilder(BuildContent));
            ((IParserAccessor)this).AddParsedSubObject(new LiteralControl("\r\n  \r\n"));
        }

        private void BuildContent(Control container)
        {
            IParserAccessor parser = container;
            // The arguments are an offset and a length into the shared string resource. That slice
            // is written out as static markup ahead of the label.
            parser.AddParsedSubObject(CreateResourceBasedLiteralControl(22715, 1272, true));

            lbl_message = new Label();
            lbl_message.TemplateControl = this;
            lbl_message.ApplyStyleSheetSkin(this);
            lbl_message.ID = "lbl_message";
            lbl_message.CssClass = "controlfont";
            parser.AddParsedSubObject(lbl_message);

            // This literal closes a cell and row that were opened in the preceding resource
            // markup. Changing either side alone breaks the HTML nesting.
            parser.AddParsedSubObject(new LiteralControl("</td></tr>\r\n    <tr>\r\n    <td>\r\n   \r\n    "));
            parser.AddParsedSubObject(BuildControlsTable());
            parser.AddParsedSubObject(CreateResourceBasedLiteralControl(23987, 515, true));
        }

        private HtmlTable BuildControlsTable()
        {
            // The table is kept in a field so other code on the page can reach it as a whole.
            tblcontrols = new HtmlTable();
            tblcontrols.TemplateControl = this;
            tblcontrols.Width = "100%";
            tblcontrols.ID = "tblcontrols";

            // The spacer spans both columns, as the header row below does, so the two-column
            // layout stays aligned.
            HtmlTableCell spacerCell = Cell(null, Text(" "));
            spacerCell.ColSpan = 2;
            tblcontrols.Rows.Add(Row(spacerCell));

            tblcontrols.Rows.Add(Row(BuildHeaderCell()));

            p_message_msg_id = new TextBox();
            p_message_msg_id.ApplyStyleSheetSkin(this);
            p_message_msg_id.ID = "p_message_msg_id";
            p_message_msg_id.Width = new Unit(250d, UnitType.Pixel);
            tblcontrols.Rows.Add(Row(
                Cell(null, Text(" \r\n        <span style=\"font-size: 10pt; font-family: Verdana\">Message Id</span>")),
                Cell("width: 544px", Text(" "), p_message_msg_id, Text(" "))));

            p_message_msg_title = new TextBox();
            p_message_msg_title.ApplyStyleSheetSkin(this);
            p_message_msg_title.ID = "p_message_msg_title";
            p_message_msg_title.Width = new Unit(250d, UnitType.Pixel);
            // The text box has no AutoPostBack, so this event is raised only during a postback
            // caused by another control, and only when the value has changed.
            p_message_msg_title.TextChanged += p_message_msg_title_TextChanged;
            tblcontrols.Rows.Add(Row(
                Cell(null, Text(" \r\n        <span style=\"font-size: 10pt; font-family: Verdana\">Title&nbsp;</span>")),
                Cell("width: 544px", Text(" \r\n        "), p_message_msg_title)));

            lblLanguage = new Label();
            lblLanguage.ApplyStyleSheetSkin(this);
            lblLanguage.ID = "lblLanguage";
            lblLanguage.Font.Names = new string[] { "Verdana" };
            lblLanguage.Font.Size = FontUnit.XSmall;
            lblLanguage.Text = "Language";
            // Visible=false means the label and its text box are not rendered at all. They still
            // exist in the control tree and can be shown from server code.
            lblLanguage.Visible = false;
            p_message_msg_language = new TextBox();
            p_message_msg_language.ApplyStyleSheetSkin(this);
            p_message_msg_language.ID = "p_message_msg_language";
            p_message_msg_language.Visible = false;
            tblcontrols.Rows.Add(Row(
                Cell(null, Text("\r\n                "), lblLanguage),
                Cell("width: 544px", Text("\r\n        "), p_message_msg_language)));

            p_message_msg_desc = new TextBox();
            p_message_msg_desc.ApplyStyleSheetSkin(this);
            p_message_msg_desc.ID = "p_message_msg_desc";
            // This multiline box is sized to 1px by 0px, so it is nearly invisible. A separate
            // textarea with id fred sits beside it and is set up by a client script. That textarea
            // has no name attribute, so only this box's value is posted to the server.
            p_message_msg_desc.TextMode = TextBoxMode.MultiLine;
            p_message_msg_desc.Enabled = true;
            p_message_msg_desc.Height = new Unit(1d, UnitType.Pixel);
            p_message_msg_desc.Width = new Unit(0d, UnitType.Pixel);
            p_message_msg_desc.TabIndex = 100;
            HtmlTableCell descriptionLabelCell = Cell(null,
                Text(" \r\n        <span></span><span style=\"font-size: 10pt; font-family: Verdana\">Description</span>&nbsp;"));
            descriptionLabelCell.VAlign = "top";
            tblcontrols.Rows.Add(Row(
                descriptionLabelCell,
                Cell("width: 544px",
                    Text(" \r\n        \r\n        <textarea id=\"fred\" cols =\"20\" rows =\"2\">        \r\n        </textarea>            \r\n        <script language=\"JavaScript\" type=\"text/javascript\">\r\n            generate_wysiwyg(\"fred\");            \r\n        </script>\r\n        "),
                    p_message_msg_desc,
                    Text("\r\n         \r\n        "))));

            Label1 = new Label();
            Label1.ApplyStyleSheetSkin(this);
            Label1.ID = "Label1";
            Label1.Text = "Owner";
            HtmlTableCell ownerLabelCell = Cell(null, Text("\r\n                "), Label1);
            ownerLabelCell.VAlign = "top";
            txt_p_message_owner_id = new TextBox();
            txt_p_message_owner_id.ApplyStyleSheetSkin(this);
            txt_p_message_owner_id.ID = "txt_p_message_owner_id";
            // The cell is kept in a field and given its own ID, which makes the owner input cell
            // addressable apart from its label cell.
            tdownerid = Cell("width: 544px", Text("\r\n                "), txt_p_message_owner_id);
            tdownerid.ID = "tdownerid";
            tblcontrols.Rows.Add(Row(ownerLabelCell, tdownerid));

            tblcontrols.Rows.Add(BuildButtonRow());

            return tblcontrols;
        }

        private HtmlTableCell BuildHeaderCell()
        {
            imgliteral = new Literal();
            imgliteral.ID = "imgliteral";

            hfRequestURL = new HiddenField();
            hfRequestURL.ID = "hfRequestURL";

            p_message_owner_id = new HiddenField();
            p_message_owner_id.ID = "p_message_owner_id";

            HtmlTableCell cell = Cell(null,
                Text("\r\n        <span style=\"font-size: 10pt; font-family: Verdana\">\r\n            "),
                imgliteral,
                Text("System\r\n        Messages</span><br />\r\n        "),
                hfRequestURL,
                Text("\r\n        "),
                p_message_owner_id,
                Text("\r\n    "));
            // The header cell spans both columns. The class attribute is written as a raw HTML
            // attribute.
            cell.ColSpan = 2;
            ((IAttributeAccessor)cell).SetAttribute("class", "Dynamic_PageHeaderRow");
            return cell;
        }

        private HtmlTableRow BuildButtonRow()
        {
            p_message_af_row_id = new HiddenField();
            p_message_af_row_id.ID = "p_message_af_row_id";

            // The onclick script refers to the button by its hard-coded client ID, which comes
            // from the master and placeholder naming chain. Renaming the button or the placeholder
            // silently breaks the disable call.
            btnSave = new HtmlInputSubmit();
            ((IAttributeAccessor)btnSave).SetAttribute("type", "submit");
            ((IAttributeAccessor)btnSave).SetAttribute("onclick", "javascript:copyValue();javascript:disableThis('ctl00_ContentPlaceHolder3_btnSave','Saving...');");
            btnSave.Value = "Save";
            btnSave.ID = "btnSave";
            btnSave.ServerClick += btnSave_ServerClick;

            btnUpdate = new HtmlInputSubmit();
            ((IAttributeAccessor)btnUpdate).SetAttribute("type", "submit");
            ((IAttributeAccessor)btnUpdate).SetAttribute("onclick", "javascript:copyValue();javascript:disableThis('ctl00_ContentPlaceHolder3_btnUpdate','Saving...');");
            btnUpdate.Value = "Update";
            btnUpdate.ID = "btnUpdate";
            btnUpdate.ServerClick += btnUpdate_ServerClick;

            // The type is button rather than submit, so clicking it does not submit the form
            // natively.
            btnReset = new HtmlInputButton();
            ((IAttributeAccessor)btnReset).SetAttribute("type", "button");
            btnReset.Value = "Reset";
            btnReset.ID = "btnReset";
            btnReset.ServerClick += btnreset_ServerClick;

            dd_p_message_owner_id = new DropDownList();
            dd_p_message_owner_id.ApplyStyleSheetSkin(this);
            dd_p_message_owner_id.ID = "dd_p_message_owner_id";
            // Hidden, so the dropdown is not rendered. It still takes part in the server-side
            // tree.
            dd_p_message_owner_id.Visible = false;

            return Row(
                Cell("height: 26px",
                    Text(" \r\n        <span style=\"font-size: 10pt; font-family: Verdana\">\r\n            "),
                    p_message_af_row_id,
                    Text("\r\n        </span>")),
                Cell("height: 26px; width: 544px;",
                    Text(" "),
                    btnSave,
                    btnUpdate,
                    btnReset,
                    Text("\r\n                "),
                    dd_p_message_owner_id));
        }

        /// <summary>
        /// Cells are added in argument order. With no arguments, the result is an empty row.
        /// </summary>
        private static HtmlTableRow Row(params HtmlTableCell[] cells)
        {
            HtmlTableRow row = new HtmlTableRow();
            foreach (HtmlTableCell cell in cells)
            {
                row.Cells.Add(cell);
            }
            return row;
        }

        /// <summary>
        /// A null style leaves out the style attribute entirely. Children are added through
        /// AddParsedSubObject in the order given, the same way parsed markup would add them.
        /// </summary>
        private static HtmlTableCell Cell(string style, params Control[] children)
        {
            HtmlTableCell cell = new HtmlTableCell("td");
            if (style != null)
            {
                ((IAttributeAccessor)cell).SetAttribute("style", style);
            }
            IParserAccessor parser = cell;
            foreach (Control child in children)
            {
                parser.AddParsedSubObject(child);
            }
            return cell;
        }

        /// <summary>
        /// LiteralControl writes its text without HTML encoding, so any markup inside these strings
        /// reaches the browser as-is.
        /// </summary>
        private static LiteralControl Text(string text)
        {
            return new LiteralControl(text);
        }
    }
}
