// Example host program: it does the host's part for the libraries, and no more. A form carries a
// ButtonBar (002); the form is the one IAvailableButtons that offers the bar its buttons, and it
// handles their clicks. Right-click the bar to configure it: place buttons from the palette and
// give them a text. The form also keeps, in memory, the images added there (IPersistImage), and
// lets the user pick the form that the open-form button (ID 27) carries (ISelectForm).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Fact.Common;
using Fact.Controls;
using NordaLix.Controls;
using NordaLix.API.Quality;
using NordaLix.Server.Proxies;

namespace Example
{
	internal class MainForm : Form, IAvailableButtons, IPersistImage, ISelectForm
	{
		private const string CONTROL_ID = "Example";
		private const int USER_EXECUTION_LEVEL = 1;

		private readonly ButtonBar Bar = new ButtonBar();
		private readonly Label Status = new Label();
		private readonly Dictionary<int, Action<object>> Actions = new Dictionary<int, Action<object>>();
		private readonly Dictionary<string, Image> SavedImages = new Dictionary<string, Image>();
		private string OfferedButtons = "";
		private string LastCharacteristicName = "Diameter";

		public MainForm()
		{
			Text = "ButtonBar example";
			ClientSize = new Size(1024, 600);

			// The buttons on offer: id, name (tooltip and image key), image colour, execution
			// level and what a click does with its user data. To offer another, add a line here.
			Bar.Images = new ImageList();
			Bar.Images.ImageSize = new Size(32, 32);
			Offer(1, "Start", Color.SeaGreen, 0, delegate { Report("Start"); });
			Offer(2, "Stop", Color.Firebrick, 0, delegate { Report("Stop"); });
			Offer(3, "Report", Color.SteelBlue, 5, delegate { Report("Report"); });
			Offer(4, "Quality", Color.DarkOrange, 0, delegate { RunQualitySequence(); });
			Offer(5, "Chart", Color.Purple, 0, delegate { ShowSpcChart(); });
			Offer(27, "Open form", Color.Teal, 0, delegate(object userData) { Status.Text = "Open form: " + userData; });

			Bar.RegisterAvailableButtons(CONTROL_ID, this);
			Bar.PersistImage = this;
			Bar.SelectForm = this;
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

		private void Offer(int id, string name, Color colour, int executionLevel, Action<object> click)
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

		/// <summary>
		/// IPersistImage: keeps an image added in the configuration dialog. In memory is enough:
		/// the bar's configuration, which names the images, is not kept across restarts either.
		/// </summary>
		public void SaveImage(string name, Image image)
		{
			SavedImages[name] = image;
		}

		/// <summary>
		/// IPersistImage: the image kept under name, or null.
		/// </summary>
		public Image LoadImage(string name)
		{
			Image image;
			return SavedImages.TryGetValue(name, out image) ? image : null;
		}

		/// <summary>
		/// IPersistImage: the names of the images kept, which the dialog offers for a button.
		/// </summary>
		public ArrayList ListImageNames()
		{
			return new ArrayList(SavedImages.Keys);
		}

		/// <summary>
		/// ISelectForm: lets the user pick a form file for the open-form button; false on cancel.
		/// </summary>
		public bool PopupSelectForm(string title, ref string formName)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.Title = title;
				if (dialog.ShowDialog() != DialogResult.OK)
					return (false);
				formName = dialog.FileName;
				return (true);
			}
		}

		/// <summary>
		/// ISelectForm: true, so the dialog also offers the form type (kept as "form|typeIndex").
		/// </summary>
		public bool AllowOpenTypeSelection { get { return (true); } }

		private void Bar_ButtonClicked(object sender, ButtonClickedArgs e)
		{
			Action<object> click;
			if (Actions.TryGetValue(e.ID, out click))
				click(e.UserData);
		}

		private void Configure_Click(object sender, EventArgs e)
		{
			Bar.Configure(USER_EXECUTION_LEVEL);
		}

		/// <summary>
		/// The quality sequence, through the middleware stand-in that the settings MesServerHost and
		/// MesServerPort name: defines a characteristic, adds a sample, records two results for it
		/// and shows the rows read back, and the quality service's failure mode count.
		/// </summary>
		private void RunQualitySequence()
		{
			try
			{
				string host = ConfigurationManager.AppSettings["MesServerHost"];
				int port = int.Parse(ConfigurationManager.AppSettings["MesServerPort"]);
				SyncCmdProxy.SetDefaultEndpointConfiguration(host, port, MWProtocolType.Tcp);
				EventBrokerProxy.SetDefaultEndpointConfiguration(host, port, MWProtocolType.Tcp);

				string name = "Diameter " + DateTime.Now.ToString("HHmmss");
				LastCharacteristicName = name;
				int charId, sampleId, rowId;
				DateTime lastEditAt;
				Characteristic.Add(1, name, null, null, 1, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
					null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
					null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
					null, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
					null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, out lastEditAt, out charId);
				Sample.Add(1, 1, "Sample of " + name, null, null, null, null, null, null, null, null, null, null, null, null, null, null,
					DateTime.Now, null, null, null, null, null, null, null, null, 1, null, null, null, null, null, null, out sampleId, out lastEditAt);
				Result.Add(1, sampleId, charId, 1, 10.02, null, "example", DateTime.Now, null, null, out rowId, out lastEditAt);
				Result.Add(1, sampleId, charId, 2, 9.97, null, "example", DateTime.Now, null, null, out rowId, out lastEditAt);

				DataTable results = Result.GetAll(null, sampleId, charId, null, null, null, null, null, null, null, null).Tables[0];
				Status.Text = name + ", sample " + sampleId + ": " + String.Join("; ", results.Rows.Cast<DataRow>()
					.Select(r => "value " + r["value_no"] + " = " + r["result_value"]))
					+ ". Failure modes on the quality service: " + new QualityAPIClient().GetFailureModeList().Count;
			}
			catch (Exception e)
			{
				Status.Text = "Quality sequence failed: " + e.Message;
			}
		}

		/// <summary>
		/// Opens a form holding an SPC chart of the characteristic the quality sequence defined
		/// last. The chart is WPF: where WPF is missing (Mono) the control cannot be loaded, and the
		/// error is shown instead.
		/// </summary>
		private void ShowSpcChart()
		{
			try
			{
				OpenChartForm();
			}
			catch (Exception e)
			{
				Status.Text = "The SPC chart cannot be shown here: " + e.Message;
			}
		}

		/// <summary>
		/// Kept apart from ShowSpcChart, so that a chart control that cannot be loaded fails
		/// inside ShowSpcChart's try.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenChartForm()
		{
			Form chartForm = new Form();
			chartForm.Text = "SPC chart";
			chartForm.Size = new Size(800, 600);
			SpcChartControl chart = new SpcChartControl();
			chart.Dock = DockStyle.Fill;
			chart.CharacteristicNameFilter = LastCharacteristicName;
			chartForm.Controls.Add(chart);
			chartForm.Show(this);
			chart.DisplayChart();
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
