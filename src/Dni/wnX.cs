/*
 * Builds the compact text-formatting toolbar that wnX's annotation editor uses, and adjusts it at
 * runtime. EFNB lays the panel out vertically and adds the grid that BuildToolbar returns.
 * BuildToolbar creates the controls and ties each one to the property name it edits, through RjyT
 * for the two font boxes and through Fj5i or OjSN for the rest, then arranges them in a single
 * 30-unit row. vOKF hides lower-priority controls as the available width shrinks, OOK4 pushes one
 * text value into both font boxes, and OnPaint draws over the base painting using the theme's
 * text-box border colour.
 */
using System.Collections.Generic;

namespace Dni
{
	public partial class wnX
	{
		public class fZL : yxO.zx7
		{
			private static readonly irxv.srxh            ToolMargin = new        irxv.srxh(0d,    0d);

            private wWE.mWT                              _fontStyleBox;
            private sWC.MWO                              _bulletsButton;
            private wWE.mWT                              _fontNameBox;

            protected override void                      EFNB()
            {
                Vertical                        = true;
                NYxC(0d);
                lYUx(BuildToolbar(), true);
            }

            protected override bool                      qFNK() => false;
            protected override bool                      UFN3() => false;

            private static Quaratia.Platform.ControlSize    ToolSize    => Quaratia.Platform.ControlSize.Regular;
            private static Quaratia.Platform.ControlContext ToolContext => Quaratia.Platform.ControlContext.AnnEditor;

            private Qw3.kwG                              BuildToolbar()
            {
                _fontNameBox            = hEV.TEK.q7Ds(97d, ToolSize, ToolContext, false, true);
                _fontNameBox.FF7y(fraD.xraI.qESJ(202996));
                // mjyb is created fresh on every build and holds one pair, mapping the
                // annotation's default field name to a localized display string.
                mjyb                    = new TwoWayCollections.TwoWayDictionary<string, string>();
                mjyb.Add(AnnotationModel.Annotation.DefaultFieldName, DfF.nf1.i2JE(fraD.xraI.qESJ(51206)));
                RjyT[_fontNameBox]      = Quaratia.Constants.PName.FONT_NAME;

                _fontStyleBox           = hEV.TEK.G7Dm(90d, ToolSize, ToolContext);
                _fontStyleBox.FF7y(fraD.xraI.qESJ(202996));
                _fontStyleBox.PYL2(new NrVy.prKz(1d, 0d, 0d, 0d));
                RjyT[_fontStyleBox]     = Quaratia.Constants.PName.TYPEFACE;

                var styles  = new cwp.AwM(false, 0d, true, (IEnumerable<Qw3.kwG>)null);
                styles.PYL2(new NrVy.prKz(1d, 0d, 0d, 0d));
                // Each style toggle's tooltip is a format string filled with the platform's text
                // for its Ctrl shortcut, so the keys shown follow the platform's own key naming.
                styles.LYU6(new Qw3.kwG[]{
                    Fj5i(Quaratia.Constants.PName.BOLD      , AdaptIconToTheme(t7O.c77.bold)     , true, false, ToolMargin, DfF.nf1.K2JI(fraD.xraI.qESJ(36412)
                        , new object[]{B7o.O78.tqy7().StringForEventKeys(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.B))})),
                    Fj5i(Quaratia.Constants.PName.ITALIC    , AdaptIconToTheme(t7O.c77.italic)   , true, false, ToolMargin, DfF.nf1.K2JI(fraD.xraI.qESJ(36436)
                        , new object[]{B7o.O78.tqy7().StringForEventKeys(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.I))})),
                    Fj5i(Quaratia.Constants.PName.UNDERLINE , AdaptIconToTheme(t7O.c77.underline), true, false, ToolMargin, DfF.nf1.K2JI(fraD.xraI.qESJ(36464)
                        , new object[]{B7o.O78.tqy7().StringForEventKeys(new Quaratia.Commands.Shortcuts.CommandShortcut(Quaratia.Constants.AxKeys.Control, Quaratia.Constants.AxKeys.U))}))
                });

                // The colour control starts from the theme's primary text colour and edits
                // FORE_GROUND_FILL; its Image is then set to the text_color resource.
                var textColor = OjSN(AdaptIconToTheme(t7O.c77.text_color), hOX.TOf.Uqam().PrimaryTextColor, Quaratia.Constants.PName.FORE_GROUND_FILL, ToolSize, ToolContext, DfF.nf1.i2JE(fraD.xraI.qESJ(36498)));
                textColor.Image = t7O.c77.text_color;

                _bulletsButton = Fj5i(Quaratia.Constants.PName.BULLETED_LIST, AdaptIconToTheme(t7O.c77.bullets), true, false, ToolMargin, DfF.nf1.i2JE(fraD.xraI.qESJ(36522)));
                _bulletsButton.fYdw(ToolSize);
                _bulletsButton.vYdR(ToolContext);

                // Controls appear left to right in this order. vOKF can hide only _fontStyleBox
                // and _bulletsButton, so the font name box, the style toggles and the colour
                // control stay visible at every width.
                var row     = new cwp.AwM(false, 0d, true, (IEnumerable<Qw3.kwG>)null);
                row.PYL2(new NrVy.prKz(2d, 2d, 0d, 2d));
                row.LYU6(new Qw3.kwG[]{_fontNameBox, _fontStyleBox, styles, textColor, _bulletsButton});

                // A single star column fills the available width, and a single fixed row is 30
                // units high.
                var layout  = new GridDefinitions.GridDefinition();
                layout.CYrC(new GridSizing.GridSize[]{GridSizing.GridSize.Star});
                layout.qYrN(new GridSizing.GridSize[]{GridSizing.GridSize.Fixed(30d, double.MinValue)});
                layout.eYjO(17d);
                layout.lYUx(row, true);

                return layout;
            }

            /// <summary>
            /// Rewrites the icon's brushes and pens in place and returns the same instance. The
            /// theme test runs inside each callback, so when zqaQ() is false colours pass through
            /// unchanged, and when it is true each colour is mixed with black by 0.2 through unQJ.
            /// </summary>
            private BrbP.Jrb4 AdaptIconToTheme(BrbP.Jrb4 icon)
            {
                var image = (orK9.drKR)icon;
                image.HnM1(brush =>
                {
                    if (!hOX.TOf.Current.zqaQ()) return brush;
                    return new FrKM.ErKs(brush.Color.unQJ(XrKJ.WrKo.Black, 0.2));
                });
                image.tnMR(pen =>
                {
                    if (!hOX.TOf.Current.zqaQ()) return pen;
                    return new Rendering.Stroke(pen.Color.unQJ(XrKJ.WrKo.Black, 0.2));
                });
                return icon;
            }

            /// <summary>
            /// Below 245 both the bullets button and the font style box are hidden. From 245 up to,
            /// but not including, 345 only the style box is hidden, and at 345 or more both are
            /// shown. For example, a width of 300 shows bullets but not the style box, and exactly
            /// 245 already falls in the middle range.
            /// </summary>
            public void                                 vOKF(double contextualWidth)
			{
                if (contextualWidth < 245d)
                { _bulletsButton.Visible = false; _fontStyleBox.Visible = false; }
                else if (contextualWidth < 345d)
                { _bulletsButton.Visible = true;  _fontStyleBox.Visible = false; }
                else
                { _bulletsButton.Visible = true;  _fontStyleBox.Visible = true;  }
            }

            /// <summary>
            /// Sets the same text on both font boxes, the style box first.
            /// </summary>
            public void                                 OOK4(string                      text)
			{                                           _fontStyleBox.TYJj(text);            _fontNameBox.TYJj(text); }

            public override void                        OnPaint(N7s.v7P g)
            {
                // The canvas is taken before base.OnPaint runs and the border-colour drawing comes
                // after it, so that drawing lands on top of the base painting.
                var canvas = g.OqSN();
                base.OnPaint(g);
                var colors = hOX.TOf.Uqam().TextBoxBorderColor;
                canvas.rF5z(colors.cnQc(1d), CYQ8());
            }
        }
	}
}
