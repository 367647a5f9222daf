/*
 * Score events gather on one pool-level component for this update.
 */
using System;
using Entitas;
using Entitas.CodeGenerator;

[Core, Entitas.CodeGenerator.SingleEntity]
public class ScoreEventsComponent : IComponent {
	public ScoreEvent[] events;
}

public static class ScoreEventsComponentExtensions {
	/// <summary>
	/// Each call builds a fresh array one element longer and replaces the component with it. On the
	/// first call, an empty array is set before appending.
	/// </summary>
	public static void AddScoreEvent (this Pool pool, ScoreEvent scoreEvent) {
		if (!pool.hasScoreEvents) {
			pool.SetScoreEvents (new ScoreEvent[0]);
		}
		var oldArr = pool.scoreEvents.events;
		var arr = new ScoreEvent[oldArr.Length + 1];
		Array.Copy (oldArr, arr, oldArr.Length);
		arr [oldArr.Length] = scoreEvent;
		pool.ReplaceScoreEvents (arr);
	}
}

/// <summary>
/// A value type for one scoring occurrence, with an event type and a unit count.
/// </summary>
public class ScoreEvent {
	public readonly ScoreEventType type;
	public readonly int numUnits;

	public ScoreEvent (ScoreEventType type, int numUnits) {
		this.type = type;
		this.numUnits = numUnits;
	}

	public override string ToString () {
		return String.Format ("[ScoreEvent: type={0}, units={1}]", type, numUnits);
	}

	/// <summary>
	/// Two events are equal when their exact runtime types match and both fields are equal, so a
	/// subclass instance never equals a ScoreEvent.
	/// </summary>
	public override bool Equals (object obj) {
		if (ReferenceEquals (null, obj)) {
			return false;
		}
		if (ReferenceEquals (this, obj)) {
			return true;
		}
		if (obj.GetType () != typeof(ScoreEvent)) {
			return false;
		}
		var other = (ScoreEvent)obj;
		return type == other.type && numUnits == other.numUnits;
	}

	public override int GetHashCode () {
		// XOR of the two field hashes matches the two fields compared in Equals.
		return type.GetHashCode () ^ numUnits.GetHashCode ();
	}
}
