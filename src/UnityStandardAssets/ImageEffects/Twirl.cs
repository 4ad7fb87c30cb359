/*
 * Camera image effect that twirls the picture. Each rendered frame passes the inherited material,
 * with angle, center and radius, to the shared distortion routine; the inspector limits angle to 0
 * to 360.
 */
using System;

using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [AddComponentMenu("Image Effects/Displacement/Twirl")]
    public class Twirl : ImageEffectBase
    {
        public Vector2 radius = new Vector2(0.3F, 0.3F);

        [Range(0, 360)]
        public float angle = 50;

        public Vector2 center = new Vector2(0.5f, 0.5f);

        // Called by the camera to apply the image effect
        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            ImageEffects.RenderDistortion(material, source, destination, angle, center, radius);
        }
    }
}
