/*
 * Base for queued items that record one action on a schedule item: who acted, which item, its type
 * and entity version at that moment, and when. The constructor takes a snapshot of these from a
 * ServiceAppointment. SerializeData and DeserializeData write and read them in a fixed order after
 * the header that QueuedItem.Serialize writes. Setters are private, so the values change only
 * through the constructor or through deserialization.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public abstract class QueuedAppointmentBase : QueuedItem
    {
        #region Properties

        private ScheduleItemIdentifier _ScheduleItemID;
        public ScheduleItemIdentifier ScheduleItemID
        {
            get { return _ScheduleItemID; }
            private set { _ScheduleItemID = value; }
        }

        private UserIdentifier _ActionUserID;
        public UserIdentifier ActionUserID
        {
            get { return _ActionUserID; }
            private set { _ActionUserID = value; }
        }

        private ScheduleItemType _TypeAtAction;
        public ScheduleItemType TypeAtAction
        {
            get { return _TypeAtAction; }
            private set { _TypeAtAction = value; }
        }

        private EntityVersion _VersionAtAction;
        public EntityVersion VersionAtAction
        {
            get { return _VersionAtAction; }
            private set { _VersionAtAction = value; }
        }

        private DateTime _ActionUtcTime;
        public DateTime ActionUtcTime
        {
            get { return _ActionUtcTime; }
            private set { _ActionUtcTime = value; }
        }

        #endregion

        #region Schema Management

        protected override void SerializeData(BinaryWriterEx writer)
        {
            // Both IDs must be set before writing; an instance built with the parameterless
            // constructor and never deserialized throws here.
            if (this.ScheduleItemID.IsNull || this.ActionUserID.IsNull)
                throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", GetType().FullName));

            // ActionUserID comes before ScheduleItemID on the wire, which differs from the
            // property order, and DeserializeData must keep this same sequence.
            this.ActionUserID.BinaryWrite(writer);
            this.ScheduleItemID.BinaryWrite(writer);
            // The enum is stored as one byte, so its values must lie between 0 and 255 to survive
            // the round trip.
            writer.Write((byte)this.TypeAtAction);
            this.VersionAtAction.BinaryWrite(writer);
            writer.Write(this.ActionUtcTime);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            this.ActionUserID = UserIdentifier.BinaryRead(reader);
            this.ScheduleItemID = ScheduleItemIdentifier.BinaryRead(reader);
            this.TypeAtAction = (ScheduleItemType)reader.ReadByte();
            this.VersionAtAction = EntityVersion.BinaryRead(reader);
            this.ActionUtcTime = reader.ReadDateTime();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Needed for deserialization, where subclasses are created through their parameterless
        /// constructors before DeserializeData fills them.
        /// </summary>
        public QueuedAppointmentBase()
        { 
        }

        public QueuedAppointmentBase(UserIdentifier actionUserID, DateTime actionUtcTime, ServiceAppointment appointment)
        {
            this.ActionUserID = actionUserID;
            this.ScheduleItemID = appointment.ID;
            this.TypeAtAction = appointment.Type;
            this.VersionAtAction = appointment.EntityVersion;
            this.ActionUtcTime = actionUtcTime;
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
                // Adds 24 to QueuedItem's base of 250, giving 274 for any subclass that does not
                // override it further.
                return base.BinaryLengthHint + 24;
            }
        }
        #endregion
    }
}
