// Stand-in for the game's time server: a GET of its ping URL is answered with the server's current
// time, UTC, in the header X-SBS-DATE (RFC 1123, e.g. "Fri, 18 Dec 2026 13:14:20 GMT"). WWW hands
// that request to it in process; nothing leaves the machine.
using System;
using System.Collections.Generic;

namespace TimeServer
{
	public static class Server
	{
		public const string PingUrl = "https://api.server.example/ping";

		// The response headers of a ping.
		public static Dictionary<string, string> Ping()
		{
			return new Dictionary<string, string> { { "X-SBS-DATE", DateTime.UtcNow.ToString("r") } };
		}
	}
}
