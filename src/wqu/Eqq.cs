/*
 * Holds the node model for one annotation row in the diagram, with the annotation it wraps and a
 * cached row height. CreateView builds its Gqa view. Other members reach that view through the
 * controller's q9i lookup and do nothing when it returns null. Changing Indent re-resolves the
 * parent node and refreshes the view's footnote.
 */
namespace wqu
{
	using System;
	using System.Linq;
	using Quaratia;
	public class Eqq : Ou9.euE
	{
		private YJW.mJD annotation;

		private double height;
		
		public YJW.mJD Annotation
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

		public Eqq()
		{
			// Default row height, used until a view exists to report its own height.
			height = 150.0;

			SetClickable(false);

			SetDropTarget(false);

			SetUsesAttributedText(false);
		}

		public override nQS.jQM CreateView()
		{
			return new Kq8.Gqa(this);
		}

		public override double GetRowHeight()
		{
			// Once a view exists its height replaces the cached value, and that value is returned
			// even if the view is later gone.
			nQS.jQM jQM = GetController().q9i(this);
			if (jQM != null)
			{
				height = ((Kq8.Gqa)jQM).ntuK();
			}
			return height;
			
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
				bool flag = GetController() != null;
				if (flag)
				{
					// Indent 0 means no parent. Otherwise the parent is the first element, in the
					// order JT4o returns them, whose indent is one less. The footnote is rebuilt
					// because it names the parent.
					int parentIndent = Indent - 1;
					SetParent(parentIndent == -1 ? null : Wgh.zgc.First<tQX.ElementBase>(Wgh.zgc.JT4o<tQX.ElementBase>(GetController().zHS()), parent => parent.Indent == parentIndent));
					Kq8.Gqa gqa = (Kq8.Gqa)GetController().q9i(this);
					bool flag2 = gqa != null;
					if (flag2)
					{
						gqa.ztuk();
					}
				}
			}
		}

        /// <summary>
        /// Returns the tree node's id once one is attached, then the annotation's id, then
        /// Guid.Empty when neither exists.
        /// </summary>
        public override System.Guid GetId()
        {
			if (ltDO() != null)
			{
				return ltDO().EmsJ();
			}
			bool flag = Annotation != null;
			if (flag)
			{
				return Annotation.EmsJ();
			}
			return System.Guid.Empty;
			
		}

		public void gtum(YJv.oJ2 a)
		{
			Kq8.Gqa gqa = (Kq8.Gqa)GetController().q9i(this);
			bool flag = gqa != null;
			if (flag)
			{
				gqa.Wtua(a);
			}
		}

		public luT.duG ttuW(global::DocumentNames.DocumentNameProperty a)
		{
			Kq8.Gqa gqa = (Kq8.Gqa)GetController().q9i(this);
			bool flag = gqa != null;
			if (flag)
			{
				return gqa.rtul(a);
			}
			return null;
		}
	}
}
