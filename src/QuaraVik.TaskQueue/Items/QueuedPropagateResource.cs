using System;
using QuaraVik.Common;
using QuaraVik.Common.IO;

namespace QuaraVik.TaskQueue.Items
{
	public class QueuedPropagateResource
		: QueuedItem
	{
		#region Constructors
		/// <summary>
		/// Constructs a new TaskQueue item.
		/// </summary>
		/// <remarks>
		/// This constructor is here for serialization purposes only.
		/// </remarks>
		public QueuedPropagateResource()
		{
			Resource = null;
		}

		/// <summary>
		/// Construts a new TaskQueue item with the specified resource and allowed version.
		/// </summary>
		/// <param name="resource">The resource to publish.</param>
		/// <param name="entityVersion">The resource version this request accounts for.</param>
		public QueuedPropagateResource(ResourceInstance resource, long entityVersion)
		{
			if (resource == null) throw new ArgumentNullException("resource");

			Resource = resource;
			EntityVersion = entityVersion;
		}
		#endregion

		#region Public Properties
		public override QueuedItemType ItemType
		{
			get
			{
				return QueuedItemType.PropagateResource;
			}
		}

		public ResourceInstance Resource { get; private set; }
		public long EntityVersion { get; private set; }
		#endregion

		#region Base Class Overrides
		/// <summary>
		/// The resource is written straight to the underlying stream and the version after it;
		/// DeserializeData must read them in the same order.
		/// </summary>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			if (Resource == null) throw new InvalidOperationException(string.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));
			
			Resource.Serialize(writer.BaseStream);
			writer.Write(EntityVersion);
		}

		protected override void DeserializeData(BinaryReaderEx reader)
		{
			Resource = ResourceInstance.Deserialize(reader.BaseStream);
			EntityVersion = reader.ReadInt64();
		}

		/// <summary>
		/// 258 bytes plus the resource's own hint; before a resource is assigned the hint is just
		/// 258.
		/// </summary>
		public override int BinaryLengthHint
		{
			get
			{
				return 258 + (Resource != null ? Resource.BinaryLengthHint : 0);
			}
		}
		#endregion
	}
}
