using System.ComponentModel;
using System.Windows.Forms;
namespace Graph2nd
{
    public partial class FRA5014RemoteControlForm
    {

        private IContainer components;

		private TabControl tabControl;

		private TabPage systemTabPage;

		private TabPage sweepTabPage;

		private TabPage spotTabPage;

		private Button loadFromDeviceButton;

		private Button loadFromFileButton;

		private Button saveToFileButton;

		private Button applyButton;

		private Button closeButton;

		private OpenFileDialog openFileDialog;

		private SaveFileDialog saveFileDialog;

		private Button printButton;

		private GraphLib.DeviceControlPanel deviceControlPanel;

		private System.Drawing.Printing.PrintDocument printDocument;

		private PrintDialog printDialog;

		private Button buttonDeviceClear;

		private Button buttonBreak;

		private Label label1;

		private NumericUpDown numericUpDown1;

		private Button btnSetSetupNo;

		internal TabPage setup1;

		internal TabPage setup2;

		internal TabPage setup3;

		internal Panel panel0;

		internal NumericUpDown numericUpDown0;

		internal ComboBox cmbExcitationSignalPattern;
		internal ComboBox cmbMeasurementWidth;
		internal ComboBox cmbResponseLimit;
		internal ComboBox cmbVprmsRange;
		internal ComboBox cmbIprmsRange;
		internal Button btnSendMeasurementSetup;
		internal Label label9;

		internal Label label7;

		internal Label label15;

		internal Label label5;

		internal Label labelMeasSetupNo;

		internal Panel panel2;

		internal NumericUpDown numericUpDownDCBias;
		internal Label label63;
		internal Label label62;
		internal Label label61;
		internal Label label57;
		internal NumericUpDown numericUpDownAmplitude;
		internal Label label13;

		internal Label label6;
		internal Panel panel21;

		internal NumericUpDown numericUpDownSweepStep;
		internal Label label67;
		internal Label label66;
		internal Label label65;

		internal NumericUpDown numericUpDownSweepStopFreq;

		internal NumericUpDown numericUpDownSweepStartFreq;

		internal Label label11;

		internal Label label10;


		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
            this.setup1 = new System.Windows.Forms.TabPage();
            this.panel0 = new System.Windows.Forms.Panel();
            this.numericUpDown0 = new System.Windows.Forms.NumericUpDown();
            this.cmbExcitationSignalPattern = new System.Windows.Forms.ComboBox();
            this.cmbMeasurementWidth = new System.Windows.Forms.ComboBox();
            this.cmbResponseLimit = new System.Windows.Forms.ComboBox();
            this.cmbVprmsRange = new System.Windows.Forms.ComboBox();
            this.cmbIprmsRange = new System.Windows.Forms.ComboBox();
            this.btnSendMeasurementSetup = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.labelMeasSetupNo = new System.Windows.Forms.Label();
            this.setup2 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.numericUpDownDCBias = new System.Windows.Forms.NumericUpDown();
            this.label63 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.numericUpDownAmplitude = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.setup3 = new System.Windows.Forms.TabPage();
            this.panel21 = new System.Windows.Forms.Panel();
            this.numericUpDownSweepStep = new System.Windows.Forms.NumericUpDown();
            this.label67 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label65 = new System.Windows.Forms.Label();
            this.numericUpDownSweepStopFreq = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownSweepStartFreq = new System.Windows.Forms.NumericUpDown();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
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
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.btnSetSetupNo = new System.Windows.Forms.Button();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.setup1.SuspendLayout();
            this.panel0.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown0)).BeginInit();
            this.setup2.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDCBias)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAmplitude)).BeginInit();
            this.setup3.SuspendLayout();
            this.panel21.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSweepStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSweepStopFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSweepStartFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.tabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // setup1
            // 
            this.setup1.Controls.Add(this.panel0);
            this.setup1.Location = new System.Drawing.Point(4, 40);
            this.setup1.Name = "setup1";
            this.setup1.Padding = new System.Windows.Forms.Padding(3);
            this.setup1.Size = new System.Drawing.Size(458, 283);
            this.setup1.TabIndex = 0;
            this.setup1.Text = "SETUP1";
            this.setup1.UseVisualStyleBackColor = true;
            // 
            // panel0
            // 
            this.panel0.AutoScroll = true;
            this.panel0.Controls.Add(this.numericUpDown0);
            this.panel0.Controls.Add(this.cmbExcitationSignalPattern);
            this.panel0.Controls.Add(this.cmbMeasurementWidth);
            this.panel0.Controls.Add(this.cmbResponseLimit);
            this.panel0.Controls.Add(this.cmbVprmsRange);
            this.panel0.Controls.Add(this.cmbIprmsRange);
            this.panel0.Controls.Add(this.btnSendMeasurementSetup);
            this.panel0.Controls.Add(this.label9);
            this.panel0.Controls.Add(this.label7);
            this.panel0.Controls.Add(this.label15);
            this.panel0.Controls.Add(this.label5);
            this.panel0.Controls.Add(this.labelMeasSetupNo);
            this.panel0.Location = new System.Drawing.Point(0, 0);
            this.panel0.Name = "panel0";
            this.panel0.Size = new System.Drawing.Size(456, 280);
            this.panel0.TabIndex = 12;
            // 
            // numericUpDown0
            // 
            this.numericUpDown0.Location = new System.Drawing.Point(252, 16);
            this.numericUpDown0.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDown0.Name = "numericUpDown0";
            this.numericUpDown0.Size = new System.Drawing.Size(45, 19);
            this.numericUpDown0.TabIndex = 16;
            // 
            // cmbExcitationSignalPattern
            // 
            this.cmbExcitationSignalPattern.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbExcitationSignalPattern.Location = new System.Drawing.Point(252, 75);
            this.cmbExcitationSignalPattern.Name = "cmbExcitationSignalPattern";
            this.cmbExcitationSignalPattern.Size = new System.Drawing.Size(194, 20);
            this.cmbExcitationSignalPattern.TabIndex = 15;
            // 
            // cmbMeasurementWidth
            // 
            this.cmbMeasurementWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMeasurementWidth.Location = new System.Drawing.Point(252, 136);
            this.cmbMeasurementWidth.Name = "cmbMeasurementWidth";
            this.cmbMeasurementWidth.Size = new System.Drawing.Size(194, 20);
            this.cmbMeasurementWidth.TabIndex = 15;
            // 
            // cmbResponseLimit
            // 
            this.cmbResponseLimit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResponseLimit.Location = new System.Drawing.Point(252, 166);
            this.cmbResponseLimit.Name = "cmbResponseLimit";
            this.cmbResponseLimit.Size = new System.Drawing.Size(194, 20);
            this.cmbResponseLimit.TabIndex = 15;
            // 
            // cmbVprmsRange
            // 
            this.cmbVprmsRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbVprmsRange.Location = new System.Drawing.Point(252, 197);
            this.cmbVprmsRange.Name = "cmbVprmsRange";
            this.cmbVprmsRange.Size = new System.Drawing.Size(194, 20);
            this.cmbVprmsRange.TabIndex = 15;
            // 
            // cmbIprmsRange
            // 
            this.cmbIprmsRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIprmsRange.Location = new System.Drawing.Point(252, 228);
            this.cmbIprmsRange.Name = "cmbIprmsRange";
            this.cmbIprmsRange.Size = new System.Drawing.Size(194, 20);
            this.cmbIprmsRange.TabIndex = 15;
            // 
            // btnSendMeasurementSetup
            // 
            this.btnSendMeasurementSetup.Location = new System.Drawing.Point(85, 46);
            this.btnSendMeasurementSetup.Name = "btnSendMeasurementSetup";
            this.btnSendMeasurementSetup.Size = new System.Drawing.Size(211, 24);
            this.btnSendMeasurementSetup.TabIndex = 14;
            this.btnSendMeasurementSetup.Text = "Send measurement setup to device";
            this.btnSendMeasurementSetup.UseVisualStyleBackColor = true;
            this.btnSendMeasurementSetup.Click += new System.EventHandler(this.btnSendMeasurementSetup_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(129, 230);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(105, 12);
            this.label9.TabIndex = 12;
            this.label9.Text = "Iprms primary range:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(33, 200);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(201, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "Vprms secondary measurement range:";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(73, 170);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(161, 12);
            this.label15.TabIndex = 12;
            this.label15.Text = "Measurement response limit:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(100, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(134, 12);
            this.label5.TabIndex = 12;
            this.label5.Text = "Measurement gate width:";
            // 
            // labelMeasSetupNo
            // 
            this.labelMeasSetupNo.AutoSize = true;
            this.labelMeasSetupNo.Location = new System.Drawing.Point(201, 19);
            this.labelMeasSetupNo.Name = "labelMeasSetupNo";
            this.labelMeasSetupNo.Size = new System.Drawing.Size(48, 12);
            this.labelMeasSetupNo.TabIndex = 12;
            this.labelMeasSetupNo.Text = "setup no:";
            // 
            // setup2
            // 
            this.setup2.Controls.Add(this.panel2);
            this.setup2.Location = new System.Drawing.Point(4, 40);
            this.setup2.Name = "setup2";
            this.setup2.Padding = new System.Windows.Forms.Padding(3);
            this.setup2.Size = new System.Drawing.Size(458, 283);
            this.setup2.TabIndex = 1;
            this.setup2.Text = "SETUP2";
            this.setup2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.label6);
            this.panel2.Controls.Add(this.numericUpDownDCBias);
            this.panel2.Controls.Add(this.label63);
            this.panel2.Controls.Add(this.label62);
            this.panel2.Controls.Add(this.label61);
            this.panel2.Controls.Add(this.label57);
            this.panel2.Controls.Add(this.numericUpDownAmplitude);
            this.panel2.Controls.Add(this.label13);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(456, 280);
            this.panel2.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("ＭＳ ゴシック", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(76, 124);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(147, 33);
            this.label6.TabIndex = 4;
            this.label6.Text = ".122 x 10";
            // 
            // numericUpDownDCBias
            // 
            this.numericUpDownDCBias.DecimalPlaces = 3;
            this.numericUpDownDCBias.Location = new System.Drawing.Point(181, 135);
            this.numericUpDownDCBias.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownDCBias.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            -2147483648});
            this.numericUpDownDCBias.Name = "numericUpDownDCBias";
            this.numericUpDownDCBias.Size = new System.Drawing.Size(64, 14);
            this.numericUpDownDCBias.TabIndex = 3;
            this.numericUpDownDCBias.Value = new decimal(new int[] {
            0,
            0,
            0,
            0});
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(41, 103);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(17, 12);
            this.label63.TabIndex = 2;
            this.label63.Text = "0.0";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(11, 53);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(47, 12);
            this.label62.TabIndex = 1;
            this.label62.Text = "1000.0";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(25, 28);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(33, 12);
            this.label61.TabIndex = 0;
            this.label61.Text = "500.0";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(60, 171);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(118, 12);
            this.label57.TabIndex = 2;
            this.label57.Text = "DCBias value [-1, 1]";
            // 
            // numericUpDownAmplitude
            // 
            this.numericUpDownAmplitude.DecimalPlaces = 3;
            this.numericUpDownAmplitude.Location = new System.Drawing.Point(152, 40);
            this.numericUpDownAmplitude.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownAmplitude.Name = "numericUpDownAmplitude";
            this.numericUpDownAmplitude.Size = new System.Drawing.Size(50, 19);
            this.numericUpDownAmplitude.TabIndex = 4;
            this.numericUpDownAmplitude.Value = new decimal(new int[] {
            12345,
            0,
            0,
            196608});
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(58, 42);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(88, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "Amplitude[mV]";
            // 
            // setup3
            // 
            this.setup3.Controls.Add(this.panel21);
            this.setup3.Location = new System.Drawing.Point(4, 40);
            this.setup3.Name = "setup3";
            this.setup3.Size = new System.Drawing.Size(458, 283);
            this.setup3.TabIndex = 2;
            this.setup3.Text = "SETUP3";
            this.setup3.UseVisualStyleBackColor = true;
            // 
            // panel21
            // 
            this.panel21.AutoScroll = true;
            this.panel21.Controls.Add(this.numericUpDownSweepStep);
            this.panel21.Controls.Add(this.label67);
            this.panel21.Controls.Add(this.label66);
            this.panel21.Controls.Add(this.label65);
            this.panel21.Controls.Add(this.numericUpDownSweepStopFreq);
            this.panel21.Controls.Add(this.numericUpDownSweepStartFreq);
            this.panel21.Controls.Add(this.label11);
            this.panel21.Controls.Add(this.label10);
            this.panel21.Location = new System.Drawing.Point(0, 0);
            this.panel21.Name = "panel21";
            this.panel21.Size = new System.Drawing.Size(456, 280);
            this.panel21.TabIndex = 1;
            // 
            // numericUpDownSweepStep
            // 
            this.numericUpDownSweepStep.Location = new System.Drawing.Point(160, 19);
            this.numericUpDownSweepStep.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDownSweepStep.Minimum = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.numericUpDownSweepStep.Name = "numericUpDownSweepStep";
            this.numericUpDownSweepStep.Size = new System.Drawing.Size(65, 19);
            this.numericUpDownSweepStep.TabIndex = 41;
            this.numericUpDownSweepStep.Value = new decimal(new int[] {
            10,
            0,
            0,
            65536});
            // 
            // label67
            // 
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(27, 21);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(127, 12);
            this.label67.TabIndex = 40;
            this.label67.Text = "Frequency step[KHz]:";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(84, 66);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(107, 12);
            this.label66.TabIndex = 39;
            this.label66.Text = "Stop frequency[Hz]:";
            // 
            // label65
            // 
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(66, 42);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(125, 12);
            this.label65.TabIndex = 38;
            this.label65.Text = "Start frequency[Hz]:";
            // 
            // numericUpDownSweepStopFreq
            // 
            this.numericUpDownSweepStopFreq.Location = new System.Drawing.Point(198, 64);
            this.numericUpDownSweepStopFreq.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownSweepStopFreq.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownSweepStopFreq.Name = "numericUpDownSweepStopFreq";
            this.numericUpDownSweepStopFreq.Size = new System.Drawing.Size(101, 19);
            this.numericUpDownSweepStopFreq.TabIndex = 36;
            this.numericUpDownSweepStopFreq.Value = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            // 
            // numericUpDownSweepStartFreq
            // 
            this.numericUpDownSweepStartFreq.Location = new System.Drawing.Point(198, 43);
            this.numericUpDownSweepStartFreq.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownSweepStartFreq.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownSweepStartFreq.Name = "numericUpDownSweepStartFreq";
            this.numericUpDownSweepStartFreq.Size = new System.Drawing.Size(101, 19);
            this.numericUpDownSweepStartFreq.TabIndex = 37;
            this.numericUpDownSweepStartFreq.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(304, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(27, 12);
            this.label11.TabIndex = 22;
            this.label11.Text = "*3001";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(137, 53);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(32, 12);
            this.label10.TabIndex = 23;
            this.label10.Text = "10.0m";
            // 
            // loadFromDeviceButton
            // 
            this.loadFromDeviceButton.Location = new System.Drawing.Point(196, 358);
            this.loadFromDeviceButton.Name = "loadFromDeviceButton";
            this.loadFromDeviceButton.Size = new System.Drawing.Size(108, 26);
            this.loadFromDeviceButton.TabIndex = 2;
            this.loadFromDeviceButton.Text = "Load from device";
            this.loadFromDeviceButton.UseVisualStyleBackColor = true;
            this.loadFromDeviceButton.Click += new System.EventHandler(this.loadFromDeviceButton_Click);
            // 
            // loadFromFileButton
            // 
            this.loadFromFileButton.Location = new System.Drawing.Point(310, 358);
            this.loadFromFileButton.Name = "loadFromFileButton";
            this.loadFromFileButton.Size = new System.Drawing.Size(86, 26);
            this.loadFromFileButton.TabIndex = 2;
            this.loadFromFileButton.Text = "Load from file";
            this.loadFromFileButton.UseVisualStyleBackColor = true;
            this.loadFromFileButton.Click += new System.EventHandler(this.loadFromFileButton_Click);
            // 
            // saveToFileButton
            // 
            this.saveToFileButton.Location = new System.Drawing.Point(402, 358);
            this.saveToFileButton.Name = "saveToFileButton";
            this.saveToFileButton.Size = new System.Drawing.Size(88, 26);
            this.saveToFileButton.TabIndex = 3;
            this.saveToFileButton.Text = "Save to file";
            this.saveToFileButton.UseVisualStyleBackColor = true;
            this.saveToFileButton.Click += new System.EventHandler(this.saveToFileButton_Click);
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(310, 390);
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
            this.closeButton.Location = new System.Drawing.Point(402, 390);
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
            this.printButton.Location = new System.Drawing.Point(196, 390);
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
            this.deviceControlPanel.Location = new System.Drawing.Point(8, 460);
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
            this.printDialog.UseEXDialog = true;
            // 
            // buttonDeviceClear
            // 
            this.buttonDeviceClear.Location = new System.Drawing.Point(96, 359);
            this.buttonDeviceClear.Name = "buttonDeviceClear";
            this.buttonDeviceClear.Size = new System.Drawing.Size(94, 25);
            this.buttonDeviceClear.TabIndex = 9;
            this.buttonDeviceClear.Text = "DCL";
            this.buttonDeviceClear.UseVisualStyleBackColor = true;
            this.buttonDeviceClear.Click += new System.EventHandler(this.buttonDeviceClear_Click);
            // 
            // buttonBreak
            // 
            this.buttonBreak.Location = new System.Drawing.Point(96, 391);
            this.buttonBreak.Name = "buttonBreak";
            this.buttonBreak.Size = new System.Drawing.Size(94, 25);
            this.buttonBreak.TabIndex = 10;
            this.buttonBreak.Text = "Break";
            this.buttonBreak.UseVisualStyleBackColor = true;
            this.buttonBreak.Click += new System.EventHandler(this.buttonBreak_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 351);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "Measurement";
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(96, 342);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(45, 19);
            this.numericUpDown1.TabIndex = 17;
            // 
            // btnSetSetupNo
            // 
            this.btnSetSetupNo.Location = new System.Drawing.Point(6, 315);
            this.btnSetSetupNo.Name = "btnSetSetupNo";
            this.btnSetSetupNo.Size = new System.Drawing.Size(179, 24);
            this.btnSetSetupNo.TabIndex = 14;
            this.btnSetSetupNo.Text = "Send measurement setUp to";
            this.btnSetSetupNo.UseVisualStyleBackColor = true;
            this.btnSetSetupNo.Click += new System.EventHandler(this.btnSetSetupNo_Click);
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.setup1);
            this.tabControl.Controls.Add(this.setup2);
            this.tabControl.Controls.Add(this.setup3);
            this.tabControl.Location = new System.Drawing.Point(8, 6);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(466, 327);
            this.tabControl.TabIndex = 18;
            // 
            // FRA5014RemoteControlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 429);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.numericUpDown1);
            this.Controls.Add(this.buttonBreak);
            this.Controls.Add(this.buttonDeviceClear);
            this.Controls.Add(this.printButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.saveToFileButton);
            this.Controls.Add(this.loadFromFileButton);
            this.Controls.Add(this.loadFromDeviceButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnSetSetupNo);
            this.Controls.Add(this.deviceControlPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "FRA5014RemoteControlForm";
            this.Text = "Remote control";
            this.setup1.ResumeLayout(false);
            this.panel0.ResumeLayout(false);
            this.panel0.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown0)).EndInit();
            this.setup2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDCBias)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAmplitude)).EndInit();
            this.setup3.ResumeLayout(false);
            this.panel21.ResumeLayout(false);
            this.panel21.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSweepStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSweepStopFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSweepStartFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.tabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
    }
}
