// Stand-in for the maker SDK namespaces that src imports but takes nothing from (Alsanor.Unity,
// .Unity.RuntimeTypes, .UIAutomation.PuzzleEngine, .Coroutines, .UnityFramework,
// .UnityFramework.Storage, .Storage, .MissionSystem, .Foundation.Assets, .Services.Configs,
// .DeviceInfo): each holds just a marker type that makes the namespace exist (the markers in
// Alsanor.Unity.RuntimeTypes and Alsanor.UnityFramework.Storage also make Alsanor.Unity and
// Alsanor.UnityFramework exist).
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

namespace Alsanor.UnityFramework.Storage
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.Storage
{
	internal static class NamespaceMarker
	{
	}
}

namespace Alsanor.MissionSystem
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
