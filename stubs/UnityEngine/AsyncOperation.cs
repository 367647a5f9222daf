// Stand-in for Unity's UnityEngine.AsyncOperation: a scene load that finishes on a later frame; a
// coroutine that yields it waits until it is done.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
