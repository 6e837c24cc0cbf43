/*
 * Queue item that pairs a notify-me identifier with a RequestService. It is written field by field
 * through the binary writer and rebuilt by reading the same fields in the same order.
 */
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedMatchNotifyMe
		: QueuedItem
	{
		#region Constructors
		public QueuedMatchNotifyMe()
			: base()
		{
		}

		public QueuedMatchNotifyMe(NotifyMeIdentifier notifyMeId, RequestService requestService)
		{
			NotifyMeID = notifyMeId;
			RequestService = requestService;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the identifier of the notify-me object in the database.
		/// </summary>
		public NotifyMeIdentifier NotifyMeID { get; private set; }
		public RequestService RequestService { get; private set; }
		#endregion

		public override QueuedItemType ItemType
		{
			get
			{
				return QueuedItemType.MatchNotifyMe;
			}
		}

		#region Base Class Overrides
		/// <summary>
		/// The field order here must match DeserializeData exactly. Only these five RequestService
		/// members are written, so every other member of the rebuilt service keeps whatever new
		/// RequestService() gives it.
		/// </summary>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			NotifyMeID.BinaryWrite(writer);
			RequestService.RequestServiceID.BinaryWrite(writer);
			RequestService.ApplicationUserID.BinaryWrite(writer);
			writer.Write(RequestService.Note);
			writer.Write(RequestService.ParentSubjectCategoryName);
			writer.Write(RequestService.SubjectCategoryName);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			NotifyMeID = NotifyMeIdentifier.BinaryRead(reader);
			// The service is built in a local and assigned last, so a read that throws leaves the
			// previous RequestService in place.
			RequestService service = new RequestService();
			service.RequestServiceID = RequestServiceIdentifier.BinaryRead(reader);
			service.ApplicationUserID = UserIdentifier.BinaryRead(reader);
			service.Note = reader.ReadString();
			service.ParentSubjectCategoryName = reader.ReadString();
			service.SubjectCategoryName = reader.ReadString();
			RequestService = service;
		}
		#endregion
	}
}
