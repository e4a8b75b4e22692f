/*
 * Edits the connection setting held in entry 0 of a DeviceFactory's device list: either USB with a
 * serial number, or GPIB with an address from 0 to 30. The constructor copies that entry into the
 * controls and keeps it as oldSetting. The radio buttons enable only the group box that matches
 * the chosen connection. On OK, a new DeviceSetting replaces entry 0, and the device is opened and
 * sent an empty string as a test. If that succeeds the dialog closes with OK; on any exception it
 * shows a message and puts oldSetting back, so the list is left as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GraphLib;

namespace Graph2nd
{
    public class ConnectionSettingForm2 : Form
    {

        #region Private field

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton usbButton;
        private System.Windows.Forms.RadioButton gpibButton;
        private System.Windows.Forms.TextBox serialNoText;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox usbGroupBox;
        private System.Windows.Forms.GroupBox gpibGroupBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.NumericUpDown gpibAddressValue;
        private DeviceFactory deviceFactory;
        /// <summary>
        /// The entry that was in DeviceList[0] when the dialog opened, restored if the new setting
        /// cannot be opened.
        /// </summary>
        private DeviceSetting oldSetting;

        #endregion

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
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectionSettingForm2));
            this.usbButton = new System.Windows.Forms.RadioButton();
            this.gpibButton = new System.Windows.Forms.RadioButton();
            this.serialNoText = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.usbGroupBox = new System.Windows.Forms.GroupBox();
            this.gpibGroupBox = new System.Windows.Forms.GroupBox();
            this.gpibAddressValue = new System.Windows.Forms.NumericUpDown();
            this.label2 = new System.Windows.Forms.Label();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.usbGroupBox.SuspendLayout();
            this.gpibGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpibAddressValue)).BeginInit();
            this.SuspendLayout();
            // 
            // usbButton
            // 
            this.usbButton.AutoSize = true;
            this.usbButton.Checked = true;
            this.usbButton.Location = new System.Drawing.Point(20, 31);
            this.usbButton.Name = "usbButton";
            this.usbButton.Size = new System.Drawing.Size(46, 16);
            this.usbButton.TabIndex = 0;
            this.usbButton.TabStop = true;
            this.usbButton.Text = "USB";
            this.usbButton.UseVisualStyleBackColor = true;
            this.usbButton.CheckedChanged += new System.EventHandler(this.usbButton_CheckedChanged);
            // 
            // gpibButton
            // 
            this.gpibButton.AutoSize = true;
            this.gpibButton.Location = new System.Drawing.Point(20, 86);
            this.gpibButton.Name = "gpibButton";
            this.gpibButton.Size = new System.Drawing.Size(49, 16);
            this.gpibButton.TabIndex = 1;
            this.gpibButton.Text = "GPIB";
            this.gpibButton.UseVisualStyleBackColor = true;
            this.gpibButton.CheckedChanged += new System.EventHandler(this.gpibButton_CheckedChanged);
            // 
            // serialNoText
            // 
            this.serialNoText.Location = new System.Drawing.Point(79, 18);
            this.serialNoText.Name = "serialNoText";
            this.serialNoText.Size = new System.Drawing.Size(68, 19);
            this.serialNoText.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(56, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "Serial No.:";
            // 
            // usbGroupBox
            // 
            this.usbGroupBox.Controls.Add(this.label1);
            this.usbGroupBox.Controls.Add(this.serialNoText);
            this.usbGroupBox.Location = new System.Drawing.Point(82, 12);
            this.usbGroupBox.Name = "usbGroupBox";
            this.usbGroupBox.Size = new System.Drawing.Size(162, 49);
            this.usbGroupBox.TabIndex = 2;
            this.usbGroupBox.TabStop = false;
            // 
            // gpibGroupBox
            // 
            this.gpibGroupBox.Controls.Add(this.gpibAddressValue);
            this.gpibGroupBox.Controls.Add(this.label2);
            this.gpibGroupBox.Enabled = false;
            this.gpibGroupBox.Location = new System.Drawing.Point(83, 67);
            this.gpibGroupBox.Name = "gpibGroupBox";
            this.gpibGroupBox.Size = new System.Drawing.Size(162, 49);
            this.gpibGroupBox.TabIndex = 3;
            this.gpibGroupBox.TabStop = false;
            // 
            // gpibAddressValue
            // 
            this.gpibAddressValue.Location = new System.Drawing.Point(78, 18);
            this.gpibAddressValue.Maximum = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.gpibAddressValue.Name = "gpibAddressValue";
            this.gpibAddressValue.Size = new System.Drawing.Size(46, 19);
            this.gpibAddressValue.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(49, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "Address:";
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(82, 136);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(72, 21);
            this.okButton.TabIndex = 4;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(174, 136);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(70, 20);
            this.cancelButton.TabIndex = 5;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ConnectionSettingForm2
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(263, 169);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.gpibGroupBox);
            this.Controls.Add(this.usbGroupBox);
            this.Controls.Add(this.gpibButton);
            this.Controls.Add(this.usbButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionSettingForm2";
            this.Text = "Connection setting";
            this.usbGroupBox.ResumeLayout(false);
            this.usbGroupBox.PerformLayout();
            this.gpibGroupBox.ResumeLayout(false);
            this.gpibGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gpibAddressValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public ConnectionSettingForm2(GraphLib.DeviceFactory deviceFactory)
        {
            InitializeComponent();

            this.deviceFactory = deviceFactory;

            this.gpibAddressValue.KeyPress += new KeyPressEventHandler(gpibAddressValue_KeyPress);

            // The device list must hold at least one entry, or this indexing throws.
            DeviceSetting setting = deviceFactory.DeviceList[0];
            oldSetting = setting;

            if( setting.useUSB )
            {
                this.usbButton.Checked = true;
            }
            else
            {
                // Checking the GPIB radio button unchecks the USB one, so both CheckedChanged
                // handlers run and the group boxes swap their enabled state.
                this.gpibButton.Checked = true;
            }
            this.serialNoText.Text = setting.usbSerialNo;
            // NumericUpDown throws if the stored address lies outside its 0 to 30 range.
            this.gpibAddressValue.Value = setting.gpibAddress;
        }

        void gpibAddressValue_KeyPress( object sender, KeyPressEventArgs e )
        {
            // The address minimum is 0, so a minus sign can never give a valid value and is
            // swallowed.
            if( e.KeyChar == '-' )
            {
                e.Handled = true;
            }
        }

        private void usbButton_CheckedChanged( object sender, EventArgs e )
        {
            this.usbGroupBox.Enabled = this.usbButton.Checked;
        }

        private void gpibButton_CheckedChanged( object sender, EventArgs e )
        {
            this.gpibGroupBox.Enabled = this.gpibButton.Checked;
        }

        private void okButton_Click( object sender, EventArgs e )
        {
            try
            {
                // Entry 0 is replaced before the test, because open(0) connects using whatever
                // setting is stored at index 0.
                this.deviceFactory.DeviceList[0] = new GraphLib.DeviceSetting
                    (
                    oldSetting.Name,
                    "",
                    "",
                    this.serialNoText.Text,
                    (int)this.gpibAddressValue.Value,
                    this.usbButton.Checked
                    );
                using( GraphLib.DeviceInterface device = this.deviceFactory.open( 0 ) )
                {
                    // An exception from open or SendString lands in the catch below, which counts
                    // as a failed connection.
                    device.SendString( "" );
                }
                // The dialog closes with OK, so callers can tell it from closing the window.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch
            {
                MessageBox.Show( "Could not open device in current setting." );
                // Restoring oldSetting leaves entry 0 as it was before OK was pressed.
                this.deviceFactory.DeviceList[0] = oldSetting;
            }
        }

    }
}
