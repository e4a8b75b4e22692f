using System.Windows.Forms;
using System.ComponentModel;
namespace Graph2nd
{
	public partial class FRA5022RemoteControlForm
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
	}
}
