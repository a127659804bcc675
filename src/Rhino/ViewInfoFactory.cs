/*
 * Holds a read-only copy of a view's id, name and size, taken from a View or from separate values,
 * and writes View objects to JSON with the keys SaveInfo uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
namespace Rhino
{	public partial class ViewInfoFactory
	{	public readonly System.Guid Id;
		public readonly string Name;
		public readonly Point Size;
	
		public ViewInfoFactory(View view)
		{	Demand.Set();
			Id = view.Id;
			Name = view.Name;
			Size = view.Size;
		}
	
		public ViewInfoFactory(System.Guid id, string name, Point size)
		{	Demand.Set();
			Id = id;
			Name = name;
			Size = size;
		}
	
		public static Library.JArray SaveAll(IEnumerable<View> views) => new Library.JArray(views.Select<View, Library.JObject>(Save));
		/// <summary>
		/// The argument is cast to View, so any other type throws InvalidCastException.
		/// </summary>
		public static Library.JObject Save(object view) => new Library.JObject {
			{ "id", ((View)view).Id },
			{ "name", ((View)view).Name },
			{ "size", Serializer.Serialize(((View)view).Size) },
		};
	}
}
