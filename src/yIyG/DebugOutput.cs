using dLvA;

namespace yIyG
{
  /// <summary>
  /// Provides switches for debug output.
  /// </summary>
  /// 
  public abstract class DebugOutput
  {
    /// <summary>
    /// Is printing enabled?
    /// </summary>
    /// 
    private static readonly bool printEnabled;

    /// <summary>
    /// Is stack trace printing enabled?
    /// </summary>
    /// 
    private static readonly bool stackTraceEnabled;

    /// <summary>
    /// Both switches are readonly and set to false here, so they stay false for the life of the
    /// process.
    /// </summary>
    static DebugOutput()
    {
      DLvO.MTTr();
      printEnabled = false;
      stackTraceEnabled = false;
    }

    /// <summary>
    /// Checks for active print utility.
    /// </summary>
    /// 
    /// <returns>True if the print utility is available for use.</returns>
    /// 
    public static bool IsPrintEnabled => printEnabled;

    /// <summary>
    /// Prints what is dispensed.
    /// </summary>
    /// 
    /// <param name="format">Format the prints with this string format.</param>
    /// <param name="args">The format arguments.</param>
    /// 
    public static void Print(object format, params object[] args)
    {
      // Reads the switch and does nothing else; no format or argument is used.
      _ = IsPrintEnabled;
    }

    /// <summary>
    /// Echoes a message when printing is enabled.
    /// </summary>
    /// 
    /// <param name="message">What to print.</param>
    /// <param name="args">Context parameters.</param>
    /// 
    public static void Echo(object message, params object[] args)
    {
      if (IsPrintEnabled)
      {
        // Even with printing enabled, only the stack trace switch is read; no output is produced.
        _ = IsStackTraceEnabled;
      }
    }

    /// <summary>
    /// Is stack trace printing enabled?
    /// </summary>
    /// 
    /// <returns>True if stack traces are printed.</returns>
    /// 
    public static bool IsStackTraceEnabled => stackTraceEnabled;
  }
}
