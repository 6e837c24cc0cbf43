/*
 * Queue item of type NotifyMeetingStart carrying one schedule item identifier. The identifier
 * writes itself with BinaryWrite in SerializeData and is rebuilt with the static
 * ScheduleItemIdentifier.BinaryRead in DeserializeData. The parameterless constructor leaves the
 * identifier at its default until then.
 */
using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedNotifyMeetingStart : QueuedItem
    {
        private ScheduleItemIdentifier m_appointmentID;

        public QueuedNotifyMeetingStart()
        {
        }

        public QueuedNotifyMeetingStart(ScheduleItemIdentifier appointmentID)
        {
            this.AppointmentID = appointmentID;
        }

        // Properties

        public ScheduleItemIdentifier AppointmentID
        {
            get { return m_appointmentID; }
            private set { m_appointmentID = value; }
        }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.NotifyMeetingStart; }
        }

        // Methods

        protected override void SerializeData(BinaryWriterEx writer)
        {
            this.AppointmentID.BinaryWrite(writer);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            this.AppointmentID = ScheduleItemIdentifier.BinaryRead(reader);
        }
    }
}
