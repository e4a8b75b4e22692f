using System;
using System.Text;

namespace GraphLib
{
	/// <summary>
	/// One session with an instrument through the VISA library's C API (visa32).
	/// </summary>
	public class VisaDevice : DeviceInterface
	{
		private static int resourceManager = -1;
		private int session = -1;

		/// <summary>
		/// Opens the resource; throws when the VISA library cannot open it.
		/// </summary>
		public VisaDevice(string resourceName)
		{
			int vi;
			if (visa32.viOpen(ResourceManager, resourceName, visa32.VI_NULL, visa32.VI_NULL, out vi) < visa32.VI_SUCCESS)
			{
				throw new Exception("Could not open " + resourceName);
			}
			session = vi;
		}

		/// <summary>
		/// The default resource manager session, opened once for the process.
		/// </summary>
		internal static int ResourceManager
		{
			get
			{
				if (resourceManager < 0)
				{
					int rm;
					check(visa32.viOpenDefaultRM(out rm));
					resourceManager = rm;
				}
				return resourceManager;
			}
		}

		public void SetTimeout(int milliseconds)
		{
			check(visa32.viSetAttribute(session, visa32.VI_ATTR_TMO_VALUE, milliseconds));
		}

		public void SendString(string command)
		{
			lock (this)
			{
				write(command);
			}
		}

		/// <summary>
		/// Sends the query and reads the reply up to its end, without the line end. Throws when
		/// no reply comes before the session's timeout.
		/// </summary>
		public string ReadString(string query)
		{
			lock (this)
			{
				write(query);
				StringBuilder reply = new StringBuilder();
				byte[] buffer = new byte[1024];
				int status;
				do
				{
					int count;
					status = visa32.viRead(session, buffer, buffer.Length, out count);
					check(status);
					reply.Append(Encoding.ASCII.GetString(buffer, 0, count));
				} while (status == visa32.VI_SUCCESS_MAX_CNT);
				return reply.ToString().TrimEnd('\r', '\n');
			}
		}

		public void Clear()
		{
			check(visa32.viClear(session));
		}

		public void Close()
		{
			if (session >= 0)
			{
				visa32.viClose(session);
				session = -1;
			}
		}

		public void Dispose()
		{
			Close();
		}

		private void write(string text)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(text);
			int count;
			check(visa32.viWrite(session, bytes, bytes.Length, out count));
		}

		private static void check(int status)
		{
			if (status < visa32.VI_SUCCESS)
			{
				throw new Exception(string.Format("VISA error 0x{0:X8}", status));
			}
		}
	}
}
