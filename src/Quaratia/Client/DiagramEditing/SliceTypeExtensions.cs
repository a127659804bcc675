/*
 * Flag tests on SliceType: Slice is true for any direction bit, Vertical and Horizontal test their
 * own bit, while Crop and SliceBoth need an exact match.
 */
namespace Quaratia.Client.DiagramEditing
{
	public static class SliceTypeExtensions
	{
		public static bool Crop(this SliceType type)
		{
			return type == SliceType.Crop;
		}

		public static bool Slice(this SliceType type)
		{
			return (type & SliceType.BothSlices) != 0;
		}

		public static bool SliceBoth(this SliceType a)
		{
			return a == SliceType.BothSlices;
		}

		public static bool Vertical(this SliceType type)
		{
			return (type & SliceType.Vertical) == SliceType.Vertical;
		}

		public static bool Horizontal(this SliceType type)
		{
			return (type & SliceType.Horizontal) == SliceType.Horizontal;
		}
	}
}
