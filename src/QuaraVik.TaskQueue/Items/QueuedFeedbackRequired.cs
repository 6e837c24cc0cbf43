/*
 * Carries one schedule item identifier through the task queue: SerializeData writes it to the
 * binary stream and DeserializeData reads it back.
 */
using IO = System.IO;

using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items {
	/// <summary>
	/// Queued Item for Feedback
	/// </summary>
	public class QueuedFeedbackRequired : QueuedItem {
		private ScheduleItemIdentifier _ScheduleItemID;

		/// <summary>
		/// Leaves ScheduleItemID at its default until DeserializeData assigns it.
		/// </summary>
		public QueuedFeedbackRequired() {
		}

		public QueuedFeedbackRequired(ScheduleItemIdentifier scheduleItemID) {
			this.ScheduleItemID = scheduleItemID;
		}

		public ScheduleItemIdentifier ScheduleItemID {
			get { return _ScheduleItemID; }
			private set { _ScheduleItemID = value; }
		}

        public override QueuedItemType ItemType {
            get { return QueuedItemType.FeedbackRequired; }
        }

		protected override void SerializeData(BinaryWriterEx writer) {
			this.ScheduleItemID.BinaryWrite(writer);
		}

		/// <summary>
		/// Must read fields in the same order SerializeData writes them, so any added field goes
		/// into both methods.
		/// </summary>
		protected override void DeserializeData(BinaryReaderEx reader) {
			this.ScheduleItemID = ScheduleItemIdentifier.BinaryRead(reader);
		}
	}
}
