using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// Lists the instruments the VISA library finds, each with its *IDN? reply, and lets the user
	/// choose one. Instruments that do not answer are left out.
	/// </summary>
	public class DeviceConnectionForm : Form
	{
		private ListView deviceList;
		private Button okButton;
		private Button cancelButton;

		public DeviceConnectionForm()
		{
			Text = "Connect device";
			ClientSize = new Size(480, 250);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;

			deviceList = new ListView();
			deviceList.Location = new Point(12, 12);
			deviceList.Size = new Size(456, 190);
			deviceList.View = View.Details;
			deviceList.FullRowSelect = true;
			deviceList.MultiSelect = false;
			deviceList.HideSelection = false;
			deviceList.Columns.Add("Resource", 200);
			deviceList.Columns.Add("*IDN?", 250);
			deviceList.SelectedIndexChanged += delegate { okButton.Enabled = chosen() != null; };

			okButton = new Button();
			okButton.Text = "OK";
			okButton.Location = new Point(312, 214);
			okButton.Size = new Size(75, 24);
			okButton.DialogResult = DialogResult.OK;
			okButton.Enabled = false;

			cancelButton = new Button();
			cancelButton.Text = "Cancel";
			cancelButton.Location = new Point(393, 214);
			cancelButton.Size = new Size(75, 24);
			cancelButton.DialogResult = DialogResult.Cancel;

			Controls.Add(deviceList);
			Controls.Add(okButton);
			Controls.Add(cancelButton);
			AcceptButton = okButton;
			CancelButton = cancelButton;

			findDevices();
		}

		/// <summary>
		/// The chosen instrument: its *IDN? reply as the name, reached by its resource name; null
		/// when none is chosen.
		/// </summary>
		public DeviceSetting GetDeviceSetting()
		{
			ListViewItem item = chosen();
			return item == null ? null : new DeviceSetting(item.SubItems[1].Text, "", item.Text);
		}

		private ListViewItem chosen()
		{
			foreach (ListViewItem item in deviceList.Items)
			{
				if (item.Selected)
				{
					return item;
				}
			}
			return null;
		}

		private void findDevices()
		{
			int findList;
			int count;
			StringBuilder resource = new StringBuilder(visa32.VI_FIND_BUFLEN);
			try
			{
				if (visa32.viFindRsrc(VisaDevice.ResourceManager, "?*INSTR", out findList, out count, resource) < visa32.VI_SUCCESS)
				{
					return;
				}
			}
			catch (Exception)
			{
				return;
			}
			for (int i = 0; i < count; i++)
			{
				if (i > 0 && visa32.viFindNext(findList, resource) < visa32.VI_SUCCESS)
				{
					break;
				}
				string name = resource.ToString();
				try
				{
					using (VisaDevice device = new VisaDevice(name))
					{
						deviceList.Items.Add(new ListViewItem(new string[] { name, device.ReadString("*IDN?") }));
					}
				}
				catch (Exception)
				{
					// An instrument that cannot be opened or does not answer is left out.
				}
			}
			visa32.viClose(findList);
		}
	}
}
