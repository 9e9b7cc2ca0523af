namespace BestHTTP
{
    /// <summary>
    /// Supported HTTP/1.1 Methods. https://developer.mozilla.org/en-US/docs/HTTP/Methods
    /// </summary>
    public enum HTTPMethods
    {
        /// <summary>
        /// Get is 0, the default. Order sets the values, so add new methods at the end.
        /// </summary>
        Get, Head, Post, Put, Delete, Patch
    }
}
