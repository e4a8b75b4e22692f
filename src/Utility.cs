namespace Graph2nd
{
	/// <summary>
	/// The program's own paths beside GraphLib's helpers; relative, so they lie in the folder the
	/// program is started from.
	/// </summary>
	public class Utility : GraphLib.Utility
	{
		public static readonly string BatchMeasureDataFolderPath = "BatchMeasureData";

		public static readonly string DeviceSettingFilePath = "DeviceSetting.xml";
	}
}
