/*
 * Lets the user choose a CSV layout for one DataPlot and then writes it to a file. The constructor
 * tests the three axis sets against the plot's measured data, stores each acceptable set in its
 * radio button's Tag and disables the rest. The displayed-data choice carries a null Tag. Save
 * passes the checked button's Tag and a new file stream to writeToStream, and the form closes only
 * after the write returns.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Graph2nd
{
    /// <summary>
    /// FormatSelectForm の概要の説明です。
    /// </summary>
    public class FormatSelectForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton buttonDisplayed;
        private System.Windows.Forms.RadioButton buttonFGP;
        private System.Windows.Forms.RadioButton buttonFdBGP;
        private System.Windows.Forms.RadioButton buttonFab;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.GroupBox groupBox;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }


        #region コンストラクタおよびデストラクタ
        /// <summary>
        /// 本来は FormatSelectForm.design.cs の InitializeComponent()内に記述
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormatSelectForm));
			this.buttonDisplayed = new System.Windows.Forms.RadioButton();
			this.buttonFGP = new System.Windows.Forms.RadioButton();
			this.buttonFdBGP = new System.Windows.Forms.RadioButton();
			this.buttonFab = new System.Windows.Forms.RadioButton();
			this.buttonSave = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonDisplayed
			// 
			this.buttonDisplayed.AutoSize = true;
			this.buttonDisplayed.Checked = true;
			this.buttonDisplayed.Location = new System.Drawing.Point(8, 18);
			this.buttonDisplayed.Name = "buttonDisplayed";
			this.buttonDisplayed.Size = new System.Drawing.Size(178, 16);
			this.buttonDisplayed.TabIndex = 0;
			this.buttonDisplayed.TabStop = true;
			this.buttonDisplayed.Text = "Displayed data without header";
			this.buttonDisplayed.UseVisualStyleBackColor = true;
			// 
			// buttonFGP
			// 
			this.buttonFGP.AutoSize = true;
			this.buttonFGP.Location = new System.Drawing.Point(8, 40);
			this.buttonFGP.Name = "buttonFGP";
			this.buttonFGP.Size = new System.Drawing.Size(82, 16);
			this.buttonFGP.TabIndex = 1;
			this.buttonFGP.Text = "FGP format";
			this.buttonFGP.UseVisualStyleBackColor = true;
			// 
			// buttonFdBGP
			// 
			this.buttonFdBGP.AutoSize = true;
			this.buttonFdBGP.Location = new System.Drawing.Point(8, 62);
			this.buttonFdBGP.Name = "buttonFdBGP";
			this.buttonFdBGP.Size = new System.Drawing.Size(96, 16);
			this.buttonFdBGP.TabIndex = 2;
			this.buttonFdBGP.Text = "FGdBP format";
			this.buttonFdBGP.UseVisualStyleBackColor = true;
			// 
			// buttonFab
			// 
			this.buttonFab.AutoSize = true;
			this.buttonFab.Location = new System.Drawing.Point(8, 84);
			this.buttonFab.Name = "buttonFab";
			this.buttonFab.Size = new System.Drawing.Size(83, 16);
			this.buttonFab.TabIndex = 3;
			this.buttonFab.Text = "FAB format";
			this.buttonFab.UseVisualStyleBackColor = true;
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(22, 133);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(70, 24);
			this.buttonSave.TabIndex = 4;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(126, 133);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(73, 24);
			this.buttonCancel.TabIndex = 5;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// saveFileDialog
			// 
			this.saveFileDialog.DefaultExt = "csv";
			this.saveFileDialog.Filter = "CSV files (*.csv)|*.csv|All files|*.*";
			// 
			// groupBox
			// 
			this.groupBox.Controls.Add(this.buttonFdBGP);
			this.groupBox.Controls.Add(this.buttonFGP);
			this.groupBox.Controls.Add(this.buttonDisplayed);
			this.groupBox.Controls.Add(this.buttonFab);
			this.groupBox.Location = new System.Drawing.Point(14, 12);
			this.groupBox.Name = "groupBox";
			this.groupBox.Size = new System.Drawing.Size(194, 110);
			this.groupBox.TabIndex = 6;
			this.groupBox.TabStop = false;
			this.groupBox.Text = "Format";
			// 
			// FormatSelectForm
			// 
			this.AcceptButton = this.buttonSave;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(222, 169);
			this.Controls.Add(this.groupBox);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonSave);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormatSelectForm";
			this.Text = "Save as CSV";
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion
        private GraphLib.DataPlot activeData;

        public FormatSelectForm(GraphLib.DataPlot activeData)
        {
            InitializeComponent();

            this.activeData = activeData;

            // A null axis set stands for the displayed-data choice.
            buttonDisplayed.Tag = null;

            GraphLib.AxisSet axisSetFGP=new GraphLib.AxisSetFGP();
            GraphLib.AxisSet axisSetFdBGP=new GraphLib.AxisSetFGdBP();
            GraphLib.AxisSet axisSetFab=new GraphLib.AxisSetFAB();

            // A disabled button cannot be checked, and buttonDisplayed starts checked, so the
            // chosen Tag is always either null or an accepted axis set.
            if (axisSetFGP.isAcceptable(activeData.MeasuredData))
                buttonFGP.Tag = axisSetFGP;
            else
                buttonFGP.Enabled = false;

            if (axisSetFdBGP.isAcceptable(activeData.MeasuredData))
                buttonFdBGP.Tag = axisSetFdBGP;
            else
                buttonFdBGP.Enabled = false;

            if (axisSetFab.isAcceptable(activeData.MeasuredData))
                buttonFab.Tag = axisSetFab;
            else
                buttonFab.Enabled = false;
        }

        private GraphLib.AxisSet AxisSet
        {
            get
            {
                // Every child of groupBox is a RadioButton, so the cast in the loop holds; the
                // result is null if nothing is checked.
                foreach (RadioButton button in groupBox.Controls)
                    if (button.Checked)
                        return (GraphLib.AxisSet)button.Tag;

                return null;
            }
        }

        private void buttonSave_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    activeData.writeToStream(new FileStream(saveFileDialog.FileName, System.IO.FileMode.Create), AxisSet);
                    // Reached only if the write succeeds; on an exception the form stays open and
                    // shows the error.
                    Close();
                }
            }
            catch
            {
                GraphLib.Utility.showErrorMessage("Failed to save data.");
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Close();
        }


    }
}
