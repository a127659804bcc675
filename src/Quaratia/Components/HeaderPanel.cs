/*
 * Lays out a header control above a body control inside a panel and resizes the panel to fit the
 * body. Assigning Header places it at its own margin offset, reserves room for it in the top
 * content padding, and subscribes to its move and size events so that the padding and height stay
 * current. Assigning Body stretches it to the panel width less the indent, adds it as a primary
 * control and refits the panel whenever the body's size changes. Painting outlines both children
 * when ContentsVisible is set.
 */
using System;
using System.Collections.Generic;
using Quaratia.Core;
using Quaratia.Platform;
using V0H;
using PointD = global::Quaratia.Geometry.Vector2D;
using AxControl = global::Qw3.kwG;

namespace Quaratia.Components
{
    public class HeaderPanel : Panel {

        /// <summary>
        /// Read once from the current theme when the type is initialized, so later theme changes do
        /// not alter it.
        /// </summary>
        public static readonly double HeaderSpacing = ThemeRenderer.Current.GetPanelSpacing();

        private AxControl _header;
        private AxControl _body;

        private bool _contentsVisible;

        // === Header ===
        public AxControl Header {
            get { return _header; }
            set {
                if (_header != value) {
                    if (_header != null) {
                        _header.MovedBounds -= new EventHandler<MovedEventArgs>(HeaderMoved);
                        RemovePrimary(_header);
                    }
                    _header = value;

                    if (_header != null) {
                        // Place the header at its own margin offset
                        _header.Location = new PointD(_header.GetMargin().Left, _header.GetMargin().Top);
                        // Top padding covers the header height, its vertical margin and the
                        // spacing; for example, height 20, margin height 4 and spacing 6 give 30.
                        ContentPadding.Top = _header.Height + _header.GetMargin().Height + HeaderSpacing;

                        _header.MovedBounds += new EventHandler<MovedEventArgs>(HeaderMoved);
                        _header.SizeChanged += new EventHandler(HeaderSizeChanged);

                        // During loading the header is not yet added or fitted; a later Body
                        // assignment in the Ready state does that instead.
                        if (GetLayoutState() != LayoutState.Loading) {
                            UpdateHeader();
                        }
                    }
                }
            }
        }

        public AxControl Body {
            get { return _body; }
            set {
                if (_body == value) {
                    return;
                }
                if (_body != null) {
                    RemovePrimary(_body);
                    _body.SizeChanged -= new EventHandler(BodySizeChanged);
                }
                _body = value;
                if (_body == null) {
                    return;
                }

                // Body fills the panel width less the left indent and its horizontal margin; for
                // example, width 200, indent 16 and margin width 4 give 180.
                _body.Width = Width - Indent - _body.GetMargin().Width;
                AddPrimary(_body, true);

                if (GetLayoutState() == LayoutState.Ready && _header != null) {
                    UpdateHeader();
                }

                _body.SizeChanged += new EventHandler(BodySizeChanged);
            }
        }

        /// <summary>
        /// Whether or not the contents of this panel should be displayed
        /// </summary>
        public bool ContentsVisible { get { return _contentsVisible; } set { _contentsVisible = value; } }

        public string HeaderText {
            get {
                TextLabel label = _header as TextLabel;
                if (label == null) {
                    return "";
                }
                return label.Text;
            }
        }

        /// <summary>
        /// Adds the header, adopts its preferred length as its height only when positive, and then
        /// refits the panel around the body.
        /// </summary>
        private void UpdateHeader() {
            AddPrimary(_header, true);
            if (_header.GetPreferredLength() > 0) {
                _header.Height = _header.GetPreferredLength();
            }
            FitToBody();
        }

        private void BodySizeChanged(object sender, EventArgs e) {
            FitToBody();
        }

        private void FitToBody() {
            // Both dimensions use the body's single preferred length; for example, padding width
            // 10, preferred length 80 and margin width 4 give a width of 94.
            double width = ContentPadding.Width + _body.GetPreferredLength() + _body.GetMargin().Width;
            double height = ContentPadding.Height + _body.GetPreferredLength() + _body.GetMargin().Height;
            SetSize(new SizeD(width, height));
        }

        private void HeaderMoved(object sender, EventArgs e) {
            // Repeats the Header setter's padding rule so the body stays below the header after it
            // moves.
            ContentPadding.Top = _header.Height + _header.GetMargin().Height + HeaderSpacing;
        }

        private void HeaderSizeChanged(object sender, EventArgs e) {
            // A preferred length of zero or less leaves the header height unchanged.
            if (_header.GetPreferredLength() > 0) {
                _header.Height = _header.GetPreferredLength();
            }
        }

        // === Left Indent ===
        public double Indent {
            // Indent is stored as the left content padding, which the Body setter subtracts from
            // the body width.
            get {
                return ContentPadding.Left;
            }
            set {
                ContentPadding.Left = value;
            }
        }

        public override void OnPaint(IRenderContext RC) {
            base.OnPaint(RC);

            // Outline the header and body while the contents are shown
            if (ContentsVisible) {
                // A 2-unit stroke in the theme outline color, drawn over the bounds of both the
                // header and the body.
                Stroke stroke = new Stroke(AxColors.GetOutlineColor(), 2.0);
                RC.GetRenderer().DrawRectangle(stroke, _header.GetBounds());
                RC.GetRenderer().DrawRectangle(stroke, _body.GetBounds());
            }
        }

        // Inspector lists sub-controls
        public override IEnumerable<AxControl> InspectableControls {
            // Yields Header and then Body, including null values for either one that is
            // unassigned.
            get { yield return Header;  yield return Body; }
        }
    }
}
