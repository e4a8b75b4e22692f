/*
 * Remote-control dialog for an FRA5012 device, with three tab pages that each hold a parameter
 * panel built from one of the Status parameter tables. All three panels receive the same Status
 * object owned by the form. Loading from the device through the progressive executer, or from an
 * XML file, replaces that object, and update() then hands it to every panel. Apply sends it to the
 * device, Save writes it to XML, and Print lists each named parameter with its current value.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Graph2nd
{
	/// <summary>
	/// FRA5012RemoteControlForm の概要の説明です。
	/// </summary>
	public class FRA5012RemoteControlForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.TabPage systemTabPage;
		private System.Windows.Forms.TabPage sweepTabPage;
		private System.Windows.Forms.TabPage spotTabPage;
		private System.Windows.Forms.Button loadFromDeviceButton;
		private System.Windows.Forms.Button loadFromFileButton;
		private System.Windows.Forms.Button saveToFileButton;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Button printButton;
		private GraphLib.DeviceControlPanel deviceControlPanel;
		private System.Drawing.Printing.PrintDocument printDocument;
		private System.Windows.Forms.PrintDialog printDialog;
		private System.Windows.Forms.Button buttonBreak;
		private System.Windows.Forms.Button buttonDeviceClear;

		private FRA5012 fra5012;
		/// <summary>
		/// The parameter set shared by all three panels; it is replaced wholesale on each load, so
		/// the panels keep the old object until update() reassigns it.
		/// </summary>
		private FRA5012.Status status;
		/// <summary>
		/// Used only to read the device status during Load from device.
		/// </summary>
		private GraphLib.ProgressiveCommandExecuter executer;
		private FRA5012ParametersSettingPanel systemParametersPanel;
		private FRA5012ParametersSettingPanel sweepParametersPanel;
		private FRA5012ParametersSettingPanel spotParametersPanel;


		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region コンストラクタおよびデストラクタ
		/// <summary>
		/// 本来は FRA5012RemoteControlForm.design.cs の InitializeComponent()内に記述
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRA5014RemoteControlForm));
			this.tabControl = new System.Windows.Forms.TabControl();
			this.systemTabPage = new System.Windows.Forms.TabPage();
			this.sweepTabPage = new System.Windows.Forms.TabPage();
			this.spotTabPage = new System.Windows.Forms.TabPage();
			this.loadFromDeviceButton = new System.Windows.Forms.Button();
			this.loadFromFileButton = new System.Windows.Forms.Button();
			this.saveToFileButton = new System.Windows.Forms.Button();
			this.applyButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.printButton = new System.Windows.Forms.Button();
			this.deviceControlPanel = new GraphLib.DeviceControlPanel();
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.buttonBreak = new System.Windows.Forms.Button();
			this.buttonDeviceClear = new System.Windows.Forms.Button();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.systemTabPage);
			this.tabControl.Controls.Add(this.sweepTabPage);
			this.tabControl.Controls.Add(this.spotTabPage);
			this.tabControl.Location = new System.Drawing.Point(4, 6);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(494, 364);
			this.tabControl.TabIndex = 0;
			// 
			// systemTabPage
			// 
			this.systemTabPage.Location = new System.Drawing.Point(4, 21);
			this.systemTabPage.Name = "systemTabPage";
			this.systemTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.systemTabPage.Size = new System.Drawing.Size(486, 339);
			this.systemTabPage.TabIndex = 0;
			this.systemTabPage.Text = "SYSTEM";
			this.systemTabPage.UseVisualStyleBackColor = true;
			// 
			// sweepTabPage
			// 
			this.sweepTabPage.Location = new System.Drawing.Point(4, 21);
			this.sweepTabPage.Name = "sweepTabPage";
			this.sweepTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.sweepTabPage.Size = new System.Drawing.Size(486, 339);
			this.sweepTabPage.TabIndex = 1;
			this.sweepTabPage.Text = "SWEEP";
			this.sweepTabPage.UseVisualStyleBackColor = true;
			// 
			// spotTabPage
			// 
			this.spotTabPage.Location = new System.Drawing.Point(4, 21);
			this.spotTabPage.Name = "spotTabPage";
			this.spotTabPage.Size = new System.Drawing.Size(486, 339);
			this.spotTabPage.TabIndex = 2;
			this.spotTabPage.Text = "SPOT";
			this.spotTabPage.UseVisualStyleBackColor = true;
			// 
			// loadFromDeviceButton
			// 
			this.loadFromDeviceButton.Location = new System.Drawing.Point(196, 514);
			this.loadFromDeviceButton.Name = "loadFromDeviceButton";
			this.loadFromDeviceButton.Size = new System.Drawing.Size(108, 26);
			this.loadFromDeviceButton.TabIndex = 2;
			this.loadFromDeviceButton.Text = "Load from device";
			this.loadFromDeviceButton.UseVisualStyleBackColor = true;
			this.loadFromDeviceButton.Click += new System.EventHandler(this.loadFromDeviceButton_Click);
			// 
			// loadFromFileButton
			// 
			this.loadFromFileButton.Location = new System.Drawing.Point(310, 514);
			this.loadFromFileButton.Name = "loadFromFileButton";
			this.loadFromFileButton.Size = new System.Drawing.Size(86, 26);
			this.loadFromFileButton.TabIndex = 2;
			this.loadFromFileButton.Text = "Load from file";
			this.loadFromFileButton.UseVisualStyleBackColor = true;
			this.loadFromFileButton.Click += new System.EventHandler(this.loadFromFileButton_Click);
			// 
			// saveToFileButton
			// 
			this.saveToFileButton.Location = new System.Drawing.Point(402, 514);
			this.saveToFileButton.Name = "saveToFileButton";
			this.saveToFileButton.Size = new System.Drawing.Size(88, 26);
			this.saveToFileButton.TabIndex = 3;
			this.saveToFileButton.Text = "Save to file";
			this.saveToFileButton.UseVisualStyleBackColor = true;
			this.saveToFileButton.Click += new System.EventHandler(this.saveToFileButton_Click);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(310, 546);
			this.applyButton.Name = "applyButton";
			this.applyButton.Size = new System.Drawing.Size(86, 26);
			this.applyButton.TabIndex = 6;
			this.applyButton.Text = "Apply";
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(402, 546);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(88, 26);
			this.closeButton.TabIndex = 6;
			this.closeButton.Text = "Close";
			this.closeButton.UseVisualStyleBackColor = true;
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = "openFileDialog";
			this.openFileDialog.Filter = "Setting files (*.xml)|*.xml|All files (*.*)|*.*";
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.Filter = "Setting files (*.xml)|*.xml";
			// 
			// printButton
			// 
			this.printButton.Location = new System.Drawing.Point(196, 546);
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(108, 25);
			this.printButton.TabIndex = 8;
			this.printButton.Text = "Print";
			this.printButton.UseVisualStyleBackColor = true;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// deviceControlPanel
			// 
			this.deviceControlPanel.Location = new System.Drawing.Point(4, 372);
			this.deviceControlPanel.Name = "deviceControlPanel";
			this.deviceControlPanel.Size = new System.Drawing.Size(498, 136);
			this.deviceControlPanel.TabIndex = 1;
			// 
			// printDocument
			// 
			this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
			// 
			// printDialog
			// 
			this.printDialog.Document = this.printDocument;
			this.printDialog.UseEXDialog = true;
			// 
			// buttonBreak
			// 
			this.buttonBreak.Location = new System.Drawing.Point(96, 546);
			this.buttonBreak.Name = "buttonBreak";
			this.buttonBreak.Size = new System.Drawing.Size(94, 25);
			this.buttonBreak.TabIndex = 12;
			this.buttonBreak.Text = "Break";
			this.buttonBreak.UseVisualStyleBackColor = true;
			this.buttonBreak.Click += new System.EventHandler(this.buttonBreak_Click);
			// 
			// buttonDeviceClear
			// 
			this.buttonDeviceClear.Location = new System.Drawing.Point(96, 514);
			this.buttonDeviceClear.Name = "buttonDeviceClear";
			this.buttonDeviceClear.Size = new System.Drawing.Size(94, 25);
			this.buttonDeviceClear.TabIndex = 11;
			this.buttonDeviceClear.Text = "DCL";
			this.buttonDeviceClear.UseVisualStyleBackColor = true;
			this.buttonDeviceClear.Click += new System.EventHandler(this.buttonDeviceClear_Click);
			// 
			// FRA5012RemoteControlForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(502, 584);
			this.Controls.Add(this.buttonBreak);
			this.Controls.Add(this.buttonDeviceClear);
			this.Controls.Add(this.deviceControlPanel);
			this.Controls.Add(this.printButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.applyButton);
			this.Controls.Add(this.saveToFileButton);
			this.Controls.Add(this.loadFromFileButton);
			this.Controls.Add(this.loadFromDeviceButton);
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "FRA5012RemoteControlForm";
			this.Text = "Remote control";
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FRA5012RemoteControlForm()
		{
			// Builds only the layout; the device, status, executer and panels stay unset here.
			InitializeComponent();
		}
		public FRA5012RemoteControlForm(FRA5012 fra5012, GraphLib.ProgressiveCommandExecuter executer)
		{
			InitializeComponent();

			this.fra5012 = fra5012;
			this.status = new FRA5012.Status();
			this.executer = executer;
			deviceControlPanel.Controller = fra5012;

			// Each panel gets the same status instance and one parameter table, so edits on any
			// tab land in one object that Apply and Save use.
			systemParametersPanel=new FRA5012ParametersSettingPanel(fra5012, status, FRA5012.Status.systemParameters);
			systemTabPage.Controls.Add(systemParametersPanel);

			sweepParametersPanel=new FRA5012ParametersSettingPanel(fra5012, status, FRA5012.Status.sweepParameters);
			sweepTabPage.Controls.Add(sweepParametersPanel);

			spotParametersPanel=new FRA5012ParametersSettingPanel(fra5012, status, FRA5012.Status.spotParameters);
			spotTabPage.Controls.Add(spotParametersPanel);
		}

		private void loadFromDeviceButton_Click(object sender, System.EventArgs e)
		{
			// Both controls are disabled so another load or a panel command cannot start while the
			// status is read; because re-enabling follows the try/catch, it happens on failure
			// too.
			loadFromDeviceButton.Enabled=false;
			deviceControlPanel.Enabled=false;

			try{
				// If the command throws, the assignment never happens and the previous status is
				// kept.
				status=executer.executeProgrssiveCommand<FRA5012.Status>
					(new FRA5012.GetStatusCommand(fra5012));

				// Required after the replacement, since the panels still reference the old Status
				// object.
				update();
			}catch{
				GraphLib.Utility.showErrorMessage("Failed to load parameters from device.");
			}

			loadFromDeviceButton.Enabled=true;
			deviceControlPanel.Enabled=true;
		}

		private void loadFromFileButton_Click(object sender, System.EventArgs e)
		{
			try{
				if(openFileDialog.ShowDialog(this)==DialogResult.OK){
					// A fresh Status is built for loading, so values missing from the file are
					// not carried over; it replaces the old one only once loading succeeds.
					FRA5012.Status loaded=new FRA5012.Status();
					loaded.loadFromXml(openFileDialog.FileName);
					status=loaded;
					update();
				}
			}catch{
				GraphLib.Utility.showErrorMessage("Failed to load parameters from file.");
			}
		}

		private void saveToFileButton_Click(object sender, System.EventArgs e)
		{
			try{
				if(saveFileDialog.ShowDialog(this)==DialogResult.OK)
					status.saveAsXml(saveFileDialog.FileName);
			}catch{
				GraphLib.Utility.showErrorMessage("Failed to save parameters to file.");
			}
		}

		private void applyButton_Click(object sender, System.EventArgs e)
		{
			// Sends the whole in-memory Status, including values loaded from a file that were
			// never sent to the device.
			fra5012.setStatus(status);
		}

		private void update()
		{
			systemParametersPanel.Status=status;
			sweepParametersPanel.Status=status;
			spotParametersPanel.Status=status;
		}

		private void printButton_Click(object sender, System.EventArgs e)
		{
			// printDialog.Document is printDocument, so the printer chosen in the dialog is the
			// one printDocument prints to.
			if(printDialog.ShowDialog()==DialogResult.OK)
				printDocument.Print(); 
		}

		/// <summary>
		/// Draws everything on a single page, since HasMorePages is left false.
		/// </summary>
		private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
		{
			const int top = 0;
			const int left = 0;

			Graphics g=e.Graphics;


			// Printed order is system, spot, sweep, which differs from the tab order.
			string[][,] allParameters={FRA5012.Status.systemParameters,
										 	FRA5012.Status.spotParameters,
										 	FRA5012.Status.sweepParameters};
			float y=top;

			foreach(string[,] parameters in allParameters){
				// Each row holds a display name in column 0 and the Status key in column 1.
				int n=parameters.GetLength(0);

				for(int k=0; k<n; k++){
					string name=parameters[k,0];
					string value=status[parameters[k,1]];
					
					// Placeholder rows with no name and parameters with no value are skipped
					// without leaving a blank line.
					if(name==""||value=="") continue;

					string printBuffer=string.Format("{0} = {1}", name, value);

					SizeF sz = g.MeasureString(printBuffer, this.Font);

					g.DrawString(printBuffer, this.Font, Brushes.Black, left, y);
					// Lines stack by measured height; three printed lines of height h land at y =
					// 0, h and 2h.
					y+=sz.Height;
				}
			}
		}

		private void buttonDeviceClear_Click(object sender, System.EventArgs e)
		{
		    fra5012.ClearDevice();
		}

		private void buttonBreak_Click(object sender, System.EventArgs e)
		{
            // Aborts the command running through the device control panel.
            deviceControlPanel.AbortCommand();	
		}

	}
}
