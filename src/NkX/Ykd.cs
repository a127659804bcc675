/*
 * Base class for the nodes of a tree whose type is fixed by the type parameter. It keeps a
 * per-node hover flag and derives layout sizes from overridable flags and sizes. Sizes are summed
 * into totals: each of two optional 3-unit margins is added only when its flag is true, and the
 * GFwh value is added on top. It also decides whether the node can be selected or hovered, and
 * turns its bounds in the tree into a point.
 */
using bV0;
using eVe;
using FHt;
using irxv;
using jVJ;
using Mkh;
using RMu;
using snF;

namespace NkX
{
	public abstract class Ykd<Pkf> : Un1 where Pkf : AVr
	{
		/// <summary>
		/// Written only through B7nC and read through t7n0; aFwY uses it to decide whether the node
		/// shows as hovered.
		/// </summary>
		private bool isHovered;

		public Pkf T7np()
		{
			return (Pkf)GetTree();
		}

		public Ykd<Pkf> X7nX()
		{
			return (Ykd<Pkf>)GetParent();
		}

		public bool X7nb()
		{
			return T7np() is MM6;
		}

		public bool t7n0()
		{
			return isHovered;
		}

		public void B7nC(bool value)
		{
			isHovered = value;
		}

		/// <summary>
		/// Gives 3 when jFwj is true, otherwise 0; the loop always returns on its first pass.
		/// </summary>
		public virtual int HFwm()
		{
			while (true)
			{
				if (jFwj())
				{
					return 3;
				}
				return 0;
			}
		}

		public int Q7nt()
		{
			while (true)
			{
				if (JFwE())
				{
					return 3;
				}
				return 0;
			}
		}

		public int S7cr()
		{
			return HFwm() + Q7nt();
		}

		/// <summary>
		/// A base of 23 plus the HFwm margin, so 26 when jFwj is true and 23 otherwise.
		/// </summary>
		public int S7c7()
		{
			return 23 + HFwm();
		}

		public virtual int EFwN()
		{
			return 16;
		}

		public virtual int KFwI()
		{
			return 15;
		}

		public virtual int XFww()
		{
			return 0;
		}

		public int v7cO()
		{
			return XFww() + HFwm();
		}

		public int l7cg()
		{
			return Q7nt() + GFwh();
		}

		/// <summary>
		/// With the defaults every part is 0; when jFwj and JFwE are true and GFwh is 5, the total
		/// is 0+3 + 3+5 = 11.
		/// </summary>
		public int l7cY()
		{
			return v7cO() + l7cg();
		}

		public int k7cc()
		{
			return EFwN() + KFwI();
		}

		public virtual bool JFwE()
		{
			return false;
		}

		public virtual bool jFwj()
		{
			return false;
		}

		public virtual bool nFwF()
		{
			return false;
		}

		public virtual int GFwh()
		{
			return 0;
		}

		public override int GetBadgeCount()
		{
			return GFwh();
		}

		/// <summary>
		/// True only when the node is hovered, is not a header and QV4 is false.
		/// </summary>
		public virtual bool aFwY()
		{
			while (true)
			{
				if (t7n0())
				{
					if (!GetIsHeader())
					{
						return !QV4();
					}
					return false;
				}
				return false;
			}
		}

		/// <summary>
		/// Headers and nodes with QV4 true are ruled out first; after that the current node passes,
		/// and any other node is decided by dHv.
		/// </summary>
		public virtual bool cFwv()
		{
			if (GetIsHeader())
			{
				return false;
			}
			if (QV4())
			{
				return false;
			}
			if (!Current)
			{
				return dHv();
			}
			return true;
		}

		public virtual bool TFw8()
		{
			return jHD.f2el<OVo>(GetParent().GetChildren()) == this;
		}

		public virtual bool dFw6()
		{
			return jHD.Q2eO<OVo>(GetParent().GetChildren()) == this;
		}

		/// <summary>
		/// Does nothing unless the tree's wFjP check holds; A7g7 is then called only on a gkk tree
		/// that is not an MM6.
		/// </summary>
		public override void qFmr()
		{
			if (!GetTree().wFjP())
			{
				return;
			}
			gkk owner = GetTree() as gkk;
			if (owner != null && !X7nb())
			{
				owner.A7g7();
			}
		}

		/// <summary>
		/// With no bounds from the tree the point is (0, 0); otherwise it is (0, bounds.Bottom −
		/// GFwh), e.g. bottom 40 with GFwh 5 gives (0, 35).
		/// </summary>
		public srxh d7nD()
		{
			double result = 0.0;
			OwnedItem bounds = ((AVr)T7np()).ufq(this);
			if (bounds is null)
			{
				return new srxh(0.0, result);
			}
			return new srxh(0.0, bounds.Bottom - GFwh());
		}
	}
}
