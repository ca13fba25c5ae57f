namespace Telbeno.Lmo.Diagnostics
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Writes the errors of the add-in to the trace.
    /// </summary>
    public static class AddInTrace
    {
        /// <summary>
        /// Writes an exception to the trace.
        /// </summary>
        /// <param name="exception">exception</param>
        public static void WriteException(Exception exception)
        {
            Trace.TraceError(Convert.ToString(exception));
        }
    }
}
