// Renderer stand-in for Unity's Material, RenderTexture and Graphics.Blit: materials keep the
// values set on them and Blit keeps the last material it was given; nothing draws.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		public float GetFloat (string name)
		{
			float value;
			return floats.TryGetValue (name, out value) ? value : 0;
		}
	}

	public class RenderTexture : Texture
	{
	}

	public static class Graphics
	{
		/// <summary>The material of the last Blit.</summary>
		public static Material lastMaterial;

		public static void Blit (RenderTexture source, RenderTexture dest, Material mat)
		{
			lastMaterial = mat;
		}
	}
}
