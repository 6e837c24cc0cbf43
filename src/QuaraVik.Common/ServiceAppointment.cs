/*
 * Holds the data of one appointment as settable properties with no checks between them. For
 * example, EndTime is not compared with StartTime, and nothing requires a free session to carry a
 * quote.
 */
using System;

namespace QuaraVik.Common
{
    /// <summary>
    /// Represents an appointment of a seeker with a provider's service.
    /// </summary>
    public class ServiceAppointment
    {
        public ScheduleItemIdentifier ID { get; set; }
        public ScheduleItemType Type { get; set; }
        public EntityVersion EntityVersion { get; set; }
        /// <summary>
        /// On a new instance this holds default(UserIdentifier), whose value is 0 rather than Null.
        /// An unset user therefore does not report IsNull.
        /// </summary>
        public UserIdentifier UserID { get; set; }
        public ProviderIdentifier ProviderUserID { get; set; }
        public ServiceIdentifier ServiceID { get; set; }
        public SubjectCategoryIdentifier SubjectID { get; set; }
        public string Title { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public string SeekerComments { get; set; }
        public bool IsFreeTime { get; set; }
        public AppointmentQuote SeekerQuote { get; set; }
        public bool HasFreeSession { get; set; }
        public AppointmentTimeSlots TimeSlots { get; set; }
        public ScheduleItemIdentifier AssociatedAppointmentID { get; set; }
    }
}
