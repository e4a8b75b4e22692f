/*
 * Tests reading CSV data through the factory the main window uses, saving it through DataPlot in
 * each layout and reading it back, and the axis values behind those layouts. The header line, when
 * present, picks the layout and so how each value pair per trace is read.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GraphLib;
using NUnit.Framework;

namespace Graph2nd.Tests
{
	/// <summary>
	/// Opening CSV data files and saving them in each layout.
	/// </summary>
	public class DataTests
	{
		/// <summary>
		/// The 1e-9 tolerance lets values that went through decibels or A/B and back still compare
		/// equal.
		/// </summary>
		private static void assertPoint(MeasuredDataContent content, int index, double f, double g, double p)
		{
			MeasuredDataContent.OperatedData point = content.Points[index];
			Assert.AreEqual(f, point.Frequency, 1e-9);
			Assert.AreEqual(g, point.Gain, 1e-9);
			Assert.AreEqual(p, point.Phase, 1e-9);
		}

		/// <summary>
		/// The German culture writes decimals with a comma, so these rows parse only if reading
		/// ignores the current culture.
		/// </summary>
		[Test, SetCulture("de-DE")]
		public void OpensEachHeadedLayoutAndHeaderlessData()
		{
			// Three header names but five values per row: a frequency, then a gain/phase pair for
			// each of two traces.
			MeasuredData fgp = Support.OpenCsv("F,G,P\n10,1,0,0.5,-45\n100,0.5,-30,0.25,-60\n");
			Assert.AreEqual(new AxisSetFGP(), fgp.DisplaySetting);
			Assert.AreEqual(2, fgp.Contents.Count);
			assertPoint(fgp.Contents[1], 1, 100, 0.25, -60);
			Assert.AreEqual(TraceSetting.DefaultColorTable[2], fgp.TraceSettings[1].Color1);

			// Spaces around header names are ignored, and −20 dB becomes gain 10^(−20/20) = 0.1.
			MeasuredData fgdbp = Support.OpenCsv(" F , GdB , P\n100,-20,-45\n");
			Assert.AreEqual(new AxisSetFGdBP(), fgdbp.DisplaySetting);
			assertPoint(fgdbp.Contents[0], 0, 100, 0.1, -45);

			// A=3, B=4 give gain √(3²+4²) = 5 and phase atan2(4, 3) ≈ 53.13 degrees.
			MeasuredData fab = Support.OpenCsv("F,A,B\n100,3,4\n");
			Assert.AreEqual(new AxisSetFAB(), fab.DisplaySetting);
			assertPoint(fab.Contents[0], 0, 100, 5, Math.Atan2(4, 3) * 180 / Math.PI);

			// Rows without a header are still read as frequency, gain and phase, but no display
			// setting is set.
			MeasuredData headerless = Support.OpenCsv("100,1,0\n200,2,90\n");
			Assert.IsNull(headerless.DisplaySetting);
			Assert.AreEqual(2, headerless.Contents[0].Points.Length);
			assertPoint(headerless.Contents[0], 1, 200, 2, 90);
		}

		[Test]
		public void ReportsTheLineOfAnInvalidValue()
		{
			FormatException error = Assert.Throws<FormatException>(() => Support.OpenCsv("F,G,P\n10,1,0\n20,x,0\n"));
			Assert.AreEqual("This file contains invalid value at line 3", error.Message);
		}

		[Test]
		public void SavesInEachFormatAndReadsBackEqual()
		{
			MeasuredData data = Support.OpenCsv("F,G,P\n10,1,10,0.5,-45\n1000,0.123456789,-170.5,2,135\n");
			// A null format writes no header, so the reopened data has a null display setting.
			foreach (AxisSet format in new AxisSet[] { new AxisSetFGP(), new AxisSetFGdBP(), new AxisSetFAB(), null })
			{
				string path = Path.GetTempFileName();
				FileStream stream = new FileStream(path, FileMode.Create);
				new DataPlot(data, new AxisSetFGP()).writeToStream(stream, format);
				Assert.IsFalse(stream.CanWrite, "the stream is closed");

				MeasuredData back = new MeasuredDataFactory2().fromFile(path);
				Assert.AreEqual(format, back.DisplaySetting);
				Assert.AreEqual(2, back.Contents.Count);
				for (int trace = 0; trace < 2; trace++)
				{
					for (int i = 0; i < 2; i++)
					{
						MeasuredDataContent.OperatedData point = data.Contents[trace].Points[i];
						assertPoint(back.Contents[trace], i, point.Frequency, point.Gain, point.Phase);
					}
				}
			}

			// Without F on the horizontal axis each trace keeps its own horizontal value: A1, -B1, A2, -B2.
			string plain = Path.GetTempFileName();
			// Per trace, A = G·cos P and −B = −G·sin P with P in degrees; for G=1, P=10 that gives
			// 0.985 and −0.174.
			new DataPlot(data, new AxisSetAminusB()).writeToStream(new FileStream(plain, FileMode.Create), null);
			string[] rows = File.ReadAllLines(plain);
			Assert.AreEqual(2, rows.Length);
			for (int i = 0; i < 2; i++)
			{
				string[] values = rows[i].Split(',');
				Assert.AreEqual(4, values.Length);
				for (int trace = 0; trace < 2; trace++)
				{
					MeasuredDataContent.OperatedData point = data.Contents[trace].Points[i];
					double radian = point.Phase * Math.PI / 180;
					Assert.AreEqual(point.Gain * Math.Cos(radian), double.Parse(values[2 * trace], CultureInfo.InvariantCulture), 1e-12);
					Assert.AreEqual(-point.Gain * Math.Sin(radian), double.Parse(values[2 * trace + 1], CultureInfo.InvariantCulture), 1e-12);
				}
			}
		}

		[Test]
		public void ZeroGainHasNoDecibelsSoThatFormatIsNotOffered()
		{
			// Gain 0 has no decibel value, since log10 of 0 is minus infinity, so only the dB
			// layout and its button are refused.
			MeasuredData data = Support.OpenCsv("10,1,0\n20,0,0\n");
			Assert.IsFalse(new AxisSetFGdBP().isAcceptable(data));
			Assert.IsTrue(new AxisSetFGP().isAcceptable(data));
			Assert.IsTrue(new AxisSetFAB().isAcceptable(data));

			using (FormatSelectForm form = new FormatSelectForm(new DataPlot(data, new AxisSetFGP())))
			{
				Assert.IsFalse(form.Controls.Find("buttonFdBGP", true)[0].Enabled);
				Assert.IsTrue(form.Controls.Find("buttonFGP", true)[0].Enabled);
				Assert.IsTrue(form.Controls.Find("buttonFab", true)[0].Enabled);
			}
		}

		[Test]
		public void AxesComputeTheirQuantityFromAPoint()
		{
			// With F=100, G=2, P=30: A = 2·cos 30° = √3, B = 2·sin 30° = 1, and the A-minus-B set
			// negates B to −1.
			MeasuredDataContent.OperatedData point = new MeasuredDataContent.OperatedData(100, 2, 30);
			Assert.AreEqual(100, new Axis("F", true).valueOf(point));
			Assert.AreEqual(20 * Math.Log10(2), new Axis("GdB", false).valueOf(point), 1e-12);
			Assert.AreEqual(Math.Sqrt(3), new Axis("A", false).valueOf(point), 1e-12);
			Assert.AreEqual(1, new Axis("B", false).valueOf(point), 1e-12);
			Assert.AreEqual(-1, new AxisSetAminusB().Vertical1.valueOf(point), 1e-12);
			Assert.AreEqual(30, new AxisSetPGdB().Horizontal.valueOf(point));
		}

		[Test]
		public void ConfigFileGivesKeyValuePairs()
		{
			// Keys and values are trimmed, a line without '=' is skipped, and only the first '='
			// splits.
			Hashtable table = new ParseConfigFileCommand(Support.TempFile("language = en\nno pair here\nkey=a=b\n")).execute();
			Assert.AreEqual(2, table.Count);
			Assert.AreEqual("en", table["language"]);
			Assert.AreEqual("a=b", table["key"]);
		}
	}
}
