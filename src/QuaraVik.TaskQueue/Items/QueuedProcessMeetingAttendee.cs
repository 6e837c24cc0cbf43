/*
 * Queue item pairing a provider id with a meeting attendance summary. Both must be set before
 * serializing, and the length hint also needs the summary.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.MeetingService;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedProcessMeetingAttendee : QueuedItem
    {
        public QueuedProcessMeetingAttendee() { }
        public QueuedProcessMeetingAttendee(ProviderIdentifier providerId, MeetingAttendanceSummary attendance)
        {
            ProviderID = providerId;
            Attendance = attendance;
        }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.ProcessMeetingAttendee; }
        }

        // Serialized fields.
        private ProviderIdentifier m_ProviderID;
        public ProviderIdentifier ProviderID
        {
            get { return m_ProviderID; }
            private set { m_ProviderID = value; }
        }

        private MeetingAttendanceSummary m_Attendance;
        public MeetingAttendanceSummary Attendance
        {
            get { return m_Attendance; }
            private set { m_Attendance = value; }
        }

        protected override void SerializeData(BinaryWriterEx writer)
        {
            // An item from the parameterless constructor has a null Attendance and fails here
            // instead of writing a partial record.
            if (Attendance == null || ProviderID.IsNull)
                throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", GetType().FullName));

            ProviderID.BinaryWrite(writer);
            Attendance.BinaryWrite(writer);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            ProviderID = ProviderIdentifier.BinaryRead(reader);
            Attendance = MeetingAttendanceSummary.BinaryRead(reader);
        }

        public override Int32 BinaryLengthHint
        {
            get
            {
                // Adds fixed amounts of 12 and 16 to the base hint, plus the summary's own hint.
                // With Attendance null, this call throws NullReferenceException.
                return base.BinaryLengthHint + 12 + 16 + Attendance.GetBinarySizeHint();
            }
        }
    }
}
