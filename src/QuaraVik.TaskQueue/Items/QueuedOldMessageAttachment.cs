using System.Security.AccessControl;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
    /// <summary>
    /// Represents the old message attachment queue item.
    /// </summary>
    public class QueuedOldMessageAttachment : QueuedItem
    {
        /// <summary>
        /// The item holds no data: SerializeData and DeserializeData write and read nothing, so
        /// only its type code identifies it.
        /// </summary>
        public QueuedOldMessageAttachment()
        {
            
        }       

        /// <summary>
        /// Gets the item type.
        /// </summary>
        public override QueuedItemType ItemType
        {
            get { return QueuedItemType.OldMessageAttachment; }
        }
        
        /// <summary>
        /// Serializes object-specific data to a BinaryWriter object.
        /// </summary>
        /// <param name="writer"></param>
        protected override void SerializeData(BinaryWriterEx writer)
        {            
        }

        /// <summary>
        /// Deserializes object-specific data from a BinaryReader object.
        /// </summary>
        /// <param name="reader"></param>
        protected override void DeserializeData(BinaryReaderEx reader)
        {            
        }
    }
}
