/*
 * Event data holding a column number and a CF6.oFZ item, both fixed at construction; the item is
 * returned by the nhdW method.
 */
using System;

namespace DLA
{
	public class KLH : EventArgs
	{
		public int Column
		{
			get
			{
				return this.column;
			}
		}

		public CF6.oFZ nhdW()
		{
			return this.item;
		}

		public KLH(int a, CF6.oFZ b)
		{
			this.column = a;
			this.item = b;
		}

		internal static bool gK9()
		{
			return KLH.fKB == null;
		}

		internal static KLH YKn()
		{
			return KLH.fKB;
		}

		private readonly int column;

		private readonly CF6.oFZ item;

		private static KLH fKB;
	}
}
