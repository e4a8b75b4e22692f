/*
 * Controls an instrument through a DeviceInterface by sending text commands and reading text
 * replies. It also moves the instrument's settings between the device, a Status table and XML
 * files. GetStatusCommand queries a fixed list of setting keys into a Hashtable wrapped in Status.
 * setStatus sends each entry of a Status back as a command, and saveAsXml and loadFromXml store
 * the same values as named items in SWEEP and SPOT sections. GetMeasuredDataCommand reads one
 * sweep as triples of numbers, converts the middle value from decibels, and packs the result with
 * axes and trace colours into MeasuredData. The nested commands use the controller's own
 * connection, the same one Dispose closes.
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
	public class  FRA5012 : IDisposable, DeviceController
	{
		/// <summary>
		/// Connection for every command; the nested command classes copy this reference and so talk
		/// over the same connection.
		/// </summary>
		private DeviceInterface device;
		private bool locked = false;

		public bool Locked
		{
			get { return locked; }	
		}
		

		/// <summary>
		/// Initializes a new instance of the <see cref="FRA5012"/> class.
		/// </summary>
		/// <param name="device">The interface.</param>
		public FRA5012(DeviceInterface device)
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

		/// <summary>
		/// Sent as given, without the newline that sendCommand appends.
		/// </summary>
		public void ClearDevice()
		{
			device.SendString("*CLS");
		}

		/// <param name="status">A description of the parameter.</param>
		public void setStatus(Status status)
		{
			
			// Sends one command per table entry in Hashtable enumeration order, which need not
			// match the order of the parameter tables. Entries with an empty key are skipped.
			// MEM:STAT and MEM:TIT get a leading 0 argument, with the title in quotes. The four
			// limit keys get ", 0, 0" appended, and every other key becomes "KEY value;".
			try {
				string query = "";
				foreach (string statusname in status.Table.Keys) {
					if (statusname == "")
						continue;
					string value = (string)status.Table[statusname];
					if (statusname == "MEM:STAT") {
						query = String.Format("{0} {1},{2}", statusname, 0, value);
					} else if (statusname == "MEM:TIT") {
						query = String.Format("{0} {1},\"{2}\"", statusname, 0, value);
					} else if (statusname == "SENS:DATA:SPOT:LIM:PHAS:MAX" || statusname == "SENS:DATA:SPOT:LIM:PHAS:MIN") {
						// Phase limits are parsed with the invariant culture and reduced modulo
						// 360, keeping the input's sign: 400 becomes 40 and -370 becomes -10, sent
						// as "SENS:DATA:SPOT:LIM:PHAS:MAX 40, 0, 0". A non-numeric value makes
						// Double.Parse throw.
						query = String.Format(CultureInfo.InvariantCulture, "{0} {1}, 0, 0", statusname, Double.Parse(value, CultureInfo.InvariantCulture) % 360);
					} else if (statusname == "SENS:DATA:SPOT:LIM:GAIN:MAX" || statusname == "SENS:DATA:SPOT:LIM:GAIN:MIN") {
						// Gain limits go out as the stored text, with no parsing or range change.
						query = String.Format("{0} {1}, 0, 0", statusname, value);
					} else {
						query = String.Format("{0} {1};", statusname, value);
					}
					
					// Sent as built, without the newline that sendCommand adds.
					device.SendString(query);
				}
			} catch (Exception e) {
				// Any failure is replaced by a plain Exception with this fixed message, and
				// commands sent before the failure stay applied.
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
			// Trims the reply's ends, then splits on commas, carriage returns and line feeds.
			// "1.5,2.0\r\n" gives two items, while a CR LF pair inside the reply yields an empty
			// item between the CR and the LF.
			char[] separator = ",\r\n".ToCharArray();
			return device.ReadString(str).Trim().Split(separator);
		}

		/// <returns>A description of the return value.</returns>
		/// <param name="command">A description of the parameter.</param>
		public string getResponse(string command)
		{
			// A command whose last non-blank character is '?' is treated as a query and its reply
			// returned; anything else is sent and an empty string returned. Both paths append a
			// newline to the untrimmed command.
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

		/// <summary>
		/// Reads the current sweep from the shared device and builds a MeasuredData from it.
		/// </summary>
		public class GetMeasuredDataCommand : ProgressiveCommand<MeasuredData>
		{
			DeviceInterface device;

			public GetMeasuredDataCommand(FRA5012 fra5012)
			{
				device = fra5012.device;
			}

			/// <summary>
			/// This is main function.
			/// </summary>
			/// <returns>A description of the return value.</returns>
			public override MeasuredData execute()
			{
				try {
					device.Clear();
					notify("Reading header", 0);
					
					MeasuredDataContentCollection contents = getContent();
					// The axis set is fixed here; no device setting is consulted.
					AxisSet axes = new AxisSetFGdBP();
					TraceSettingCollection traceSettings = new TraceSettingCollection();
					// One trace setting per content, with colours taken in pairs from the default
					// table: content 0 uses entries 0 and 1, and content 1 uses 2 and 3.
					// getContent returns a single content, so one setting is made.
					for (int i = 0; i < contents.Count; i++) {
						TraceSetting t = new TraceSetting();
						t.Color1 = TraceSetting.DefaultColorTable[i * 2];
						t.Color2 = TraceSetting.DefaultColorTable[i * 2 + 1];
						traceSettings.Add(t);
					}
					return new MeasuredData(contents, axes, traceSettings);
				} catch {
					// Any failure, from the device or from number parsing, ends in this fixed
					// message.
					throw new Exception("Failed to read data");
				}
				
			}


			MeasuredDataContentCollection getContent()
			{
				notify("Reading data", 0.5f);
				device.ReadString("SENS:DATA:SWE:POIN?");
				
				// The reply is a flat comma list read three values per point. Integer division
				// drops a trailing partial group, so 7 values give 2 points and the seventh is
				// ignored.
				string response = device.ReadString("SENS:DATA:SWE?");
				string[] values = response.Split(',');
				const int Count = 3;
				int nItems = values.Length / Count;
				// Jagged array with a single row, so the collection built below holds exactly one
				// content.
				MeasuredDataContent.OperatedData[][] operated = new MeasuredDataContent.OperatedData[1][];
				for (int i = 0; i < operated.Length; i++) {
					operated[i] = new MeasuredDataContent.OperatedData[nItems];
				}
			
				for (int j = 0; j < nItems; j++) {
					// The middle value of each triple is turned from decibels into a linear ratio
					// by 10^(dB/20): 20 becomes 10, and -6 becomes about 0.501. The first and
					// third values are used as parsed. The invariant culture means a decimal point
					// is expected whatever the system locale.
					operated[0][j] = new MeasuredDataContent.OperatedData(
						Double.Parse(values[j * Count + 0], CultureInfo.InvariantCulture),
						Math.Pow(10, Double.Parse(values[j * Count + 1], CultureInfo.InvariantCulture) / 20),
						Double.Parse(values[j * Count + 2], CultureInfo.InvariantCulture));
				}

				MeasuredDataContentCollection mdata = new MeasuredDataContentCollection();
				for (int i = 0; i < operated.Length; i++) {
					mdata.Add(new MeasuredDataContentOperated(operated[i]));
				}
			
				return mdata;
			}
		}

		/// <summary>
		/// A description of GetStatusCommand.
		/// </summary>
		public class GetStatusCommand : ProgressiveCommand<Status>
		{
			DeviceInterface device;

			public GetStatusCommand(FRA5012 fra5012)
			{
				device = fra5012.device;
			}

			/// <summary>
			/// This is main function.
			/// </summary>
			/// <returns>A description of the return value.</returns>
			public override Status execute()
			{
				try {
					Hashtable hashTable = new Hashtable();
					// Queried in this order. Each reply is stored under the bare key, so the keys
					// match those in sweepParameters and spotParameters and setStatus can send
					// them back.
					string[] sendString = new string[] {
						"FREQ",
						"VOLT",
						"VOLT:OFFS",
						"MEAS:INT:TIME",
						"MEAS:INT:CYC",
						"MEAS:DEL",
						"SWE:SPAC",
						"SWE:MAX",
						"SWE:MIN",
						"SWE:SPAC:POIN",
						"SENS:DATA:SPOT:LIM:GAIN:MAX",
						"SENS:DATA:SPOT:LIM:GAIN:MIN",
						"SENS:DATA:SPOT:LIM:PHAS:MAX",
						"SENS:DATA:SPOT:LIM:PHAS:MIN",
						"INP1:VOLT:OVER",
						"INP2:VOLT:OVER",
						"INP:VOLT:OVER:RESP"
					};
					for (int i = 0; i < sendString.Length; i++) {
						// Progress is reported before each read, running from 0 up to 16/17 for
						// the 17 keys, and then 1.0 after the last reply.
						notify(String.Format("Reading parameters {0} of {1}", i + 1, sendString.Length), (float)i / sendString.Length);
						// Each query is the key plus "?;", such as "FREQ?;", and the reply is
						// trimmed of surrounding whitespace.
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
			/// <summary>
			/// Maps device keys to string values. Table returns this same object, so changes made
			/// through it change this Status.
			/// </summary>
			Hashtable hashTable;

			/// <summary>
			/// Each row pairs a display name with a device key; this list holds one empty pair.
			/// </summary>
			public static readonly string[,] systemParameters = {
				{"", ""},
			};
		
			/// <summary>
			/// Column 0 is the name stored in the XML file, and column 1 is the table key. Keys
			/// such as FREQ appear in both this list and spotParameters.
			/// </summary>
			public static readonly string[,] sweepParameters = {
				{"OSC frequency",			"FREQ"},
				{"OSC ac amplitude",		"VOLT"},
				{"OSC dc bias",				"VOLT:OFFS"},
				{"MEAS integ. time",		"MEAS:INT:TIME"},
				{"MEAS integ. cycle",		"MEAS:INT:CYC"},
				{"MEAS delay time",			"MEAS:DEL"},
				{"SWEEP freq. axis",		"SWE:SPAC"},
				{"SWEEP freq. max",			"SWE:MAX"},
				{"SWEEP freq. min",			"SWE:MIN"},
				{"SWEEP points",			"SWE:SPAC:POIN"},
				{"OVER level ch1",			"INP1:VOLT:OVER"},
				{"OVER level ch2",			"INP2:VOLT:OVER"},
				{"OVER response",			"INP:VOLT:OVER:RESP"}
			};
			
			/// <summary>
			/// The sweep list without its four SWE keys, plus the four GO/NG limit keys.
			/// </summary>
			public static readonly string[,] spotParameters = {
				{"OSC frequency",			"FREQ"},
				{"OSC ac amplitude",		"VOLT"},
				{"OSC dc bias",				"VOLT:OFFS"},
				{"MEAS integ. time",		"MEAS:INT:TIME"},
				{"MEAS integ. cycle",		"MEAS:INT:CYC"},
				{"MEAS delay time",			"MEAS:DEL"},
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
				// Writes SETTINGS with a SWEEP section and a SPOT section, one item per list row
				// holding the display name and the current value. Shared keys are written in both
				// sections, and systemParameters is not written.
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
				// Holds the section currently being read; items outside SWEEP or SPOT are ignored.
				string state = "";
				XmlTextReader reader = new XmlTextReader(filename);
				// With no resolver, external entities and DTD references are not fetched.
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
									// A missing name or value attribute leaves an empty string;
									// other attributes are ignored.
									while (reader.MoveToNextAttribute()) {
										if (reader.Name == "name") {
											name = reader.Value;
										} else if (reader.Name == "value") {
											value = reader.Value;
										}
									}
									if (state == "SWEEP") {
										// A name repeated within one section makes SortedList.Add
										// throw an ArgumentException.
										sweepValues.Add(name, value);
									} else if (state == "SPOT") {
										spotValues.Add(name, value);
									}
								}
								break;
							case XmlNodeType.EndElement :
								// Items written by saveAsXml close themselves and produce no end
								// node. An explicit </item> is passed over here so that it does
								// not end the section.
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
				
				// The new table replaces the old one only after every lookup, so a missing name
				// throws KeyNotFoundException with the earlier settings kept.
				Hashtable table = new Hashtable();
				for (int i = 0; i < sweepParameters.GetLength(0); i++) {
					string key = sweepParameters[i, 1];
					string value = sweepValues[sweepParameters[i, 0]];
					table.Add(key, value);
				}
				for (int i = 0; i < spotParameters.GetLength(0); i++) {
					string key = spotParameters[i, 1];
					string value = spotValues[spotParameters[i, 0]];
					// For a key in both lists, the SWEEP value is kept. The SPOT copy must still
					// exist for the lookup above, but it is not stored.
					if (!table.ContainsKey(key)) {
						table.Add(key, value);
					}
				}
				hashTable = table;
			}

			/// <summary>
			/// Reading a missing key returns null; writing adds or replaces the entry.
			/// </summary>
			public string this[string key]
			{
				get { return (string)hashTable[key]; }
				set { hashTable[key] = value; }
			}
		}
	}
	
}
