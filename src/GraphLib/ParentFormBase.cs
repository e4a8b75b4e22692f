using System;
using System.Collections;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// The program's MDI main window: opens data from files and from the instrument as graphs,
	/// changes their display setting, and runs progressive commands with their progress in the
	/// status bar.
	/// </summary>
	public class ParentFormBase : Form, ProgressiveCommandExecuter
	{
		protected OpenFileDialog openFileDialog;
		protected ToolStripMenuItem fileSaveMenu;
		protected ToolStripMenuItem deviceRemoteMenu;

		/// <summary>
		/// The instrument chosen for remote control; null until one is chosen.
		/// </summary>
		protected object currentDeviceSetting;

		private MenuStrip menuStrip;
		private StatusStrip statusStrip;
		private ToolStripStatusLabel statusLabel;
		private ToolStripProgressBar progressBar;

		private DeviceFactory deviceFactory;
		private MeasuredDataFactory dataFactory;
		private SettingFormFactory settingFormFactory;

		public ParentFormBase()
		{
			IsMdiContainer = true;
			openFileDialog = new OpenFileDialog();

			fileSaveMenu = menuItem("fileSaveMenu", "Save...", null);
			deviceRemoteMenu = menuItem("deviceRemoteMenu", "Remote control...", null);
			menuStrip = new MenuStrip();
			menuStrip.Items.Add(menuItem("fileMenu", "File", null,
				menuItem("fileOpenMenu", "Open...", fileOpenMenu_Click),
				fileSaveMenu));
			menuStrip.Items.Add(menuItem("deviceMenu", "Device", null,
				menuItem("deviceReadMenu", "Read data", deviceReadMenu_Click),
				deviceRemoteMenu,
				menuItem("deviceConnectionMenu", "Connection setting...", deviceConnectionMenu_Click)));
			menuStrip.Items.Add(menuItem("graphMenu", "Graph", null,
				menuItem("graphSettingMenu", "Display setting...", graphSettingMenu_Click)));

			statusLabel = new ToolStripStatusLabel();
			statusLabel.Spring = true;
			statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			progressBar = new ToolStripProgressBar();
			statusStrip = new StatusStrip();
			statusStrip.Items.Add(statusLabel);
			statusStrip.Items.Add(progressBar);

			Controls.Add(statusStrip);
			Controls.Add(menuStrip);
			MainMenuStrip = menuStrip;
		}

		/// <summary>
		/// Starts the program: runs the startup work of an InitApplicationCommand, then takes the
		/// factories and the menu captions from the command's result.
		/// </summary>
		public ParentFormBase(Command initCommand) : this()
		{
			InitApplicationCommand startup = initCommand as InitApplicationCommand;
			if (startup != null)
			{
				startup.execute(this);
			}
			Hashtable setting = initCommand.execute();
			deviceFactory = (DeviceFactory)setting["deviceFactory"];
			dataFactory = (MeasuredDataFactory)setting["dataFactory"];
			dataFactory.Executer = this;
			settingFormFactory = (SettingFormFactory)setting["settingFormFactory"];

			Hashtable language = (Hashtable)setting["languageSetting"];
			foreach (ToolStripMenuItem menu in menuStrip.Items)
			{
				translate(menu, language);
				foreach (ToolStripMenuItem item in menu.DropDownItems)
				{
					translate(item, language);
				}
			}
		}

		private static ToolStripMenuItem menuItem(string name, string text, EventHandler click, params ToolStripItem[] items)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
			item.Name = name;
			item.DropDownItems.AddRange(items);
			return item;
		}

		private static void translate(ToolStripMenuItem item, Hashtable language)
		{
			if (language.ContainsKey(item.Name))
			{
				item.Text = (string)language[item.Name];
			}
		}

		/// <summary>
		/// Runs the command on this thread, showing its messages and progress in the status bar.
		/// </summary>
		public T executeProgrssiveCommand<T>(ProgressiveCommand<T> command)
		{
			ProgressEventHandler show = delegate(string message, float progress)
			{
				statusLabel.Text = message;
				progressBar.Value = Math.Max(0, Math.Min(100, (int)(progress * 100)));
				statusStrip.Refresh();
			};
			command.Progress += show;
			Cursor = Cursors.WaitCursor;
			try
			{
				return command.execute();
			}
			finally
			{
				command.Progress -= show;
				Cursor = Cursors.Default;
				statusLabel.Text = "";
				progressBar.Value = 0;
			}
		}

		/// <summary>
		/// Lets the user set up the display of new data and opens it in a graph window on OK.
		/// </summary>
		private void showGraph(MeasuredData data)
		{
			GraphSettingFormInterface form = settingFormFactory.createGraphSettingForm(data);
			using (form as IDisposable)
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					GraphForm graph = new GraphForm(form.Data, form.GraphSetting, form.AxisSet);
					graph.MdiParent = this;
					graph.Show();
				}
			}
		}

		private void fileOpenMenu_Click(object sender, EventArgs e)
		{
			if (openFileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			try
			{
				showGraph(dataFactory.fromFile(openFileDialog.FileName));
			}
			catch (Exception ex)
			{
				Utility.showErrorMessage(ex.Message);
			}
		}

		private void deviceReadMenu_Click(object sender, EventArgs e)
		{
			try
			{
				MeasuredData data;
				using (DeviceInterface device = deviceFactory.open(0))
				{
					data = dataFactory.fromDevice(device, deviceFactory.DeviceList[0], 0);
				}
				if (data == null)
				{
					Utility.showErrorMessage("Unknown device: " + deviceFactory.DeviceList[0].Name);
					return;
				}
				showGraph(data);
			}
			catch (Exception ex)
			{
				Utility.showErrorMessage(ex.Message);
			}
		}

		/// <summary>
		/// After the connection setting, remote control asks for the instrument again.
		/// </summary>
		private void deviceConnectionMenu_Click(object sender, EventArgs e)
		{
			using (Form form = settingFormFactory.createConnectionSettingForm(deviceFactory))
			{
				form.ShowDialog(this);
			}
			currentDeviceSetting = null;
		}

		private void graphSettingMenu_Click(object sender, EventArgs e)
		{
			GraphForm graph = ActiveMdiChild as GraphForm;
			if (graph == null)
			{
				return;
			}
			GraphSettingFormInterface form = settingFormFactory.createGraphSettingForm(graph.Data, graph.GraphSetting, graph.AxisSet);
			using (form as IDisposable)
			{
				if (form.ShowDialog() == DialogResult.OK)
				{
					graph.apply(form.Data, form.GraphSetting, form.AxisSet);
				}
			}
		}
	}
}
