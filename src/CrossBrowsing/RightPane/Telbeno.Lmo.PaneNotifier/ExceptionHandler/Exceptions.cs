namespace Telbeno.Lmo.ExceptionHandler
{
    using System;

    /// <summary>
    /// The research service could not be reached.
    /// </summary>
    public class TelbenoServiceException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the TelbenoServiceException class.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="innerException">cause</param>
        public TelbenoServiceException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The research service answered with an error.
    /// </summary>
    public class ServerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the ServerException class.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="innerException">cause</param>
        public ServerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// A step of the add-in failed.
    /// </summary>
    public class TelbenoBusinessException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the TelbenoBusinessException class.
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="innerException">cause</param>
        public TelbenoBusinessException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
