// Stand-in for Standard Assets' camera image effect (a renderer): it keeps the aberration value
// that UnderDrugs sets; nothing is drawn.
namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
    {
        public float chromaticAberration;
    }
}
