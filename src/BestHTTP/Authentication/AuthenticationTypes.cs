namespace BestHTTP.Authentication
{
    /// <summary>
    /// List of Authentication mechanisms that the plugin supports.
    /// </summary>
    public enum AuthenticationTypes
    {
        /// <summary>
        /// Unknown or not yet checked Authentication mechanism. To determine if multiple authentication options are available, the 'WWW-Authenticate' header have to be checked for each authentication mechanism
        /// </summary>
        Unknown,

        /// <summary>
        /// Basic HTTP authentication.
        /// </summary>
        Basic,

        /// <summary>
        /// Digest HTTP Authentication.
        /// </summary>
        Digest
    }
}
