/*
 * Queue item of type SendRegisterUser carrying one RegistrationToken. The token writes itself
 * through BinaryWrite and is rebuilt with RegistrationToken.BinaryRead. The token constructor
 * rejects null, and SerializeData throws InvalidOperationException while the token is unassigned.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedSendRegisterUser : QueuedItem
    {
        private RegistrationToken m_token;

        public QueuedSendRegisterUser()
        {
        }

        public QueuedSendRegisterUser(RegistrationToken token)
        {
            if (token == null) throw new ArgumentNullException("token");
            this.Token = token;
        }

        // Properties

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.SendRegisterUser; }
        }

        public RegistrationToken Token
        {
            get { return m_token; }
            private set { m_token = value; }
        }

        // Methods

        protected override void SerializeData(BinaryWriterEx writer)
        {
            if (this.Token == null) throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));
            this.Token.BinaryWrite(writer);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            this.Token = RegistrationToken.BinaryRead(reader);
        }

        public override int BinaryLengthHint
        {
            // Adds the token's own estimate from RegistrationToken.GetBinarySizeHint to the base
            // item's hint.
            get { return base.BinaryLengthHint + RegistrationToken.GetBinarySizeHint(this.Token); }
        }
    }
}
