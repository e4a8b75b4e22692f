/*
 * Runs a settings dialog for a graph's title, background color, size, fonts, data styles and three
 * axes, and returns them through read-only properties. The constructors build the layout and load
 * six axis templates into the combo box. They then put one axis panel on each axis tab and a data
 * panel on the Data tab; the third constructor then overwrites the controls with a given setting
 * and axis set. Picking a template pushes its axes into the panels, and a data change passes the
 * data panel's data to every axis panel. OK applies the data panel's choices, has each axis panel
 * recompute its range, then closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Collections;

using GraphLib;

namespace Graph2nd
{
	/// <summary>
	/// グラフの設定を行うフォーム
	/// </summary>
	public class GraphSettingForm2 : System.Windows.Forms.Form, GraphLib.GraphSettingFormInterface
	{
		private GraphLib.AxisSettingPanel horizontalAxisSettingPanel;
		private GraphLib.AxisSettingPanel vertical1AxisSettingPanel;
		private GraphLib.AxisSettingPanel vertical2AxisSettingPanel;
		private GraphLib.DataSettingPanel dataSettingPanel;

		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TabPage vertical2AxisTabPage;
		private System.Windows.Forms.TabPage vertical1AxisTabPage;
		private System.Windows.Forms.TabPage horizontalAxisTabPage;
		private System.Windows.Forms.TabPage dataSettingTabPage;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.GroupBox templateGroup;
		private System.Windows.Forms.ComboBox templateCombo;
		private System.Windows.Forms.GroupBox groupBox20;
		private System.Windows.Forms.Button fontTitle;
		private System.Windows.Forms.TextBox fontTitleText;
		private System.Windows.Forms.Button fontFileName;
		private System.Windows.Forms.TextBox fontFileNameText;
		private System.Windows.Forms.Label label30;
		private System.Windows.Forms.Label label27;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown graphWidth;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown graphHeight;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.Button graphColor;
		private System.Windows.Forms.TextBox graphTitle;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TabControl tabControl;

		private MeasuredData[] measuredData;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphSettingForm2));
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.vertical2AxisTabPage = new System.Windows.Forms.TabPage();
			this.vertical1AxisTabPage = new System.Windows.Forms.TabPage();
			this.horizontalAxisTabPage = new System.Windows.Forms.TabPage();
			this.dataSettingTabPage = new System.Windows.Forms.TabPage();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.templateGroup = new System.Windows.Forms.GroupBox();
			this.templateCombo = new System.Windows.Forms.ComboBox();
			this.groupBox20 = new System.Windows.Forms.GroupBox();
			this.fontTitle = new System.Windows.Forms.Button();
			this.fontTitleText = new System.Windows.Forms.TextBox();
			this.fontFileName = new System.Windows.Forms.Button();
			this.fontFileNameText = new System.Windows.Forms.TextBox();
			this.label30 = new System.Windows.Forms.Label();
			this.label27 = new System.Windows.Forms.Label();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.graphWidth = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.graphHeight = new System.Windows.Forms.NumericUpDown();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.graphColor = new System.Windows.Forms.Button();
			this.graphTitle = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPage4.SuspendLayout();
			this.templateGroup.SuspendLayout();
			this.groupBox20.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.graphWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.graphHeight)).BeginInit();
			this.groupBox5.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(240, 532);
			this.okButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(79, 22);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(333, 532);
			this.cancelButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(79, 22);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "Cancel";
			// 
			// vertical2AxisTabPage
			// 
			this.vertical2AxisTabPage.Location = new System.Drawing.Point(4, 21);
			this.vertical2AxisTabPage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.vertical2AxisTabPage.Name = "vertical2AxisTabPage";
			this.vertical2AxisTabPage.Size = new System.Drawing.Size(412, 485);
			this.vertical2AxisTabPage.TabIndex = 2;
			this.vertical2AxisTabPage.Text = "Vertical 2";
			this.vertical2AxisTabPage.UseVisualStyleBackColor = true;
			// 
			// vertical1AxisTabPage
			// 
			this.vertical1AxisTabPage.Location = new System.Drawing.Point(4, 21);
			this.vertical1AxisTabPage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.vertical1AxisTabPage.Name = "vertical1AxisTabPage";
			this.vertical1AxisTabPage.Size = new System.Drawing.Size(412, 485);
			this.vertical1AxisTabPage.TabIndex = 1;
			this.vertical1AxisTabPage.Text = "Vertical 1";
			this.vertical1AxisTabPage.UseVisualStyleBackColor = true;
			// 
			// horizontalAxisTabPage
			// 
			this.horizontalAxisTabPage.Location = new System.Drawing.Point(4, 21);
			this.horizontalAxisTabPage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.horizontalAxisTabPage.Name = "horizontalAxisTabPage";
			this.horizontalAxisTabPage.Size = new System.Drawing.Size(412, 485);
			this.horizontalAxisTabPage.TabIndex = 0;
			this.horizontalAxisTabPage.Text = "Horizontal";
			this.horizontalAxisTabPage.UseVisualStyleBackColor = true;
			// 
			// dataSettingTabPage
			// 
			this.dataSettingTabPage.Location = new System.Drawing.Point(4, 21);
			this.dataSettingTabPage.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.dataSettingTabPage.Name = "dataSettingTabPage";
			this.dataSettingTabPage.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.dataSettingTabPage.Size = new System.Drawing.Size(412, 485);
			this.dataSettingTabPage.TabIndex = 5;
			this.dataSettingTabPage.Text = "Data";
			this.dataSettingTabPage.UseVisualStyleBackColor = true;
			// 
			// tabPage4
			// 
			this.tabPage4.Controls.Add(this.templateGroup);
			this.tabPage4.Controls.Add(this.groupBox20);
			this.tabPage4.Controls.Add(this.groupBox6);
			this.tabPage4.Controls.Add(this.groupBox5);
			this.tabPage4.Controls.Add(this.graphTitle);
			this.tabPage4.Controls.Add(this.label1);
			this.tabPage4.Location = new System.Drawing.Point(4, 21);
			this.tabPage4.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(412, 485);
			this.tabPage4.TabIndex = 3;
			this.tabPage4.Text = "General";
			this.tabPage4.UseVisualStyleBackColor = true;
			// 
			// templateGroup
			// 
			this.templateGroup.Controls.Add(this.templateCombo);
			this.templateGroup.Location = new System.Drawing.Point(152, 72);
			this.templateGroup.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.templateGroup.Name = "templateGroup";
			this.templateGroup.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.templateGroup.Size = new System.Drawing.Size(251, 80);
			this.templateGroup.TabIndex = 7;
			this.templateGroup.TabStop = false;
			this.templateGroup.Text = "Template";
			// 
			// templateCombo
			// 
			this.templateCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.templateCombo.FormattingEnabled = true;
			this.templateCombo.Location = new System.Drawing.Point(26, 35);
			this.templateCombo.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.templateCombo.Name = "templateCombo";
			this.templateCombo.Size = new System.Drawing.Size(210, 20);
			this.templateCombo.TabIndex = 0;
			this.templateCombo.SelectedIndexChanged += new System.EventHandler(this.templateCombo_SelectedIndexChanged);
			// 
			// groupBox20
			// 
			this.groupBox20.Controls.Add(this.fontTitle);
			this.groupBox20.Controls.Add(this.fontTitleText);
			this.groupBox20.Controls.Add(this.fontFileName);
			this.groupBox20.Controls.Add(this.fontFileNameText);
			this.groupBox20.Controls.Add(this.label30);
			this.groupBox20.Controls.Add(this.label27);
			this.groupBox20.Location = new System.Drawing.Point(16, 249);
			this.groupBox20.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBox20.Name = "groupBox20";
			this.groupBox20.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBox20.Size = new System.Drawing.Size(386, 124);
			this.groupBox20.TabIndex = 5;
			this.groupBox20.TabStop = false;
			this.groupBox20.Text = "Font";
			// 
			// fontTitle
			// 
			this.fontTitle.Location = new System.Drawing.Point(309, 82);
			this.fontTitle.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.fontTitle.Name = "fontTitle";
			this.fontTitle.Size = new System.Drawing.Size(63, 23);
			this.fontTitle.TabIndex = 12;
			this.fontTitle.Text = "Change";
			this.fontTitle.Click += new System.EventHandler(this.fontTitle_Click);
			// 
			// fontTitleText
			// 
			this.fontTitleText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontTitleText.Location = new System.Drawing.Point(100, 81);
			this.fontTitleText.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.fontTitleText.Multiline = true;
			this.fontTitleText.Name = "fontTitleText";
			this.fontTitleText.Size = new System.Drawing.Size(200, 24);
			this.fontTitleText.TabIndex = 11;
			this.fontTitleText.Text = "abcd ABCD 0123456789";
			// 
			// fontFileName
			// 
			this.fontFileName.Location = new System.Drawing.Point(309, 30);
			this.fontFileName.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.fontFileName.Name = "fontFileName";
			this.fontFileName.Size = new System.Drawing.Size(63, 22);
			this.fontFileName.TabIndex = 6;
			this.fontFileName.Text = "Change";
			this.fontFileName.Click += new System.EventHandler(this.fontFileName_Click);
			// 
			// fontFileNameText
			// 
			this.fontFileNameText.ForeColor = System.Drawing.SystemColors.WindowText;
			this.fontFileNameText.Location = new System.Drawing.Point(100, 32);
			this.fontFileNameText.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.fontFileNameText.Multiline = true;
			this.fontFileNameText.Name = "fontFileNameText";
			this.fontFileNameText.Size = new System.Drawing.Size(200, 23);
			this.fontFileNameText.TabIndex = 5;
			this.fontFileNameText.Text = "abcd ABCD 0123456789";
			// 
			// label30
			// 
			this.label30.Location = new System.Drawing.Point(29, 79);
			this.label30.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label30.Name = "label30";
			this.label30.Size = new System.Drawing.Size(67, 23);
			this.label30.TabIndex = 3;
			this.label30.Text = "Graph title:";
			this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label27
			// 
			this.label27.Location = new System.Drawing.Point(12, 30);
			this.label27.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label27.Name = "label27";
			this.label27.Size = new System.Drawing.Size(84, 22);
			this.label27.TabIndex = 0;
			this.label27.Text = "File name:";
			this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.label3);
			this.groupBox6.Controls.Add(this.graphWidth);
			this.groupBox6.Controls.Add(this.label2);
			this.groupBox6.Controls.Add(this.graphHeight);
			this.groupBox6.Location = new System.Drawing.Point(18, 158);
			this.groupBox6.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBox6.Size = new System.Drawing.Size(384, 85);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Graph size[mm]";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(236, 41);
			this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(42, 16);
			this.label3.TabIndex = 2;
			this.label3.Text = "height:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// graphWidth
			// 
			this.graphWidth.Increment = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.graphWidth.Location = new System.Drawing.Point(100, 41);
			this.graphWidth.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.graphWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.graphWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.graphWidth.Name = "graphWidth";
			this.graphWidth.Size = new System.Drawing.Size(58, 19);
			this.graphWidth.TabIndex = 1;
			this.graphWidth.Value = new decimal(new int[] {
            225,
            0,
            0,
            0});
			this.graphWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.graphWidth_KeyPress);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(52, 41);
			this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 16);
			this.label2.TabIndex = 0;
			this.label2.Text = "width:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// graphHeight
			// 
			this.graphHeight.Location = new System.Drawing.Point(284, 41);
			this.graphHeight.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.graphHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
			this.graphHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.graphHeight.Name = "graphHeight";
			this.graphHeight.Size = new System.Drawing.Size(58, 19);
			this.graphHeight.TabIndex = 5;
			this.graphHeight.Value = new decimal(new int[] {
            120,
            0,
            0,
            0});
			this.graphHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.graphHeight_KeyPress);
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.graphColor);
			this.groupBox5.Location = new System.Drawing.Point(16, 72);
			this.groupBox5.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Padding = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.groupBox5.Size = new System.Drawing.Size(126, 80);
			this.groupBox5.TabIndex = 3;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Background color";
			// 
			// graphColor
			// 
			this.graphColor.Location = new System.Drawing.Point(8, 16);
			this.graphColor.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.graphColor.Name = "graphColor";
			this.graphColor.Size = new System.Drawing.Size(110, 56);
			this.graphColor.TabIndex = 0;
			this.graphColor.Click += new System.EventHandler(this.graphColor_Click);
			// 
			// graphTitle
			// 
			this.graphTitle.Location = new System.Drawing.Point(16, 32);
			this.graphTitle.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.graphTitle.Name = "graphTitle";
			this.graphTitle.Size = new System.Drawing.Size(136, 19);
			this.graphTitle.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(105, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Title:";
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPage4);
			this.tabControl.Controls.Add(this.dataSettingTabPage);
			this.tabControl.Controls.Add(this.horizontalAxisTabPage);
			this.tabControl.Controls.Add(this.vertical1AxisTabPage);
			this.tabControl.Controls.Add(this.vertical2AxisTabPage);
			this.tabControl.Location = new System.Drawing.Point(6, 3);
			this.tabControl.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.Size = new System.Drawing.Size(420, 510);
			this.tabControl.TabIndex = 15;
			// 
			// GraphSettingForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(437, 575);
			this.Controls.Add(this.tabControl);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GraphSettingForm2";
			this.Text = "Display setting";
			this.tabPage4.ResumeLayout(false);
			this.tabPage4.PerformLayout();
			this.templateGroup.ResumeLayout(false);
			this.groupBox20.ResumeLayout(false);
			this.groupBox20.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.graphWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.graphHeight)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// コンストラクタで通常入力を設定
		/// </summary>
		public GraphSettingForm2(MeasuredData measureData)
			: this(new MeasuredData[] { measureData })
		{ }

		/// <summary>
		/// コンストラクタで通常入力を設定
		/// </summary>
		public GraphSettingForm2(MeasuredData[] measuredData)
		{
			// This must run first, because every line below uses controls that it creates.
			InitializeComponent();

			this.measuredData = measuredData;

			graphTitle.Text = "Untitled";
			graphColor.BackColor = Color.WhiteSmoke;

			// The order here fixes the combo indices; index 0 is the template chosen when no
			// single saved setting applies.
			templateCombo.Items.Add(new GraphLib.AxisSetFGdBP());
			templateCombo.Items.Add(new GraphLib.AxisSetFGP());
			templateCombo.Items.Add(new GraphLib.AxisSetFAB());
			templateCombo.Items.Add(new GraphLib.AxisSetPGdB());
			templateCombo.Items.Add(new GraphLib.AxisSetAB());
			templateCombo.Items.Add(new GraphLib.AxisSetAminusB());

			// The panels must exist before any SelectedIndex is set below, since that raises
			// templateCombo_SelectedIndexChanged, which calls applyTemplate on all three axis
			// panels.
			horizontalAxisSettingPanel = new GraphLib.AxisSettingPanel(Axis.AxisType.Horizonal, measuredData);
			horizontalAxisTabPage.Controls.Add(horizontalAxisSettingPanel);

			vertical1AxisSettingPanel = new GraphLib.AxisSettingPanel(Axis.AxisType.Vertical1, measuredData);
			vertical1AxisTabPage.Controls.Add(vertical1AxisSettingPanel);

			vertical2AxisSettingPanel = new GraphLib.AxisSettingPanel(Axis.AxisType.Vertical2, measuredData);
			vertical2AxisTabPage.Controls.Add(vertical2AxisSettingPanel);

			dataSettingPanel = new GraphLib.DataSettingPanel(measuredData);
			dataSettingTabPage.Controls.Add(dataSettingPanel);

			// Keeps the axis panels' data in step with later edits on the Data tab.
			dataSettingPanel.DataChanged += new EventHandler(dataSettingPanel_DataChanged);

			// A saved template is restored only when exactly one data set is open. If IndexOf
			// finds no matching item it returns -1, which leaves nothing selected and the change
			// handler skips applyTemplate.
			if (measuredData.Length == 1
				&& measuredData[0].DisplaySetting != null)
			{
				templateCombo.SelectedIndex = templateCombo.Items.IndexOf(measuredData[0].DisplaySetting);
			}
			else
			{
				// Used when several data sets are open or none has a saved setting; it applies the
				// first template.
				templateCombo.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// コンストラクタで簡易入力を設定
		/// </summary>
		public GraphSettingForm2(
			MeasuredData[] measuredData,
			GraphSetting graphSetting,
			AxisSet axisSet)
			: this(measuredData)
		{
			// テンプレートをセット
			templateCombo.SelectedIndex = templateCombo.Items.IndexOf(axisSet);

			// グラフ設定
			graphTitle.Text = graphSetting.Title;
			// These run after the template selection in the base constructor and above, so they
			// replace whatever that selection set.
			graphColor.BackColor = graphSetting.Color;
			// Assigning a value outside the spinner's range of 1 to 10000 throws
			// ArgumentOutOfRangeException.
			graphWidth.Value = graphSetting.Width;
			graphHeight.Value = graphSetting.Height;

			// フォント設定
			fontFileNameText.Font = graphSetting.FileNameFont.Font;
			// The sample text boxes hold the chosen font and color; the GraphSetting getter reads
			// them back from there.
			fontFileNameText.ForeColor = graphSetting.FileNameFont.Color;
			fontTitleText.Font = graphSetting.TitleFont.Font;
			fontTitleText.ForeColor = graphSetting.TitleFont.Color;

			// 軸の設定
			horizontalAxisSettingPanel.Axis = axisSet.Horizontal;
			// Like the horizontal axis, these come after the template selection, so these axes
			// override the template's.
			vertical1AxisSettingPanel.Axis = axisSet.Vertical1;
			vertical2AxisSettingPanel.Axis = axisSet.Vertical2;
		}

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

		/// <summary>
		/// データが変更された時の処理
		/// </summary>
		private void dataSettingPanel_DataChanged(object sender, EventArgs e)
		{
			// All three axis panels get the same array from the data panel.
			horizontalAxisSettingPanel.Data = dataSettingPanel.Data;
			vertical1AxisSettingPanel.Data = dataSettingPanel.Data;
			vertical2AxisSettingPanel.Data = dataSettingPanel.Data;
		}

		/// <summary>
		/// OKボタンが押された時の処理
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			// This runs before Close, so the panels are updated when ShowDialog returns. The
			// button's DialogResult makes that return value OK.
			applyOperationMode();

			Close();
		}

		/// <summary>
		/// グラフの設定
		/// </summary>
		public GraphSetting GraphSetting
		{
			get
			{
				// The title is cut to 60 width units. A character below 256 counts as 1 unit and
				// any other as 2, and characters are kept while the running total stays at or
				// under 60. For example, "A" followed by 30 kanji totals 61, so the last kanji is
				// dropped. Since the total only grows, nothing after the first overflow is kept.
				StringBuilder buf = new StringBuilder();
				int bufferSize = 0;
				foreach (char newc in graphTitle.Text.ToCharArray())
				{
					if (newc < 256) bufferSize++;
					else bufferSize += 2;

					if (bufferSize <= 60)
					{
						buf.Append(newc);
					}
				}

				// Each read builds a new GraphSetting from the current control values; width and
				// height are cast from the spinners' decimal values.
				return new GraphSetting(
										buf.ToString(),
										graphColor.BackColor,
										(int)graphWidth.Value,
										(int)graphHeight.Value,
										new FontSetting(fontFileNameText.Font, fontFileNameText.ForeColor),
										null, null,
										new FontSetting(fontTitleText.Font, fontTitleText.ForeColor),
										null,
										makeShowSettingForGraph(),
										true);
			}
		}

		/// <summary>
		/// グラフに対してのShowSettingを作成して返す
		/// </summary>
		private GraphSetting.ShowSetting makeShowSettingForGraph()
		{
			// Only the file name is switched on; every other item is turned off.
			GraphSetting.ShowSetting showSetting = new GraphSetting.ShowSetting();

			showSetting.FileName = true;
			showSetting.DataTitle = false;
			showSetting.Date = false;
			showSetting.ProductName = false;

			showSetting.OscAmplitude = false;
			showSetting.OscDcBias = false;
			showSetting.OscWave = false;
			showSetting.SweepMaxFrequency = false;
			showSetting.SweepMinFrequency = false;
			showSetting.SweepResolution = false;
			showSetting.IntegrationPeriod = false;
			showSetting.DelayTime = false;
			showSetting.HarmonicOrder = false;
			showSetting.MeasureMode = false;
			showSetting.AutoIntegration = false;
			showSetting.AmplitudeCompression = false;
			showSetting.SlowSweep = false;

			return showSetting;
		}

		/// <summary>
		/// 水平軸の設定
		/// </summary>
		public Axis HorizonAxis
		{
			get { return horizontalAxisSettingPanel.Axis; }
		}

		/// <summary>
		/// 垂直軸1の設定
		/// </summary>
		public Axis Vertical1Axis
		{
			get { return vertical1AxisSettingPanel.Axis; }
		}

		/// <summary>
		/// 垂直軸2の設定
		/// </summary>
		public Axis Vertical2Axis
		{
			get { return vertical2AxisSettingPanel.Axis; }
		}

		/// <summary>
		/// 軸の設定
		/// </summary>
		public AxisSet AxisSet
		{
			get
			{
				// Each read makes a new AxisSet from the three panels' current axes.
				return new AxisSet(HorizonAxis, Vertical1Axis, Vertical2Axis);
			}
		}

		/// <summary>
		/// データの設定
		/// </summary>
		public MeasuredData[] Data
		{
			get { return dataSettingPanel.Data; }
		}

		/// <summary>
		/// グラフの色を選択する
		/// </summary>
		private void graphColor_Click(object sender, System.EventArgs e)
		{
			// The dialog starts from the current color, and its result becomes the button's color,
			// which the GraphSetting getter reads.
			graphColor.BackColor = Utility.ColorSelectDialog(graphColor.BackColor);
		}

		/// <summary>
		/// ファイル名のフォントを設定する
		/// </summary>
		private void fontFileName_Click(object sender, System.EventArgs e)
		{
			// The returned table must hold "font" and "color" entries; unboxing a missing "color"
			// entry throws NullReferenceException.
			Hashtable setting = Utility.FontSelectDialog(fontFileNameText.Font, fontFileNameText.ForeColor);
			fontFileNameText.Font = (Font)setting["font"];
			fontFileNameText.ForeColor = (Color)setting["color"];
		}

		/// <summary>
		/// グラフのタイトルフォントを設定する
		/// </summary>
		private void fontTitle_Click(object sender, System.EventArgs e)
		{
			// This works like the file-name font, but for the title sample box.
			Hashtable setting = Utility.FontSelectDialog(fontTitleText.Font, fontTitleText.ForeColor);
			fontTitleText.Font = (Font)setting["font"];
			fontTitleText.ForeColor = (Color)setting["color"];
		}

		/// <summary>
		/// 各Panelの設定を反映させる
		/// </summary>
		public void applyOperationMode()
		{
			// データの設定のうち，DataSettingとDataStyleSettingを設定
			dataSettingPanel.applyOperationMode();

			// This runs after the data panel has applied its settings, so each axis range is
			// recomputed from the updated data.
			horizontalAxisSettingPanel.updateMaxMin();
			vertical1AxisSettingPanel.updateMaxMin();
			vertical2AxisSettingPanel.updateMaxMin();
		}

		/// <summary>
		/// テンプレートを適用する．
		/// </summary>
		private void applyTemplate(AxisSet axisSet)
		{
			horizontalAxisSettingPanel.applyTemplate(axisSet.Horizontal);
			vertical1AxisSettingPanel.applyTemplate(axisSet.Vertical1);
			vertical2AxisSettingPanel.applyTemplate(axisSet.Vertical2);
		}

		/// <summary>
		/// テンプレート適用ComboBoxSelectedIndexChanged
		/// </summary>
		private void templateCombo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Skips a -1 index, which appears when the constructors find no matching template.
			if(templateCombo.SelectedIndex >= 0)
			{
				applyTemplate((AxisSet)templateCombo.SelectedItem);
			}
		}

		/// <summary>
		/// Blocks a typed minus sign; the minimum of 1 also rejects zero and negative values.
		/// </summary>
		private void graphHeight_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '-') e.Handled = true;
		}

		private void graphWidth_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '-') e.Handled = true;
		}

		#region GraphSettingFormInterface メンバ

		/// <summary>
		/// The explicit implementation forwards to Form.ShowDialog, so callers of the interface get
		/// OK or Cancel from the two buttons.
		/// </summary>
		DialogResult GraphLib.GraphSettingFormInterface.ShowDialog()
		{
			return this.ShowDialog();
		}

		#endregion
	}
}
