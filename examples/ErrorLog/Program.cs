/*
 * Records each message as an ErrorInfo in the log at the path, saves the log, then prints the file
 * as read back from disk. Exit codes are 2 for too few arguments, 1 for a failed save and 0
 * otherwise.
 */
using System;
using System.Reflection;
using SYREDOR.Errors;

namespace ErrorLog
{
	/// <summary>
	/// Adds one entry per message to the log at args[0], saves it and prints what the file holds
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 2)
			{
				Console.WriteLine("usage: ErrorLog <log file> <message> [message ...]");
				return 2;
			}
			string path = args[0];
			// Open gives null when the file is missing or holds no log, so a fresh log is started.
			ErrorLookUp log = ErrorLookUp.Open(path) ?? new ErrorLookUp();
			for (int i = 1; i < args.Length; i++)
			{
				try
				{
					// Throwing first means each entry holds an exception that was really thrown.
					throw new ApplicationException(args[i]);
				}
				catch (Exception ex)
				{
					log.Errors.Add(new ErrorInfo(DateTime.Now, ex, Assembly.GetExecutingAssembly(), Environment.UserName, "1.0"));
				}
			}
			if (!log.Save(path))
			{
				Console.WriteLine("The log was not saved: " + path);
				return 1;
			}
			foreach (ErrorInfo error in ErrorLookUp.Open(path).Errors)
			{
				Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2} {3}: {4}", error.Date, error.Author, error.Version, error.Assembly.GetName().Name, error.ExceptionInfo.Message);
			}
			return 0;
		}
	}
}
