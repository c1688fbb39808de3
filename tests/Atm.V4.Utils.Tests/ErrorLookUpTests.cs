/*
 * Round-trip tests for ErrorLookUp files: a saved log opens with its entries in order and each
 * field intact, Save returns false for a missing folder, and Open returns null for a missing or
 * non-log file.
 */
using System;
using System.IO;
using SYREDOR.Errors;
using Xunit;

namespace SYREDOR.Errors.Tests
{
	public class ErrorLookUpTests
	{
		private static string TempPath()
		{
			// Each GUID names a path that does not exist yet, so tests never share a file.
			return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		}

		[Fact]
		public void SaveThenOpenGivesBackEveryEntry()
		{
			string path = TempPath();
			DateTime date = new DateTime(2026, 12, 10, 8, 30, 0);
			ErrorLookUp log = new ErrorLookUp();
			log.Errors.Add(new ErrorInfo(date, new InvalidOperationException("disk full"), typeof(ErrorLookUp).Assembly, "anna", "4.1"));
			log.Errors.Add(new ErrorInfo(date.AddDays(1), new IOException("no paper"), typeof(ErrorLookUpTests).Assembly, "boris", "4.2"));
			try
			{
				Assert.True(log.Save(path));
				ErrorLookUp opened = ErrorLookUp.Open(path);
				Assert.Equal(2, opened.Errors.Count);
				for (int i = 0; i < 2; i++)
				{
					ErrorInfo saved = log.Errors[i], read = opened.Errors[i];
					Assert.Equal(saved.Date, read.Date);
					// IsType checks the exact runtime type, so an IOException must come back as an
					// IOException.
					Assert.IsType(saved.ExceptionInfo.GetType(), read.ExceptionInfo);
					Assert.Equal(saved.ExceptionInfo.Message, read.ExceptionInfo.Message);
					Assert.Equal(saved.Assembly, read.Assembly);
					Assert.Equal(saved.Author, read.Author);
					Assert.Equal(saved.Version, read.Version);
				}
			}
			finally
			{
				// Runs even when an assertion fails, so no temp file is left behind.
				File.Delete(path);
			}
		}

		[Fact]
		public void SaveReturnsFalseInMissingFolder()
		{
			// The GUID folder is never created, so the write cannot succeed.
			Assert.False(new ErrorLookUp().Save(Path.Combine(TempPath(), "errors.log")));
		}

		[Fact]
		public void OpenReturnsNullForMissingFileOrNoLog()
		{
			string path = TempPath();
			Assert.Null(ErrorLookUp.Open(path));
			File.WriteAllText(path, "not a log");
			try
			{
				Assert.Null(ErrorLookUp.Open(path));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
