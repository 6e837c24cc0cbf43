namespace QuaraVik.SystemLibrary.Service
{
	/// <summary>
	/// Code values for the current status of the service.
	/// </summary>
	public enum ServiceStatus
	{
		/// <summary>
		/// The service is currently stopped.
		/// </summary>
		Stopped, 

		/// <summary>
		/// The service is currently running.
		/// </summary>
		Started, 

		/// <summary>
		/// The service has been signaled to start, but not yet executed its start logic.
		/// </summary>
		Starting, 

		/// <summary>
		/// The service has been signaled to stop, but not yet executed its stop logic.
		/// </summary>
		Stopping
	}
}
