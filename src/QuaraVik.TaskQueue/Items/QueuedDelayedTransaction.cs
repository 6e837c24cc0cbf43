/*
 * Queue item that carries a transaction identifier and optional transaction rules, written to and
 * read from the queue's binary stream.
 */
using System;
using QuaraVik;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedDelayedTransaction : QueuedItem
	{
		#region construction

		public QueuedDelayedTransaction()
		{
		}

		public QueuedDelayedTransaction(TransactionIdentifier transactionID) : this(transactionID, null)
		{
		}

		/// <summary>
		/// Rejects a null identifier; rules may be null, which HasRules then reports as false.
		/// </summary>
		public QueuedDelayedTransaction(TransactionIdentifier transactionID, TransactionRules rules)
		{
			if (transactionID.IsNull) throw new ArgumentException("transactionID");

			TransactionID = transactionID;
			Rules = rules;
		}

		#endregion

		#region public methods

		public override QueuedItemType ItemType
		{
			get
			{
				return QueuedItemType.DelayedTransaction;
			}
		}

		public TransactionIdentifier TransactionID { get; private set; }
		public TransactionRules Rules { get; private set; }

		public bool HasRules
		{
			get
			{
				return Rules != null; 
			}
		}

		#endregion

		#region serialization

		/// <summary>
		/// The layout is the identifier's native value, then a has-rules flag, then the rules only
		/// when the flag is set. DeserializeData reads the same fields in the same order, so both
		/// must change together. An instance built with the parameterless constructor has no
		/// identifier and throws here.
		/// </summary>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			if (TransactionID.IsNull) throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			writer.Write(TransactionID.NativeValue);
			writer.Write(HasRules);

			if (HasRules)
			{
				Rules.BinaryWrite(writer);
			}
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			TransactionID = new TransactionIdentifier(reader.ReadUInt64());

			if (reader.ReadBoolean())
			{
				Rules = TransactionRules.BinaryRead(reader);
			}
			else
			{
				Rules = null;
			}
		}

		public override int BinaryLengthHint
		{
			get
			{
				return 258;
			}
		}

		#endregion
	}
}
