namespace QuaraVik.SystemLibrary.Service
{
	/// <summary>
	/// Handles a change in the status of the service.
	/// </summary>
	public delegate void ServiceStatusHander(object sender, ServiceStatusEventArgs args);
}
