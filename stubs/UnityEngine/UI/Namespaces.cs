// Stand-in for Unity's UnityEngine.Assertions and the UnityEngine.UI.Extensions package: src only
// imports these namespaces and uses none of their types, so each holds just a marker type that
// makes the namespace exist.
namespace UnityEngine.Assertions
{
	internal static class NamespaceMarker
	{
	}
}

namespace UnityEngine.UI.Extensions
{
	internal static class NamespaceMarker
	{
	}
}
