using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>
	/// Runs in edit mode too, so the tint also shows in the Scene and Game views without entering
	/// Play.
	/// </summary>
	[ExecuteInEditMode]
	[AddComponentMenu("Image Effects/Color Adjustments/Sepia Tone")]
	public class SepiaTone : ImageEffectBase
	{
		// Called by camera to apply image effect
		void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			Graphics.Blit (source, destination, material);
		}
	}
}
