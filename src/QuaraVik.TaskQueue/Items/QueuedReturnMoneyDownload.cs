using System;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    /// <summary>
    /// Queued item returning a money download. Its field order differs from QueuedMoneyDownload;
    /// each class has its own layout.
    /// </summary>
    public class QueuedReturnMoneyDownload : QueuedItem
    {
        private UserIdentifier m_ActionUserID;
        private CurrencyValue m_Amount;
        private String m_BankAccountNumber;
        private BigIdentifier m_MoneyDownloadID;
        private AccountIdentifier m_AccountId;
        private DateTime m_TransactionTime;
        private AccountType m_AccountType;

        public QueuedReturnMoneyDownload() { }
        public QueuedReturnMoneyDownload(UserIdentifier actionUserID, CurrencyValue amount, string bankAccountNumber, BigIdentifier moneyDownloadID, AccountIdentifier accountId, DateTime transactionTime,AccountType accountType)
        {
            ActionUserID = actionUserID;
            Amount = amount;
            BankAccountNumber = bankAccountNumber;
            MoneyDownloadID = moneyDownloadID;
            AccountId = accountId;
            TransactionTime = transactionTime;
            AccountType = accountType;
        }

        /// <summary>
        /// Get the ID of the user who performed the transaction.
        /// </summary>
        public UserIdentifier ActionUserID
        {
            get { return m_ActionUserID; }
            private set { m_ActionUserID = value; }
        }

        /// <summary>
        /// Get the amount of the transaction.
        /// </summary>
        public CurrencyValue Amount
        {
            get { return m_Amount; }
            private set { m_Amount = value; }
        }

        /// <summary>
        /// Get the bank account to which to place the funds.
        /// </summary>
        public String BankAccountNumber
        {
            get { return m_BankAccountNumber; }
            private set { m_BankAccountNumber = value; }
        }

        /// <summary>
        /// Get the transaction ID of the money download.
        /// </summary>
        public BigIdentifier MoneyDownloadID
        {
            get { return m_MoneyDownloadID; }
            private set { m_MoneyDownloadID = value; }
        }

        /// <summary>
        /// Get the ID of the account to deposit money download.
        /// </summary>
        public AccountIdentifier AccountId
        {
            get { return m_AccountId; }
            private set { m_AccountId = value; }
        }

        /// <summary>
        /// Gets the transaction time of the money download.
        /// </summary>
        public DateTime TransactionTime
        {
            get { return m_TransactionTime; }
            private set { m_TransactionTime = value; }
        }

        /// <summary>
        /// Get the account type.
        /// </summary>
        public AccountType AccountType
        {
            get { return m_AccountType; }
            private set { m_AccountType = value; }
        }

        /// <summary>
        /// Gets the type of queued item this object represents.
        /// </summary>
        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.ReturnMoneyDownload; }
        }

        /// <summary>
        /// Field order is the wire format and must match DeserializeData line for line.
        /// </summary>
        protected override void SerializeData(BinaryWriterEx writer)
        {
            ActionUserID.BinaryWrite(writer);
            Amount.BinaryWrite(writer);
            writer.Write(BankAccountNumber);
            // This is written as a raw Int64 but read back by BigIdentifier.BinaryRead, so those
            // two must keep producing and consuming the same bytes.
            writer.Write((Int64)MoneyDownloadID);
            AccountId.BinaryWrite(writer);
            writer.Write(TransactionTime);
            // The account type is stored as one byte, so only values 0 to 255 round-trip.
            writer.Write((byte)AccountType);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            ActionUserID = UserIdentifier.BinaryRead(reader);
            Amount = CurrencyValue.BinaryRead(reader);
            BankAccountNumber = reader.ReadString();
            MoneyDownloadID = BigIdentifier.BinaryRead(reader);
            AccountId = AccountIdentifier.BinaryRead(reader);
            TransactionTime = reader.ReadDateTime();
            AccountType = (AccountType)reader.ReadByte();
        }
    }
}
