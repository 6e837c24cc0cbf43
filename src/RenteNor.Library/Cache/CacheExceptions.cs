/*
 * Defines the exceptions the cache layer can raise for general failures, failed loads and
 * timed-out requests. All three derive directly from Exception and not from CacheException, so a
 * handler that catches CacheException does not catch load or timeout failures.
 */
using System;
using System.Runtime.Serialization;

namespace RenteNor.Library.Cache
{
    [Serializable]
    public class CacheException : Exception
    {
        public CacheException() : base()
        {
        }
    }
    [Serializable]
    public class CacheLoadException : Exception, ISerializable
    {
        public CacheLoadException() : base()
        {
        }

        public CacheLoadException(String message) : base(message)
        {
        }

        public CacheLoadException(String message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Wraps an underlying error under a fixed message, so the cause stays available as
        /// InnerException.
        /// </summary>
        public CacheLoadException(Exception innerException)
            : base("An error occurred processing the cache load request.", innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from SerializationInfo during deserialization.
        /// </summary>
        protected CacheLoadException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
    [Serializable]
    public class CacheRequestTimeoutException : Exception, ISerializable
    {
        public CacheRequestTimeoutException()
            : base()
        {
        }

        public CacheRequestTimeoutException(String message)
            : base(message)
        {
        }

        public CacheRequestTimeoutException(String message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Like the load exception, wraps a cause under a fixed timeout message.
        /// </summary>
        public CacheRequestTimeoutException(Exception innerException)
            : base("The cache load request timed-out.", innerException)
        {
        }

        protected CacheRequestTimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
