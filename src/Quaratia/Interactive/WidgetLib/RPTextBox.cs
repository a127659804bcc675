/*
 * Puts a rich-text multi-line text box inside a scrollable container and exposes it as a
 * button-derived widget. The constructor creates the text box, makes it the scroller's content,
 * adds the scroller as a child and routes the inner events back here. Text changes are
 * re-dispatched as DataCommitted, selection changes scroll the selection into view, and scroller
 * resizes refit the text box. Most properties forward to the inner box, while Text and Font branch
 * on the RichText flag.
 */
using System;
using System.Drawing;
using Eff_Platform_Public;
using Quaratia_Platform;
using Quaratia_Platform_Public;
using Quaratia_Platform_Public.Actions;
using Quaratia_Platform_Public_View;
using Quaratia_Platform_Public_View_Drawing;
using Quaratia_Platform_Public_View_Pen;
using Quaratia_Platform_Public_View_Util;
using Quaratia_Platform_Public_View_WebServices;

namespace Quaratia.Interactive.WidgetLib
{
    /// <summary>
    /// A multi-line text input widget hosted in a scrollable container.
    /// </summary>
    public class RPTextBox : WButton
    {

        private RMultiLineTextBox _textBox;

        private RScrollableControl _scroller;

        /// <summary>
        /// This is applied when Text is set in rich mode. FontName is assigned from the registry's
        /// default after the constructor runs, during static initialization.
        /// </summary>
        public static readonly RTextAttributes DefaultAttributes = new RTextAttributes("Open Sans", false)
        {
            FontSize = 9.75,
            HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Near,
            ListInfo = ListFormatInfo.EmptyInstance,
            Capabilities = Quaratia.Platform.Controls.Capabilities.FontFamily|Quaratia.Platform.Controls.Capabilities.Bold|
                           Quaratia.Platform.Controls.Capabilities.Italic|Quaratia.Platform.Controls.Capabilities.Underline|
                           Quaratia.Platform.Controls.Capabilities.FontFill,
            FontName = RFontRegistry.GetInstance().GetDefaultFontName()
        };

        /// <summary>
        /// Holds the DataCommitted subscribers; every inner text change is forwarded through it.
        /// </summary>
        private readonly EventDispatcher _changeHandler = new EventDispatcher();
        
        /// <summary>
        /// Starts true to match the text box built in the constructor, and decides which path Text
        /// reads and writes.
        /// </summary>
        private bool _richText = true;

        public RPTextBox()
        {
            InteractionSupport(new[] { Quaratia.Events.InteractiveEvent.OnFocus });
            InteractionDefault(new[] { Quaratia.Events.InteractiveEvent.OnFocus });
            // Starts with an empty attributed string so the rich-text path of Text has a string to
            // read before anything is set.
            _textBox = new RMultiLineTextBox
            {
                UseHandCursor = true,
                BorderVisible = true,
                ControlSize = Quaratia.Platform.ControlSize.Regular,
                RichText = true,
                Wrap = true,
                AttributedString = RAbsStringAttributed.Create("", null),
                Context = Quaratia.Platform.ControlContext.PlainScrollableTextBox
            };

            _scroller = new RScrollableControl {Content = _textBox};
            AddControl(_scroller, true);
           
            // Text changes go to DataCommitted, focus to OnGotFocus, selection to scrolling, and
            // scroller resizes to refitting the text box.
            _textBox.TextChanged += TbTxtChanged;
            _textBox.GotFocused += HandleTextControlGotFocus;
            _textBox.SelectionChanged += TbSelChanged;
            _scroller.Resized += TbSzChanged;
        }

        private void HandleTextControlGotFocus(object sender, EventArgs e)
        {
            OnGotFocus(e);
        }

        private void TbTxtChanged(object sender, EventArgs a2)
        {
            NotifyDataCommit(a2);
        }


        // keeps the selection inside the visible part of the scroller
        private void TbSelChanged(object sender, EventArgs e)
        {
            RRect bounds = _textBox.GetSelectionBounds();
            // Shifting the bounds down by 5 before comparing gives a small margin at the top and
            // bottom.
            bounds.Y += 5;
            RPointD pos = _scroller.GetScrollPosition();
            // If the selection top is above the viewport, scroll so it becomes the top edge, then
            // return so the bottom check cannot override it.
            if (bounds.Y < pos.Y)
            {
                _scroller.SetScrollPosition(new RPointD(pos.X, bounds.Y));
                return;
            }
            // If the bottom is below the viewport, scroll just enough to align it with the bottom
            // edge; scroller height 100, pos.Y 0 and bounds bottom 130 give a new Y of 30.
            if (bounds.Bottom > pos.Y + _scroller.Height)
            {
                _scroller.SetScrollPosition(new RPointD(pos.X, bounds.Bottom - _scroller.Height));
            }
        }

        private void TbSzChanged(object sender, EventArgs e)
        {
            // The box sits one unit below the top and shrinks by the scroll bar sizes, and its
            // height loses a further 15; a 300×200 scroller with 17-unit bars gives 283 by 168.
            _textBox.Location = new RPointD(0, 1);
            _textBox.Width = _scroller.Width - _scroller.GetScrollBarSize().Width;
            _textBox.SetHeight(_scroller.Height - _scroller.GetScrollBarSize().Height - 15);
        }

        #region New Implementation -- WTextBoxBase
        
        public override JTag IdentityTag
        {
            get
            {
                return _textBox.IdentityTag;
            }
        }

        public bool RichText
        {
            get
            {
                return _richText;
            }
            set
            {
                // Only switching to plain text changes the scroller's cursor; setting true leaves
                // whatever cursor was assigned before.
                _richText = value;
                if (!value)
                {
                    _scroller.Cursor = RCursors.GetTextCursor();
                }
                _textBox.RichText = value;
            }
        }

        public event EventHandler DataCommitted
        {
            add
            {
                // Subscribers are kept in the dispatcher, so NotifyDataCommit reaches all of them
                // with one Dispatch call.
                _changeHandler.Add(value, true);
            }
            remove
            {
                _changeHandler.Remove(value);
            }
        }

        void NotifyDataCommit(EventArgs e)
        {
            _changeHandler.Dispatch(this, e);
        }

        public override bool ReadOnly
        {
            // Read-only is mapped to disabling the inner box, so the flag is not kept in this
            // class.
            set
            {
                _textBox.Enabled = !value;
            }
        }

        public long SelectionEnd
        {
            get
            {
                return _textBox.SelectionEnd;
            }
        }

        public long SelectionStart
        {
            get
            {
                return _textBox.SelectionStart;
            }
        }

        public void Select(int start, int length)
        {
            _textBox.Select(start, length);
        }

        public void Replace(int start, int length, string text)
        {   
            // The replacement works through the selection: the range is selected and then
            // overwritten, so the inner box keeps that selection changed afterwards.
            Select(start, length);
            SelectedText = text;
        }

        public void ClearSelection()
        {
        }

        public String LastInputCharRead
        {
            get
            {
                return _textBox.LastInputCharRead;
            }
        }

        public string SelectedText
        {
            set
            {
                _textBox.SelectedText = value;
            }
        }

        public RAbsStringAttributed AttributedString
        {
            get
            {
                return _textBox.AttributedString;
            }
            set
            {
                _textBox.AttributedString = value;
            }
        }

        public RTextStyle TextAttributes
        {
            get
            {
                return _textBox.TextAttributes;
            }
        }

        public Quaratia.Platform.Controls.Capabilities Capabilities
        {
            set
            {
                _textBox.Capabilities = value;
            }
        }

        public bool Multiline
        {
            set
            {
                _textBox.Multiline = value;
            }
        }

        protected override void OnMouseDown(MouseEventArgs arg)
        {
            // In plain-text mode, a click focuses the inner box unless the box already handled the
            // mouse-down; the base handler runs in both modes.
            if (!RichText)
            {
                if (!_textBox.IsMouseDownHandled())
                {
                    _textBox.Focus();
                }
            }
            base.OnMouseDown(arg);
        }
        #endregion
        #region Things we want to override in WText
        public override void OnPaint(RPainter painter)
        {
            base.OnPaint(painter);
        }

        public override string ToolTipText
        {
            get
            {
                return base.ToolTipText;
            }
            set
            {
                base.ToolTipText = value;
                // The tooltip is copied to the scroller so it matches this widget's.
                _scroller.ToolTipText = value;
            }
        }

        public override string HintText
        {
            get
            {
                return _textBox.HintText;
            }
            set
            {
                _textBox.HintText = value;
            }
        }

        public bool AcceptsTab
        {
            get
            {
                return _textBox.AcceptsTab;
            }
            set
            {
                _textBox.AcceptsTab = value;
            }
        }

        public override String Text
            {
                get
                {
                    // Rich mode reads the attributed string's text and plain mode reads the box's
                    // text, matching the branch the setter writes to.
                    if (_richText)
                    {
                        return _textBox.AttributedString.Text;
                    }
                    else
                    {
                        return _textBox.Text;
                    }
                }
                set
                {
                    String val = value;
                    // Null becomes an empty string, so either branch always receives a string.
                    if (val == null)
                    {
                        val = "";
                    }
                    if (_richText)
                    {
                        // The whole attributed string is replaced, so earlier formatting is
                        // dropped and DefaultAttributes apply to the new text.
                        _textBox.AttributedString = RAbsStringAttributed.Create(val, DefaultAttributes);
                    }
                    else
                    {
                        _textBox.Text = val;
                    }
                }
            }

        public override RFontFamily Font
        {
            get
            {
                // In rich mode the font is held by this widget's base rather than the inner box;
                // in plain mode it goes to the inner box.
                if (RichText)
                {
                    return base.Font;
                }
                return _textBox.Font;
            }
            set
            {
                if (RichText)
                {
                    base.Font = value;
                    return;
                }
                _textBox.Font = value;
            }
        }

        #endregion
    }
}
