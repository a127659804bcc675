/*
 * Shape whose instance properties are limited to size, border, corner, shadow, filter and image
 * settings, and which is equal only to another ImageShape that also passes the base Shape
 * comparison.
 */
using System;
using System.Collections.Generic;

using Quaratia.Collections;
using Quaratia.Constants;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel.Storage;
using Quaratia.DocumentModel.Objects.Attributes;
using Quaratia.DocumentModel.Serialization.JsonConverters;

namespace Quaratia.DocumentModel.Objects
{
	[EncodeProperty(PName.PATH)]
	public class ImageShape : Shape
	{
		private static readonly IEnumerable<PName> InstancePropertyNames;
		static ImageShape()
		{
			InstancePropertyNames = new PName[]
			{
				PName.SIZE,
				PName.BORDER_FILL,
				PName.BORDER_WIDTH,
				PName.LINE_PATTERN,
				PName.CORNER_VISIBILITY,
				PName.BORDER_VISIBILITY,
				PName.CORNER_RADIUS,
				PName.OUTER_SHADOW,
				PName.INNER_SHADOW,
				PName.IMAGE_FILTER,
				PName.IMAGE
			};
		}
		protected override IEnumerable<PName> GetInstancePropertyNames()
		{
			return InstancePropertyNames;
		}

		/// <summary>
		/// The type test comes first, so any other Shape subtype is unequal even if the base
		/// comparison would match.
		/// </summary>
		protected override bool Equals(Shape obj)
		{
			if (!(obj is ImageShape))
				return false;

			return base.Equals(obj);
		}
		/// <summary>
		/// XOR with a fixed constant keeps the hash consistent with the type-aware Equals, while
		/// changing it from the base hash.
		/// </summary>
		public override int GetHashCode() =>
			base.GetHashCode() ^ 98317;
	}
}
