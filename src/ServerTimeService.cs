/*
 * Keeps an approximate server time in the meta pool. Once per second of unscaled time, it advances
 * a known value by the elapsed seconds. It drops the value when the network is unreachable or the
 * app pauses, and starts a fetch when none is held. The fetch reads a date response header and
 * stores it as UTC.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Linq;

public class ServerTimeService : MonoBehaviour {

	const string url = "https://api.server.example/ping";
	const string DATE = "X-SBS-DATE";

	float deltaTime;

	bool pingIsRunning;
	bool networkReachable;

    
	Entitas.Pool metaPool;

    IEnumerator GetServerTime() 
	{
		// Prevents overlapping requests when Update starts another fetch before this one finishes.
		if (pingIsRunning) {
			yield break;
		}

		pingIsRunning = true;

        WWW  www = new WWW(url);

		while(!www.isDone) {
			yield return null;
		}

		if(!www.responseHeaders.Any()) 
		{
			www.Dispose();
			pingIsRunning = false;
			yield break;
		}

		string rfc822Timestamp;
		www.responseHeaders.TryGetValue(DATE, out rfc822Timestamp);

		www.Dispose();

		DateTime time;
		// If the header is missing or cannot be parsed, nothing is stored, so the next tick tries
		// again.
		if (!DateTime.TryParse(rfc822Timestamp, out time)) {
			pingIsRunning = false;
			yield break;
		}
		time = time.ToUniversalTime();

		metaPool.SetServerTime(time);

		pingIsRunning = false;
    }

	void OnApplicationPause(bool paused) {
		if(paused && metaPool != null && metaPool.hasServerTime) {
			metaPool.RemoveServerTime();
		}
	}

	void Update ()
	{
		metaPool = metaPool ?? Pools.meta;
		if(metaPool == null) return;

		deltaTime += Time.unscaledDeltaTime;

		// The accumulated amount is added exactly: ticks summing to 1.02 s add 1.02 s, not 1 s.
		if (deltaTime >= 1.0f) {

			networkReachable = Application.internetReachability != NetworkReachability.NotReachable;

			if(metaPool.hasServerTime)
			{
				if(networkReachable)
				{
					metaPool.ReplaceServerTime(metaPool.serverTime.time.AddSeconds(deltaTime));
				}
				else
				{
					metaPool.RemoveServerTime();
				}
			}
			else
			{
				if(networkReachable)
					StartCoroutine(GetServerTime ());
			}

			deltaTime = 0.0f;
		}
	}
}
