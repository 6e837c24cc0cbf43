/*
 * Queue item that carries one request service identifier, serialized by delegating to the
 * identifier's own BinaryWrite and rebuilt with BinaryRead.
 */
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedServiceRequest : QueuedItem
	{
		#region construction

		public QueuedServiceRequest()
		{
		}

		public QueuedServiceRequest(RequestServiceIdentifier requestServiceId)
		{
			RequestServiceId = requestServiceId;
		}

		#endregion

		#region public methods

		public RequestServiceIdentifier RequestServiceId { get; private set; }

		public override QueuedItemType ItemType
		{
			get
			{
				return QueuedItemType.RequestService;
			}
		}

		#endregion

		#region serialization

		/// <summary>
		/// Writes nothing else, so the single BinaryRead call in DeserializeData must stay in step
		/// with it.
		/// </summary>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			RequestServiceId.BinaryWrite(writer);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			RequestServiceId = RequestServiceIdentifier.BinaryRead(reader);
		}

		#endregion
	}
}
