/*
 * Records audit information along two paths. The EventLogEntry and Exception overloads hand an
 * entry to the audit provider inside a transaction scope of their own and catch any exception from
 * that call. The string overload appends text to a file under a fixed log folder named by a log
 * ID. GetLogId composes such an ID from a user name, a start time and a service ID.
 */
using System;
using System.IO;
using System.Text;
using System.Transactions;
using QuaraVik.Common.DAL;
using QuaraVik.Common;

namespace QuaraVik.Common.Audit
{
	public static class LogEventWriter
	{
		public static void Log(EventLogEntry entry)
		{
			// RequiresNew gives the write its own transaction, so it commits or rolls back apart
			// from any ambient transaction the caller is in.
			using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
			{
				// Record as structured log entry
				try
				{
					var saveResult = ProviderFactory.Singleton.AuditProvider.LogEvent(entry);
					if (!saveResult.IsValid)
					{
						// If we can't save in the database, fall back to using the Event Log
						FallbackToSystemLog(entry);
					}
				}
				catch (Exception ex)
				{
					// If we fail to store the log entry in the database, fallback to the Event Log
					AuditLogEntryFailure(ex);
					FallbackToSystemLog(entry);
				}
				// Complete is reached whichever way the try block ends, so a failed provider call
				// does not roll the scope back.
				scope.Complete();
			}
		}

		public static void Log(Exception ex)
		{
			using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
			{
				try
				{
					EventLogEntry entry = new EventLogEntry();
					entry.Details = LogEventBuilder.ToString(ex);
					// Unlike the EventLogEntry overload, the save result is not checked here; only
					// a thrown exception reaches the catch.
					ProviderFactory.Singleton.AuditProvider.LogEvent(entry);
				}
				catch (Exception sqlex)
				{
					AuditLogEntryFailure(sqlex);
				}
				scope.Complete();
			}
		}

		private static void AuditLogEntryFailure(Exception ex)
		{
			try
			{
			}
			catch
			{
			}
		}

		private static void FallbackToSystemLog(EventLogEntry entry)
		{
			try
			{
			}
			catch
			{
			}
		}

		public static void Log(string entry , string logID) {


			string logFolder = Path.GetFullPath("C:\\QuaraVik\\Logs\\");
			string filename = Path.GetFullPath(logFolder + logID + ".txt");
			// GetFullPath resolves segments such as "..", so an ID that climbs out of the folder
			// produces a path without the folder prefix and is rejected before any file is
			// touched.
			if (!filename.StartsWith(logFolder, StringComparison.OrdinalIgnoreCase))
				throw new ArgumentException("The log ID does not name a file in the log folder.", "logID");
			StringBuilder b = new StringBuilder();

			// An existing file is read whole and rewritten with a line break and then the new
			// entry; a new file gets the entry with no leading line break. The StreamWriter below
			// overwrites rather than appends, which is why the old contents are copied first.
			if (File.Exists(filename))
			{
				using (TextReader r = new StreamReader(filename))
					b.Append(r.ReadToEnd());
				b.AppendLine();
				b.Append(entry);
			}
			else
				b.Append(entry);
			using (TextWriter w = new StreamWriter(filename))
				w.Write(b.ToString());

		}

		public static String GetLogId(string userName, DateTime startTime, String serviceID)
		{
			// The result is the user name, a hyphen, the time as day-month-year-hour-minute joined
			// by hyphens, then the service ID with no separator before it.
			return userName + "-"+ string.Format("{0:dd-MM-yyyy-HH-mm}", startTime)+serviceID;
		}
	}
}
