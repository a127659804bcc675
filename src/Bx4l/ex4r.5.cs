using System;
using System.Windows.Forms;
using Quaratia.Constants;
using static Quaratia.Win32Wrapper.User32;

namespace Bx4l
{
    public partial class ex4r
    {
        /// <summary>
        /// While the editor has the focus it takes the key presses and typed characters of the
        /// window before the window's own handling; key releases are only passed on to the
        /// release handlers.
        /// </summary>
        public override bool LCHH(CxiR.Nxi6 window, ref zxSj.SxSC message)
        {
            if (!IsFocused())
            {
                return false;
            }
            switch (message.kJvT)
            {
            case WM.KEYDOWN:
            case WM.SYSKEYDOWN:
                return keyHandled = OnKeyPress((Keys)(int)(long)message.GJv0);
            case WM.KEYUP:
            case WM.SYSKEYUP:
                OnKeyReleased(new Cvq.gv7(ToAxKeys((Keys)(int)(long)message.GJv0)));
                return keyHandled;
            case WM.CHAR:
                return OnCharacter((char)(long)message.GJv0);
            default:
                return false;
            }
        }

        /// <summary>
        /// The key with the modifiers held now. AxKeys numbers its key codes like WPF's Key, so the
        /// virtual key goes through WPF's mapping.
        /// </summary>
        private static AxKeys ToAxKeys(Keys virtualKey)
        {
            AxKeys keys = (AxKeys)(int)System.Windows.Input.KeyInterop.KeyFromVirtualKey((int)virtualKey);
            Keys modifiers = Control.ModifierKeys;
            if ((modifiers & Keys.Shift) != 0)
                keys |= AxKeys.Shift;
            if ((modifiers & Keys.Control) != 0)
                keys |= AxKeys.Control;
            if ((modifiers & Keys.Alt) != 0)
                keys |= AxKeys.Alt;
            return keys;
        }

        /// <summary>
        /// Tab at the start of a list item changes its level before anything else. The press
        /// handlers see the key next, except a Return that will break the paragraph, which they
        /// cannot swallow; then the editing and moving keys are handled (with Ctrl, Left and Right
        /// move by words, Home and End to the text's ends, Backspace and Delete by words). Letter keys
        /// count as handled only with Ctrl alone, so anything else stays ordinary typing.
        /// </summary>
        private bool OnKeyPress(Keys key)
        {
            Keys modifiers = Control.ModifierKeys;
            bool shift = (modifiers & Keys.Shift) != 0;
            bool ctrl = (modifiers & Keys.Control) != 0;
            bool alt = (modifiers & Keys.Alt) != 0;
            bool ctrlOnly = ctrl && !(shift || alt);
            bool ctrlWithoutAlt = ctrl && !alt;
            if (key == Keys.Tab)
            {
                using (BeginBatch())
                {
                    if (ChangeListLevel(shift))
                    {
                        return true;
                    }
                }
            }
            bool paragraphBreak = key == Keys.Return && nBGq() && IsMultiline() && !bBKN();
            if (!paragraphBreak)
            {
                Cvq.gv7 args = new Cvq.gv7(ToAxKeys(key));
                OnKeyPressed(args);
                if (args.rvPx())
                {
                    return true;
                }
            }
            using (BeginBatch())
            {
                switch (key)
                {
                case Keys.Back:
                    DeleteBeside(false, ctrlOnly);
                    return true;
                case Keys.Delete:
                    DeleteBeside(true, ctrlOnly);
                    return true;
                case Keys.Return:
                    if (paragraphBreak)
                    {
                        // Return in an empty list item ends the list instead of breaking.
                        if (vBQo() && GetCaret().Location == 0 && GetCaretParagraph().lCHP() == 0 && (jBQd().ListInfo?.HasIndent() ?? false))
                        {
                            ApplyListInfo(TextLists.TextListStyle.Unindented);
                            return true;
                        }
                        InsertText("\n");
                    }
                    return true;
                case Keys.Insert:
                    // Insert toggles overwrite mode.
                    overwrite = !overwrite;
                    caretRect = gxqi.Qxqy.rWyH;
                    Host?.Root?.Invalidate(GetBounds());
                    return true;
                case Keys.End:
                    SetSelection(ctrlWithoutAlt ? SelectionMove.Last : SelectionMove.End, shift, null, null, true, true);
                    return true;
                case Keys.Home:
                    SetSelection(ctrlWithoutAlt ? SelectionMove.First : SelectionMove.Home, shift, null, null, true, true);
                    return true;
                case Keys.Left:
                    SetSelection(ctrlWithoutAlt ? SelectionMove.LeftWord : SelectionMove.Left, shift, null, null, true, true);
                    return true;
                case Keys.Right:
                    SetSelection(ctrlWithoutAlt ? SelectionMove.RightWord : SelectionMove.Right, shift, null, null, true, true);
                    return true;
                case Keys.Up:
                    SetSelection(SelectionMove.Up, shift, null, null, true, true);
                    return true;
                case Keys.Down:
                    SetSelection(SelectionMove.Down, shift, null, null, true, true);
                    return true;
                case Keys.A:
                    if (ctrlOnly)
                        SelectAll();
                    return ctrlOnly;
                case Keys.C:
                    if (ctrlOnly)
                        Copy();
                    return ctrlOnly;
                case Keys.V:
                    if (ctrlOnly)
                        Paste();
                    return ctrlOnly;
                case Keys.X:
                    if (ctrlOnly)
                        Cut();
                    return ctrlOnly;
                case Keys.Y:
                    if (ctrlOnly)
                        Redo();
                    return ctrlOnly;
                case Keys.Z:
                    if (ctrlOnly)
                        Undo();
                    return ctrlOnly;
                default:
                    return false;
                }
            }
        }

        /// <summary>
        /// Backspace and Delete remove the selection, or, with none, the character (with Ctrl alone
        /// the word part) before or after the caret.
        /// </summary>
        private void DeleteBeside(bool forward, bool wholeWord)
        {
            if (bBKN())
            {
                return;
            }
            // Backspace at the start of a list item takes the item out of the list.
            if (!forward && vBQo() && GetCaret().Location == 0 && GetCaretParagraph().ListInfo.HasIndent())
            {
                ApplyListInfo(TextLists.TextListStyle.Unindented);
                return;
            }
            if (vBQo())
            {
                SetSelection(forward ? (wholeWord ? SelectionMove.RightWord : SelectionMove.Right) : (wholeWord ? SelectionMove.LeftWord : SelectionMove.Left), true, null, null, false, true);
            }
            DeleteSelection();
        }

        /// <summary>
        /// A character other than a control character or DEL is offered to the text input handlers
        /// first (without Ctrl or Alt held); one that takes it keeps it from being inserted.
        /// Otherwise it replaces the selection; in overwrite mode with no selection it replaces
        /// the character after the caret.
        /// </summary>
        private bool OnCharacter(char character)
        {
            if (character < 32 || character == 127 || bBKN())
            {
                return false;
            }
            if ((Control.ModifierKeys & (Keys.Control | Keys.Alt)) == 0)
            {
                UvM.vvi input = new UvM.vvi(character.ToString());
                requested.Raise(this, input);
                if (input.Xvkg())
                {
                    return true;
                }
            }
            using (BeginBatch())
            {
                if (overwrite && vBQo() && !IsTextEnd(GetCaret()))
                {
                    SetSelection(SelectionMove.Right, true, null, null, false, true);
                }
                InsertText(character.ToString());
            }
            return true;
        }
    }
}
