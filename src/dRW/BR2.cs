using FHt;
using FRF;
using Nrec;

namespace dRW
{
	public static class BR2
	{
		/// <summary>
		/// Walks up via GetParentObject until it reaches an element that can be selected; when strict, that
		/// element must also pass IgjO. Returns null if no such element lies above.
		/// </summary>
		public static sR1 cgqH(this object element, bool strict = false)
		{
			sR1 current = (sR1)element;
			sR1 result;
			if (current == null)
			{
				result = null;
			}
			else if (!current.CanBeSelected)
			{
				result = current.GetParentObject().cgqH(strict);
			}
			else if (!strict || current.IgjO())
			{
				result = current;
			}
			else
			{
				result = current.GetParentObject().cgqH(strict);
			}
			return result;
		}

		/// <summary>
		/// Returns true when ancestor is the element itself, not only a proper parent.
		/// </summary>
		public static bool ugqV(this object element, object ancestor)
		{
			while (element != null)
			{
				if (element == ancestor)
				{
					return true;
				}
				element = ((sR1)element).GetParentObject();
			}
			return false;
		}

		/// <summary>
		/// Same test with the arguments swapped, so it reads from the container's side.
		/// </summary>
		public static bool cgqD(this object ancestor, object element)
		{
			return element.ugqV(ancestor);
		}

		public static string Igqp(this object item)
		{
			sR1 element = item as sR1;
			string result;
			if (element != null)
			{
				// Elements report ActualTypeName; any other item must be an ereL, or the cast
				// throws.
				result = element.ActualTypeName;
			}
			else
			{
				result = ((ereL)item).TypeName;
			}
			return result;
		}

		public static bool Ogqv(this object item, object typeName)
		{
			return item.Igqp() == (string)typeName;
		}

		public static bool IgqX(this object item, object typeName)
		{
			return item.Igqp() != (string)typeName;
		}

		public static bool igqB(this object item, params string[] typeNames)
		{
			return typeNames.D21i(item.Igqp());
		}
	}
}
