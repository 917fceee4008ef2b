using System;
using System.Linq;
using System.Windows.Forms;
using Fact.Common;
using Fact.Controls;
using Xunit;
using Bar = Fact.Controls.ButtonBar;

namespace ButtonBar.Tests
{
    /// <summary>
    /// The bar configured through its own dialog (ConfigForm), driven as a user would while the
    /// dialog is open: palette clicks, the property fields, Add, the scroll arrows and OK.
    /// </summary>
    public class ButtonBarTests : IAvailableButtons
    {
        private const string CONTROL_ID = "Tests";

        public string LoadButtons()
        {
            return "<buttons><button><id>4</id><exec_level>2</exec_level><tooltip>Start</tooltip><user_data>job=1</user_data></button><button><id>27</id><exec_level>0</exec_level><tooltip>Open form</tooltip></button></buttons>";
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks palette entry index (the last one is the spacer) with the given 1-based
        /// position, then Add.
        /// </summary>
        private static void Place(Form dialog, int index, int position)
        {
            ((Button)Find<TabControl>(dialog, "AvailButtonsTab").TabPages[0].Controls[index]).PerformClick();
            if (position > 0)
                Find<NumericUpDown>(dialog, "PositionUpDown").Value = position;
            Find<Button>(dialog, "AddButton").PerformClick();
        }

        /// <summary>
        /// Types value into a property field and moves the focus off it, which commits it.
        /// </summary>
        private static void Edit(Form dialog, string field, object value)
        {
            Control control = Find<Control>(dialog, field);
            control.Focus();
            if (control is NumericUpDown)
                ((NumericUpDown)control).Value = Convert.ToDecimal(value);
            else
                control.Text = (string)value;
            Find<Control>(dialog, "ControlIDTextBox").Focus();
        }

        /// <summary>
        /// Shows a bar on a host form and calls Configure; once the dialog is up, runs edit on it
        /// and presses OK. An exception in edit comes out here.
        /// </summary>
        private Bar Configure(Form host, int userLevel, Action<Form> edit)
        {
            Bar bar = host.Controls.OfType<Bar>().FirstOrDefault();
            if (bar == null)
            {
                bar = new Bar();
                bar.RegisterAvailableButtons(CONTROL_ID, this);
                bar.CurrentControl = CONTROL_ID;
                host.Controls.Add(bar);
                host.Show();
            }

            Exception failure = null;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                timer.Tick += delegate
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "ConfigForm" && f.Visible);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    try { edit(dialog); }
                    catch (Exception e) { failure = e; }
                    Find<Button>(dialog, "SaveButton").PerformClick();
                };
                timer.Start();
                Assert.True(bar.Configure(userLevel));
            }
            if (failure != null)
                throw new Exception("Editing in the dialog failed", failure);
            return bar;
        }

        [Fact]
        public void Configure_PlacesEditedButton_EnabledFromItsLevel_SpacerComesBackHidden()
        {
            using (Form host = new Form())
            {
                Bar bar = Configure(host, 4, dialog =>
                {
                    Place(dialog, 0, 0);
                    Edit(dialog, "IDUpDown", 7);
                    Edit(dialog, "TextTextBox", "Go");
                    Edit(dialog, "ExecutionLevelUpDown", 5);
                    Place(dialog, 2, 0);
                });
                Button button = (Button)bar.Controls[0];
                Control spacer = bar.Controls[1];
                Assert.Equal("Go", button.Text);
                Assert.False(button.Enabled);
                Assert.False(spacer.Visible);

                Configure(host, 5, dialog => { });
                Assert.True(((Button)bar.Controls[0]).Enabled);
                Assert.Equal("7", bar.Controls[0].Name);
            }
        }

        [Fact]
        public void ClickOnPlacedButton_RaisesButtonClickedWithItsIds()
        {
            using (Form host = new Form())
            {
                Bar bar = Configure(host, 2, dialog => Place(dialog, 0, 0));
                ButtonClickedArgs args = null;
                bar.ButtonClicked += delegate(object sender, ButtonClickedArgs e) { args = e; };

                ((Button)bar.Controls[0]).PerformClick();

                Assert.Equal(CONTROL_ID, args.ControlID);
                Assert.Equal(4, args.ID);
                Assert.Equal("job=1", args.UserData);
            }
        }

        /// <summary>
        /// The form and type set on the open-form button stay when another palette entry is
        /// chosen next, and that entry keeps the user data the host offers.
        /// </summary>
        [Fact]
        public void PaletteClickAfterOpenFormButton_KeepsItsFormAndType()
        {
            using (Form host = new Form())
            {
                Bar bar = Configure(host, 2, dialog =>
                {
                    Place(dialog, 1, 0);
                    Find<TextBox>(dialog, "txtForm").Text = "form";
                    Find<ComboBox>(dialog, "cboFormType").SelectedIndex = 2;
                    Place(dialog, 0, 0);
                });
                object userData = null;
                bar.ButtonClicked += delegate(object sender, ButtonClickedArgs e) { userData = e.UserData; };

                ((Button)bar.Controls[0]).PerformClick();
                Assert.Equal("form|2", userData);
                ((Button)bar.Controls[1]).PerformClick();
                Assert.Equal("job=1", userData);
            }
        }

        [Fact]
        public void BarWithNoRegisteredButtons_RefusesWithTheDialogsMessage()
        {
            Bar bar = new Bar();
            Exception e = Assert.Throws<Exception>(() => bar.Configure(0));
            Assert.Equal("No controls are registered with the Button Bar, configuration can not proceed.<4741>", e.Message);
        }

        /// <summary>
        /// With a spacer at position 2 of a full line, two clicks on the right arrow bring the
        /// third column to the panel's left edge: each click moves the bar by the width of the
        /// column that leaves, the spacer's for the second.
        /// </summary>
        [Fact]
        public void ScrollingPastASpacer_MovesByTheSpacersWidth()
        {
            int firstLeft = -1;
            using (Form host = new Form())
            {
                Configure(host, 0, dialog =>
                {
                    for (int i = 0; i < 15; i++)
                        Place(dialog, 0, 0);
                    Place(dialog, 2, 2);
                    Find<Button>(dialog, "RightScrollButton").PerformClick();
                    Find<Button>(dialog, "RightScrollButton").PerformClick();
                    firstLeft = Find<Panel>(dialog, "ButtonPanel").Controls.Cast<Control>().Where(c => c.Visible).Min(c => c.Left);
                });
            }
            Assert.Equal(0, firstLeft);
        }
    }
}
