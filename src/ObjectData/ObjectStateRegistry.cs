/*
 * Keeps one static map from Guid to ObjectState, shared by all callers. Set adds or overwrites an
 * entry, Get returns null for an unknown id, and Reset drops every entry.
 */
using System;
using System.Collections.Generic;

namespace ObjectData
{
    public class ObjectStateRegistry
    {
		public static void Reset()
		{
			states = new Dictionary<Guid, ObjectModel.ObjectState>();
		}
		public static void Set(Guid id, object state)
		{
			// A non-null value that is not an ObjectState makes this cast throw
			// InvalidCastException, while null is stored as is.
			states[id] = (ObjectModel.ObjectState) state;
		}
		public static ObjectModel.ObjectState Get(Guid id)
		{
			ObjectModel.ObjectState state;
			states.TryGetValue(id, out state);
			return state;
		}
		public static void Remove(Guid id)
		{
			states.Remove(id);
		}

		private static Dictionary<Guid, ObjectModel.ObjectState> states = new Dictionary<Guid, ObjectModel.ObjectState>();
	}
}
