/*
 * Holds a nested list of ErKC rows and gives the class value equality. Two instances match when
 * both lists are null, or ErKC.DnVz accepts them, and cc1E then agrees. The hash mixes the base
 * hash, the outer count, and the first row's count, plus four fields of that row's second element.
 */
using System;
using System.Collections.Generic;
using LrK2;
using lrnI;
using LrnH;


namespace Vrnt
{
	public class DrnD : lrnI.brn9   {

		private List<List<ErKC>> points;

		private List<List<ErKC>> hc1F()
		{
			return this.points;
		}

		public void Uc1S(List<List<ErKC>> value)
		{
			this.points = value;
		}

		internal DrnD()
		{
		}

		/// <summary>
		/// A null list on one side and a non-null list on the other is unequal before cc1E is
		/// asked.
		/// </summary>
		protected bool Uc13(DrnD other)
		{
			if (object.ReferenceEquals(other, null))
			{
				return false;
			}
			if (other.hc1F() != null)
			{
				if (!ErKC.DnVz(other.hc1F(), this.hc1F()))
				{
					return false;
				}
			}
			else if (this.hc1F() != null)
			{
				return false;
			}
			return this.cc1E(other);
		}


		public override bool Equals(object obj)
		{
			DrnD other = obj as DrnD;
			return this.Uc13(other);
		}

		public override int GetHashCode()
		{
			int result = base.GetHashCode();

			int? num = null;
			if (this.hc1F() != null)
			{
				num = new int?(this.hc1F().Count);
			}
			// A null list gives a null int?, whose hash is 0. An empty list gives a count of 0,
			// which also hashes to 0, so both add the same amount here.
			result = result * 397 ^ num.GetHashCode();
			if (this.hc1F() != null && this.hc1F().Count > 0)
			{
				int num2 = 0;
				if (num > num2)
				{
					List<ErKC> list = this.hc1F()[0];
					result = result * 397 ^ list.Count.GetHashCode();
					// Element 1 is the row's second point. A first row of Count 1 adds only its
					// count.
					if (list.Count > 1)
					{
						ErKC afc = list[1];
						result = result * 397 ^ afc.QnDq.GetHashCode();
						result = result * 397 ^ afc.ucO7.GetHashCode();
						result = result * 397 ^ afc.AnDg.GetHashCode();
						result = result * 397 ^ afc.UcOj.GetHashCode();
					}
				}
			}

			return result;
		}
	}
}
