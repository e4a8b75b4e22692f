/*
 * Builds one label and one text box for each row of a two-column table of display name and
 * parameter key, and binds each box to the FRA5012.Status entry for that key. Every text change
 * writes the box's text into the status. Pressing Enter also sends "key value;" to the controller.
 * When the panel becomes visible, or a new Status is assigned, every box is reloaded from the
 * status, so the boxes show the status's current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GraphLib;

namespace Graph2nd
{
    public class FRA5012ParametersSettingPanel : UserControl
    {
        private DeviceController controller;
        private FRA5012.Status status;

        private Label[] labels;
        /// <summary>
        /// Starts empty, so update() has nothing to loop over when the parameterless constructor
        /// was used.
        /// </summary>
        private TextBox[] textBoxes = new TextBox[0];

        private IContainer components = null;

        protected override void Dispose( bool disposing )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ParametersSettingPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Name = "ParametersSettingPanel";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Designer constructor; controller and status stay null and no boxes are built.
        /// </summary>
        public FRA5012ParametersSettingPanel()
        {
            InitializeComponent();
        }

        public FRA5012ParametersSettingPanel(GraphLib.DeviceController controller, FRA5012.Status status, string[,] parameters )
        {
            InitializeComponent();

            this.controller = controller;
            this.status = status;

            this.SuspendLayout();

            int length = parameters.GetLength(0);

            // A table whose first name is empty counts as having no rows. The table needs at least
            // one row, or parameters[0, 0] throws.
            if (parameters[0, 0] == "") length = 0;

            this.labels = new Label[length];
            this.textBoxes = new TextBox[length];

            int x = 10;
            int y = 10;
            for (int i = 0; i < length; i++)
            {
                labels[i] = new Label();
                labels[i].Text = parameters[i, 0];
                labels[i].AutoSize = true;

                textBoxes[i] = new TextBox();
                // Tag carries the parameter key that the handlers and update() use to index the
                // status.
                textBoxes[i].Tag = parameters[i, 1];
                textBoxes[i].Top = i * 30 + y;
                textBoxes[i].Width = 100;
                textBoxes[i].KeyDown += new KeyEventHandler(ParametersSettingPanel_KeyDown);
                textBoxes[i].TextChanged += new EventHandler(ParametersSettingPanel_TextChanged);

                // Rows in the first half go in the left column, the rest in the right. With 4
                // rows, i = 0,1 go left and i = 2,3 go right at rows 0 and 1; with 5, i = 0..2 go
                // left and i = 3,4 go right at rows 0 and 1.
                if (i * 2 < length)
                {
                    labels[i].Location = new System.Drawing.Point(x, i * 30 + y);
                    textBoxes[i].Location = new System.Drawing.Point(x + 130, i * 30 + y);
                }
                else
                {
                    // The right-hand rows start over at row 0: (length+1)/2 is the number of rows
                    // in the left column.
                    labels[i].Location = new System.Drawing.Point(x + 240, (i - ((length + 1) / 2)) * 30 + y);
                    textBoxes[i].Location = new System.Drawing.Point(x + 370, (i - ((length + 1) / 2)) * 30 + y);
                }

                // Setting Text raises TextChanged, which writes this same value back into the
                // status.
                textBoxes[i].Text = status[(string)textBoxes[i].Tag];
            }

            this.Controls.AddRange(labels);
            this.Controls.AddRange(textBoxes);

            this.VisibleChanged += new EventHandler(ParametersSettingPanel_VisibleChanged);

            this.ResumeLayout();
        }

        void ParametersSettingPanel_TextChanged( object sender, EventArgs e )
        {
            TextBox textBox = (TextBox)sender;
            // Each keystroke updates the status; nothing goes to the device until Enter.
            status[(string)textBox.Tag] = textBox.Text;
        }

        void ParametersSettingPanel_KeyDown( object sender, KeyEventArgs e )
        {
            if( e.KeyData == Keys.Enter )
            {
                TextBox tb = (TextBox)sender;
                string parameter = (string)(tb.Tag);
                status[parameter] = tb.Text;
                // With key K and text 10, this sends "K 10;".
                this.controller.sendCommand( string.Format( "{0} {1};", parameter, tb.Text ) );
                e.Handled = true;
            }
        }

        /// <summary>
        /// VisibleChanged fires on hide as well as show, so the boxes reload both times.
        /// </summary>
        void ParametersSettingPanel_VisibleChanged( object sender, EventArgs e )
        {
            update();
        }

        public FRA5012.Status Status
        {
            set
            {
                this.status = value;
                update();
            }
        }

        /// <summary>
        /// Each assignment raises TextChanged, which stores the value back into the same status
        /// entry.
        /// </summary>
        private void update()
        {
            foreach( TextBox textBox in this.textBoxes )
            {
                textBox.Text = this.status[(string)textBox.Tag];
            }
        }
    }
}
