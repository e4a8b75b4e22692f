using System;

namespace GraphLib
{
	/// <summary>
	/// One axis of a graph: the quantity of a point it shows, its range and its scale.
	/// </summary>
	public class Axis
	{
		public enum AxisType { Horizonal, Vertical1, Vertical2 }

		/// <summary>
		/// The quantities an axis can show; F, G, GdB, P, A and B are also the CSV column headers.
		/// </summary>
		public static readonly string[] Names = { "F", "G", "GdB", "P", "A", "B", "-B" };

		private string name;
		private double min;
		private double max;
		private bool auto = true;
		private bool log;

		public Axis(string name, bool log)
		{
			if (Array.IndexOf(Names, name) < 0)
			{
				throw new ArgumentException("Unknown axis: " + name);
			}
			this.name = name;
			this.log = log;
		}

		public string Name
		{
			get { return name; }
		}

		public double Min
		{
			get { return min; }
			set { min = value; }
		}

		public double Max
		{
			get { return max; }
			set { max = value; }
		}

		public bool Auto
		{
			get { return auto; }
			set { auto = value; }
		}

		public bool Log
		{
			get { return log; }
		}

		/// <summary>
		/// The value this axis shows for a point: F, G, GdB = 20 log10 G, P, A = G cos P,
		/// B = G sin P (P in degrees) or -B.
		/// </summary>
		public double valueOf(MeasuredDataContent.OperatedData point)
		{
			double radian = point.Phase * Math.PI / 180.0;
			switch (name)
			{
				case "F": return point.Frequency;
				case "G": return point.Gain;
				case "GdB": return 20.0 * Math.Log10(point.Gain);
				case "P": return point.Phase;
				case "A": return point.Gain * Math.Cos(radian);
				case "B": return point.Gain * Math.Sin(radian);
				default: return -point.Gain * Math.Sin(radian);
			}
		}
	}

	/// <summary>
	/// The horizontal axis and the one or two vertical axes of a graph. Two sets are equal when
	/// their axes show the same quantities.
	/// </summary>
	public class AxisSet
	{
		private Axis horizontal;
		private Axis vertical1;
		private Axis vertical2;

		public AxisSet(Axis horizontal, Axis vertical1, Axis vertical2)
		{
			this.horizontal = horizontal;
			this.vertical1 = vertical1;
			this.vertical2 = vertical2;
		}

		public Axis Horizontal
		{
			get { return horizontal; }
		}

		public Axis Vertical1
		{
			get { return vertical1; }
		}

		/// <summary>
		/// Null when the set has no second vertical axis.
		/// </summary>
		public Axis Vertical2
		{
			get { return vertical2; }
		}

		/// <summary>
		/// Every point of every trace gives a finite value on each axis; a zero gain has no dB.
		/// </summary>
		public bool isAcceptable(MeasuredData data)
		{
			foreach (MeasuredDataContent content in data.Contents)
			{
				foreach (MeasuredDataContent.OperatedData point in content.Points)
				{
					foreach (Axis axis in new Axis[] { horizontal, vertical1, vertical2 })
					{
						if (axis != null && !isFinite(axis.valueOf(point)))
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		private static bool isFinite(double value)
		{
			return !double.IsNaN(value) && !double.IsInfinity(value);
		}

		private static string nameOf(Axis axis)
		{
			return axis == null ? "" : axis.Name;
		}

		public override bool Equals(object obj)
		{
			AxisSet other = obj as AxisSet;
			return other != null
				&& nameOf(horizontal) == nameOf(other.horizontal)
				&& nameOf(vertical1) == nameOf(other.vertical1)
				&& nameOf(vertical2) == nameOf(other.vertical2);
		}

		public override int GetHashCode()
		{
			return (nameOf(horizontal) + "," + nameOf(vertical1) + "," + nameOf(vertical2)).GetHashCode();
		}

		/// <summary>
		/// The set's name as a template, e.g. "F - GdB, P" or "A - B".
		/// </summary>
		public override string ToString()
		{
			string text = nameOf(horizontal) + " - " + nameOf(vertical1);
			return vertical2 == null ? text : text + ", " + nameOf(vertical2);
		}
	}

	/// <summary>Frequency (log) against gain in dB and phase.</summary>
	public class AxisSetFGdBP : AxisSet
	{
		public AxisSetFGdBP() : base(new Axis("F", true), new Axis("GdB", false), new Axis("P", false)) { }
	}

	/// <summary>Frequency (log) against linear gain and phase.</summary>
	public class AxisSetFGP : AxisSet
	{
		public AxisSetFGP() : base(new Axis("F", true), new Axis("G", false), new Axis("P", false)) { }
	}

	/// <summary>Frequency (log) against the real part A and the imaginary part B.</summary>
	public class AxisSetFAB : AxisSet
	{
		public AxisSetFAB() : base(new Axis("F", true), new Axis("A", false), new Axis("B", false)) { }
	}

	/// <summary>Phase against gain in dB.</summary>
	public class AxisSetPGdB : AxisSet
	{
		public AxisSetPGdB() : base(new Axis("P", false), new Axis("GdB", false), null) { }
	}

	/// <summary>A against B.</summary>
	public class AxisSetAB : AxisSet
	{
		public AxisSetAB() : base(new Axis("A", false), new Axis("B", false), null) { }
	}

	/// <summary>A against -B.</summary>
	public class AxisSetAminusB : AxisSet
	{
		public AxisSetAminusB() : base(new Axis("A", false), new Axis("-B", false), null) { }
	}
}
