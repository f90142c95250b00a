/*
 * Adapts MetroLog to Caliburn.Micro's logging interface. Info and warnings are forwarded as they
 * are, and every error is logged at fatal level with a fixed message.
 */
using System;
using Caliburn.Micro;
using MetroLog;

namespace JalviNex.Win.Internals
{
  internal sealed class CaliburnLogger : ILog
  {
    private readonly ILogger BackingLogger;

    public CaliburnLogger(ILogger backingLogger)
    {
      BackingLogger = backingLogger;
    }

    public void Error(Exception exception)
      { BackingLogger.Fatal("Fatal error occurred.", exception); }

    public void Info(string format, params object[] args)
      { BackingLogger.Info(format, args); }

    public void Warn(string format, params object[] args)
      { BackingLogger.Warn(format, args); }
  }
}
