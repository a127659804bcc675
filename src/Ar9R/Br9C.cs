/*
 * Holds an optional QIK2 annotation and a cached width, and hands display work to a tr9p view it
 * creates in BLZk and later finds through nCS().LZs(this). Each view-dependent member skips its
 * work or falls back when that lookup returns null.
 */
using System;
using aAHd;
using DrZd;
using eI6b;
using eVaz;
using fD0;
using krQA;
using l7E;
using Lr9z;
using mIKp;
using uOlo;

namespace Ar9R
{
	public class Br9C : ErZt
	{
		private QIK2 annotation;

		private mOlh state;

		private double width;

		public QIK2 Annotation
		{
			get
			{
				return annotation;
			}
			set
			{
				annotation = value;
			}
		}

		public override void Dispose()
		{
			Annotation = null;
			base.Dispose();
		}

		public Br9C()
		{
			// 150 is the width KLZ7 returns until a view reports one.
			width = 150.0;
			YCO(false);
			OCo(false);
			yCa(false);
		}

		public override i7G BLZk()
		{
			return (i7G)(object)new tr9p(this);
		}

		public override double KLZ7()
		{
			i7G val = nCS().LZs(this);
			if (val != null)
			{
				tr9p val2 = (tr9p)(object)val;
				// The cached width keeps the last measured value after the view goes away.
				width = val2.zrHO();
			}
			return width;
		}

		public override int Indent
		{
			get
			{
				return base.Indent;
			}
			set
			{
				base.Indent = value;
				// Without nCS() the base indent is still stored, but no parent is chosen.
				if (nCS() == null)
				{
					return;
				}
				int parentIndent = Indent - 1;
				// The parent is the first item in nCS().SSl() one level shallower, so Indent 2
				// picks the first item at Indent 1. Indent 0 gives -1, which clears the parent.
				YLZd((parentIndent == -1) ? null : mVap.First<rDe>(mVap.JVRQ<rDe>(nCS().SSl()), (rDe parent) => parent.Indent == parentIndent));
				tr9p val = (tr9p)(object)nCS().LZs(this);
				if (val != null)
				{
					val.HrHy();
				}
			}
		}

		public override Guid XLZw()
		{
			// The NrZQ() id wins over the annotation's; Guid.Empty is returned when neither
			// exists.
			if (NrZQ() != null)
			{
				return NrZQ().bORZ();
			}
			if (Annotation != null)
			{
				return Annotation.bORZ();
			}
			return Guid.Empty;
		}

		public void hr96(FI6j source)
		{
			tr9p val = (tr9p)(object)nCS().LZs(this);
			if (val != null)
			{
				val.FrHN(source);
			}
		}

		public UrQO cr9P(DAHt formatter)
		{
			tr9p val = (tr9p)(object)nCS().LZs(this);
			if (val != null)
			{
				return val.CrHF(formatter);
			}
			return null;
		}
	}
}
