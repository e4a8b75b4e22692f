/*
 * Supplies this program's dialogs through GraphLib.SettingFormFactory: GraphSettingForm2 for a
 * single data set, or for several data sets with a setting and an axis set, and
 * ConnectionSettingForm2 for a device factory.
 */
using System.Windows.Forms;

namespace Graph2nd
{
	public class SettingFormFactory2 : GraphLib.SettingFormFactory{
		public GraphLib.GraphSettingFormInterface createGraphSettingForm(GraphLib.MeasuredData data){
			return new GraphSettingForm2(data);
		}
		public GraphLib.GraphSettingFormInterface createGraphSettingForm(GraphLib.MeasuredData[] data, GraphLib.GraphSetting setting, GraphLib.AxisSet axisSet){
			return new GraphSettingForm2(data, setting, axisSet);
		}
		public Form createConnectionSettingForm(GraphLib.DeviceFactory deviceFactory){
			return new ConnectionSettingForm2(deviceFactory);
		}
	}
}
