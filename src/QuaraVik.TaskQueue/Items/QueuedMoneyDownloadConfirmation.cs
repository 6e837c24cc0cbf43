/*
 * Queue item whose whole payload is one money download confirmation token. The token-taking
 * constructor refuses null. Serialization refuses an item whose token was never assigned, such as
 * one built with the parameterless constructor and never deserialized.
 */
using System;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedMoneyDownloadConfirmation : QueuedItem
	{
		public QueuedMoneyDownloadConfirmation()
		{
		}

		public QueuedMoneyDownloadConfirmation(MoneyDownloadConfirmationToken token)
		{
			if (token == null)
				throw new ArgumentNullException("token");

			this.Token = token;
		}

		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.MoneyDownloadConfirmation; }
		}

		public MoneyDownloadConfirmationToken Token { get; private set; }

		protected override void SerializeData(BinaryWriterEx writer)
		{
			if (this.Token == null)
				throw new InvalidOperationException( string.Format( "Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			this.Token.BinaryWrite(writer);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			this.Token = MoneyDownloadConfirmationToken.BinaryRead(reader);
		}

		public override int BinaryLengthHint
		{
			get
			{
				// Adds the token's own size hint to the base estimate; QueuedItemPacket.Create
				// uses the total as the starting capacity of its stream.
				return base.BinaryLengthHint + MoneyDownloadConfirmationToken.GetBinarySizeHint(this.Token);
			}
		}
	}
}
