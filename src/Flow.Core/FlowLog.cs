/*
 * Writes each Flow log message to the System.Diagnostics trace listeners as one line made of the
 * severity, the source and the message.
 */
namespace Flow.Core
{
    using System.Diagnostics;

    public enum Severity
    {
        Info
    }

    /// <summary>
    /// Log of the Flow components
    /// </summary>
    public static class FlowLog
    {
        public static void Log(string source, Severity severity, string message)
        {
            // Example: Log("App", Severity.Info, "started") writes "Info App: started", because
            // the enum value prints by its name.
            Trace.WriteLine(string.Format("{0} {1}: {2}", severity, source, message));
        }
    }
}
