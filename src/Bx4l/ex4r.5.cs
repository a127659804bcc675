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
        /// The press handlers see the key first, except a Return that will break the paragraph,
        /// which they cannot swallow; then the editing and moving keys are handled. Letter keys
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
                    DeleteBeside(false);
                    return true;
                case Keys.Delete:
                    DeleteBeside(true);
                    return true;
                case Keys.Return:
                    if (paragraphBreak)
                    {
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
                    if (ctrlWithoutAlt)
                        SetSelection(SelectionMove.Last, shift, null, null, true, true);
                    return ctrlWithoutAlt;
                case Keys.Home:
                    if (ctrlWithoutAlt)
                        SetSelection(SelectionMove.First, shift, null, null, true, true);
                    return ctrlWithoutAlt;
                case Keys.Left:
                    SetSelection(SelectionMove.Left, shift, null, null, true, true);
                    return true;
                case Keys.Right:
                    SetSelection(SelectionMove.Right, shift, null, null, true, true);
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
        /// Backspace and Delete remove the selection, or, with none, the character before or after
        /// the caret.
        /// </summary>
        private void DeleteBeside(bool forward)
        {
            if (bBKN())
            {
                return;
            }
            if (vBQo())
            {
                SetSelection(forward ? SelectionMove.Right : SelectionMove.Left, true, null, null, false, true);
            }
            DeleteSelection();
        }

        /// <summary>
        /// A printable character replaces the selection; in overwrite mode with no selection it
        /// replaces the character after the caret.
        /// </summary>
        private bool OnCharacter(char character)
        {
            if (char.IsControl(character) || bBKN())
            {
                return false;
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
