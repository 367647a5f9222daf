// Stand-in for JsonFx (JsonFx.Json). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace JsonFx.Json
{
	internal static class NamespaceMarker
	{
	}
}
