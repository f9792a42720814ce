namespace Keysight.KtMPxiChassis
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// This exception occurs when an error occurs within the KtMPxiChassis custom driver.
    /// </summary>
    [Serializable]
    public class KtMPxiChassisException : Exception
    {
        /// <summary>
        /// Initializes an instance of the KtMPxiChassisException class.
        /// </summary>
        public KtMPxiChassisException() : base() { }

        /// <summary>
        /// Initializes an instance of the KtMPxiChassisException class.
        /// </summary>
        /// <param name="message">The message describing the exception.</param>
        public KtMPxiChassisException(string message) : base(message) { }

        /// <summary>
        /// Initializes an instance of the KtMPxiChassisException class.
        /// </summary>
        /// <param name="message">The message describing the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public KtMPxiChassisException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initializes an instance of the KtMPxiChassisException class.
        /// </summary>
        /// <param name="info">The SerializationInfo that holds the serialized form of the object.</param>
        /// <param name="context">The StreamingContext that describes the source of a serialized stream.</param>
        protected KtMPxiChassisException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
