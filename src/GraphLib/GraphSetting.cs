using System.Drawing;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// A font and the colour it is drawn in.
	/// </summary>
	public class FontSetting
	{
		private Font font;
		private Color color;

		public FontSetting(Font font, Color color)
		{
			this.font = font;
			this.color = color;
		}

		public Font Font
		{
			get { return font; }
		}

		public Color Color
		{
			get { return color; }
		}
	}

	/// <summary>
	/// How a graph looks: title, background colour, plot size in mm, fonts and what is shown.
	/// </summary>
	public class GraphSetting
	{
		/// <summary>
		/// Which texts a graph shows beside its curves.
		/// </summary>
		public class ShowSetting
		{
			public bool FileName { get; set; }
			public bool DataTitle { get; set; }
			public bool Date { get; set; }
			public bool ProductName { get; set; }
			public bool OscAmplitude { get; set; }
			public bool OscDcBias { get; set; }
			public bool OscWave { get; set; }
			public bool SweepMaxFrequency { get; set; }
			public bool SweepMinFrequency { get; set; }
			public bool SweepResolution { get; set; }
			public bool IntegrationPeriod { get; set; }
			public bool DelayTime { get; set; }
			public bool HarmonicOrder { get; set; }
			public bool MeasureMode { get; set; }
			public bool AutoIntegration { get; set; }
			public bool AmplitudeCompression { get; set; }
			public bool SlowSweep { get; set; }
		}

		private string title;
		private Color color;
		private int width;
		private int height;
		private FontSetting fileNameFont;
		private FontSetting titleFont;
		private ShowSetting showSetting;
		private bool showGrid;

		/// <param name="width">Width of the plot area in mm.</param>
		/// <param name="height">Height of the plot area in mm.</param>
		/// <param name="dataTitleFont">Font of the data titles, which this graph does not draw.</param>
		/// <param name="conditionFont">Font of the measuring conditions, which this graph does not draw.</param>
		/// <param name="scaleFont">Font of the scales, which are drawn in the default font.</param>
		/// <param name="showGrid">Whether grid lines are drawn at the scale marks.</param>
		public GraphSetting(string title, Color color, int width, int height, FontSetting fileNameFont,
			FontSetting dataTitleFont, FontSetting conditionFont, FontSetting titleFont, FontSetting scaleFont,
			ShowSetting showSetting, bool showGrid)
		{
			this.title = title;
			this.color = color;
			this.width = width;
			this.height = height;
			this.fileNameFont = fileNameFont;
			this.titleFont = titleFont;
			this.showSetting = showSetting;
			this.showGrid = showGrid;
		}

		public string Title
		{
			get { return title; }
		}

		public Color Color
		{
			get { return color; }
		}

		public int Width
		{
			get { return width; }
		}

		public int Height
		{
			get { return height; }
		}

		public FontSetting FileNameFont
		{
			get { return fileNameFont; }
		}

		public FontSetting TitleFont
		{
			get { return titleFont; }
		}

		public ShowSetting Show
		{
			get { return showSetting; }
		}

		public bool ShowGrid
		{
			get { return showGrid; }
		}
	}

	/// <summary>
	/// The display-setting dialog as the main window uses it.
	/// </summary>
	public interface GraphSettingFormInterface
	{
		DialogResult ShowDialog();

		GraphSetting GraphSetting { get; }

		AxisSet AxisSet { get; }

		MeasuredData[] Data { get; }
	}

	/// <summary>
	/// Makes the program's own setting dialogs.
	/// </summary>
	public interface SettingFormFactory
	{
		GraphSettingFormInterface createGraphSettingForm(MeasuredData data);

		GraphSettingFormInterface createGraphSettingForm(MeasuredData[] data, GraphSetting setting, AxisSet axisSet);

		Form createConnectionSettingForm(DeviceFactory deviceFactory);
	}
}
