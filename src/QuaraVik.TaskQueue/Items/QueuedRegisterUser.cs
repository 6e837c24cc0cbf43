/*
 * Queue item for registering a user, carrying a user identifier and a registration token. Both
 * must be set before the item can be serialized.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedRegisterUser : QueuedItem
	{
		public QueuedRegisterUser()
		{
		}

		public QueuedRegisterUser(UserIdentifier userID, RegistrationToken token)
		{
			// Both checks throw ArgumentException with the parameter name as its message.
			if (userID.IsNull)
				throw new ArgumentException("userID");

			if (token == null)
				throw new ArgumentException("token");

			this.UserID = userID;
			this.Token = token;
		}

		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.RegisterUser; }
		}

		public UserIdentifier UserID { get; private set; }
		public RegistrationToken Token { get; private set; }

		protected override void SerializeData(BinaryWriterEx writer)
		{
			if (this.UserID.IsNull || this.Token == null)
				throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			// The user ID is written first, then the token. DeserializeData reads them in the same
			// order, so the two methods must change together.
			this.UserID.BinaryWrite(writer);
			this.Token.BinaryWrite(writer);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			this.UserID = UserIdentifier.BinaryRead(reader);
			this.Token = RegistrationToken.BinaryRead(reader);
		}

		public override int BinaryLengthHint
		{
			// The estimate is the base hint, plus a fixed 8, plus the token's own size hint.
			get { return base.BinaryLengthHint + 8 + RegistrationToken.GetBinarySizeHint(this.Token); }
		}
	}
}
