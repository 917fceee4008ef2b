/*
 * Lets a user rearrange and edit a button bar of one or more lines. For each registered control it
 * builds a tab of template buttons from XML, and it clones the caller's current bar buttons into
 * editable copies. The user can add templates to the bar, remove or move buttons, and edit their
 * ID, level, text, tooltip, user data and image. The caller should set the layout properties
 * (ButtonSize, spacer sizes, boundaries, Docking) and call InitializeButtonsAndImages before the
 * form is shown, because Load and the template layout read those values. ButtonArray,
 * ButtonLineArray, selectedButton and the visible-column window are shared by every handler, and
 * each edit is written straight into the ButtonInfo held in a button's Tag. SetupButtons then
 * hands the edited buttons back out.
 */
namespace Fact.Controls
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Xml;
    using Fact.Common;

    /// <summary>
    /// Dialog form. Every button it handles, whether on the bar, hidden for another control, or a
    /// template on a tab, carries its ButtonInfo in Tag. Sorting, layout and the property page all
    /// read that record and never a separate model.
    /// </summary>
    internal class ConfigForm : Form
    {
        private ToolTip toolTip;
        private Panel panel1;
        private Button CanceledButton;
        /// <summary>
        /// Every bar button being edited, including those not placed on ButtonPanel because they
        /// belong to a control whose tab is not selected. It is kept sorted by Line, then Position,
        /// and SetupButtons returns its contents.
        /// </summary>
        private ArrayList ButtonArray;
        /// <summary>
        /// One list per bar line, indexed by the zero-based Line. A list holds only the buttons
        /// currently placed on ButtonPanel. After each sort, a button's index in its list is
        /// expected to match its Position, and Render treats index i across all lists as column i.
        /// </summary>
        private ArrayList[] ButtonLineArray;
        /// <summary>
        /// Index of the first column Render shows. Columns before it are parked at negative offsets
        /// and hidden.
        /// </summary>
        private int firstVisibleControl;
        /// <summary>
        /// One past the last visible column, so the window is [firstVisibleControl,
        /// lastVisibleControl). It equals buttonsPerLine when the bar is scrolled to the end.
        /// </summary>
        private int lastVisibleControl;
        /// <summary>
        /// The button the property page edits. It is either a bar button (set by but_Click or
        /// AddButtonToButtonBar) or a template from a tab (set by AvailButtons_Click), and every
        /// Leave or change handler writes into its Tag.
        /// </summary>
        private Button selectedButton;
        private Button SaveButton;
        private Button AddButton;
        private Button RemoveButton;
        private ImageList ImageList;
        /// <summary>
        /// Maps an image name to its index in ImageList. New entries are added as index =
        /// ImageList.Images.Count just before the image is appended, so the two stay aligned.
        /// </summary>
        private Hashtable ImageNames;
        /// <summary>
        /// Optional image store. When null, AddImageButton stays disabled and names that ImageNames
        /// does not hold cannot be loaded.
        /// </summary>
        private IPersistImage PersistImage;
        private System.ComponentModel.IContainer components;
        private ILanguageStrings LanguageStrings;
        private ISelectForm SelectForm;
        /// <summary>
        /// When false, only buttons whose ControlID matches the selected tab's text are placed on
        /// the bar, and switching tabs rebuilds the lines.
        /// </summary>
        private bool ShowAllControlsButtons;
        /// <summary>
        /// Compared with a new button's ControlID to decide whether AddButtonToButtonBar marks it
        /// Hidden.
        /// </summary>
        private string CurrentControl;
        private System.Drawing.Color DefaultButtonBackColor;
        /// <summary>
        /// Button ID that switches the property page to the form picker. Such a button keeps its
        /// UserData as "formText|typeIndex" rather than free text.
        /// </summary>
        private const int OPEN_FORM_BUTTON = 27;
        /// <summary>
        /// Time of the last template click, used to turn two clicks on the same template within the
        /// system double-click time into an add.
        /// </summary>
        private DateTime lastAvailButtonClickTime = DateTime.Now;
        private int numButtonLines;
        private Panel panel2;
        private Panel panel3;
        private Panel ButtonBarPanel;
        private Button RightScrollButton;
        private Button LeftScrollButton;
        private Panel ButtonPanel;
        private Panel AvailButtonPanel;
        private Label AvailableButtonsLabel;
        private TabControl AvailButtonsTab;
        private Panel ButtonPropertiesPanel;
        private NumericUpDown LineUpDown;
        private Label LineLabel;
        private NumericUpDown IDUpDown;
        private Button AddImageButton;
        private TextBox ControlIDTextBox;
        private Label ControlIDLabel;
        private NumericUpDown PositionUpDown;
        private Label PositionLabel;
        private TextBox TooltipTextBox;
        private TextBox TextTextBox;
        private NumericUpDown ExecutionLevelUpDown;
        private PictureBox ImagePictureBox;
        private Label TextLabel;
        private Label ExecutionLevelLabel;
        private Label IDLabel;
        private ComboBox ImageNameComboBox;
        private ComboBox cboFormType;
        private Label lblForm;
        private Label UserDataLabel;
        private Label lblFormType;
        private TextBox UserDataTextBox;
        private Button cmdFormTree;
        private TextBox txtForm;
        private Label ToolTipLabel;
        private Label ImageLabel;
        private Button cmdTextKeybrd;
        private Button cmdToolTipKeybrd;
        private Button cmdUserDataKeybrd;
        private ImageList imageList1;
        private Color DefaultButtonForeColor;
        /// <summary>
        /// Length of the longest line, computed by Render. It is the number of columns, and the
        /// scroll handlers compare lastVisibleControl against it.
        /// </summary>
        private int buttonsPerLine;

        /// <summary>
        /// Backing fields for the layout properties. They all start at zero until the caller sets
        /// them.
        /// </summary>
        private int _ButtonSpacerWidth;
        private int _ButtonSpacerHeight;
        private int _ScrollButtonWidth;
        private int _ScrollButtonHeight;
        private int _HorizontalBoundary;
        private int _VerticalBoundary;
        private int _HorizontalButtonSeparation;
        private int _VerticalButtonSeparation;
        /// <summary>
        /// Held as a private Size so that the ButtonSize getter and setter copy values in and out
        /// rather than sharing one instance.
        /// </summary>
        private System.Drawing.Size _ButtonSize = new System.Drawing.Size(0, 0);
        /// <summary>
        /// Orders buttons by their Tag's Line, then by Position. The buttons must carry a
        /// ButtonInfo in Tag, or the casts throw.
        /// </summary>
        private class ButtonComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                Button b1 = (Button)x;
                ButtonInfo info1 = (ButtonInfo)b1.Tag;

                Button b2 = (Button)y;
                ButtonInfo info2 = (ButtonInfo)b2.Tag;

                if (info1.Line == info2.Line)
                    return info1.Position - info2.Position;
                else
                    return info1.Line - info2.Line;
            }

        }
        /// <summary>
        /// Single comparer instance shared by every ButtonArray and ButtonLineArray sort.
        /// </summary>
        private ButtonComparer buttonComparer = new ButtonComparer();

        /// <summary>
        /// Builds the controls, translates every caption, and sizes the per-line lists from
        /// numButtonLines. It then stores the filtering flags and shows the default property
        /// layout. Images and buttons are loaded later by InitializeButtonsAndImages.
        /// </summary>
        public ConfigForm(ILanguageStrings languageStrings, ISelectForm selectForm, bool showAllControlsButtons, string currentControl, int numButtonLines)
        {
            InitializeComponent();
            this.LanguageStrings = languageStrings;
            this.SelectForm = selectForm;

            // The form's own caption is translated here because the loop below only walks the
            // child controls.
            this.Text = this.LanguageStrings.Translate(this.Text);
            foreach (Control con in Controls)
            {
                SetControlStrings(con);
            }

            ButtonArray = new ArrayList();
            this.numButtonLines = numButtonLines;
            // With a single line the Line picker is hidden and every row below it moves up one
            // slot. Each control takes the Top of the row above, starting from the bottom, so each
            // old Top is read before it is overwritten. For example, ImagePictureBox takes
            // ImageLabel's 200 before ImageLabel moves to UserDataLabel's 176.
            if (numButtonLines == 1)
            {
                LineLabel.Visible = false;
                LineUpDown.Visible = false;
                ImagePictureBox.Top = ImageLabel.Top;
                AddImageButton.Top = ImageLabel.Top;
                ImageLabel.Top = UserDataLabel.Top;
                ImageNameComboBox.Top = UserDataLabel.Top;
                lblFormType.Top = UserDataLabel.Top;
                cboFormType.Top = UserDataLabel.Top;
                UserDataLabel.Top = ToolTipLabel.Top;
                UserDataTextBox.Top = ToolTipLabel.Top;
                cmdUserDataKeybrd.Top = UserDataTextBox.Top;
                lblForm.Top = ToolTipLabel.Top;
                txtForm.Top = ToolTipLabel.Top;
                cmdFormTree.Top = ToolTipLabel.Top;
                ToolTipLabel.Top = TextLabel.Top;
                TooltipTextBox.Top = TextLabel.Top;
                cmdToolTipKeybrd.Top = TooltipTextBox.Top;
                TextLabel.Top = ExecutionLevelLabel.Top;
                TextTextBox.Top = ExecutionLevelLabel.Top;
                cmdTextKeybrd.Top = TextTextBox.Top;
                ExecutionLevelLabel.Top = PositionLabel.Top;
                ExecutionLevelUpDown.Top = PositionLabel.Top;
                PositionLabel.Top = LineLabel.Top;
                PositionUpDown.Top = LineLabel.Top;
            }
            else
            {
                this.LineUpDown.Maximum = numButtonLines;
            }

            // One empty list per line. Every later ButtonLineArray[Line] access assumes Line lies
            // between 0 and numButtonLines - 1.
            ButtonLineArray = new ArrayList[this.numButtonLines];
            for (int i = 0; i < numButtonLines; i++)
                ButtonLineArray[i] = new ArrayList();

            this.ShowAllControlsButtons = showAllControlsButtons;
            this.CurrentControl = currentControl;

            // Escape triggers CanceledButton, whose DialogResult is set to Cancel in
            // InitializeComponent, so the form closes without the caller calling SetupButtons.
            this.CancelButton = (IButtonControl)(this.CanceledButton);
            // One ToolTip serves both the bar buttons and the template buttons. Texts are set per
            // button, translated.
            this.toolTip = new ToolTip();

            this.firstVisibleControl = 0;
            this.lastVisibleControl = 0;

            this.PersistImage = null;
            // Nothing is selected yet, so the page starts in the ordinary layout, with the
            // user-data row shown and the form-picker rows hidden.
            SetupButtonPropertiesPage(null);
        }

        /// <summary>
        /// Walks the control tree depth first: children are translated before the control's own
        /// Text. Each caption written in InitializeComponent is passed through Translate exactly
        /// once.
        /// </summary>
        private void SetControlStrings(Control control)
        {
            foreach (Control subControl in control.Controls)
            {
                SetControlStrings(subControl);
            }

            control.Text = LanguageStrings.Translate(control.Text);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.RemoveButton = new System.Windows.Forms.Button();
            this.AddButton = new System.Windows.Forms.Button();
            this.CanceledButton = new System.Windows.Forms.Button();
            this.SaveButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.AvailButtonPanel = new System.Windows.Forms.Panel();
            this.AvailableButtonsLabel = new System.Windows.Forms.Label();
            this.AvailButtonsTab = new System.Windows.Forms.TabControl();
            this.ButtonPropertiesPanel = new System.Windows.Forms.Panel();
            this.cmdToolTipKeybrd = new System.Windows.Forms.Button();
            this.cmdTextKeybrd = new System.Windows.Forms.Button();
            this.LineUpDown = new System.Windows.Forms.NumericUpDown();
            this.LineLabel = new System.Windows.Forms.Label();
            this.IDUpDown = new System.Windows.Forms.NumericUpDown();
            this.AddImageButton = new System.Windows.Forms.Button();
            this.ControlIDTextBox = new System.Windows.Forms.TextBox();
            this.ControlIDLabel = new System.Windows.Forms.Label();
            this.PositionUpDown = new System.Windows.Forms.NumericUpDown();
            this.PositionLabel = new System.Windows.Forms.Label();
            this.TooltipTextBox = new System.Windows.Forms.TextBox();
            this.TextTextBox = new System.Windows.Forms.TextBox();
            this.ExecutionLevelUpDown = new System.Windows.Forms.NumericUpDown();
            this.ImagePictureBox = new System.Windows.Forms.PictureBox();
            this.TextLabel = new System.Windows.Forms.Label();
            this.ExecutionLevelLabel = new System.Windows.Forms.Label();
            this.IDLabel = new System.Windows.Forms.Label();
            this.cboFormType = new System.Windows.Forms.ComboBox();
            this.UserDataLabel = new System.Windows.Forms.Label();
            this.lblFormType = new System.Windows.Forms.Label();
            this.ToolTipLabel = new System.Windows.Forms.Label();
            this.ImageLabel = new System.Windows.Forms.Label();
            this.ImageNameComboBox = new System.Windows.Forms.ComboBox();
            this.lblForm = new System.Windows.Forms.Label();
            this.cmdUserDataKeybrd = new System.Windows.Forms.Button();
            this.cmdFormTree = new System.Windows.Forms.Button();
            this.UserDataTextBox = new System.Windows.Forms.TextBox();
            this.txtForm = new System.Windows.Forms.TextBox();
            this.ButtonBarPanel = new System.Windows.Forms.Panel();
            this.RightScrollButton = new System.Windows.Forms.Button();
            this.LeftScrollButton = new System.Windows.Forms.Button();
            this.ButtonPanel = new System.Windows.Forms.Panel();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.AvailButtonPanel.SuspendLayout();
            this.ButtonPropertiesPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LineUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExecutionLevelUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePictureBox)).BeginInit();
            this.ButtonBarPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.RemoveButton);
            this.panel1.Controls.Add(this.AddButton);
            this.panel1.Controls.Add(this.CanceledButton);
            this.panel1.Controls.Add(this.SaveButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 420);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 24);
            this.panel1.TabIndex = 12;
            // 
            // RemoveButton
            // 
            this.RemoveButton.Enabled = false;
            this.RemoveButton.Location = new System.Drawing.Point(128, 1);
            this.RemoveButton.Name = "RemoveButton";
            this.RemoveButton.Size = new System.Drawing.Size(112, 23);
            this.RemoveButton.TabIndex = 16;
            this.RemoveButton.Text = "Remove<717>";
            this.RemoveButton.Click += new System.EventHandler(this.RemoveButton_Click);
            // 
            // AddButton
            // 
            this.AddButton.Enabled = false;
            this.AddButton.Location = new System.Drawing.Point(8, 1);
            this.AddButton.Name = "AddButton";
            this.AddButton.Size = new System.Drawing.Size(112, 23);
            this.AddButton.TabIndex = 15;
            this.AddButton.Text = "Add<619>";
            this.AddButton.Click += new System.EventHandler(this.AddButton_Click);
            // 
            // CanceledButton
            // 
            this.CanceledButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.CanceledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CanceledButton.Location = new System.Drawing.Point(680, 0);
            this.CanceledButton.Name = "CanceledButton";
            this.CanceledButton.Size = new System.Drawing.Size(112, 23);
            this.CanceledButton.TabIndex = 13;
            this.CanceledButton.Text = "Cancel<83>";
            this.CanceledButton.Click += new System.EventHandler(this.CanceledButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.SaveButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.SaveButton.Location = new System.Drawing.Point(560, 0);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(112, 23);
            this.SaveButton.TabIndex = 12;
            this.SaveButton.Text = "OK<262>";
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.ButtonBarPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(800, 420);
            this.panel2.TabIndex = 13;
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.AvailButtonPanel);
            this.panel3.Controls.Add(this.ButtonPropertiesPanel);
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(800, 420);
            this.panel3.TabIndex = 13;
            // 
            // AvailButtonPanel
            // 
            this.AvailButtonPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.AvailButtonPanel.Controls.Add(this.AvailableButtonsLabel);
            this.AvailButtonPanel.Controls.Add(this.AvailButtonsTab);
            this.AvailButtonPanel.Location = new System.Drawing.Point(0, 0);
            this.AvailButtonPanel.Name = "AvailButtonPanel";
            this.AvailButtonPanel.Size = new System.Drawing.Size(392, 340);
            this.AvailButtonPanel.TabIndex = 18;
            // 
            // AvailableButtonsLabel
            // 
            this.AvailableButtonsLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.AvailableButtonsLabel.Location = new System.Drawing.Point(0, 0);
            this.AvailableButtonsLabel.Name = "AvailableButtonsLabel";
            this.AvailableButtonsLabel.Size = new System.Drawing.Size(388, 16);
            this.AvailableButtonsLabel.TabIndex = 8;
            this.AvailableButtonsLabel.Text = "Available Buttons<4456>";
            // 
            // AvailButtonsTab
            // 
            this.AvailButtonsTab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AvailButtonsTab.Location = new System.Drawing.Point(0, 0);
            this.AvailButtonsTab.Name = "AvailButtonsTab";
            this.AvailButtonsTab.SelectedIndex = 0;
            this.AvailButtonsTab.Size = new System.Drawing.Size(388, 336);
            this.AvailButtonsTab.TabIndex = 0;
            this.AvailButtonsTab.SelectedIndexChanged += new System.EventHandler(this.AvailButtonsTab_SelectedIndexChanged);
            // 
            // ButtonPropertiesPanel
            // 
            this.ButtonPropertiesPanel.AutoScroll = true;
            this.ButtonPropertiesPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ButtonPropertiesPanel.Controls.Add(this.cmdToolTipKeybrd);
            this.ButtonPropertiesPanel.Controls.Add(this.cmdTextKeybrd);
            this.ButtonPropertiesPanel.Controls.Add(this.LineUpDown);
            this.ButtonPropertiesPanel.Controls.Add(this.LineLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.IDUpDown);
            this.ButtonPropertiesPanel.Controls.Add(this.AddImageButton);
            this.ButtonPropertiesPanel.Controls.Add(this.ControlIDTextBox);
            this.ButtonPropertiesPanel.Controls.Add(this.ControlIDLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.PositionUpDown);
            this.ButtonPropertiesPanel.Controls.Add(this.PositionLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.TooltipTextBox);
            this.ButtonPropertiesPanel.Controls.Add(this.TextTextBox);
            this.ButtonPropertiesPanel.Controls.Add(this.ExecutionLevelUpDown);
            this.ButtonPropertiesPanel.Controls.Add(this.ImagePictureBox);
            this.ButtonPropertiesPanel.Controls.Add(this.TextLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.ExecutionLevelLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.IDLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.cboFormType);
            this.ButtonPropertiesPanel.Controls.Add(this.UserDataLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.lblFormType);
            this.ButtonPropertiesPanel.Controls.Add(this.ToolTipLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.ImageLabel);
            this.ButtonPropertiesPanel.Controls.Add(this.ImageNameComboBox);
            this.ButtonPropertiesPanel.Controls.Add(this.lblForm);
            this.ButtonPropertiesPanel.Controls.Add(this.cmdUserDataKeybrd);
            this.ButtonPropertiesPanel.Controls.Add(this.cmdFormTree);
            this.ButtonPropertiesPanel.Controls.Add(this.UserDataTextBox);
            this.ButtonPropertiesPanel.Controls.Add(this.txtForm);
            this.ButtonPropertiesPanel.Location = new System.Drawing.Point(392, 0);
            this.ButtonPropertiesPanel.Name = "ButtonPropertiesPanel";
            this.ButtonPropertiesPanel.Size = new System.Drawing.Size(405, 340);
            this.ButtonPropertiesPanel.TabIndex = 16;
            // 
            // cmdToolTipKeybrd
            // 
            this.cmdToolTipKeybrd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmdToolTipKeybrd.Image = ((System.Drawing.Image)(resources.GetObject("cmdToolTipKeybrd.Image")));
            this.cmdToolTipKeybrd.Location = new System.Drawing.Point(368, 151);
            this.cmdToolTipKeybrd.Name = "cmdToolTipKeybrd";
            this.cmdToolTipKeybrd.Size = new System.Drawing.Size(23, 23);
            this.cmdToolTipKeybrd.TabIndex = 12;
            this.cmdToolTipKeybrd.UseVisualStyleBackColor = true;
            this.cmdToolTipKeybrd.Click += new System.EventHandler(this.cmdToolTipKeybrd_Click);
            // 
            // cmdTextKeybrd
            // 
            this.cmdTextKeybrd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmdTextKeybrd.Image = ((System.Drawing.Image)(resources.GetObject("cmdTextKeybrd.Image")));
            this.cmdTextKeybrd.Location = new System.Drawing.Point(368, 127);
            this.cmdTextKeybrd.Name = "cmdTextKeybrd";
            this.cmdTextKeybrd.Size = new System.Drawing.Size(23, 23);
            this.cmdTextKeybrd.TabIndex = 10;
            this.cmdTextKeybrd.UseVisualStyleBackColor = true;
            this.cmdTextKeybrd.Click += new System.EventHandler(this.cmdTextKeybrd_Click);
            // 
            // LineUpDown
            // 
            this.LineUpDown.Location = new System.Drawing.Point(168, 56);
            this.LineUpDown.Maximum = new decimal(new int[] {
                                                                1,
                                                                0,
                                                                0,
                                                                0});
            this.LineUpDown.Minimum = new decimal(new int[] {
                                                                1,
                                                                0,
                                                                0,
                                                                0});
            this.LineUpDown.Name = "LineUpDown";
            this.LineUpDown.Size = new System.Drawing.Size(64, 20);
            this.LineUpDown.TabIndex = 25;
            this.LineUpDown.Value = new decimal(new int[] {
                                                              1,
                                                              0,
                                                              0,
                                                              0});
            this.LineUpDown.Leave += new System.EventHandler(this.LineUpDown_Leave);
            this.LineUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.LineUpDown_Validating);
            // 
            // LineLabel
            // 
            this.LineLabel.Location = new System.Drawing.Point(8, 56);
            this.LineLabel.Name = "LineLabel";
            this.LineLabel.Size = new System.Drawing.Size(160, 20);
            this.LineLabel.TabIndex = 24;
            this.LineLabel.Text = "Line<1814>";
            // 
            // IDUpDown
            // 
            this.IDUpDown.Location = new System.Drawing.Point(168, 32);
            this.IDUpDown.Maximum = new decimal(new int[] {
                                                              32767,
                                                              0,
                                                              0,
                                                              0});
            this.IDUpDown.Name = "IDUpDown";
            this.IDUpDown.Size = new System.Drawing.Size(64, 20);
            this.IDUpDown.TabIndex = 18;
            this.IDUpDown.Leave += new System.EventHandler(this.IDUpDown_Leave);
            // 
            // AddImageButton
            // 
            this.AddImageButton.Location = new System.Drawing.Point(248, 224);
            this.AddImageButton.Name = "AddImageButton";
            this.AddImageButton.Size = new System.Drawing.Size(112, 23);
            this.AddImageButton.TabIndex = 18;
            this.AddImageButton.Text = "Add Image<4450>";
            this.AddImageButton.Click += new System.EventHandler(this.AddImageButton_Click);
            // 
            // ControlIDTextBox
            // 
            this.ControlIDTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.ControlIDTextBox.Location = new System.Drawing.Point(168, 8);
            this.ControlIDTextBox.Name = "ControlIDTextBox";
            this.ControlIDTextBox.ReadOnly = true;
            this.ControlIDTextBox.Size = new System.Drawing.Size(216, 20);
            this.ControlIDTextBox.TabIndex = 15;
            // 
            // ControlIDLabel
            // 
            this.ControlIDLabel.Location = new System.Drawing.Point(8, 8);
            this.ControlIDLabel.Name = "ControlIDLabel";
            this.ControlIDLabel.Size = new System.Drawing.Size(160, 20);
            this.ControlIDLabel.TabIndex = 14;
            this.ControlIDLabel.Text = "Control ID<4451>";
            // 
            // PositionUpDown
            // 
            this.PositionUpDown.Location = new System.Drawing.Point(168, 80);
            this.PositionUpDown.Maximum = new decimal(new int[] {
                                                                    32767,
                                                                    0,
                                                                    0,
                                                                    0});
            this.PositionUpDown.Minimum = new decimal(new int[] {
                                                                    1,
                                                                    0,
                                                                    0,
                                                                    0});
            this.PositionUpDown.Name = "PositionUpDown";
            this.PositionUpDown.Size = new System.Drawing.Size(64, 20);
            this.PositionUpDown.TabIndex = 13;
            this.PositionUpDown.Value = new decimal(new int[] {
                                                                  1,
                                                                  0,
                                                                  0,
                                                                  0});
            this.PositionUpDown.Enter += new System.EventHandler(this.PositionUpDown_Enter);
            this.PositionUpDown.Leave += new System.EventHandler(this.PositionUpDown_Leave);
            this.PositionUpDown.Validating += new System.ComponentModel.CancelEventHandler(this.PositionUpDown_Validating);
            // 
            // PositionLabel
            // 
            this.PositionLabel.Location = new System.Drawing.Point(8, 80);
            this.PositionLabel.Name = "PositionLabel";
            this.PositionLabel.Size = new System.Drawing.Size(160, 20);
            this.PositionLabel.TabIndex = 12;
            this.PositionLabel.Text = "Position<4452>";
            // 
            // TooltipTextBox
            // 
            this.TooltipTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.TooltipTextBox.Location = new System.Drawing.Point(168, 152);
            this.TooltipTextBox.Name = "TooltipTextBox";
            this.TooltipTextBox.Size = new System.Drawing.Size(200, 20);
            this.TooltipTextBox.TabIndex = 11;
            this.TooltipTextBox.Leave += new System.EventHandler(this.TooltipTextBox_Leave);
            // 
            // TextTextBox
            // 
            this.TextTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.TextTextBox.Location = new System.Drawing.Point(168, 128);
            this.TextTextBox.Name = "TextTextBox";
            this.TextTextBox.Size = new System.Drawing.Size(200, 20);
            this.TextTextBox.TabIndex = 9;
            this.TextTextBox.Leave += new System.EventHandler(this.TextTextBox_Leave);
            // 
            // ExecutionLevelUpDown
            // 
            this.ExecutionLevelUpDown.Location = new System.Drawing.Point(168, 104);
            this.ExecutionLevelUpDown.Maximum = new decimal(new int[] {
                                                                          999,
                                                                          0,
                                                                          0,
                                                                          0});
            this.ExecutionLevelUpDown.Name = "ExecutionLevelUpDown";
            this.ExecutionLevelUpDown.Size = new System.Drawing.Size(64, 20);
            this.ExecutionLevelUpDown.TabIndex = 8;
            this.ExecutionLevelUpDown.Leave += new System.EventHandler(this.ExecutionLevelUpDown_Leave);
            // 
            // ImagePictureBox
            // 
            this.ImagePictureBox.Location = new System.Drawing.Point(168, 224);
            this.ImagePictureBox.Name = "ImagePictureBox";
            this.ImagePictureBox.Size = new System.Drawing.Size(72, 64);
            this.ImagePictureBox.TabIndex = 4;
            this.ImagePictureBox.TabStop = false;
            // 
            // TextLabel
            // 
            this.TextLabel.Location = new System.Drawing.Point(8, 128);
            this.TextLabel.Name = "TextLabel";
            this.TextLabel.Size = new System.Drawing.Size(160, 20);
            this.TextLabel.TabIndex = 2;
            this.TextLabel.Text = "Text<1084>";
            // 
            // ExecutionLevelLabel
            // 
            this.ExecutionLevelLabel.Location = new System.Drawing.Point(8, 104);
            this.ExecutionLevelLabel.Name = "ExecutionLevelLabel";
            this.ExecutionLevelLabel.Size = new System.Drawing.Size(160, 20);
            this.ExecutionLevelLabel.TabIndex = 1;
            this.ExecutionLevelLabel.Text = "Execution Level<4455>";
            // 
            // IDLabel
            // 
            this.IDLabel.Location = new System.Drawing.Point(8, 32);
            this.IDLabel.Name = "IDLabel";
            this.IDLabel.Size = new System.Drawing.Size(160, 20);
            this.IDLabel.TabIndex = 0;
            this.IDLabel.Text = "ID<102>";
            // 
            // cboFormType
            // 
            this.cboFormType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.cboFormType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormType.Location = new System.Drawing.Point(168, 200);
            this.cboFormType.Name = "cboFormType";
            this.cboFormType.Size = new System.Drawing.Size(224, 21);
            this.cboFormType.TabIndex = 17;
            this.cboFormType.Visible = false;
            this.cboFormType.SelectedIndexChanged += new System.EventHandler(this.cboFormType_SelectedIndexChanged);
            // 
            // UserDataLabel
            // 
            this.UserDataLabel.Location = new System.Drawing.Point(8, 176);
            this.UserDataLabel.Name = "UserDataLabel";
            this.UserDataLabel.Size = new System.Drawing.Size(160, 20);
            this.UserDataLabel.TabIndex = 6;
            this.UserDataLabel.Text = "User Data<4453>";
            // 
            // lblFormType
            // 
            this.lblFormType.Location = new System.Drawing.Point(8, 200);
            this.lblFormType.Name = "lblFormType";
            this.lblFormType.Size = new System.Drawing.Size(160, 23);
            this.lblFormType.TabIndex = 20;
            this.lblFormType.Text = "Form Type<3740>";
            this.lblFormType.Visible = false;
            // 
            // ToolTipLabel
            // 
            this.ToolTipLabel.Location = new System.Drawing.Point(8, 152);
            this.ToolTipLabel.Name = "ToolTipLabel";
            this.ToolTipLabel.Size = new System.Drawing.Size(160, 20);
            this.ToolTipLabel.TabIndex = 5;
            this.ToolTipLabel.Text = "Tooltip<1305>";
            // 
            // ImageLabel
            // 
            this.ImageLabel.Enabled = false;
            this.ImageLabel.Location = new System.Drawing.Point(8, 200);
            this.ImageLabel.Name = "ImageLabel";
            this.ImageLabel.Size = new System.Drawing.Size(160, 23);
            this.ImageLabel.TabIndex = 3;
            this.ImageLabel.Text = "Image<4454>";
            // 
            // ImageNameComboBox
            // 
            this.ImageNameComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.ImageNameComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ImageNameComboBox.Location = new System.Drawing.Point(168, 200);
            this.ImageNameComboBox.Name = "ImageNameComboBox";
            this.ImageNameComboBox.Size = new System.Drawing.Size(224, 21);
            this.ImageNameComboBox.Sorted = true;
            this.ImageNameComboBox.TabIndex = 16;
            this.ImageNameComboBox.SelectedIndexChanged += new System.EventHandler(this.ImageNameComboBox_SelectedIndexChanged);
            // 
            // lblForm
            // 
            this.lblForm.Location = new System.Drawing.Point(8, 176);
            this.lblForm.Name = "lblForm";
            this.lblForm.Size = new System.Drawing.Size(160, 20);
            this.lblForm.TabIndex = 23;
            this.lblForm.Text = "Form<3737>";
            this.lblForm.Visible = false;
            // 
            // cmdUserDataKeybrd
            // 
            this.cmdUserDataKeybrd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmdUserDataKeybrd.Image = ((System.Drawing.Image)(resources.GetObject("cmdUserDataKeybrd.Image")));
            this.cmdUserDataKeybrd.Location = new System.Drawing.Point(368, 175);
            this.cmdUserDataKeybrd.Name = "cmdUserDataKeybrd";
            this.cmdUserDataKeybrd.Size = new System.Drawing.Size(23, 23);
            this.cmdUserDataKeybrd.TabIndex = 14;
            this.cmdUserDataKeybrd.UseVisualStyleBackColor = true;
            this.cmdUserDataKeybrd.Click += new System.EventHandler(this.cmdUserDataKeybrd_Click);
            // 
            // cmdFormTree
            // 
            this.cmdFormTree.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.cmdFormTree.Location = new System.Drawing.Point(368, 175);
            this.cmdFormTree.Name = "cmdFormTree";
            this.cmdFormTree.Size = new System.Drawing.Size(24, 23);
            this.cmdFormTree.TabIndex = 16;
            this.cmdFormTree.Text = "...";
            this.cmdFormTree.Click += new System.EventHandler(this.cmdFormTree_Click);
            // 
            // UserDataTextBox
            // 
            this.UserDataTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.UserDataTextBox.Location = new System.Drawing.Point(168, 176);
            this.UserDataTextBox.Name = "UserDataTextBox";
            this.UserDataTextBox.Size = new System.Drawing.Size(200, 20);
            this.UserDataTextBox.TabIndex = 13;
            this.UserDataTextBox.Leave += new System.EventHandler(this.UserDataTextBox_Leave);
            // 
            // txtForm
            // 
            this.txtForm.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.txtForm.Location = new System.Drawing.Point(168, 176);
            this.txtForm.Name = "txtForm";
            this.txtForm.ReadOnly = true;
            this.txtForm.Size = new System.Drawing.Size(200, 20);
            this.txtForm.TabIndex = 15;
            this.txtForm.WordWrap = false;
            this.txtForm.TextChanged += new System.EventHandler(this.txtForm_TextChanged);
            // 
            // ButtonBarPanel
            // 
            this.ButtonBarPanel.Controls.Add(this.RightScrollButton);
            this.ButtonBarPanel.Controls.Add(this.LeftScrollButton);
            this.ButtonBarPanel.Controls.Add(this.ButtonPanel);
            this.ButtonBarPanel.Location = new System.Drawing.Point(-4, 352);
            this.ButtonBarPanel.Name = "ButtonBarPanel";
            this.ButtonBarPanel.Size = new System.Drawing.Size(808, 64);
            this.ButtonBarPanel.TabIndex = 17;
            this.ButtonBarPanel.Resize += new System.EventHandler(this.ButtonBarPanel_Resize);
            // 
            // RightScrollButton
            // 
            this.RightScrollButton.Enabled = false;
            this.RightScrollButton.Location = new System.Drawing.Point(776, 4);
            this.RightScrollButton.Name = "RightScrollButton";
            this.RightScrollButton.Size = new System.Drawing.Size(24, 56);
            this.RightScrollButton.TabIndex = 15;
            this.RightScrollButton.Click += new System.EventHandler(this.ScrollRightButton_Click);
            this.RightScrollButton.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollRightButton_Paint);
            // 
            // LeftScrollButton
            // 
            this.LeftScrollButton.Enabled = false;
            this.LeftScrollButton.Location = new System.Drawing.Point(8, 4);
            this.LeftScrollButton.Name = "LeftScrollButton";
            this.LeftScrollButton.Size = new System.Drawing.Size(32, 56);
            this.LeftScrollButton.TabIndex = 14;
            this.LeftScrollButton.Click += new System.EventHandler(this.ScrollLeftButton_Click);
            this.LeftScrollButton.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollLeftButton_Paint);
            // 
            // ButtonPanel
            // 
            this.ButtonPanel.Location = new System.Drawing.Point(40, 4);
            this.ButtonPanel.Name = "ButtonPanel";
            this.ButtonPanel.Size = new System.Drawing.Size(736, 56);
            this.ButtonPanel.TabIndex = 13;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "KEYB2.ico");
            // 
            // ConfigForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(800, 444);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ConfigForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configure Button Bar<4458>";
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.AvailButtonPanel.ResumeLayout(false);
            this.ButtonPropertiesPanel.ResumeLayout(false);
            this.ButtonPropertiesPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.LineUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IDUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PositionUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExecutionLevelUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ImagePictureBox)).EndInit();
            this.ButtonBarPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Layout properties
        /// <summary>
        /// Forwards to ButtonBarPanel.Dock. Top/Bottom means a horizontal bar and Left/Right a
        /// vertical one; sizing, Render, scrolling, spacer shapes and arrow drawing all branch on
        /// this value.
        /// </summary>
        [Browsable(false)]
        [Description("The docking location of the control, indicating which borders are docked to the control")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public System.Windows.Forms.DockStyle Docking
        {
            get
            {
                return this.ButtonBarPanel.Dock;
            }
            set
            {
                this.ButtonBarPanel.Dock = value;
            }
        }

        /// <summary>
        /// Size of a normal button, copied on get and set. It also sizes the template buttons and
        /// the image preview.
        /// </summary>
        [Browsable(false)]
        [Description("The size of the buttons in pixels")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public System.Drawing.Size ButtonSize
        {
            get
            {
                return new System.Drawing.Size(_ButtonSize.Width, _ButtonSize.Height);
            }
            set
            {
                _ButtonSize.Width = value.Width;
                _ButtonSize.Height = value.Height;
            }
        }
        /// <summary>
        /// Width of a spacer on a horizontal bar. Spacers there keep the button height.
        /// </summary>
        [Browsable(false)]
        [Description("The amount of space (in pixels) between each button when the button bar is docked at the top or bottom.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int ButtonSpacerWidth
        {
            get
            {
                return _ButtonSpacerWidth;
            }
            set
            {
                _ButtonSpacerWidth = value;
            }
        }
        /// <summary>
        /// Height of a spacer on a vertical bar. Spacers there keep the button width.
        /// </summary>
        [Browsable(false)]
        [Description("The amount of space (in pixels) between each button when the button bar is docked at the left or right.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int ButtonSpacerHeight
        {
            get
            {
                return _ButtonSpacerHeight;
            }
            set
            {
                _ButtonSpacerHeight = value;
            }
        }
        /// <summary>
        /// Width of each scroll arrow on a horizontal bar. SetButtonBarSize reserves two of them,
        /// plus two VerticalBoundary gaps, out of the bar width.
        /// </summary>
        [Browsable(false)]
        [Description("The width in pixels between each button.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int ScrollButtonWidth
        {
            get
            {
                return _ScrollButtonWidth;
            }
            set
            {
                _ScrollButtonWidth = value;
            }
        }
        /// <summary>
        /// Height of each scroll arrow on a vertical bar. SetButtonBarSize reserves two of them,
        /// plus two HorizontalBoundary gaps, out of the bar height.
        /// </summary>
        [Browsable(false)]
        [Description("The height (in pixels) of the scroll buttons when the button bar is docked at the left or right.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int ScrollButtonHeight
        {
            get
            {
                return _ScrollButtonHeight;
            }
            set
            {
                _ScrollButtonHeight = value;
            }
        }
        /// <summary>
        /// Gap above and below the buttons on a horizontal bar, and above and below the panel
        /// between the arrows on a vertical bar.
        /// </summary>
        [Browsable(false)]
        [Description("The amount of space above and below the buttons.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int HorizontalBoundary
        {
            get
            {
                return _HorizontalBoundary;
            }
            set
            {
                _HorizontalBoundary = value;
            }
        }
        /// <summary>
        /// Gap to the left and right of the button panel. Render also subtracts it twice from the
        /// form width when deciding how many columns fit.
        /// </summary>
        [Browsable(false)]
        [Description("The amount of space to the left and right of the buttons.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int VerticalBoundary
        {
            get
            {
                return _VerticalBoundary;
            }
            set
            {
                _VerticalBoundary = value;
            }
        }
        /// <summary>
        /// Added between lines when sizing a horizontal bar, and between columns when Render and
        /// the scroll handlers measure column widths.
        /// </summary>
        [Browsable(false)]
        [Description("The amount of space (in pixels) between each button when the button bar is docked at the top or bottom.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int HorizontalButtonSeparation
        {
            get
            {
                return _HorizontalButtonSeparation;
            }
            set
            {
                _HorizontalButtonSeparation = value;
            }
        }
        /// <summary>
        /// Added between columns when SetButtonBarSize sizes a vertical bar, and used as the step
        /// between placed buttons in Render.
        /// </summary>
        [Browsable(false)]
        [Description("The amount of space (in pixels) between each button when the button bar is docked at the left or right.")]
        [DefaultValue("")]
        [Category("Tallelin")]
        public int VerticalButtonSeparation
        {
            get
            {
                return _VerticalButtonSeparation;
            }
            set
            {
                _VerticalButtonSeparation = value;
            }
        }
        #endregion

        /// <summary>
        /// Empties the caller's list and refills it with every ButtonArray button in Line/Position
        /// order, including buttons hidden for other controls. The editor's click handler is
        /// detached, spacers are made invisible, and each button is enabled only when
        /// userButtonExecutionLevel is at least its ExecutionLevel. For example, a user at level 5
        /// gets a level-10 button disabled and a level-5 button enabled.
        /// </summary>
        public void SetupButtons(ArrayList controls, int userButtonExecutionLevel)
        {
            controls.Clear();

            for (int i = 0; i < ButtonArray.Count; i++)
            {
                Button button = (Button)ButtonArray[i];
                button.Text = button.Text;

                // Detaching a handler that was never attached is a no-op for .NET events, so this
                // is harmless for any button.
                button.Click -= new EventHandler(but_Click);

                ButtonInfo buttonInfo = (ButtonInfo)button.Tag;

                if (buttonInfo.Type == ControlTypes.SpacerType)
                {
                    button.Visible = false;
                }
                if (userButtonExecutionLevel >= buttonInfo.ExecutionLevel)
                {
                    button.Enabled = true;
                }
                else
                {
                    button.Enabled = false;
                }

                controls.Add(button);
            }
        }

        /// <summary>
        /// Throws when no control registered any buttons. Otherwise the order matters: PersistImage
        /// first, because LoadImages checks it; LoadImages before LoadAvailableButtons, because the
        /// XML image lookup reads ImageNames and ImageList; and the tabs before LoadButtons,
        /// because LoadButtons filters by the selected tab's text.
        /// </summary>
        public void InitializeButtonsAndImages(ArrayList controls, Hashtable AvailableButtons, Hashtable imageNames, ImageList images, IPersistImage persistImage,
            Color defaultButtonBackColor, Color defaultButtonForeColor)
        {
            if (AvailableButtons.Count != 0)
            {
                this.PersistImage = persistImage;

                LoadImages(imageNames, images);
                LoadAvailableButtons(AvailableButtons);
                LoadButtons(controls);

                // The default colours are only read by AddButtonToButtonBar. Loaded bar buttons
                // keep the colours of the controls they were copied from.
                DefaultButtonBackColor = defaultButtonBackColor;
                DefaultButtonForeColor = defaultButtonForeColor;
            }
            else
            {
                throw (new Exception("No controls are registered with the Button Bar, configuration can not proceed.<4741>"));
            }
        }

        /// <summary>
        /// Switches the property page between two layouts. For the form-opening ID it shows the
        /// form text, picker and type rows, hides the user-data row, and drops the image row 24 px
        /// below the form-type row. Any other button, or null, gets the reverse.
        /// </summary>
        private void SetupButtonPropertiesPage(ButtonInfo butInfo)
        {
            if (butInfo != null && butInfo.ID == OPEN_FORM_BUTTON)
            {
                // Example: with lblFormType at 200, the image label and combo move to 224, and the
                // preview and Add Image button to 248.
                ImageLabel.Top = lblFormType.Top + 24;
                ImageNameComboBox.Top = lblFormType.Top + 24;
                ImagePictureBox.Top = ImageLabel.Top + 24;
                AddImageButton.Top = ImageLabel.Top + 24;

                lblForm.Visible = true;
                txtForm.Visible = true;
                cmdFormTree.Visible = true;
                lblFormType.Visible = true;
                cboFormType.Visible = true;

                UserDataLabel.Visible = false;
                UserDataTextBox.Visible = false;
                cmdUserDataKeybrd.Visible = false;
            }
            else
            {
                // The image row takes the form-type row's slot, which is free because those
                // controls are hidden below.
                ImageLabel.Top = lblFormType.Top;
                ImageNameComboBox.Top = lblFormType.Top;
                ImagePictureBox.Top = ImageLabel.Top + 24;
                AddImageButton.Top = ImageLabel.Top + 24;

                lblForm.Visible = false;
                txtForm.Visible = false;
                cmdFormTree.Visible = false;
                lblFormType.Visible = false;
                cboFormType.Visible = false;

                UserDataLabel.Visible = true;
                UserDataTextBox.Visible = true;
                cmdUserDataKeybrd.Visible = true;
            }
        }

        /// <summary>
        /// Creates an editable copy of each caller control: a new Button with a new ButtonInfo
        /// built from the original's. Edits therefore land on the copies and not on the caller's
        /// controls. Every copy joins ButtonArray, but only those matching the selected tab, or all
        /// when ShowAllControlsButtons is set, are placed on a line and on ButtonPanel.
        /// </summary>
        private void LoadButtons(ArrayList controls)
        {
            string selectedTabPage;

            // With no tabs, SelectedIndex is -1 and selectedTabPage is null, so only
            // ShowAllControlsButtons can place buttons on the bar.
            if (AvailButtonsTab.SelectedIndex >= 0)
                selectedTabPage = AvailButtonsTab.TabPages[AvailButtonsTab.SelectedIndex].Text;
            else
                selectedTabPage = null;

            foreach (Control con in controls)
            {
                Button butt = new Button();

                ButtonInfo buttonInfo = (ButtonInfo)con.Tag;
                ButtonInfo newButtonInfo = new ButtonInfo(buttonInfo);
                
                // The button's Name is the decimal ID.
                butt.Name = newButtonInfo.ID.ToString();
                if (newButtonInfo.Text != null)
                    butt.Text = LanguageStrings.Translate(newButtonInfo.Text);
                if (newButtonInfo.Image != null)
                    butt.Image = newButtonInfo.Image;

                if (newButtonInfo.ToolTip != null)
                    toolTip.SetToolTip(butt, LanguageStrings.Translate(newButtonInfo.ToolTip));

                // A button with both image and text puts the text under a centred image. With only
                // one of them, the default alignment is kept.
                if (newButtonInfo.Image != null && newButtonInfo.Text != null)
                {
                    butt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                    butt.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                }

                butt.BackColor = con.BackColor;
                butt.ForeColor = con.ForeColor;

                butt.Tag = newButtonInfo;
                // Kept hidden until Render gives it a place in the visible window.
                butt.Visible = false;
                butt.Click += new EventHandler(but_Click);

                ButtonArray.Add(butt);
                // The stored Position is replaced by the append index, so each line is renumbered
                // 0, 1, 2… in the order the caller's list supplies the buttons. The copy's Line
                // must be a valid index into ButtonLineArray.
                if (ShowAllControlsButtons || (newButtonInfo.ControlID == selectedTabPage))
                {
                    newButtonInfo.Position = ButtonLineArray[newButtonInfo.Line].Count;
                    ButtonLineArray[newButtonInfo.Line].Add(butt);
                    ButtonPanel.Controls.Add(butt);
                }
            }
        }

        /// <summary>
        /// Adds one tab per registered control. Hashtable enumeration order is unspecified, so the
        /// tab order is too. Each child of the XML root becomes a template button in a grid with 4
        /// px gaps, and one spacer template ends each tab. An XmlException shows a message and
        /// moves on to the next control, keeping its tab and any buttons already added to it.
        /// Conversion errors from the id or exec_level values are not caught here.
        /// </summary>
        private void LoadAvailableButtons(Hashtable AvailableButtons)
        {
            IDictionaryEnumerator en = AvailableButtons.GetEnumerator();

            while (en.MoveNext()) 
            {
                String controlId = ((string)en.Key);
                IAvailableButtons availableButtons = (IAvailableButtons)en.Value;

                // The tab title is the control ID. Later code matches buttons to tabs by comparing
                // ControlID with this text.
                TabPage tabPage = new TabPage(controlId);
                tabPage.Width = AvailButtonsTab.Width;
                tabPage.Height = AvailButtonsTab.Height;
                AvailButtonsTab.TabPages.Add(tabPage);

                string xml = availableButtons.LoadButtons();
                tabPage.AutoScroll = true;

                try
                {
                    XmlDocument doc = new XmlDocument();
                    XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(xml));
                    // With no resolver, external DTDs and entities referenced by the XML are not
                    // fetched.
                    reader.XmlResolver = null;
                    doc.Load(reader);
                    XmlNode root = doc.DocumentElement;

                    int left = 0;
                    int top = 0;

                    foreach(XmlNode node in root.ChildNodes)
                    {		
                        int id;
                        string text;
                        Byte execLevel;
                        string toolTipText;
                        string imageName;
                        object userData;
                        Image image;

                        // Every field is reset for each node, so a missing element gets the
                        // default (null, or zero) rather than the previous button's value. No
                        // element sets text, so templates start without a caption.
                        text = null;
                        execLevel = 0;
                        toolTipText = null;
                        imageName = null;
                        userData = null;
                        image = null;
                        id = 0;

                        foreach(XmlNode subNode in node.ChildNodes)
                        {
                            // Element names are matched exactly, and unknown child elements are
                            // ignored.
                            switch (subNode.Name)
                            {
                                case "id":
                                    id = Convert.ToInt32(subNode.InnerText);
                                    break;
                                case "exec_level":
                                    execLevel = Convert.ToByte(subNode.InnerText);
                                    break;
                                case "tooltip":
                                    toolTipText = subNode.InnerText;
                                    break;
                                case "user_data":
                                    userData = subNode.InnerText;
                                    break;
                                case "image":
                                    // An image name missing from ImageNames leaves both image and
                                    // imageName null rather than failing.
                                    Object o = ImageNames[subNode.InnerText];
                                    if (o != null)
                                    {
                                        int imageNum = Convert.ToInt32(o);
                                        image = ImageList.Images[imageNum];
                                        imageName = subNode.InnerText;
                                    }
                                    break;
                            }
                        }
                        // Line -1 marks this record as a template that is not on any line, which
                        // LineUpDown_Leave and PositionUpDown_Leave check for. Position is the
                        // button's index among the tab's controls.
                        ButtonInfo buttonInfo = new ButtonInfo(ControlTypes.ButtonType, controlId, id, -1, tabPage.Controls.Count, execLevel, text, image, imageName, toolTipText, userData);
                        
                        Button butt = new Button();

                        butt.Text = text;
                        butt.Image = image;
                        if ((butt.Text != null) && (butt.Image != null))
                        {
                            butt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                            butt.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        }

                        butt.Width = ButtonSize.Width;
                        butt.Height = ButtonSize.Height;
                        butt.Left = left;
                        butt.Top = top;
                        // Example: with a 60 px button on a 200 px tab, buttons land at 0, 64 and
                        // 128. Left then becomes 192, and 192 + 60 >= 200, so the next row starts
                        // at top 64 (60 + 4).
                        left += ButtonSize.Width + 4;
                        if (left + ButtonSize.Width >= tabPage.ClientRectangle.Width)
                        {
                            left = 0;
                            top += ButtonSize.Height + 4;
                        }
                        butt.Tag = buttonInfo;

                        butt.Click += new EventHandler(AvailButtons_Click);
                        tabPage.Controls.Add(butt);
                        this.toolTip.SetToolTip(butt, LanguageStrings.Translate(buttonInfo.ToolTip));
                    }
                    {
                        Button butt = new Button();
                        ButtonInfo buttonInfo = new ButtonInfo(ControlTypes.SpacerType, controlId, ButtonBar.SPACER_ID, -1, tabPage.Controls.Count, 0, null, null, null, null, null);
                        
                        butt.Tag = buttonInfo;
                        if (this.Docking == DockStyle.Bottom || this.Docking == DockStyle.Top)
                        {
                            butt.Width = ButtonSpacerWidth;
                            butt.Height = ButtonSize.Height;
                        }
                        else
                        {
                            butt.Width = ButtonSize.Width;
                            butt.Height = ButtonSpacerHeight;
                        }

                        // The wrap is checked before the spacer is placed because its width can
                        // differ from a button's. Left is not advanced afterwards because nothing
                        // follows it.
                        if ((left + butt.Width >= tabPage.ClientRectangle.Width))
                        {
                            left = 0;
                            top += ButtonSize.Height + 4;
                        }
                        butt.Left = left;
                        butt.Top = top;
                        butt.Click += new EventHandler(AvailButtons_Click);
                        tabPage.Controls.Add(butt);
                    }
                }
                catch (XmlException)
                {
                    // Skip this item.
                    MessageBox.Show(LanguageStrings.Translate("Error loading buttons for control.<4459>"));
                }
            }
        }

        // <summary>
        // Load images in Hashtable/ImageList
        // </summary>

        private void LoadImages(Hashtable imageNames, ImageList images)
        {
            // The combo is filled in three parts: an empty entry that
            // ImageNameComboBox_SelectedIndexChanged treats as "no image", the names in
            // ImageNames, and then stored names that ImageNames does not hold. The combo is
            // Sorted, so the displayed order ignores this insertion order.
            ImageNameComboBox.BeginUpdate();
            ImageNameComboBox.Items.Add("");
            foreach (object imageName in imageNames.Keys)
            {
                ImageNameComboBox.Items.Add(imageName);
            }
            if (PersistImage != null)
            {
                ArrayList savedImages = PersistImage.ListImageNames();
                if (savedImages != null)
                {
                    foreach (object savedImageName in savedImages)
                    {
                        // Skips names that are already registered, so each name appears once.
                        if (imageNames[savedImageName] == null)
                            ImageNameComboBox.Items.Add(savedImageName);
                    }
                }
            }
            else
                AddImageButton.Enabled = false;
            ImageNameComboBox.EndUpdate();

            // The lookup tables are stored last. LoadAvailableButtons and the image handlers rely
            // on both being set.
            ImageList = images;
            ImageNames = imageNames;
        }

        /// <summary>
        /// Lays out the editor once the bar has been sized. It moves panel3 off the bar's side and
        /// grows the form by the bar's size beyond the 64 px height InitializeComponent gives it,
        /// or by the bar's full width when it is vertical. The form moves up or left by half the
        /// growth so it stays centred, capped at 768 px high or 1024 px wide.
        /// </summary>
        private void InitialControlSize()
        {
            switch (ButtonBarPanel.Dock)
            {
                case DockStyle.Left:
                    this.panel3.Left = this.ButtonBarPanel.Width;
                    break;
                case DockStyle.Top:
                    this.panel3.Top = this.ButtonBarPanel.Height;
                    this.panel3.Height = this.panel2.Height - this.ButtonBarPanel.Height;
                    break;
                case DockStyle.Bottom:
                    this.panel3.Height = this.panel2.Height - this.ButtonBarPanel.Height;
                    break;
                case DockStyle.Right:
                    break;
            }

            if (ButtonBarPanel.Dock == DockStyle.Top || ButtonBarPanel.Dock == DockStyle.Bottom)
            {
                // Example: a 120 px bar adds 56 px to the form height and moves the form up 28 px,
                // unless the result would reach 768, in which case the height is pinned to 768 at
                // Top 0.
                if (this.Height + (this.ButtonBarPanel.Height - 64) < 768)
                {
                    this.Height = this.Height + (this.ButtonBarPanel.Height - 64);
                    this.Top = this.Top - ((this.ButtonBarPanel.Height - 64) / 2);
                }
                else
                {
                    this.Height = 768;
                    this.Top = 0;
                }
                // At the capped height the panels are not anchored to the bottom. Otherwise they
                // stretch with the form.
                this.ButtonPropertiesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                if (this.Height != 768)
                {
                    this.ButtonPropertiesPanel.Anchor |= AnchorStyles.Bottom;
                    this.AvailButtonPanel.Anchor |= AnchorStyles.Bottom;
                }
            }
            else
            {
                if (this.Width + this.ButtonBarPanel.Width < 1024)
                {
                    this.Width = this.Width + this.ButtonBarPanel.Width;
                    this.Left = this.Left - (this.ButtonBarPanel.Width / 2);
                }
                else
                {
                    this.Width = 1024;
                    this.Left = 0;
                }
                this.AvailButtonPanel.Height = this.panel3.Height;
                this.AvailButtonPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                this.ButtonPropertiesPanel.Height = this.panel3.Height;
                this.ButtonPropertiesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                if (this.Width != 1024)
                    this.ButtonPropertiesPanel.Anchor |= AnchorStyles.Right;
            }
            // Fill is set last, after the manual Top/Left/Height tweaks for the docking side have
            // been applied.
            panel3.Dock = DockStyle.Fill;

            // The preview box matches the bar's button size, so an image shows as it will on the
            // bar.
            ImagePictureBox.Width = ButtonSize.Width;
            ImagePictureBox.Height = ButtonSize.Height;
        }

        /// <summary>
        /// Re-fits the button panel's length between the two scroll arrows after a resize and moves
        /// the far arrow to the end. The thickness set by SetButtonBarSize is not changed. Example:
        /// a 808 px bar with 24 px arrows and a 4 px VerticalBoundary gives 808 - (48 + 8) = 752
        /// px.
        /// </summary>
        private void SetControlSize()
        {
            switch (ButtonBarPanel.Dock)
            {
                case DockStyle.Left:
                case DockStyle.Right:
                    ButtonPanel.Height = ButtonBarPanel.Height - ((2 * ScrollButtonHeight) + (2 * HorizontalBoundary));
                    RightScrollButton.Top = ButtonPanel.Top + ButtonPanel.Height + HorizontalBoundary;
                    break;
                case DockStyle.Top:
                case DockStyle.Bottom:
                    ButtonPanel.Width = ButtonBarPanel.Width - ((2 * ScrollButtonWidth) + (2 * VerticalBoundary));
                    RightScrollButton.Left = ButtonBarPanel.Width - RightScrollButton.Width;
                    break;
            }
        }

        /// <summary>
        /// Applies the layout properties. Normal buttons get ButtonSize, and spacers get the spacer
        /// size for the docking side. The bar's thickness is derived from the line count, and the
        /// panel and arrows are placed inside the bar. It is called from Load before docking is
        /// re-applied.
        /// </summary>
        private void SetButtonBarSize()
        {
            foreach (Button button in ButtonArray)
            {
                ButtonInfo buttonInfo = (ButtonInfo)button.Tag;
                if (buttonInfo.Type == ControlTypes.ButtonType)
                {
                    button.Width = ButtonSize.Width;
                    button.Height = ButtonSize.Height;
                }
                else
                {
                    if (ButtonBarPanel.Dock == DockStyle.Top || ButtonBarPanel.Dock == DockStyle.Bottom)
                    {
                        button.Width = ButtonSpacerWidth;
                        button.Height = ButtonSize.Height;
                    }
                    else
                    {
                        button.Width = ButtonSize.Width;
                        button.Height = ButtonSpacerHeight;
                    }
                }
            }

            // The buttons on ButtonPanel are sized a second time here. This loop casts every child
            // to Button, so the panel must only hold buttons.
            foreach (Button button in ButtonPanel.Controls)
            {
                ButtonInfo buttonInfo = (ButtonInfo)button.Tag;
                if (buttonInfo.Type == ControlTypes.ButtonType)
                {
                    button.Width = ButtonSize.Width;
                    button.Height = ButtonSize.Height;
                }
                else
                {
                    if (ButtonBarPanel.Dock == DockStyle.Top || ButtonBarPanel.Dock == DockStyle.Bottom)
                    {
                        button.Width = ButtonSpacerWidth;
                        button.Height = ButtonSize.Height;
                    }
                    else
                    {
                        button.Width = ButtonSize.Width;
                        button.Height = ButtonSpacerHeight;
                    }
                }
            }

            if (ButtonBarPanel.Dock == DockStyle.Top || ButtonBarPanel.Dock == DockStyle.Bottom)
            {
                // Example: 2 lines of 50 px buttons, a 4 px boundary and a 2 px separation give
                // 2×50 + 2×4 + 1×2 = 110 px.
                ButtonBarPanel.Height = (numButtonLines * ButtonSize.Height + 2 * HorizontalBoundary + (numButtonLines - 1) * HorizontalButtonSeparation);

                ButtonPanel.Left = ScrollButtonWidth + VerticalBoundary;
                ButtonPanel.Top = HorizontalBoundary;
                ButtonPanel.Width = ButtonBarPanel.Width - ((2 * ScrollButtonWidth) + (2 * VerticalBoundary));
                ButtonPanel.Height = numButtonLines * ButtonSize.Height + (numButtonLines - 1) * HorizontalButtonSeparation;

                LeftScrollButton.Top = ButtonPanel.Top;
                LeftScrollButton.Width = ScrollButtonWidth;
                LeftScrollButton.Height = ButtonPanel.Height;
                RightScrollButton.Top = ButtonPanel.Top;
                RightScrollButton.Left = ButtonBarPanel.Width - ScrollButtonWidth;
                RightScrollButton.Width = ScrollButtonWidth;
                RightScrollButton.Height = ButtonPanel.Height;
            }
            else
            {
                // Same formula across the bar: line count × button width, plus two boundaries,
                // plus the gaps between lines.
                ButtonBarPanel.Width = (numButtonLines * ButtonSize.Width + 2 * VerticalBoundary + (numButtonLines - 1) * VerticalButtonSeparation);

                ButtonPanel.Left = VerticalBoundary;
                ButtonPanel.Top = ScrollButtonHeight + HorizontalBoundary;
                ButtonPanel.Width = numButtonLines * ButtonSize.Width + (numButtonLines - 1) * VerticalButtonSeparation;
                ButtonPanel.Height = ButtonBarPanel.Height - ((2 * ScrollButtonHeight) + (2 * HorizontalBoundary));

                LeftScrollButton.Top = 0;
                LeftScrollButton.Left = ButtonPanel.Left;
                LeftScrollButton.Width = ButtonPanel.Width;
                LeftScrollButton.Height = ScrollButtonHeight;
                RightScrollButton.Left = ButtonPanel.Left;
                RightScrollButton.Top = ButtonBarPanel.Height - ScrollButtonHeight;
                RightScrollButton.Width = ButtonPanel.Width;
                RightScrollButton.Height = ScrollButtonHeight;
            }
        }

        /// <summary>
        /// Lays out the lines as columns, where column i is index i in every line. It fits as many
        /// columns as the form width or height allows, starting at firstVisibleControl, and moves
        /// the window back when scrolled to the end with room to spare. Columns before the window
        /// are parked at negative offsets and hidden, the window is placed from 0 and shown, and
        /// the rest continue past the end, hidden. The scroll arrows are then enabled to match.
        /// </summary>
        private void Render()
        {
            int i = 0;
			
            // With no buttons on the panel, nothing is laid out and the arrow states are left as
            // they were.
            if (ButtonPanel.Controls.Count == 0)
                return;

            // The column count is the longest line. Shorter lines simply have no entry in their
            // last columns.
            buttonsPerLine = 0;
            for (i = 0; i < numButtonLines; i++)
            {
                if (ButtonLineArray[i].Count > buttonsPerLine)
                    buttonsPerLine = ButtonLineArray[i].Count;
            }

            if (ButtonBarPanel.Dock == DockStyle.Bottom || ButtonBarPanel.Dock == DockStyle.Top)
            {
                int w = 0;
                // Room reserved for both arrows whenever scrolling may be needed.
                int colWidth = LeftScrollButton.Width + RightScrollButton.Width;
                i = firstVisibleControl;
                lastVisibleControl = firstVisibleControl;
                for (; i < buttonsPerLine; i++)
                {
                    int thisCol = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        int thisWidth = 0;

                        if (i < ButtonLineArray[j].Count)
                        {
                            ButtonInfo buttonInfo = (ButtonInfo)((Button)ButtonLineArray[j][i]).Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                thisWidth = ButtonSize.Width;
                            }
                            else
                            {
                                thisWidth = ButtonSpacerWidth;
                            }
                        }
                        if (thisWidth > thisCol)
                            thisCol = thisWidth;
                    }
                    if (i != firstVisibleControl)
                        thisCol += HorizontalButtonSeparation;
                    // A column fits if the form width, minus two VerticalBoundary gaps, can hold
                    // it plus the room for the arrows. The arrows are skipped only when starting
                    // at 0 and testing the last column. Example: width 800 and boundary 4 leave
                    // 792 px; with 60 px buttons, a 2 px separation and 48 px of arrows, column 13
                    // needs 742 + 62 = 804 > 792, so 12 columns show.
                    if (((firstVisibleControl == 0) && (i == buttonsPerLine - 1)) ? (thisCol + w <= this.Width - 2 * VerticalBoundary) : (thisCol + w + colWidth <= this.Width - 2 * VerticalBoundary))
                    {
                        w += thisCol;
                        lastVisibleControl = i + 1;
                    }
                    else
                        break;
                }
                // When the window has reached the last column but does not start at 0, earlier
                // columns are pulled back in while they still fit with the arrows. Scrolling to
                // the end therefore fills the available space instead of leaving a gap.
                while ((firstVisibleControl > 0) && (lastVisibleControl == buttonsPerLine))
                {
                    int thisCol = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        int thisWidth = 0;
                        if (firstVisibleControl - 1 < ButtonLineArray[j].Count)
                        {
                            ButtonInfo buttonInfo = (ButtonInfo)((Button)ButtonLineArray[j][firstVisibleControl - 1]).Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                thisWidth = ButtonSize.Width;
                            }
                            else
                            {
                                thisWidth = ButtonSpacerWidth;
                            }
                        }
                        if (thisWidth > thisCol)
                            thisCol = thisWidth;
                    }
                    if (firstVisibleControl == 0)
                    {
                        if (thisCol + w <= this.Width + 2 * VerticalBoundary)
                        {
                            w += thisCol;
                            firstVisibleControl--;
                        }
                        else
                            break;
                    }
                    else
                    {
                        thisCol += HorizontalButtonSeparation;
                        if (thisCol + w + colWidth <= this.Width - 2 * VerticalBoundary)
                        {
                            w += thisCol;
                            firstVisibleControl--;
                        }
                        else
                            break;
                    }
                }

                // Running x offset per line, because spacers make the lines advance by different
                // amounts.
                int[] colPos = new int[numButtonLines];
                for (i = 0; i < numButtonLines; i++)
                    colPos[i] = 0;
                // Walks leftwards from the column just before the window. Each button is hidden
                // and placed a full step further to the left, so scrolling can shift it back into
                // view.
                for (i = firstVisibleControl - 1; i >= 0; i--)
                {
                    int thisRow = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        if (i < ButtonLineArray[j].Count)
                        {
                            Button but = (Button)ButtonLineArray[j][i];
                            but.Visible = false;
                            ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                colPos[j] -= ButtonSize.Width + VerticalButtonSeparation;
                            }
                            else
                            {
                                colPos[j] -= ButtonSpacerWidth + VerticalButtonSeparation;
                                but.Enabled = true;
                            }
                            but.Left = colPos[j];
                            but.Top = thisRow;
                        }
                        // Each line sits one button height plus separation below the previous one,
                        // whether or not it has an entry in this column.
                        thisRow += ButtonSize.Height + HorizontalButtonSeparation;
                    }
                }

                for (i = 0; i < numButtonLines; i++)
                    colPos[i] = 0;
                // The visible window starts at x = 0. Each line advances by its own item width
                // plus VerticalButtonSeparation.
                for (i = firstVisibleControl; i < lastVisibleControl; i++)
                {
                    int thisRow = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        if (i < ButtonLineArray[j].Count)
                        {
                            Button but = (Button)ButtonLineArray[j][i];
                            but.Visible = true;
                            but.Left = colPos[j];
                            but.Top = thisRow;
                            ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                colPos[j] += ButtonSize.Width + VerticalButtonSeparation;
                            }
                            else
                            {
                                colPos[j] += ButtonSpacerWidth + VerticalButtonSeparation;
                                but.Enabled = true;
                            }
                        }
                        thisRow += ButtonSize.Height + HorizontalButtonSeparation;
                    }
                }

                // Columns after the window keep the running offsets from the visible part and are
                // hidden, ready to be shifted left by the right arrow.
                for (i = lastVisibleControl; i < buttonsPerLine; i++)
                {
                    int thisRow = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        if (i < ButtonLineArray[j].Count)
                        {
                            Button but = (Button)ButtonLineArray[j][i];
                            but.Visible = false;
                            but.Left = colPos[j];
                            but.Top = thisRow;
                            ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                colPos[j] += ButtonSize.Width + VerticalButtonSeparation;
                            }
                            else
                            {
                                colPos[j] += ButtonSpacerWidth + VerticalButtonSeparation;
                                but.Enabled = true;
                            }
                        }
                        thisRow += ButtonSize.Height + HorizontalButtonSeparation;
                    }
                }
            }
            else
            {
                // Vertical bar: the same three-part layout, with heights in place of widths and
                // columns of lines side by side.
                int h = 0;
                int rowHeight = LeftScrollButton.Height + RightScrollButton.Height;
                i = firstVisibleControl;
                lastVisibleControl = firstVisibleControl;
                for (; i < buttonsPerLine; i++)
                {
                    int thisRow = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        int thisHeight = 0;

                        if (i < ButtonLineArray[j].Count)
                        {
                            ButtonInfo buttonInfo = (ButtonInfo)((Button)ButtonLineArray[j][i]).Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                thisHeight = ButtonSize.Height;
                            }
                            else
                            {
                                thisHeight = ButtonSpacerHeight;
                            }
                        }
                        if (thisHeight > thisRow)
                            thisRow = thisHeight;
                    }
                    if (i != firstVisibleControl)
                        thisRow += VerticalButtonSeparation;
                    // Same fit test against the form height minus two HorizontalBoundary gaps,
                    // with the arrows' heights reserved except for the last column when starting
                    // at 0.
                    if (((firstVisibleControl == 0) && (i == buttonsPerLine - 1)) ? (thisRow + h <= this.Height - 2 * HorizontalBoundary) : (thisRow + h + rowHeight <= this.Height - 2 * HorizontalBoundary))
                    {
                        h += thisRow;
                        lastVisibleControl = i + 1;
                    }
                    else
                        break;
                }
                // Pulls earlier rows back into view once the end has been reached, as in the
                // horizontal case.
                while ((firstVisibleControl > 0) && (lastVisibleControl == buttonsPerLine))
                {
                    int thisRow = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        int thisHeight = 0;
                        if (firstVisibleControl - 1 < ButtonLineArray[j].Count)
                        {
                            ButtonInfo buttonInfo = (ButtonInfo)((Button)ButtonLineArray[j][firstVisibleControl - 1]).Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                thisHeight = ButtonSize.Height;
                            }
                            else
                            {
                                thisHeight = ButtonSpacerHeight;
                            }
                        }
                        if (thisHeight > thisRow)
                            thisRow = thisHeight;
                    }
                    if (firstVisibleControl == 0)
                    {
                        if (thisRow + h <= this.Height - 2 * HorizontalBoundary)
                        {
                            h += thisRow;
                            firstVisibleControl--;
                        }
                        else
                            break;
                    }
                    else
                    {
                        thisRow += VerticalButtonSeparation;
                        if (thisRow + h + rowHeight <= this.Height - 2 * HorizontalBoundary)
                        {
                            h += thisRow;
                            firstVisibleControl--;
                        }
                        else
                            break;
                    }
                }

                // Running y offset per line for the vertical layout.
                int[] rowPos = new int[numButtonLines];
                for (i = 0; i < numButtonLines; i++)
                    rowPos[i] = 0;
                for (i = firstVisibleControl - 1; i >= 0; i--)
                {
                    int thisCol = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        if (i < ButtonLineArray[j].Count)
                        {
                            Button but = (Button)ButtonLineArray[j][i];
                            but.Visible = false;
                            ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                rowPos[j] -= ButtonSize.Height + HorizontalButtonSeparation;
                            }
                            else
                            {
                                rowPos[j] -= ButtonSpacerHeight + HorizontalButtonSeparation;
                                but.Enabled = false;
                            }
                            but.Left = thisCol;
                            but.Top = rowPos[j];
                        }
                        thisCol += ButtonSize.Width + VerticalButtonSeparation;
                    }
                }

                for (i = 0; i < numButtonLines; i++)
                    rowPos[i] = 0;
                for (i = firstVisibleControl; i < lastVisibleControl; i++)
                {
                    int thisCol = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        if (i < ButtonLineArray[j].Count)
                        {
                            Button but = (Button)ButtonLineArray[j][i];
                            but.Visible = true;
                            but.Left = thisCol;
                            but.Top = rowPos[j];
                            ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                rowPos[j] += ButtonSize.Height + HorizontalButtonSeparation;
                            }
                            else
                            {
                                rowPos[j] += ButtonSpacerHeight + HorizontalButtonSeparation;
                                but.Enabled = true;
                            }
                        }
                        thisCol += ButtonSize.Width + VerticalButtonSeparation;
                    }
                }

                for (i = lastVisibleControl; i < buttonsPerLine; i++)
                {
                    int thisCol = 0;
                    for (int j = 0; j < numButtonLines; j++)
                    {
                        if (i < ButtonLineArray[j].Count)
                        {
                            Button but = (Button)ButtonLineArray[j][i];
                            but.Visible = false;
                            but.Left = thisCol;
                            but.Top = rowPos[j];
                            ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                            if (buttonInfo.Type == ControlTypes.ButtonType)
                            {
                                rowPos[j] += ButtonSize.Height + HorizontalButtonSeparation;
                            }
                            else
                            {
                                rowPos[j] += ButtonSpacerHeight + HorizontalButtonSeparation;
                                but.Enabled = false;
                            }
                        }
                        thisCol += ButtonSize.Width + VerticalButtonSeparation;
                    }
                }
            }

            // The left or up arrow works only when columns are hidden before the window, and the
            // right or down arrow only when some remain after it.
            if (firstVisibleControl == 0)
                LeftScrollButton.Enabled = false;
            else
                LeftScrollButton.Enabled = true;
            if (lastVisibleControl == buttonsPerLine)
                RightScrollButton.Enabled = false;
            else
                RightScrollButton.Enabled = true;
            // The arrows are owner-drawn, so they are repainted to pick up the new enabled state
            // and colour.
            LeftScrollButton.Invalidate();
            RightScrollButton.Invalidate();
        }

        /// <summary>
        /// Resizes the template buttons on every tab to the current ButtonSize and spacer size for
        /// the docking side, then flows them again in rows with 4 px gaps.
        /// </summary>
        private void RenderAvailableButtons()
        {
            foreach(TabPage page in AvailButtonsTab.TabPages)
            {
                int left = 0;
                int top = 0;
                foreach(Button butt in page.Controls)
                {
                    ButtonInfo buttonInfo = (ButtonInfo)butt.Tag;

                    if (buttonInfo.Type == ControlTypes.ButtonType)
                    {
                        butt.Width = ButtonSize.Width;
                        butt.Height = ButtonSize.Height;
                    }
                    else if (Docking == DockStyle.Bottom || Docking == DockStyle.Top)
                    {
                        butt.Width = ButtonSpacerWidth;
                        butt.Height = ButtonSize.Height;
                    }
                    else
                    {
                        butt.Width = ButtonSize.Width;
                        butt.Height = ButtonSpacerHeight;
                    }

                    // The left != 0 guard lets an item wider than the page sit alone at the start
                    // of a row instead of wrapping forever. Example: a 60 px button at left 128 on
                    // a 170 px page wraps because 188 > 170.
                    if (left + butt.Width > page.Width && left != 0)
                    {
                        left = 0;
                        top += ButtonSize.Height + 4;
                    }

                    butt.Left = left;
                    butt.Top = top;
                    left += butt.Width + 4;
                }
            }
        }

        /// <summary>
        /// Builds a new bar button from the selected template's ButtonInfo, so selectedButton must
        /// be a template when this runs. It is inserted on the line and at the position chosen in
        /// the property page, becomes the selection, and the lines are re-sorted and redrawn. The
        /// new button is put on ButtonPanel even when Hidden is true.
        /// </summary>
        private void AddButtonToButtonBar()
        {
            Button butt = new Button();
            ButtonInfo butInf = new ButtonInfo((ButtonInfo)selectedButton.Tag);
            // Hidden is true only when filtering is on and the template's control is not
            // CurrentControl.
            butInf.Hidden = (ShowAllControlsButtons || (butInf.ControlID == CurrentControl)) ? false : true;
            butt.Tag = butInf;
            butt.Name = butInf.ID.ToString();
            if (butInf.Text != null)
                butt.Text = LanguageStrings.Translate(butInf.Text);
            if (butInf.Image != null)
                butt.Image = butInf.Image;

            if ((butInf.Text != null) && (butInf.Image != null))
            {
                butt.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                butt.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            }

            if (butInf.ToolTip != null)
                toolTip.SetToolTip(butt, LanguageStrings.Translate(butInf.ToolTip));

            butt.Tag = butInf;
            // New buttons take the default colours passed to InitializeButtonsAndImages, while
            // loaded buttons keep the colours of their originals.
            butt.BackColor = DefaultButtonBackColor;
            butt.ForeColor = DefaultButtonForeColor;
            butt.Visible = false;

            // A spacer on a horizontal bar takes the spacer width. Everything else, including a
            // spacer on a vertical bar, keeps the button width.
            if (butInf.Type == ControlTypes.SpacerType 
                && (ButtonBarPanel.Dock == DockStyle.Bottom || ButtonBarPanel.Dock == DockStyle.Top))
                butt.Width = ButtonSpacerWidth;
            else
                butt.Width = ButtonSize.Width;

            if (butInf.Type == ControlTypes.SpacerType
                && (ButtonBarPanel.Dock == DockStyle.Left || ButtonBarPanel.Dock == DockStyle.Right))
                butt.Height = ButtonSpacerHeight;
            else
                butt.Height = ButtonSize.Height;

            butt.Click += new EventHandler(but_Click);

            butInf.Line = ((int)LineUpDown.Value) - 1;
            // Raising Maximum to Count + 1 allows an append after the last button. If the chosen
            // Value is above the new Maximum, NumericUpDown clamps it first.
            PositionUpDown.Maximum = ButtonLineArray[butInf.Line].Count + 1;
            butInf.Position = ((int)PositionUpDown.Value) - 1;
            // Makes room for the insert: every button at or after the target is pushed back one.
            // Example: positions A0 B1 C2 with target Position control 2 (index 1) become A0 B2
            // C3, and the new button takes 1.
            for (int i = 0; i < ButtonLineArray[butInf.Line].Count; i++)
            {
                Button b = (Button)ButtonLineArray[butInf.Line][i];
                ButtonInfo bi = (ButtonInfo)b.Tag;
                if (bi.Position >= butInf.Position)
                    bi.Position = bi.Position + 1;
            }

            ButtonArray.Add(butt);
            ButtonLineArray[butInf.Line].Add(butt);
            ButtonPanel.Controls.Add(butt);
            selectedButton = butt;

            // Runs the bar-button click path now. It switches the page to edit mode for the new
            // button, sets the Position control's Maximum to the grown line count, and sets its
            // Value to the new position.
            but_Click(butt, new EventArgs());

            // The new button was appended at the end, so both lists are sorted to move it to its
            // Position.
            ButtonArray.Sort(buttonComparer);
            ButtonLineArray[butInf.Line].Sort(buttonComparer);
            Render();
        }

        /// <summary>
        /// Sizes the bar before anything reads its dimensions. Setting Dock to None and back makes
        /// the parent re-apply docking with the new size, which also raises the bar's Resize
        /// handler. The property page stays disabled until a button is clicked.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            SetButtonBarSize();
            DockStyle dock = ButtonBarPanel.Dock;
            ButtonBarPanel.Dock = DockStyle.None;
            ButtonBarPanel.Dock = dock;

            ButtonPropertiesPanel.Enabled = false;

            // The item order fixes the index that the form-opening button stores after the "|" in
            // its UserData (0 to 3).
            this.cboFormType.Items.Add(LanguageStrings.Translate("Modal Form<4782>"));
            this.cboFormType.Items.Add(LanguageStrings.Translate("Modeless Form<4783>"));
            this.cboFormType.Items.Add(LanguageStrings.Translate("Replace< 4784>"));
            this.cboFormType.Items.Add(LanguageStrings.Translate("Tab Page<4785>"));

            // Runs after SetButtonBarSize because it reads the bar's final Height or Width.
            InitialControlSize();

            // Without a form selector, the form picker button cannot be used.
            if (SelectForm == null)
            {
                cmdFormTree.Enabled = false;
            }
        }

        /// <summary>
        /// Owner-draws the left or up arrow: a button frame (pushed, normal or inactive), then a
        /// filled triangle. The triangle uses the fore colour when enabled and the inactive-caption
        /// colour when not, and a focus rectangle inset 4 px is drawn when the button has focus.
        /// </summary>
        private void ScrollLeftButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Button button = (Button)sender;
            Graphics g = e.Graphics;

            ButtonState buttonDraw;
            if (button == GetChildAtPoint(PointToClient(Control.MousePosition)) && button.Capture)
            {
                buttonDraw = ButtonState.Pushed;
            }
            else
            {
                buttonDraw = ButtonState.Normal;
            }
            if (button.Enabled == false)
            {
                buttonDraw = ButtonState.Inactive;
            }
            ControlPaint.DrawButton(g, 0, 0, button.Width, button.Height, buttonDraw);
            GraphicsState gs = g.Save();
            Brush brush;
            if (button.Enabled == true)
            {
                brush = new SolidBrush(button.ForeColor);
            }
            else
            {
                brush = new SolidBrush(SystemColors.InactiveCaption);
            }
            if (ButtonBarPanel.Dock == DockStyle.Bottom || ButtonBarPanel.Dock == DockStyle.Top)
            {
                // The points (w,0), (0,h/2), (w,h) form a triangle pointing left on a horizontal
                // bar.
                g.FillPolygon(brush,new Point[] { new Point(button.Width, 0), new Point(0, button.Height / 2), new Point(button.Width, button.Height) });
            }
            else
            {
                // The points (0,h), (w/2,0), (w,h) form a triangle pointing up on a vertical bar.
                g.FillPolygon(brush, new Point[] { new Point(0, button.Height), new Point(button.Width / 2, 0), new Point(button.Width, button.Height) });
            }
            if (button.Focused)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(4, 4, button.Width - 8, button.Height - 8));
            }
            // The brush is created per paint and disposed here. The graphics state saved above is
            // restored afterwards.
            brush.Dispose();
            g.Restore(gs);
        }

        /// <summary>
        /// Owner-draws the right or down arrow. The frame is drawn pushed or normal, and the arrow
        /// colour still follows Enabled.
        /// </summary>
        private void ScrollRightButton_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            Button button = (Button)sender;
            Graphics g = e.Graphics;
            ControlPaint.DrawButton(g, 0, 0, button.Width, button.Height, (button == GetChildAtPoint(PointToClient(Control.MousePosition)) && button.Capture ? ButtonState.Pushed : ButtonState.Normal));
            GraphicsState gs = g.Save();
            Brush brush;
            if (button.Enabled == true)
            {
                brush = new SolidBrush(button.ForeColor);
            }
            else
            {
                brush = new SolidBrush(SystemColors.InactiveCaption);
            }
            if (ButtonBarPanel.Dock == DockStyle.Bottom || ButtonBarPanel.Dock == DockStyle.Top)
            {
                // The points (0,0), (w,h/2), (0,h) point right, and the vertical case (0,0),
                // (w/2,h), (w,0) points down.
                g.FillPolygon(brush,new Point[] { new Point(0, 0), new Point(button.Width, button.Height / 2), new Point(0, button.Height) });
            }
            else
            {
                g.FillPolygon(brush, new Point[] { new Point(0, 0), new Point(button.Width / 2, button.Height), new Point(button.Width, 0) });
            }
            if (button.Focused)
            {
                ControlPaint.DrawFocusRectangle(g, new Rectangle(4, 4, button.Width - 8, button.Height - 8));
            }
            brush.Dispose();
            g.Restore(gs);
        }

#region Event Handlers
        /// <summary>
        /// Loads a clicked bar button into the property page and unlocks its fields for editing.
        /// Normal buttons expose every field, while spacers have theirs cleared and disabled. The
        /// Add button is disabled and Remove enabled, because the selection is already on the bar.
        /// </summary>
        private void but_Click(object sender, System.EventArgs e)
        {
            Button but = (Button)sender;
            ButtonInfo butInf = (ButtonInfo)but.Tag;

            // Line is set first. The Position value is reset to 1 when it exceeds the line's
            // count, so lowering Maximum to Count never clamps against a stale value. A bar button
            // can then only be moved among existing slots 1..Count.
            LineUpDown.Value = butInf.Line + 1;
            if (PositionUpDown.Value > ButtonLineArray[butInf.Line].Count)
                PositionUpDown.Value = 1;
            PositionUpDown.Maximum = ButtonLineArray[butInf.Line].Count;
            PositionUpDown.Value = butInf.Position + 1;

            selectedButton = but;
            SetupButtonPropertiesPage(butInf);

            // UserData is split into "form|type". With fewer than two parts the page shows an
            // empty form and type 0, and a type that is not a number falls back to 0.
            // selectedButton is already set, so these assignments fire txtForm_TextChanged and
            // cboFormType_SelectedIndexChanged, which write the UserData back in "form|type" form.
            // Any parts after the second are dropped.
            if (butInf.ID == OPEN_FORM_BUTTON)
            {
                if (butInf.UserData != null)
                {
                    string [] spl = ((string) butInf.UserData).Split('|');
                    if (spl.Length < 2)
                    {
                        this.txtForm.Text = "";
                        this.cboFormType.SelectedIndex = 0;
                    }
                    else
                    {
                        this.txtForm.Text = spl[0];
                        try
                        {
                            this.cboFormType.SelectedIndex = Convert.ToInt32(spl[1]);
                        }
                        catch
                        {
                            this.cboFormType.SelectedIndex = 0;
                        }
                    }
                }
                // When the selector allows choosing how a form opens, the type combo is shown and
                // the form text is read-only, so it can only be picked through the tree button.
                // Otherwise the type is hidden and the text can be typed.
                if (this.SelectForm != null)
                {
                    if (SelectForm.AllowOpenTypeSelection == true)
                    {
                        this.lblFormType.Visible = true;
                        this.cboFormType.Visible = true;
                        this.txtForm.ReadOnly = true;
                    }
                    else
                    {
                        this.lblFormType.Visible = false;
                        this.cboFormType.Visible = false;
                        this.txtForm.ReadOnly = false;
                    }
                }
            }

            ButtonPropertiesPanel.Enabled = true;
            IDUpDown.ReadOnly = false;
            PositionUpDown.Enabled = true;
            ExecutionLevelUpDown.Enabled = true;
            TextTextBox.ReadOnly = false;
            TooltipTextBox.ReadOnly = false;
            UserDataTextBox.ReadOnly = false;
            ControlIDTextBox.Text = butInf.ControlID;

            if (butInf.Type == ControlTypes.ButtonType)
            {
                IDUpDown.Value = butInf.ID;
                IDUpDown.Enabled = true;
                IDLabel.Enabled = true;

                ExecutionLevelUpDown.Value = butInf.ExecutionLevel;
                ExecutionLevelLabel.Enabled = true;
                ExecutionLevelUpDown.Enabled = true;

                TextTextBox.Text = (butInf.Text);
                TextTextBox.Enabled = true;
                TextLabel.Enabled = true;
                cmdTextKeybrd.Enabled = true;

                TooltipTextBox.Text = (butInf.ToolTip);
                TooltipTextBox.Enabled = true;
                ToolTipLabel.Enabled = true;
                cmdToolTipKeybrd.Enabled = true;

                UserDataTextBox.Text = ((string)butInf.UserData);
                UserDataTextBox.Enabled = true;
                UserDataLabel.Enabled = true;
                cmdUserDataKeybrd.Enabled = true;

                this.lblForm.Enabled = true;
                this.txtForm.Enabled = true;
                this.cmdFormTree.Enabled = true;
                this.lblFormType.Enabled = true;
                this.cboFormType.Enabled = true;

                ImagePictureBox.Image = butInf.Image;
                ImagePictureBox.Enabled = true;
                ImageLabel.Enabled = true;
                ImageNameComboBox.Enabled = true;

                // FindString returns the first item that starts with the name, or -1. Changing
                // SelectedIndex also runs ImageNameComboBox_SelectedIndexChanged against this
                // button.
                if (butInf.ImageName != null)
                {
                    ImageNameComboBox.SelectedIndex = ImageNameComboBox.FindString(butInf.ImageName);
                }
                else
                {
                    ImageNameComboBox.SelectedIndex = -1;
                }

                if (PersistImage != null)
                    AddImageButton.Enabled = true;
                else
                    AddImageButton.Enabled = false;
            }
            else
            {
                IDUpDown.Value = 0;
                IDUpDown.Enabled = false;
                IDLabel.Enabled = false;

                ExecutionLevelUpDown.Value = 0;
                ExecutionLevelLabel.Enabled = false;
                ExecutionLevelUpDown.Enabled = false;

                TextTextBox.Text = ("");
                TextTextBox.Enabled = false;
                TextLabel.Enabled = false;
                cmdTextKeybrd.Enabled = false;

                TooltipTextBox.Text = ("");
                TooltipTextBox.Enabled = false;
                ToolTipLabel.Enabled = false;
                cmdToolTipKeybrd.Enabled = false;

                UserDataTextBox.Text = ("");
                UserDataTextBox.Enabled = false;
                UserDataLabel.Enabled = false;
                cmdUserDataKeybrd.Enabled = false;

                this.lblForm.Enabled = false;
                this.txtForm.Enabled = false;
                this.cmdFormTree.Enabled = false;
                this.lblFormType.Enabled = false;
                this.cboFormType.Enabled = false;

                ImagePictureBox.Image = null;
                ImagePictureBox.Enabled = false;
                ImageNameComboBox.Enabled = false;
                AddImageButton.Enabled = false;
                ImageLabel.Enabled = false;
                ImageNameComboBox.Enabled = false;

                if (butInf.ImageName != null)
                {
                    Object o = ImageNames[butInf.ImageName];
                    if (o != null)
                    {
                        ImageNameComboBox.SelectedIndex = Convert.ToInt32(o);
                    }
                    else
                    {
                        ImageNameComboBox.SelectedIndex = -1;
                    }
                }

                if (PersistImage != null)
                    AddImageButton.Enabled = true;
            }
            // A bar button is selected, so it can be removed but not added again.
            AddButton.Enabled = false;
            RemoveButton.Enabled = true;
        }

        private void AvailButtons_Click(object sender, EventArgs e)
        {
            Button but = (Button)sender;
            ButtonInfo butInf = (ButtonInfo)but.Tag;

            if (selectedButton == but)
            {
                if ((DateTime.Now - lastAvailButtonClickTime).TotalMilliseconds <= SystemInformation.DoubleClickTime)
                    AddButtonToButtonBar();
                else
                    lastAvailButtonClickTime = DateTime.Now;
                // A repeated click never re-runs the page setup below, whether or not it added the
                // button.
                return;
            }
            lastAvailButtonClickTime = DateTime.Now;


            SetupButtonPropertiesPage(butInf);
            // The selection is cleared before the form text and type are reset, so their change
            // handlers, which write UserData into selectedButton's Tag, do nothing during the
            // reset.
            selectedButton = null;
            this.txtForm.Text = "";
            this.cboFormType.SelectedIndex = -1;

            selectedButton = but;
            ButtonPropertiesPanel.Enabled = true;
            IDUpDown.ReadOnly = false;
            LineUpDown.Value = 1;
            // Maximum is raised before Value so that Count + 1, the append slot, is accepted.
            PositionUpDown.Maximum = ButtonLineArray[0].Count + 1;
            PositionUpDown.Value = ButtonLineArray[0].Count + 1;

            ExecutionLevelUpDown.Enabled = true;
            TextTextBox.ReadOnly = false;
            TooltipTextBox.ReadOnly = false;
            UserDataTextBox.ReadOnly = false;
            ControlIDTextBox.Text = butInf.ControlID;

            // Template values are displayed but disabled. Editing starts only after the template
            // has been added to the bar.
            if (butInf.Type == ControlTypes.ButtonType)
            {
                IDUpDown.Value = butInf.ID;
                IDUpDown.Enabled = false;
                IDLabel.Enabled = false;

                ExecutionLevelUpDown.Value = butInf.ExecutionLevel;
                ExecutionLevelLabel.Enabled = false;
                ExecutionLevelUpDown.Enabled = false;

                TextTextBox.Text = (butInf.Text);
                TextTextBox.Enabled = false;
                TextLabel.Enabled = false;
                cmdTextKeybrd.Enabled = false;

                TooltipTextBox.Text = (butInf.ToolTip);
                TooltipTextBox.Enabled = false;
                ToolTipLabel.Enabled = false;
                cmdToolTipKeybrd.Enabled = false;

                UserDataTextBox.Text = ((string)butInf.UserData);
                UserDataTextBox.Enabled = false;
                UserDataLabel.Enabled = false;
                cmdUserDataKeybrd.Enabled = false;

                this.lblForm.Enabled = false;
                this.txtForm.Enabled = false;
                this.cmdFormTree.Enabled = false;
                this.lblFormType.Enabled = false;
                this.cboFormType.Enabled = false;

                ImagePictureBox.Image = butInf.Image;
                ImagePictureBox.Enabled = false;
                ImageLabel.Enabled = false;
                ImageNameComboBox.Enabled = false;

                if (butInf.ImageName != null)
                {
                    ImageNameComboBox.SelectedIndex = ImageNameComboBox.FindString(butInf.ImageName);
                }
                else
                {
                    ImageNameComboBox.SelectedIndex = -1;
                }

                if (PersistImage != null)
                    AddImageButton.Enabled = true;
                else
                    AddImageButton.Enabled = false;
            }
            else
            {
                IDUpDown.Value = 0;
                IDUpDown.Enabled = false;
                IDLabel.Enabled = false;

                ExecutionLevelUpDown.Value = 0;
                ExecutionLevelLabel.Enabled = false;
                ExecutionLevelUpDown.Enabled = false;

                TextTextBox.Text = ("");
                TextTextBox.Enabled = false;
                TextLabel.Enabled = false;
                cmdTextKeybrd.Enabled = false;

                TooltipTextBox.Text = ("");
                TooltipTextBox.Enabled = false;
                ToolTipLabel.Enabled = false;
                cmdToolTipKeybrd.Enabled = false;

                UserDataTextBox.Text = ("");
                UserDataTextBox.Enabled = false;
                UserDataLabel.Enabled = false;
                cmdUserDataKeybrd.Enabled = false;

                ImagePictureBox.Image = null;
                ImagePictureBox.Enabled = false;
                ImageNameComboBox.Enabled = false;
                AddImageButton.Enabled = false;
                ImageLabel.Enabled = false;
                ImageNameComboBox.Enabled = false;

                if (butInf.ImageName != null)
                {
                    Object o = ImageNames[butInf.ImageName];
                    if (o != null)
                    {
                        ImageNameComboBox.SelectedIndex = Convert.ToInt32(o);
                    }
                    else
                    {
                        ImageNameComboBox.SelectedIndex = -1;
                    }
                }

                if (PersistImage != null)
                    AddImageButton.Enabled = true;
            }
            // Whichever kind of template was clicked, its image cannot be changed before it is
            // added, and Add is offered instead of Remove.
            ImageNameComboBox.Enabled = false;
            AddImageButton.Enabled = false;
            AddButton.Enabled = true;
            RemoveButton.Enabled = false;
        }

        /// <summary>
        /// The ID is written back only when focus leaves the box.
        /// </summary>
        private void IDUpDown_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.ID = (int)IDUpDown.Value;
            }
        }

        /// <summary>
        /// Moves the selected bar button to the line chosen when focus leaves the Line box. It is
        /// removed from its old line, the gap there is closed, it is appended at the end of the new
        /// line, and the Position box is updated before Render. Example: moving B out of A0 B1 C2
        /// leaves A0 C1, and onto a line of 3 buttons it becomes position 3 (shown as 4).
        /// </summary>
        private void LineUpDown_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                if (LineUpDown.Value - 1 != info.Line)
                {
                    if (info.Line != -1)
                    {
                        // Closes the gap: every button after the removed one moves up one
                        // position.
                        ButtonLineArray[info.Line].Remove(selectedButton);
                        for (int i = 0; i < ButtonLineArray[info.Line].Count; i++)
                        {
                            Button b = (Button)ButtonLineArray[info.Line][i];
                            ButtonInfo bi = (ButtonInfo)b.Tag;
                            if (bi.Position > info.Position)
                                bi.Position = bi.Position - 1;
                        }
                        info.Line = (int)LineUpDown.Value - 1;
                        PositionUpDown.Maximum = ButtonLineArray[info.Line].Count + 1;
                        info.Position = ButtonLineArray[info.Line].Count;
                        PositionUpDown.Value = info.Position + 1;
                        // Appending keeps the new line in order without a sort, because the moved
                        // button takes the highest position there.
                        ButtonLineArray[info.Line].Add(selectedButton);

                        Render();
                    }
                    else
                    {
                        // For a template (Line -1), only the Position range is updated, to allow
                        // appending to the chosen line. Nothing moves until it is added.
                        if (PositionUpDown.Value > ButtonLineArray[(int)LineUpDown.Value - 1].Count)
                            PositionUpDown.Value = 1;
                        PositionUpDown.Maximum = ButtonLineArray[(int)LineUpDown.Value - 1].Count + 1;
                        PositionUpDown.Value = ButtonLineArray[(int)LineUpDown.Value - 1].Count + 1;
                    }
                    // ButtonArray is re-sorted because the moved button's Line changed.
                    ButtonArray.Sort(buttonComparer);
                }
            }
        }

        /// <summary>
        /// Clamps the Line value to 1..Maximum when it is validated.
        /// </summary>
        private void LineUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (LineUpDown.Value < 1)
                LineUpDown.Value = 1;
            else if (LineUpDown.Value > LineUpDown.Maximum)
                LineUpDown.Value = LineUpDown.Maximum;
        }

        /// <summary>
        /// A bar button may only move among existing slots, so Maximum drops to its line's count.
        /// Templates keep Count + 1 so that appending is still possible.
        /// </summary>
        private void PositionUpDown_Enter(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                if (info.Line != -1)
                    PositionUpDown.Maximum = ButtonLineArray[info.Line].Count;
            }
        }

        /// <summary>
        /// Clamps the Position value to 1..Maximum when it is validated.
        /// </summary>
        private void PositionUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (PositionUpDown.Value < 1)
                PositionUpDown.Value = 1;
            else if (PositionUpDown.Value > PositionUpDown.Maximum)
                PositionUpDown.Value = PositionUpDown.Maximum;
        }

        /// <summary>
        /// Moves the selected bar button within its line to the position entered, shifting the
        /// buttons between the old and new slots by one. The line and ButtonArray are then sorted
        /// back into Position order and redrawn. Templates (Line -1) are skipped, because their
        /// position is only read when they are added.
        /// </summary>
        private void PositionUpDown_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                if (info.Line != -1)
                {
                    int newPos = (int)PositionUpDown.Value - 1;
                    int oldPos = info.Position;
                    // Setting -1 keeps the moved button itself out of both shift ranges below,
                    // since -1 is never inside [newPos, oldPos) or (oldPos, newPos].
                    info.Position = -1;

                    foreach (Button but in ButtonLineArray[info.Line])
                    {
                        ButtonInfo butInfo = (ButtonInfo)but.Tag;
                        // Example: with A0 B1 C2 D3, moving D to index 1 shifts B and C to 2 and
                        // 3, giving A0 D1 B2 C3. Moving A to index 2 instead shifts B and C down,
                        // giving B0 C1 A2.
                        if (oldPos > newPos)
                        {
                            if (butInfo.Position >= newPos && butInfo.Position < oldPos)
                                butInfo.Position = butInfo.Position + 1;
                        }
                        else
                        {
                            if (butInfo.Position > oldPos && butInfo.Position <= newPos)
                                butInfo.Position = butInfo.Position - 1;
                        }
                    }
                    info.Position = newPos;

                    ButtonLineArray[info.Line].Sort(buttonComparer);
                    ButtonArray.Sort(buttonComparer);

                    Render();
                }
            }
        }

        /// <summary>
        /// The execution level is written back on leave. It is later compared with the user's level
        /// in SetupButtons.
        /// </summary>
        private void ExecutionLevelUpDown_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.ExecutionLevel = (int)ExecutionLevelUpDown.Value;
            }
        }

        /// <summary>
        /// Stores the raw text in the ButtonInfo and shows the translated text on the button. With
        /// no image, the text is centred. With an image and non-empty text, the text goes below a
        /// centred image. With an image and empty text, the alignment is left unchanged.
        /// </summary>
        private void TextTextBox_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.Text = TextTextBox.Text;
                selectedButton.Text = LanguageStrings.Translate(TextTextBox.Text);
                if (info.Image == null)
                {
                    selectedButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                }
                else
                {
                    if ((info.Text != null) && (info.Text != ""))
                    {
                        selectedButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                        selectedButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    }
                }
            }
        }

        /// <summary>
        /// Stores the raw tooltip and shows its translation.
        /// </summary>
        private void TooltipTextBox_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.ToolTip = TooltipTextBox.Text;
                toolTip.SetToolTip(selectedButton, LanguageStrings.Translate(TooltipTextBox.Text));
            }
        }

        /// <summary>
        /// For the form-opening button this box is hidden, and its UserData is composed by the
        /// txtForm and cboFormType handlers instead.
        /// </summary>
        private void UserDataTextBox_Leave(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.UserData = UserDataTextBox.Text;
            }
        }

        /// <summary>
        /// Applies the chosen image to the selection. The empty entry clears the image and sets
        /// ImageName to an empty string. A registered name is taken from ImageList. Any other name
        /// is loaded through PersistImage and then registered so later lookups hit ImageList. If
        /// the load returns null, or nothing is selected, only the alignment below is re-applied.
        /// </summary>
        private void ImageNameComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                if (ImageNameComboBox.SelectedIndex != -1 &&
                    ImageNameComboBox.SelectedItem.ToString() == "")
                {
                    ImagePictureBox.Image = null;
                    info.Image = null;
                    info.ImageName = "";
                    selectedButton.Image = null;
                }
                else if (ImageNameComboBox.SelectedIndex != -1)
                {
                    object o = ImageNames[ImageNameComboBox.SelectedItem.ToString()];
                    if (o != null)
                    {
                        int id = Convert.ToInt32(o);
                        ImagePictureBox.Image = ImageList.Images[id];
                        info.Image = ImageList.Images[id];
                        info.ImageName = ImageNameComboBox.SelectedItem.ToString();
                        selectedButton.Image = ImageList.Images[id];
                    }
                    else if (PersistImage != null)
                    {
                        Image image = PersistImage.LoadImage(ImageNameComboBox.SelectedItem.ToString());
                        if (image != null)
                        {
                            ImagePictureBox.Image = image;
                            info.Image = image;
                            info.ImageName = ImageNameComboBox.SelectedItem.ToString();
                            selectedButton.Image = image;
                            // The new index is the count before the Add. Example: with 5 images,
                            // the name maps to 5 and the image lands at index 5. Hashtable.Add
                            // throws if the name is already a key.
                            ImageNames.Add(ImageNameComboBox.SelectedItem.ToString(), ImageList.Images.Count);
                            ImageList.Images.Add(image);
                        }
                    }
                }
                // Same alignment rule as TextTextBox_Leave, now driven by whether an image is set.
                if (info.Image == null)
                {
                    selectedButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                }
                else
                {
                    if ((info.Text != null) && (info.Text != ""))
                    {
                        selectedButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                        selectedButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    }
                }
            }
        }

        /// <summary>
        /// The entry that sets a column's width, taken from the lines as Render lays them out: a
        /// button if any line holds one in that column, else a spacer.
        /// </summary>
        private ButtonInfo ColumnInfo(int column)
        {
            ButtonInfo columnInfo = null;
            foreach (ArrayList line in ButtonLineArray)
            {
                if (column < line.Count && (columnInfo == null || columnInfo.Type == ControlTypes.SpacerType))
                    columnInfo = (ButtonInfo)((Button)line[column]).Tag;
            }
            // Null when no line has an entry at that column.
            return columnInfo;
        }

        /// <summary>
        /// Scrolls back one column without a full Render. Every panel button is shifted right (or
        /// down) by the size of the column coming into view, and each is shown only if it then lies
        /// entirely inside the panel. It relies on firstVisibleControl &gt; 0, which Render
        /// guarantees by disabling this arrow at 0.
        /// </summary>
        private void ScrollLeftButton_Click(object sender, EventArgs e)
        {
            int i;
            if (ButtonBarPanel.Dock == DockStyle.Bottom || ButtonBarPanel.Dock == DockStyle.Top)
            {
                ButtonInfo buttonInfo = ColumnInfo(firstVisibleControl - 1);
                if (buttonInfo.Type == ControlTypes.ButtonType)
                {
                    i = ButtonSize.Width + HorizontalButtonSeparation;
                }
                else
                {
                    i = ButtonSpacerWidth + HorizontalButtonSeparation;
                }

                foreach(Control con in ButtonPanel.Controls)
                {
                    Button button = (Button)con;
                    button.Left = button.Left + i;

                    // Example: with a 752 px panel, a 60 px button shifted to left 700 is hidden
                    // because 760 > 752, and one at 640 is shown.
                    if (button.Left >= 0 && button.Left + button.Width <= ButtonPanel.Width)
                    {
                        button.Visible = true;
                    }
                    else 
                    {
                        button.Visible = false;
                    }
                }
            }
            else
            {
                ButtonInfo buttonInfo = ColumnInfo(firstVisibleControl - 1);
                if (buttonInfo.Type == ControlTypes.ButtonType)
                {
                    i = ButtonSize.Height + VerticalButtonSeparation;
                }
                else
                {
                    i = ButtonSpacerHeight + VerticalButtonSeparation;
                }

                foreach (Control con in ButtonPanel.Controls)
                {
                    Button button = (Button)con;
                    button.Top = button.Top + i;

                    if (button.Top >= 0 && button.Top + button.Height <= ButtonPanel.Height)
                    {
                        button.Visible = true;
                    }
                    else 
                    {
                        button.Visible = false;
                    }
                }
            }
            // The window moves by one column at both ends, so its width stays the same.
            firstVisibleControl--;
            lastVisibleControl--;
            if (firstVisibleControl == 0)
                LeftScrollButton.Enabled = false;
            RightScrollButton.Enabled = true;
            LeftScrollButton.Invalidate();
        }

        /// <summary>
        /// Scrolls forward one column. Every panel button is shifted left (or up) by the size of
        /// the column leaving view, at index firstVisibleControl, and visibility is re-checked
        /// against the panel bounds.
        /// </summary>
        private void ScrollRightButton_Click(object sender, EventArgs e)
        {
            int i;
            if (ButtonBarPanel.Dock == DockStyle.Bottom || ButtonBarPanel.Dock == DockStyle.Top)
            {
                ButtonInfo buttonInfo = ColumnInfo(firstVisibleControl);
                if (buttonInfo.Type == ControlTypes.ButtonType)
                {
                    i = ButtonSize.Width + HorizontalButtonSeparation;
                }
                else
                {
                    i = ButtonSpacerWidth + HorizontalButtonSeparation;
                }

                foreach(Control con in ButtonPanel.Controls)
                {
                    Button button = (Button)con;
                    button.Left = button.Left - i;

                    if (button.Left >= 0 && button.Left + button.Width <= ButtonPanel.Width)
                    {
                        button.Visible = true;
                    }
                    else 
                    {
                        button.Visible = false;
                    }
                }
            }
            else
            {
                ButtonInfo buttonInfo = ColumnInfo(firstVisibleControl);
                if (buttonInfo.Type == ControlTypes.ButtonType)
                {
                    i = ButtonSize.Height + VerticalButtonSeparation;
                }
                else
                {
                    i = ButtonSpacerHeight + VerticalButtonSeparation;
                }

                foreach (Control con in ButtonPanel.Controls)
                {
                    Button button = (Button)con;
                    button.Top = button.Top - i;

                    if (button.Top >= 0 && button.Top + button.Height <= ButtonPanel.Height)
                    {
                        button.Visible = true;
                    }
                    else 
                    {
                        button.Visible = false;
                    }
                }
            }
            firstVisibleControl++;
            lastVisibleControl++;
            // Once the window's end reaches the last column there is nothing further to scroll to.
            if (lastVisibleControl == buttonsPerLine)
                RightScrollButton.Enabled = false;
            LeftScrollButton.Enabled = true;
            RightScrollButton.Invalidate();
        }

        private void Form1_SizeChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every resize of the bar, including those caused by SetButtonBarSize and Load's
        /// dock toggle. The panel length is re-fitted first, then the columns are laid out again.
        /// </summary>
        private void ButtonBarPanel_Resize(object sender, System.EventArgs e)
        {
            SetControlSize();
            Render();
        }

        private void CanceledButton_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Empty: InitializeComponent gives this button DialogResult.OK, so a click closes the
        /// dialog and leaves the edits in ButtonArray for SetupButtons.
        /// </summary>
        private void SaveButton_Click(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// The Add button is enabled only while a template is selected (AvailButtons_Click) and is
        /// disabled again once a bar button is selected.
        /// </summary>
        private void AddButton_Click(object sender, System.EventArgs e)
        {
            AddButtonToButtonBar();
        }

        /// <summary>
        /// Removes the selected bar button from its line, closing the position gap, from
        /// ButtonArray, and from the panel. Only when it was on the panel is the property page
        /// cleared and the bar redrawn. Example: removing B from A0 B1 C2 leaves A0 C1.
        /// </summary>
        private void RemoveButton_Click(object sender, System.EventArgs e)
        {
            ButtonInfo butInf = ((ButtonInfo)selectedButton.Tag);

            if (ButtonLineArray[butInf.Line].Contains(selectedButton))
            {
                ButtonLineArray[butInf.Line].Remove(selectedButton);
                for (int i = 0; i < this.ButtonLineArray[butInf.Line].Count; i++)
                {
                    Button b = (Button)ButtonLineArray[butInf.Line][i];
                    ButtonInfo bi = (ButtonInfo)b.Tag;
                    if (bi.Position > butInf.Position)
                        bi.Position = bi.Position - 1;
                }
            }

            if (ButtonArray.Contains(selectedButton))
            {
                ButtonArray.Remove(selectedButton);
            }

            if (ButtonPanel.Controls.Contains(selectedButton))
            {
                ButtonPanel.Controls.Remove(selectedButton);
                this.selectedButton = null;
                RemoveButton.Enabled = false;
                ButtonPropertiesPanel.Enabled = false;
                ControlIDTextBox.Text = ("");
                // The Position range shrinks with the line but never drops below 1, and the value
                // goes back to the first slot.
                if (PositionUpDown.Maximum > 1)
                    PositionUpDown.Maximum--;
                PositionUpDown.Value = 1;
                IDUpDown.Value = 0;
                ExecutionLevelUpDown.Value = 0;
                TextTextBox.Text = ("");
                TooltipTextBox.Text = ("");
                UserDataTextBox.Text = ("");
                ImagePictureBox.Image = null;
                ImageNameComboBox.SelectedIndex = -1;

                Render();
            }
        }

        /// <summary>
        /// Asks for a new image and saves it through PersistImage under the chosen name. The image
        /// is then appended to ImageList with its index recorded in ImageNames, and shown on the
        /// selected button and in its ButtonInfo. Cancelling the dialog changes nothing. A name
        /// already in ImageNames makes Hashtable.Add throw.
        /// </summary>
        private void AddImageButton_Click(object sender, System.EventArgs e)
        {
            AddImage addImageDlg = new AddImage(LanguageStrings);
            if (addImageDlg.ShowDialog() == DialogResult.OK)
            {
                Image image = addImageDlg.NewImage;
                string imageName = addImageDlg.ImageName;

                PersistImage.SaveImage(imageName, image);

                ImageNames.Add(imageName, ImageList.Images.Count);
                ImageList.Images.Add(image);
                ImagePictureBox.Image = image;

                ButtonInfo bi = (ButtonInfo)selectedButton.Tag;
                bi.Image = image;
                bi.ImageName = imageName;
                selectedButton.Image = image;
            }
        }

        /// <summary>
        /// With per-control filtering, switching tabs empties the panel and every line. The lines
        /// are then rebuilt from the buttons of the newly selected control, in ButtonArray order,
        /// and Positions are renumbered from 0 so each line keeps its relative order. Buttons of
        /// other controls stay in ButtonArray but off the panel.
        /// </summary>
        private void AvailButtonsTab_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (ShowAllControlsButtons == false)
            {
                ButtonPanel.Controls.Clear();
                for (int i = 0; i < numButtonLines; i++)
                    ButtonLineArray[i].Clear();
                foreach (Button but in ButtonArray)
                {
                    ButtonInfo buttonInfo = (ButtonInfo)but.Tag;
                    if (buttonInfo.ControlID == AvailButtonsTab.TabPages[AvailButtonsTab.SelectedIndex].Text)
                    {
                        buttonInfo.Position = ButtonLineArray[buttonInfo.Line].Count;
                        ButtonLineArray[buttonInfo.Line].Add(but);
                        ButtonPanel.Controls.Add(but);
                    }
                }
                Render();
            }
        }
#endregion

        /// <summary>
        /// Rebuilds the form button's UserData as "form|type" from the current text and type index,
        /// for example "Orders|1". Nothing is written while there is no selection.
        /// </summary>
        private void cboFormType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (selectedButton != null && selectedButton.Tag != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.UserData = this.txtForm.Text + "|" + this.cboFormType.SelectedIndex.ToString();
            }
        }

        /// <summary>
        /// Runs on every change to the form text, including changes made in code and by the picker,
        /// and rewrites UserData in the same "form|type" form.
        /// </summary>
        private void txtForm_TextChanged(object sender, System.EventArgs e)
        {
            if (selectedButton != null && selectedButton.Tag != null)
            {
                ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                info.UserData = this.txtForm.Text + "|" + this.cboFormType.SelectedIndex.ToString();
            }
        }

        /// <summary>
        /// Opens the form selector with the current text passed by reference. Only on a true result
        /// does the box take the returned path, which then updates UserData through
        /// txtForm_TextChanged.
        /// </summary>
        private void cmdFormTree_Click(object sender, System.EventArgs e)
        {
            if (this.SelectForm != null)
            {
                string filePath = this.txtForm.Text;
                
                if(this.SelectForm.PopupSelectForm(this.LanguageStrings.Translate("Select a Form<3765>"), ref filePath))
                    this.txtForm.Text = filePath;
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard for the Text box. After OK, whatever the box then holds is
        /// stored and displayed exactly as TextTextBox_Leave does, including the alignment rule.
        /// </summary>
        private void cmdTextKeybrd_Click(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                frmKeyboardDlg formKeyboardDlg = new frmKeyboardDlg(TextTextBox, LanguageStrings, false, false);
                if (formKeyboardDlg.ShowDialog(this) == DialogResult.OK)
                {
                    ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                    info.Text = TextTextBox.Text;
                    selectedButton.Text = LanguageStrings.Translate(TextTextBox.Text);
                    if (info.Image == null)
                    {
                        selectedButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    }
                    else
                    {
                        if ((info.Text != null) && (info.Text != ""))
                        {
                            selectedButton.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                            selectedButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard for the Tooltip box, and after OK stores the box's text and
        /// shows its translation.
        /// </summary>
        private void cmdToolTipKeybrd_Click(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                frmKeyboardDlg formKeyboardDlg = new frmKeyboardDlg(TooltipTextBox, LanguageStrings, false, false);
                if (formKeyboardDlg.ShowDialog(this) == DialogResult.OK)
                {
                    ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                    info.ToolTip = TooltipTextBox.Text;
                    toolTip.SetToolTip(selectedButton, LanguageStrings.Translate(TooltipTextBox.Text));
                }
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard for the User Data box, and after OK stores the box's text
        /// as the selection's UserData.
        /// </summary>
        private void cmdUserDataKeybrd_Click(object sender, System.EventArgs e)
        {
            if (selectedButton != null)
            {
                frmKeyboardDlg formKeyboardDlg = new frmKeyboardDlg(UserDataTextBox, LanguageStrings, false, false);
                if (formKeyboardDlg.ShowDialog(this) == DialogResult.OK)
                {
                    ButtonInfo info = (ButtonInfo)selectedButton.Tag;
                    info.UserData = UserDataTextBox.Text;
                }
            }
        }
    }
}
