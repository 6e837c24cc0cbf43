using IO = System.IO;

using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.TaskQueue.DAL;

namespace QuaraVik.TaskQueue.Items {
	/// <summary>
	/// Delayed DB Time Loding
	/// Time loding that can be performed by a background queue job.
	/// </summary>
    public class QueuedDelayedDbTimeLoding : QueuedItem {
        // Required internal state for Queued Item
        private QuaraVik.Common.ProviderIdentifier _ProviderID;
        /// <summary>
        /// Both fields are value-typed identifiers written by SerializeData.
        /// </summary>
        private QuaraVik.Common.CurrencyValue _PaymentValue;

        /// <summary>
        /// Creates an "empty" instance. This is the state of a QueuedItem before its
        /// properties are resolved (e.g., from deserialization).
        /// </summary>
        public QueuedDelayedDbTimeLoding() { }

        /// <summary>
        /// Creates an instance of the QueuedDelayedDbTimeLoding from the supplied parameters
        /// </summary>
        /// <param name="providerID"></param>
        /// <param name="paymentValue"></param>
        public QueuedDelayedDbTimeLoding(ProviderIdentifier providerID, CurrencyValue paymentValue) {
            // No validation is done here; the values are written as given.
            this.ProviderID     = providerID;
            this.PaymentValue   = paymentValue;
        }

        // Required Override as part of QueuedItem contract.
        /// <summary>
        /// QueuedItemType instance associated with QueuedDelayedDbTimeLoding.
        /// </summary>
        public override QueuedItemType ItemType {
            // The QueuedItemType tag for this class.
            get { return QueuedItemType.DelayedDbTimeLoding; }
        }

        /// <summary>
        /// Gets or sets ProviderID to be linked with serialized QueuedDelayedDbTimeLoding.
        /// </summary>
        public QuaraVik.Common.ProviderIdentifier ProviderID {
            get { return _ProviderID; }
            set { _ProviderID = value; }
        }

        /// <summary>
        /// Gets or sets PaymentValue to be linked with serialized QueuedDelayedDbTimeLoding
        /// </summary>
        public QuaraVik.Common.CurrencyValue PaymentValue {
            get { return _PaymentValue; }
            set { _PaymentValue = value; }
        }

        /// <summary>
        /// Serializes public members (on the "write" side of the stream).
        /// </summary>
        /// <param name="writer"></param>
        protected override void SerializeData(BinaryWriterEx writer) {
            // The write order must match DeserializeData: ProviderID first, then PaymentValue.
            // Reordering either side misreads existing data.
            this.ProviderID.BinaryWrite(writer);
            this.PaymentValue.BinaryWrite(writer);
        }

        /// <summary>
        /// Deserializes public members (on the "read" side of the stream).
        /// </summary>
        /// <param name="reader"></param>
        protected override void DeserializeData(BinaryReaderEx reader) {
            // Reads in the same order SerializeData wrote, overwriting whatever the empty
            // constructor left.
            this.ProviderID     = QuaraVik.Common.ProviderIdentifier.BinaryRead(reader);
            this.PaymentValue   = QuaraVik.Common.CurrencyValue.BinaryRead(reader);
        }
    }
}
