/*
 * Builds the application's starting configuration. It reads graph.ini, then loads the language
 * file named by its "language" entry. It returns a table holding a device factory built from
 * device.ini, the data and setting-form factories, and the language settings.
 */
using System.Collections;

namespace Graph2nd
{
	/// <summary>
	/// アプリケーションを初期状態に戻す
	/// </summary>
	public partial class InitApplicationCommand2 : GraphLib.Command
	{
		/// <summary>
		/// 実行
		/// </summary>
		/// <returns></returns>
		public Hashtable execute()
		{
			Hashtable graphSetting = new GraphLib.ParseConfigFileCommand("graph.ini").execute();
			// If "language" is missing, the indexer returns null and ToString throws
			// NullReferenceException.
			string filename = graphSetting["language"].ToString() + ".ini";
			Hashtable languageSetting = new GraphLib.ParseConfigFileCommand(filename).execute();

			// 設定するファイル
			Hashtable applicationSetting = new Hashtable();

			// デバイスファクトリは装置の性能によって変わる
			applicationSetting["deviceFactory"]
				= new DeviceFactory2nd(
					GraphLib.DeviceSettingFile.read("device.ini")
				);
			
			// その他はプログラムによって決定される
			applicationSetting["dataFactory"] = new MeasuredDataFactory2();
			applicationSetting["languageSetting"] = languageSetting;
			applicationSetting["settingFormFactory"] = new SettingFormFactory2();

			return applicationSetting;
		}
	}
}
