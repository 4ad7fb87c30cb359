/*
 * Camera image effect that makes the same distortion call as Twirl. It has a larger default radius
 * of 0.4, and the inspector puts no limit on angle.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Displacement/Vortex")]
    public class Vortex : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.4F, 0.4F);

        public float angle = 50;

        public Vector2 center = new Vector2(0.5f, 0.5f);

        // Called by the camera to apply the image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
        }
    }
}
