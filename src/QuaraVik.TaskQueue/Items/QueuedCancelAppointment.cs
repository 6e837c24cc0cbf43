/*
 * Queued cancellation of an appointment that adds only the CancelAppointment type code; all
 * recorded data and its serialization come from QueuedAppointmentBase.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedCancelAppointment : QueuedAppointmentBase
    {
        #region Constructors

        /// <summary>
        /// Used by QueuedItem's type registry and by Deserialize.
        /// </summary>
        public QueuedCancelAppointment()
        { 
        }

        public QueuedCancelAppointment(UserIdentifier actionUserID, DateTime actionUtcTime, ServiceAppointment appointment)
            : base(actionUserID, actionUtcTime, appointment)
        {
        }
        #endregion
        #region Abstraction Overrides

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.CancelAppointment; }
        }

        #endregion
    }
}
