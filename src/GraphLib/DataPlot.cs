using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace GraphLib
{
	/// <summary>
	/// One data as a graph shows it: the data and the axes it is drawn on.
	/// </summary>
	public class DataPlot
	{
		private MeasuredData measuredData;
		private AxisSet axisSet;

		public DataPlot(MeasuredData measuredData, AxisSet axisSet)
		{
			this.measuredData = measuredData;
			this.axisSet = axisSet;
		}

		public MeasuredData MeasuredData
		{
			get { return measuredData; }
		}

		/// <summary>
		/// Writes the data as CSV and closes the stream. With a format, a header line of its axis
		/// names comes first; without one, the axes on display are written with no header. Each
		/// row is one point: with the frequency on the horizontal axis, the frequency, then the
		/// vertical values of each trace that has that point; otherwise each such trace writes its
		/// own horizontal value, then its vertical values.
		/// </summary>
		public void writeToStream(Stream stream, AxisSet format)
		{
			AxisSet axes = format != null ? format : axisSet;
			List<Axis> verticals = new List<Axis>();
			verticals.Add(axes.Vertical1);
			if (axes.Vertical2 != null)
			{
				verticals.Add(axes.Vertical2);
			}

			using (StreamWriter writer = new StreamWriter(stream, new UTF8Encoding(false)))
			{
				if (format != null)
				{
					writer.WriteLine(axes.Horizontal.Name + "," + string.Join(",", verticals.ConvertAll(a => a.Name).ToArray()));
				}
				MeasuredDataContentCollection contents = measuredData.Contents;
				int rows = contents.Count > 0 ? contents[0].Points.Length : 0;
				for (int i = 0; i < rows; i++)
				{
					StringBuilder line = new StringBuilder(toText(axes.Horizontal.valueOf(contents[0].Points[i])));
					for (int trace = 0; trace < contents.Count && i < contents[trace].Points.Length; trace++)
					{
						if (trace > 0 && axes.Horizontal.Name != "F")
						{
							line.Append(',').Append(toText(axes.Horizontal.valueOf(contents[trace].Points[i])));
						}
						foreach (Axis axis in verticals)
						{
							line.Append(',').Append(toText(axis.valueOf(contents[trace].Points[i])));
						}
					}
					writer.WriteLine(line.ToString());
				}
			}
		}

		private static string toText(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}
	}
}
