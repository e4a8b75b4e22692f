/*
 * Controls a measuring instrument through a DeviceInterface by sending colon-separated command
 * strings and parsing its comma-separated replies. Instrument settings travel as a Status, a
 * Hashtable from command key to string value. GetStatusCommand fills a Status by querying each
 * header, and setStatus sends one back as commands. Status can also save itself to XML and reload
 * from it, using human-readable names taken from its two row tables. GetMeasuredDataCommand reads
 * a sweep and turns it into three traces of frequency, linear gain and phase, and both nested
 * commands copy the controller's device at construction, so every operation shares the one
 * connection that Dispose closes.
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
    public class FRA5014:IDisposable,DeviceController {

        private DeviceInterface device;
        public FRA5014(DeviceInterface device) {
            this.device=device;
        }

        /// <summary>
        /// Closes the device only when one was given, so a controller built with null can be
        /// disposed without error, although its other methods would then throw
        /// NullReferenceException.
        /// </summary>
        public void Dispose() {
            if(device!=null) {
                device.Close();
            }
        }

        /// <summary>
        /// *CLS is the IEEE 488.2 common command that clears the instrument's status registers; it
        /// goes out without the newline that sendCommand appends.
        /// </summary>
        public void ClearDevice() {
            device.SendString("*CLS");
        }

        private bool locked=false;

        public bool Locked {
            get { return locked; }
        }

        public class Status {
            public static readonly string[,] systemParameters={{"",""}};

            /// <summary>
            /// Rows of display name and Hashtable key for the SWEEP section of the XML file: column
            /// 0 becomes the item's name attribute and column 1 is the key whose value is written
            /// or restored. The first six rows and the five OVER rows use the same keys as
            /// spotParameters, so those values appear in both sections.
            /// </summary>
            public static readonly string[,] sweepParameters={
                                                     {"OSC frequency","FREQ"},
                                                     {"OSC ac amplitude","VOLT"},
                                                     {"OSC dc bias","VOLT:OFFS"},
                                                     {"MEAS integ. time","MEAS:INT:TIME"},
                                                     {"MEAS integ. cycle","MEAS:INT:CYC"},
                                                     {"MEAS delay time","MEAS:DEL"},
                                                     {"SWEEP freq. axis","SWE:SPAC"},
                                                     {"SWEEP freq. max","SWE:MAX"},
                                                     {"SWEEP freq. min","SWE:MIN"},
                                                     {"SWEEP points","SWE:SPAC:POIN"},
                                                     {"OVER level ch1","INP1:VOLT:OVER"},
                                                     {"OVER level ch2","INP2:VOLT:OVER"},
                                                     {"OVER level ch3","INP3:VOLT:OVER"},
                                                     {"OVER level ch4","INP4:VOLT:OVER"},
                                                     {"OVER response","INP:VOLT:OVER:RESP"},
                                                 };

            /// <summary>
            /// Rows for the SPOT section. The twelve limit keys end in an index 0 to 2, matching
            /// the keys GetStatusCommand creates when it splits a three-value limit reply and the
            /// keys setStatus joins back into one command; the labels pair index 0 with ch2/ch1, 1
            /// with ch3/ch1 and 2 with ch4/ch1.
            /// </summary>
            public static readonly string[,] spotParameters={
                                                     {"OSC frequency","FREQ"},
                                                     {"OSC ac amplitude","VOLT"},
                                                     {"OSC dc bias","VOLT:OFFS"},
                                                     {"MEAS integ. time","MEAS:INT:TIME"},
                                                     {"MEAS integ. cycle","MEAS:INT:CYC"},
                                                     {"MEAS delay time","MEAS:DEL"},
                                                     {"OVER level ch1","INP1:VOLT:OVER"},
                                                     {"OVER level ch2","INP2:VOLT:OVER"},
                                                     {"OVER level ch3","INP3:VOLT:OVER"},
                                                     {"OVER level ch4","INP4:VOLT:OVER"},
                                                     {"OVER response","INP:VOLT:OVER:RESP"},
                                                     {"SPOT GO/NG G max (ch2/ch1)","SENS:DATA:SPOT:LIM:GAIN:MAX 0"},
                                                     {"SPOT GO/NG G min (ch2/ch1)","SENS:DATA:SPOT:LIM:GAIN:MIN 0"},
                                                     {"SPOT GO/NG G max (ch3/ch1)","SENS:DATA:SPOT:LIM:GAIN:MAX 1"},
                                                     {"SPOT GO/NG G min (ch3/ch1)","SENS:DATA:SPOT:LIM:GAIN:MIN 1"},
                                                     {"SPOT GO/NG G max (ch4/ch1)","SENS:DATA:SPOT:LIM:GAIN:MAX 2"},
                                                     {"SPOT GO/NG G min (ch4/ch1)","SENS:DATA:SPOT:LIM:GAIN:MIN 2"},
                                                     {"SPOT GO/NG P max (ch2/ch1)","SENS:DATA:SPOT:LIM:PHAS:MAX 0"},
                                                     {"SPOT GO/NG P min (ch2/ch1)","SENS:DATA:SPOT:LIM:PHAS:MIN 0"},
                                                     {"SPOT GO/NG P max (ch3/ch1)","SENS:DATA:SPOT:LIM:PHAS:MAX 1"},
                                                     {"SPOT GO/NG P min (ch3/ch1)","SENS:DATA:SPOT:LIM:PHAS:MIN 1"},
                                                     {"SPOT GO/NG P max (ch4/ch1)","SENS:DATA:SPOT:LIM:PHAS:MAX 2"},
                                                     {"SPOT GO/NG P min (ch4/ch1)","SENS:DATA:SPOT:LIM:PHAS:MIN 2"}

                                                 };

            /// <summary>
            /// Maps command key to string value; loadFromXml swaps in a whole new table instead of
            /// editing this one, and the second constructor stores the Hashtable it is given rather
            /// than a copy.
            /// </summary>
            private Hashtable hashTable;

            public Hashtable Table {
                get { return hashTable; }
            }

            public Status() {
                hashTable=new Hashtable();
            }

            public Status(System.Collections.Hashtable hashTable) {
                this.hashTable=hashTable;
            }

            /// <summary>
            /// Writes one SETTINGS root holding a SWEEP and a SPOT element, each with one item per
            /// table row in table order. Values are looked up by key, so a key absent from the
            /// table is passed to the writer as null.
            /// </summary>
            public void saveAsXml(string filename) {
                XmlTextWriter xmlTextWriter=new XmlTextWriter(filename,Encoding.UTF8);
                xmlTextWriter.Formatting=Formatting.Indented;
                xmlTextWriter.Indentation=4;
                xmlTextWriter.WriteStartDocument();

                xmlTextWriter.WriteStartElement("SETTINGS");

                xmlTextWriter.WriteStartElement("SWEEP");
                for(int i=0;i<sweepParameters.GetLength(0);i++) {
                    xmlTextWriter.WriteStartElement("item");
                    xmlTextWriter.WriteAttributeString("name",sweepParameters[i,0]);
                    xmlTextWriter.WriteAttributeString("value",(string)(hashTable[sweepParameters[i,1]]));
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteStartElement("SPOT");
                for(int i=0;i<spotParameters.GetLength(0);i++) {
                    xmlTextWriter.WriteStartElement("item");
                    xmlTextWriter.WriteAttributeString("name",spotParameters[i,0]);
                    xmlTextWriter.WriteAttributeString("value",(string)(hashTable[spotParameters[i,1]]));
                    xmlTextWriter.WriteEndElement();
                }
                xmlTextWriter.WriteEndElement();

                xmlTextWriter.WriteEndElement();
                xmlTextWriter.WriteEndDocument();
                xmlTextWriter.Close();
            }

            /// <summary>
            /// Walks the file node by node, remembering whether the current item sits inside SWEEP
            /// or SPOT. The closing tag of any element other than item clears that, so items
            /// outside both sections are ignored. Items are collected per section by their name
            /// attribute, a missing attribute defaults to an empty string, and a name repeated
            /// within one section makes SortedList.Add throw.
            /// </summary>
            public void loadFromXml(string filename) {
                SortedList<string,string> sweepTable=new SortedList<string,string>();
                SortedList<string,string> spotTable=new SortedList<string,string>();
                string element="";

                XmlTextReader xmlTextReader=new XmlTextReader(filename);
                // With no resolver the reader does not fetch external DTDs or entities that the
                // file refers to.
                xmlTextReader.XmlResolver=null;
                try {
                    while(xmlTextReader.Read()) {
                        switch(xmlTextReader.NodeType) {
                            case XmlNodeType.Element:
                                if(xmlTextReader.Name=="SWEEP") {
                                    element="SWEEP";
                                }
                                else if(xmlTextReader.Name=="SPOT") {
                                    element="SPOT";
                                }
                                else if(xmlTextReader.Name=="item") {
                                    string name="", value="";
                                    while(xmlTextReader.MoveToNextAttribute()) {
                                        if(xmlTextReader.Name=="name") {
                                            name=xmlTextReader.Value;
                                        }
                                        else if(xmlTextReader.Name=="value") {
                                            value=xmlTextReader.Value;
                                        }
                                    }
                                    if(element=="SWEEP") {
                                        sweepTable.Add(name,value);
                                    }
                                    else if(element=="SPOT") {
                                        spotTable.Add(name,value);
                                    }
                                }
                                break;
                            case XmlNodeType.EndElement:
                                if(xmlTextReader.Name!="item") {
                                    element="";
                                }
                                break;
                        }
                    }
                } finally {
                    xmlTextReader.Close();
                }

                // The table is rebuilt aside, and the indexer below throws KeyNotFoundException
                // for any table row missing from the file. A failed load therefore leaves the
                // status as it was.
                Hashtable table=new Hashtable();
                // Example: an item named "SWEEP points" with value "101" becomes
                // table["SWE:SPAC:POIN"]="101". Items whose names match no row are dropped.
                for(int i=0;i<sweepParameters.GetLength(0);i++) {
                    string key=sweepParameters[i,1];
                    string value=sweepTable[sweepParameters[i,0]];
                    table.Add(key,value);
                }
                for(int i=0;i<spotParameters.GetLength(0);i++) {
                    string key=spotParameters[i,1];
                    string value=spotTable[spotParameters[i,0]];
                    // Keys shared with the SWEEP rows are already present, so for them the SWEEP
                    // value wins and the SPOT copy only has to exist.
                    if(!table.ContainsKey(key)) {
                        table.Add(key,value);
                    }
                }
                hashTable=table;
            }

            /// <summary>
            /// A missing key reads as null because the Hashtable indexer does not throw; a null key
            /// or a value that is not a string lands in the catch and reads as an empty string.
            /// Setting adds the key or overwrites it.
            /// </summary>
            public string this[string key] {
                get {
                    try {
                        return (string)hashTable[key];
                    } catch(Exception) {
                        return "";
                    }
                }
                set {
                    hashTable[key]=value;
                }
            }
        }

        /// <summary>
        /// Sends one command per table entry in the Hashtable's enumeration order, which is
        /// unspecified, through SendString directly, without the newline sendCommand adds. Only
        /// FormatException is rewrapped; other exceptions pass through unchanged.
        /// </summary>
        public void setStatus(FRA5014.Status status) {
            try {
                // Tracks the four limit groups: a group's three indexed keys become one command,
                // sent when the first of them is met and skipped for the other two.
                Dictionary<string,bool> sent=new Dictionary<string,bool>();
                sent["SENS:DATA:SPOT:LIM:GAIN:MAX"]=false;
                sent["SENS:DATA:SPOT:LIM:GAIN:MIN"]=false;
                sent["SENS:DATA:SPOT:LIM:PHAS:MAX"]=false;
                sent["SENS:DATA:SPOT:LIM:PHAS:MIN"]=false;
                string command="";
                foreach(string key in status.Table.Keys) {
                    string value=(string)(status.Table[key]);
                    // The memory keys take a leading 0 argument, with the title in quotes, and
                    // unlike the other commands they get no trailing semicolon.
                    if (key=="MEM:STAT") {
                        command = string.Format("{0} {1},{2}",key,0,value);
                    } else if (key=="MEM:TIT") {
                        command = string.Format("{0} {1},\"{2}\"",key,0,value);
                    } else if(key.StartsWith("SENS:DATA:SPOT:LIM:GAIN:MAX")||key.StartsWith("SENS:DATA:SPOT:LIM:GAIN:MIN")||key.StartsWith("SENS:DATA:SPOT:LIM:PHAS:MAX")||key.StartsWith("SENS:DATA:SPOT:LIM:PHAS:MIN")) {
                        string commandHead = key.Split(' ')[0];
                        if(!sent[commandHead]) {
                            sent[commandHead]=true;
                            string param="";
                            // Example: keys "SENS:DATA:SPOT:LIM:GAIN:MAX 0", "... 1" and "... 2"
                            // holding 10, 20 and 30 give "SENS:DATA:SPOT:LIM:GAIN:MAX 10,20,30;".
                            // A missing index adds an empty field, since null concatenates as an
                            // empty string.
                            for(int i = 0; i < 3; param += (string)status.Table[commandHead+" "+i++]+","){} 
                            param=param.Trim(',');
                            command=string.Format("{0} {1};",commandHead,param);
                        } else {
                            continue;
                        }
                    } else {
                        command=string.Format("{0} {1};",key,value);
                    }
                    device.SendString(command);
                }
            } catch (FormatException) {
                throw new Exception("Failed to set status.");
            }
        }

        public string readString(string str) {
            return device.ReadString(str);
        }

        /// <summary>
        /// Trims the reply's outer whitespace, then splits on commas and line breaks; a CR LF pair
        /// inside the reply leaves an empty field, so "1,2\r\n3" gives 1, 2, an empty string and 3.
        /// </summary>
        public string[] readStrings(string str) {
            char[] separators=",\r\n".ToCharArray();
            return device.ReadString(str).Trim().Split(separators);
        }

        /// <summary>
        /// A command whose last non-blank character is ? counts as a query and its reply is
        /// returned, with the newline appended after any trailing blanks; anything else is sent and
        /// yields an empty string.
        /// </summary>
        public string getResponse(string command) {
            if(command.TrimEnd().EndsWith("?")) {
                return readString(command+"\n");
            }
            sendCommand(command);
            return "";
        }

        public void sendCommand(string command) {
            device.SendString(command+"\n");
        }

        /// <summary>
        /// Builds a Status by querying the device once per header; its keys cover every row of both
        /// XML tables, so the result can be passed straight to saveAsXml.
        /// </summary>
        public class GetStatusCommand:ProgressiveCommand<Status> {
            private DeviceInterface device;
            public GetStatusCommand(FRA5014 fra5014) {
                this.device=fra5014.device;
            }
            public override Status execute() {
                try {
                    Hashtable table=new Hashtable();

                    string[] commandHeads={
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
                        "INP3:VOLT:OVER",
                        "INP4:VOLT:OVER",
                        "INP:VOLT:OVER:RESP",
                    };

                    for(int i=0;i<commandHeads.Length;i++) {
                        // Progress runs from 0 for the first of the 19 headers up to 18/19 before
                        // the last one, and reaches 1.0 only after every reply is in.
                        notify(string.Format("Reading parameters {0} of {1}",i+1,commandHeads.Length),(float)i/commandHeads.Length);
                        string commandHead=commandHeads[i];
                        string param=device.ReadString(commandHead+"?;").Trim();
                        if(commandHead=="SENS:DATA:SPOT:LIM:GAIN:MAX"||commandHead=="SENS:DATA:SPOT:LIM:GAIN:MIN"||commandHead=="SENS:DATA:SPOT:LIM:PHAS:MAX"||commandHead=="SENS:DATA:SPOT:LIM:PHAS:MIN") {
                            // Limit replies hold three comma-separated values, stored under the
                            // header plus a space and index 0 to 2. Fewer than three values throw
                            // IndexOutOfRangeException, which the FormatException handler does not
                            // catch.
                            string[] ans=param.Split(',');
                            for(int j=0;j<3;j++) {
                                table[string.Format("{0} {1}",commandHead,j)]=ans[j];
                            }
                        } else {
                            table[commandHead]=param;
                        }
                    }

                    notify("",1.0f);
                    return new Status(table);
                } catch(FormatException) {
                    throw new Exception("Failed to get status.");
                }
            }
        }

        public class GetMeasuredDataCommand:ProgressiveCommand<MeasuredData> {
            private DeviceInterface device;
            public GetMeasuredDataCommand(FRA5014 fra5014) {
                this.device=fra5014.device;
            }
            /// <summary>
            /// Clears the device, reads the sweep, then gives each trace a pair of colors from
            /// DefaultColorTable at indices 2i and 2i+1, so the third trace uses entries 4 and 5. A
            /// failure of any kind is replaced by one generic exception.
            /// </summary>
            public override MeasuredData execute() {
                try {
                    device.Clear();
                    notify("Reading header",0.0f);

                    MeasuredDataContentCollection list = getContent();
                    AxisSet axisSetting = new AxisSetFGP();
                    TraceSettingCollection traceSettings=new TraceSettingCollection();
                    for(int i = 0; i < list.Count; i++){
                        TraceSetting setting = new TraceSetting();
                        setting.Color1 = TraceSetting.DefaultColorTable[i*2];
                        setting.Color2 = TraceSetting.DefaultColorTable[i*2 + 1];
                        traceSettings.Add(setting);
                    }
                    return new MeasuredData(list,axisSetting,traceSettings);
                } catch {
                    throw new Exception("Failed to read data");
                }
            }

            private MeasuredDataContentCollection getContent() {
                notify("Reading data",0.5f);

                // The point-count reply is read and discarded; the number of points is derived
                // from the length of the data reply instead.
                device.ReadString("SENS:DATA:SWE:POIN?");
                string str = device.ReadString("SENS:DATA:SWE?");
                string[] data=str.Split(',');
                int sweepNum = 7; // number of sweep parameter
                // Integer division drops a trailing partial group: 15 fields give 2 points and the
                // 15th field is ignored. An empty reply splits into one empty field, so every
                // trace comes out empty.
                int pointCount = data.Length/sweepNum;
                MeasuredDataContent.OperatedData[][] table = new MeasuredDataContent.OperatedData[3][];

                for(int i= 0; i < table.Length; i++){
                    table[i] = new MeasuredDataContent.OperatedData[pointCount];
                }
                for (int i =0; i < pointCount; i++){
                    // Each group holds a frequency followed by three pairs of gain in dB and
                    // phase, parsed with the invariant culture so a dot is always the decimal
                    // mark. Gain is made linear as 10^(dB/20): 20 dB becomes 10 and -6 dB about
                    // 0.501. All three traces share the frequency.
                    table[0][i] = new MeasuredDataContent.OperatedData(double.Parse(data[i*sweepNum],CultureInfo.InvariantCulture),Math.Pow(10.0,double.Parse(data[i*sweepNum+1],CultureInfo.InvariantCulture)/20.0),double.Parse(data[i*sweepNum+2],CultureInfo.InvariantCulture));
                    table[1][i] = new MeasuredDataContent.OperatedData(double.Parse(data[i*sweepNum],CultureInfo.InvariantCulture),Math.Pow(10.0,double.Parse(data[i*sweepNum+3],CultureInfo.InvariantCulture)/20.0),double.Parse(data[i*sweepNum+4],CultureInfo.InvariantCulture));
                    table[2][i] = new MeasuredDataContent.OperatedData(double.Parse(data[i*sweepNum],CultureInfo.InvariantCulture),Math.Pow(10.0,double.Parse(data[i*sweepNum+5],CultureInfo.InvariantCulture)/20.0),double.Parse(data[i*sweepNum+6],CultureInfo.InvariantCulture));
                }
                MeasuredDataContentCollection list = new MeasuredDataContentCollection();
                for (int i = 0; i < table.Length;i++){
                    list.Add(new MeasuredDataContentOperated(table[i]));
                }
                return list;
            }
        }
    }
}
