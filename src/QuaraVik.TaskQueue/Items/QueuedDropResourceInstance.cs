using System;

using IO = System.IO;

using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items {
	/// <summary>
	/// Queued operation that drops the specified resource instance.
	/// </summary>
    public class QueuedDropResourceInstance : QueuedItem {
        // Required internal state for Queued Item
        private QuaraVik.Common.ResourceInstanceIdentifier _Target;

        /// <summary>
        /// Creates an "empty" instance. This is the state of a QueuedItem before its
        /// properties are resolved (e.g., from deserialization).
        /// </summary>
        public QueuedDropResourceInstance() {
			// Starts as Null so that SerializeData refuses an instance DeserializeData has not yet
			// filled.
			this.Target = ResourceInstanceIdentifier.Null;
		}

        /// <summary>
        /// Drops the resource, in the context of a queued operation.
        /// </summary>
        /// <param name="target"></param>
		public QueuedDropResourceInstance(ResourceInstanceIdentifier target) {
			// Error Checks
			if (target.IsNull)
				throw new ArgumentException("Argument cannot be ResourceInstanceIdentifier.Null", "target");

			// The constructor rejects Null, so only the parameterless path can leave Target unset.
			this.Target = target;
		}

        // Required Override as part of QueuedItem contract.
        /// <summary>
        /// QueuedItemType instance associated with QueuedDropResourceInstance.
        /// </summary>
        public override QueuedItemType ItemType {
            // The QueuedItemType tag for this class.
            get { return QueuedItemType.DropResourceInstances; }
        }

        /// <summary>
        /// Gets or sets Target to be linked with serialized QueuedDropResourceInstance.
        /// </summary>
        public ResourceInstanceIdentifier Target {
            get { return this._Target; }
            private set { this._Target = value; }
        }

        /// <summary>
        /// Serializes public members (on the "write" side of the stream).
        /// </summary>
        /// <param name="writer"></param>
        protected override void SerializeData(BinaryWriterEx writer) {
			// Refuses to write an unassigned target instead of persisting a Null identifier.
			if (this.Target.IsNull)
				throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			// DeserializeData reads this back with ReadInt64, so NativeValue must stay a 64-bit
			// value.
			writer.Write(this.Target.NativeValue);
        }

        /// <summary>
        /// Deserializes public members (on the "read" side of the stream).
        /// </summary>
        /// <param name="reader"></param>
        protected override void DeserializeData(BinaryReaderEx reader) {
			this.Target = (ResourceInstanceIdentifier) reader.ReadInt64();
		}

        /// <summary>
        /// A fixed hint, the same whatever the Target value.
        /// </summary>
        public override int BinaryLengthHint {
            get {
                return
                    262;
            }
        }
    }
}
