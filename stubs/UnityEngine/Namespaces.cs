// Stand-in for the Unity namespaces src imports without using anything from them (the files'
// using-lines need them to exist).
namespace UnityEngine.Serialization { internal static class NamespaceMarker { } }
namespace UnityEngine.Scripting { internal static class NamespaceMarker { } }
namespace UnityEngine.Rendering { internal static class NamespaceMarker { } }
namespace UnityEngine.PlayerLoop { internal static class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms.Impl { internal static class NamespaceMarker { } }
namespace UnityEngine.Experimental.UIElements { internal static class NamespaceMarker { } }
