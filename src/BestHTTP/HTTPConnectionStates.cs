namespace BestHTTP
{
    internal enum SupportedProtocols
    {
        HTTP,
        WebSocket
    }

    /// <summary>
    /// With no access modifier this enum is internal. Initial is 0, the state of an unset field,
    /// and each later member counts up by one.
    /// </summary>
    enum HTTPConnectionStates
    {
        Initial,
        Processing,
        Redirected,
        /// <summary>
        /// The connection upgraded to another protocol
        /// </summary>
        Upgraded,
        WaitForProtocolShutdown,
        WaitForRecycle,
        /// <summary>
        /// Connection got back from the pool, prepared to process a new request.
        /// </summary>
        Free,

        /// <summary>
        /// Got an abort request. Shutting down.
        /// </summary>
        AbortRequested,

        /// <summary>
        /// Communication timed out. Shutting down.
        /// </summary>
        TimedOut,

        Closed
    }
}
