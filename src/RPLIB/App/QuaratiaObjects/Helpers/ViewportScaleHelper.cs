using System;
using System.Collections.Generic;

namespace RPLIB.App.QuaratiaObjects.Helpers
{
	/// <summary>
	/// Static class to help manage ViewportScales
	/// </summary>
	public class ViewportScaleHelper
	{
		#region Member Instance Variables
		/// <summary>
		/// Dictionary that holds active ViewportScales keyed by Feedback ID
		/// </summary>
		private static Dictionary<Guid, ViewportScale> viewportScales = new Dictionary<Guid, ViewportScale>();
		#endregion

		/// <summary>
		/// Create placeholder objects in OnSimulationStarted
		/// </summary>
		public static void Initialize()
		{
			// Replaces the whole dictionary, dropping every scale added before; any dictionary
			// taken earlier is no longer the one in use.
			ViewportScaleHelper.viewportScales = new Dictionary<Guid, ViewportScale>();
		}
				
		/// <summary>
		/// Add/modify dictionary entry
		/// </summary>
		/// <param name="id"></param>
		/// <param name="viewportScale"></param>
		public static void SetViewportScale(Guid id, Object viewportScale)
		{
			// A null argument passes the cast and is stored as a null entry, while any other type
			// throws InvalidCastException.
			ViewportScale scale = (ViewportScale)viewportScale;
			// The indexer replaces an existing entry for the id instead of throwing on a duplicate
			// key.
			ViewportScaleHelper.viewportScales[id] = scale;			
		}

		/// <summary>
		/// Return the ViewportScale for a given id
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static ViewportScale GetViewportScale(Guid id)
		{
			ViewportScale value;
			// When the id is absent, TryGetValue leaves value null, so callers get null rather
			// than an exception.
			ViewportScaleHelper.viewportScales.TryGetValue(id, out value);
			return value;			
		}
		
		/// <summary>
		/// Remove a ViewportScale from the dictionary
		/// </summary>
		/// <param name="id"></param>
		public static void RemoveViewportScale(Guid id)
		{
			// Removing an id that is not present does nothing and throws no error.
			ViewportScaleHelper.viewportScales.Remove(id);
		}
	}
}
