using System;

namespace QuaraVik.SystemLibrary.Service
{
    /// <summary>
    /// Status event arguments.
    /// </summary>
    public class ServiceStatusEventArgs : EventArgs
    {
        #region Members
        /// <summary>
        /// Backing field for Status. Only the constructor writes it, through the private setter, so
        /// the status a handler reads cannot change after the event is raised.
        /// </summary>
        ServiceStatus status;
        #endregion
        #region Construction
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="status">The status report.</param>
        public ServiceStatusEventArgs(ServiceStatus status)
        {
            this.Status = status; 
        }
        #endregion         
        #region Properties
        /// <summary>
        /// Gets the status of the service.
        /// </summary>
        public ServiceStatus Status
        {
            get { return status; }
            private set { status = value; }
        }
        #endregion
    }
}
