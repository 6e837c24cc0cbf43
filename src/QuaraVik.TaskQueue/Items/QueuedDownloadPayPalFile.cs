/*
 * Queue item of type DownloadPayPalFile whose whole payload is one money download set ID.
 * SerializeData writes the ID as an Int32 and DeserializeData reads it back the same way. The
 * parameterless constructor leaves the ID at zero until DeserializeData sets it.
 */
using System;
using QuaraVik.Common;
using QuaraVik.Common.Security;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedDownloadPayPalFile : QueuedItem
    {
        private Int32 m_moneyDownloadSetID;

        public QueuedDownloadPayPalFile()
        {
        }

        public QueuedDownloadPayPalFile(Int32 moneyDownloadSetID)
        {
            this.MoneyDownloadSetID = moneyDownloadSetID;
        }

        // Properties

        public Int32 MoneyDownloadSetID
        {
            get { return m_moneyDownloadSetID; }
            private set { m_moneyDownloadSetID = value; }
        }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.DownloadPayPalFile; }
        }

        protected override void SerializeData(BinaryWriterEx writer)
        {
            writer.Write(this.MoneyDownloadSetID);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            this.MoneyDownloadSetID = reader.ReadInt32();
        }
    }
}
