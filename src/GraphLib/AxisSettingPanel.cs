using System;
using System.Drawing;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// Edits one axis of a graph: the quantity it shows, its range (automatic from the data or
	/// given) and whether it is logarithmic.
	/// </summary>
	public class AxisSettingPanel : UserControl
	{
		private const string None = "(none)";

		private MeasuredData[] data;
		private ComboBox nameCombo = new ComboBox();
		private CheckBox autoCheck = new CheckBox();
		private TextBox minText = new TextBox();
		private TextBox maxText = new TextBox();
		private CheckBox logCheck = new CheckBox();

		/// <param name="type">Which axis; only a second vertical axis may be "(none)".</param>
		public AxisSettingPanel(Axis.AxisType type, MeasuredData[] data)
		{
			this.data = data;
			Dock = DockStyle.Fill;

			addLabel("Quantity:", 16, 20);
			nameCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			nameCombo.SetBounds(100, 16, 150, 21);
			if (type == Axis.AxisType.Vertical2)
			{
				nameCombo.Items.Add(None);
			}
			nameCombo.Items.AddRange(Axis.Names);
			nameCombo.SelectedIndex = 0;
			Controls.Add(nameCombo);

			GroupBox rangeGroup = new GroupBox();
			rangeGroup.Text = "Range";
			rangeGroup.SetBounds(16, 56, 260, 124);
			autoCheck.Text = "Auto";
			autoCheck.Checked = true;
			autoCheck.SetBounds(16, 22, 120, 22);
			minText.SetBounds(84, 52, 150, 21);
			maxText.SetBounds(84, 84, 150, 21);
			rangeGroup.Controls.Add(autoCheck);
			rangeGroup.Controls.Add(minText);
			rangeGroup.Controls.Add(maxText);
			addLabel("Min:", 16, 56, rangeGroup);
			addLabel("Max:", 16, 88, rangeGroup);
			Controls.Add(rangeGroup);

			logCheck.Text = "Log scale";
			logCheck.SetBounds(16, 192, 150, 22);
			Controls.Add(logCheck);

			setValue(minText, 0);
			setValue(maxText, 1);
			nameCombo.SelectedIndexChanged += control_Changed;
			autoCheck.CheckedChanged += control_Changed;
			logCheck.CheckedChanged += control_Changed;
			control_Changed(this, EventArgs.Empty);
		}

		/// <summary>
		/// The axis as the controls give it, a new one on each read; null for "(none)". Setting it
		/// fills the controls; null chooses "(none)" where there is one.
		/// </summary>
		public Axis Axis
		{
			get
			{
				string name = nameCombo.SelectedItem as string;
				if (name == null || name == None)
				{
					return null;
				}
				Axis axis = new Axis(name, logCheck.Checked);
				axis.Auto = autoCheck.Checked;
				axis.Min = getValue(minText);
				axis.Max = getValue(maxText);
				return axis;
			}
			set
			{
				if (!selectName(value))
				{
					return;
				}
				if (value != null)
				{
					logCheck.Checked = value.Log;
					setValue(minText, value.Min);
					setValue(maxText, value.Max);
					autoCheck.Checked = value.Auto;
				}
				updateMaxMin();
			}
		}

		/// <summary>
		/// The data the automatic range comes from.
		/// </summary>
		public MeasuredData[] Data
		{
			set
			{
				data = value;
				updateMaxMin();
			}
		}

		/// <summary>
		/// Fills min and max from the data when the range is automatic.
		/// </summary>
		public void updateMaxMin()
		{
			Axis axis = Axis;
			double min, max;
			if (axis != null && axis.Auto && GraphForm.range(axis, data, out min, out max))
			{
				setValue(minText, min);
				setValue(maxText, max);
			}
		}

		/// <summary>
		/// Takes the quantity and scale of a template axis (null: none) and goes to automatic range.
		/// </summary>
		public void applyTemplate(Axis template)
		{
			if (!selectName(template))
			{
				return;
			}
			if (template != null)
			{
				logCheck.Checked = template.Log;
			}
			autoCheck.Checked = true;
			updateMaxMin();
		}

		/// <summary>
		/// Selects the axis' quantity, or "(none)" for null; false when that is not on the list.
		/// </summary>
		private bool selectName(Axis axis)
		{
			int index = nameCombo.Items.IndexOf(axis == null ? None : axis.Name);
			if (index >= 0)
			{
				nameCombo.SelectedIndex = index;
			}
			return index >= 0;
		}

		/// <summary>
		/// Enables the controls that apply and refreshes an automatic range.
		/// </summary>
		private void control_Changed(object sender, EventArgs e)
		{
			bool shown = None != nameCombo.SelectedItem as string;
			autoCheck.Enabled = shown;
			logCheck.Enabled = shown;
			minText.Enabled = shown && !autoCheck.Checked;
			maxText.Enabled = shown && !autoCheck.Checked;
			updateMaxMin();
		}

		private void addLabel(string text, int x, int y, Control parent = null)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Location = new Point(x, y);
			(parent != null ? parent : this).Controls.Add(label);
		}

		/// <summary>
		/// Shows a value; the box keeps the exact value while its text is unchanged.
		/// </summary>
		private static void setValue(TextBox box, double value)
		{
			box.Text = value.ToString("G6");
			box.Tag = value;
		}

		/// <summary>
		/// The exact value last shown, or the typed one; the last good value if it does not parse.
		/// </summary>
		private static double getValue(TextBox box)
		{
			double shown = (double)box.Tag;
			double typed;
			if (box.Text == shown.ToString("G6") || !double.TryParse(box.Text, out typed) || double.IsNaN(typed) || double.IsInfinity(typed))
			{
				return shown;
			}
			return typed;
		}
	}
}
