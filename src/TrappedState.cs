/*
 * Steps that a trapped objective goes through. JSON stores each step by its member name, not its
 * number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

[JsonConverter(typeof(StringEnumConverter))]
public enum TrappedState
{
	Trapped,
	SpendItem,
	Unlocking,
	Unlock,
	DialogTrapped
}
