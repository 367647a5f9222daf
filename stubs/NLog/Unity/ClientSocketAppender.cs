// Stand-in for the small Unity NLog logger's NLog.Unity.ClientSocketAppender: a component that sends
// each log message as a line over TCP. It connects only where the NLOG_SOCKET environment variable
// points (host:port on this machine: localhost or a loopback address); without it, or when the
// connection fails or drops, the messages are not sent.
using System;
using System.IO;
using System.Net;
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
			var host = colon > 0 ? setting.Substring(0, colon).Trim('[', ']') : "";
			IPAddress address;
			int port;
			if (host == "localhost")
				address = IPAddress.Loopback;
			else if (!IPAddress.TryParse(host, out address) || !IPAddress.IsLoopback(address))
				address = null;
			if (address == null || !int.TryParse(setting.Substring(colon + 1), out port))
			{
				UnityEngine.Debug.LogWarning("NLOG_SOCKET must be host:port on this machine, not " + setting);
				return;
			}
			try
			{
				_client = new TcpClient(address.AddressFamily);
				_client.Connect(address, port);
				_writer = new StreamWriter(_client.GetStream()) { AutoFlush = true };
				LoggerFactory.AddAppender(Send);
			}
			catch (Exception e) when (e is SocketException || e is ArgumentOutOfRangeException)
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
