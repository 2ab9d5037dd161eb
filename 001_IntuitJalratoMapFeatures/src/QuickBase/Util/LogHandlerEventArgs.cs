using System;

namespace Intuit.Jalrato.Map.Features.QuickBase.Util
{
    /// <summary>
    /// The arguments of the log event handlers.
    /// </summary>
    public class LogHandlerEventArgs
    {
        /// <summary>
        /// Null unless it is given to the constructor or set through the property.
        /// </summary>
        private string mMessage;

        private Exception mException;

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="message">The error or exception message.</param>
        public LogHandlerEventArgs( string message )
        {
            mMessage = message;
        }
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="exception">The exception.</param>
        public LogHandlerEventArgs( Exception exception )
        {
            mException = exception;
        }
        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="message">The error or exception message.</param>
        /// <param name="exception">The exception.</param>
        public LogHandlerEventArgs( string message, Exception exception )
        {
            mMessage = message;
            mException = exception;
        }
        /// <summary>
        /// The read-write property for the error or exception message.
        /// </summary>
        public string Message
        {
            get
            {
                return mMessage;
            }
            set
            {
                mMessage = value;
            }
        }
        /// <summary>
        /// The read-write property for the exception.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return mException;
            }
            set
            {
                mException = value;
            }
        }
    }
}
