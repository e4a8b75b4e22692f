// Stand-in for the VISA library: no VISA library can be installed here, so this mirrors the part of
// its C API that the program calls and connects it to the simulated instruments in Instruments.cs.

using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using VisaStub;

/// <summary>
/// The VISA C API calls the program uses: find, open, write, read with a timeout, device clear and
/// close. Thread-safe.
/// </summary>
public static class visa32
{
	public const int VI_SUCCESS = 0;
	public const int VI_NULL = 0;
	public const int VI_SUCCESS_MAX_CNT = 0x3FFF0006;
	public const int VI_ATTR_TMO_VALUE = 0x3FFF001A;
	public const int VI_ERROR_RSRC_NFOUND = unchecked((int)0xBFFF0011);
	public const int VI_ERROR_TMO = unchecked((int)0xBFFF0015);
	public const int VI_ERROR_INV_OBJECT = unchecked((int)0xBFFF000E);
	public const int VI_FIND_BUFLEN = 256;

	/// <summary>
	/// One open session: its instrument, its timeout and the replies not read yet.
	/// </summary>
	private class Session
	{
		public Instrument Device;
		public int Timeout = 2000;
		public List<byte[]> Output = new List<byte[]>();
	}

	private static readonly object sync = new object();
	private static readonly HashSet<int> managers = new HashSet<int>();
	private static readonly Dictionary<int, Queue<string>> findLists = new Dictionary<int, Queue<string>>();
	private static readonly Dictionary<int, Session> sessions = new Dictionary<int, Session>();
	private static int lastHandle = 0;

	public static int viOpenDefaultRM(out int sesn)
	{
		lock (sync)
		{
			sesn = ++lastHandle;
			managers.Add(sesn);
			return VI_SUCCESS;
		}
	}

	/// <summary>
	/// Finds the connected resources matching expr ('?' any character, '*' any repeat of the one
	/// before); the first goes into desc, the rest to viFindNext.
	/// </summary>
	public static int viFindRsrc(int sesn, string expr, out int findList, out int retCount, StringBuilder desc)
	{
		lock (sync)
		{
			findList = VI_NULL;
			retCount = 0;
			if (!managers.Contains(sesn))
			{
				return VI_ERROR_INV_OBJECT;
			}
			Queue<string> found = new Queue<string>();
			foreach (Instrument instrument in Instrument.Connected)
			{
				if (matches(expr, instrument.ResourceName))
				{
					found.Enqueue(instrument.ResourceName);
				}
			}
			if (found.Count == 0)
			{
				return VI_ERROR_RSRC_NFOUND;
			}
			retCount = found.Count;
			findList = ++lastHandle;
			findLists.Add(findList, found);
			return next(found, desc);
		}
	}

	public static int viFindNext(int findList, StringBuilder desc)
	{
		lock (sync)
		{
			Queue<string> found;
			if (!findLists.TryGetValue(findList, out found))
			{
				return VI_ERROR_INV_OBJECT;
			}
			return next(found, desc);
		}
	}

	/// <summary>
	/// Opens a session to a connected resource (name matched ignoring case).
	/// </summary>
	public static int viOpen(int sesn, string rsrcName, int accessMode, int openTimeout, out int vi)
	{
		lock (sync)
		{
			vi = VI_NULL;
			if (!managers.Contains(sesn))
			{
				return VI_ERROR_INV_OBJECT;
			}
			foreach (Instrument instrument in Instrument.Connected)
			{
				if (string.Equals(instrument.ResourceName, rsrcName, System.StringComparison.OrdinalIgnoreCase))
				{
					vi = ++lastHandle;
					sessions.Add(vi, new Session { Device = instrument });
					return VI_SUCCESS;
				}
			}
			return VI_ERROR_RSRC_NFOUND;
		}
	}

	/// <summary>
	/// Only VI_ATTR_TMO_VALUE (milliseconds, negative for no limit) has an effect.
	/// </summary>
	public static int viSetAttribute(int vi, int attribute, int attrState)
	{
		lock (sync)
		{
			Session session;
			if (!sessions.TryGetValue(vi, out session))
			{
				return VI_ERROR_INV_OBJECT;
			}
			if (attribute == VI_ATTR_TMO_VALUE)
			{
				session.Timeout = attrState;
			}
			return VI_SUCCESS;
		}
	}

	/// <summary>
	/// Gives the instrument the first count bytes; its reply, if any, waits for viRead.
	/// </summary>
	public static int viWrite(int vi, byte[] buf, int count, out int retCount)
	{
		lock (sync)
		{
			retCount = 0;
			Session session;
			if (!sessions.TryGetValue(vi, out session))
			{
				return VI_ERROR_INV_OBJECT;
			}
			count = System.Math.Max(0, System.Math.Min(count, buf == null ? 0 : buf.Length));
			string reply = session.Device.Execute(Encoding.ASCII.GetString(buf ?? new byte[0], 0, count));
			if (reply != null)
			{
				session.Output.Add(Encoding.ASCII.GetBytes(reply + "\n"));
				Monitor.PulseAll(sync);
			}
			retCount = count;
			return VI_SUCCESS;
		}
	}

	/// <summary>
	/// Reads the next reply, waiting up to the session's timeout for one. A reply longer than count
	/// gives VI_SUCCESS_MAX_CNT and its rest comes with the next call.
	/// </summary>
	public static int viRead(int vi, byte[] buf, int count, out int retCount)
	{
		lock (sync)
		{
			retCount = 0;
			Session session;
			if (!sessions.TryGetValue(vi, out session))
			{
				return VI_ERROR_INV_OBJECT;
			}
			Stopwatch watch = Stopwatch.StartNew();
			while (session.Output.Count == 0)
			{
				int left = session.Timeout < 0 ? Timeout.Infinite : session.Timeout - (int)watch.ElapsedMilliseconds;
				if (left != Timeout.Infinite && left <= 0)
				{
					return VI_ERROR_TMO;
				}
				Monitor.Wait(sync, left);
				if (!sessions.ContainsKey(vi))
				{
					return VI_ERROR_INV_OBJECT;
				}
			}
			byte[] reply = session.Output[0];
			retCount = System.Math.Max(0, System.Math.Min(count, System.Math.Min(reply.Length, buf.Length)));
			System.Array.Copy(reply, buf, retCount);
			if (retCount < reply.Length)
			{
				byte[] rest = new byte[reply.Length - retCount];
				System.Array.Copy(reply, retCount, rest, 0, rest.Length);
				session.Output[0] = rest;
				return VI_SUCCESS_MAX_CNT;
			}
			session.Output.RemoveAt(0);
			return VI_SUCCESS;
		}
	}

	/// <summary>
	/// Device clear: drops the replies not read yet.
	/// </summary>
	public static int viClear(int vi)
	{
		lock (sync)
		{
			Session session;
			if (!sessions.TryGetValue(vi, out session))
			{
				return VI_ERROR_INV_OBJECT;
			}
			session.Output.Clear();
			return VI_SUCCESS;
		}
	}

	/// <summary>
	/// Closes a session, find list or resource manager; a read waiting on the session ends.
	/// </summary>
	public static int viClose(int vi)
	{
		lock (sync)
		{
			if (!sessions.Remove(vi) && !findLists.Remove(vi) && !managers.Remove(vi))
			{
				return VI_ERROR_INV_OBJECT;
			}
			Monitor.PulseAll(sync);
			return VI_SUCCESS;
		}
	}

	private static int next(Queue<string> found, StringBuilder desc)
	{
		if (found.Count == 0)
		{
			return VI_ERROR_RSRC_NFOUND;
		}
		string name = found.Dequeue();
		if (desc != null)
		{
			desc.Length = 0;
			desc.Append(name);
		}
		return VI_SUCCESS;
	}

	private static bool matches(string expr, string name)
	{
		try
		{
			return Regex.IsMatch(name, "^(" + (expr ?? "").Replace("?", ".") + ")$", RegexOptions.IgnoreCase);
		}
		catch (System.ArgumentException)
		{
			return false;
		}
	}
}
