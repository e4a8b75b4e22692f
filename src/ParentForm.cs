/*
 * MDI main window. Main starts it with InitApplicationCommand2 as the startup command. The save
 * menu hands the active child's data to a format dialog, and the remote menu opens the configured
 * device and shows the matching model's remote-control dialog modally. The device setting chosen
 * once is kept in currentDeviceSetting and reused on later clicks.
 */
using System;
using System.Windows.Forms;
using GraphLib;

namespace Graph2nd
{
	public partial class ParentForm : ParentFormBase
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
            Application.Run(new ParentForm(new InitApplicationCommand2()));
		}

        

        /// <summary>
        /// This constructor skips the base startup command and the CSV filter.
        /// </summary>
        public ParentForm()
		{
			InitializeComponent();
		}

		public ParentForm(Command initCommand) : base(initCommand) {
			InitializeComponent();
			// Set after InitializeComponent so it replaces any filter set earlier.
			openFileDialog.Filter = "CSV files (*.csv)|*.csv|All files|*.*";
		}

		private void fileSaveMenu_Click(object sender, EventArgs e)
		{
            if (this.ActiveMdiChild != null)
            {
                try
                {
                    // A child that is not a GraphForm gives null here. The resulting exception
                    // ends in the save error message.
                    GraphLib.DataPlot data = (ActiveMdiChild as GraphForm).ActiveData;
                    var formatSelectForm = new FormatSelectForm(data);
                    formatSelectForm.ShowDialog(this);
                }
                catch
                {
                    Utility.showErrorMessage("Failed to save data.");
                }
            }
		}

		private void deviceRemoteMenu_Click(object sender, EventArgs e){
			try
			{
				// The connection dialog appears only while no setting is stored. Cancelling
				// returns without opening a device.
				if (currentDeviceSetting == null) {
					using (GraphLib.DeviceConnectionForm form = new GraphLib.DeviceConnectionForm()) {
						if (form.ShowDialog(this) == DialogResult.OK) {
							currentDeviceSetting = form.GetDeviceSetting();
						}
						else{
							return;
						}
					}
				}
				
				// Open device
				GraphLib.DeviceSetting deviceSetting = currentDeviceSetting as GraphLib.DeviceSetting;
				
				// Names matching none of the three models do nothing.
				if (deviceSetting.Name.IndexOf("FRA5022") >= 0) 
				{
                    using (FRA5022 fra5022 = new FRA5022(GraphLib.DeviceFactoryBase.OpenDevice(deviceSetting)))
					{
                        // The form receives this window as its command executer. The nested using
                        // blocks dispose the form first and the device wrapper after it.
                        using (FRA5022RemoteControlForm controlForm = new FRA5022RemoteControlForm(fra5022, this))
						{
							controlForm.ShowDialog();
						}
					}
				}
				else
				{
					if (deviceSetting.Name.IndexOf("FRA5014") >= 0)
					{
                        using (FRA5014 fra5014 = new FRA5014(GraphLib.DeviceFactoryBase.OpenDevice(deviceSetting)))
						{
                            using (FRA5014RemoteControlForm controlForm = new FRA5014RemoteControlForm(fra5014, this))
							{
								controlForm.ShowDialog();
							}
						}
					}
					else
					{
						if (deviceSetting.Name.IndexOf("FRA5012") >= 0)
						{
                            using (FRA5012 fra5012 = new FRA5012(GraphLib.DeviceFactoryBase.OpenDevice(deviceSetting)))
							{
                                using (FRA5012RemoteControlForm controlForm = new FRA5012RemoteControlForm(fra5012, this))
								{
									controlForm.ShowDialog();
								}
							}
						}
					}
				}
			}
			catch
			{
                // This message covers failures from the connection dialog, from opening the device
                // and from the control dialog.
                Utility.showErrorMessage("Failed to open device.");
			}
		}
	}
}
