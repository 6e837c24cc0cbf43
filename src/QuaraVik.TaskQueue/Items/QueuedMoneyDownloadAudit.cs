/*
 * Queue item of type MoneyDownloadAudit that carries the data of one money download. The values
 * are set once through the constructor and are read-only to other code. SerializeData writes the
 * seven values in a fixed order and DeserializeData reads them back in the same order, so a change
 * to one method must be mirrored in the other. Several values write themselves through their own
 * BinaryWrite and are rebuilt by the matching static BinaryRead.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.Accounts;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedMoneyDownloadAudit : QueuedItem
    {
        private UserIdentifier m_actionUserID;
        private CurrencyValue m_amount;
        private string m_bankAccountNumber;
        private BigIdentifier m_moneyDownloadID;
        private AccountIdentifier m_accountId;
        private DateTime m_transactionTime;
        private AccountType m_accountType;

        /// <summary>
        /// Leaves every field at its default until DeserializeData fills them.
        /// </summary>
        public QueuedMoneyDownloadAudit()
        {
        }

        public QueuedMoneyDownloadAudit(UserIdentifier actionUserID, CurrencyValue amount, string bankAccountNumber, BigIdentifier moneyDownloadID, AccountIdentifier accountId, DateTime transactionTime, AccountType accountType)
        {
            this.ActionUserID = actionUserID;
            this.Amount = amount;
            this.BankAccountNumber = bankAccountNumber;
            this.MoneyDownloadID = moneyDownloadID;
            this.AccountId = accountId;
            this.TransactionTime = transactionTime;
            this.AccountType = accountType;
        }

        // Properties

        public UserIdentifier ActionUserID
        {
            get { return m_actionUserID; }
            private set { m_actionUserID = value; }
        }

        public CurrencyValue Amount
        {
            get { return m_amount; }
            private set { m_amount = value; }
        }

        public string BankAccountNumber
        {
            get { return m_bankAccountNumber; }
            private set { m_bankAccountNumber = value; }
        }

        public BigIdentifier MoneyDownloadID
        {
            get { return m_moneyDownloadID; }
            private set { m_moneyDownloadID = value; }
        }

        public AccountIdentifier AccountId
        {
            get { return m_accountId; }
            private set { m_accountId = value; }
        }

        public DateTime TransactionTime
        {
            get { return m_transactionTime; }
            private set { m_transactionTime = value; }
        }

        public AccountType AccountType
        {
            get { return m_accountType; }
            private set { m_accountType = value; }
        }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.MoneyDownloadAudit; }
        }

        // Methods

        protected override void SerializeData(BinaryWriterEx writer)
        {
            this.ActionUserID.BinaryWrite(writer);
            this.Amount.BinaryWrite(writer);
            writer.Write(this.BankAccountNumber);
            // The ID is written through an explicit conversion to long but read back with
            // BigIdentifier.BinaryRead, so the two encodings must stay compatible.
            writer.Write((long)this.MoneyDownloadID);
            this.AccountId.BinaryWrite(writer);
            writer.Write(this.TransactionTime);
            // The byte cast keeps only the low 8 bits, so AccountType values must lie between 0
            // and 255 to round-trip.
            writer.Write((byte)this.AccountType);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            // Reads must follow the write order exactly, because a mismatch shifts every later
            // field.
            this.ActionUserID = UserIdentifier.BinaryRead(reader);
            this.Amount = CurrencyValue.BinaryRead(reader);
            this.BankAccountNumber = reader.ReadString();
            this.MoneyDownloadID = BigIdentifier.BinaryRead(reader);
            this.AccountId = AccountIdentifier.BinaryRead(reader);
            this.TransactionTime = reader.ReadDateTime();
            this.AccountType = (AccountType)reader.ReadByte();
        }
    }
}
