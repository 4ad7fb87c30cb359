// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events) and UnityEngine.SceneManagement:
// the components keep their values; a Button's onClick runs its listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			listeners.Add (call);
		}

		public void RemoveAllListeners ()
		{
			listeners.Clear ();
		}

		public void Invoke ()
		{
			foreach (UnityAction call in listeners.ToArray ()) {
				EngineHost.Guard (() => call ());
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class RawImage : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
		public bool interactable = true;

		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		internal override void Cloned ()
		{
			onClick = new ButtonClickedEvent ();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// This has no members here, unlike Unity's SceneManager, which loads and queries scenes.
	/// </summary>
	public static class SceneManager
	{
	}
}
