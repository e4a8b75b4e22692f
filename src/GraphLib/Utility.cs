using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace GraphLib
{
	/// <summary>
	/// Small helpers shared by the forms.
	/// </summary>
	public class Utility
	{
		public static void showErrorMessage(string message)
		{
			MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		public static double toDegree(double radian)
		{
			return radian * 180.0 / Math.PI;
		}

		/// <summary>
		/// Lets the user pick a colour; Cancel gives back the colour passed in.
		/// </summary>
		public static Color ColorSelectDialog(Color color)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = color;
				return dialog.ShowDialog() == DialogResult.OK ? dialog.Color : color;
			}
		}

		/// <summary>
		/// Lets the user pick a font and its colour; the result holds "font" and "color", the ones
		/// passed in on Cancel.
		/// </summary>
		public static Hashtable FontSelectDialog(Font font, Color color)
		{
			Hashtable result = new Hashtable();
			result["font"] = font;
			result["color"] = color;
			using (FontDialog dialog = new FontDialog())
			{
				dialog.ShowColor = true;
				dialog.Font = font;
				dialog.Color = color;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					result["font"] = dialog.Font;
					result["color"] = dialog.Color;
				}
			}
			return result;
		}
	}
}
