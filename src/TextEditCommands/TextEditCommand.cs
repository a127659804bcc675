/*
 * Builds the undoable edit that replaces a text object's attributed string. Create returns null
 * when the text is unchanged or the target is neither rich nor plain text. For rich text it throws
 * on runs that match a check, and routes a table's text through a table paste edit. When links
 * vanish from the text, it pairs the edit with a link-removal edit.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace TextEditCommands
{
    public partial class TextEditCommand : global::MelsaVanLib.Edits.StateEditBase
    {
        /// <summary>
        /// The target's state is captured by the base before the new text is set, so a rollback
        /// restores the old text.
        /// </summary>
        public TextEditCommand(YJv.oJ2 target, Y2a.I2u text) : base(target)
        {
            // Because the text is assigned here, constructing the command applies the change at
            // once.
            target.AttributedString = text;
        }

        public override OcY.acF GetState(pxsC.gxsT target)
        {
            // The cast assumes the target is an oJ2, as every constructor call passes one.
            return new Rhx.ths((YJv.oJ2)(object)target);
        }

        public static global::MelsaVanLib.Edits.CommandEditBase Create(object target, object text)
        {
            ((YJv.oJ2)target).InvalidateArea();
            RichTextObject richTextObject = target as RichTextObject;
            if (richTextObject == null)
            {
                PlainTextObject plainTextObject = target as PlainTextObject;
                // For plain text, an unchanged string yields no command.
                if (plainTextObject != null && plainTextObject.AttributedString != (Y2a.I2u)text)
                    return new TextEditCommand(plainTextObject, (Y2a.I2u)text);
                return null;
            }
            if (!(richTextObject.AttrString != (Y2a.I2u)text))
                return null;

            Y2a.I2u newText = (Y2a.I2u)text;
            // If any run of the new text matches FvuX, the edit is refused with an exception that
            // names the target, the text and those runs.
            if (Wgh.zgc.WTqi<D2x.C2s>(newText.lv4F(), run => run.FvuX()))
                throw new Exception(string.Format(wxDc.FxDB.bJku(199370), ((YJv.oJ2)target).K00w(), text, global::MelsaVan.StringExtensions.ToDisplayString(Wgh.zgc.dTqq<D2x.C2s>(newText.lv4F(), run => run.FvuX()))));

            Table table = (object)((YJv.oJ2)target).JCa9() as Table;
            global::MelsaVanLib.Edits.CommandEditBase command;
            // A target inside a table is edited through the table's paste edit rather than
            // directly.
            if (table != null)
                command = Table.PasteEdit.CreateTextEdit(table, "", newText, Wgh.zgc.dTqw<TableCell>(Wgh.zgc.WTqS<YJv.oJ2>((YJv.oJ2)target)));
            else
                command = new TextEditCommand(richTextObject, newText);

            // Links are matched by the Guid from EmsJ. If the old links are A and B and the new
            // text holds only A, then B counts as removed.
            List<Guid> newLinks = Wgh.zgc.ITqD<Guid>(Wgh.zgc.Select<InlineLink, Guid>(Wgh.zgc.dTqw<InlineLink>(newText.Links), link => link.EmsJ()));
            List<InlineLink> removedLinks = Wgh.zgc.ITqD<InlineLink>(Wgh.zgc.bTuF<InlineLink>(Wgh.zgc.dTqw<InlineLink>(richTextObject.AttrString.Links), old => !newLinks.Contains(old.EmsJ())));
            // With no removed links, the text edit is returned alone.
            if (!Wgh.zgc.PTqx<InlineLink>(removedLinks))
                return command;

            lcK.ScS linkRemoval = lcK.ScS.ForPageEvent(((YJv.oJ2)target).M0TD(), removedLinks);
            // ForPageEvent can return null, in which case the text edit stands alone.
            if (linkRemoval == null)
                return command;
            // The text edit comes first, so it runs before the links are removed.
            return new gcD.wce(new global::MelsaVanLib.Edits.CommandEditBase[] { command, linkRemoval });
        }
    }
}
