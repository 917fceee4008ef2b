using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Fact.Common;

namespace Fact.Controls
{
	/// <summary>
	/// A bar of buttons on one or more lines. The host registers, per control id, the
	/// IAvailableButtons that offer buttons; Configure lets the user place them through ConfigForm,
	/// and a click on a placed button raises ButtonClicked.
	/// </summary>
	public class ButtonBar : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// The ID of a spacer; real buttons have IDs of 0 and up.
		/// </summary>
		public const int SPACER_ID = -1;

		private const int SPACER_SIZE = 12;
		private const int SCROLL_BUTTON_SIZE = 16;
		private const int BOUNDARY = 4;
		private const int SEPARATION = 4;

		public event ButtonClickedHandler ButtonClicked;
		public event ConfigurationChangedHandler ConfigurationChanged;

		private Hashtable AvailableButtons = new Hashtable();
		private ArrayList Buttons = new ArrayList();
		private ImageList _Images;
		private IPersistImage _PersistImage;
		private ILanguageStrings _LanguageStrings = new DefaultLanguageStrings();
		private ISelectForm _SelectForm;
		private string _CurrentControl;
		private bool _ShowAllControlsButtons;
		private int _NumberOfLines = 1;
		private Size _ButtonSize = new Size(72, 48);

		public ButtonBar()
		{
			Dock = DockStyle.Bottom;
		}

		/// <summary>
		/// Images the offered buttons name in their image element, by key; may be null.
		/// </summary>
		public ImageList Images { get { return (_Images); } set { _Images = value; } }
		/// <summary>
		/// Where images added in the configuration dialog are kept; null leaves Add Image disabled.
		/// </summary>
		public IPersistImage PersistImage { get { return (_PersistImage); } set { _PersistImage = value; } }
		public ILanguageStrings LanguageStrings { get { return (_LanguageStrings); } set { _LanguageStrings = value; } }
		public ISelectForm SelectForm { get { return (_SelectForm); } set { _SelectForm = value; } }
		/// <summary>
		/// The control whose buttons are shown, unless ShowAllControlsButtons is set.
		/// </summary>
		public string CurrentControl { get { return (_CurrentControl); } set { _CurrentControl = value; } }
		public bool ShowAllControlsButtons { get { return (_ShowAllControlsButtons); } set { _ShowAllControlsButtons = value; } }
		public int NumberOfLines { get { return (_NumberOfLines); } set { _NumberOfLines = value; LayoutButtons(); } }
		public Size ButtonSize { get { return (_ButtonSize); } set { _ButtonSize = value; LayoutButtons(); } }

		/// <summary>
		/// Registers the buttons that one control offers; the configuration dialog shows them on a
		/// tab titled controlID.
		/// </summary>
		public void RegisterAvailableButtons(string controlID, IAvailableButtons availableButtons)
		{
			AvailableButtons[controlID] = availableButtons;
		}

		/// <summary>
		/// Opens the configuration dialog with the bar's buttons. On OK the edited buttons replace
		/// them, enabled only where userExecutionLevel reaches their execution level, and
		/// ConfigurationChanged is raised. With no registered control the dialog's exception passes
		/// to the caller.
		/// </summary>
		/// <returns>true when the user saved the configuration</returns>
		public bool Configure(int userExecutionLevel)
		{
			// The dialog finds images by name in this table; a name is its key in the image list.
			ImageList images = (_Images != null) ? _Images : new ImageList();
			Hashtable imageNames = new Hashtable();
			System.Collections.Specialized.StringCollection keys = images.Images.Keys;
			for (int i = 0; i < keys.Count; i++)
			{
				if (!String.IsNullOrEmpty(keys[i]))
					imageNames[keys[i]] = i;
			}

			using (ConfigForm configForm = new ConfigForm(_LanguageStrings, _SelectForm, _ShowAllControlsButtons, _CurrentControl, _NumberOfLines))
			{
				configForm.Docking = Dock;
				configForm.ButtonSize = _ButtonSize;
				configForm.ButtonSpacerWidth = SPACER_SIZE;
				configForm.ButtonSpacerHeight = SPACER_SIZE;
				configForm.ScrollButtonWidth = SCROLL_BUTTON_SIZE;
				configForm.ScrollButtonHeight = SCROLL_BUTTON_SIZE;
				configForm.HorizontalBoundary = BOUNDARY;
				configForm.VerticalBoundary = BOUNDARY;
				configForm.HorizontalButtonSeparation = SEPARATION;
				configForm.VerticalButtonSeparation = SEPARATION;
				configForm.InitializeButtonsAndImages(Buttons, AvailableButtons, imageNames, images, _PersistImage, BackColor, ForeColor);

				if (configForm.ShowDialog(FindForm()) != DialogResult.OK)
					return (false);

				foreach (Button button in Buttons)
				{
					Controls.Remove(button);
					button.Dispose();
				}
				configForm.SetupButtons(Buttons, userExecutionLevel);

				// The buttons move here before the dialog, which may still hold them, is disposed.
				foreach (Button button in Buttons)
				{
					button.Click += new EventHandler(Button_Click);
					Controls.Add(button);
				}
			}
			LayoutButtons();

			if (ConfigurationChanged != null)
				ConfigurationChanged(this, EventArgs.Empty);
			return (true);
		}

		/// <summary>
		/// Places the buttons in the dialog's order (line, then position): each line is a row, or a
		/// column on a side bar. A spacer only takes room; a hidden entry, another control's, takes
		/// none.
		/// </summary>
		private void LayoutButtons()
		{
			bool horizontal = (Dock != DockStyle.Left && Dock != DockStyle.Right);
			int lineSize = horizontal ? _ButtonSize.Height : _ButtonSize.Width;
			int[] offsets = new int[_NumberOfLines];

			foreach (Button button in Buttons)
			{
				ButtonInfo info = (ButtonInfo)button.Tag;
				bool spacer = (info.Type == ControlTypes.SpacerType);
				button.Visible = !spacer && !info.Hidden;
				if (info.Hidden)
					continue;

				if (!spacer)
					button.Size = _ButtonSize;
				else if (horizontal)
					button.Size = new Size(SPACER_SIZE, _ButtonSize.Height);
				else
					button.Size = new Size(_ButtonSize.Width, SPACER_SIZE);

				int across = BOUNDARY + info.Line * (lineSize + SEPARATION);
				int along = BOUNDARY + offsets[info.Line];
				button.Location = horizontal ? new Point(along, across) : new Point(across, along);
				offsets[info.Line] += (horizontal ? button.Width : button.Height) + SEPARATION;
			}

			int thickness = 2 * BOUNDARY + _NumberOfLines * lineSize + (_NumberOfLines - 1) * SEPARATION;
			if (horizontal)
				Height = thickness;
			else
				Width = thickness;
		}

		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged(e);
			LayoutButtons();
		}

		private void Button_Click(object sender, EventArgs e)
		{
			ButtonInfo info = (ButtonInfo)((Button)sender).Tag;
			if (ButtonClicked != null)
				ButtonClicked(this, new ButtonClickedArgs(info.ControlID, info.ID, info.UserData));
		}
	}
}
