// Stand-in for Unity's Instantiate: a deep copy of a GameObject with its components and
// children, in which references that pointed inside the original point at the copy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone (Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			bool was = EngineHost.BeginClone ();
			GameObject copy = Copy (source, null, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = source.transform.position;
			foreach (Object o in map.Values) {
				if (o is Component && !(o is Transform)) {
					Repoint (o, map);
				}
			}
			EngineHost.EndClone (was);
			return map [original];
		}

		static GameObject Copy (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.active = source.active;
			map [source] = copy;
			map [source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.localEulerAngles = source.transform.localEulerAngles;
			((RectTransform)copy.transform).sizeDelta = ((RectTransform)source.transform).sizeDelta;
			if (parent != null) {
				copy.transform.parentTransform = parent;
				parent.children.Add (copy.transform);
			}
			foreach (Component c in source.components) {
				if (c is Transform) {
					continue;
				}
				// Every field is copied shallowly, whereas Unity's Instantiate copies only
				// serialized fields and gives serialized lists and arrays their own copies; here a
				// List stays shared with the original.
				Component twin = (Component)typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (c, null);
				twin.gameObject = copy;
				MonoBehaviour mb = twin as MonoBehaviour;
				if (mb != null) {
					mb.awoken = mb.started = false;
				}
				twin.Cloned ();
				copy.components.Add (twin);
				map [c] = twin;
				EngineHost.Added (twin);
			}
			foreach (Transform child in source.transform.children) {
				Copy (child.gameObject, copy.transform, map);
			}
			return copy;
		}

		static void Repoint (Object target, Dictionary<Object, Object> map)
		{
			for (Type t = target.GetType (); t != typeof (Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue (target);
					Object o = value as Object;
					Array array = value as Array;
					if (o != null && map.ContainsKey (o)) {
						f.SetValue (target, map [o]);
					} else if (array != null && typeof (Object).IsAssignableFrom (f.FieldType.GetElementType ())) {
						Array copy = (Array)array.Clone ();
						for (int i = 0; i < copy.Length; i++) {
							Object item = copy.GetValue (i) as Object;
							if (item != null && map.ContainsKey (item)) {
								copy.SetValue (map [item], i);
							}
						}
						f.SetValue (target, copy);
					}
				}
			}
		}
	}
}
