/*
 * Severity of a log report: plain message, warning or error.
 */
namespace TELTATRO.CoreKit
{
    public enum LogMessageType
    {
        Message,
        Warning,
        Error
    }
}
