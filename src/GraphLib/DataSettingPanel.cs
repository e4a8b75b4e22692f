using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// Lists the data by file name, each shown or not, with the two colours of each of its traces.
	/// Chosen colours are kept here until applyOperationMode writes them into the data.
	/// </summary>
	public class DataSettingPanel : UserControl
	{
		private MeasuredData[] data;
		private List<CheckBox> shownChecks = new List<CheckBox>();
		private List<Button> color1Buttons = new List<Button>();
		private List<Button> color2Buttons = new List<Button>();

		/// <summary>
		/// Raised when a data is shown or hidden.
		/// </summary>
		public event EventHandler DataChanged;

		public DataSettingPanel(MeasuredData[] data)
		{
			this.data = data;
			Dock = DockStyle.Fill;
			AutoScroll = true;

			addLabel("Vertical 1", 200, 8);
			addLabel("Vertical 2", 290, 8);
			int y = 28;
			for (int i = 0; i < data.Length; i++)
			{
				CheckBox check = new CheckBox();
				check.Text = string.IsNullOrEmpty(data[i].Filename) ? "Data " + (i + 1) : data[i].Filename;
				check.Checked = true;
				check.AutoEllipsis = true;
				check.SetBounds(8, y, 370, 22);
				check.CheckedChanged += check_CheckedChanged;
				Controls.Add(check);
				shownChecks.Add(check);
				y += 26;

				for (int trace = 0; trace < data[i].TraceSettings.Count; trace++)
				{
					TraceSetting setting = data[i].TraceSettings[trace];
					addLabel("Trace " + (trace + 1), 40, y + 4);
					color1Buttons.Add(addColorButton(setting.Color1, 200, y));
					color2Buttons.Add(addColorButton(setting.Color2, 290, y));
					y += 28;
				}
				y += 6;
			}
		}

		/// <summary>
		/// The data that are shown, in their order.
		/// </summary>
		public MeasuredData[] Data
		{
			get
			{
				List<MeasuredData> shown = new List<MeasuredData>();
				for (int i = 0; i < data.Length; i++)
				{
					if (shownChecks[i].Checked)
					{
						shown.Add(data[i]);
					}
				}
				return shown.ToArray();
			}
		}

		/// <summary>
		/// Writes the chosen colours into the traces of the data.
		/// </summary>
		public void applyOperationMode()
		{
			int button = 0;
			foreach (MeasuredData measuredData in data)
			{
				foreach (TraceSetting setting in measuredData.TraceSettings)
				{
					setting.Color1 = color1Buttons[button].BackColor;
					setting.Color2 = color2Buttons[button].BackColor;
					button++;
				}
			}
		}

		private void check_CheckedChanged(object sender, EventArgs e)
		{
			EventHandler handler = DataChanged;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}

		private void colorButton_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			button.BackColor = Utility.ColorSelectDialog(button.BackColor);
		}

		private Button addColorButton(Color color, int x, int y)
		{
			Button button = new Button();
			button.BackColor = color;
			button.SetBounds(x, y, 70, 24);
			button.Click += colorButton_Click;
			Controls.Add(button);
			return button;
		}

		private void addLabel(string text, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Location = new Point(x, y);
			Controls.Add(label);
		}
	}
}
