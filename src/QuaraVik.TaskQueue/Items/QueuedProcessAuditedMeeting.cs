using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;
namespace QuaraVik.TaskQueue.Items
{
	/// <summary>
	/// Represents a task for processing an audited meeting.
	/// </summary>
	public class QueuedProcessAuditedMeeting : QueuedItem
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QueuedProcessAuditedMeeting"/> class.
		/// </summary>
		public QueuedProcessAuditedMeeting()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueuedProcessAuditedMeeting"/> class.
		/// </summary>
		public QueuedProcessAuditedMeeting(ExternalMeetingIdentifier meetingId)
		{
			MeetingID = meetingId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.ProcessAuditedMeeting; }
		}

		/// <summary>
		/// This is set only by the constructor or DeserializeData. A default-constructed instance
		/// stays unassigned and SerializeData rejects it.
		/// </summary>
		public ExternalMeetingIdentifier MeetingID { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Serializes the data.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.InvalidOperationException"><c>SerializeData</c> was called on an unassigned instance.</exception>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			// An unassigned meeting identifier is refused, so no record is ever written without
			// one.
			if (this.MeetingID.IsNull) throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			// The identifier writes its own format, and ExternalMeetingIdentifier.BinaryRead in
			// DeserializeData must consume exactly what this writes.
			this.MeetingID.BinaryWrite(writer);
		}

		/// <summary>
		/// Deserializes the data.
		/// </summary>
		/// <param name="reader">The reader.</param>
		protected override void DeserializeData(BinaryReaderEx reader)
		{
			this.MeetingID = ExternalMeetingIdentifier.BinaryRead(reader);
		}

		/// <summary>
		/// Length hint to be used when creating BinaryWriterEx object.
		/// </summary>
		/// <returns>The length.</returns>
		public override Int32 BinaryLengthHint
		{
			// A fixed 12 is added to the base hint for this item's data. It only sizes the writer.
			get { return base.BinaryLengthHint + 12; }
		}

		#endregion
	}
}
