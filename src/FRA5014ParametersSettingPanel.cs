/*
 * Builds a two-column grid of label and text-box pairs from a parameter table of display names and
 * codes, and keeps the boxes in step with a shared Status. Every text change is written into
 * Status under the box's code, and Enter also sends "code value;" to the controller. Assigning
 * Status, or a change in the panel's visibility, rereads every box from Status.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Graph2nd
{
	/// <summary>
	/// FRA5014ParametersSettingPanel の概要の説明です。
	/// </summary>
	public class FRA5014ParametersSettingPanel : System.Windows.Forms.UserControl
	{

		private System.ComponentModel.IContainer components;

		private GraphLib.DeviceController controller;
		/// <summary>
		/// Shared with the owner; edits are written into this object directly.
		/// </summary>
		private FRA5014.Status status;
		private Label[] labels;
		/// <summary>
		/// Starts empty so update() does nothing on a panel built with the parameterless
		/// constructor.
		/// </summary>
		private TextBox[] textBoxes=new TextBox[0];

		#region コンストラクタおよびデストラクタ
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public FRA5014ParametersSettingPanel()
		{
			InitializeComponent();
		}
		public FRA5014ParametersSettingPanel(GraphLib.DeviceController controller, 
								FRA5014.Status status,
								string[,] parameters)
		{
			InitializeComponent();

			this.controller=controller;
			this.status=status;

			SuspendLayout();

			int n=parameters.GetLength(0);
			// A table whose first name is empty counts as having no rows, which gives empty arrays
			// and an empty panel.
			if(parameters[0,0]=="") n=0;

			labels=new Label[n];
			textBoxes=new TextBox[n];

			int left=10;
			int top=10;

			for(int i=0; i<n; i++){
				labels[i]=new Label();
				labels[i].Text=parameters[i,0];
				labels[i].AutoSize=true;

				textBoxes[i]=new TextBox();
				// The Tag carries the parameter code that the handlers and update() use as the
				// Status key.
				textBoxes[i].Tag=parameters[i,1];
				textBoxes[i].Top=i*30+top;
				textBoxes[i].Width=100;
				textBoxes[i].KeyDown
					+=new System.Windows.Forms.KeyEventHandler(this.ParametersSettingPanel_KeyDown);
				textBoxes[i].TextChanged
					+=new System.EventHandler(this.ParametersSettingPanel_TextChanged);

				// The first half of the rows fill the left column and the rest fill the right. For
				// example, with n=5, rows 0 to 2 go on the left and rows 3 and 4 start at the top
				// of the right column, since (5+1)/2 is 3.
				if(i*2<n){
					labels[i].Location=new Point(left, i*30+top);
					textBoxes[i].Location=new Point(left+190, i*30+top);
				}else{
					labels[i].Location=new Point(left+330, (i-(n+1)/2)*30+top);
					textBoxes[i].Location=new Point(left+520, (i-(n+1)/2)*30+top);
				}


				// TextChanged is already attached, so this write stores the same value straight
				// back into status.
				textBoxes[i].Text=status[(string)textBoxes[i].Tag];
			}

			Controls.AddRange(labels);
			Controls.AddRange(textBoxes);
			// Rereading on visibility changes lets a tab show values that changed elsewhere in the
			// shared status while it was hidden.
			VisibleChanged 
				+=new EventHandler(this.ParametersSettingPanel_VisibleChanged);

			ResumeLayout();
		}
		#endregion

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




		#region コンポーネント デザイナで生成されたコード 
		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を  
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FRA5014ParametersSettingPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.Name = "ParametersSettingPanel";
			this.ResumeLayout(false);

		}
		#endregion

		#region 各種イベントハンドラ
		private void ParametersSettingPanel_TextChanged(object sender, System.EventArgs e)
		{
			TextBox tb=(TextBox)sender;
			this.status[(string)tb.Tag]=tb.Text;
		}

		private void ParametersSettingPanel_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyData includes modifiers, so only a plain Enter triggers the send.
			if(e.KeyData==Keys.Return){
				TextBox tb=(TextBox)sender;
				string parameterCode=(string)tb.Tag;
				this.status[parameterCode]=tb.Text;
				// With a Tag of "ABC" and text "10", the controller receives "ABC 10;".
				controller.sendCommand(string.Format("{0} {1};", parameterCode, tb.Text));
				e.Handled=true;
			}
		}

		private void ParametersSettingPanel_VisibleChanged(object sender, System.EventArgs e)
		{
			update();
		}
		#endregion

		#region プロパティ
		/// <summary>
		/// Write-only; replacing the object is how the owner pushes freshly loaded values into the
		/// boxes.
		/// </summary>
		public FRA5014.Status Status{
			set{
				status=value;
				update();
			}
		}
		#endregion

		#region ユーティリティ関数
		private void update(){
			foreach(TextBox tb in this.textBoxes){
				// Each assignment fires TextChanged, which writes the value back into status.
				tb.Text=status[(string)tb.Tag];
			}
		}
		#endregion

	}
}
