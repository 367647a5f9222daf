// Stand-in for the Lambda library (Lambda). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace Lambda
{
	internal static class NamespaceMarker
	{
	}
}
