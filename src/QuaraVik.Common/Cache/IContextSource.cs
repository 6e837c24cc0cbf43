using System.Collections;

namespace QuaraVik.Common.Cache
{
    /// <summary>
    /// Represents a class that can act as a source for contextual information.
    /// </summary>
    public interface IContextSource
    {
        /// <summary>
        /// Gets the context dictionary.
        /// </summary>
        IDictionary ContextDictionary { get; }

        /// <summary>
        /// Called to ensure the context is initialized for this source.
        /// </summary>
        void EnsureContext();

        /// <summary>
        /// Called to release the context.
        /// </summary>
        void ReleaseContext();
    }
}
