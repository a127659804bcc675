/*
 * Nested helpers of Ojz: a label that refreshes its cursor after two overridden base handlers, and
 * small classes that carry an owner, a cell position or a column index into event handlers and
 * predicates. pn holds stateless delegates: two identity mappings and a negativity check on a pair
 * of pairs. po and pp act on one captured cell, while pq and pr select columns from a given index
 * on.
 */
using System;

namespace KLs
{
	public partial class Ojz : G0o.j0F<E0c.G0B>
	{
		public partial class nDD : V0H.TextLabel
		{
			public override void QCMc(QvZ.Sv4 a)
			{
				// ty5S runs after the base handler, so the cursor choice reflects whatever state
				// the base call leaves behind.
				base.QCMc(a);
				this.ty5S();
			}

			public override void qC2J(QvZ.Sv4 a)
			{
				base.qC2J(a);
				this.ty5S();
			}

			private void ty5S()
			{
				// The cursor is assigned and Invalidate is called only when the wanted cursor differs
				// from the current one, so repeated pointer events do not redo that work.
				if (this.ty5j())
				{
					if (this.Cursor != bxT8.rxTa.IWbO())
					{
						this.Cursor = bxT8.rxTa.IWbO();
						this.Invalidate(false, false);
					}
				}
				else if (this.Cursor != bxT8.rxTa.Default)
				{
					this.Cursor = bxT8.rxTa.Default;
					this.Invalidate(false, false);
				}
			}

			internal static bool bfT()
			{
				return Xfo == null;
			}

			internal static Ojz.nDD IfH()
			{
				return Xfo;
			}
		}

		[Serializable]
		private sealed class pn
		{
			internal int eqy(int row)
			{
				return row;
			}

			internal int eqz(int col)
			{
				return col;
			}

			internal bool era(ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>> x)
			{
				// Any single negative value makes the result true: ((0,3),(-1,2)) gives true,
				// while ((0,0),(0,0)) gives false.
				return x.First.First < 0 || x.First.Second < 0 || x.Second.First < 0 || x.Second.Second < 0;
			}

			internal static bool afV()
			{
				return yfZ == null;
			}

			internal static Ojz.pn cfC()
			{
				return yfZ;
			}

			public static readonly Ojz.pn equ = new Ojz.pn();

			public static Func<int, int> eqv;

			public static Func<int, int> eqw;

			public static Func<ValueTypes.ValuePair<ValueTypes.ValuePair<int, int>, ValueTypes.ValuePair<int, int>>, bool> eqx;

			internal static Ojz.pn yfZ;
		}

		private sealed class po
		{
			internal void erd(object sender, EventArgs e)
			{
				// Reads the cell at the captured row and column through qhoT, then passes that
				// cell's kTAb result to ih7T on the captured owner.
				this.erb.ih7T(this.erb.qhoT().DTLT(this.row, this.column).kTAb());
			}

			internal static bool rf2()
			{
				return EfU == null;
			}

			internal static Ojz.po mfj()
			{
				return EfU;
			}

			public Ojz erb;

			public int row;

			public int column;

			internal static Ojz.po EfU;
		}

		private sealed class pp
		{
			internal void erf(object obj, EventArgs ev)
			{
				if (!this.ere.mh7U())
				{
					// The flag is only ever set to true here, and only when mh7U returns false;
					// this handler never clears it.
					this.ere.Client.DCA6().ShowRepeaterDatasetEditor.Info.Value = true;
				}
				// JsTQ and NsM8 both run inside the scope returned by lsM9, which is disposed when
				// the block exits, including on an exception.
				using (this.ere.lsM9())
				{
					this.ere.JsTQ(this.ere.msMf(this.row, this.column));
					if (this.ere.esTl())
					{
						this.ere.NsM8(new ValueTypes.ValuePair<int, int>(this.ere.qsTJ(), this.ere.csTk()));
					}
				}
			}

			internal static bool ffD()
			{
				return Jfc == null;
			}

			internal static Ojz.pp bfB()
			{
				return Jfc;
			}

			public Ojz ere;

			public int row;

			public int column;

			internal static Ojz.pp Jfc;
		}

		private sealed class pq
		{
			internal bool erh(G0o.j0F<E0c.G0B>.xxCP col)
			{
				// The bound is inclusive: with columnIndex 2, columns 2 and 3 match and column 1
				// does not.
				return col.ColumnIndex >= this.columnIndex;
			}

			internal static bool Ofn()
			{
				return if9 == null;
			}

			internal static Ojz.pq Yfb()
			{
				return if9;
			}

			public int columnIndex;

			public Func<G0o.j0F<E0c.G0B>.xxCP, bool> erg;

			internal static Ojz.pq if9;
		}

		private sealed class pr
		{
			internal bool erj(G0o.j0F<E0c.G0B>.xxCP col)
			{
				// The bound is strict, unlike pq: with columnIndex 2, only columns 3 and above
				// match.
				return col.ColumnIndex > this.columnIndex;
			}

			internal static bool Ff4()
			{
				return Ifm == null;
			}

			internal static Ojz.pr hfq()
			{
				return Ifm;
			}

			public int columnIndex;

			public Func<G0o.j0F<E0c.G0B>.xxCP, bool> eri;

			internal static Ojz.pr Ifm;
		}
	}
}
