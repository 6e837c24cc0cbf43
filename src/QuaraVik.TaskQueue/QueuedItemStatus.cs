namespace QuaraVik.TaskQueue
{
	/// <summary>
	/// Represents the execution state of a queued item.
	/// </summary>
	/// <remarks>
	/// These explicity assigned values must match the <c>ceQueuedItemStatus.coCode</c> field;
	/// </remarks>
	public enum QueuedItemStatus
	{
		/// <summary>
		/// Identifies a queued item that is awaiting initial processing.
		/// </summary>
		Enqueued = 0,

		/// <summary>
		/// Identifies a queued item that is awaiting subsequent processing, after a previous pass that failed to complete the task.
		/// </summary>
		Requeued = 1,

		/// <summary>
		/// Identifies a queued item that is currently being processed.
		/// </summary>
		Dequeued = 2,

		/// <summary>
		/// Identified a queued item that has completed normally.
		/// </summary>
		Completed = 3,

		/// <summary>
		/// Identifies a queued item that failed due to a timeout occuring during processing.
		/// </summary>
		TimedOut = 4,

		/// <summary>
		/// Identifies a queued item that failed due to an error.
		/// </summary>
		Failed = 5,

		/// <summary>
		/// Identifies a queued item that failed due to an error in the processing framework.
		/// </summary>
		Error = 6
	}
}
