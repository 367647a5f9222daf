// Stand-in for the UMM world-wheel library (UMM.WorldMap.WorldWheel). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace UMM.WorldMap.WorldWheel
{
	internal static class NamespaceMarker
	{
	}
}
