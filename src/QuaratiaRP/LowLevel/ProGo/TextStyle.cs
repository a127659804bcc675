using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using DoubleUtil = global::Quaratia.Platform.MathUtil;
using S2p;

namespace QuaratiaRP.LowLevel.ProGo
{
	/// <summary>
	/// Connects one StyleViewModel to the active text box: edits in the box reload the model, and
	/// model changes are pushed back to the box and re-raised as events.
	/// </summary>
	public class TextStyle
	{
		public FormattedTextBox DefaultTextBox;
		public FormattedTextBox ActiveTextBox;
		private readonly StyleViewModel styleModel;
		private readonly InsertLinkDialog insertLinkDialog;
		private readonly EventRaiser<ValueEventArgs<PName>> styleRecvs = new EventRaiser<ValueEventArgs<PName>>();
		private bool updating;
		private readonly EventRaiser textBoxChangedRecvs = new EventRaiser();
		private EventRaiser<ValueEventArgs<PName>> customStyleRecvs;

		public StyleViewModel Style
		{
			get
			{
				return styleModel;
			}
		}

		public InsertLinkDialog InsertLink
		{
			get
			{
				return insertLinkDialog;
			}
		}

		/// <summary>
		/// The attached text box, or the default one when none is attached.
		/// </summary>
		public FormattedTextBox CurrentTextBox
		{
			get
			{
				return ActiveTextBox ?? DefaultTextBox;
			}
		}

		/// <summary>
		/// Creates a text editor capable of editing text styles.
		/// </summary>
		/// <param name="styleModel">Model for the text style.</param>
		/// <param name="insertLinkDialog">A dialog allowing to insert hyperlinks.</param>
		public TextStyle(StyleViewModel styleModel, InsertLinkDialog insertLinkDialog)
		{
			this.styleModel   = styleModel;
			this.Style.StylePropertyChanged += Target_StylePropertyChanged;
			this.insertLinkDialog = insertLinkDialog;
		}

		#region EDITOR INPUT
		/// <summary>
		/// Attaches the given text box and detaches the previous one.
		/// </summary>
		/// <param name="textEditControl">Text box to attach, may be null.</param>
		public void SetTextBox(FormattedTextBox textEditControl)
		{
			//If the text box is already attached, do nothing
			if (this.ActiveTextBox == textEditControl)
			{
				return;
			}
			
			//Unsubscribe from update events when switching text editor controls
			if (this.ActiveTextBox != null) {
			    ActiveTextBox.MarkdownModified -= Target_MarkdownModified;
			     ActiveTextBox.Controller = null;
			}

			this.ActiveTextBox = textEditControl;

			// Update runs before the new handler is attached, so loading the box's properties into
			// the model does not re-enter through MarkdownModified.
			if (this.ActiveTextBox != null) {
			    Update();

				//Subscribe for update events
				ActiveTextBox.MarkdownModified += Target_MarkdownModified;
				ActiveTextBox.Controller = this;
			}
			// Raised on every real switch, including to null; a repeat of the same box returns
			// early and raises nothing.
			RaiseTextBoxChanged();
		}

		/// <summary>
		/// Falls back to the default text box if the given one is attached or none is given.
		/// </summary>
		/// <param name="textBox">Text box to release.</param>
		public void ReleaseTextBox(FormattedTextBox textBox = null)
		{
			// A null argument always falls back; a specific box falls back only if it is the one
			// attached, so releasing a stale box leaves the current one alone.
			if (textBox == null || ActiveTextBox == textBox)
			{
				SetTextBox(DefaultTextBox);
			}
		}

		public void Focus()
		{
			CurrentTextBox.Focus();
		}
		#endregion

		#region STYLES
        public void Update()
        {
            // ActiveTextBox must be non-null here; the only shown callers run after it has been
            // set.
            ApplyProperties(ActiveTextBox.GetMarkdownDescription().GetProperties());
            InsertLink.SetLink(ActiveTextBox.GetSelectedLink());
        }

		private void Target_MarkdownModified(object sender, EventArgs e)
		{
			Update();
		}

		/// <summary>
		/// Register when a style property changes
		/// </summary>
		public event EventHandler<ValueEventArgs<PName>> OnStyleChanged {
			add {
				styleRecvs.Add(value, true);
			}
			remove  {
				styleRecvs.Remove(value);
			}
		}

		void Target_StylePropertyChanged(object sender, ValueEventArgs<PName> name)
		{
		    // The guard sets updating for the duration, so ApplyProperties and ApplyFont ignore
		    // calls made while listeners and RefreshStyle react to this change.
		    using (UpdateGuard.Enter(SetUpdating, updating))
		    {
		        styleRecvs.Raise(this, new ValueEventArgs<PName>(name.Value));
		        FormattedTextBox textBox = CurrentTextBox;
		        if (textBox != null)
		            textBox.RefreshStyle(Style);
		    }
		    // Raised outside the guard, so custom-style listeners run with updating already
		    // cleared.
		    RaiseCustomStyleChange(name);
		}

		public void ApplyProperties(IEnumerable<StyleProperty> properties)
		{
			if (!updating)
			{
				Style.SetProperties(properties, false, false);
			}
		}

		private void ApplyFont(FontInfo fontInfo)
		{
			if (!updating)
			{
				// Batches the three assignments so the model reports one combined change.
				using (Style.BeginUpdate())
				{
					Style.Typeface = fontInfo.Normalized();
					// Bold and italic are reset to IGNORE because the typeface just set carries
					// weight and style itself.
					Style.Bold = BoolOverride.IGNORE;
					Style.Italic = BoolOverride.IGNORE;
				}
			}
		}

		public event EventHandler OnTextBoxChanged {
			add {
				textBoxChangedRecvs.Add(value, true);
			}
			remove {
				textBoxChangedRecvs.Remove(value);
			}
		}

		public void RaiseTextBoxChanged() {
			textBoxChangedRecvs.Raise(this, EventArgs.Empty);
		}

		public event EventHandler<ValueEventArgs<PName>> OnCustomStyleChange {
			add {
				// The receiver list is created lazily on first subscription; raising and removing
				// tolerate it being absent.
				if (customStyleRecvs == null) {
					this.customStyleRecvs = new EventRaiser<ValueEventArgs<PName>>() ;
				}
				customStyleRecvs.Add(value, true);
			}
			remove {
				EventRaiser<ValueEventArgs<PName>> recvs = customStyleRecvs;
				if (recvs != null) {
					recvs.Remove(value);
				}
			}
		}

		public void RaiseCustomStyleChange(ValueEventArgs<PName> name) {
			EventRaiser<ValueEventArgs<PName>> recvs = customStyleRecvs;
			if (recvs != null) {
				recvs.Raise(this, name);
			}
		}
		#endregion

		#region STYLE CONTENTS
		public StyleProperty GetProperty(PName name)
		{
			return Style[name];
		}

		public object this[PName name]
		{
			get
			{
				return Style[name].GetValue();
			}
			set
			{
				Style[name].SetValue(value);
			}
		}

        /// <summary>
        /// The font color, or an empty id if it is indeterminate.
        /// </summary>
        public Guid FontColor {
			get {
				if (Style.Color.Indeterminate)
					return Guid.Empty;
				else
					return Style.Color.Value;
			}
		}

		/// <summary>
		/// Sets the base style, ignoring null.
		/// </summary>
		public StyleViewModel BaseStyle {
			set {
				if (value != null) {
					Style.BaseStyle = value;
				}
			}
		}
		#endregion

		#region CHARACTER STYLE SETTERS
		/// <summary>
		/// Sets the font family, keeping the rest of the current font.
		/// </summary>
		public void SetFontFamily(string family) {
			//Create a copy of the current font
			var oldFont = Style.TypefaceForRender;
			// TypefaceForRender is taken to be a copy, per the comment above, so changing Family
			// does not alter the model before ApplyFont.
			oldFont.Family = family;
			ApplyFont(oldFont);
		}

		/// <summary>
		/// Sets the font.
		/// </summary>
		public void SetFont(FontInfo fontInfo) {
			ApplyFont(fontInfo);
		}

		/// <summary>
		/// Toggles the font weight.
		/// </summary>
		public void ToggleBold() {
		    var fontInfo = Style.Typeface;
		    // A mixed selection counts as not bold, so the first toggle makes all of it bold.
		    FontWeightToggle(fontInfo.IsBoldMixed() || !fontInfo.Bold);
		}

		/// <summary>
		/// Sets the font weight if the font supports it.
		/// </summary>
		public void FontWeightToggle(bool enable) {
		    var fontInfo = Style.Typeface;
			if(fontInfo.IsBoldSupported()) {
				fontInfo.SetBoldFont(Style.GetBoldFont());
				fontInfo.Bold = enable;
				ApplyFont(fontInfo);
			}
		}

		/// <summary>
		/// Toggles the font style.
		/// </summary>
		public void ToggleItalicized() {
		    var fontInfo = Style.Typeface;
		    // As with bold, mixed italic becomes fully italic on the first toggle.
		    ItalicizationToggle(fontInfo.IsItalicMixed || !fontInfo.Italic);
		}

		/// <summary>
		/// Sets the font style if the font supports it.
		/// </summary>
		public void ItalicizationToggle(bool enable) {
		    var fontInfo = Style.Typeface;
			if(fontInfo.IsItalicSupported()) {
				fontInfo.SetItalicFont(Style.GetItalicFont());
				fontInfo.Italic = enable;
				ApplyFont(fontInfo);
			}
		}

		/// <summary>
		/// Toggles the font strikethrough.
		/// </summary>
        public void ToggleStrikethrough() {
            var value = Style.GetStrikethrough();
            // Indeterminate strikethrough is switched on; a definite value is inverted.
            value.Set(value.Indeterminate || !value.Value);
        }

        #endregion

        #region PARAGRAPH STYLE SETTERS
        /// <summary>
        /// Horizontal alignment within the widget bounds.
        /// </summary>
        public AxStringAlignment HorizontalAlignment {
			set {
				//Only set if actual alignment was given, not in "None" cases
				if (value != AxStringAlignment.None) {
					Style.GetHorizontalAlignment().Set(value);
				}
			}
		}

		/// <summary>
		/// Vertical alignment within the widget bounds.
		/// </summary>
		public AxStringAlignment VerticalAlignment {
			set {
				//Only set if actual alignment was given, not in "None" cases
				if (value != AxStringAlignment.None) {
					Style.GetVerticalAlignment().Set(value);
				}
			}
		}

		/// <summary>
		/// Image alignment within the widget bounds.
		/// </summary>
		public ImageAlign ImageAlignment {
			set {
				//Only set if actual alignment was given
                if (!value.IsEmpty())
				    Style.GetImageAlignment().Set(value);
			}
		}

        /// <summary>
        /// Alignment of the text on the text baseline.
        /// </summary>
        public Baseline TextBaseline
        {
            set
            {
                Style.GetBaseline().Set(value);
            }
        }

        public LetterCasing LetterCase
        {
            set
            {
                Style.GetLetterCase().Set(value);
            }
        }
		#endregion

		#region MISC PROPERTIES
		/// <summary>
		/// Sets the opacity; it stays full only if both the current and the new value are full.
		/// </summary>
		public void SetOpacity(double opacity) {
		    // A missing opacity value counts as fully opaque.
		    double current = 1d;
			if (this[PName.OPACITY] != null) {
                current = (double) this[PName.OPACITY];
            }

			// Example: current 1 and new 0.99999 both count as one within 0.00001, so 1 is stored
			// exactly; current 0.5 and new 1 store the new 1.
			this[PName.OPACITY] = !DoubleUtil.IsOne(current, 0.00001) || !DoubleUtil.IsOne(opacity, 0.00001) ? opacity : 1d;
		}
		#endregion

		private void SetUpdating(bool value)
		{
			updating = value;
		}
	}
}
