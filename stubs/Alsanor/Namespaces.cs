// Stand-in for the maker SDK namespaces that src imports but takes nothing from (Alsanor.Unity,
// .Unity.RuntimeTypes, .UIAutomation.PuzzleEngine, .Coroutines, .UnityFramework,
// .Foundation.Assets, .Services.Configs, .DeviceInfo): each holds just a marker type that makes
// the namespace exist (the marker in Alsanor.Unity.RuntimeTypes also makes Alsanor.Unity exist).
namespace Alsanor.Unity.RuntimeTypes
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.UIAutomation.PuzzleEngine
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Coroutines
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.UnityFramework
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Foundation.Assets
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Services.Configs
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.DeviceInfo
{
	internal static class NamespaceMarker
	{
	}
}
