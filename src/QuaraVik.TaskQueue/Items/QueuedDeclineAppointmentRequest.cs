using System;
using QuaraVik.Common;

namespace QuaraVik.TaskQueue.Items
{
    /// <summary>
    /// Represents a decline appointment request.
    /// </summary>
    public class QueuedDeclineAppointmentRequest : QueuedAppointmentBase
    {
        /// <summary>
        /// Builds a completely initialised appointment request instance.
        /// </summary>
        public QueuedDeclineAppointmentRequest()
        {}

        /// <summary>
        /// Builds a completely initialised appointment request instance.
        /// </summary>
        /// <param name="actionUserID"></param>
        /// <param name="actionUtcTime"></param>
        /// <param name="appointment"></param>
        public QueuedDeclineAppointmentRequest(UserIdentifier actionUserID, DateTime actionUtcTime,
            ServiceAppointment appointment)
            : base(actionUserID, actionUtcTime, appointment)
        {}

        /// <summary>
        /// Gets the type of this item.
        /// </summary>
        public override QueuedItemType ItemType
        {
            // This type code is the only member this class adds to QueuedAppointmentBase; all data
            // handling is inherited.
            get { return QueuedItemType.DeclineAppointment; }
        }
    }
}
