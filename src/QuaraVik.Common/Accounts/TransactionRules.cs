using QuaraVik.Common.IO;

namespace QuaraVik.Common.Accounts
{
    /// <summary>
    /// Represents the rules applied when a transaction is committed.
    /// </summary>
    public class TransactionRules
    {
        public void BinaryWrite(BinaryWriterEx writer)
        {
        }

        public static TransactionRules BinaryRead(BinaryReaderEx reader)
        {
            return new TransactionRules();
        }
    }
}
