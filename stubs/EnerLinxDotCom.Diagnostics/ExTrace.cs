// Stand-in for the trace library's ExTrace (EnerLinxDotCom.Diagnostics): writes through
// System.Diagnostics.Trace, so the host program chooses the listeners.
using System;
using System.Diagnostics;

namespace EnerLinxDotCom.Diagnostics
{
  /// <summary>
  /// Conditional trace output.
  /// </summary>
  public static class ExTrace
  {
    /// <summary>
    /// Writes the message with a time preamble when the condition holds.
    /// </summary>
    public static void WriteLineIf(bool condition, string message)
    {
      Trace.WriteLineIf(condition, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {message}");
    }

    /// <summary>
    /// Writes the message as it is when the condition holds.
    /// </summary>
    public static void WriteLineNoPreambleIf(bool condition, string message)
    {
      Trace.WriteLineIf(condition, message);
    }
  }
}
