using System;

namespace BestHTTP
{
    /// <summary>
    /// Members take implicit values 0 to 7 in declaration order, and Initial is 0. Inserting a
    /// member shifts every later value.
    /// </summary>
    public enum HTTPRequestStates
    {
        // Initial state of a newly created request.
        Initial,

        // The request is in the queue waiting to be processed.
        Queued,

        // The request is currently being processed by a connection.
        Processing,

        // Finished successfully, the response property is filled out.
        Finished,

        // Processing the request went wrong. In this case the exception property may be set to an Exception instance.
        Error,

        // The request aborted by the user.
        Aborted,

        // The connection failed to process the request in the given time.
        ConnectionTimedOut,

        // Processing the request timed out.
        TimedOut
    };
}
