/*
 * Tests the audit logging path. LogEventBuilder gathers text into an EventLogEntry's Details, and
 * LogEventWriter.Log(entry) stores that entry in the in-memory AuditProvider.Events list. An
 * exception is logged as its dump text. Log(text, logID) writes plain-text files whose names come
 * from GetLogId. The file tests run inside a fresh temporary directory that is made current, so
 * only their own files are there to inspect.
 */
using System;
using System.IO;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.Audit;
using QuaraVik.SqlServer;
using Xunit;

namespace QuaraVik.Tests
{
    public class AuditTests
    {
        static readonly string NL = Environment.NewLine;

        [Fact]
        public void LogStoresTheBuiltEntryAndAnExceptionAsItsDump()
        {
            var builder = new LogEventBuilder();
            builder.AppendLine("AuditTests entry");
            builder.Append("User", "anna");
            builder.Append((ServiceResponse)ResponseCode.ServerError);
            var entry = new EventLogEntry();
            builder.Assign(entry);
            LogEventWriter.Log(entry);
            Assert.Contains(entry, AuditProvider.Events);
            // Append(label, value) writes "label: value", and a ServiceResponse is written under
            // the "Service Response" label; each line ends with a newline, including the last one.
            Assert.Equal("AuditTests entry" + NL + "User: anna" + NL + "Service Response: ServerError" + NL, entry.Details);

            var ex = new InvalidOperationException("AuditTests failure");
            LogEventWriter.Log(ex);
            // Exactly one stored event carries this exception's dump, so the exception was logged
            // once, as the same text ToString(ex) builds.
            Assert.Single(AuditProvider.Events, e => e.Details == LogEventBuilder.ToString(ex));
        }

        [Fact]
        public void ExceptionDumpListsTheExceptionAndItsInnerExceptions()
        {
            var ex = new Exception("outer", new ArgumentException("inner"));
            // The dump opens with a blank line and an "EXCEPTION DUMP" line. Each exception in the
            // chain adds its type name, its message and a blank line, with inner exceptions
            // preceded by a further blank line. An end marker closes the dump.
            Assert.Equal(string.Join(NL, "", "EXCEPTION DUMP", "System.Exception", "outer", "",
                "", "System.ArgumentException", "inner", "",
                "", "EXCEPTION DUMP ENDS", ""), LogEventBuilder.ToString(ex));
        }

        // Log(entry, logID) writes under Path.GetFullPath("C:\\QuaraVik\\Logs\\"): under Mono a name in the current directory.
        static void InTemporaryDirectory(Action<string> test)
        {
            string previous = Directory.GetCurrentDirectory();
            string temp = Path.Combine(Path.GetTempPath(), "AuditTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(temp);
            Directory.SetCurrentDirectory(temp);
            try
            {
                test(temp);
            }
            finally
            {
                // The previous directory is restored before the delete, because the temporary
                // directory cannot be removed while it is still the current one.
                Directory.SetCurrentDirectory(previous);
                Directory.Delete(temp, true);
            }
        }

        [Fact]
        public void LogByIdCreatesTheFileAndAppendsToIt()
        {
            InTemporaryDirectory(temp =>
            {
                string logID = LogEventWriter.GetLogId("anna", new DateTime(2024, 3, 5, 14, 30, 0), "svc7");
                // The id is the user name, a dash, the time as dd-MM-yyyy-HH-mm, and then the
                // third argument appended with no separator.
                Assert.Equal("anna-05-03-2024-14-30svc7", logID);
                LogEventWriter.Log("first", logID);
                LogEventWriter.Log("second", logID);
                string file = Directory.GetFiles(temp).Single();
                Assert.EndsWith(logID + ".txt", file);
                // The second write to the same id appends to the existing file with a newline in
                // front of it; there is no trailing newline.
                Assert.Equal("first" + NL + "second", File.ReadAllText(file));
            });
        }

        [Fact]
        public void ALogIdLeavingTheLogFolderIsRefused()
        {
            InTemporaryDirectory(temp =>
            {
                // A log id that climbs out of the log folder throws before anything is written, so
                // the directory stays empty.
                Assert.Throws<ArgumentException>(() => LogEventWriter.Log("evil", "/../evil"));
                Assert.Empty(Directory.GetFileSystemEntries(temp));
            });
        }
    }
}
