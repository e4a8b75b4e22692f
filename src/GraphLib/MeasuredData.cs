using System.Collections.Generic;
using System.Drawing;

namespace GraphLib
{
	/// <summary>
	/// One trace (one channel) of measured points.
	/// </summary>
	public abstract class MeasuredDataContent
	{
		/// <summary>
		/// One point: frequency [Hz], linear gain and phase [deg].
		/// </summary>
		public class OperatedData
		{
			private double frequency;
			private double gain;
			private double phase;

			public OperatedData(double frequency, double gain, double phase)
			{
				this.frequency = frequency;
				this.gain = gain;
				this.phase = phase;
			}

			public double Frequency
			{
				get { return frequency; }
			}

			public double Gain
			{
				get { return gain; }
			}

			public double Phase
			{
				get { return phase; }
			}
		}

		public abstract OperatedData[] Points { get; }
	}

	/// <summary>
	/// A trace held as already converted points.
	/// </summary>
	public class MeasuredDataContentOperated : MeasuredDataContent
	{
		private OperatedData[] points;

		public MeasuredDataContentOperated(OperatedData[] points)
		{
			this.points = points;
		}

		public override OperatedData[] Points
		{
			get { return points; }
		}
	}

	public class MeasuredDataContentCollection : List<MeasuredDataContent>
	{
	}

	/// <summary>
	/// Colours of one trace: Color1 for its vertical-1 curve, Color2 for its vertical-2 curve.
	/// </summary>
	public class TraceSetting
	{
		public static readonly Color[] DefaultColorTable = {
			Color.Blue, Color.Red,
			Color.Green, Color.Magenta,
			Color.DarkOrange, Color.DarkCyan,
			Color.Black, Color.Brown,
		};

		private Color color1 = DefaultColorTable[0];
		private Color color2 = DefaultColorTable[1];

		public Color Color1
		{
			get { return color1; }
			set { color1 = value; }
		}

		public Color Color2
		{
			get { return color2; }
			set { color2 = value; }
		}
	}

	public class TraceSettingCollection : List<TraceSetting>
	{
	}

	/// <summary>
	/// The traces of one file or one device reading, with their colours.
	/// </summary>
	public class MeasuredData
	{
		private MeasuredDataContentCollection contents;
		private AxisSet displaySetting;
		private TraceSettingCollection traceSettings;
		private string filename = "";

		/// <param name="displaySetting">The axes the data came in; null when unknown.</param>
		public MeasuredData(MeasuredDataContentCollection contents, AxisSet displaySetting, TraceSettingCollection traceSettings)
		{
			this.contents = contents;
			this.displaySetting = displaySetting;
			this.traceSettings = traceSettings;
		}

		public MeasuredDataContentCollection Contents
		{
			get { return contents; }
		}

		public TraceSettingCollection TraceSettings
		{
			get { return traceSettings; }
		}

		public AxisSet DisplaySetting
		{
			get { return displaySetting; }
		}

		public string Filename
		{
			get { return filename; }
			set { filename = value; }
		}
	}

	/// <summary>
	/// Makes MeasuredData from a file or from an instrument.
	/// </summary>
	public interface MeasuredDataFactory
	{
		MeasuredData fromFile(string filename);

		MeasuredData fromDevice(DeviceInterface device, DeviceSetting deviceInfo, int dataNo);

		ProgressiveCommandExecuter Executer { set; }
	}
}
