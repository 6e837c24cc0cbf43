/*
 * Queue item holding a single request-service id, written and read in that identifier's own binary
 * format with no other fields.
 */
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    public class QueuedRequestServicApprove : QueuedItem
    {
        public QueuedRequestServicApprove()
        {
        }

        public QueuedRequestServicApprove(RequestServiceIdentifier requestServiceId)
        {
            RequestServiceId = requestServiceId;
        }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.RequestServicApprove; }
        }

        // Serialized fields.
        private RequestServiceIdentifier m_RequestServiceId;
        public RequestServiceIdentifier RequestServiceId
        {
            get { return m_RequestServiceId; }
            private set { m_RequestServiceId = value; }
        }

        protected override void SerializeData(BinaryWriterEx writer)
        {
            // There is no check for an unassigned id, so a default id is written as is.
            RequestServiceId.BinaryWrite(writer);
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
            RequestServiceId = RequestServiceIdentifier.BinaryRead(reader);
        }
    }
}
