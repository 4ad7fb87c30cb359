// Stand-in for the analytics plugins (SA.Analytics.Google, SA.Analytics.Firebase): each hit is
// logged as [analytics] instead of being sent.
using UnityEngine;

namespace SA.Analytics.Google
{
	public enum HitType
	{
		PAGEVIEW
	}

	public class Client
	{
		string hit;

		public void CreateHit (HitType type)
		{
			hit = type.ToString ();
		}

		public void SetDocumentHostName (string name)
		{
			hit += " host=" + name;
		}

		public void SetDocumentPath (string path)
		{
			hit += " path=" + path;
		}

		public void SetDocumentTitle (string title)
		{
			hit += " title=" + title;
		}

		public void Send ()
		{
			EngineHost.Print ("analytics", hit);
		}

		public void SendSocialHit (string action, string network, string target)
		{
			EngineHost.Print ("analytics", "social " + action + " " + network + " " + target);
		}

		/// <summary>
		/// nonInteraction is ignored here, whereas the Google Analytics client sends it with the
		/// hit.
		/// </summary>
		public void SendEventHit (string category, string action, string label, int value, bool nonInteraction)
		{
			EngineHost.Print ("analytics", "event " + category + " " + action + " " + label + " " + value);
		}

		public void SendScreenHit (string screen)
		{
			EngineHost.Print ("analytics", "screen " + screen);
		}
	}

	public static class Manager
	{
		public static Client Client { get; private set; }

		public static void StartTracking ()
		{
			Client = new Client ();
			EngineHost.Print ("analytics", "tracking started");
		}
	}
}

namespace SA.Analytics.Firebase
{
	public static class Analytics
	{
		public static void Init ()
		{
			EngineHost.Print ("analytics", "Firebase started");
		}
	}
}
