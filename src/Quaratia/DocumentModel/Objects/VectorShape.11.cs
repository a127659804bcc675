/*
 * Part of the multi-version VectorShape that supplies its instance property list, the constructor
 * and factory for master-override copies, and its equality test. An override copy chains to the
 * three-argument constructor and then marks itself with _isOverride. Equality compares the arrows,
 * the override flag and the platform shape first, and only then checks the control point lists and
 * the base Shape state.
 */
using System;
using System.Collections.Generic;

using Quaratia.Constants;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel.Storage;
using Quaratia.DocumentModel.Objects.Attributes;
using Quaratia.DocumentModel.Behaviors;
using Quaratia.DocumentModel.Objects.Pages.AdaptiveViews;
using Quaratia.Platform;
using Quaratia.Render;
using Newtonsoft.Json.Linq;
using Quaratia.DocumentModel.Serialization.JsonConverters;
using Quaratia.Utilities;

namespace Quaratia.DocumentModel.Objects
{
    [MultiVersionClass(typeof(RepVersion.Design)),
        EncodeProperty(PName.DEFAULT_ARROW),
        EncodeProperty(PName.CONNECTOR_ENDPOINTS),
        EncodeProperty(PName.IMAGE_FILTER)]
    public partial class VectorShape : Shape
    {
		#region private fields

		private readonly Quaratia.Platform.Shape _platformShape;
		/// <summary>
		/// Control points are held as a list of lists of RenderPoint; SameControlPoints compares
		/// them in Equals.
		/// </summary>
		private readonly List<List<RenderPoint>> _controlPoints;
		private readonly ArrowStyle _startArrow;
		private readonly ArrowStyle _endArrow;
		/// <summary>
		/// True only for instances built by the four-argument constructor with isOverride set, as
		/// CreateOverride does.
		/// </summary>
		private readonly bool _isOverride;

		#endregion
		private static readonly IEnumerable<Quaratia.Constants.PName> InstancePropertyNames;
		static VectorShape()
		{
			InstancePropertyNames = new PName[]
			{
				Quaratia.Constants.PName.SIZE,
				Quaratia.Constants.PName.FILL,
				Quaratia.Constants.PName.BORDER_FILL,
				Quaratia.Constants.PName.BORDER_WIDTH,
				Quaratia.Constants.PName.LINE_PATTERN,
				Quaratia.Constants.PName.CORNER_RADIUS,
				Quaratia.Constants.PName.OUTER_SHADOW,
				Quaratia.Constants.PName.INNER_SHADOW,
				Quaratia.Constants.PName.IMAGE,
				Quaratia.Constants.PName.IMAGE_ALIGNMENT,
				Quaratia.Constants.PName.IMAGE_REPEAT,
				Quaratia.Constants.PName.IMAGE_FILTER
			};
		}
        internal VectorShape(VectorShape actualShape, ObjectLoadContext context, MasterOverrides overrides, bool isOverride):this(actualShape, context, overrides)
        {
			_isOverride = isOverride;
        }
        /// <summary>
        /// Takes object parameters and casts them, so an argument of the wrong type throws
        /// InvalidCastException. The result is always flagged as an override.
        /// </summary>
        internal static VectorShape CreateOverride(object actualShape, ObjectLoadContext context, object overrides)
        {
            return new VectorShape((VectorShape)actualShape, context, (MasterOverrides)overrides, true);
        }
        protected override IEnumerable<PName> GetInstancePropertyNames()
        {
            return InstancePropertyNames;
        }
		protected override bool Equals(Shape obj)
		{
			VectorShape other = obj as VectorShape;
			if (other == null)
				return false;

			// Field comparisons run first, so the control point comparison and the base comparison
			// run only when these fields match.
			var result = _startArrow == other._startArrow && _endArrow == other._endArrow && _isOverride == other._isOverride && _platformShape == other._platformShape;
			if (!result)
				return false;

			// Because _isOverride is compared, an override copy never equals a non-override shape,
			// even when their geometry is the same.
			return VectorShape.SameControlPoints(_controlPoints, other._controlPoints) && base.Equals(obj);
		}
	}
}
