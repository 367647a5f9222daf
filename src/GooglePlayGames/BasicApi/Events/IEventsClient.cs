/*
 * Client for game events. It fetches all events or a single one, with the data source choosing
 * between cache and network, and it increments an event by a step count that, being unsigned,
 * cannot be negative.
 */
using System;
using System.Collections.Generic;
namespace GooglePlayGames.BasicApi.Events {
	public interface IEventsClient {
		void FetchAllEvents (DataSource source, Action<ResponseStatus, List<IEvent>> callback);
		void FetchEvent (DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);
		void IncrementEvent (string eventId, uint stepsToIncrement);
	}
}
