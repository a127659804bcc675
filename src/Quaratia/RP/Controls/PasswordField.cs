/*
 * Wraps a text editor as a single-line password field: Password reads and writes the base Text,
 * and IsReadOnly forwards to the editor.
 */
using System;

namespace Quaratia.RP.Controls
{
	public class PasswordField : TextField, ITextInput, IKeyboardTarget, IMouseTarget, IDisposable, IFocusTarget, IClipboardTarget, IUndoTarget
	{
		public PasswordField(TextEditor editor) : base(editor)
		{
			// Set once at construction; nothing in this class turns multiline back on.
			editor.SetMultiline(false);
		}

		public bool RevealPassword { get; set; }

		public bool AllowCopy { get; set; }

		public bool IsReadOnly
		{
			get { return Editor.IsReadOnly; }
			set { Editor.IsReadOnly = value; }
		}

		public string Password
		{
			get { return Text; }
			set { Text = value; }
		}

		public void ClearPassword()
		{
			Text = "";
		}

		public void SetDefaultPassword()
		{
			Password = Strings.Get(132962);
		}
	}
}
