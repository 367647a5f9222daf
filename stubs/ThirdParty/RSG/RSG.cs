// Stand-in for RSG promises (RSG). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace RSG
{
	internal static class NamespaceMarker
	{
	}
}
