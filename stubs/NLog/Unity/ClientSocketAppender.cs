// Stand-in for the small Unity NLog logger's NLog.Unity.ClientSocketAppender: a component that sends
// each log message as a line over TCP. It connects where the NLOG_SOCKET environment variable
// points (host:port); without it, or when the connection fails or drops, the messages are not sent.
using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

namespace NLog.Unity
{
	public class ClientSocketAppender : MonoBehaviour
	{
		TcpClient _client;
		StreamWriter _writer;

		void Start()
		{
			var setting = Environment.GetEnvironmentVariable("NLOG_SOCKET");
			if (string.IsNullOrEmpty(setting))
				return;
			var colon = setting.LastIndexOf(':');
			try
			{
				_client = new TcpClient();
				_client.Connect(setting.Substring(0, colon).Trim('[', ']'), int.Parse(setting.Substring(colon + 1)));
				_writer = new StreamWriter(_client.GetStream()) { AutoFlush = true };
				LoggerFactory.AddAppender(Send);
			}
			catch (Exception e) when (e is SocketException || e is ArgumentOutOfRangeException || e is FormatException)
			{
				UnityEngine.Debug.LogWarning("ClientSocketAppender could not connect to " + setting + ": " + e.Message);
				Close();
			}
		}

		void Send(Logger logger, LogLevel logLevel, string message)
		{
			try
			{
				_writer.WriteLine("[" + logLevel.ToString().ToUpperInvariant() + "] " + logger.name + ": " + message);
			}
			catch (IOException)
			{
				Close();
			}
		}

		void OnDestroy() { Close(); }

		void Close()
		{
			LoggerFactory.RemoveAppender(Send);
			_writer?.Dispose();
			_client?.Dispose();
			_writer = null;
			_client = null;
		}
	}
}
