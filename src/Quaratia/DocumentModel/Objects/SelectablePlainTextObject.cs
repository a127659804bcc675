/*
 * Declares an abstract plain-text object base that reports a fixed set of capability flags. Both
 * constructors pass straight to the base class: one takes an optional preferred name and the other
 * takes a Guid.
 */
using System;
using Quaratia.Interaction;
using Quaratia.Platform;
using Quaratia.Platform.Controls;

namespace Quaratia.DocumentModel.Objects
{
	public abstract class SelectablePlainTextObject : PlainTextObject
	{
		/// <summary>
		/// The flags are joined with bitwise OR, so all are reported together; dropping a term
		/// withdraws that capability for every subclass.
		/// </summary>
		public override Capabilities Capabilities => Capabilities.FontBasics
													| Capabilities.AllHorizontalAlign | Capabilities.StyleName | Capabilities.LinePattern
													| Capabilities.AllFill
													| Capabilities.AllBorders
													| Capabilities.Pin | Capabilities.FixedWidth | Capabilities.FixedHeight
													| Capabilities.AllStates
													| Capabilities.Opacity | Capabilities.CornerRadius
													| Capabilities.Visible | Capabilities.OuterShadow | Capabilities.InnerShadow | Capabilities.BorderVisibility|Capabilities.CornerVisibility
													| Capabilities.CharacterSpacing
													| Capabilities.LetterCase;

		protected SelectablePlainTextObject(gzw.qzn parentPage, string preferredName = null) : base(parentPage, preferredName) { }

		protected SelectablePlainTextObject(gzw.qzn parentPage, Guid guid) : base(parentPage, guid) { }
	}
}
