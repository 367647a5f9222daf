// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations). src imports it but uses none of its types,
// so it holds just a marker type that makes the namespace exist.

namespace MoreMountains.NiceVibrations
{
	internal static class NamespaceMarker
	{
	}
}
