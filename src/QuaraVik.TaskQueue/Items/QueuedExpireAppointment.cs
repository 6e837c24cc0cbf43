/*
 * Queue item that names one appointment to expire. Its payload is only the appointment identifier,
 * which is written and read back by the identifier's own binary methods, and ItemType marks the
 * kind.
 */
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedExpireAppointment : QueuedItem
	{
		/// <summary>
		/// Leaves AppointmentID unset; DeserializeData is the other way it gets a value.
		/// </summary>
		public QueuedExpireAppointment()
		{
		}

		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.ExpireAppointment; }
		}

		public QueuedExpireAppointment(ScheduleItemIdentifier appointmentID)
		{
			this.AppointmentID = appointmentID;
		}

		public ScheduleItemIdentifier AppointmentID { get; private set; }

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			this.AppointmentID = ScheduleItemIdentifier.BinaryRead(reader);
		}

		protected override void SerializeData(BinaryWriterEx writer)
		{
			this.AppointmentID.BinaryWrite(writer);
		}
	}
}
