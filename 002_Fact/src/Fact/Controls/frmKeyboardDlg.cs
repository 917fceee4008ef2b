using System;
using System.Drawing;
using System.Windows.Forms;
using Fact.Common;

namespace Fact.Controls
{
	/// <summary>
	/// On-screen keyboard for a text box: the keys edit a copy of the box's text, OK writes the
	/// copy back to the box and Cancel leaves the box as it was.
	/// </summary>
	internal class frmKeyboardDlg : System.Windows.Forms.Form
	{
		#region Windows Forms Stuff

		private System.Windows.Forms.TextBox EditTextBox;
		private System.Windows.Forms.Button ShiftButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CanceledButton;

		#endregion

		private static readonly string[] KeyRows = { "1234567890", "qwertyuiop", "asdfghjkl", "zxcvbnm" };
		private const int KEY_SIZE = 36;

		private TextBox Target;
		private ILanguageStrings LanguageStrings;
		private bool Shifted;

		#region Constructor

		/// <summary>
		/// numericOnly shows the digit keys alone; hideText masks the text being typed.
		/// </summary>
		public frmKeyboardDlg(TextBox target, ILanguageStrings languageStrings, bool numericOnly, bool hideText)
		{
			Target = target;
			LanguageStrings = languageStrings;

			InitializeComponent(numericOnly ? 1 : KeyRows.Length);

			EditTextBox.Text = target.Text;
			EditTextBox.UseSystemPasswordChar = hideText;
			AcceptButton = OKButton;
			CancelButton = CanceledButton;
		}

		#endregion

		#region Layout

		/// <summary>
		/// The edit box on top, one row of keys per string in KeyRows, then Shift, Space and Back,
		/// then OK and Cancel.
		/// </summary>
		private void InitializeComponent(int rows)
		{
			int width = KeyRows[0].Length * KEY_SIZE;
			int top = 8;

			EditTextBox = new TextBox();
			EditTextBox.SetBounds(8, top, width, 20);
			Controls.Add(EditTextBox);
			top += 28;

			for (int row = 0; row < rows; row++)
			{
				for (int col = 0; col < KeyRows[row].Length; col++)
					AddButton(KeyRows[row].Substring(col, 1), 8 + col * KEY_SIZE, top, KEY_SIZE, new EventHandler(Key_Click));
				top += KEY_SIZE;
			}

			if (rows > 1)
				ShiftButton = AddButton(LanguageStrings.Translate("Shift"), 8, top, 2 * KEY_SIZE, new EventHandler(ShiftButton_Click));
			AddButton(LanguageStrings.Translate("Space"), 8 + 2 * KEY_SIZE, top, 5 * KEY_SIZE, new EventHandler(SpaceButton_Click));
			AddButton(LanguageStrings.Translate("Back"), 8 + 7 * KEY_SIZE, top, 3 * KEY_SIZE, new EventHandler(BackButton_Click));
			top += KEY_SIZE + 8;

			OKButton = AddButton(LanguageStrings.Translate("OK<262>"), 8 + width - 4 * KEY_SIZE, top, 2 * KEY_SIZE, new EventHandler(OKButton_Click));
			OKButton.DialogResult = DialogResult.OK;
			CanceledButton = AddButton(LanguageStrings.Translate("Cancel<83>"), 8 + width - 2 * KEY_SIZE, top, 2 * KEY_SIZE, null);
			CanceledButton.DialogResult = DialogResult.Cancel;

			ClientSize = new Size(width + 16, top + KEY_SIZE + 8);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = LanguageStrings.Translate("Keyboard");
		}

		private Button AddButton(string text, int left, int top, int width, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.SetBounds(left, top, width, KEY_SIZE);
			button.TabStop = false;
			if (click != null)
				button.Click += click;
			Controls.Add(button);
			return (button);
		}

		#endregion

		#region Control Event Handlers

		private void Key_Click(object sender, System.EventArgs e)
		{
			string key = ((Button)sender).Text;
			EditTextBox.AppendText(Shifted ? key.ToUpper() : key);
		}

		/// <summary>
		/// Shift stays down (drawn flat) until it is pressed again.
		/// </summary>
		private void ShiftButton_Click(object sender, System.EventArgs e)
		{
			Shifted = !Shifted;
			ShiftButton.FlatStyle = Shifted ? FlatStyle.Flat : FlatStyle.Standard;
		}

		private void SpaceButton_Click(object sender, System.EventArgs e)
		{
			EditTextBox.AppendText(" ");
		}

		private void BackButton_Click(object sender, System.EventArgs e)
		{
			if (EditTextBox.TextLength > 0)
				EditTextBox.Text = EditTextBox.Text.Substring(0, EditTextBox.TextLength - 1);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{
			Target.Text = EditTextBox.Text;
		}

		#endregion
	}
}
