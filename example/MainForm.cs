// Example host program: it does the host's part for the libraries, and no more. A form carries a
// ButtonBar (002); the form is the one IAvailableButtons that offers the bar its buttons, and it
// handles their clicks. Right-click the bar to configure it: place buttons from the palette and
// give them a text.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fact.Common;
using Fact.Controls;

namespace Example
{
	internal class MainForm : Form, IAvailableButtons
	{
		private const string CONTROL_ID = "Example";
		private const int USER_EXECUTION_LEVEL = 1;

		private readonly ButtonBar Bar = new ButtonBar();
		private readonly Label Status = new Label();
		private readonly Dictionary<int, Action> Actions = new Dictionary<int, Action>();
		private string OfferedButtons = "";

		public MainForm()
		{
			Text = "ButtonBar example";
			ClientSize = new Size(1024, 600);

			// The buttons on offer: id, name (tooltip and image key), image colour, execution
			// level and what a click does. To offer another, add a line here.
			Bar.Images = new ImageList();
			Bar.Images.ImageSize = new Size(32, 32);
			Offer(1, "Start", Color.SeaGreen, 0, delegate { Report("Start"); });
			Offer(2, "Stop", Color.Firebrick, 0, delegate { Report("Stop"); });
			Offer(3, "Report", Color.SteelBlue, 5, delegate { Report("Report"); });

			Bar.RegisterAvailableButtons(CONTROL_ID, this);
			Bar.CurrentControl = CONTROL_ID;
			Bar.ButtonClicked += new ButtonClickedHandler(Bar_ButtonClicked);
			Bar.BorderStyle = BorderStyle.FixedSingle;
			Bar.ContextMenu = new ContextMenu(new MenuItem[] { new MenuItem("Configure button bar...", new EventHandler(Configure_Click)) });

			Status.Dock = DockStyle.Fill;
			Status.TextAlign = ContentAlignment.MiddleCenter;
			Status.Text = "Right-click the bar below to configure it (user execution level " + USER_EXECUTION_LEVEL + ").";
			Controls.Add(Status);
			Controls.Add(Bar);
		}

		private void Offer(int id, string name, Color colour, int executionLevel, Action click)
		{
			Bitmap image = new Bitmap(32, 32);
			using (Graphics g = Graphics.FromImage(image))
			using (Brush brush = new SolidBrush(colour))
			using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
			{
				g.FillEllipse(brush, 2, 2, 28, 28);
				g.DrawString(name.Substring(0, 1), font, Brushes.White, 8, 6);
			}
			Bar.Images.Images.Add(name, image);
			OfferedButtons += String.Format("<button><id>{0}</id><exec_level>{1}</exec_level><tooltip>{2}</tooltip><image>{2}</image></button>", id, executionLevel, name);
			Actions[id] = click;
		}

		/// <summary>
		/// IAvailableButtons: the palette the configuration dialog shows for this control.
		/// </summary>
		public string LoadButtons()
		{
			return "<buttons>" + OfferedButtons + "</buttons>";
		}

		private void Bar_ButtonClicked(object sender, ButtonClickedArgs e)
		{
			Action click;
			if (Actions.TryGetValue(e.ID, out click))
				click();
		}

		private void Configure_Click(object sender, EventArgs e)
		{
			Bar.Configure(USER_EXECUTION_LEVEL);
		}

		private void Report(string what)
		{
			Status.Text = what + " clicked at " + DateTime.Now.ToLongTimeString();
		}

		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm());
		}
	}
}
