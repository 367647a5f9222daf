// Stand-in for the small Unity NLog logger's NLog.LoggerFactory: one logger per name, the global
// level, and the appenders that receive every message that passes the level.
using System.Collections.Generic;

namespace NLog
{
	public static class LoggerFactory
	{
		static readonly Dictionary<string, Logger> _loggers = new Dictionary<string, Logger>();
		static Logger.LogDelegate _appenders;

		public static LogLevel globalLogLevel { get; set; }

		public static Logger GetLogger(string name)
		{
			Logger logger;
			if (!_loggers.TryGetValue(name, out logger))
				_loggers[name] = logger = new Logger(name);
			return logger;
		}

		public static void AddAppender(Logger.LogDelegate appender) { _appenders += appender; }

		public static void RemoveAppender(Logger.LogDelegate appender) { _appenders -= appender; }

		internal static void Append(Logger logger, LogLevel logLevel, string message)
		{
			_appenders?.Invoke(logger, logLevel, message);
		}
	}
}
