using System;

namespace Intuit.Jalrato.Map.Features.Reporter
{
    /// <summary>
    /// Defines the available status' that can be returned from a interaction with the problem
    /// reporting system.
    /// </summary>
    public enum SendStatus
    {
        /// <summary>
        /// Initializing...
        /// </summary>
        Initializing,

        /// <summary>
        /// Connecting to remote server...
        /// </summary>
        Connecting,

        /// <summary>
        /// Sending...
        /// </summary>
        Sending,

        /// <summary>
        /// Finished...
        /// </summary>
        Finished,

        /// <summary>
        /// An error has occured...
        /// </summary>
        Error,

        /// <summary>
        /// Problem report sending cancelled by user.
        /// </summary>
        Cancelled
    }

    /// <summary>
    /// Delegate type for receipt of problem report send status.
    /// </summary>
    public delegate void SendProgressUpdatedEventHandler( Object sender, SendStatusEventArgs e );
}
