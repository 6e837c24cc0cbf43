/*
 * Queue item with no payload of its own: SerializeData and DeserializeData write and read nothing,
 * leaving only the Generic item type.
 */
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue
{
    public class GenericQueuedItem : QueuedItem
    {
        public GenericQueuedItem() { }

        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.Generic; }
        }

        protected override void SerializeData(BinaryWriterEx writer)
        {
        }

        protected override void DeserializeData(BinaryReaderEx reader)
        {
        }
    }
}
