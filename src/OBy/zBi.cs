/*
 * Builds the undoable edit that replaces a text object's attributed string with the string `b`,
 * and returns null when the string is unchanged or the object is neither plain nor rich text.
 * Plain text objects get a direct `zBi` edit. Rich text objects are first checked for forbidden
 * links. Under a table they use the table paste edit, and otherwise a `zBi` edit; either way the
 * edit is joined with an unlink edit for links the new string drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel.Objects;

namespace oBY
{
	using CL3;
	using FRF;
	using NLz;
	using oB9;
	using tLR;
	using YLW;
	using P5x;
	using mRL;
	using QFz;
	using TLQ;
	public partial class zBi : WL2
	{
		public override hLY GetState(MryA.pryg a)
		{
			return new oLl((sR1)(object) a);
		}
		public static CL3.EditBase hOdR(object a, object b)
		{
			((sR1) a).RgjJ();
			RichTextObject richTextObject;
			if ((richTextObject = a as RichTextObject) == null)
			{
				if (a is PlainTextObject plainTextObject && plainTextObject.AttributedString != (t5b) b)
				{
					return new zBi(plainTextObject, (t5b) b);
				}
				return null;
			}
			// Equal strings need no edit, so null is returned.
			if (!(richTextObject.AttrString != (t5b) b))
			{
				return null;
			}
			// If any link in the new string satisfies `UqEh`, the method throws an exception that
			// lists those links instead of building an edit.
			if (((t5b) b).Pq15().Any(link => link.UqEh()))
			{
				throw new Exception(
					string.Format(fraD.xraI.qESJ(199020), ((sR1) a).YgOD(), b,
						hUM.aUs.l2q0(((t5b) b).Pq15().Where(link => link.UqEh())))); 
			}
			CL3.EditBase edit;
			if ((object)((sR1) a).GetParentObject() is Quaratia.DocumentModel.Objects.Table table)
			{
				edit = Quaratia.DocumentModel.Objects.Table.PasteEdit.GetTextEdit(table, "", (t5b) b, FHt.jHD.B2eT((sR1) a).Cast<TableCell>());
			}
			else
			{
				edit = new zBi(richTextObject, (t5b) b);
			}
			// Links are compared by their `vngU` key. Old links whose key is absent from the new
			// string count as removed: old keys A and B with new key A leave only B.
			var newLinks = ((t5b) b).Links.Cast<InlineLink>().Select(link => link.vngU()).ToList();
			List<InlineLink> removed =
				richTextObject.AttrString.Links.Cast<InlineLink>()
				.Where(old => !newLinks.Contains(old.vngU())).ToList();
			if (removed.Any())
			{
				aLm unlinkEdit = aLm.sg8y(((sR1) a).GetContainingDesign(), removed);
				if (unlinkEdit != null)
				{
					// The text edit runs first in the composite, then the unlink edit. When `sg8y`
					// returns null, only the text edit is returned.
					edit = new yLB.CompositeEdit(new CL3.EditBase[] { edit, unlinkEdit });
				}
			}
			return edit;
		}
	}
}
