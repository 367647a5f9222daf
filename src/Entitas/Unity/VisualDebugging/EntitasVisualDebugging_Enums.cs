/*
 * AvgResetInterval values range from 1 (Always) to int.MaxValue (Never). SystemInterfaceFlags are
 * powers of two from 2 to 32, so they combine with bitwise OR; for example, 4 | 8 = 12 marks both
 * execute and cleanup.
 */
namespace Entitas.Unity.VisualDebugging {
	public enum AvgResetInterval : int {
		Always = 1,
		VeryFast = 30,
		Fast = 60,
		Normal = 120,
		Slow = 300,
		Never = 2147483647,
	}
	[System.FlagsAttribute]
	public enum SystemInterfaceFlags : int {
		None = 0,
		IInitializeSystem = 2,
		IExecuteSystem = 4,
		ICleanupSystem = 8,
		ITearDownSystem = 16,
		IReactiveSystem = 32,
	}
}
