using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedConfirmAppointmentRequest
		: QueuedItem
	{
		#region Constructors
		public QueuedConfirmAppointmentRequest()
		{
		}

		/// <summary>
		/// Type and version are copied from the appointment now, so later changes to it do not
		/// alter this request; a null appointment throws NullReferenceException.
		/// </summary>
		public QueuedConfirmAppointmentRequest(UserIdentifier actionUserID, DateTime actionUtcTime, ServiceAppointment appointment, DateTime newStartTime, DateTime newEndTime)
		{
			ActionUserID = actionUserID;
			ScheduleItemID = appointment.ID;
			TypeAtAction = appointment.Type;
			VersionAtAction = appointment.EntityVersion;
			ActionUtcTime = actionUtcTime;
			NewStartTime = newStartTime;
			NewEndTime = newEndTime;
		}
		#endregion

		#region Public Properties
		public override QueuedItemType ItemType
		{
			get
			{
				return QueuedItemType.ConfirmAppointment;
			}
		}

		/// <summary>
		/// Gets the identifier of the schedule item this request relates to.
		/// </summary>
		public ScheduleItemIdentifier ScheduleItemID { get; private set; }
		/// <summary>
		/// Gets the identifier of the user who either accepted or declined this appointment.
		/// </summary>
		public UserIdentifier ActionUserID { get; private set; }
		/// <summary>
		/// Gets the schedule item type at the time of this action.
		/// </summary>
		public ScheduleItemType TypeAtAction { get; private set; }
		/// <summary>
		/// Gets the entity version at the time of this action.
		/// </summary>
		public EntityVersion VersionAtAction { get; private set; }
		/// <summary>
		/// Gets the time this request was received.
		/// </summary>
		public DateTime ActionUtcTime { get; private set; }
		/// <summary>
		/// Gets the new start time after the change, if confirming.
		/// </summary>
		public DateTime NewStartTime { get; private set; }
		/// <summary>
		/// Gets the new end time after the change, if confirming.
		/// </summary>
		public DateTime NewEndTime { get; private set; }

		#endregion

		#region Base Class Overrides
		/// <summary>
		/// Field order here is the wire format and must stay identical to DeserializeData; adding,
		/// removing or reordering a field breaks items already queued.
		/// </summary>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			// Only the two identifiers are checked, so an instance built with the parameterless
			// constructor cannot be written until it has been deserialized.
			if (ScheduleItemID.IsNull || ActionUserID.IsNull) throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			ActionUserID.BinaryWrite(writer);
			ScheduleItemID.BinaryWrite(writer);
			// Stored as a single byte, so every ScheduleItemType value must lie in 0–255 or it
			// will not read back as written.
			writer.Write((byte)TypeAtAction);
			VersionAtAction.BinaryWrite(writer);
			writer.Write(ActionUtcTime);
			writer.Write(NewStartTime);
			writer.Write(NewEndTime);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			ActionUserID = UserIdentifier.BinaryRead(reader);
			ScheduleItemID = ScheduleItemIdentifier.BinaryRead(reader);
			TypeAtAction = (ScheduleItemType)reader.ReadByte();
			VersionAtAction = EntityVersion.BinaryRead(reader);
			ActionUtcTime = reader.ReadDateTime();
			NewStartTime = reader.ReadDateTime();
			NewEndTime = reader.ReadDateTime();
		}

		public override int BinaryLengthHint
		{
			get
			{
				return base.BinaryLengthHint + 24;
			}
		}
		#endregion
	}
}
