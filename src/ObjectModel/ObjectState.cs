/*
 * Holds one object's mutable state: its id, parent id, scale, location and size vectors,
 * visibility, an adaptive view id and child ids.
 */
using System;
using System.Collections.Generic;

namespace ObjectModel
{
    public class ObjectState
    {
		public Guid Id { get; set; }

		public Guid ParentId { get; set; }

		public double Scale { get; set; }

		/// <summary>
		/// global::Geometry.Vector2D also types Size.
		/// </summary>
		public global::Geometry.Vector2D Location { get; set; }

		public bool IsVisible { get; set; }

		public global::Geometry.Vector2D Size { get; set; }

        public Guid AdaptiveViewId { get; set; }

		/// <summary>
		/// Nothing here initialises this list, so it stays null until assigned.
		/// </summary>
		public List<Guid> ChildIds { get; set; }
    }
}
