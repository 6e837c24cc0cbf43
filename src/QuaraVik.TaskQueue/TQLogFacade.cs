using System;
using System.Collections.Generic;

using QuaraVik.Common.Audit;

namespace QuaraVik.TaskQueue {
    /// <summary>
    /// Builds and writes task queue log entries under the "Task Queue" class.
    /// </summary>
    public static class TQLogFacade {
        #region Errors
        /// <summary>
        /// Records a moderate error (likely an unhandled Fault exception, at this point) in the shared log.
        /// The context will contribute much to the resulting error, including the machine the log
        /// effect originated on, and the error category, including the specific error type to assist
        /// with troubleshooting. The exception supplied can be null.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="ex"></param>
        /// <param name="lines"></param>
		internal static void LogError(QueuedItemPacket context, Exception ex, params string[] lines) {
			// Source is the packet's item type, or "Service" when the packet is null.
			EventLogEntry entry = CreateFromContext(context);

			// Every error logged through this method has the Moderate category.
			entry.Category = EventLogEntryCategory.Moderate;

			LogEventBuilder builder = new LogEventBuilder();

			// Details order: the caller's lines, then the packet fields, then the exception dump.
			// A null packet or a null exception adds nothing for that part.
			builder.AppendLines(lines);
			AppendPacketDetails(builder, context);
			builder.Append(ex);

			// Assign overwrites Details, so it must come after all appends.
			builder.Assign(entry);

			LogEventWriter.Log(entry);
		}
        #endregion

        #region Create EventLogEntry Helper Methods
        public static void AppendPacketDetails(LogEventBuilder b, QueuedItemPacket packet) {
            // A null packet adds no lines.
            if (packet == null) return;

            b.Append("Packet Type", packet.ItemType.ToString());
            b.Append("Packet ID", packet.ID.ToString());
            b.Append("Packet Implementation", packet.GetType().FullName);
        }

		/// <summary>
		/// When inserting an event in the API, use this method to prepare an EventLog supplying
		/// context information about the API itself.
		/// </summary>
		/// <returns></returns>
		public static EventLogEntry CreateFromContext(QueuedItem context) {
			EventLogEntry entry = new EventLogEntry();

			entry.Class     = "Task Queue";
			// With no item, Source falls back to "Service".
			entry.Source    = context != null ? context.ItemType.ToString() : "Service";
			entry.Computer  = Environment.MachineName;

			return entry;
		}

		/// <summary>
		/// Generates an eventlog from the context of a queued item packet.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public static EventLogEntry CreateFromContext(QueuedItemPacket context) {
			// Same fields as the QueuedItem overload; keep the two in step.
			EventLogEntry entry = new EventLogEntry();

			entry.Class     = "Task Queue";
			entry.Source    = context != null ? context.ItemType.ToString() : "Service";
			entry.Computer  = Environment.MachineName;

			return entry;
		}
        #endregion
    }
}
