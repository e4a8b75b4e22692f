/*
 * Builds MeasuredData either from a file, through ReadDataFromFileCommand2, or from a device
 * chosen by the model text in its setting name. File data gets one TraceSetting per content entry.
 * Device data is fetched through the executer, which must be assigned through Executer before
 * fromDevice is called.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using GraphLib;
using Graph;

namespace Graph2nd
{
    class MeasuredDataFactory2 : MeasuredDataFactory
    {
        private ProgressiveCommandExecuter executer;

        public ProgressiveCommandExecuter Executer
        {
            set { executer = value; }
        }
   
        public MeasuredData fromFile(String filename)
        {
            // The result is looked up by the keys "content" and "displaySetting". The as-casts
            // give null when a value has another type.
            var result = new ReadDataFromFileCommand2(filename).execute();

            // make data content
            MeasuredDataContent[] values = result["content"] as MeasuredDataContent[];
            var content = new MeasuredDataContentCollection();
            content.AddRange(values);

            // make axis 
            AxisSet axes = result["displaySetting"] as AxisSet;

            // make trace setting
            TraceSettingCollection setting = new TraceSettingCollection();
            for (int i = 0; i < content.Count; i++)
            {
                TraceSetting ts = new TraceSetting();
                // Each trace takes two consecutive colours. Trace 2, for example, uses table
                // entries 4 and 5, so the table needs twice as many entries as there are traces.
                ts.Color1 = TraceSetting.DefaultColorTable[i * 2];
                ts.Color2 = TraceSetting.DefaultColorTable[i * 2 + 1];
                setting.Add(ts);
            }

            // return as measured data
            MeasuredData data = new MeasuredData(content, axes, setting);
            data.Filename = filename;
            return data;
        }

        /// <summary>
        /// Models are tested in the order FRA5022, FRA5014, FRA5012. A name matching none of them
        /// returns null.
        /// </summary>
        public MeasuredData fromDevice(DeviceInterface device, DeviceSetting deviceInfo, int dataNo)
        {
            if (deviceInfo.Name.IndexOf("FRA5022") >= 0)
            {
                // The using block disposes the model wrapper once the data is returned or the
                // command throws.
                using (var fra5022 = new FRA5022(device))
                {
                    MeasuredData data = executer.executeProgrssiveCommand<MeasuredData>(new FRA5022.GetMeasuredDataCommand(fra5022));
                    // The device name in parentheses stands in for a file name. A setting named
                    // "FRA5022 USB" gives "(FRA5022 USB)".
                    data.Filename = string.Format("({0})", deviceInfo.Name);
                    return data;

                }
            }
            else
            {
                if (deviceInfo.Name.IndexOf("FRA5014") >= 0)
                {
                    using (FRA5014 fra5014 = new FRA5014(device))
                    {
                        MeasuredData data = executer.executeProgrssiveCommand<MeasuredData>(new FRA5014.GetMeasuredDataCommand(fra5014));

                        data.Filename = string.Format("({0})", deviceInfo.Name);
                        return data;
                    }

                }
                else
                {
                    if (deviceInfo.Name.IndexOf("FRA5012") >= 0)
                    {
                        using (FRA5012 fra5012 = new FRA5012(device))
                        {
                            MeasuredData data = executer.executeProgrssiveCommand<MeasuredData>(new FRA5012.GetMeasuredDataCommand(fra5012));
                            data.Filename = string.Format("({0})", deviceInfo.Name);
                            return data;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }
    }
}
