/*
 * A numeric spin box for line spacing in which a value of 0 stands for a named state shown as
 * text. Typing part of one of the value strings replaces the text with the first one, and
 * committing then stores either 0 or the backed-up value. Style changes refresh the value.
 */
using System;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Core;
using Quaratia.DataModel;
using Quaratia.UI.CONTROLS;
using TextHelper = global::MelsaVan.StringExtensions;
using AxKeyEventArgs = global::Cvq.gv7;
namespace Quaratia.UI
{
    #region class ModifiableNumericUpDown
    public partial class ModifiableNumericUpDown : NumericSpinBox
    {
        readonly Widget element;
        readonly PName[] styleProperties;
        bool isSelectAll = false;
        /// <summary>
        /// Holds the value from before a value string was typed, so a commit without Enter can
        /// restore it.
        /// </summary>
        double valueBackup;
        bool isFromMenu = false;

        readonly string[] valueStrings;
        string defaultValueString;

        void handleOnChanged(object sender, PropsChangedEventArgs<PName> e)
        {
            // Refreshes only when at least one changed property is among the watched style
            // properties.
            if (e.Names.Intersect(styleProperties).Any()) {
                UpdateValue(false, false);
            }
        }         
        protected override string DisplayText
        {
            // When not indeterminate and the stored spacing is 0, shows the formatted effective
            // spacing instead of the number.
            get { return (!this.Indeterminate && this.lineSpacingValue == 0.00 ? this.lineSpacingText : base.DisplayText); }
        }
        public double drawinLineSpacing
        {
            get { return element.Style.ILineSpacing(); }
        }

        private string lineSpacingText
        {
            get { return string.Format(StringResources.Get(393362), this.drawinLineSpacing); }
        }

        private double lineSpacingValue
        {
            get { return ((StyleValue<double>)element.GetStyle(PName.LINE_SPACING)).Value; }
        }

        protected override void Increment(double step)
        {
            if (Value == 0.00) {
                // For example, with Value 0, step 0.5 and an effective spacing of 1.2, base
                // receives a step of 1.7.
                step = step + drawinLineSpacing;
            }
            base.Increment(step);
        }

        protected internal override void OnTextEntered(EditorTextEventArgs textbox)
        {
            if (!this.matchesValueString(textbox.Text)) {
                base.OnTextEntered(textbox);
                return;
            }

            // The value is saved before Text is overwritten, because the commit may put it back.
            this.valueBackup = this.Value;
            textbox.Handled = true;

            string text = this.valueStrings[0];
            using (FlagScope.Create(this.SetIsFromMenu, this.isFromMenu)) {
                this.Text = text;
            }

            // With valueStrings[0] "Auto" and typed "a", IndexOf gives 0, so the caret goes to 1;
            // a match found only in another entry gives -1, so the caret goes to 0.
            this.Select(text.IndexOf(textbox.Text, StringComparison.InvariantCultureIgnoreCase) + 1, 0);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            // While isFromMenu is set, losing focus skips the base handling.
            if (this.isFromMenu)
                return;
            base.OnLostFocus(e);
        }

        protected internal override void OnEditorKeyDown(AxKeyEventArgs a)
        {
            if (a.KeyCode == AxKeys.Enter) {
                a.SuppressKeyPress = true;
                // Enter marks the commit, so a matching text becomes 0 rather than the backup.
                isSelectAll = true;
                CommitEdit();
                return;
            }
            base.OnEditorKeyDown(a);
        }

        public override void OnEditCommitted(EventArgs e)
        {
            // && binds tighter than ||, so blank text always sets 0.
            if (this.matchesValueString(Text) && this.isSelectAll || TextHelper.IsBlank(Text)) {
                this.Value = 0.00;
            } else if (this.matchesValueString(Text) && !this.isSelectAll) {
                this.Value = this.valueBackup;
            }
            // Reset on every commit, so only the commit that Enter triggers counts.
            this.isSelectAll = false;

            base.OnEditCommitted(e);
        }

        public override string ValueText
        {
            get {
                if (Value != 0.00)
                    return base.ValueText;
                return defaultValueString;
            }
        }

        private bool matchesValueString(string text)
        {
            // An empty text matches any entry, because Contains with an empty string is true.
            return this.valueStrings.Any(str => str.Contains(text, StringComparison.OrdinalIgnoreCase));
        }

        private void SetIsFromMenu(bool value)
        {
            this.isFromMenu = value;
        }
    }
    #endregion
}
