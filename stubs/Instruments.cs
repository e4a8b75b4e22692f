// Stand-in for the three instruments: plain simulators of the connected FRA5022, FRA5014 and FRA5012
// that keep their settings, answer queries and give a computed sweep. They are not the real
// instruments' behaviour, only what the program needs to run without them.

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace VisaStub
{
	/// <summary>
	/// One simulated instrument. "HEADER value" stores value, "HEADER?" answers it; a query of a
	/// header with no value gives no reply.
	/// </summary>
	internal abstract class Instrument
	{
		protected static readonly string[] LimitHeaders =
		{
			"SENS:DATA:SPOT:LIM:GAIN:MAX",
			"SENS:DATA:SPOT:LIM:GAIN:MIN",
			"SENS:DATA:SPOT:LIM:PHAS:MAX",
			"SENS:DATA:SPOT:LIM:PHAS:MIN"
		};

		/// <summary>
		/// The connected instruments, one each for the life of the process (after
		/// LimitHeaders, which their start settings use).
		/// </summary>
		public static readonly Instrument[] Connected =
		{
			new Fra5022(),
			new Fra5014(),
			new Fra5012()
		};

		protected const string CommonSettings =
			"FREQ 1000;VOLT 0.1;VOLT:OFFS 0;MEAS:INT:TIME 0.1;MEAS:INT:CYC 1;MEAS:DEL 0;" +
			"SWE:SPAC LOG;SWE:MAX 100000;SWE:MIN 10;SWE:SPAC:POIN 51;" +
			"INP1:VOLT:OVER 10;INP2:VOLT:OVER 10;INP:VOLT:OVER:RESP 0;";

		public readonly string ResourceName;
		private readonly string identity;
		protected readonly Dictionary<string, string> settings = new Dictionary<string, string>();

		protected Instrument(string resourceName, string identity, string startSettings)
		{
			ResourceName = resourceName;
			this.identity = identity;
			Execute(startSettings);
		}

		/// <summary>
		/// Runs the commands of one message (split on ';' and line ends); returns the replies joined
		/// by ';', or null when there is none.
		/// </summary>
		public string Execute(string message)
		{
			List<string> replies = new List<string>();
			foreach (string piece in message.Split(';', '\r', '\n'))
			{
				string command = piece.Trim();
				if (command == "")
				{
					continue;
				}
				int blank = command.IndexOfAny(new char[] { ' ', '\t' });
				string header = (blank < 0 ? command : command.Substring(0, blank)).ToUpperInvariant();
				string value = blank < 0 ? "" : command.Substring(blank + 1).Trim();
				if (header.EndsWith("?"))
				{
					string reply = query(header.TrimEnd('?'));
					if (reply != null)
					{
						replies.Add(reply);
					}
				}
				else if (value != "")
				{
					set(header, value);
				}
			}
			return replies.Count == 0 ? null : string.Join(";", replies);
		}

		/// <summary>
		/// One point of the sweep, without the frequency.
		/// </summary>
		protected abstract string point(double f);

		protected virtual void set(string header, string value)
		{
			if (Array.IndexOf(LimitHeaders, header) >= 0)
			{
				value = value.Split(',')[0].Trim();
			}
			settings[header] = value;
		}

		private string query(string header)
		{
			double[] f;
			switch (header)
			{
				case "*IDN":
					return identity;
				case "SENS:DATA:SWE:POIN":
					return (f = frequencies()) == null ? null : f.Length.ToString(CultureInfo.InvariantCulture);
				case "SENS:DATA:SWE":
					if ((f = frequencies()) == null)
					{
						return null;
					}
					StringBuilder sweep = new StringBuilder();
					foreach (double x in f)
					{
						sweep.Append(sweep.Length == 0 ? "" : ",").Append(text(x)).Append(",").Append(point(x));
					}
					return sweep.ToString();
			}
			string stored;
			return settings.TryGetValue(header, out stored) ? stored : null;
		}

		/// <summary>
		/// The sweep frequencies from SWE:MIN, SWE:MAX, SWE:SPAC:POIN and SWE:SPAC; null when they do
		/// not make a sweep.
		/// </summary>
		private double[] frequencies()
		{
			double min = number("SWE:MIN"), max = number("SWE:MAX"), points = number("SWE:SPAC:POIN");
			string spacing;
			settings.TryGetValue("SWE:SPAC", out spacing);
			bool linear = spacing != null && spacing.StartsWith("LIN", StringComparison.OrdinalIgnoreCase);
			if (double.IsNaN(min + max) || !(points >= 1 && points <= 100000) || (!linear && (min <= 0 || max <= 0)))
			{
				return null;
			}
			double[] f = new double[(int)points];
			for (int i = 0; i < f.Length; i++)
			{
				double t = f.Length == 1 ? 0 : (double)i / (f.Length - 1);
				f[i] = linear ? min + (max - min) * t : min * Math.Pow(max / min, t);
			}
			return f;
		}

		private double number(string header)
		{
			string stored;
			double value;
			if (settings.TryGetValue(header, out stored) && double.TryParse(stored, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				return value;
			}
			return double.NaN;
		}

		/// <summary>
		/// Linear gain of a first-order low-pass with cut-off fc.
		/// </summary>
		protected static double gain(double f, double fc)
		{
			return 1 / Math.Sqrt(1 + (f / fc) * (f / fc));
		}

		/// <summary>
		/// Phase in degrees of a first-order low-pass with cut-off fc.
		/// </summary>
		protected static double phase(double f, double fc)
		{
			return -Math.Atan(f / fc) * 180 / Math.PI;
		}

		protected static string text(double value)
		{
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// "GdB,P" of a first-order low-pass.
		/// </summary>
		protected static string gainDbPhase(double f, double fc)
		{
			return text(20 * Math.Log10(gain(f, fc))) + "," + text(phase(f, fc));
		}
	}

	/// <summary>
	/// FRA5022: one channel, the sweep laid out by DISP:COOR (0: F,GdB,P; 1: F,G,P; 2: F,A,B).
	/// </summary>
	internal class Fra5022 : Instrument
	{
		private const double Cutoff = 1000;

		public Fra5022()
			: base("USB0::0x0D4A::0x000F::5022-742595::INSTR", "SIMULATED,FRA5022,5022-742595,1.00",
				CommonSettings + "VOLT:SLOW:ENAB 0;MEAS:MODE 0;MEAS:SPOT:REP 0;SWE:MODE 0;" +
				"SENS:DATA:SPOT:LIM:GAIN:MAX 10;SENS:DATA:SPOT:LIM:GAIN:MIN -10;" +
				"SENS:DATA:SPOT:LIM:PHAS:MAX 180;SENS:DATA:SPOT:LIM:PHAS:MIN -180;" +
				"DISP:DATA:MEM 0;DISP:COOR 0;DISP:PHAS:MIN -180;DISP:WIND:SCAL:MODE 0;" +
				"DISP:WIND:TRAC:GAIN:MAX 20;DISP:WIND:TRAC:GAIN:MIN -60;" +
				"DISP:WIND:TRAC:PHAS:MAX 180;DISP:WIND:TRAC:PHAS:MIN -180")
		{
		}

		protected override string point(double f)
		{
			string coordinates;
			settings.TryGetValue("DISP:COOR", out coordinates);
			double g = gain(f, Cutoff), p = phase(f, Cutoff);
			switch ((coordinates ?? "").Trim())
			{
				case "1":
					return text(g) + "," + text(p);
				case "2":
					return text(g * Math.Cos(p * Math.PI / 180)) + "," + text(g * Math.Sin(p * Math.PI / 180));
				default:
					return gainDbPhase(f, Cutoff);
			}
		}
	}

	/// <summary>
	/// FRA5014: three channel ratios, each with its own cut-off; the spot limits hold three values
	/// each.
	/// </summary>
	internal class Fra5014 : Instrument
	{
		private static readonly double[] Cutoffs = { 1000, 3000, 10000 };

		public Fra5014()
			: base("USB0::0x0D4A::0x0012::5014-000001::INSTR", "SIMULATED,FRA5014,5014-000001,1.00",
				CommonSettings + "INP3:VOLT:OVER 10;INP4:VOLT:OVER 10;" +
				"SENS:DATA:SPOT:LIM:GAIN:MAX 10,10,10;SENS:DATA:SPOT:LIM:GAIN:MIN -10,-10,-10;" +
				"SENS:DATA:SPOT:LIM:PHAS:MAX 180,180,180;SENS:DATA:SPOT:LIM:PHAS:MIN -180,-180,-180")
		{
		}

		/// <summary>
		/// A spot limit takes "a,b,c" (the fields given replace the first ones) or "i value" (only
		/// element i).
		/// </summary>
		protected override void set(string header, string value)
		{
			if (Array.IndexOf(LimitHeaders, header) < 0)
			{
				base.set(header, value);
				return;
			}
			string stored;
			string[] limits = settings.TryGetValue(header, out stored) ? stored.Split(',') : new string[] { "", "", "" };
			string[] parts = value.Split(new char[] { ' ', '\t' }, 2);
			int index;
			if (value.IndexOf(',') < 0 && parts.Length == 2 && int.TryParse(parts[0], out index) && index >= 0 && index < 3)
			{
				limits[index] = parts[1].Trim();
			}
			else
			{
				string[] fields = value.Split(',');
				for (int i = 0; i < 3 && i < fields.Length; i++)
				{
					limits[i] = fields[i].Trim();
				}
			}
			settings[header] = string.Join(",", limits);
		}

		protected override string point(double f)
		{
			return gainDbPhase(f, Cutoffs[0]) + "," + gainDbPhase(f, Cutoffs[1]) + "," + gainDbPhase(f, Cutoffs[2]);
		}
	}

	/// <summary>
	/// FRA5012: one channel, the sweep as F,GdB,P.
	/// </summary>
	internal class Fra5012 : Instrument
	{
		private const double Cutoff = 2000;

		public Fra5012()
			: base("GPIB0::2::INSTR", "SIMULATED,FRA5012,5012-000001,1.00",
				CommonSettings +
				"SENS:DATA:SPOT:LIM:GAIN:MAX 10;SENS:DATA:SPOT:LIM:GAIN:MIN -10;" +
				"SENS:DATA:SPOT:LIM:PHAS:MAX 180;SENS:DATA:SPOT:LIM:PHAS:MIN -180")
		{
		}

		protected override string point(double f)
		{
			return gainDbPhase(f, Cutoff);
		}
	}
}
