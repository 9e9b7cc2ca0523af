namespace BeProtocol
{
    /// <summary>
    /// iType of the records that LogManager sends to the log server.
    /// </summary>
    public enum MiscType
    {
        MISC_LOGINDEALY_TYPE
    }
}
