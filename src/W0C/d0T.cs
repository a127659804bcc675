using System;

namespace W0C
{
    /// <summary>
    /// A text box that scrolls: a text view (P0y.H0b) inside a scroll view (wfu.Ofq), with text,
    /// font, selection and focus passed on to the inner view, so callers only talk to this control
    /// (build A's jUo0.bUoe, build B's mCA.jCg). It starts in formatted mode; SvAJ(false) switches
    /// it to plain text.
    /// </summary>
    public class d0T : global::MelsaVan.Models.Grid.GridTrackSizeList
    {
        private readonly P0y.H0b textView;

        private readonly wfu.Ofq scrollView;

        /// <summary>The style formatted text is set with.</summary>
        public static readonly PxxW.gxxD DefaultStyle = new PxxW.gxxD("Arial", false)
        {
            FontSize = 9.75,
            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
            Capabilities = Quaratia.Platform.Controls.Capabilities.FontFamily | Quaratia.Platform.Controls.Capabilities.Bold | Quaratia.Platform.Controls.Capabilities.Italic | Quaratia.Platform.Controls.Capabilities.Underline | Quaratia.Platform.Controls.Capabilities.FontFill,
            FontName = norratra.HtN.Current.Evcr()
        };

        private bool richText = true;

        private readonly rVz.qVm textChangedHandlers = new rVz.qVm();

        public d0T()
        {
            nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            textView = new P0y.H0b();
            textView.Fvj7(true);
            textView.XvjH(true);
            textView.nvLH(Quaratia.Platform.ControlSize.Regular);
            textView.rvjz(true);
            textView.VvLr(true);
            textView.AttributedString = Y2a.I2u.gv4y("", null);
            textView.LvLE(Quaratia.Platform.ControlContext.PlainScrollableTextBox);
            scrollView = new wfu.Ofq(null);
            scrollView.Content = textView;
            AddControl(scrollView, true);
            textView.qvzJ(OnTextViewTextChanged);
            textView.GotFocus += OnTextViewGotFocus;
            textView.tvzx(ScrollCaretIntoView);
            scrollView.Resize += OnScrollViewResize;
        }

        public override GnV.JnP FocusTarget()
        {
            return textView.FocusTarget();
        }

        /// <summary>
        /// Scrolls the least amount needed to keep the caret visible: above the viewport it scrolls
        /// up to the caret top, below it scrolls so the caret bottom sits at the viewport bottom,
        /// and otherwise it does not move.
        /// </summary>
        private void ScrollCaretIntoView(object sender, EventArgs e)
        {
            gxqi.Qxqy caretBounds = textView.Jvzs();
            // The caret is nudged down 5 units before the tests, so a caret at Y 100 is compared
            // as 105.
            caretBounds.Y += 5.0;
            global::Geometry.Vector2D scroll = scrollView.Isg3();
            if (caretBounds.Y < scroll.Y)
            {
                scrollView.fsg1(new global::Geometry.Vector2D(scroll.X, caretBounds.Y));
            }
            else if (caretBounds.Bottom > scroll.Y + scrollView.Height)
            {
                scrollView.fsg1(new global::Geometry.Vector2D(scroll.X, caretBounds.Bottom - scrollView.Height));
            }
        }

        private void OnTextViewGotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        private void OnScrollViewResize(object sender, Uvp.DvW e)
        {
            // The text view starts 1 unit down and is shrunk by the scroll view's border, with a
            // further 15 units off the height; a 200-high scroll view with 10 of border gives the
            // text view 175.
            textView.Location = new global::Geometry.Vector2D(0.0, 1.0);
            textView.Width = scrollView.Width - scrollView.Lsg0().Width;
            textView.zvLU(scrollView.Height - scrollView.Lsg0().Height - 15.0);
        }

        private void OnTextViewTextChanged(object sender, EventArgs e)
        {
            textChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Formatted (true) or plain (false) text. Only leaving formatted mode sets the text
        /// cursor; switching back keeps whatever cursor was set.
        /// </summary>
        public void SvAJ(bool value)
        {
            richText = value;
            if (!value)
            {
                scrollView.Cursor = bxT8.rxTa.FWC6();
            }
            textView.rvjz(value);
        }

        /// <summary>A read-only box keeps the inner view from being edited (build B's jCg.ReadOnly).</summary>
        public override bool ReadOnly
        {
            get => base.ReadOnly;
            set
            {
                base.ReadOnly = value;
                textView.BvjI(!value);
            }
        }

        public override string Text
        {
            get
            {
                // Plain mode reads the view's plain text and formatted mode the attributed string's
                // text, so the getter follows the current mode.
                if (!richText)
                {
                    return textView.Text;
                }
                return textView.AttributedString.Text;
            }
            set
            {
                // A null value is stored as an empty string in both modes.
                string text = value ?? "";
                if (!richText)
                {
                    textView.Text = text;
                    return;
                }
                // Formatted text is rebuilt with the default style, so styling already in the view
                // is replaced.
                textView.AttributedString = Y2a.I2u.gv4y(text, DefaultStyle);
            }
        }

        public override pxAF.gxAJ Font
        {
            get
            {
                // Formatted mode keeps the font on this control; plain mode keeps it on the inner
                // view.
                if (richText)
                {
                    return base.Font;
                }
                return textView.Font;
            }
            set
            {
                if (richText)
                {
                    base.Font = value;
                }
                else
                {
                    textView.Font = value;
                }
            }
        }

        /// <summary>Adds a handler told when the text changes.</summary>
        public void IvAl(EventHandler handler)
        {
            textChangedHandlers.Add(handler, true);
        }

        public void Select(int start, int length)
        {
            textView.Select(start, length);
        }

        /// <summary>
        /// The formatted text of the inner view, runs and styles as given (build B's
        /// jCg.AttributedString); Text instead rebuilds it with the default style.
        /// </summary>
        public Y2a.I2u AttributedString
        {
            get { return textView.AttributedString; }
            set { textView.AttributedString = value; }
        }

        /// <summary>Whether the inner view keeps its editor when it loses the focus.</summary>
        public void mvAK(bool value)
        {
            textView.GvLh(value);
        }
    }
}
