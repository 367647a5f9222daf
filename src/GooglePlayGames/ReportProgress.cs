/*
 * Signature for reporting progress on an id as a double, with a callback that receives a bool.
 */
using System;
namespace GooglePlayGames {
	internal delegate void ReportProgress (string id, double progress, Action<bool> callback);
}
