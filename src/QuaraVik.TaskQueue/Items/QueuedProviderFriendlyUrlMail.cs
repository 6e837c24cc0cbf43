/*
 * Queue item of type SendProviderFriendlyUrlMail that carries one ProviderFriendlyUrlMailToken.
 * The token serializes itself through BinaryWrite and is rebuilt with the static BinaryRead. The
 * constructor that takes a token rejects null. SerializeData throws InvalidOperationException
 * while the token is still unassigned, as it is after the parameterless constructor.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.FriendlyUrl;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedProviderFriendlyUrlMail : QueuedItem
    {
        private ProviderFriendlyUrlMailToken m_token;

        public QueuedProviderFriendlyUrlMail()
        {
        }

        public QueuedProviderFriendlyUrlMail(ProviderFriendlyUrlMailToken token)
        {
            if (token == null) throw new ArgumentNullException("token");
            this.Token = token;
        }

        // Properties

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.SendProviderFriendlyUrlMail; }
        }

        public ProviderFriendlyUrlMailToken Token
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
            // Replaces whatever token the item held with the one read from the stream.
            this.Token = ProviderFriendlyUrlMailToken.BinaryRead(reader);
        }
    }
}
