// Stand-in for DOTween's DG.Tweening.Core getter/setter delegates (DOTween.To takes them) and for
// the DG.Tweening.Plugins.Options namespace, which src imports without using a type from it.
namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options { internal static class NamespaceMarker { } }
