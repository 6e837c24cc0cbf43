using QuaraVik.Common;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
	/// <summary>
	/// Represents a queued wanted link service item.
	/// </summary>
	public class QueuedWantedLinkService : QueuedItem
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="QueuedWantedLinkService"/> class.
		/// </summary>
		public QueuedWantedLinkService()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueuedWantedLinkService"/> class.
		/// </summary>
		/// <param name="responseServiceId">The response service id.</param>
		/// <param name="userId">The user id.</param>
		public QueuedWantedLinkService(ResponseServiceIdentifier responseServiceId, UserIdentifier userId)
		{
			// Neither identifier is checked here, and SerializeData does not check them either.
			this.ResponseServiceId = responseServiceId;
			this.UserID = userId;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the response service id.
		/// </summary>
		/// <value>The response service id.</value>
		public ResponseServiceIdentifier ResponseServiceId { get; private set; }

		/// <summary>
		/// Gets the user id.
		/// </summary>
		/// <value>The user id.</value>
		public UserIdentifier UserID { get; private set; }

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.WantedLinkService; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Serializes the data.
		/// </summary>
		/// <param name="writer">The writer.</param>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			// The response service id is written first, then the user id. DeserializeData reads
			// them in that order, so both methods must change together.
			this.ResponseServiceId.BinaryWrite(writer);
			this.UserID.BinaryWrite(writer);
		}

		/// <summary>
		/// Deserializes the data.
		/// </summary>
		/// <param name="reader">The reader.</param>
		protected override void DeserializeData(BinaryReaderEx reader)
		{
			// This must consume exactly what SerializeData wrote, in the same order. This class
			// has no BinaryLengthHint override, so the base hint applies.
			this.ResponseServiceId = ResponseServiceIdentifier.BinaryRead(reader);
			this.UserID = UserIdentifier.BinaryRead(reader);
		}

		#endregion
	}
}
