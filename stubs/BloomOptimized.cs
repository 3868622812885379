// Stand-in for the Standard Assets' BloomOptimized image effect (a renderer effect, not rebuilt): a plain component.
namespace UnityStandardAssets.ImageEffects
{
	public class BloomOptimized : UnityEngine.MonoBehaviour { }
}
