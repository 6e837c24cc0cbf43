namespace QuaraVik.TaskQueue.DAL {
	/// <summary>
	/// Class to retrieve an instance of specific providers.
	/// </summary>
	public abstract class ProviderFactory {
		/// <summary>
		/// Returns an instance of a task queue provider.
		/// </summary>
		public abstract IQueueProvider QueueProvider { get; }

		// Singleton Implementation /////////////////
		private static ProviderFactory _singleton;

		/// <summary>
		/// Creates an instance of a ProviderFactory
		/// </summary>
		static ProviderFactory() {
			// Loaded by name when the type is first used. If the load throws, every later access
			// to a static member of this class fails with a TypeInitializationException.
			System.Reflection.Assembly loader = System.Reflection.Assembly.Load("QuaraVik.SqlServer");
			// If the type is not found, CreateInstance returns null and Singleton is null.
			_singleton = (ProviderFactory) loader.CreateInstance("QuaraVik.SqlServer.QueueProviderFactory");
		}

		/// <summary>
		/// Gets the singleton instance of this factory.
		/// </summary>
		public static ProviderFactory Singleton {
			get { return _singleton; }
		}

		/// <summary>
		/// Initiliazes an instance of the ProviderFactory
		/// </summary>
		protected ProviderFactory() { }
	}
}
