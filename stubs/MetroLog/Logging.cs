// Stand-in for MetroLog: only the members this program calls. Loggers send each entry to the
// targets of their configuration whose level range holds the entry's level.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MetroLog.Layouts;
using MetroLog.Targets;

namespace MetroLog
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }

    public sealed class LogEventInfo
    {
        private static long LastSequenceId;

        public long SequenceId { get; } = Interlocked.Increment(ref LastSequenceId);
        public DateTimeOffset TimeStamp { get; } = DateTimeOffset.Now;
        public LogLevel Level { get; set; }
        public string Logger { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }

    public sealed class LoggingConfiguration
    {
        private readonly List<Tuple<LogLevel, LogLevel, Target>> Targets = new List<Tuple<LogLevel, LogLevel, Target>>();

        public void AddTarget(LogLevel min, LogLevel max, Target target)
        {
            Targets.Add(Tuple.Create(min, max, target));
        }

        internal bool IsEnabled(LogLevel level)
        {
            return Targets.Any(t => t.Item1 <= level && level <= t.Item2);
        }

        internal void Write(LogEventInfo info)
        {
            foreach (var target in Targets.Where(t => t.Item1 <= info.Level && info.Level <= t.Item2))
                target.Item3.Write(info);
        }
    }

    public interface ILogger
    {
        bool IsDebugEnabled { get; }
        void Trace(string message, params object[] args);
        void Debug(string message, params object[] args);
        void Info(string message, params object[] args);
        void Warn(string message, params object[] args);
        void Warn(string message, Exception ex);
        void Fatal(string message, Exception ex);
    }

    public interface ILogManager
    {
        ILogger GetLogger(string name, LoggingConfiguration config = null);
    }

    public static class LogManagerFactory
    {
        /// <summary>
        /// Starts with no targets in this stub, so every level is disabled, IsDebugEnabled is false
        /// and nothing is written until a target is added; MetroLog's own default configuration
        /// includes a target that writes to the debugger output.
        /// </summary>
        public static LoggingConfiguration DefaultConfiguration { get; set; } = new LoggingConfiguration();

        public static ILogManager DefaultLogManager { get; } = new LogManager();

        private sealed class LogManager : ILogManager
        {
            public ILogger GetLogger(string name, LoggingConfiguration config = null)
            {
                // A new logger is made on every call here; MetroLog's log manager keeps one logger
                // per name and hands that same logger back.
                return new Logger(name, config);
            }
        }
    }

    /// <summary>
    /// Without a configuration of its own, a logger writes through the default configuration of
    /// the moment.
    /// </summary>
    internal sealed class Logger : ILogger
    {
        private readonly string Name;
        private readonly LoggingConfiguration Config;

        public Logger(string name, LoggingConfiguration config)
        {
            Name = name;
            Config = config;
        }

        private LoggingConfiguration Configuration => Config ?? LogManagerFactory.DefaultConfiguration;

        public bool IsDebugEnabled => Configuration.IsEnabled(LogLevel.Debug);

        private void Log(LogLevel level, string message, Exception ex, object[] args)
        {
            if (!Configuration.IsEnabled(level))
                return;
            Configuration.Write(new LogEventInfo
            {
                Level = level,
                Logger = Name,
                Message = args != null && args.Length > 0 ? string.Format(message, args) : message,
                Exception = ex
            });
        }

        public void Trace(string message, params object[] args) => Log(LogLevel.Trace, message, null, args);
        public void Debug(string message, params object[] args) => Log(LogLevel.Debug, message, null, args);
        public void Info(string message, params object[] args) => Log(LogLevel.Info, message, null, args);
        public void Warn(string message, params object[] args) => Log(LogLevel.Warn, message, null, args);
        public void Warn(string message, Exception ex) => Log(LogLevel.Warn, message, ex, null);
        public void Fatal(string message, Exception ex) => Log(LogLevel.Fatal, message, ex, null);
    }
}

namespace MetroLog.Layouts
{
    public abstract class Layout
    {
        public abstract string GetFormattedString(LogEventInfo info);
    }

    /// <summary>
    /// One line an entry: sequence, time, level, logger, message and any exception.
    /// </summary>
    public sealed class LoggerLayout : Layout
    {
        public override string GetFormattedString(LogEventInfo info)
        {
            var line = string.Join("|", info.SequenceId, info.TimeStamp.ToString("o"), info.Level.ToString().ToUpperInvariant(), info.Logger, info.Message);
            return info.Exception == null ? line : line + " --> " + info.Exception;
        }
    }
}

namespace MetroLog.Targets
{
    public abstract class Target
    {
        protected readonly Layout Layout;

        protected Target(Layout layout)
        {
            Layout = layout;
        }

        internal protected abstract void Write(LogEventInfo info);
    }

    /// <summary>
    /// Appends each entry as a line to the day's file in the MetroLogs folder beside the program.
    /// </summary>
    public sealed class StreamingFileTarget : Target
    {
        private readonly object Lock = new object();

        public StreamingFileTarget(Layout layout) : base(layout) { }

        internal protected override void Write(LogEventInfo info)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "MetroLogs");
            lock (Lock)
            {
                Directory.CreateDirectory(folder);
                File.AppendAllText(Path.Combine(folder, "Log - " + info.TimeStamp.ToString("yyyyMMdd") + ".log"),
                    Layout.GetFormattedString(info) + Environment.NewLine);
            }
        }
    }
}
