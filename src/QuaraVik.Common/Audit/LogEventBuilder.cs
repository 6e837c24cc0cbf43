using System;
using System.Text;

namespace QuaraVik.Common.Audit {
	/// <summary>
	/// Base class for constructing log event data.
	/// </summary>
	public class LogEventBuilder {
		/// <summary>
		/// Default capacity in characters for the parameterless constructor; the buffer grows past
		/// it as needed.
		/// </summary>
		private const int MIN_ERRORCAPACITY_LOG = 500;

		// internal state ///////////////////////////
		StringBuilder _Buffer;

		// Constructors /////////////////////////////
		public LogEventBuilder()
			: this(MIN_ERRORCAPACITY_LOG) {
		}

		public LogEventBuilder(int capacity) {
			Buffer = new StringBuilder(capacity);
		}

		// Instance Properties //////////////////////
		private StringBuilder Buffer {
			get { return this._Buffer; }
			set { this._Buffer = value; }
		}

		// Overrides ////////////////////////////////
		/// <summary>
		/// Returns the underlying log data being built.
		/// </summary>
		/// <returns>String containing the underlying log data</returns>
		public override string ToString() {
			return Buffer.ToString();
		}

		// Instance Methods /////////////////////////
		public void Assign(EventLogEntry entry) {
			// Replaces whatever Details the entry held with the full text built so far.
			entry.Details = this.ToString();
		}

		public static string ToString(Exception ex) {
			// A null exception yields null, not an empty string.
			if (ex == null) return null;

			LogEventBuilder builder = new LogEventBuilder();

			builder.Append(ex);

			return builder.ToString();
		}

		/// <summary>
		/// Appends a newline.
		/// </summary>
		public void AppendLine() {
			Buffer.AppendLine();
		}

		/// <summary>
		/// Appends a line of text followed by a newline.
		/// </summary>
		/// <param name="value"></param>
		public void AppendLine(string value) {
			// A null value still writes a line break, so the line count stays the same.
			Buffer.AppendLine(value ?? "");
		}

		/// <summary>
		/// Formats the specified line and arguments
		/// </summary>
		/// <param name="format"></param>
		/// <param name="arg0"></param>
		public void AppendFormat(string format, object arg0) {
			Buffer.AppendFormat(format, arg0);
		}

		public void AppendFormat(string format, object arg0, object arg1) {
			Buffer.AppendFormat(format, arg0, arg1);
		}

		public void AppendFormat(string format, object arg0, object arg1, object arg2) {
			Buffer.AppendFormat(format, arg0, arg1, arg2);
		}

		public void AppendFormat(string format, params object[] args) {
			Buffer.AppendFormat(format, args);
		}

		public void AppendFormat(IFormatProvider provider, string format, params object[] args) {
			Buffer.AppendFormat(provider, format, args);
		}

		// helper methods
		public void Append(ServiceResponse response) {
			Buffer.Append("Service Response: ");
			Buffer.AppendLine(response.ToString());
		}

		public void Append(string name, string value) {
			Buffer.Append(name ?? "");
			Buffer.Append(": ");
			Buffer.AppendLine(value ?? "");
		}


		/// <summary>
		/// Writes the outermost exception under the header, then each inner exception in turn, each
		/// after a blank line. A null exception writes nothing, not even the header.
		/// </summary>
		public void Append(Exception ex) {
			if (ex == null)
				return;

			Buffer.AppendLine();
			Buffer.AppendLine("EXCEPTION DUMP");
			Buffer.AppendLine(ex.GetType().FullName);
			Buffer.AppendLine(ex.Message);
			Buffer.AppendLine(ex.StackTrace);

			// Walks the InnerException chain until it runs out.
			ex = ex.InnerException;

			while (ex != null) {
				Buffer.AppendLine();
				Buffer.AppendLine(ex.GetType().FullName);
				Buffer.AppendLine(ex.Message);
				Buffer.AppendLine(ex.StackTrace);
				ex = ex.InnerException;
			}

			Buffer.AppendLine();
			Buffer.AppendLine("EXCEPTION DUMP ENDS");
		}

		/// <summary>
		/// A null array appends nothing, not even the surrounding blank lines; null elements become
		/// empty lines.
		/// </summary>
		public void AppendLines(params string[] lines) {
			if (lines != null) {
				Buffer.AppendLine();

				foreach (string line in lines) {
					Buffer.AppendLine(line);
				}

				Buffer.AppendLine();
			}
		}
	}
}
