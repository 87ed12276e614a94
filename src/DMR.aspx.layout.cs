/*
 * Builds the DMR page's controls in code: a page class derived from Default2 fills the master
 * page's ContentPlaceHolder3 with a caption placeholder, a heading label and a five-step wizard.
 * FrameworkInitialize registers BuildContent as the content template. BuildContent calls
 * BuildWizard, which calls the five BuildStep methods and attaches the navigation templates. This
 * class declares no fields, so each control is stored in a member inherited from Default2, and
 * every event is wired to an inherited handler. Raw HTML fragments added through AddHtml between
 * the controls make up the table layout, so the order of the calls is the order of the rendered
 * markup.
 */
using System;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASP
{
    /// <summary>
    /// Implementing IRequiresSessionState, a marker interface with no members, gives this page read
    /// and write access to session state during its requests.
    /// </summary>
    public class dmr_aspx : global::Default2, System.Web.SessionState.IRequiresSessionState
    {
        public dmr_aspx()
        {
            // Records the page's own app-relative path, whose directory is used when the page
            // resolves template-relative URLs.
            AppRelativeVirtualPath = "~/DMR.aspx";
        }

        protected override void FrameworkInitialize()
        {
            // The base call runs first, so the inherited initialization is done before the master
            // page, title and content template are set.
            base.FrameworkInitialize();
            // MasterPageFile may only be set in PreInit or earlier, and FrameworkInitialize runs
            // before PreInit, so assigning it here is allowed.
            MasterPageFile = "~/app-frame.master";
            Title = "Untitled Page";
            // Mono validates a radio group that was posted without a choice as a forged event
            EnableEventValidation = false;
            // The content is not built yet. The builder calls BuildContent when the master page
            // instantiates the template into its placeholder with the ID ContentPlaceHolder3, and
            // an ID with no matching placeholder in the master makes the page fail to load.
            AddContentTemplate("ContentPlaceHolder3", new CompiledTemplateBuilder(BuildContent));
        }

        /// <summary>
        /// Wraps a raw HTML fragment in a LiteralControl and appends it as the next child of
        /// parent. Many fragments are unbalanced, closing one cell or table and opening the next,
        /// so they only form valid markup in the exact order the callers add them.
        /// </summary>
        private static void AddHtml(IParserAccessor parent, string html)
        {
            parent.AddParsedSubObject(new LiteralControl(html));
        }

        private void BuildContent(Control container)
        {
            // Control implements IParserAccessor explicitly, so the cast is needed to reach
            // AddParsedSubObject, which appends children the way parsed markup would.
            IParserAccessor parent = container;

            ph_page_caption = new PlaceHolder { ID = "ph_page_caption" };
            parent.AddParsedSubObject(ph_page_caption);

            lblHeading = new Label { ID = "lblHeading" };
            parent.AddParsedSubObject(lblHeading);

            // This fragment closes a table that none of the code here opens, ending the caption
            // area before the wizard follows.
            AddHtml(parent, "</td></tr></table>");

            parent.AddParsedSubObject(BuildWizard());
        }

        /// <summary>
        /// Creates the wizard, stores it in wz_DMR, and then sets its templates, steps and events.
        /// The returned object is the same instance as wz_DMR.
        /// </summary>
        private Wizard BuildWizard()
        {
            wz_DMR = new SideBarWizard();
            // The start template supplies the navigation for the Start step, WizardStep1. The step
            // template serves the steps of type Step, at indices 1 to 3. Step5 is of type Finish
            // and no finish template is set, so it shows the wizard's default Previous and Finish
            // buttons.
            wz_DMR.StartNavigationTemplate = new CompiledTemplateBuilder(BuildStartNavigation);
            wz_DMR.StepNavigationTemplate = new CompiledTemplateBuilder(BuildStepNavigation);
            wz_DMR.ID = "wz_DMR";
            wz_DMR.Height = Unit.Percentage(89);
            wz_DMR.Width = Unit.Percentage(90);
            wz_DMR.CssClass = "defaultFont";
            wz_DMR.Font.Size = FontUnit.Point(8);
            // DisplayCancelButton affects only the wizard's default navigation, here the one shown
            // on Step5, because the custom templates add their own cancel buttons.
            wz_DMR.DisplayCancelButton = true;

            // The order of these Add calls fixes the step indices: 0 is WizardStep1, 1 is
            // WizardStep2, 2 is Step3, 3 is Step4 and 4 is Step5. ActiveStepIndex and any code
            // that selects steps by index depend on this order.
            wz_DMR.WizardSteps.Add(BuildStep1());
            wz_DMR.WizardSteps.Add(BuildStep2());
            wz_DMR.WizardSteps.Add(BuildStep3());
            wz_DMR.WizardSteps.Add(BuildStep4());
            wz_DMR.WizardSteps.Add(BuildStep5());
            // This is set after the steps exist, so index 0 refers to WizardStep1.
            wz_DMR.ActiveStepIndex = 0;

            wz_DMR.HeaderStyle.CssClass = "controlFont";

            // Only Step5's default Finish button raises FinishButtonClick. CancelButtonClick is
            // raised by buttons whose CommandName is Cancel, such as CancelButton in the step
            // template.
            wz_DMR.FinishButtonClick += wz_DMR_FinishButtonClick;
            wz_DMR.ActiveStepChanged += wz_DMR_ActiveStepChanged;
            wz_DMR.CancelButtonClick += wz_DMR_CancelButtonClick;
            wz_DMR.NextButtonClick += wz_DMR_NextButtonClick;
            wz_DMR.PreviousButtonClick += wz_DMR_PreviousButtonClick;
            return wz_DMR;
        }

        /// <summary>
        /// Builds the navigation for the first step. btCancel and btSave carry no CommandName, so
        /// the wizard ignores them and only their Click handlers run. btCancel calls the same
        /// handler as the wizard's CancelButtonClick, but the sender is the button rather than the
        /// wizard.
        /// </summary>
        private void BuildStartNavigation(Control container)
        {
            IParserAccessor parent = container;

            btCancel = new Button { ID = "btCancel", Text = "Cancel", CssClass = "defaultFont" };
            btCancel.Click += wz_DMR_CancelButtonClick;
            parent.AddParsedSubObject(btCancel);

            btSave = new Button { ID = "btSave", Text = "Save", CssClass = "defaultFont" };
            btSave.Click += Save_Click;
            parent.AddParsedSubObject(btSave);

            // MoveNext is a command name the wizard recognizes, so this button raises
            // NextButtonClick and advances the step. The client function runs first, and a false
            // result stops the postback. CausesValidation still makes the server check the page's
            // validators, RequiredFieldValidator1 among them.
            StartNextButton = new Button
            {
                ID = "StartNextButton",
                CommandName = "MoveNext",
                CssClass = "defaultFont",
                Text = "Next",
                CausesValidation = true,
                OnClientClick = "javascript:return validateFields();"
            };
            parent.AddParsedSubObject(StartNextButton);
        }

        /// <summary>
        /// Builds the navigation for WizardStep2, Step3 and Step4. Previous and Cancel skip
        /// validation, while Save and Next keep the default, so the validators run on the server
        /// when those two post back.
        /// </summary>
        private void BuildStepNavigation(Control container)
        {
            IParserAccessor parent = container;

            // The MovePrevious and MoveNext command names make the wizard raise
            // PreviousButtonClick or NextButtonClick, and ActiveStepChanged follows once the step
            // has actually changed.
            StepPreviousButton = new Button { ID = "StepPreviousButton", CausesValidation = false, CommandName = "MovePrevious", Text = "Previous" };
            parent.AddParsedSubObject(StepPreviousButton);

            // Save is not a wizard command name, so this button neither moves the wizard nor
            // raises a wizard event. Only SaveButton_Click handles it, which is a different
            // handler from the start template's Save_Click.
            SaveButton = new Button { ID = "SaveButton", CommandName = "Save", Text = "Save" };
            SaveButton.Click += SaveButton_Click;
            parent.AddParsedSubObject(SaveButton);

            CancelButton = new Button { ID = "CancelButton", CausesValidation = false, CommandName = "Cancel", Text = "Cancel" };
            parent.AddParsedSubObject(CancelButton);

            StepNextButton = new Button { ID = "StepNextButton", CommandName = "MoveNext", Text = "Next" };
            parent.AddParsedSubObject(StepNextButton);
        }

        /// <summary>
        /// Builds the Start step: label and input pairs for table, name, category, description and
        /// grouping, the action radio buttons, a message label and the validator for the table
        /// choice. Each pair sits in a row of two cells, 155px and 452px wide, and the AddHtml
        /// fragments between the controls hold the row and cell breaks.
        /// </summary>
        private WizardStep BuildStep1()
        {
            WizardStep1 = new WizardStep { ID = "WizardStep1", Title = "DMR HOME", StepType = WizardStepType.Start };
            IParserAccessor parent = WizardStep1;

            lblChooseSource = new Label
            {
                ID = "lblChooseSource",
                CssClass = "defaultFont",
                Font = { Bold = true, Size = FontUnit.Point(10) },
                Text = "\u00A0Step 1: Choose source"
            };
            parent.AddParsedSubObject(lblChooseSource);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 155px; height: 25px;\">");

            // AssociatedControlID makes the label render as an HTML label element that points at
            // the named control. The ID is looked up when the label renders and a missing control
            // raises an error, so renaming select_table or any other target means changing its
            // label too.
            lblSelect_Table = new Label
            {
                ID = "lblSelect_Table",
                AssociatedControlID = "select_table",
                Text = "Select Table",
                ToolTip = "Select the database table to update",
                CssClass = "controllabelfont",
                ForeColor = Color.Black
            };
            parent.AddParsedSubObject(lblSelect_Table);
            AddHtml(parent, "</td><td style=\"width: 452px; height: 25px;\">&nbsp;");

            select_table = new DropDownList
            {
                ID = "select_table",
                CssClass = "defaultFont",
                Font = { Size = FontUnit.Point(8) },
                Width = Unit.Pixel(215),
                Height = Unit.Pixel(22),
                CausesValidation = true
            };
            parent.AddParsedSubObject(select_table);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 155px; height: 27px;\">");

            lblName = new Label
            {
                ID = "lblName",
                AssociatedControlID = "name",
                Text = "Name",
                ToolTip = "Name of the DMR",
                CssClass = "controllabelfont",
                ForeColor = Color.Black
            };
            parent.AddParsedSubObject(lblName);
            AddHtml(parent, "</td><td style=\"width: 452px; height: 27px;\">&nbsp;");

            name = new TextBox { ID = "name", CssClass = "controlFont", Width = Unit.Pixel(215), Height = Unit.Pixel(22) };
            parent.AddParsedSubObject(name);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 155px; height: 24px;\">");

            lblCategory = new Label
            {
                ID = "lblCategory",
                AssociatedControlID = "category",
                Text = "Category",
                ToolTip = "Select the category",
                CssClass = "controllabelfont",
                ForeColor = Color.Black
            };
            parent.AddParsedSubObject(lblCategory);
            AddHtml(parent, "</td><td style=\"width: 452px; height: 24px;\">&nbsp;");

            category = new DropDownList
            {
                ID = "category",
                CssClass = "defaultFont",
                Font = { Size = FontUnit.Point(8) },
                Width = Unit.Pixel(215),
                Height = Unit.Pixel(22)
            };
            parent.AddParsedSubObject(category);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 155px; height: 56px;\">");

            lblDescription = new Label
            {
                ID = "lblDescription",
                AssociatedControlID = "description",
                Text = "Description",
                CssClass = "controllabelfont",
                ForeColor = Color.Black
            };
            parent.AddParsedSubObject(lblDescription);
            AddHtml(parent, "</td><td style=\"width: 452px; height: 56px;\">&nbsp;");

            description = new TextBox
            {
                ID = "description",
                CssClass = "controlFont",
                Height = Unit.Pixel(44),
                Width = Unit.Pixel(330),
                TextMode = TextBoxMode.MultiLine
            };
            parent.AddParsedSubObject(description);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 155px; height: 56px;\">");

            lblUpdate_Grouping = new Label
            {
                ID = "lblUpdate_Grouping",
                Text = "Update_Grouping",
                AssociatedControlID = "update_grouping",
                CssClass = "controllabelfont",
                ForeColor = Color.Black
            };
            parent.AddParsedSubObject(lblUpdate_Grouping);
            AddHtml(parent, "</td><td style=\"width: 452px; height: 56px;\">&nbsp;");

            // update_grouping has no AutoPostBack, so TextChanged fires only on a later postback
            // caused by another control, and only when the posted text differs from the value the
            // page last rendered.
            update_grouping = new TextBox
            {
                ID = "update_grouping",
                CssClass = "controlFont",
                Height = Unit.Pixel(44),
                Width = Unit.Pixel(330),
                TextMode = TextBoxMode.MultiLine
            };
            update_grouping.TextChanged += txtUpdate_Grouping_TextChanged;
            parent.AddParsedSubObject(update_grouping);

            lblAction = new Label { ID = "lblAction", Text = "Action", CssClass = "controllabelfont", ForeColor = Color.Black };
            parent.AddParsedSubObject(lblAction);
            AddHtml(parent, "</td><td style=\"width: 94px\">");

            // rbList and rbUpdate share a GroupName, so the browser lets at most one of them be
            // checked. rbCreate and rbDelete have no GroupName and are disabled, and a browser
            // does not post disabled inputs, so their Checked value never comes from the user.
            rbList = new RadioButton { ID = "rbList", Text = "List", GroupName = "Type of Action", CssClass = "controlFont" };
            parent.AddParsedSubObject(rbList);
            AddHtml(parent, "</td><td style=\"width: 125px\">");

            rbUpdate = new RadioButton { ID = "rbUpdate", Text = "Update", GroupName = "Type of Action", CssClass = "controlFont" };
            parent.AddParsedSubObject(rbUpdate);
            AddHtml(parent, "</td><td style=\"width: 115px\">&nbsp;");

            rbCreate = new RadioButton { ID = "rbCreate", Text = "Create", CssClass = "controlFont", Enabled = false };
            parent.AddParsedSubObject(rbCreate);
            AddHtml(parent, "</td><td style=\"width: 106px\">");

            rbDelete = new RadioButton { ID = "rbDelete", Text = "Delete", CssClass = "controlFont", Enabled = false };
            parent.AddParsedSubObject(rbDelete);
            AddHtml(parent, "</td></tr></table>");

            lblMessage = new Label { ID = "lblMessage", ForeColor = Color.FromArgb(192, 64, 0), CssClass = "controlFont" };
            parent.AddParsedSubObject(lblMessage);

            // Guards select_table: the check fails while the selected value equals InitialValue,
            // which keeps its default here. Dynamic display reserves no space until the message
            // shows, and SetFocusOnError moves focus to the list on failure. It has no
            // ValidationGroup, so it belongs to the default group that every validating button
            // here triggers.
            RequiredFieldValidator1 = new RequiredFieldValidator
            {
                ID = "RequiredFieldValidator1",
                ControlToValidate = "select_table",
                CssClass = "controlFont",
                Display = ValidatorDisplay.Dynamic,
                ErrorMessage = "Select the table from the list",
                SetFocusOnError = true
            };
            parent.AddParsedSubObject(RequiredFieldValidator1);
            AddHtml(parent, "</td></tr></table>");

            return WizardStep1;
        }

        /// <summary>
        /// The LIST step, at index 1, holds only a fixed text.
        /// </summary>
        private WizardStep BuildStep2()
        {
            WizardStep2 = new WizardStep { ID = "WizardStep2", Title = "LIST", StepType = WizardStepType.Step };
            AddHtml(WizardStep2, "List Radio Option");
            return WizardStep2;
        }

        /// <summary>
        /// Builds the UPDATE step, at index 2. Its upper part lets the user add column, condition,
        /// value and operator rows to gridSelect through btAdd and type a grouping expression
        /// beside a Test button. Its lower part adds column and value pairs to gridSet through
        /// btAddSet.
        /// </summary>
        private WizardStep BuildStep3()
        {
            Step3 = new WizardStep { ID = "Step3", StepType = WizardStepType.Step, Title = "UPDATE" };
            IParserAccessor parent = Step3;

            AddHtml(parent, "<table><tr><td style=\"width: 100px; height: 17px;\">");

            // The field named Step2 is the Label heading this step; the wizard step at index 1 is
            // WizardStep2.
            Step2 = new Label
            {
                ID = "Step2",
                CssClass = "defaultFont",
                Font = { Bold = true, Size = FontUnit.Point(10) },
                Text = "\u00A0Step 2: Select records that fit this criteria:",
                Width = Unit.Pixel(300)
            };
            parent.AddParsedSubObject(Step2);
            AddHtml(parent, "<br />");

            lblMessage1 = new Label
            {
                ID = "lblMessage1",
                ForeColor = Color.Red,
                CssClass = "controlFont",
                Height = Unit.Pixel(20),
                Width = Unit.Pixel(200)
            };
            parent.AddParsedSubObject(lblMessage1);

            lblColumn_Name = new Label
            {
                ID = "lblColumn_Name",
                Text = "Column Name",
                AssociatedControlID = "Column_Name",
                CssClass = "controllabelfont",
                ForeColor = Color.Black,
                Height = Unit.Pixel(20),
                Width = Unit.Pixel(128)
            };
            parent.AddParsedSubObject(lblColumn_Name);
            AddHtml(parent, "</td><td style=\"width: 128px; height: 20px;\">&nbsp;");

            lblCondition = new Label
            {
                ID = "lblCondition",
                Text = "Condition ",
                AssociatedControlID = "cmbCondition",
                CssClass = "controllabelfont",
                ForeColor = Color.Black,
                Height = Unit.Pixel(20),
                Width = Unit.Pixel(128)
            };
            parent.AddParsedSubObject(lblCondition);
            AddHtml(parent, "</td><td style=\"width: 128px; height: 20px;\">");

            lblValue = new Label
            {
                ID = "lblValue",
                Text = "Value",
                AssociatedControlID = "cmbValue",
                CssClass = "controllabelfont",
                ForeColor = Color.Black,
                Width = Unit.Pixel(128),
                Height = Unit.Pixel(20)
            };
            parent.AddParsedSubObject(lblValue);
            AddHtml(parent, "</td><td style=\"width: 85px; height: 20px;\">");

            lblOperator = new Label
            {
                ID = "lblOperator",
                Text = "Operator",
                CssClass = "controllabelfont",
                ForeColor = Color.Black,
                Width = Unit.Pixel(85),
                Height = Unit.Pixel(20)
            };
            parent.AddParsedSubObject(lblOperator);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 128px; height: 20px;\">");

            // AutoPostBack posts the page as soon as the selection changes and runs
            // cmb_SelectedIndexChanged. CausesValidation stays false, so no validator runs on that
            // postback.
            Column_Name = new DropDownList
            {
                ID = "Column_Name",
                AutoPostBack = true,
                Width = Unit.Pixel(128),
                CssClass = "controlFont",
                Height = Unit.Pixel(20)
            };
            Column_Name.SelectedIndexChanged += cmb_SelectedIndexChanged;
            parent.AddParsedSubObject(Column_Name);
            AddHtml(parent, "</td><td style=\"width: 128px; height: 20px;\">");

            // cmbCondition and cmbOperator are added with no fragment between them, so they share
            // the Condition column's cell. lblOperator heads the cell that holds rbAND and rbOR.
            cmbCondition = new DropDownList { ID = "cmbCondition", CssClass = "controlFont", Width = Unit.Pixel(128), Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(cmbCondition);

            cmbOperator = new DropDownList { ID = "cmbOperator", CssClass = "controlFont", Width = Unit.Pixel(128), Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(cmbOperator);
            AddHtml(parent, "</td><td style=\"width: 128px; height: 20px;\">");

            cmbValue = new DropDownList { ID = "cmbValue", CssClass = "controlFont", Width = Unit.Pixel(128), Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(cmbValue);
            AddHtml(parent, "</td><td style=\"width: 85px; height: 20px;\">");

            // rbAND and rbOR share the Operator group, so at most one of them can be checked.
            rbAND = new RadioButton
            {
                ID = "rbAND",
                CssClass = "controlFont",
                Text = "AND",
                Height = Unit.Pixel(20),
                Width = Unit.Pixel(45),
                GroupName = "Operator"
            };
            parent.AddParsedSubObject(rbAND);

            rbOR = new RadioButton
            {
                ID = "rbOR",
                CssClass = "controlFont",
                Text = "OR",
                Height = Unit.Pixel(20),
                Width = Unit.Pixel(40),
                GroupName = "Operator"
            };
            parent.AddParsedSubObject(rbOR);
            AddHtml(parent, "<br />&nbsp; &nbsp; &nbsp; &nbsp;&nbsp;</td><td style=\"width: 128px; height: 20px\">");

            // The client function validateSelFields must return true for the postback to happen,
            // and btAdd_Click then handles the click on the server.
            btAdd = new Button
            {
                ID = "btAdd",
                Text = "Add",
                CssClass = "controlFont",
                Width = Unit.Pixel(50),
                CausesValidation = true,
                OnClientClick = "javascript:return validateSelFields();"
            };
            btAdd.Click += btAdd_Click;
            parent.AddParsedSubObject(btAdd);

            phGridSelect = new PlaceHolder { ID = "phGridSelect" };
            parent.AddParsedSubObject(phGridSelect);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 100px\">");

            // AutoGenerateColumns is false, so only the columns below are shown. Each BoundField's
            // DataField must name a column or property of the bound data, and binding a source
            // that lacks No, Column_Name, Condition, Value or Operator fails with an error.
            // ShowFooter adds a footer row, styled by StyleGrid.
            gridSelect = new GridView
            {
                ID = "gridSelect",
                Width = Unit.Pixel(550),
                CssClass = "controlFont",
                CellPadding = 4,
                ForeColor = Color.FromArgb(51, 51, 51),
                AutoGenerateColumns = false,
                ShowFooter = true
            };
            gridSelect.Columns.Add(new BoundField { DataField = "No", HeaderText = "No", SortExpression = "No" });
            gridSelect.Columns.Add(new BoundField { DataField = "Column_Name", HeaderText = "Column_Name", SortExpression = "Column Name" });
            gridSelect.Columns.Add(new BoundField { DataField = "Condition", HeaderText = "Condition", SortExpression = "Condition" });
            gridSelect.Columns.Add(new BoundField { DataField = "Value", HeaderText = "Value", SortExpression = "Value" });
            gridSelect.Columns.Add(new BoundField { DataField = "Operator", HeaderText = "Operator", SortExpression = "Operator" });
            // A ButtonField with the CommandName Delete makes the GridView raise RowDeleting, with
            // the clicked row's index in RowIndex. With no data source control the grid deletes
            // nothing on its own, so removing the row is up to the handler wired below.
            gridSelect.Columns.Add(new ButtonField { ButtonType = ButtonType.Button, CommandName = "Delete", HeaderText = "Delete", ShowHeader = true, Text = "X" });
            StyleGrid(gridSelect);
            gridSelect.RowDeleting += gridSelect_OnRowDeleting;
            parent.AddParsedSubObject(gridSelect);

            lblGrouping = new Label
            {
                ID = "lblGrouping",
                Text = "Grouping",
                CssClass = "defaultFont",
                Width = Unit.Pixel(55),
                Font = { Bold = true, Size = FontUnit.Small },
                Height = Unit.Pixel(20)
            };
            parent.AddParsedSubObject(lblGrouping);
            AddHtml(parent, "</td><td style=\"width: 454px; height: 20px;\">");

            txtGrouping = new TextBox { ID = "txtGrouping", Width = Unit.Pixel(454), CssClass = "controlFont", Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(txtGrouping);
            AddHtml(parent, "</td><td style=\"width: 50px; height: 20px;\">");

            btTest = new Button { ID = "btTest", Text = "Test", CssClass = "controlFont", Width = Unit.Pixel(50), Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(btTest);
            AddHtml(parent, "</td></tr></table>&nbsp;");

            LblConstMsg = new Label
            {
                ID = "LblConstMsg",
                Text = "Please use the above textbox to apply grouping to the expression using brackets.",
                Width = Unit.Pixel(497),
                CssClass = "controlFont"
            };
            parent.AddParsedSubObject(LblConstMsg);

            Label1 = new Label { ID = "Label1", CssClass = "controlFont" };
            parent.AddParsedSubObject(Label1);

            lblmsgconst = new Label
            {
                ID = "lblmsgconst",
                CssClass = "defaultFont",
                Text = "Set the values",
                Font = { Bold = true, Size = FontUnit.Small }
            };
            parent.AddParsedSubObject(lblmsgconst);

            cmbConditionSet = new DropDownList { ID = "cmbConditionSet", Width = Unit.Pixel(230), CssClass = "controlFont", Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(cmbConditionSet);
            AddHtml(parent, "&nbsp;</td><td style=\"width: 50px; height: 20px;\" align=\"center\">");

            btEqualTo = new Button { ID = "btEqualTo", Text = "=", CssClass = "controlFont", Width = Unit.Pixel(50), Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(btEqualTo);
            AddHtml(parent, "</td><td style=\"width: 230px; height: 20px;\" align=\"center\">");

            txtValueSet = new TextBox { ID = "txtValueSet", CssClass = "controlFont", Width = Unit.Pixel(230), Height = Unit.Pixel(20) };
            parent.AddParsedSubObject(txtValueSet);
            AddHtml(parent, "</td><td style=\"width: 50px; height: 20px;\" align=\"center\">");

            // validateSelselFields is a different client function from the validateSelFields used
            // by btAdd. A false result stops the postback before btAddSet_Click runs.
            btAddSet = new Button
            {
                ID = "btAddSet",
                Text = "Add",
                CssClass = "controlFont",
                Width = Unit.Pixel(50),
                Height = Unit.Pixel(20),
                OnClientClick = "javascript:return validateSelselFields();"
            };
            btAddSet.Click += btAddSet_Click;
            parent.AddParsedSubObject(btAddSet);

            phGridSet = new PlaceHolder { ID = "phGridSet" };
            parent.AddParsedSubObject(phGridSet);
            AddHtml(parent, "</td></tr><tr><td style=\"width: 100px\">");

            // Laid out like gridSelect but without the Condition and Operator columns and without
            // a footer. Its DataField names No, Column_Name and Value must match the bound data in
            // the same way.
            gridSet = new GridView
            {
                ID = "gridSet",
                Width = Unit.Pixel(550),
                CssClass = "controlFont",
                CellPadding = 4,
                ForeColor = Color.FromArgb(51, 51, 51),
                AutoGenerateColumns = false
            };
            gridSet.Columns.Add(new BoundField { DataField = "No", HeaderText = "No", SortExpression = "No" });
            gridSet.Columns.Add(new BoundField { DataField = "Column_Name", HeaderText = "Column_Name", SortExpression = "Column_Name" });
            gridSet.Columns.Add(new BoundField { DataField = "Value", HeaderText = "Value", SortExpression = "Value" });
            // Delete works as it does in gridSelect, routed here to gridSet_OnRowDeleting.
            gridSet.Columns.Add(new ButtonField { ButtonType = ButtonType.Button, CommandName = "Delete", HeaderText = "Delete", ShowHeader = true, Text = "X" });
            StyleGrid(gridSet);
            gridSet.RowDeleting += gridSet_OnRowDeleting;
            parent.AddParsedSubObject(gridSet);

            return Step3;
        }

        /// <summary>
        /// The CREATE step, at index 3, holds only a fixed text.
        /// </summary>
        private WizardStep BuildStep4()
        {
            Step4 = new WizardStep { ID = "Step4", StepType = WizardStepType.Step, Title = "CREATE" };
            AddHtml(Step4, "Create Radio Option");
            return Step4;
        }

        /// <summary>
        /// DELETE is the last step, at index 4. Its Finish type makes its default Finish button the
        /// one that raises FinishButtonClick.
        /// </summary>
        private WizardStep BuildStep5()
        {
            Step5 = new WizardStep { ID = "Step5", StepType = WizardStepType.Finish, Title = "DELETE" };
            AddHtml(Step5, "Delete Radio Option");
            return Step5;
        }

        // Mono's Wizard rebuilds its children at every DisplaySideBar assignment, the button being
        // pressed among them, and not when the value comes back from view state; ASP.NET does the reverse.
        private class SideBarWizard : Wizard
        {
            /// <summary>
            /// Skipping the base setter when the value is unchanged keeps a repeated assignment
            /// from rebuilding the children in the middle of handling a click.
            /// </summary>
            public override bool DisplaySideBar
            {
                get { return base.DisplaySideBar; }
                set { if (value != base.DisplaySideBar) base.DisplaySideBar = value; }
            }

            /// <summary>
            /// After the base restores view state, a false value is assigned again directly through
            /// base.DisplaySideBar, bypassing the equality check above. That way the rebuild, which
            /// only an assignment triggers, also happens for a restored value. For a restored true
            /// value nothing extra runs.
            /// </summary>
            protected override void LoadViewState(object savedState)
            {
                base.LoadViewState(savedState);
                if (!DisplaySideBar)
                    base.DisplaySideBar = false;
            }
        }

        /// <summary>
        /// Applies one set of styles to a grid. gridSelect and gridSet both use it, so a change
        /// here alters both. It sets only style properties, so calling it before or after columns
        /// are added gives the same result.
        /// </summary>
        private static void StyleGrid(GridView grid)
        {
            grid.AlternatingRowStyle.BackColor = Color.White;
            grid.EditRowStyle.BackColor = Color.FromArgb(36, 97, 191);
            grid.FooterStyle.BackColor = Color.FromArgb(80, 124, 209);
            grid.FooterStyle.Font.Bold = true;
            grid.FooterStyle.ForeColor = Color.White;
            grid.HeaderStyle.BackColor = Color.FromArgb(80, 124, 209);
            grid.HeaderStyle.Font.Bold = true;
            grid.HeaderStyle.ForeColor = Color.White;
            grid.PagerStyle.BackColor = Color.FromArgb(36, 97, 191);
            grid.PagerStyle.ForeColor = Color.White;
            grid.PagerStyle.HorizontalAlign = HorizontalAlign.Center;
            grid.RowStyle.BackColor = Color.FromArgb(239, 243, 251);
            grid.SelectedRowStyle.BackColor = Color.FromArgb(209, 221, 241);
            grid.SelectedRowStyle.Font.Bold = true;
            grid.SelectedRowStyle.ForeColor = Color.FromArgb(51, 51, 51);
        }
    }
}
