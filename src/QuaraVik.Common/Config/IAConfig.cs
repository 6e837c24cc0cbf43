using System.Security.Permissions;
// ReSharper disable UnusedMember.Global

namespace QuaraVik.Common.Config
{
	/// <summary>
	/// Provides static access to application configuration.
	/// </summary>
	public static class IAConfig
	{
        /// <summary>
        /// Specifies the current context source.
        /// </summary>
        public static Cache.IContextSource Source;
	}
}
