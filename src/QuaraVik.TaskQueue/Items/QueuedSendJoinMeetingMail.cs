/*
 * Queue item for a join-meeting mail, carrying one join-meeting token as its payload, written and
 * read by the token's own binary methods. There is no BinaryLengthHint override, so the size
 * estimate is the base one.
 */
using System;
using QuaraVik.Common.Appointments;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedSendJoinMeetingMail : QueuedItem
	{
		public QueuedSendJoinMeetingMail()
		{
		}

		public QueuedSendJoinMeetingMail(JoinMeetingToken token)
		{
			if( token == null)
				throw new ArgumentNullException("token");

			this.Token = token;
		}

		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.SendJoinMeetingMail; }
		}

		public JoinMeetingToken Token { get; private set; }

		protected override void SerializeData(BinaryWriterEx writer)
		{
			// A missing token, as after the parameterless constructor without deserialization, is
			// refused here.
			if (this.Token == null)
				throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			this.Token.BinaryWrite(writer);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			this.Token = JoinMeetingToken.BinaryRead(reader);
		}
	}
}
