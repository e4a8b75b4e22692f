using System.Collections;
using System.IO;

namespace GraphLib
{
	/// <summary>
	/// A piece of work whose results come back by name.
	/// </summary>
	public interface Command
	{
		Hashtable execute();
	}

	/// <summary>
	/// Receives what a running ProgressiveCommand reports.
	/// </summary>
	public delegate void ProgressEventHandler(string message, float progress);

	/// <summary>
	/// A command that reports how far it is while it runs.
	/// </summary>
	public abstract class ProgressiveCommand<T>
	{
		/// <summary>
		/// Raised by notify; the executer that runs the command listens to it.
		/// </summary>
		public event ProgressEventHandler Progress;

		public abstract T execute();

		/// <summary>
		/// Tells whoever runs the command what it is doing and how far it is (0 to 1).
		/// </summary>
		protected void notify(string message, float progress)
		{
			ProgressEventHandler handler = Progress;
			if (handler != null)
			{
				handler(message, progress);
			}
		}
	}

	/// <summary>
	/// Runs a ProgressiveCommand, shows its progress and returns its result; exceptions reach the
	/// caller.
	/// </summary>
	public interface ProgressiveCommandExecuter
	{
		T executeProgrssiveCommand<T>(ProgressiveCommand<T> command);
	}

	/// <summary>
	/// The startup work of the program, run by the main window before it reads its factories.
	/// </summary>
	public abstract class InitApplicationCommand
	{
		public abstract object execute(ProgressiveCommandExecuter executer);

		public void createFolder(string path)
		{
			Directory.CreateDirectory(path);
		}
	}

	/// <summary>
	/// Reads a file of "key=value" lines into a Hashtable. Keys and values are trimmed; lines
	/// without '=' are skipped.
	/// </summary>
	public class ParseConfigFileCommand : Command
	{
		private string filename;

		public ParseConfigFileCommand(string filename)
		{
			this.filename = filename;
		}

		public Hashtable execute()
		{
			Hashtable table = new Hashtable();
			foreach (string line in File.ReadAllLines(filename))
			{
				int separator = line.IndexOf('=');
				if (separator < 0)
				{
					continue;
				}
				table[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
			}
			return table;
		}
	}
}
