/*
 * Storage form of a queued item: metadata such as status, times and retry count, kept alongside
 * the item's serialized bytes. Create serializes an item into Data and copies its type and schema
 * version; for two mail item types it also copies the principal ID from the item's token.
 * Deserialize turns Data back into an item.
 */
using System;
using System.IO;
using QuaraVik.TaskQueue.Items;
using QuaraVik.Common;

namespace QuaraVik.TaskQueue
{
	public class QueuedItemPacket
	{
		#region Properties
		public QueuedItemIdentifier ID { get; set; }
		public PrincipalType PrincipalType { get; set; }
		public UserIdentifier PrincipalID { get; set; }
		public QueuedItemStatus Status { get; set; }
		public DateTime ActivationTime { get; set; }
		public DateTime Created { get; set; }
		public DateTime StatusChanged { get; set; }
		public int RetryCount { get; set; }
		public QueuedItemType ItemType { get; set; }
		public SchemaVersion SchemaVersion { get; set; }
		public byte[] Data { get; set; }
		public string Log { get; set; }
		#endregion

		public QueuedItem Deserialize()
		{
			// Null or empty Data gives null rather than an error.
			if (this.Data == null || this.Data.Length == 0)
				return null;

			return QueuedItem.Deserialize(new MemoryStream(this.Data));
		}

		public static QueuedItemPacket Create(QueuedItem item)
		{
			if (item == null)
				throw new ArgumentNullException("item");

			// The hint only sets the initial capacity; the stream grows if the item writes more.
			var stream = new MemoryStream(item.BinaryLengthHint);
			item.Serialize(stream);

			var packet = new QueuedItemPacket();
			packet.ItemType = item.ItemType;

			// Only these two item types set PrincipalID; every other type leaves it at its
			// default.
			if (item.ItemType == QueuedItemType.SendTickertapeMail)
			{
				var tickertapeMail = (QueuedTickertapeMail)item;
				packet.PrincipalID = tickertapeMail != null ? tickertapeMail.Token.PrincipalID : packet.PrincipalID;
			}
			else if (item.ItemType == QueuedItemType.SendProviderFriendlyUrlMail)
				packet.PrincipalID = ((QueuedProviderFriendlyUrlMail)item).Token.PrincipalID;

			packet.SchemaVersion = item.SchemaVersion;
			packet.ItemType = item.ItemType;
			// ToArray copies just the written bytes, not any unused capacity.
			packet.Data = stream.ToArray();
			return packet;
		}
	}
}
