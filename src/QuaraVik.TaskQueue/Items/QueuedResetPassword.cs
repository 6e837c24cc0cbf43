using System;
using QuaraVik.Common.IO;
using QuaraVik.Common.Security;

namespace QuaraVik.TaskQueue.Items
{
	/// <summary>
	/// This is a queued request carrying a ResetPasswordToken. The parameterless constructor leaves
	/// Token null until DeserializeData assigns it.
	/// </summary>
	public class QueuedResetPassword : QueuedItem
	{
		#region Constructors

		public QueuedResetPassword()
		{
		}

		public QueuedResetPassword(ResetPasswordToken token)
		{
			// A null token is rejected here, so only a default-constructed instance that was never
			// deserialized can reach the guard in SerializeData.
			if (token == null) throw new ArgumentNullException("token");
			this.Token = token;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the type of the item.
		/// </summary>
		public override QueuedItemType ItemType
		{
			get { return QueuedItemType.ResetPassword; }
		}

		/// <summary>
		/// Gets the token.
		/// </summary>
		/// <value>The token.</value>
		public ResetPasswordToken Token { get; private set; }

		#endregion

		#region Methods

		/// <summary>
		/// Serializes the data.
		/// </summary>
		/// <param name="writer">The writer.</param>
		/// <exception cref="T:System.InvalidOperationException"><c>SerializeData</c> was called on an unassigned instance.</exception>
		protected override void SerializeData(BinaryWriterEx writer)
		{
			if (this.Token == null) throw new InvalidOperationException(String.Format("Attempt to serialize unassigned {0} instance.", this.GetType().FullName));

			this.Token.BinaryWrite(writer);
		}

		/// <summary>
		/// Deserializes the data.
		/// </summary>
		/// <param name="reader">The reader.</param>
		protected override void DeserializeData(BinaryReaderEx reader)
		{
			this.Token = ResetPasswordToken.BinaryRead(reader);
		}

		/// <summary>
		/// Length hint to be used when creating BinaryWriterEx object.
		/// </summary>
		/// <returns>The length.</returns>
		public override Int32 BinaryLengthHint
		{
			// No allowance for the token is added, so the hint covers only the base data.
			get { return base.BinaryLengthHint; }
		}

		#endregion
	}
}
