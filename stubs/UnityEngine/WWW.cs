// Stand-in for Unity's WWW: where WWW_ROOT names a folder, scheme://host/path is read from
// WWW_ROOT/host/path (that folder stands in for the game's web servers); else it is fetched
// over HTTP. A failed fetch sets error.
using System;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		byte[] bytes;

		public WWW (string url)
		{
			try {
				Uri uri = new Uri (url);
				string root = Environment.GetEnvironmentVariable ("WWW_ROOT");
				if (root != null) {
					bytes = File.ReadAllBytes (Path.Combine (root, uri.Host, uri.AbsolutePath.TrimStart ('/')));
				} else {
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) }) {
						bytes = client.GetByteArrayAsync (uri).GetAwaiter ().GetResult ();
					}
				}
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public string error { get; private set; }

		public string text { get { return bytes == null ? string.Empty : System.Text.Encoding.UTF8.GetString (bytes); } }

		public Texture2D texture { get { return bytes == null ? null : new Texture2D (8, 8); } }
	}
}
