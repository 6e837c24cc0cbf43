/*
 * Queue item whose meaning lies wholly in its BecomeProvider item type; its serialize and
 * deserialize overrides write and read no payload of their own.
 */
namespace QuaraVik.TaskQueue.Items
{
	public class QueuedBecomeProvider
		: QueuedItem
	{
		#region Public Properties
		public override QueuedItemType ItemType
		{
			get
			{
				return QueuedItemType.BecomeProvider;
			}
		}

		#endregion

		#region Abstract Protected Methods
		protected override void SerializeData(Common.IO.BinaryWriterEx writer)
		{
		}

		protected override void DeserializeData(Common.IO.BinaryReaderEx reader)
		{
		}
		#endregion
	}
}
