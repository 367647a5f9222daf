// Stand-in for the Substance libraries (Substance, .Game, .Collections, .Collections.Immutable).
// src imports these namespaces but uses none of their types, so each holds just a marker type
// that makes it exist.

namespace Substance
{
	internal static class NamespaceMarker
	{
	}
}

namespace Substance.Game
{
	internal static class NamespaceMarker
	{
	}
}

namespace Substance.Collections
{
	internal static class NamespaceMarker
	{
	}
}

namespace Substance.Collections.Immutable
{
	internal static class NamespaceMarker
	{
	}
}
