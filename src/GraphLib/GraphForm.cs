using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// An MDI child that draws the traces of one or more data on a horizontal axis and one or two
	/// vertical axes.
	/// </summary>
	public class GraphForm : Form
	{
		private const int Gap = 6;
		private const int TickLength = 5;

		private MeasuredData[] data;
		private GraphSetting setting;
		private AxisSet axisSet;

		public GraphForm(MeasuredData[] data, GraphSetting setting, AxisSet axisSet)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
			DoubleBuffered = true;
			AutoScroll = true;
			apply(data, setting, axisSet);
		}

		public MeasuredData[] Data
		{
			get { return data; }
		}

		public GraphSetting GraphSetting
		{
			get { return setting; }
		}

		public AxisSet AxisSet
		{
			get { return axisSet; }
		}

		/// <summary>
		/// The first data as this graph shows it; null when there is no data.
		/// </summary>
		public DataPlot ActiveData
		{
			get { return data.Length > 0 ? new DataPlot(data[0], axisSet) : null; }
		}

		/// <summary>
		/// Takes new data, look and axes, resizes the window to fit the graph and redraws it.
		/// </summary>
		public void apply(MeasuredData[] data, GraphSetting setting, AxisSet axisSet)
		{
			this.data = data != null ? data : new MeasuredData[0];
			this.setting = setting;
			this.axisSet = axisSet;
			Text = this.data.Length > 0 && !string.IsNullOrEmpty(this.data[0].Filename) ? this.data[0].Filename : setting.Title;
			BackColor = setting.Color;
			using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
			{
				Size size = new GraphLayout(this, g).Size;
				AutoScrollMinSize = size;
				ClientSize = size;
			}
			Invalidate();
		}

		/// <summary>
		/// The range of the values the data give on an axis: all finite values of all traces (only
		/// the positive ones for a log axis), widened when it has no width. False when there is no
		/// such value.
		/// </summary>
		internal static bool range(Axis axis, MeasuredData[] data, out double min, out double max)
		{
			min = double.PositiveInfinity;
			max = double.NegativeInfinity;
			if (axis == null || data == null)
			{
				return false;
			}
			foreach (MeasuredData measuredData in data)
			{
				foreach (MeasuredDataContent content in measuredData.Contents)
				{
					foreach (MeasuredDataContent.OperatedData point in content.Points)
					{
						double value = axis.valueOf(point);
						if (isFinite(value) && (!axis.Log || value > 0))
						{
							min = Math.Min(min, value);
							max = Math.Max(max, value);
						}
					}
				}
			}
			if (min > max)
			{
				return false;
			}
			widen(axis.Log, ref min, ref max);
			return true;
		}

		/// <summary>
		/// Gives a range of no width some width: a decade each side on a log scale, 10 % (or 1
		/// around zero) each side on a linear one.
		/// </summary>
		private static void widen(bool log, ref double min, ref double max)
		{
			if (max > min)
			{
				return;
			}
			if (log)
			{
				min /= 10;
				max *= 10;
			}
			else
			{
				double delta = min == 0 ? 1 : Math.Abs(min) * 0.1;
				min -= delta;
				max += delta;
			}
		}

		private static bool isFinite(double value)
		{
			return !double.IsNaN(value) && !double.IsInfinity(value);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			GraphicsState state = g.Save();
			g.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
			draw(g, new GraphLayout(this, g));
			g.Restore(state);
		}

		private void draw(Graphics g, GraphLayout layout)
		{
			Rectangle plot = layout.Plot;
			Color fore = setting.Color.GetBrightness() < 0.5f ? Color.White : Color.Black;
			using (SolidBrush background = new SolidBrush(setting.Color))
			{
				g.FillRectangle(background, new Rectangle(Point.Empty, layout.Size));
			}
			g.SmoothingMode = SmoothingMode.None;

			// grid
			if (setting.ShowGrid)
			{
				using (Pen grid = new Pen(Color.FromArgb(96, fore)))
				{
					grid.DashStyle = DashStyle.Dot;
					foreach (double value in layout.H.Major)
					{
						float x = layout.x(value);
						g.DrawLine(grid, x, plot.Top, x, plot.Bottom);
					}
					foreach (double value in layout.V1.Major)
					{
						float y = layout.y(layout.V1, value);
						g.DrawLine(grid, plot.Left, y, plot.Right, y);
					}
				}
			}

			// traces
			GraphicsState state = g.Save();
			g.SetClip(plot, CombineMode.Intersect);
			foreach (MeasuredData measuredData in data)
			{
				for (int trace = 0; trace < measuredData.Contents.Count; trace++)
				{
					TraceSetting colors = trace < measuredData.TraceSettings.Count ? measuredData.TraceSettings[trace] : new TraceSetting();
					MeasuredDataContent.OperatedData[] points = measuredData.Contents[trace].Points;
					drawCurve(g, layout, layout.V1, points, colors.Color1);
					if (layout.V2 != null)
					{
						drawCurve(g, layout, layout.V2, points, colors.Color2);
					}
				}
			}
			g.Restore(state);

			// frame, scales and names
			using (Pen pen = new Pen(fore))
			using (SolidBrush brush = new SolidBrush(fore))
			using (StringFormat center = new StringFormat())
			using (StringFormat right = new StringFormat())
			{
				g.DrawRectangle(pen, plot);
				center.Alignment = StringAlignment.Center;
				right.Alignment = StringAlignment.Far;
				float half = Font.Height / 2f;

				drawMarks(g, pen, layout.H, true, v => new PointF(layout.x(v), plot.Bottom), 0, TickLength);
				foreach (double value in layout.H.Major)
				{
					g.DrawString(layout.H.label(value), Font, brush, layout.x(value), plot.Bottom + TickLength + 2, center);
				}
				g.DrawString(layout.H.Name, Font, brush, plot.Left + plot.Width / 2f, plot.Bottom + TickLength + 2 + Font.Height, center);

				drawMarks(g, pen, layout.V1, false, v => new PointF(plot.Left, layout.y(layout.V1, v)), -TickLength, 0);
				foreach (double value in layout.V1.Major)
				{
					g.DrawString(layout.V1.label(value), Font, brush, plot.Left - TickLength - 2, layout.y(layout.V1, value) - half, right);
				}
				g.DrawString(layout.V1.Name, Font, brush, plot.Left, plot.Top - half - Font.Height, center);

				if (layout.V2 != null)
				{
					drawMarks(g, pen, layout.V2, false, v => new PointF(plot.Right, layout.y(layout.V2, v)), 0, TickLength);
					foreach (double value in layout.V2.Major)
					{
						g.DrawString(layout.V2.label(value), Font, brush, plot.Right + TickLength + 2, layout.y(layout.V2, value) - half);
					}
					g.DrawString(layout.V2.Name, Font, brush, plot.Right, plot.Top - half - Font.Height, center);
				}
			}

			// title and file names
			if (!string.IsNullOrEmpty(setting.Title))
			{
				FontSetting font = fontOf(setting.TitleFont);
				using (SolidBrush brush = new SolidBrush(font.Color))
				{
					float width = g.MeasureString(setting.Title, font.Font).Width;
					g.DrawString(setting.Title, font.Font, brush, Math.Max(Gap, plot.Left + (plot.Width - width) / 2), Gap);
				}
			}
			float top = layout.FileNameTop;
			FontSetting fileNameFont = fontOf(setting.FileNameFont);
			using (SolidBrush brush = new SolidBrush(fileNameFont.Color))
			{
				foreach (string filename in layout.FileNames)
				{
					g.DrawString(filename, fileNameFont.Font, brush, plot.Left, top);
					top += fileNameFont.Font.GetHeight(g);
				}
			}
		}

		/// <summary>
		/// Draws the marks of a scale along one side of the plot; minor marks are half as long.
		/// </summary>
		private static void drawMarks(Graphics g, Pen pen, AxisScale scale, bool horizontal, Func<double, PointF> at, int from, int to)
		{
			foreach (List<double> marks in new List<double>[] { scale.Major, scale.Minor })
			{
				foreach (double value in marks)
				{
					PointF p = at(value);
					float a = marks == scale.Major ? from : from / 2f;
					float b = marks == scale.Major ? to : to / 2f;
					if (horizontal)
					{
						g.DrawLine(pen, p.X, p.Y + a, p.X, p.Y + b);
					}
					else
					{
						g.DrawLine(pen, p.X + a, p.Y, p.X + b, p.Y);
					}
				}
			}
		}

		/// <summary>
		/// Draws one curve of a trace, broken where a point has no value on the axes.
		/// </summary>
		private static void drawCurve(Graphics g, GraphLayout layout, AxisScale vertical, MeasuredDataContent.OperatedData[] points, Color color)
		{
			List<PointF> run = new List<PointF>();
			using (Pen pen = new Pen(color, 2))
			{
				for (int i = 0; i <= points.Length; i++)
				{
					float x = float.NaN, y = float.NaN;
					if (i < points.Length)
					{
						x = layout.x(layout.H.Axis.valueOf(points[i]));
						y = layout.y(vertical, vertical.Axis.valueOf(points[i]));
					}
					if (isFinite(x) && isFinite(y))
					{
						run.Add(new PointF(x, y));
					}
					else if (run.Count > 0)
					{
						if (run.Count == 1)
						{
							g.FillRectangle(pen.Brush, run[0].X - 1, run[0].Y - 1, 2, 2);
						}
						else
						{
							g.DrawLines(pen, run.ToArray());
						}
						run.Clear();
					}
				}
			}
		}

		private FontSetting fontOf(FontSetting font)
		{
			return font != null && font.Font != null ? font : new FontSetting(Font, ForeColor);
		}

		/// <summary>
		/// How one axis is drawn: its range, whether it is logarithmic and its marks.
		/// </summary>
		private class AxisScale
		{
			public readonly Axis Axis;
			public readonly List<double> Major = new List<double>();
			public readonly List<double> Minor = new List<double>();
			private double min;
			private double max;
			private bool log;

			public AxisScale(Axis axis, MeasuredData[] data)
			{
				Axis = axis;
				log = axis.Log;
				if (!axis.Auto)
				{
					min = Math.Min(axis.Min, axis.Max);
					max = Math.Max(axis.Min, axis.Max);
				}
				else if (!range(axis, data, out min, out max))
				{
					min = log ? 1 : 0;
					max = log ? 10 : 1;
				}
				if (!isFinite(min) || !isFinite(max))
				{
					min = 0;
					max = 1;
				}
				if (log && min <= 0)
				{
					log = false;
				}
				widen(log, ref min, ref max);

				if (log)
				{
					double first = Math.Floor(Math.Log10(min) + 1e-9);
					double last = Math.Ceiling(Math.Log10(max) - 1e-9);
					if (axis.Auto)
					{
						min = Math.Pow(10, first);
						max = Math.Pow(10, last);
					}
					for (double decade = first; decade <= last; decade++)
					{
						for (int m = 1; m < 10; m++)
						{
							double value = m * Math.Pow(10, decade);
							if (value >= min * (1 - 1e-9) && value <= max * (1 + 1e-9))
							{
								(m == 1 ? Major : Minor).Add(value);
							}
						}
					}
					if (Major.Count < 2)
					{
						Major.AddRange(Minor);
						Minor.Clear();
					}
				}
				else
				{
					double step = niceStep((max - min) / 6);
					if (axis.Auto)
					{
						min = Math.Floor(min / step + 1e-9) * step;
						max = Math.Ceiling(max / step - 1e-9) * step;
					}
					double first = Math.Ceiling(min / step - 1e-9);
					for (int i = 0; i <= 100 && (first + i) * step <= max + step * 1e-9; i++)
					{
						Major.Add((first + i) * step);
					}
				}
			}

			public string Name
			{
				get { return Axis.Name; }
			}

			/// <summary>
			/// Where a value lies on the scale: 0 at its minimum, 1 at its maximum.
			/// </summary>
			public double ratio(double value)
			{
				if (log)
				{
					return value > 0 ? Math.Log10(value / min) / Math.Log10(max / min) : double.NaN;
				}
				return (value - min) / (max - min);
			}

			public string label(double value)
			{
				return value.ToString("G6");
			}

			/// <summary>
			/// 1, 2 or 5 times a power of ten, the first not below the given step.
			/// </summary>
			private static double niceStep(double rough)
			{
				double power = Math.Pow(10, Math.Floor(Math.Log10(rough)));
				double mantissa = rough / power;
				return power * (mantissa <= 1 ? 1 : mantissa <= 2 ? 2 : mantissa <= 5 ? 5 : 10);
			}
		}

		/// <summary>
		/// Where the parts of the graph go when drawn with one Graphics.
		/// </summary>
		private class GraphLayout
		{
			public readonly AxisScale H;
			public readonly AxisScale V1;
			public readonly AxisScale V2;
			public readonly Rectangle Plot;
			public readonly Size Size;
			public readonly float FileNameTop;
			public readonly List<string> FileNames = new List<string>();

			public GraphLayout(GraphForm form, Graphics g)
			{
				GraphSetting setting = form.setting;
				Font font = form.Font;
				H = new AxisScale(form.axisSet.Horizontal, form.data);
				V1 = new AxisScale(form.axisSet.Vertical1, form.data);
				V2 = form.axisSet.Vertical2 != null ? new AxisScale(form.axisSet.Vertical2, form.data) : null;

				int width = (int)Math.Round(setting.Width * g.DpiX / 25.4);
				int height = (int)Math.Round(setting.Height * g.DpiY / 25.4);
				int titleHeight = string.IsNullOrEmpty(setting.Title) ? 0
					: (int)Math.Ceiling(g.MeasureString(setting.Title, form.fontOf(setting.TitleFont).Font).Height);
				int top = Gap + titleHeight + Gap + font.Height * 3 / 2;
				float hLabel = widest(g, font, H) / 2;
				int left = Gap + (int)Math.Ceiling(Math.Max(widest(g, font, V1) + TickLength + 2, Math.Max(hLabel, g.MeasureString(V1.Name, font).Width / 2)));
				int right = Gap + (int)Math.Ceiling(V2 != null ? widest(g, font, V2) + TickLength + 2 : hLabel);
				Plot = new Rectangle(left, top, width, height);

				FileNameTop = Plot.Bottom + TickLength + 2 + font.Height * 2 + Gap;
				float bottom = FileNameTop;
				if (setting.Show != null && setting.Show.FileName)
				{
					Font fileNameFont = form.fontOf(setting.FileNameFont).Font;
					foreach (MeasuredData measuredData in form.data)
					{
						if (!string.IsNullOrEmpty(measuredData.Filename))
						{
							FileNames.Add(measuredData.Filename);
							bottom += fileNameFont.GetHeight(g);
							right = Math.Max(right, (int)Math.Ceiling(g.MeasureString(measuredData.Filename, fileNameFont).Width) - width + Gap);
						}
					}
				}
				Size = new Size(Plot.Right + right + 1, (int)Math.Ceiling(bottom) + Gap);
			}

			private static float widest(Graphics g, Font font, AxisScale scale)
			{
				float width = 0;
				foreach (double value in scale.Major)
				{
					width = Math.Max(width, g.MeasureString(scale.label(value), font).Width);
				}
				return width;
			}

			/// <summary>
			/// The x of a horizontal value, clamped far outside the plot; NaN when it has none.
			/// </summary>
			public float x(double value)
			{
				return clamp(Plot.Left + H.ratio(value) * Plot.Width);
			}

			/// <summary>
			/// The y of a value on a vertical scale, clamped far outside the plot; NaN when it has none.
			/// </summary>
			public float y(AxisScale scale, double value)
			{
				return clamp(Plot.Bottom - scale.ratio(value) * Plot.Height);
			}

			private static float clamp(double pixel)
			{
				return isFinite(pixel) ? (float)Math.Max(-1e5, Math.Min(1e5, pixel)) : float.NaN;
			}
		}
	}
}
