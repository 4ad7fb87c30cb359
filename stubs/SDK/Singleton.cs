// Stand-in for the plugin toolkit's SA.Common.Pattern.Singleton<T>: one lazily made instance of
// each stand-in service.
using System;
using System.Collections.Generic;

namespace SA.Common.Pattern
{
	public static class Singleton<T> where T : class, new()
	{
		public static T Instance {
			get {
				object found;
				SingletonStore.instances = SingletonStore.instances ?? new Dictionary<Type, object> ();
				if (!SingletonStore.instances.TryGetValue (typeof (T), out found)) {
					found = new T ();
					SingletonStore.instances [typeof (T)] = found;
				}
				return (T)found;
			}
		}
	}

	static class SingletonStore
	{
		internal static Dictionary<Type, object> instances;
	}
}
