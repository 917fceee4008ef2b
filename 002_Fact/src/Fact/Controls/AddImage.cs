/*
 * Runs a modal dialog that makes the user pick an image file and type a name for it. The
 * constructor passes the form title, the text of every nested control and the file dialog's
 * strings through the supplied translator. On load the dialog starts Browse at once, and
 * cancelling that first browse closes the form. OK starts disabled and is switched on once an
 * image is loaded and the name is non-empty. Callers read the result from NewImage and ImageName.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Fact.Common;

namespace Fact.Controls
{
	/// <summary>
	/// Dialog for selecting an image file and naming it.
	/// </summary>
	internal class AddImage : System.Windows.Forms.Form
	{
		#region Windows Forms Stuff

		private System.Windows.Forms.Label NameLabel;
		private System.Windows.Forms.TextBox NameTextBox;
		private System.Windows.Forms.PictureBox ImagePictureBox;
		private System.Windows.Forms.Button BrowseButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button CanceledButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		#endregion

		/// <summary>
		/// Must be non-null, because the constructor calls Translate on it straight away.
		/// </summary>
		private ILanguageStrings LanguageStrings;

		#region Constructor Destructor

		public AddImage(ILanguageStrings languageStrings)
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();

			// With these set, Enter and Escape close the dialog with the buttons' DialogResult
			// values.
			AcceptButton = OKButton;
			CancelButton = CanceledButton;

			LanguageStrings = languageStrings;

			// This has to run after InitializeComponent, because it replaces the text the designer
			// code assigns.
			Text = LanguageStrings.Translate(Text);

			foreach (Control control in Controls)
				SetControlStrings(control);

			openFileDialog1.Title = LanguageStrings.Translate(openFileDialog1.Title);
			openFileDialog1.Filter = LanguageStrings.Translate("Image Files(*.BMP;*.JPG;*.GIF;*.ICO)|*.BMP;*.JPG;*.GIF;*.ICO|All files (*.*)|*.*<4460>");
		}

		/// <summary>
		/// Works depth-first, so controls inside containers are translated as well as the top-level
		/// ones.
		/// </summary>
		private void SetControlStrings(Control control)
		{
			foreach (Control child in control.Controls)
				SetControlStrings(child);

			control.Text = LanguageStrings.Translate(control.Text);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only when disposing is true; the finalizer path goes
			// straight to the base class.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.NameLabel = new System.Windows.Forms.Label();
			this.NameTextBox = new System.Windows.Forms.TextBox();
			this.ImagePictureBox = new System.Windows.Forms.PictureBox();
			this.BrowseButton = new System.Windows.Forms.Button();
			this.OKButton = new System.Windows.Forms.Button();
			this.CanceledButton = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// NameLabel
			// 
			this.NameLabel.Location = new System.Drawing.Point(8, 8);
			this.NameLabel.Name = "NameLabel";
			this.NameLabel.Size = new System.Drawing.Size(272, 23);
			this.NameLabel.TabIndex = 0;
			this.NameLabel.Text = "Name<104>";
			// 
			// NameTextBox
			// 
			this.NameTextBox.Location = new System.Drawing.Point(8, 32);
			this.NameTextBox.Name = "NameTextBox";
			this.NameTextBox.Size = new System.Drawing.Size(272, 20);
			this.NameTextBox.TabIndex = 1;
			this.NameTextBox.Text = "";
			this.NameTextBox.TextChanged += new System.EventHandler(this.NameTextBox_TextChanged);
			// 
			// ImagePictureBox
			// 
			this.ImagePictureBox.Location = new System.Drawing.Point(81, 64);
			this.ImagePictureBox.Name = "ImagePictureBox";
			this.ImagePictureBox.Size = new System.Drawing.Size(48, 48);
			this.ImagePictureBox.TabIndex = 2;
			this.ImagePictureBox.TabStop = false;
			// 
			// BrowseButton
			// 
			this.BrowseButton.Location = new System.Drawing.Point(137, 88);
			this.BrowseButton.Name = "BrowseButton";
			this.BrowseButton.TabIndex = 3;
			this.BrowseButton.Text = "Browse<310>";
			this.BrowseButton.Click += new System.EventHandler(this.BrowseButton_Click);
			// 
			// OKButton
			// 
			this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKButton.Enabled = false;
			this.OKButton.Location = new System.Drawing.Point(57, 136);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 4;
			this.OKButton.Text = "OK<262>";
			// 
			// CanceledButton
			// 
			this.CanceledButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CanceledButton.Location = new System.Drawing.Point(161, 136);
			this.CanceledButton.Name = "CanceledButton";
			this.CanceledButton.TabIndex = 5;
			this.CanceledButton.Text = "Cancel<83>";
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Title = "Select an image file<4461>";
			// 
			// AddImage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(292, 165);
			this.Controls.Add(this.CanceledButton);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.BrowseButton);
			this.Controls.Add(this.ImagePictureBox);
			this.Controls.Add(this.NameTextBox);
			this.Controls.Add(this.NameLabel);
			this.Name = "AddImage";
			this.Text = "Add Image<4450>";
			this.Load += new System.EventHandler(this.AddImage_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#region Control Event Handlers

		private void BrowseButton_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				// The old image is disposed before the new load, so its resources are freed even
				// if the new file fails.
				if(ImagePictureBox.Image != null)
				{
					ImagePictureBox.Image.Dispose();
					ImagePictureBox.Image = null;
				}

				// Image.FromFile reports an unsupported or invalid image format as
				// OutOfMemoryException, which is why that exception is caught.
				try
				{
					// Open the image file to create an image.
					ImagePictureBox.Image = Image.FromFile(openFileDialog1.FileName);

					// Enable the ok button
					if(NameTextBox.Text.Length != 0)
						OKButton.Enabled = true;
				}

				// Image could not be created.
				catch (OutOfMemoryException)
				{
					MessageBox.Show(this, LanguageStrings.Translate("Image could not be loaded.<4462>"));
					// The old image has already been cleared, so a failed load leaves no image and
					// OK must be off.
					OKButton.Enabled = false;
				}
			}

			// User canceled dialog with no preexisting picture.  Cancel dialog.
			else if(ImagePictureBox.Image == null)
				Close();
		}

		private void AddImage_Load(object sender, System.EventArgs e)
		{
			// Force the user to open an image before they can do anything. (mimicking Visual Studios)
			BrowseButton.PerformClick();
		}

		private void NameTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Both conditions are needed. For example, clearing the name after choosing an image
			// disables OK again.
			if((ImagePictureBox.Image != null) && (NameTextBox.Text.Length != 0))
				OKButton.Enabled = true;
			else
				OKButton.Enabled = false;
		}

		/// <summary>
		/// Image that was selected by the user.
		/// </summary>
		[
		Category("Tallelin"),
		Description("The image that was selected by the user."),
		Browsable(false),
		DefaultValue("")
		]
		public Image NewImage
		{
			get
			{
				// Returns the PictureBox's own image reference, so it is null if no file loaded.
				return ImagePictureBox.Image;
			}
		}


		/// <summary>
		/// Image name that was entered by the user.
		/// </summary>
		[
		Category("Tallelin"),
		Description("The image that was selected by the user."),
		Browsable(false),
		DefaultValue("")
		]
		public string ImageName
		{
			get
			{
				// Returns the text as typed, which is empty if the user never entered a name.
				return NameTextBox.Text;
			}
		}

		#endregion
	}
}
