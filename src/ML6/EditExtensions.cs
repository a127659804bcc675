/*
 * Checks whether a non-null object, cast to EditBase, reports IsValid.
 */
namespace ML6
{
	using CL3;

	public static class EditExtensions
	{
		public static bool IsValidEdit(this object a)
		{
			if (a == null)
			{
				return false;
			}
			return ((EditBase)a).IsValid;
		}
	}
}
