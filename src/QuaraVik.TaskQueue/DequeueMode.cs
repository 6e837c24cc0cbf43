namespace QuaraVik.TaskQueue
{
	/// <summary>
	/// Represents the mode of handling for a queued item.
	/// </summary>
	public enum DequeueMode
	{
		/// <summary>
		/// Send the item for immediate processing.
		/// </summary>
		Immediate, 

		/// <summary>
		/// Send the item for verification only, rather than for immediate processing.
		/// </summary>
		Verify
	}
}
