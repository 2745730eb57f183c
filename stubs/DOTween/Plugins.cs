// Stand-in for DOTween's plugin namespaces. src/DG/Tweening/DOTweenAnimationExtensions.cs imports
// DG.Tweening.Plugins.Core and DG.Tweening.Plugins.Options but uses nothing from them; a namespace
// only exists for the compiler once it holds a type, so each holds one empty marker.
namespace DG.Tweening.Plugins.Core
{
	public static class CoreMarker { }
}

namespace DG.Tweening.Plugins.Options
{
	public static class OptionsMarker { }
}
