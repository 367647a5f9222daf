// Stand-in for I2 Localization (I2.Loc). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace I2.Loc
{
	internal static class NamespaceMarker
	{
	}
}
