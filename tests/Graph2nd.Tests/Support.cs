using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Graph2nd.Tests
{
	/// <summary>
	/// Temporary files and the closing of dialogs that the code under test shows modally.
	/// </summary>
	static class Support
	{
		public static string TempFile(string content)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, content);
			return path;
		}

		/// <summary>
		/// Opens CSV data as the main window does.
		/// </summary>
		public static GraphLib.MeasuredData OpenCsv(string content)
		{
			return new MeasuredDataFactory2().fromFile(TempFile(content));
		}

		/// <summary>
		/// A control and all the controls inside it.
		/// </summary>
		public static IEnumerable<Control> All(Control root)
		{
			yield return root;
			foreach (Control child in root.Controls)
			{
				foreach (Control control in All(child))
				{
					yield return control;
				}
			}
		}

		/// <summary>
		/// Closes every modal dialog that opens while it runs (message boxes, for instance) and
		/// keeps the texts they showed; given a file name, it opens that file in a file dialog.
		/// </summary>
		public class DialogCloser : System.IDisposable
		{
			private readonly Timer timer = new Timer();
			public readonly List<string> Texts = new List<string>();

			public DialogCloser(string fileName = null)
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
					{
						Button open = All(form).OfType<Button>().FirstOrDefault(b => b.Text == "Open");
						if (fileName != null && open != null)
						{
							All(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = fileName;
							open.PerformClick();
							continue;
						}
						Texts.Add(form.Text + ": " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
						form.Close();
					}
				};
				timer.Start();
			}

			public void Dispose()
			{
				timer.Dispose();
			}
		}
	}
}
