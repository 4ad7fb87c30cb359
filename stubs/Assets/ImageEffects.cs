// Renderer stand-in for the standard assets' image effects: the base keeps a material, and
// RenderDistortion sets the angle, centre and radius on it before Graphics.Blit. Nothing draws.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ImageEffectBase : MonoBehaviour
	{
		Material effectMaterial;

		protected Material material {
			get {
				if (!effectMaterial) {
					effectMaterial = new Material ();
				}
				return effectMaterial;
			}
		}
	}

	public static class ImageEffects
	{
		public static void RenderDistortion (Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
		{
			material.SetFloat ("_Angle", angle);
			material.SetFloat ("_CenterX", center.x);
			material.SetFloat ("_CenterY", center.y);
			material.SetFloat ("_RadiusX", radius.x);
			material.SetFloat ("_RadiusY", radius.y);
			Graphics.Blit (source, destination, material);
		}
	}
}
