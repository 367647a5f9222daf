// Stand-in for the small Unity NLog logger's NLog.LogLevel, Logger and static Log: a message at or
// above LoggerFactory.globalLogLevel goes to every appender; with no appender it goes nowhere.
// Warn and Error take string.Format arguments.
namespace NLog
{
	public enum LogLevel { On, Trace, Debug, Info, Warn, Error, Fatal }

	public class Logger
	{
		public delegate void LogDelegate(Logger logger, LogLevel logLevel, string message);

		public readonly string name;

		internal Logger(string name) { this.name = name; }

		public void Info(string message) { Send(LogLevel.Info, message); }
		public void Warn(string message) { Send(LogLevel.Warn, message); }

		internal void Send(LogLevel logLevel, string message)
		{
			if (logLevel >= LoggerFactory.globalLogLevel)
				LoggerFactory.Append(this, logLevel, message);
		}
	}

	public static class Log
	{
		static readonly Logger _logger = LoggerFactory.GetLogger("Log");

		public static void Debug(string message) { _logger.Send(LogLevel.Debug, message); }
		public static void Info(string message) { _logger.Send(LogLevel.Info, message); }
		public static void Warn(string message, params object[] args) { _logger.Send(LogLevel.Warn, Format(message, args)); }
		public static void Error(string message, params object[] args) { _logger.Send(LogLevel.Error, Format(message, args)); }

		static string Format(string message, object[] args) { return args.Length > 0 ? string.Format(message, args) : message; }
	}
}
