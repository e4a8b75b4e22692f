/*
 * Dialog that edits an FRA5022's parameters through one Status object held in status. Three
 * FRA5022ParametersSettingPanel instances show that object, one each for the system, sweep and
 * spot parameter tables. Loading from the device or from an XML file replaces status, and update()
 * then hands the new reference to all three panels. Apply sends status to the device, Save writes
 * it as XML, and Print lists every name and value pair.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;

namespace Graph2nd {
	public partial class FRA5022RemoteControlForm : Form {
        /// <summary>
        /// The designer container is released only on an explicit dispose. Form's own Dispose then
        /// releases the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The three tab pages are left empty here. The two-argument constructor adds the parameter
        /// panels.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRA5022RemoteControlForm));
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
            this.buttonDeviceClear = new System.Windows.Forms.Button();
            this.buttonBreak = new System.Windows.Forms.Button();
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
            this.deviceControlPanel.Controller = null;
            this.deviceControlPanel.Location = new System.Drawing.Point(8, 376);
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
            // buttonDeviceClear
            // 
            this.buttonDeviceClear.Location = new System.Drawing.Point(96, 515);
            this.buttonDeviceClear.Name = "buttonDeviceClear";
            this.buttonDeviceClear.Size = new System.Drawing.Size(94, 25);
            this.buttonDeviceClear.TabIndex = 9;
            this.buttonDeviceClear.Text = "DCL";
            this.buttonDeviceClear.UseVisualStyleBackColor = true;
            this.buttonDeviceClear.Click += new System.EventHandler(this.buttonDeviceClear_Click);
            // 
            // buttonBreak
            // 
            this.buttonBreak.Location = new System.Drawing.Point(96, 547);
            this.buttonBreak.Name = "buttonBreak";
            this.buttonBreak.Size = new System.Drawing.Size(94, 25);
            this.buttonBreak.TabIndex = 10;
            this.buttonBreak.Text = "Break";
            this.buttonBreak.UseVisualStyleBackColor = true;
            this.buttonBreak.Click += new System.EventHandler(this.buttonBreak_Click);
            // 
            // FRA5022RemoteControlForm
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
            this.Name = "FRA5022RemoteControlForm";
            this.Text = "Remote control";
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		private FRA5022 fra5022;

		/// <summary>
		/// The panels hold this same instance. Whenever it is replaced, update() must run so the
		/// panels see the new object.
		/// </summary>
		private FRA5022.Status status;

		private ProgressiveCommandExecuter executer;

		private FRA5022ParametersSettingPanel systemParametersPanel;

		private FRA5022ParametersSettingPanel sweepParametersPanel;

		private FRA5022ParametersSettingPanel spotParametersPanel;

		/// <summary>
		/// This constructor leaves fra5022, executer and the panels null, so the button handlers
		/// depend on the two-argument constructor.
		/// </summary>
		public FRA5022RemoteControlForm()
		{
			InitializeComponent();
		}

        public FRA5022RemoteControlForm(FRA5022 fra5022, ProgressiveCommandExecuter executer)
		{
			InitializeComponent();
			this.fra5022 = fra5022;
			status = new FRA5022.Status();
			this.executer = executer;
			
			deviceControlPanel.Controller = fra5022;
			
			// All three panels share the one status object and differ only in which parameter
			// table they show.
			systemParametersPanel = new FRA5022ParametersSettingPanel(fra5022, status, FRA5022.Status.systemParameters);
			systemTabPage.Controls.Add(systemParametersPanel);
			
			sweepParametersPanel = new FRA5022ParametersSettingPanel(fra5022, status, FRA5022.Status.sweepParameters);
			sweepTabPage.Controls.Add(sweepParametersPanel);
			
			spotParametersPanel = new FRA5022ParametersSettingPanel(fra5022, status, FRA5022.Status.spotParameters);
			spotTabPage.Controls.Add(spotParametersPanel);
		}
		
		private void loadFromDeviceButton_Click(object sender, EventArgs e)
		{
			// Both controls are disabled during the read to block a second request. Both are
			// enabled again whether the read succeeded or the error was shown.
			loadFromDeviceButton.Enabled = false;
			deviceControlPanel.Enabled = false;
			
			try
			{
                // If the command throws, status is not replaced and the panels keep showing the
                // previous values.
                status = executer.executeProgrssiveCommand<FRA5022.Status>(new FRA5022.GetStatusCommand(fra5022));
				update();
			}
			catch
			{
				Utility.showErrorMessage("Failed to load parameters from device.");
			}
			
			loadFromDeviceButton.Enabled = true;
			deviceControlPanel.Enabled = true;
		}

		private void loadFromFileButton_Click(object sender, EventArgs e)
		{
			try
			{
				if( openFileDialog.ShowDialog(this) == DialogResult.OK ) {
					// A fresh Status is loaded and taken only once loading succeeds, so a failed
					// load leaves status and the panels as they were.
					FRA5022.Status loaded = new FRA5022.Status();
					loaded.loadFromXml(openFileDialog.FileName);
					status = loaded;
					update();
				}
			}
			catch
			{
				Utility.showErrorMessage("Failed to load parameters from file.");
			}
		}

		private void saveToFileButton_Click(object sender, EventArgs e)
		{
			try
			{
				if( saveFileDialog.ShowDialog(this) == DialogResult.OK ) {
					// Writes the current status object, including any values the panels have put
					// into it.
					status.saveAsXml(saveFileDialog.FileName);
				}
			}
			catch
			{
				Utility.showErrorMessage("Failed to save parameters to file.");
			}
		}

		private void applyButton_Click(object sender, EventArgs e)
		{
			fra5022.setStatus(status);
		}
		
		private void update() {
			systemParametersPanel.Status = status;
			sweepParametersPanel.Status = status;
			spotParametersPanel.Status = status;
		}

		private void printButton_Click(object sender, EventArgs e)
		{
			// printDialog.Document is printDocument, so the printer chosen in the dialog is the
			// one Print uses.
			if( printDialog.ShowDialog() == DialogResult.OK ) {
				printDocument.Print();
			}
		}
		
		/// <summary>
		/// Prints the groups in the order system, spot, sweep, which differs from the tab order. In
		/// each row, column 0 is the printed name and column 1 is the key looked up in status. posY
		/// grows by each measured line height; with rows 15 tall, they are drawn at 0, 15 and 30.
		/// HasMorePages is never set, so one page is printed.
		/// </summary>
		private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
			Graphics g = e.Graphics;
			String[][,] parameters = {FRA5022.Status.systemParameters, FRA5022.Status.spotParameters, FRA5022.Status.sweepParameters};
			float posY = 0;
			
			foreach( String[,] group in parameters ) {
				int length = group.GetLength(0);
				for( int i = 0; i < length; i++ ) {
					String name = group[i,0];
					String value = status[group[i,1]];
					String content = String.Format("{0} = {1}", name, value);
					SizeF measure = g.MeasureString(content, this.Font);
					g.DrawString(content, this.Font, Brushes.Black, 0, posY);
					posY += measure.Height;
				}
			}
			
		}

		private void buttonDeviceClear_Click(object sender, EventArgs e)
		{
			fra5022.ClearDevice();
		}

		private void buttonBreak_Click(object sender, EventArgs e)
		{
			// Asks the control panel, which was given fra5022 as its controller, to abort the
			// command it is running.
			deviceControlPanel.AbortCommand();
		}
	}
}
