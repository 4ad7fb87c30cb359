// Stand-in for Unity's assets and plain components (textures, sprites, text assets, GUI
// textures, animators, audio, camera, canvas, Resources): they hold their values, nothing draws
// or plays.
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Sprite : Object
	{
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite ();
		}
	}

	public class TextAsset : Object
	{
		public TextAsset (string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Animator : Behaviour
	{
		public void SetInteger (string name, int value)
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return (Camera)Object.FindObjectOfType (typeof (Camera)); } }
	}

	public class Canvas : Behaviour
	{
	}

	public static class Resources
	{
		/// <summary>Finds src/Resources/path.* copied beside the program; a prefab is a blank GameObject.</summary>
		public static Object Load (string path)
		{
			string folder = Path.Combine (System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			if (!Directory.Exists (folder) || !Directory.EnumerateFiles (folder, Path.GetFileName (path) + ".*").Any ()) {
				return null;
			}
			GameObject prefab = new GameObject (Path.GetFileName (path));
			EngineHost.objects.Remove (prefab);
			return prefab;
		}
	}
}
