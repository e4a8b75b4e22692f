using System.Resources;

namespace Graph2nd
{
    public partial class ParentForm
    {
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ParentForm));
			SuspendLayout();
			fileSaveMenu.Click += fileSaveMenu_Click;
			deviceRemoteMenu.Click += deviceRemoteMenu_Click;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			ClientSize = new System.Drawing.Size(664, 315);
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			Location = new System.Drawing.Point(0, 0);
			Name = "ParentForm";
			Text = "FRA Data Display Software 2";
			ResumeLayout(false);
			PerformLayout();
		}
    }
}
