/*
 * Controls an instrument through a DeviceInterface with text commands. The work is split the same
 * way: a Status settings table, nested commands that read the settings and the sweep data, and XML
 * save and load. Sweep data is read with the display coordinate mode forced to 1 and the values
 * kept as read. The axis set is then chosen from the mode that was active before the read. The
 * settings list includes display and mode keys, and setStatus sends every entry in one generic
 * format apart from two memory keys. The nested commands use the controller's connection, which
 * Dispose closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using GraphLib;
namespace Graph2nd
{
	public class FRA5022 : IDisposable, DeviceController
	{
		/// <summary>
		/// Connection shared with the nested command classes, which copy this reference.
		/// </summary>
		private DeviceInterface device;
		private bool locked = false;

		public bool Locked
		{
			get { return locked; }	
		}
		
		
		/// <summary>
		/// Initializes a new instance of the <see cref="FRA5022"/> class.
		/// </summary>
		/// <param name="device">The interface.</param>
		public FRA5022(DeviceInterface device)
		{
			this.device = device;
		}

		#region IDisposable

		/// <summary>
		/// Closes the connection when one was given; a null device is skipped.
		/// </summary>
		public void Dispose()
		{
			if (device != null) {
				device.Close();
			}
		}

		#endregion

		public void ClearDevice()
		{
			// Sent without the newline that sendCommand adds.
			device.SendString("*CLS");
		}

		/// <param name="status">A description of the parameter.</param>
		public void setStatus(Status status)
		{
			
			// Sends one command per entry in Hashtable order. Unlike FRA5012.setStatus, it does
			// not skip empty keys and treats the limit keys like any other, so a phase limit goes
			// out as "KEY value;" with no modulo.
			try {
				string query = "";
				foreach (string statusname in status.Table.Keys) {
					string value = (string)status.Table[statusname];
					if (statusname == "MEM:STAT") {
						query = String.Format("{0} {1},{2}", statusname, 0, value);
					} else if (statusname == "MEM:TIT") {
						query = String.Format("{0} {1},\"{2}\"", statusname, 0, value);
					} else {
						query = String.Format("{0} {1};", statusname, value);
					}
					
					device.SendString(query);
				}
			} catch (FormatException e) {
				// Only a FormatException becomes this fixed message; other errors pass through
				// unchanged, and commands already sent stay applied.
				throw new Exception("Failed to set status.");
			}
		}


		/// <returns>A description of the return value.</returns>
		/// <param name="str">A description of the parameter.</param>
		public string readString(string str)
		{
			return device.ReadString(str);
		}

		/// <returns>A description of the return value.</returns>
		/// <param name="str">A description of the parameter.</param>
		public string[] readStrings(string str)
		{
			// After trimming, splits on commas, CR and LF, so a CR LF pair inside the reply leaves
			// an empty item.
			char[] separator = ",\r\n".ToCharArray();
			return device.ReadString(str).Trim().Split(separator);
		}

		/// <returns>A description of the return value.</returns>
		/// <param name="command">A description of the parameter.</param>
		public string getResponse(string command)
		{
			// A trailing '?' (ignoring trailing blanks) makes this a query whose reply is
			// returned; otherwise the command is sent and "" returned. A newline is appended
			// either way.
			if (command.TrimEnd().EndsWith("?"))
				return readString(command + "\n");
			else
				sendCommand(command);
			return "";
		}

		/// <param name="command">A description of the parameter.</param>
		public void sendCommand(string command)
		{
			device.SendString(command + "\n");
		}

		public class GetMeasuredDataCommand : ProgressiveCommand<MeasuredData>
		{
			DeviceInterface device;

			public GetMeasuredDataCommand(FRA5022 fra5022)
			{
				device = fra5022.device;
			}

			/// <summary>
			/// This is main function.
			/// </summary>
			/// <returns>A description of the return value.</returns>
			public override MeasuredData execute()
			{
				// Any failure in this block, including a coordinate reply that int.Parse rejects,
				// becomes the fixed "Failed to read data" exception.
				try {
					device.Clear();
					notify("Reading header", 0);
					// The display coordinate mode is saved before getContent forces mode 1, and
					// restored once the data has been read or failed to read.
					int coor = int.Parse(device.ReadString("DISP:COOR?"));
					MeasuredDataContent content;
					try {
						content = getContent();
					} finally {
						device.SendString("DISP:COOR " + coor);
					}
			
					MeasuredDataContentCollection contents = new MeasuredDataContentCollection();
					contents.Add(content);

					AxisSet axes = null;
					// The axis set follows the saved coordinate mode: 0 gives AxisSetFGdBP, 1
					// gives AxisSetFGP and 2 gives AxisSetFAB. Any other value leaves axes null,
					// and MeasuredData is built with null axes.
					switch (coor) {
						case 0 :
							axes = new AxisSetFGdBP();
							break;
						case 1 :
							axes = new AxisSetFGP();
							break;
						case 2 :
							axes = new AxisSetFAB();
							break;
					}
			
					TraceSettingCollection traceSettings = new TraceSettingCollection();
					// A single trace setting with the first two default colours, matching the
					// single content.
					TraceSetting t = new TraceSetting();
					t.Color1 = TraceSetting.DefaultColorTable[0];
					t.Color2 = TraceSetting.DefaultColorTable[1];
					traceSettings.Add(t);
			
					return new MeasuredData(contents, axes, traceSettings);
				} catch {
					throw new Exception("Failed to read data");
				}
				
			}

			MeasuredDataContent getContent()
			{
				// Data memory 0 and coordinate mode 1 are set before the read, so the reply is
				// taken in that mode. Only the coordinate mode is put back afterwards by execute.
				device.SendString("DISP:DATA:MEM 0");
				device.SendString("DISP:COOR 1");
				notify("Reading data", 0.5f);
				string response = device.ReadString("SENS:DATA:SWE?");
				string[] values = response.Split(',');
				// Three values per point, and a trailing partial group is dropped: 10 values give
				// 3 points.
				int nItems = values.Length / 3;
				MeasuredDataContent.OperatedData[] operated = new MeasuredDataContent.OperatedData[nItems];
			
				for (int j = 0; j < nItems; j++) {
					// All three values are kept as parsed with the invariant culture, with no
					// decibel conversion.
					operated[j] = new MeasuredDataContent.OperatedData(
						Double.Parse(values[j * 3 + 0], CultureInfo.InvariantCulture),
						Double.Parse(values[j * 3 + 1], CultureInfo.InvariantCulture),
						Double.Parse(values[j * 3 + 2], CultureInfo.InvariantCulture));
				}
				// Reports completion here, because execute has no later progress call.
				notify("", 1);
				return new MeasuredDataContentOperated(operated);
			}
		}

		/// <summary>
		/// A description of GetStatusCommand.
		/// </summary>
		public class GetStatusCommand : ProgressiveCommand<Status>
		{
			DeviceInterface device;

			public GetStatusCommand(FRA5022 fra5022)
			{
				device = fra5022.device;
			}

			/// <summary>
			/// This is main function.
			/// </summary>
			/// <returns>A description of the return value.</returns>
			public override Status execute()
			{
				try {
					Hashtable hashTable = new Hashtable();
					// Queried in order, and each trimmed reply is stored under the bare key so
					// that setStatus and the XML methods can use it.
					string[] sendString = new string[] {
						"VOLT:SLOW:ENAB",
						"FREQ",
						"VOLT",
						"VOLT:OFFS",
						"MEAS:MODE",
						"MEAS:INT:TIME",
						"MEAS:INT:CYC",
						"MEAS:DEL",
						"MEAS:SPOT:REP",
						"SWE:SPAC",
						"SWE:MAX",
						"SWE:MIN",
						"SWE:SPAC:POIN",
						"SWE:MODE",
						"SENS:DATA:SPOT:LIM:GAIN:MAX",
						"SENS:DATA:SPOT:LIM:GAIN:MIN",
						"SENS:DATA:SPOT:LIM:PHAS:MAX",
						"SENS:DATA:SPOT:LIM:PHAS:MIN",
						"DISP:DATA:MEM",
						"DISP:COOR",
						"DISP:PHAS:MIN",
						"DISP:WIND:SCAL:MODE",
						"DISP:WIND:TRAC:GAIN:MAX",
						"DISP:WIND:TRAC:GAIN:MIN",
						"DISP:WIND:TRAC:PHAS:MAX",
						"DISP:WIND:TRAC:PHAS:MIN",
						"INP1:VOLT:OVER",
						"INP2:VOLT:OVER",
						"INP:VOLT:OVER:RESP"
					};
					for (int i = 0; i < sendString.Length; i++) {
						// With 29 keys, progress runs from 0 to 28/29 before the reads and ends at
						// 1.0.
						notify(String.Format("Reading parameters {0} of {1}", i + 1, sendString.Length), (float)i / sendString.Length);
						hashTable[sendString[i]] = device.ReadString(sendString[i] + "?;").Trim();
					}
					notify("", 1.0f);
					
					return new Status(hashTable);
				} catch (FormatException e) {
					throw new Exception("Failed to get status.");
				}
			}
		}

		/// <summary>
		/// A description of Status.
		/// </summary>
		public class Status
		{
			Hashtable hashTable;

			/// <summary>
			/// Its one key appears in neither the sweep nor the spot list. The XML methods skip it,
			/// so a table loaded from a file has no VOLT:SLOW:ENAB entry.
			/// </summary>
			public static readonly string[,] systemParameters = {
				{"OSC slow on/off",			"VOLT:SLOW:ENAB"},
			};
		
			/// <summary>
			/// Column 0 is the name stored in the XML file, and column 1 is the device key used in
			/// the table.
			/// </summary>
			public static readonly string[,] sweepParameters = {
				{"OSC frequency",			"FREQ"},
				{"OSC ac amplitude",		"VOLT"},
				{"OSC dc bias",				"VOLT:OFFS"},
				{"MEAS mode",				"MEAS:MODE"},
				{"MEAS integ. time",		"MEAS:INT:TIME"},
				{"MEAS integ. cycle",		"MEAS:INT:CYC"},
				{"MEAS delay time",			"MEAS:DEL"},
				{"SWEEP freq. axis",		"SWE:SPAC"},
				{"SWEEP freq. max",			"SWE:MAX"},
				{"SWEEP freq. min",			"SWE:MIN"},
				{"SWEEP points",			"SWE:SPAC:POIN"},
				{"SWEEP man/auto",			"SWE:MODE"},
				{"DISP data memory",		"DISP:DATA:MEM"},
				{"DISP coordinates",		"DISP:COOR"},
				{"DISP scale",				"DISP:WIND:SCAL:MODE"},
				{"DISP gain max",			"DISP:WIND:TRAC:GAIN:MAX"},
				{"DISP gain min",			"DISP:WIND:TRAC:GAIN:MIN"},
				{"DISP phase max",			"DISP:WIND:TRAC:PHAS:MAX"},
				{"DISP phase min",			"DISP:WIND:TRAC:PHAS:MIN"},
				{"OVER level ch1",			"INP1:VOLT:OVER"},
				{"OVER level ch2",			"INP2:VOLT:OVER"},
				{"OVER response",			"INP:VOLT:OVER:RESP"}
			};

			/// <summary>
			/// Compared with the sweep list, adds MEAS:SPOT:REP, DISP:PHAS:MIN and the four GO/NG
			/// limits, and drops the SWE and DISP:WIND keys.
			/// </summary>
			public static readonly string[,] spotParameters = {
				{"OSC frequency",			"FREQ"},
				{"OSC ac amplitude",		"VOLT"},
				{"OSC dc bias",				"VOLT:OFFS"},
				{"REPEAT on/off",			"MEAS:SPOT:REP"},
				{"MEAS mode",				"MEAS:MODE"},
				{"MEAS integ. time",		"MEAS:INT:TIME"},
				{"MEAS integ. cycle",		"MEAS:INT:CYC"},
				{"MEAS delay time",			"MEAS:DEL"},
				{"DISP data memory",		"DISP:DATA:MEM"},
				{"DISP coordinates",		"DISP:COOR"},
				{"DISP spot phase min",		"DISP:PHAS:MIN"},
				{"OVER level ch1",			"INP1:VOLT:OVER"},
				{"OVER level ch2",			"INP2:VOLT:OVER"},
				{"OVER response",			"INP:VOLT:OVER:RESP"},
				{"SPOT GO/NG G max",		"SENS:DATA:SPOT:LIM:GAIN:MAX"},
				{"SPOT GO/NG G min",		"SENS:DATA:SPOT:LIM:GAIN:MIN"},
				{"SPOT GO/NG P max",		"SENS:DATA:SPOT:LIM:PHAS:MAX"},
				{"SPOT GO/NG P min",		"SENS:DATA:SPOT:LIM:PHAS:MIN"},
			};
			
			

			public Hashtable Table
			{
				get { return hashTable; }
			}

			public Status()
			{
				hashTable = new Hashtable();
			}

			public Status(Hashtable hashTable)
			{
				// Keeps the caller's table itself, so later changes by the caller show through.
				this.hashTable = hashTable;
			}

			public void saveAsXml(string filename)
			{
				// Writes SETTINGS with SWEEP and SPOT sections of name/value items. A key in both
				// lists is written twice, and a key missing from the table gives a null value.
				XmlTextWriter writer = new XmlTextWriter(filename, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.Indentation = 4;

				writer.WriteStartDocument();
				writer.WriteStartElement("SETTINGS");
				writer.WriteStartElement("SWEEP");
				for (int i = 0; i < sweepParameters.GetLength(0); i++) {
					writer.WriteStartElement("item");
					writer.WriteAttributeString("name", sweepParameters[i, 0]);
					writer.WriteAttributeString("value", (string)hashTable[sweepParameters[i, 1]]);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteStartElement("SPOT");
				for (int i = 0; i < spotParameters.GetLength(0); i++) {
					writer.WriteStartElement("item");
					writer.WriteAttributeString("name", spotParameters[i, 0]);
					writer.WriteAttributeString("value", (string)hashTable[spotParameters[i, 1]]);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Close();
			}

			public void loadFromXml(string filename)
			{
				SortedList<string, string> sweepValues = new SortedList<string, string>();
				SortedList<string, string> spotValues = new SortedList<string, string>();
				// Tracks whether items belong to SWEEP, to SPOT, or to neither; items in neither
				// are dropped.
				string state = "";
				XmlTextReader reader = new XmlTextReader(filename);
				// External entities and DTD references are not resolved while reading.
				reader.XmlResolver = null;
				try {
					while (reader.Read()) {
						switch (reader.NodeType) {
							case XmlNodeType.Element :
								if (reader.Name == "SWEEP") {
									state = "SWEEP";
								} else if (reader.Name == "SPOT") {
									state = "SPOT";
								} else if (reader.Name == "item") {
									string name = "";
									string value = "";
									while (reader.MoveToNextAttribute()) {
										if (reader.Name == "name") {
											name = reader.Value;
										} else if (reader.Name == "value") {
											value = reader.Value;
										}
									}
									if (state == "SWEEP") {
										// A duplicate name within a section makes SortedList.Add
										// throw.
										sweepValues.Add(name, value);
									} else if (state == "SPOT") {
										spotValues.Add(name, value);
									}
								}
								break;
							case XmlNodeType.EndElement :
								// Self-closing items produce no end node. An explicit </item> must
								// not reset the section, so it is skipped.
								if (reader.Name != "item") {
									state = "";
								}
								break;
							default :
								break;
						}
					}
				} finally {
					reader.Close();
				}
				
				// Built aside and taken only when every name is found: if a name is missing from
				// the file the indexer throws and the previous settings stay.
				Hashtable table = new Hashtable();
				for (int i = 0; i < sweepParameters.GetLength(0); i++) {
					string key = sweepParameters[i, 1];
					string value = sweepValues[sweepParameters[i, 0]];
					table.Add(key, value);
				}
				for (int i = 0; i < spotParameters.GetLength(0); i++) {
					string key = spotParameters[i, 1];
					string value = spotValues[spotParameters[i, 0]];
					// Shared keys keep the SWEEP value; the SPOT entry is looked up but not
					// stored.
					if (!table.ContainsKey(key)) {
						table.Add(key, value);
					}
				}
				hashTable = table;
			}

			/// <summary>
			/// Get returns null for an absent key; set adds or overwrites.
			/// </summary>
			public string this[string key]
			{
				get { return (string)hashTable[key]; }
				set { hashTable[key] = value; }
			}
		}
	}
	

}
