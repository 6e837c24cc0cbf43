using System;
using System.IO;
using QuaraVik.Common;
using QuaraVik.Common.DAL;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    /// <summary>
    /// Represents a queued service appointment request.
    /// </summary>
    public class QueuedServiceAppointmentRequest : QueuedItem
    {
        ScheduleItemIdentifier _requestScheduleItemID;
        UserIdentifier _seekerID;
        ProviderIdentifier _providerID;
        ServiceIdentifier _serviceID;
        SubjectCategoryIdentifier _subjectID;
        string _appointmentTitle;
        DateTime _appointmentUtcTime;
        TimeSpan _appointmentDuration;
        string _seekerComments;
        AppointmentQuote _seekerFees;
        bool _isFreeTime;
        bool _hasFreeSession;
        AppointmentTimeSlots _timeSlots;

        /// <summary>
        /// Builds an instance.
        /// </summary>
        public QueuedServiceAppointmentRequest()
        {
            // DeserializeData fills SeekerFees in place, so an instance built here must have a
            // non-null SeekerFees before reading.
            SeekerFees = new AppointmentQuote();
        }

        /// <summary>
        /// Builds an instance.
        /// </summary>
        /// <param name="seekerAppointment"></param>
        public QueuedServiceAppointmentRequest(ServiceAppointment seekerAppointment)
        {
            RequestScheduleItemID = seekerAppointment.ID;
            SeekerID = seekerAppointment.UserID;
            ProviderID = seekerAppointment.ProviderUserID;
            ServiceID = seekerAppointment.ServiceID;
            SubjectID = seekerAppointment.SubjectID;
            // A null title or null comments become "" here, because the writer cannot write a null
            // string.
            AppointmentTitle = seekerAppointment.Title ?? "";
            AppointmentUtcTime = seekerAppointment.StartTime;
            // The duration is derived from start and end: 09:00 to 10:30 gives 01:30:00, and an
            // end before the start gives a negative span.
            AppointmentDuration = seekerAppointment.EndTime - seekerAppointment.StartTime;
            SeekerComments = seekerAppointment.SeekerComments ?? "";
            IsFreeTime = seekerAppointment.IsFreeTime;

            SeekerFees = seekerAppointment.SeekerQuote;
            HasFreeSession = seekerAppointment.HasFreeSession;
            TimeSlots = seekerAppointment.TimeSlots;
        }

        /// <summary>
        /// Gets the type of this item.
        /// </summary>
        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.ServiceAppointmentRequest; }
        }

        /// <summary>
        /// Gets the queued schedule item ID.
        /// </summary>
        public ScheduleItemIdentifier RequestScheduleItemID
        {
            get { return _requestScheduleItemID; }
            private set { _requestScheduleItemID = value; }
        }

        /// <summary>
        /// Gets the seeker ID.
        /// </summary>
        public UserIdentifier SeekerID
        {
            get { return _seekerID; }
            private set { _seekerID = value; }
        }

        /// <summary>
        /// Gets the provider ID of the appointment.
        /// </summary>
        public ProviderIdentifier ProviderID
        {
            get { return _providerID; }
            private set { _providerID = value; }
        }

        /// <summary>
        /// Gets the service ID of the appointment.
        /// </summary>
        public ServiceIdentifier ServiceID
        {
            get { return _serviceID; }
            private set { _serviceID = value; }
        }

        /// <summary>
        /// Gets the subject ID of the appointment.
        /// </summary>
        public SubjectCategoryIdentifier SubjectID
        {
            get { return _subjectID; }
            private set { _subjectID = value; }
        }

        /// <summary>
        /// Gets the title of the appointment.
        /// </summary>
        public string AppointmentTitle
        {
            get { return _appointmentTitle; }
            private set { _appointmentTitle = value; }
        }

        /// <summary>
        /// Gets the date/time of the appointment in universal time.
        /// </summary>
        public DateTime AppointmentUtcTime
        {
            get { return _appointmentUtcTime; }
            private set { _appointmentUtcTime = value; }
        }

        /// <summary>
        /// Gets the duration of the appointment.
        /// </summary>
        public TimeSpan AppointmentDuration
        {
            get { return _appointmentDuration; }
            private set { _appointmentDuration = value; }
        }

        /// <summary>
        /// Gets the seeker comments of the appointment.
        /// </summary>
        public string SeekerComments
        {
            get { return _seekerComments; }
            private set { _seekerComments = value; }
        }

        /// <summary>
        /// Gets the fees/bundle usage of the appointment.
        /// </summary>
        public AppointmentQuote SeekerFees
        {
            get { return _seekerFees; }
            private set { _seekerFees = value; }
        }

        /// <summary>
        /// Gets/sets whether the appointment is a free time appointment.
        /// </summary>
        public bool IsFreeTime
        {
            get { return _isFreeTime; }
            private set { _isFreeTime = value; }
        }

        /// <summary>
        /// Gets whether the timeslot has free minute bundles.
        /// </summary>
        public bool HasFreeSession
        {
            get { return _hasFreeSession; }
            private set { _hasFreeSession = value; }
        }

        /// <summary>
        /// Gets the time slots of this appointment.
        /// </summary>
        public AppointmentTimeSlots TimeSlots
        {
            get { return _timeSlots; }
            private set { _timeSlots = value; }
        }

        /// <summary>
        /// Serializes object-specific data to a BinaryWriter object.
        /// </summary>
        /// <param name="writer"></param>
        protected override void SerializeData(BinaryWriterEx writer)
        {
            // These four identifiers and the fees must be assigned before writing. SubjectID may
            // be null and is written as it stands.
            if (RequestScheduleItemID.IsNull || SeekerID.IsNull || ProviderID.IsNull || ServiceID.IsNull ||
                SeekerFees == null)
            {
                throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", GetType().FullName));
            }

            // Field order and types here must mirror DeserializeData one for one. Any mismatch
            // shifts every later field, so an added, removed or reordered field breaks reading.
            RequestScheduleItemID.BinaryWrite(writer);
            SeekerID.BinaryWrite(writer);
            ProviderID.BinaryWrite(writer);
            ServiceID.BinaryWrite(writer);
            SubjectID.BinaryWrite(writer);
            writer.Write(AppointmentTitle);
            writer.Write(AppointmentUtcTime);
            writer.Write(AppointmentDuration);
            writer.Write(SeekerComments ?? "");
            writer.Write(IsFreeTime);
            writer.Write(HasFreeSession);

            // The count comes first so the reader knows how many Start, End, Duration triplets
            // follow.
            writer.WriteCompressedInt32(TimeSlots.Count);
            foreach (AppointmentTimeSlot slot in TimeSlots)
            {
                writer.Write(slot.Start);
                writer.Write(slot.End);
                writer.Write(slot.Duration);
            }

            // The fees are written last, using their own serializer.
            AppointmentQuote.Serializer.BinaryWrite(writer, SeekerFees);
        }

        /// <summary>
        /// Deserializes object-specific data from a BinaryReader object.
        /// </summary>
        /// <param name="reader"></param>
        protected override void DeserializeData(BinaryReaderEx reader)
        {
            RequestScheduleItemID = ScheduleItemIdentifier.BinaryRead(reader);
            SeekerID = UserIdentifier.BinaryRead(reader);
            ProviderID = ProviderIdentifier.BinaryRead(reader);
            ServiceID = ServiceIdentifier.BinaryRead(reader);
            SubjectID = SubjectCategoryIdentifier.BinaryRead(reader);
            AppointmentTitle = reader.ReadString();
            AppointmentUtcTime = reader.ReadDateTime();
            AppointmentDuration = reader.ReadTimeSpan();
            SeekerComments = reader.ReadString();
            IsFreeTime = reader.ReadBoolean();
            HasFreeSession = reader.ReadBoolean();

            // Reads exactly slotCount triplets; a count of zero or less yields an empty list.
            int slotCount = reader.ReadCompressedInt32();
            AppointmentTimeSlots slots = new AppointmentTimeSlots();
            while (slotCount > 0)
            {
                AppointmentTimeSlot slot = new AppointmentTimeSlot();
                slot.Start = reader.ReadDateTime();
                slot.End = reader.ReadDateTime();
                slot.Duration = reader.ReadTimeSpan();
                slots.Add(slot);
                slotCount--;
            }
            TimeSlots = slots;            

            // Reads into the existing SeekerFees rather than replacing it, which relies on the
            // constructor having created one.
            AppointmentQuote.Serializer.BinaryRead(reader, SeekerFees);
        }

        public override int BinaryLengthHint
        {
            // 290 bytes is a fixed estimate for the fields above. Titles, comments and slots vary
            // in length, so the real size can exceed this.
            get { return 290 + AppointmentQuote.Serializer.CurrentVersion.GetBinarySizeHint(SeekerFees); }
        }
    }
}
