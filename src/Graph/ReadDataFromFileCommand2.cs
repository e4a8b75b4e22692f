/*
 * Loads measured data from a comma-separated text file into up to three traces of frequency, gain
 * and phase. readDataContent looks at the first line: a recognized three-column header picks a
 * reader and an axis set, and any other line is parsed as data by the plain reader. The readers
 * share one parser that splits every row into a frequency and up to three value pairs, and they
 * differ only in how a pair is converted. execute returns the traces and the axis set in a
 * Hashtable under content and displaySetting.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using GraphLib;
using System.Collections;
namespace Graph {
    public class ReadDataFromFileCommand2:Command {
        private string filename;
        /// <summary>
        /// Set by readDataContent only for a recognized header; for a file without one it keeps
        /// whatever an earlier call on this object left, which is null on the first call.
        /// </summary>
        private AxisSet fileFormat;
        public ReadDataFromFileCommand2(string filename) {
            this.filename=filename;
        }
        private MeasuredDataContent[] readDataContent(StreamReader reader) {
            CSVReader csv = null;
            // An empty file reads as an empty first line.
            string firstLine=reader.ReadLine()??"";
            string[] fields=firstLine.Split(',');
            // Fields are trimmed in place, so a header such as "F, GdB, P" still matches; matching
            // is case-sensitive and needs exactly three fields.
            for(int i=0;i<fields.Length;fields[i]=fields[i++].Trim()){}
            if(fields.Length==3) {
                if(fields[0]=="F"&&fields[1]=="G"&&fields[2]=="P") {
                    csv = new FGPFormatReader(reader);
                    fileFormat=new AxisSetFGP();
                } else if(fields[0]=="F"&&fields[1]=="GdB"&&fields[2]=="P") {
                    csv = new FGdBPFormatReader(reader);
                    fileFormat=new AxisSetFGdBP();
                } else if(fields[0]=="F"&&fields[1]=="A"&&fields[2]=="B") {
                    csv = new FABFormatReader(reader);
                    fileFormat=new AxisSetFAB();
                }
            }
            if(csv==null) {
                // Without a recognized header the first line is data, so it is handed to the
                // reader rather than lost.
                csv = new FGPFormatReader(reader,firstLine);
            }
            return csv.getContent();
        }
        /// <summary>
        /// The StreamReader is closed in finally, which also closes its FileStream, whether reading
        /// succeeds or throws.
        /// </summary>
        public Hashtable execute() {
            StreamReader reader=null;
            try {
                reader=new StreamReader(
                            new FileStream(filename,FileMode.Open,FileAccess.Read));
                MeasuredDataContent[] contents=readDataContent(reader);
                Hashtable hashTable=new Hashtable();
                hashTable["content"]=contents;
                hashTable["displaySetting"]=fileFormat;
                return hashTable;
            } catch(Exception e) {
                throw e;
            } finally {
                if(reader!=null) {
                    reader.Close();
                }
            }
        }
        private interface CSVReader {
            MeasuredDataContent[] getContent();
        }
        private class FGPFormatReader:CSVReader {
            StreamReader reader;
            string firstLine;
            public FGPFormatReader(StreamReader reader,string firstLine) {
                this.reader=reader;
                this.firstLine=firstLine;
            }
            public FGPFormatReader(StreamReader reader) {
                this.reader=reader;
                this.firstLine="";
            }
            public MeasuredDataContent[] getContent() {
                List<MeasuredDataContent.OperatedData>[] channels = new List<MeasuredDataContent.OperatedData>[3];
                for(int i=0;i<channels.Length;) channels[i++]=new List<MeasuredDataContent.OperatedData>();
                // Counts physical lines with the header included, so the number in the error
                // message matches the line in the file.
                int lineNumber=1;
                try {
                    if(firstLine!="") {
                        string[] fields=firstLine.Split(',');
                        for(int i=0,j=1;j<fields.Length;j+=2,i++) {
                            double col0=double.Parse(fields[0],CultureInfo.InvariantCulture);
                            double col1=double.Parse(fields[j],CultureInfo.InvariantCulture);
                            double col2=double.Parse(fields[j+1],CultureInfo.InvariantCulture);
                            channels[i].Add(getData(col0,col1,col2));
                        }
                    }
                    while(!reader.EndOfStream) {
                        string line=reader.ReadLine();
                        lineNumber++;
                        string[] fields=line.Split(',');
                        // Column 0 is the frequency for every pair, and pair k fills channel k.
                        // Example: "100,1.5,30,2,45" adds (100,1.5,30) to channel 0 and (100,2,45)
                        // to channel 1. A blank line adds nothing, while an even number of fields
                        // or more than three pairs throws and is reported as invalid.
                        for(int i=0,j=1;j<fields.Length;j+=2,i++) {
                            double col0=double.Parse(fields[0],CultureInfo.InvariantCulture);
                            double col1=double.Parse(fields[j],CultureInfo.InvariantCulture);
                            double col2=double.Parse(fields[j+1],CultureInfo.InvariantCulture);
                            channels[i].Add(getData(col0,col1,col2));
                        }
                    }
                    int dataContentNum=0;
                    for(int i = 0; i < channels.Length; i++) {
                        if(channels[i].Count>0)
                            dataContentNum++;
                    }
                    int count=0;
                    MeasuredDataContentOperated[] operated = new MeasuredDataContentOperated[dataContentNum];
                    // A line fills channel k only after the channels before it, so the non-empty
                    // channels form a prefix and count stays equal to i.
                    for(int i = 0; i < channels.Length; i++,count++) {
                        if(channels[i].Count>0)
                            operated[count] = new MeasuredDataContentOperated(channels[i].ToArray());
                    }
                    return operated;
                } catch {
                    throw new FormatException(string.Format("This file contains invalid value at line {0}",lineNumber));
                }
            }
            public virtual MeasuredDataContent.OperatedData getData(double col0,double col1,double col2) {
                return new MeasuredDataContent.OperatedData(col0,col1,col2);
            }
        }
        private class FGdBPFormatReader:FGPFormatReader {
            public FGdBPFormatReader(StreamReader reader)
                : base(reader) { }
            public override MeasuredDataContent.OperatedData getData(double col0,double col1,double col2) {
                // Column 1 holds gain in dB and is converted to linear gain as 10^(dB/20).
                return new MeasuredDataContent.OperatedData(col0,Math.Pow(10,col1/20),col2);
            }
        }
        private class FABFormatReader:FGPFormatReader {
            public FABFormatReader(StreamReader reader)
                : base(reader) { }
            public override MeasuredDataContent.OperatedData getData(double col0,double col1,double col2) {
                // Columns 1 and 2 are treated as the two components of a vector: gain is its
                // length and phase is the Atan2 angle in radians passed to Utility.toDegree. For
                // example, A=3 and B=4 give gain 5 and an angle of about 0.927 rad.
                double gain=Math.Sqrt(col1*col1+col2*col2);
                double phase=Utility.toDegree(Math.Atan2(col2,col1));
                return new MeasuredDataContent.OperatedData(col0,gain,phase);
            }
        }
    }
}
