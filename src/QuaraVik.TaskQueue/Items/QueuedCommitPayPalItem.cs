using System;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	/// <summary>
	/// A PayPal transaction commit instruction.
	/// </summary>
	public class QueuedCommitPayPalItem : QueuedItem
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QueuedCommitPayPalItem"/> class.
		/// </summary>
		public QueuedCommitPayPalItem()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueuedCommitPayPalItem"/> class.
		/// </summary>
		/// <param name="userID">The user ID.</param>
		/// <param name="transactionID">The transaction ID.</param>
		/// <param name="payPalReference">The pay pal reference.</param>
		public QueuedCommitPayPalItem(UserIdentifier userID, TransactionIdentifier transactionID, string payPalReference)
		{
			this.UserID = userID;
			this.TransactionID = transactionID;
			this.PayPalReference = payPalReference;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.CommitPayPalTransaction; }
		}

		/// <summary>
		/// Gets the user ID.
		/// </summary>
		/// <value>The user ID.</value>
		public UserIdentifier UserID { get; private set; }

		/// <summary>
		/// Gets the transaction ID.
		/// </summary>
		/// <value>The transaction ID.</value>
		public TransactionIdentifier TransactionID { get; private set; }

		/// <summary>
		/// Gets the pay pal reference.
		/// </summary>
		/// <value>The pay pal reference.</value>
		public string PayPalReference { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Serializes the data.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.InvalidOperationException"><c>SerializeData</c> was called on an unassigned instance.</exception>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			// Both identifiers must be assigned before anything is written. A null PayPalReference
			// is allowed and is handled below.
			if (this.UserID.IsNull || this.TransactionID.IsNull) throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			// The write order of Int64 user, UInt64 transaction, then string must match
			// DeserializeData exactly, or the fields are read back misaligned.
			writer.Write(this.UserID.NativeValue);
			writer.Write(this.TransactionID.NativeValue);
			// A null reference is written as an empty string, so after a round trip it comes back
			// as "" rather than null.
			writer.Write(this.PayPalReference ?? "");
		}

		/// <summary>
		/// Deserializes the data.
		/// </summary>
		/// <param name="reader">The reader.</param>
		protected override void DeserializeData(BinaryReaderEx reader)
		{
			// This reads in the same order SerializeData writes. Change both methods together, or
			// items written by one cannot be read by the other.
			this.UserID = (UserIdentifier)reader.ReadInt64();
			this.TransactionID = new TransactionIdentifier(reader.ReadUInt64());
			this.PayPalReference = reader.ReadString();
		}

		/// <summary>
		/// Length hint to be used when creating BinaryWriterEx object.
		/// </summary>
		/// <returns>The length.</returns>
		public override Int32 BinaryLengthHint
		{
			get
			{
				// This is only a starting size for the writer. A fixed 266 is added to the hint
				// for the reference string.
				return 266 + BinaryWriterEx.GetLengthHint(this.PayPalReference);
			}
		}

		#endregion
	}
}
