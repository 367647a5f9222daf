// Stand-in for the Fabric audio engine (Fabric). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace Fabric
{
	internal static class NamespaceMarker
	{
	}
}
