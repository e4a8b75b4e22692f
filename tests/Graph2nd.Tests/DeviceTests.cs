/*
 * Tests the instrument side against the connected VISA resources: sweeps from each model, remote
 * control forms, XML status, the connection dialogs, read timeouts and the command panel. Forms
 * are shown and driven through buttons found by name and text boxes found by Tag, while
 * Support.DialogCloser closes and records the modal dialogs they raise.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GraphLib;
using NUnit.Framework;

namespace Graph2nd.Tests
{
	/// <summary>
	/// Reading sweeps, the remote control and the connection setting, against the instruments of
	/// the stand-in in stubs/.
	/// </summary>
	public class DeviceTests
	{
		private const string Usb5022 = "USB0::0x0D4A::0x000F::5022-742595::INSTR";
		private const string Usb5014 = "USB0::0x0D4A::0x0012::5014-000001::INSTR";
		private const string Gpib5012 = "GPIB0::2::INSTR";

		/// <summary>
		/// Builds a factory whose only entry is the model, reached by USB serial or GPIB address,
		/// so open(0) selects it.
		/// </summary>
		private static DeviceFactory2nd factory(string model, bool usb, string serial, int address)
		{
			DeviceSettingList list = new DeviceSettingList();
			list.Add(new DeviceSetting(model, "", "", serial, address, usb));
			return new DeviceFactory2nd(list);
		}

		[SetCulture("de-DE")]
		[TestCase("FRA5022", true, "5022-742595", 0, 1, typeof(AxisSetFGdBP))]
		[TestCase("FRA5014", true, "5014-000001", 0, 3, typeof(AxisSetFGP))]
		[TestCase("FRA5012", false, "", 2, 1, typeof(AxisSetFGdBP))]
		public void ReadsASweepFromEachModel(string model, bool usb, string serial, int address, int channels, Type axes)
		{
			DeviceFactory2nd devices = factory(model, usb, serial, address);
			MeasuredDataFactory2 dataFactory = new MeasuredDataFactory2();
			dataFactory.Executer = new ParentForm();
			MeasuredData data;
			int points;
			string[] raw;
			// A second session reads the raw sweep text to compare with what fromDevice built.
			using (DeviceInterface device = devices.open(0))
			{
				points = int.Parse(device.ReadString("SENS:DATA:SWE:POIN?"));
				data = dataFactory.fromDevice(device, devices.DeviceList[0], 0);
			}
			using (DeviceInterface device = devices.open(0))
			{
				raw = device.ReadString("SENS:DATA:SWE?").Split(',');
			}

			Assert.AreEqual("(" + model + ")", data.Filename);
			Assert.AreEqual(Activator.CreateInstance(axes), data.DisplaySetting);
			Assert.AreEqual(channels, data.Contents.Count);
			Assert.Greater(points, 1);
			// Per point the raw reply holds a frequency, then a pair per channel starting with
			// gain in dB. With 3 channels the stride is 7, so channel 2 of point 1 has its gain at
			// 7 + 1 + 4 = 12.
			int stride = 1 + 2 * channels;
			for (int channel = 0; channel < channels; channel++)
			{
				MeasuredDataContent.OperatedData[] sweep = data.Contents[channel].Points;
				Assert.AreEqual(points, sweep.Length);
				foreach (int i in new int[] { 0, points - 1 })
				{
					double gainDecibel = double.Parse(raw[i * stride + 1 + 2 * channel], CultureInfo.InvariantCulture);
					Assert.AreEqual(double.Parse(raw[i * stride], CultureInfo.InvariantCulture), sweep[i].Frequency, 1e-6);
					Assert.AreEqual(Math.Pow(10, gainDecibel / 20), sweep[i].Gain, 1e-6);
				}
			}
		}

		/// <summary>
		/// Any model other than the two named gets the FRA5012 form.
		/// </summary>
		private static Form remoteForm(string model, DeviceInterface device, ProgressiveCommandExecuter executer)
		{
			switch (model)
			{
				case "FRA5022": return new FRA5022RemoteControlForm(new FRA5022(device), executer);
				case "FRA5014": return new FRA5014RemoteControlForm(new FRA5014(device), executer);
				default: return new FRA5012RemoteControlForm(new FRA5012(device), executer);
			}
		}

		/// <summary>
		/// First throws if no text box carries the key in its Tag.
		/// </summary>
		private static TextBox box(Form form, string key)
		{
			return Support.All(form).OfType<TextBox>().First(t => (t.Tag as string) == key);
		}

		private static void click(Form form, string button)
		{
			((Button)form.Controls.Find(button, true)[0]).PerformClick();
		}

		/// <summary>
		/// The value read back can differ from the one typed: for the FRA5012, 400.5 comes back as
		/// 40.5.
		/// </summary>
		[SetCulture("de-DE")]
		[TestCase("FRA5022", Usb5022, "SENS:DATA:SPOT:LIM:GAIN:MAX", "7", "7")]
		[TestCase("FRA5014", Usb5014, "SENS:DATA:SPOT:LIM:GAIN:MAX 1", "5", "5")]
		[TestCase("FRA5012", Gpib5012, "SENS:DATA:SPOT:LIM:PHAS:MAX", "400.5", "40.5")]
		public void RemoteFormLoadsChangesAndAppliesParameters(string model, string resource, string limit, string value, string applied)
		{
			using (DeviceInterface device = DeviceFactoryBase.OpenDevice(new DeviceSetting(model, "", resource)))
			using (Form form = remoteForm(model, device, new ParentForm()))
			{
				form.Show();
				click(form, "loadFromDeviceButton");
				Assert.AreEqual("0.1", box(form, "VOLT").Text);
				// The FRA5014 has a second gain limit, kept to check that editing the first leaves
				// it unchanged.
				string otherLimit = model == "FRA5014" ? box(form, "SENS:DATA:SPOT:LIM:GAIN:MAX 2").Text : null;

				box(form, "FREQ").Text = "1234";
				box(form, limit).Text = value;
				// A file that fails to load leaves the edited status in use.
				using (Support.DialogCloser closer = new Support.DialogCloser(Support.TempFile("<SETTINGS><SWEEP>")))
				{
					// The closer enters the unterminated XML file into the dialog and records the
					// one message the failed load shows.
					click(form, "loadFromFileButton");
					Assert.AreEqual(1, closer.Texts.Count);
				}
				// Blanking the boxes after apply makes the reload prove the values came back from
				// the instrument.
				click(form, "applyButton");
				box(form, "FREQ").Text = "";
				box(form, limit).Text = "";
				click(form, "loadFromDeviceButton");

				Assert.AreEqual("1234", box(form, "FREQ").Text);
				Assert.AreEqual(applied, box(form, limit).Text);
				if (otherLimit != null)
				{
					Assert.AreEqual(otherLimit, box(form, "SENS:DATA:SPOT:LIM:GAIN:MAX 2").Text);
				}
			}
		}

		[Test]
		public void StatusSavedToXmlLoadsBack()
		{
			FRA5014.Status status = new FRA5014.Status();
			string[][,] tables = { FRA5014.Status.sweepParameters, FRA5014.Status.spotParameters };
			// Each key of both tables gets a distinct value, so any key lost or swapped in the
			// round trip fails the order-free comparison.
			foreach (string[,] table in tables)
			{
				for (int i = 0; i < table.GetLength(0); i++)
				{
					status[table[i, 1]] = "v" + table[i, 1];
				}
			}
			string path = Path.GetTempFileName();
			status.saveAsXml(path);
			FRA5014.Status loaded = new FRA5014.Status();
			loaded.loadFromXml(path);
			CollectionAssert.AreEquivalent(status.Table, loaded.Table);
		}

		[Test]
		public void ConnectionSettingKeepsTheOldSettingWhenTheNewOneFailsToOpen()
		{
			DeviceFactory2nd devices = factory("FRA5022", true, "5022-742595", 0);
			DeviceSetting old = devices.DeviceList[0];
			using (ConnectionSettingForm2 form = new ConnectionSettingForm2(devices))
			using (Support.DialogCloser closer = new Support.DialogCloser())
			{
				form.Show();
				// No instrument has this serial, so OK shows one message, keeps the old setting
				// object and leaves the form open.
				form.Controls.Find("serialNoText", true)[0].Text = "0000-000000";
				((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
				Assert.AreSame(old, devices.DeviceList[0]);
				Assert.AreEqual(1, closer.Texts.Count);
				Assert.IsTrue(form.Visible);

				// The real serial replaces the setting with a new object and adds no message.
				form.Controls.Find("serialNoText", true)[0].Text = "5022-742595";
				((Button)form.Controls.Find("okButton", true)[0]).PerformClick();
				Assert.AreNotSame(old, devices.DeviceList[0]);
				Assert.AreEqual("5022-742595", devices.DeviceList[0].usbSerialNo);
				Assert.AreEqual(1, closer.Texts.Count);
			}
		}

		[Test]
		public void QueryWithNoReplyFailsWhenTheTimeoutRunsOut()
		{
			using (VisaDevice device = (VisaDevice)DeviceFactoryBase.OpenDevice(new DeviceSetting("FRA5012", "", "", "", 2, false)))
			{
				// The unknown header never gets a reply, so the read fails after about 300 ms; the
				// next query still answers, so a timeout leaves the session usable.
				device.SetTimeout(300);
				Stopwatch watch = Stopwatch.StartNew();
				Assert.Throws<Exception>(() => device.ReadString("NO:SUCH:HEADER?"));
				Assert.GreaterOrEqual(watch.ElapsedMilliseconds, 250);
				Assert.AreEqual("0.1", device.ReadString("VOLT?"));
			}
		}

		[Test]
		public void ConnectionDialogListsTheInstrumentsByTheirIdentity()
		{
			using (DeviceConnectionForm form = new DeviceConnectionForm())
			{
				form.Show();
				ListView list = Support.All(form).OfType<ListView>().Single();
				Assert.AreEqual(3, list.Items.Count);
				list.Items.Cast<ListViewItem>().Single(i => i.Text == Usb5014).Selected = true;
				DeviceSetting chosen = form.GetDeviceSetting();
				StringAssert.Contains("FRA5014", chosen.Name);
				using (DeviceInterface device = DeviceFactoryBase.OpenDevice(chosen))
				{
					StringAssert.Contains("FRA5014", device.ReadString("*IDN?"));
				}
			}
		}

		[Test]
		public void CommandPanelShowsTheReplyAndBreakStopsWaiting()
		{
			using (DeviceInterface device = DeviceFactoryBase.OpenDevice(new DeviceSetting("FRA5022", "", Usb5022)))
			using (Form form = remoteForm("FRA5022", device, new ParentForm()))
			{
				form.Show();
				DeviceControlPanel panel = Support.All(form).OfType<DeviceControlPanel>().Single();
				TextBox command = Support.All(panel).OfType<TextBox>().First(t => !t.ReadOnly);
				TextBox log = Support.All(panel).OfType<TextBox>().Single(t => t.ReadOnly);
				Button send = Support.All(panel).OfType<Button>().Single();

				command.Text = "VOLT?";
				send.PerformClick();
				// The query runs while the form stays responsive, with the command box disabled
				// until the reply arrives.
				waitFor(() => command.Enabled);
				StringAssert.Contains("0.1", log.Text);

				command.Text = "NO:SUCH:HEADER?";
				send.PerformClick();
				// With no reply the box stays disabled until Break ends the wait and logs Aborted.
				Assert.IsFalse(command.Enabled);
				click(form, "buttonBreak");
				Assert.IsTrue(command.Enabled);
				StringAssert.Contains("Aborted", log.Text);
			}
		}

		private static void waitFor(Func<bool> condition)
		{
			// Pumps window messages every 10 ms for up to 5 s; the final assert fails the test if
			// the condition never held.
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.ElapsedMilliseconds < 5000)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
			Assert.IsTrue(condition());
		}
	}
}
