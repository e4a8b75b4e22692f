/*
 * Startup step: saves the application settings, creates the batch measurement data folder if it is
 * missing, and writes a default VISA device setting file only when none exists. An existing file
 * is never overwritten. The method returns null.
 */
using System.IO;

namespace Graph2nd
{
    partial class InitApplicationCommand2 : GraphLib.InitApplicationCommand
    {
        public override object execute(GraphLib.ProgressiveCommandExecuter executer)
        {
            Properties.Settings.Default.Save();

            // create folder
            createFolder(Utility.BatchMeasureDataFolderPath);

            // create device setting file
            if (!File.Exists(Utility.DeviceSettingFilePath))
            {
                new GraphLib.DeviceSetting("VISA", "", "USB0::0x0D4A::0x000F::5022-742595::INSTR").saveAsXml(Utility.DeviceSettingFilePath);
            }
            return null;
        }

        /// <summary>
        /// Declared with new, so it hides the base createFolder. It does nothing if the folder
        /// exists.
        /// </summary>
        public new void createFolder(string path) {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }
    }
}
