/*
 * Tests startup, graph drawing and the display setting. Graphs are built from what the settings
 * form chooses for the data, then drawn to a bitmap whose pixels are counted by exact colour.
 * Startup runs in a temporary working folder with its own ini files, and the parent form's private
 * factory fields are read by reflection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GraphLib;
using NUnit.Framework;

namespace Graph2nd.Tests
{
	/// <summary>
	/// Startup, the graph window and the display setting.
	/// </summary>
	public class WindowTests
	{
		private static GraphForm showNew(MeasuredData data)
		{
			GraphSettingFormInterface form = new SettingFormFactory2().createGraphSettingForm(data);
			return new GraphForm(form.Data, form.GraphSetting, form.AxisSet);
		}

		/// <summary>
		/// Renders the whole form into a bitmap of the same size without putting it on screen.
		/// </summary>
		private static Bitmap draw(Form form)
		{
			Bitmap bitmap = new Bitmap(form.Width, form.Height);
			form.DrawToBitmap(bitmap, new Rectangle(Point.Empty, form.Size));
			return bitmap;
		}

		/// <summary>
		/// Only exact ARGB matches count, so blended edge pixels are left out.
		/// </summary>
		private static int count(Bitmap bitmap, Color color)
		{
			int n = 0;
			for (int x = 0; x < bitmap.Width; x++)
				for (int y = 0; y < bitmap.Height; y++)
					if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) n++;
			return n;
		}

		[Test]
		public void StartupPreparesTheFolderAndTheFactories()
		{
			// A fresh folder as the working directory holds the startup files; the finally block
			// restores the directory for later tests.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			// graph.ini selects language xx, whose xx.ini renames the file menu, and device.ini
			// lists one USB FRA5014.
			File.WriteAllText(Path.Combine(folder, "graph.ini"), "language=xx\n");
			File.WriteAllText(Path.Combine(folder, "xx.ini"), "fileMenu=Fichier\n");
			File.WriteAllText(Path.Combine(folder, "device.ini"), "FRA5014,USB,5014-000001\n");
			string before = Environment.CurrentDirectory;
			Environment.CurrentDirectory = folder;
			try
			{
				using (ParentForm form = new ParentForm(new InitApplicationCommand2()))
				{
					Assert.IsTrue(Directory.Exists(Path.Combine(folder, "BatchMeasureData")));
					Assert.IsTrue(File.Exists(Path.Combine(folder, "DeviceSetting.xml")));
					Assert.AreEqual("Fichier", form.MainMenuStrip.Items["fileMenu"].Text);

					// The factories are private fields of ParentFormBase, so reflection reads them
					// to check their concrete types.
					FieldInfo[] fields = typeof(ParentFormBase).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);
					DeviceFactory devices = (DeviceFactory)fields.Single(f => f.Name == "deviceFactory").GetValue(form);
					Assert.IsInstanceOf<DeviceFactory2nd>(devices);
					Assert.AreEqual("FRA5014", devices.DeviceList[0].Name);
					Assert.IsInstanceOf<MeasuredDataFactory2>(fields.Single(f => f.Name == "dataFactory").GetValue(form));
					Assert.IsInstanceOf<SettingFormFactory2>(fields.Single(f => f.Name == "settingFormFactory").GetValue(form));
				}
			}
			finally
			{
				Environment.CurrentDirectory = before;
			}
		}

		[Test]
		public void GraphDrawsEachTraceInItsColours()
		{
			using (GraphForm graph = showNew(Support.OpenCsv("F,G,P\n10,1,0,0.5,-45\n100,0.5,-30,0.25,-60\n1000,0.1,-80,0.05,-90\n")))
			using (Bitmap bitmap = draw(graph))
			{
				Assert.AreEqual(new AxisSetFGP(), graph.AxisSet);
				// Each trace must leave at least one pixel in each of its two colours.
				foreach (TraceSetting trace in graph.Data[0].TraceSettings)
				{
					Assert.Greater(count(bitmap, trace.Color1), 0);
					Assert.Greater(count(bitmap, trace.Color2), 0);
				}
			}
		}

		[Test]
		public void DisplaySettingChangesTheGraph()
		{
			using (GraphForm graph = showNew(Support.OpenCsv("10,1,0\n100,0.5,-45\n1000,0.1,-80\n")))
			{
				// A on the horizontal axis, B fixed at −5..5 and no second vertical axis; this
				// compares equal to AxisSetAB yet keeps the manual range.
				Axis vertical1 = new Axis("B", false);
				vertical1.Auto = false;
				vertical1.Min = -5;
				vertical1.Max = 5;
				// The yellow passed here must appear in the drawn graph.
				GraphSetting setting = new GraphSetting("Changed", Color.Yellow, 100, 80,
					graph.GraphSetting.FileNameFont, null, null, graph.GraphSetting.TitleFont, null,
					graph.GraphSetting.Show, true);
				GraphSettingFormInterface form = new SettingFormFactory2().createGraphSettingForm(
					graph.Data, setting, new AxisSet(new Axis("A", false), vertical1, null));
				graph.apply(form.Data, form.GraphSetting, form.AxisSet);

				Assert.AreEqual(new AxisSetAB(), graph.AxisSet);
				Assert.IsFalse(graph.AxisSet.Vertical1.Auto);
				Assert.AreEqual(5, graph.AxisSet.Vertical1.Max);
				Assert.AreEqual("Changed", graph.GraphSetting.Title);
				using (Bitmap bitmap = draw(graph))
				{
					Assert.Greater(count(bitmap, Color.Yellow), 0);
				}
			}
		}

		[Test]
		public void TitleIsCutAtSixtyUnits()
		{
			MeasuredData data = Support.OpenCsv("10,1,0\n");
			// A default setting supplies the fonts, colour and size reused below.
			GraphSetting title = new GraphSettingForm2(data).GraphSetting;
			string text = new string('a', 25) + new string('\u6F22', 20);
			title = new GraphSetting(text, title.Color, title.Width, title.Height, title.FileNameFont,
				null, null, title.TitleFont, null, title.Show, true);
			GraphSettingForm2 form = new GraphSettingForm2(new MeasuredData[] { data }, title, new AxisSetFGdBP());
			// The result matches one unit per 'a' and two per wide character: 25 + 2×17 = 59 fits
			// in 60, while an 18th would make 61.
			Assert.AreEqual(new string('a', 25) + new string('\u6F22', 17), form.GraphSetting.Title);
		}

		[Test]
		public void AutoRangeFollowsTheShownData()
		{
			// Gains 1, 0.1 and 10 are 0, −20 and 20 dB, so the auto range over both files is
			// −20..20.
			MeasuredData small = Support.OpenCsv("10,1,0\n100,0.1,-45\n");
			small.Filename = "small";
			MeasuredData large = Support.OpenCsv("10,10,0\n100,0.1,-90\n");
			large.Filename = "large";
			GraphSettingForm2 form = new GraphSettingForm2(new MeasuredData[] { small, large });
			Assert.IsTrue(form.Vertical1Axis.Auto);
			Assert.AreEqual(-20, form.Vertical1Axis.Min, 1e-9);
			Assert.AreEqual(20, form.Vertical1Axis.Max, 1e-9);

			CheckBox largeBox = Support.All(form).OfType<CheckBox>().Single(c => c.Text == "large");
			// Clearing the box named after a file drops that file, and the ranges follow: the top
			// becomes 0 dB and the phase minimum −45 instead of −90.
			largeBox.Checked = false;
			CollectionAssert.AreEqual(new MeasuredData[] { small }, form.Data);
			Assert.AreEqual(0, form.Vertical1Axis.Max, 1e-9);
			Assert.AreEqual(-45, form.Vertical2Axis.Min, 1e-9);
		}
	}
}
