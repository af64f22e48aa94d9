namespace AUpdaterCommon.Models.Itf
{
    /// <summary>
    /// Outcome of a service request; the first value is the one an unreadable answer gets.
    /// </summary>
    public enum Status
    {
        ERROR = 0,
        OK = 1,
    }

    public enum NewVersion
    {
        NOT_AVAILABLE = 0,
        AVAILABLE = 1,
    }

    /// <summary>
    /// Body of POST {service}/api/log/saveclientlog.
    /// </summary>
    public class ClientLog
    {
    }
}
