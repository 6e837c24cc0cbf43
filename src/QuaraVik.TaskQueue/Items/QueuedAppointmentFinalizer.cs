/*
 * Queued item that names one or more schedule items by ID, written as a 32-bit count followed by
 * each identifier. The constructors and deserialization all store the IDs as a read-only list.
 * Serialization refuses an empty or missing list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedAppointmentFinalizer : QueuedItem
    {
        #region Properties

        private IList<ScheduleItemIdentifier> _AppointmentIDs;
        public IList<ScheduleItemIdentifier> AppointmentIDs
        {
            get { return _AppointmentIDs; }
            private set { _AppointmentIDs = value; }
        }

        #endregion

        #region Schema Management

        protected override void SerializeData(BinaryWriterEx writer)
        {
            if ((AppointmentIDs == null) || (AppointmentIDs.Count == 0))
                throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", GetType().FullName));

            writer.Write(AppointmentIDs.Count);
            foreach (var id in AppointmentIDs)
            {
                id.BinaryWrite(writer);
            }
        }

        /// <summary>
        /// Reads exactly count identifiers but keeps only the non-null ones, so the list can be
        /// shorter than the stored count. A count of zero or less yields an empty list.
        /// </summary>
        protected override void DeserializeData(BinaryReaderEx reader)
        {
            List<ScheduleItemIdentifier> list = new List<ScheduleItemIdentifier>();
            
            int count = reader.ReadInt32();
            while(count > 0)
            {
                count--;
                ScheduleItemIdentifier item = ScheduleItemIdentifier.BinaryRead(reader);
                if (!item.IsNull)
                    list.Add(item);
            }

            this.AppointmentIDs = list.AsReadOnly();
        }

        #endregion

        #region Constructors

        public QueuedAppointmentFinalizer()
        {}

        /// <summary>
        /// Copies the array, so later changes to the caller's array do not reach the list. Null IDs
        /// are kept here, unlike in DeserializeData.
        /// </summary>
        public QueuedAppointmentFinalizer(params ScheduleItemIdentifier[] appointmentIDs)
        {
            this.AppointmentIDs = new List<ScheduleItemIdentifier>(appointmentIDs).AsReadOnly();
        }

        /// <summary>
        /// Collects the appointment's own ID and its associated appointment ID, skipping null ones.
        /// If both are null the list is empty and SerializeData will throw.
        /// </summary>
        public QueuedAppointmentFinalizer(ServiceAppointment appointment)
        {
            var list = new List<ScheduleItemIdentifier>();
            if (!appointment.ID.IsNull)
                list.Add(appointment.ID);
            if (!appointment.AssociatedAppointmentID.IsNull)
                list.Add(appointment.AssociatedAppointmentID);

            this.AppointmentIDs = list.AsReadOnly();
        }
        #endregion

        #region Abstraction Overrides

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.AppointmentFinalizer; }
        }

        #endregion

        #region Binary Sizing Hint

        /// <summary>
        /// Estimates the binary serialized size of the entity, such that adequate buffer storage can be allocated prior to pulling the item data.
        /// </summary>
        public override int BinaryLengthHint
        {
            get
            {
                // Counts 4 bytes for the count and 16 per ID on top of the base of 250; for
                // example, two IDs give 250 + 4 + 32 = 286.
                return base.BinaryLengthHint + 4 + ((this.AppointmentIDs != null) ? this.AppointmentIDs.Count * 16 : 0);
            }
        }
        #endregion
    }
}
