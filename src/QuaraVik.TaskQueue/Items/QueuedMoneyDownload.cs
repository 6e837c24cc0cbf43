/*
 * Queue item describing a money download: the acting user, account type, transaction time, amount
 * and target bank account. All setters are private, so values are set only by the constructor or
 * by DeserializeData. SerializeData writes the fields in the same order DeserializeData reads
 * them.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedMoneyDownload : QueuedItem
    {
        // Serialized fields.
        private UserIdentifier m_ActionUserID;
        private AccountType m_AccountType;
        private DateTime m_TransactionTime;
        private CurrencyValue m_Amount;
        private String m_BankAccountNumber;

        /// <summary>
        /// Leaves every field at its default. SerializeData refuses to run until ActionUserID is
        /// assigned, so an item built this way must be filled through DeserializeData before it can
        /// be written.
        /// </summary>
        public QueuedMoneyDownload() { }
        public QueuedMoneyDownload(UserIdentifier actionUserID, AccountType accountType, DateTime transactionTime, CurrencyValue amount, string bankAccountNumber)
        {
            ActionUserID = actionUserID;
            AccountType = accountType;
            TransactionTime = transactionTime;
            Amount = amount;
            BankAccountNumber = bankAccountNumber;
        }

        /// <summary>
        /// Gets the ID of the user who performed the transaction.
        /// </summary>
        public UserIdentifier ActionUserID
        {
            get { return m_ActionUserID; }
            private set { m_ActionUserID = value; }
        }

        /// <summary>
        /// Gets the account type.
        /// </summary>
        public AccountType AccountType
        {
            get { return m_AccountType; }
            private set { m_AccountType = value; }
        }

        /// <summary>
        /// Gets the exact transaction time.
        /// </summary>
        public DateTime TransactionTime
        {
            get { return m_TransactionTime; }
            private set { m_TransactionTime = value; }
        }

        /// <summary>
        /// Gets the amount of the transaction.
        /// </summary>
        public CurrencyValue Amount
        {
            get { return m_Amount; }
            private set { m_Amount = value; }
        }

        /// <summary>
        ///Gets the bank account to which to place the funds.
        /// </summary>
        public String BankAccountNumber
        {
            get { return m_BankAccountNumber; }
            private set { m_BankAccountNumber = value; }
        }

        /// <summary>
        /// Gets the type of queued item this object represents.
        /// </summary>
        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.MoneyDownload; }
        }

        protected override void SerializeData(BinaryWriterEx writer)
        {
            // Guards against writing an item built with the parameterless constructor. Only
            // ActionUserID is checked.
            if (ActionUserID.IsNull)
                throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", GetType().FullName));

            ActionUserID.BinaryWrite(writer);
            // AccountType is stored as one byte and cast back on read, so its values must fit in 0
            // to 255 to survive a round trip.
            writer.Write((byte)AccountType);
            writer.Write(TransactionTime);
            Amount.BinaryWrite(writer);
            writer.Write(BankAccountNumber);
        }

        /// <summary>
        /// Reads in SerializeData's order. Reordering only one of the two methods would misread
        /// every item already serialized.
        /// </summary>
        protected override void DeserializeData(BinaryReaderEx reader)
        {
            ActionUserID = UserIdentifier.BinaryRead(reader);
            AccountType = (AccountType)reader.ReadByte();
            TransactionTime = reader.ReadDateTime();
            Amount = CurrencyValue.BinaryRead(reader);
            BankAccountNumber = reader.ReadString();
        }
    }
}
