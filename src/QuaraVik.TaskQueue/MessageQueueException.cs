/*
 * Exception type that adds no members; each of its three constructors passes its arguments
 * straight to System.Exception.
 */
using System;

namespace QuaraVik.TaskQueue
{
    public class MessageQueueException : Exception
    {
        public MessageQueueException()
            : base()
        {
        }

        public MessageQueueException(string message)
            : base(message)
        {
        }

        public MessageQueueException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
