/*
 * A remote-control window for an FRA5014 that keeps one FRA5014.Status and shows it on three tabs.
 * Each tab holds a FRA5014ParametersSettingPanel built from its own parameter table, and all three
 * are given the same status object. The status can be replaced by reading it from the device
 * through the progressive command executer, or by loading an XML file. After either, update()
 * hands the new object to all three panels. The status can also be saved to XML, applied to the
 * device with setStatus, or printed as "name = value" lines. Further buttons send a device clear
 * or abort the running command through the device control panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;

namespace Graph2nd
{
	public class FRA5014RemoteControlForm : System.Windows.Forms.Form
	{
		private FRA5014 fra5014;
		private FRA5014.Status status;
		private GraphLib.ProgressiveCommandExecuter executer;
		private FRA5014ParametersSettingPanel systemParametersPanel;
		private FRA5014ParametersSettingPanel sweepParametersPanel;
		private FRA5014ParametersSettingPanel spotParametersPanel;

		private System.ComponentModel.IContainer components = null;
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
        private PrintDialog printDialog;
        private Button buttonBreak;
        private Button buttonDeviceClear;

		/// <summary>
		/// Designer constructor; fra5014, status, executer and the panels stay null.
		/// </summary>
		public FRA5014RemoteControlForm()
		{
			InitializeComponent();
		}

		public FRA5014RemoteControlForm( FRA5014 fra5014, GraphLib.ProgressiveCommandExecuter executer )
		{
			InitializeComponent();

			this.fra5014 = fra5014;
			// The panels start from a fresh Status, not from values read from the device.
			this.status = new FRA5014.Status();
			this.executer = executer;
			this.deviceControlPanel.Controller = fra5014;

			this.systemParametersPanel = new FRA5014ParametersSettingPanel(fra5014,status,FRA5014.Status.systemParameters);
			this.systemTabPage.Controls.Add( this.systemParametersPanel );

			this.sweepParametersPanel = new FRA5014ParametersSettingPanel(fra5014,status,FRA5014.Status.sweepParameters);
			this.sweepTabPage.Controls.Add( this.sweepParametersPanel );

			this.spotParametersPanel = new FRA5014ParametersSettingPanel(fra5014,status,FRA5014.Status.spotParameters);
			this.spotTabPage.Controls.Add( this.spotParametersPanel );
		}

		#region Event handler

		private void loadFromDeviceButton_Click(object sender, System.EventArgs e)
		{
			// Both controls are disabled while the read runs. They are re-enabled below whether it
			// succeeded or not, because the catch swallows the error.
			this.loadFromDeviceButton.Enabled = false;
			this.deviceControlPanel.Enabled = false;
			
			try
			{
				// The field is assigned only when the command returns, so a failed read keeps the
				// previous status.
				this.status = this.executer.executeProgrssiveCommand<FRA5014.Status>( new FRA5014.GetStatusCommand(fra5014));

				this.update();
			}
			catch
			{
				Utility.showErrorMessage( "Failed to load parameters from device." );
			}

			this.loadFromDeviceButton.Enabled = true;
			this.deviceControlPanel.Enabled = true;
		}

		private void loadFromFileButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( this.openFileDialog.ShowDialog(this) == DialogResult.OK )
				{
					// A new status is loaded and taken only once loading succeeds; if loading
					// throws, the form and the panels keep the old one.
					FRA5014.Status loaded = new FRA5014.Status();
					loaded.loadFromXml( openFileDialog.FileName );
					this.status = loaded;
					this.update();
				}
			}
			catch
			{
				Utility.showErrorMessage( "Failed to load parameters from file." );
			}
		}

		private void saveToFileButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				if( this.saveFileDialog.ShowDialog(this) == DialogResult.OK )
				{
					// Saves the status currently held by the form, which is the same object all
					// three panels were last given.
					this.status.saveAsXml( saveFileDialog.FileName );
				}
			}
			catch
			{
				Utility.showErrorMessage( "Failed to save parameters to file." );
			}
		}

		private void applyButton_Click(object sender, System.EventArgs e)
		{
			// Sends the form's current status object to the device; nothing here reads the text
			// boxes directly.
			this.fra5014.setStatus( status );
		}

		#endregion

		private void update()
		{
			// All three panels receive the same object, as in the constructor.
			this.systemParametersPanel.Status = this.status;
			this.sweepParametersPanel.Status = this.status;
			this.spotParametersPanel.Status = this.status;
		}

        private void printButton_Click( object sender, EventArgs e )
        {
            if( this.printDialog.ShowDialog() == DialogResult.OK )
            {
                // printDialog.Document is printDocument, so the printer chosen in the dialog is
                // the one used here.
                this.printDocument.Print();
            }
        }

        /// <summary>
        /// Draws every row of the system, spot and sweep tables, in that order, onto one page. Each
        /// row goes one measured line height below the last: column 0 gives the name and the value
        /// is looked up in the status by the key in column 1.
        /// </summary>
        private void printDocument_PrintPage( object sender, System.Drawing.Printing.PrintPageEventArgs e )
        {
            Graphics g = e.Graphics;
            string[][,] parameters = { FRA5014.Status.systemParameters, FRA5014.Status.spotParameters, FRA5014.Status.sweepParameters };
            float y = 0;
            foreach (string[,] items in parameters)
            {
                int length = items.GetLength(0);
                for (int i = 0; i < length; i++)
                {
                    string itemName = items[i, 0];
                    string itemValue = this.status[items[i, 1]];
                    string str = string.Format("{0} = {1}", itemName, itemValue);
                    SizeF size = g.MeasureString(str, this.Font);

                    g.DrawString(str, this.Font, Brushes.Black, 0, y);
                    y += size.Height;
                }
            }
        }

        private void buttonDeviceClear_Click( object sender, EventArgs e )
        {
            // Sends the device clear (the "DCL" button) to the instrument.
            this.fra5014.ClearDevice();
        }

        private void buttonBreak_Click( object sender, EventArgs e )
        {
            // Stops the command currently run by the device control panel.
            this.deviceControlPanel.AbortCommand();
        }

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// closeButton's DialogResult of Cancel closes the form when it is shown modally.
		/// saveFileDialog only offers .xml, while openFileDialog also allows all files.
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
			this.printDocument = new System.Drawing.Printing.PrintDocument();
			this.printDialog = new System.Windows.Forms.PrintDialog();
			this.buttonBreak = new System.Windows.Forms.Button();
			this.buttonDeviceClear = new System.Windows.Forms.Button();
			this.deviceControlPanel = new GraphLib.DeviceControlPanel();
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
			this.tabControl.Size = new System.Drawing.Size(673, 400);
			this.tabControl.TabIndex = 0;
			// 
			// systemTabPage
			// 
			this.systemTabPage.Location = new System.Drawing.Point(4, 21);
			this.systemTabPage.Name = "systemTabPage";
			this.systemTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.systemTabPage.Size = new System.Drawing.Size(665, 375);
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
			this.loadFromDeviceButton.Location = new System.Drawing.Point(258, 568);
			this.loadFromDeviceButton.Name = "loadFromDeviceButton";
			this.loadFromDeviceButton.Size = new System.Drawing.Size(108, 26);
			this.loadFromDeviceButton.TabIndex = 2;
			this.loadFromDeviceButton.Text = "Load from device";
			this.loadFromDeviceButton.UseVisualStyleBackColor = true;
			this.loadFromDeviceButton.Click += new System.EventHandler(this.loadFromDeviceButton_Click);
			// 
			// loadFromFileButton
			// 
			this.loadFromFileButton.Location = new System.Drawing.Point(372, 568);
			this.loadFromFileButton.Name = "loadFromFileButton";
			this.loadFromFileButton.Size = new System.Drawing.Size(86, 26);
			this.loadFromFileButton.TabIndex = 2;
			this.loadFromFileButton.Text = "Load from file";
			this.loadFromFileButton.UseVisualStyleBackColor = true;
			this.loadFromFileButton.Click += new System.EventHandler(this.loadFromFileButton_Click);
			// 
			// saveToFileButton
			// 
			this.saveToFileButton.Location = new System.Drawing.Point(464, 568);
			this.saveToFileButton.Name = "saveToFileButton";
			this.saveToFileButton.Size = new System.Drawing.Size(88, 26);
			this.saveToFileButton.TabIndex = 3;
			this.saveToFileButton.Text = "Save to file";
			this.saveToFileButton.UseVisualStyleBackColor = true;
			this.saveToFileButton.Click += new System.EventHandler(this.saveToFileButton_Click);
			// 
			// applyButton
			// 
			this.applyButton.Location = new System.Drawing.Point(372, 600);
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
			this.closeButton.Location = new System.Drawing.Point(464, 600);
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
			this.printButton.Location = new System.Drawing.Point(258, 600);
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(108, 25);
			this.printButton.TabIndex = 8;
			this.printButton.Text = "Print";
			this.printButton.UseVisualStyleBackColor = true;
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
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
			this.buttonBreak.Location = new System.Drawing.Point(158, 600);
			this.buttonBreak.Name = "buttonBreak";
			this.buttonBreak.Size = new System.Drawing.Size(94, 25);
			this.buttonBreak.TabIndex = 12;
			this.buttonBreak.Text = "Break";
			this.buttonBreak.UseVisualStyleBackColor = true;
			this.buttonBreak.Click += new System.EventHandler(this.buttonBreak_Click);
			// 
			// buttonDeviceClear
			// 
			this.buttonDeviceClear.Location = new System.Drawing.Point(158, 568);
			this.buttonDeviceClear.Name = "buttonDeviceClear";
			this.buttonDeviceClear.Size = new System.Drawing.Size(94, 25);
			this.buttonDeviceClear.TabIndex = 11;
			this.buttonDeviceClear.Text = "DCL";
			this.buttonDeviceClear.UseVisualStyleBackColor = true;
			this.buttonDeviceClear.Click += new System.EventHandler(this.buttonDeviceClear_Click);
			// 
			// deviceControlPanel
			// 
			this.deviceControlPanel.Location = new System.Drawing.Point(76, 421);
			this.deviceControlPanel.Name = "deviceControlPanel";
			this.deviceControlPanel.Size = new System.Drawing.Size(498, 136);
			this.deviceControlPanel.TabIndex = 1;
			// 
			// FRA5014RemoteControlForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(689, 644);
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
			this.Name = "FRA5014RemoteControlForm";
			this.Text = "Remote control";
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
