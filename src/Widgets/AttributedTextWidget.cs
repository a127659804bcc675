/*
 * A widget deriving from wORE.RORG, with a fixed type name and an attributed string only it can
 * set.
 */
using System;

namespace Widgets
{
	public class AttributedTextWidget : wORE.RORG
	{
		public AttributedTextWidget(cOam.GOad owner, Guid id) :
			base(owner, id)
		{
			dLvA.DLvO.MTTr();
		}

		public override string TypeName {
			get {
				return lLQ0.ELQe.ULf1(309280);
			}
		}

		internal c17M.P17A AttributedString { get; private set; }
	}
}
