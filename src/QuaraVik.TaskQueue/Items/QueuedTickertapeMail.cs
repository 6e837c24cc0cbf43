using System;
using IO = System.IO;

using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Tickertape;

namespace QuaraVik.TaskQueue.Items {
	/// <summary>
	/// Mail delivery
	/// Sends a tickertape mail message that has been queued on the server.
	/// </summary>
    public class QueuedTickertapeMail : QueuedItem {
        // Required internal state for Queued Item
        private TickertapeMailToken _Token;

        /// <summary>
        /// Creates an "empty" instance. This is the state of a QueuedItem before its
        /// properties are resolved (e.g., from deserialization).
        /// </summary>
        public QueuedTickertapeMail() {
        }

        /// <summary>
        /// Creates an instance of the QueuedTickertapeMail from the supplied parameters
        /// </summary>
        /// <param name="token"></param>
        public QueuedTickertapeMail(TickertapeMailToken token) {
			// Error Checks
			if (token == null)
				throw new ArgumentNullException("token");

			// Null is rejected here, so a null Token can only come from the parameterless
			// constructor, and SerializeData then refuses it.
			this.Token = token;
		}

        // Required Override as part of QueuedItem contract.
        /// <summary>
        /// QueuedItemType instance associated with QueuedTickertapeMail.
        /// </summary>
        public override QueuedItemType ItemType {
            // The QueuedItemType tag for this class.
            get { return QueuedItemType.SendTickertapeMail; }
        }

        /// <summary>
        /// Gets or sets Token to be linked with serialized QueuedTickertapeMail.
        /// </summary>
		public TickertapeMailToken Token {
			get { return this._Token; }
			// Private so that Token changes only through the constructor or deserialization.
			private set { this._Token = value; }
		}

        /// <summary>
        /// Serializes public members (on the "write" side of the stream).
        /// </summary>
        /// <param name="writer"></param>
        protected override void SerializeData(BinaryWriterEx writer) {
			// Error Checks
			if (this.Token == null)
				throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			// Serialize
			this.Token.BinaryWrite(writer);
        }

        /// <summary>
        /// Deserializes public members (on the "read" side of the stream).
        /// </summary>
        /// <param name="reader"></param>
        protected override void DeserializeData(BinaryReaderEx reader) {
			// Replaces any existing token with the one read from the stream.
			this.Token = TickertapeMailToken.BinaryRead(reader);
		}
    }
}
