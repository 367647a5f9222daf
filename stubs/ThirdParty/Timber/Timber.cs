// Stand-in for the Timber library (Timber). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace Timber
{
	internal static class NamespaceMarker
	{
	}
}
