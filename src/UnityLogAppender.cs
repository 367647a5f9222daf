/*
 * Forwards NLog messages to the error-analytics Log at a matching severity. Both methods ignore
 * the logger argument.
 */
using NLog;
using Alsanor.Services.ErrorAnalytics;
using Log = Alsanor.Services.ErrorAnalytics.Log;

public static class UnityLogAppender
{
	public static void LogAll(Logger logger, LogLevel logLevel, string message)
	{
		switch (logLevel)
		{
		// Trace, Debug and Info all go to Log.Debug. Unlisted levels fall to Debug too.
		case LogLevel.Trace:
		case LogLevel.Debug:
		case LogLevel.Info:
			Log.Debug(message);
			break;
		case LogLevel.Warn:
			Log.Warning(message);
			break;
		case LogLevel.Error:
		case LogLevel.Fatal:
			Log.Error(message);
			break;
		default:
			Log.Debug(message);
			break;
		}
	}

	public static void LogErrorsAndWarningsOnly(Logger logger, LogLevel logLevel, string message)
	{
		// There is no default branch, so levels below Warn are dropped.
		switch (logLevel)
		{
		case LogLevel.Warn:
			Log.Warning(message);
			break;
		case LogLevel.Error:
		case LogLevel.Fatal:
			Log.Error(message);
			break;
		}
	}
}
