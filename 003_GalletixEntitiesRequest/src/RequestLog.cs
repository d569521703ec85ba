/*
 * Holds a log message, a short log type code and a creation time.
 */
namespace Welmetro.Entities.Request;

public class RequestLog
{
    public string Message { get; set; }
    public short TypeLog { get; set; }
    public DateTime CreationTime { get; set; }
}
