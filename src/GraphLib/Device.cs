using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace GraphLib
{
	/// <summary>
	/// A link to one instrument.
	/// </summary>
	public interface DeviceInterface : IDisposable
	{
		void SendString(string command);

		/// <summary>
		/// Sends the query and returns the reply.
		/// </summary>
		string ReadString(string query);

		/// <summary>
		/// Device clear.
		/// </summary>
		void Clear();

		/// <summary>
		/// Closes the link; a second Close does no harm.
		/// </summary>
		void Close();
	}

	/// <summary>
	/// An instrument that takes commands and answers queries.
	/// </summary>
	public interface DeviceController
	{
		void sendCommand(string command);

		string getResponse(string command);
	}

	/// <summary>
	/// How to reach one instrument: by USB (vendor, product and serial number), by GPIB address,
	/// or by a VISA resource name.
	/// </summary>
	public class DeviceSetting
	{
		private string name;
		private string vender;
		private string product;
		private string serialNo;
		private int address;
		private bool usb;
		private string description = "";
		private string resourceName = "";

		public DeviceSetting(string name, string venderNo, string productNo, string usbSerialNo, int gpibAddress, bool useUSB)
		{
			this.name = name;
			this.vender = venderNo;
			this.product = productNo;
			this.serialNo = usbSerialNo;
			this.address = gpibAddress;
			this.usb = useUSB;
		}

		public DeviceSetting(string name, string description, string resourceName)
			: this(name, "", "", "", 0, resourceName.StartsWith("USB"))
		{
			this.description = description;
			this.resourceName = resourceName;
		}

		public string Name
		{
			get { return name; }
		}

		internal string venderNo
		{
			get { return vender; }
		}

		internal string productNo
		{
			get { return product; }
		}

		public bool useUSB
		{
			get { return usb; }
		}

		public string usbSerialNo
		{
			get { return serialNo; }
		}

		public int gpibAddress
		{
			get { return address; }
		}

		/// <summary>
		/// The VISA resource name this setting was made with; empty for one made from its parts.
		/// </summary>
		public string ResourceName
		{
			get { return resourceName; }
		}

		/// <summary>
		/// The VISA resource name that reaches the instrument, given its USB vendor and product
		/// numbers.
		/// </summary>
		internal string resourceNameFor(string vender, string product)
		{
			if (resourceName != "")
			{
				return resourceName;
			}
			if (usb)
			{
				return string.Format("USB0::{0}::{1}::{2}::INSTR", vender, product, serialNo);
			}
			return string.Format("GPIB0::{0}::INSTR", address);
		}

		public void saveAsXml(string path)
		{
			XmlTextWriter writer = new XmlTextWriter(path, Encoding.UTF8);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("DeviceSetting");
			writer.WriteElementString("Name", name);
			writer.WriteElementString("Description", description);
			writer.WriteElementString("ResourceName", resourceName);
			writer.WriteElementString("VenderNo", venderNo);
			writer.WriteElementString("ProductNo", productNo);
			writer.WriteElementString("UsbSerialNo", serialNo);
			writer.WriteElementString("GpibAddress", address.ToString());
			writer.WriteElementString("UseUSB", usb.ToString());
			writer.WriteEndElement();
			writer.WriteEndDocument();
			writer.Close();
		}
	}

	public class DeviceSettingList : List<DeviceSetting>
	{
	}

	/// <summary>
	/// Reads device.ini: one instrument a line, "name,USB,serial number" or "name,GPIB,address",
	/// in the order the program uses them. Blank lines and lines starting with '#' are skipped.
	/// </summary>
	public class DeviceSettingFile
	{
		public static DeviceSettingList read(string path)
		{
			DeviceSettingList list = new DeviceSettingList();
			foreach (string line in File.ReadAllLines(path))
			{
				string text = line.Trim();
				if (text == "" || text.StartsWith("#"))
				{
					continue;
				}
				string[] fields = text.Split(',');
				if (fields.Length != 3)
				{
					throw new FormatException("Invalid device setting: " + text);
				}
				string name = fields[0].Trim();
				string link = fields[1].Trim().ToUpperInvariant();
				string value = fields[2].Trim();
				if (link == "USB")
				{
					list.Add(new DeviceSetting(name, "", "", value, 0, true));
				}
				else if (link == "GPIB")
				{
					list.Add(new DeviceSetting(name, "", "", "", int.Parse(value), false));
				}
				else
				{
					throw new FormatException("Invalid device setting: " + text);
				}
			}
			return list;
		}
	}

	/// <summary>
	/// The instruments the program reads data from, and how to open them.
	/// </summary>
	public interface DeviceFactory
	{
		DeviceSettingList DeviceList { get; }

		DeviceInterface open(int no);
	}

	/// <summary>
	/// Opens the listed instruments through VISA: USB as USB0::vendor::product::serial::INSTR,
	/// GPIB as GPIB0::address::INSTR, and a setting made with a resource name by that name.
	/// </summary>
	public class DeviceFactoryBase : DeviceFactory
	{
		protected DeviceSettingList deviceList;

		public DeviceFactoryBase(DeviceSettingList deviceList)
		{
			this.deviceList = deviceList;
		}

		public DeviceSettingList DeviceList
		{
			get { return deviceList; }
		}

		public DeviceInterface open(int no)
		{
			DeviceSetting setting = deviceList[no];
			if (setting.useUSB && setting.ResourceName == "")
			{
				return openFromUSB(no);
			}
			return OpenDevice(setting);
		}

		public virtual VisaDevice openFromUSB(int no)
		{
			return new VisaDevice(deviceList[no].resourceNameFor(GetVenderNo(no), GetProductNo(no)));
		}

		public virtual string GetVenderNo(int index)
		{
			return deviceList[index].venderNo;
		}

		public virtual string GetProductNo(int index)
		{
			return deviceList[index].productNo;
		}

		public static DeviceInterface OpenDevice(DeviceSetting setting)
		{
			return new VisaDevice(setting.resourceNameFor(setting.venderNo, setting.productNo));
		}
	}
}
