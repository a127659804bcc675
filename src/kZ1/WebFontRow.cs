/*
 * Edits one vYV web font held in Font and writes each change into it as it happens. A type
 * selector swaps editorHost between the URL text box and the font-face editor and sets
 * Font.FontFace to match. Font.Text takes its value from whichever editor fits that flag. Clicking
 * remove raises RemoveRequested with this row as sender, and the owner decides the rest, including
 * whether the separator is shown.
 */
namespace kZ1
{
    using GnV;
    using Htz;
    using iY3;
    using P0y;
    using rVz;
    using Sns;
    using System;
    using Tto;
    using VnM;
    using W0C;

    internal class WebFontRow : JnPProvider
    {
        public readonly vYV Font;
        private readonly jni editorHost;
        private readonly jni fontFaceEditor;
        private readonly H0b urlTextBox;
        private readonly d0T fontFaceTextBox;
        private readonly mfz typeSelector;
        private utm disabledCheckBox;
        private JnP separator;
        /// <summary>
        /// Holds the RemoveRequested subscribers that the event's add and remove accessors manage.
        /// </summary>
        private readonly qVm removeRequestedHandlers;

        public event EventHandler RemoveRequested
        {
            add
            {
                this.removeRequestedHandlers.Add(value, true);
            }
            remove
            {
                this.removeRequestedHandlers.Remove(value);
            }
        }

        public void SetSeparatorVisible(bool visible)
        {
            this.separator.Visible = visible;
        }

        private void OnDisabledChanged(object sender, EventArgs e)
        {
            this.Font.Disabled = this.disabledCheckBox.Selected;
        }

        private void OnNameChanged(object sender, EventArgs e)
        {
            this.Font.Name = ((H0b) sender).Text;
        }

        /// <summary>
        /// Text is written only in URL mode, so typing into a hidden editor never overwrites the
        /// other kind of value.
        /// </summary>
        private void OnUrlChanged(object sender, EventArgs e)
        {
            if (!this.Font.FontFace)
            {
                this.Font.Text = this.urlTextBox.Text;
            }
        }

        private void OnFontFaceChanged(object sender, EventArgs e)
        {
            if (this.Font.FontFace)
            {
                this.Font.Text = this.fontFaceTextBox.Text;
            }
        }

        private void OnRemoveClicked(object sender, C20.a2t e)
        {
            this.removeRequestedHandlers.Raise(this, e);
        }

        /// <summary>
        /// A selector value of 0 shows the URL box, and any other value shows the font-face editor.
        /// The editor not chosen is the one replaced. FontFace is set after the swap, and Font.Text
        /// keeps its old value until the newly shown editor changes.
        /// </summary>
        private void OnTypeChanged(object sender, EventArgs e)
        {
            JnP shownEditor;
            if (this.typeSelector.msIY() != 0)
            {
                shownEditor = this.fontFaceEditor;
            }
            else
            {
                shownEditor = this.urlTextBox;
            }
            JnP hiddenEditor;
            if (shownEditor == this.urlTextBox)
            {
                hiddenEditor = this.fontFaceEditor;
            }
            else
            {
                hiddenEditor = this.urlTextBox;
            }
            this.editorHost.ReplaceControl(hiddenEditor, shownEditor);
            this.Font.FontFace = shownEditor == this.fontFaceEditor;
        }
    }
}
