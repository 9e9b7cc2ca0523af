namespace BestHTTP.Forms
{
    /// <summary>
    /// Implicit values run 0 to 3. Automatic is 0, so an unset usage leaves the choice between
    /// UrlEncoded and Multipart to SetForm().
    /// </summary>
    public enum HTTPFormUsage
    {
        /// <summary>
        /// SetForm() methods select the form’s usage based on the character occurences of the form's field values(UnicodeOnly- > UrlEncoded, BinaryData -> Multipart)
        /// </summary>
        Automatic,

        /// <summary>
        /// Data transferred using the "application/x-www-form-urlencoded" type.
        /// </summary>
        UrlEncoded,

        /// <summary>
        /// Data transferred using the "multipart/form-data" type.
        /// </summary>
        Multipart,

        /// <summary>
        /// Special form for the old Unity engine. Data transferred using an user entered type. e.g. "application/x-www-form-urlencoded", "multipart/form-data"
        /// </summary>
        Unity
    }
}
