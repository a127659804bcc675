/*
 * Builds and manages the panel behind one CTo row: a title, a drag icon, a dropdown marker shown
 * while collapsed, and a gL8.dLa style editor that exists only while the panel is active. QC4V
 * creates or drops the editor through fyfO, which pairs JyfM with cyfT so the editor and
 * controller handlers follow the editor it holds. PCRH does the layout and ends by refreshing the
 * dropdown marker through eyfh. Editor resizes flow back into the controller's layout through X96.
 * The static DescribeStyle and DescribeProperty turn a style's overridden properties into a
 * comma-separated text summary.
 */
namespace UTB
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.ObjectPersistanceContext;

    public partial class CTo
    {
        public partial class pDZ : aT1.wTg<YGy.wGb>
        {
            /// <summary>
            /// The triangle label and the wider invisible area both open the row on mouse down, so
            /// the click target is larger than the glyph.
            /// </summary>
            private readonly V0H.TextLabel dropdownIcon;
            private readonly P7d.b7x dropdownArea;
            /// <summary>
            /// Held only while the panel is active. Change it only through fyfO, so the old
            /// editor's handlers are unhooked and it is disposed.
            /// </summary>
            private gL8.dLa styleEditor;
            private readonly Dictionary<IxStyleState, string> styleKeys;
            /// <summary>
            /// Last editor height seen; OnEditorHeightChanged uses it to skip Resize events that
            /// leave the height unchanged. It is 0 when there is no editor.
            /// </summary>
            private double editorHeight;

            private CTo Row() =>
                (CTo)this.Aes();

            private IxStyleState State() =>
                this.Row().KhBv;

            private IEnumerable<YJv.oJ2> Widgets
            {
                get => this.Row().Widgets;
            }

            public pDZ(tQX.ElementBase owner)
                : base(owner)
            {
                VxDz.txDm.oWct5B();
                Dictionary<IxStyleState, string> dictionary = new Dictionary<IxStyleState, string>();
                dictionary.Add(IxStyleState.Disabled, hVv.VV2.DT1g("Style_Disabled"));
                dictionary.Add(IxStyleState.Hint, hVv.VV2.DT1g("Style_Hint"));
                dictionary.Add(IxStyleState.Selected, hVv.VV2.DT1g("Style_Selected"));
                this.styleKeys = dictionary;
                // The title also comes from CTo.LhBW, so the row's state must be one of its keys
                // here too.
                this.CreateTitleLabel(CTo.LhBW[this.State()]);
                GnV.JnP icon = new GnV.JnP()
                {
                    Size = new global::Quaratia.SizeD(14.0, 13.0)
                };
                icon.MinimumSize = new global::Quaratia.SizeD(14.0, 13.0);
                // A 14x13 accessory at (13,4), left of the title at x 35. Key presses on it start
                // a drag of ix_style data through OnIconDrag, and mouse down on it is handled like
                // mouse down on the title.
                this._accessoryControl = icon;
                this._accessoryControl.KeyPress += new EventHandler<rvy.pvb>(this.OnIconDrag);
                this._accessoryControl.MouseDown += new EventHandler<QvZ.Sv4>(this.OnTitleLabelMouseDown);
                this._accessoryControl.Location = new global::Geometry.Vector2D(13.0, 4.0);
                this.AddControl(this._accessoryControl, true);
                // The dropdown glyph and its click area start hidden; eyfh shows and places them
                // after layout.
                this.dropdownIcon = new V0H.TextLabel("dropdown_triangle.png", AppRuntime.AppHost.Assets.yvN3().Pm5K(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
                {
                    VerticalAlignment = AxStringAlignment.Far,
                    Visible = false
                };
                this.dropdownIcon.MouseDown += new EventHandler<QvZ.Sv4>(this.OnDropdownMouseDown);
                P7d.b7x area = new P7d.b7x()
                {
                    Size = new global::Quaratia.SizeD(20.0, 10.0)
                };
                area.MinimumSize = new global::Quaratia.SizeD(20.0, 10.0);
                area.Visible = false;
                this.dropdownArea = area;
                this.dropdownArea.MouseDown += new EventHandler<QvZ.Sv4>(this.OnDropdownMouseDown);
                this.AddControls(new GnV.JnP[2] { this.dropdownIcon, this.dropdownArea });
                this.CreateButtons();
                this.Ahmn.Visible = false;
                // First layout runs here, after every control exists, because PCRH positions the
                // title and eyfh reads the dropdown controls.
                this.PCRH();
            }

            private void OnIconDrag(object sender, rvy.pvb e)
            {
                e.uvkq().yCxI(uvO.Hv0.ix_style, new global::Geometry.Vector2D(0.0, 0.0));
            }

            private void OnDropdownMouseDown(object sender, QvZ.Sv4 e)
            {
                // Ignored when the controller's OCUj() refuses or the panel is already active;
                // otherwise the row is expanded through GC4Z and the event is marked with
                // evkM(true).
                if (!this.cex().OCUj())
                    return;
                if (this.IsActive)
                    return;
                this.Row().GC4Z(true, false);
                e.evkM(true);
            }

            /// <summary>
            /// Updates the change marker (the readable twin's UpdateChangeMarker): while the row is
            /// collapsed and its state has a style of its own, the dropdown icon and its click area sit
            /// just right of the title, so the user sees the state is styled and can open it there;
            /// otherwise both are hidden. Runs after each layout and when the editor is toggled.
            /// </summary>
            private void eyfh()
            {
                bool show = !this.IsActive && this.Qyft() != null;
                this.dropdownIcon.Visible = show;
                this.dropdownArea.Visible = show;
                if (!show)
                    return;
                V0H.TextLabel title = this.GetTitleLabel();
                this.dropdownIcon.Location = new global::Geometry.Vector2D(title.Right + 4.0, title.Y);
                this.dropdownIcon.Height = title.Height;
                // Example: a title at y 5 with height 16 and the area's height of 10 give area y 5
                // + (16 − 10) / 2 = 8, centred on the title. x is title.Right + 4, which is at
                // least 89 after PCRH, since the title starts at 35 and is at least 50 wide.
                this.dropdownArea.Location = new global::Geometry.Vector2D(title.Right + 4.0, title.Y + (title.Height - this.dropdownArea.Height) / 2.0);
            }

            public gL8.dLa kyf4()
            {
                return this.styleEditor;
            }

            public void fyfO(gL8.dLa editor)
            {
                // The outgoing editor is unhooked before disposal, so none of its handlers runs on
                // a disposed editor; a null argument only clears the slot.
                if (this.styleEditor != null)
                {
                    this.cyfT();
                    this.styleEditor.Dispose();
                }
                this.styleEditor = editor;
                if (this.styleEditor != null)
                {
                    this.JyfM();
                }
            }

            protected override double GetHeaderHeight() =>
                this.Row().DefaultRowHeight();

            public override void QC4V()
            {
                if (this.IsActive)
                {
                    // Each activation builds a new editor for the current state and widgets, and
                    // fyfO disposes any previous one. Its height is cached before embedding, so a
                    // first Resize at the same height is ignored; Ah5w then receives the row's
                    // Current item.
                    this.fyfO(new gL8.dLa(this.GetClient().Editor, this.State(), this.Widgets));
                    this.editorHeight = this.kyf4().Height;
                    this.Vhmi(this.kyf4(), this.Hhml(), 0.0);
                    this.kyf4().Ah5w(this.Aes().Current);
                }
                else
                {
                    // Inactive case: the editor is disposed, the content is cleared with
                    // Vhmi(null, false, 0), and the cached height is reset.
                    this.fyfO(null);
                    this.Vhmi(null, false, 0.0);
                    this.editorHeight = 0.0;
                }
            }

            public override void Dispose()
            {
                // fyfO(null) unhooks and disposes the editor before the dropdown handlers are
                // removed and the base class disposes.
                this.fyfO(null);
                this.dropdownIcon.MouseDown -= new EventHandler<QvZ.Sv4>(this.OnDropdownMouseDown);
                this.dropdownArea.MouseDown -= new EventHandler<QvZ.Sv4>(this.OnDropdownMouseDown);
                base.Dispose();
            }

            public override void KCRy(global::Geometry.Vector2D location)
            {
                this.Rev(location);
            }

            protected override void FC4p(Ix7j.jx7C target, global::Strokes.StrokePen area, HgT.ag8<gT3.VTP<YGy.wGb>> predicate)
            {
                // The predicate is tested on jhWd(). When it holds, XhW7 gets true for all four
                // flags; otherwise the first flag is false and the second follows jhWd().eC4A().
                if (predicate.Invoke(this.jhWd()))
                {
                    this.XhW7(target, area, this.Bounds, true, true, true, true);
                }
                else
                {
                    this.XhW7(target, area, this.Bounds, false, this.jhWd().eC4A(), true, true);
                }
            }

            public sealed override void PCRH()
            {
                // Order matters. Width follows the controller's width, held at no less than 0. The
                // title goes at (35,5), at least 50 wide, with its text rectangle's height. Height
                // is taken from whm3 only after the content is laid out, and eyfh runs last so the
                // dropdown uses the final title bounds.
                this.Width = global::Shared.Numerics.NumberExtensions.Max(this.Row().GetController().Width, 0.0);
                this.GetTitleLabel().X = 35.0;
                this.GetTitleLabel().Y = 5.0;
                this.GetTitleLabel().Width = global::Shared.Numerics.NumberExtensions.Max(this.GetTitleLabel().Width, 50.0);
                V0H.TextLabel label = this.GetTitleLabel();
                label.Height = this.GetTitleLabel().TextRectangle.Height;
                this.nhmJ();
                // Content is laid out only while chmd() holds.
                if (this.chmd())
                {
                    this.LayoutContent();
                }
                this.Height = this.whm3();
                this.eyfh();
                base.PCRH();
            }

            /// <summary>
            /// A held editor decides: null for TitleOnly, otherwise its Bar_Background style.
            /// Without an editor, the row's widgets are checked, or the editor selection when they
            /// are null; mixed styles for the state give null, which eyfh treats as no marker.
            /// </summary>
            public HxxX.lxxp Qyft()
            {
                if (this.kyf4() != null)
                {
                    if (this.kyf4().dhfS().TitleOnly)
                        return null;
                    return this.kyf4().Style.qmBH("Bar_Background");
                }
                IEnumerable<YJv.oJ2> source = this.Widgets;
                if (source == null)
                    source = this.GetClient().Editor.Selection;
                List<YJv.oJ2> items = Wgh.zgc.ITqD<YJv.oJ2>(source);
                if (LJz.DiagramObjectExtensions.HasMixedStyles(items, this.State()))
                    return null;
                return ELP.JLl.MhfN(items, this.State());
            }

            /// <summary>
            /// Call this only while an editor is held, as fyfO does; cyfT undoes each subscription
            /// made here.
            /// </summary>
            public void JyfM()
            {
                this.kyf4().kh9p(new EventHandler<S2p.ValueEventArgs<bool>>(this.OnEditorToggled));
                this.kyf4().Resize += new EventHandler<Uvp.DvW>(this.OnEditorHeightChanged);
                this.Aes().GetController().nVv(new EventHandler(this.OnRowChanged));
            }

            private void OnRowChanged(object sender, EventArgs e)
            {
                // Selection changes reach the editor only while the panel is active and holds one.
                if (!this.IsActive || this.kyf4() == null)
                    return;
                this.kyf4().Ah5w(this.Aes().Current);
            }

            public void cyfT()
            {
                this.kyf4().ch9X(new EventHandler<S2p.ValueEventArgs<bool>>(this.OnEditorToggled));
                this.Aes().GetController().RemoveSelectedHandler(new EventHandler(this.OnRowChanged));
                this.kyf4().Resize -= new EventHandler<Uvp.DvW>(this.OnEditorHeightChanged);
            }

            private void OnEditorToggled(object sender, S2p.ValueEventArgs<bool> e) =>
                this.eyfh();

            private void OnEditorHeightChanged(object sender, EventArgs e)
            {
                // Example: the editor grows from 120 to 180, so the cache becomes 180 and the
                // controller lays out once through X96(false); a repeated Resize at 180 returns
                // here.
                if (this.editorHeight == this.kyf4().Height)
                    return;
                this.editorHeight = this.kyf4().Height;
                this.Aes().GetController().X96(false);
            }

            protected override void XC2O(EventArgs a)
            {
                // OnActivateRequested is registered with the host when one exists, and BC23
                // removes it through fs2p.
                if (this.Host != null)
                {
                    this.Host.Es2X(new EventHandler(this.OnActivateRequested));
                }
                base.XC2O(a);
            }

            protected override void BC23(EventArgs a)
            {
                if (this.Host != null)
                {
                    this.Host.fs2p(new EventHandler(this.OnActivateRequested));
                }
                base.BC23(a);
            }

            private static string DescribeStyle(object style, object context)
            {
                // Returns an empty string when SmmS(style) holds. Otherwise each part is followed
                // by ", ", so a non-empty result keeps a trailing separator.
                if (Xxsz.fxsm.SmmS(style))
                    return "";
                string result = "";
                bool fontAdded = false;
                foreach (dxd7.PropertyValue prop in ((XxxR.jxx6)style).Props)
                {
                    // Overridden FONT_WEIGHT, FONT_STRETCH and FONT_STYLE collapse into a single
                    // typeface entry, added only for the first of them. Non-overridden ones fall
                    // through to DescribeProperty, which returns null, so they add nothing.
                    if (prop.Overridden && (prop.Name == PName.FONT_WEIGHT || prop.Name == PName.FONT_STRETCH || prop.Name == PName.FONT_STYLE))
                    {
                        if (!fontAdded)
                        {
                            result = result + AppRuntime.AppHost.Options.xCni(((HxxX.lxxp)style).Typeface) + ", ";
                            fontAdded = true;
                        }
                        continue;
                    }
                    string text = DescribeProperty(prop, context);
                    if (!string.IsNullOrEmpty(text))
                        result = result + text + ", ";
                }
                if (!string.IsNullOrEmpty(result))
                    return result;
                // Fallback text used when no property produced a part.
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(206828));
            }

            /// <summary>
            /// property must be a dxd7.PropertyValue or the cast throws, and context must be an
            /// hdw.Xdn in the length and Guid branches. Non-overridden properties give null, which
            /// DescribeStyle skips. The type tests run in a fixed order and the first match
            /// decides.
            /// </summary>
            internal static string DescribeProperty(object property, object context)
            {
                dxd7.PropertyValue prop = (dxd7.PropertyValue)property;
                if (!prop.Overridden)
                    return null;

                yxda.Cxdq<bool> boolValue = property as yxda.Cxdq<bool>;
                if (boolValue != null)
                {
                    // A true value gives the lowercased property name; a false value puts that
                    // name into a localized template.
                    if (boolValue.Value)
                        return prop.Name.ToString().ToLower();
                    return hVv.VV2.IT1i(wxDc.FxDB.bJku(206860), new object[1] { prop.Name.ToString().ToLower() });
                }

                Bxdi.pxdy switchValue = property as Bxdi.pxdy;
                if (switchValue != null)
                {
                    if (switchValue.tm3X())
                        return prop.Name.ToString().ToLower();
                    return hVv.VV2.IT1i(wxDc.FxDB.bJku(206860), new object[1] { prop.Name.ToString().ToLower() });
                }

                yxda.Cxdq<GxQJ.NxQk> fillValue = property as yxda.Cxdq<GxQJ.NxQk>;
                if (fillValue != null)
                {
                    nxAg.NxAU color = fillValue.Value.Color;
                    return color.Am7z();
                }

                yxda.Cxdq<double> numberValue = property as yxda.Cxdq<double>;
                if (numberValue != null)
                {
                    // ET73 names are rounded to two places and scaled by 100, so 0.5 becomes 50.
                    // TTD5 names are converted using the document's base DPI. Other numbers are
                    // rounded to two places, so 3.14159 becomes 3.14, with midpoints rounded away
                    // from zero.
                    if (KNC.iNT.ET73(prop.Name))
                        return global::MelsaVan.StringExtensions.ToCultureString(global::Shared.Numerics.NumberExtensions.Round(numberValue.Value, 2, MidpointRounding.AwayFromZero) * 100.0);
                    if (KNC.iNT.TTD5(prop.Name))
                        return norratra.HtN.bvex(numberValue, ((hdw.Xdn)context).DocumentBaseDpi);
                    return global::MelsaVan.StringExtensions.ToCultureString(global::Shared.Numerics.NumberExtensions.Round(numberValue.Value, 2, MidpointRounding.AwayFromZero));
                }

                yxda.Cxdq<Guid> idValue = property as yxda.Cxdq<Guid>;
                // A Guid is looked up only when the name equals default(PName). It yields the
                // style sheet style's name, or a localized fallback when no style matches. Guids
                // under other names fall through to the last case.
                if (idValue != null && prop.Name == default(PName))
                {
                    HxxX.lxxp style = ((hdw.Xdn)context).rCA5().StyleSheet.GetStyle(idValue.Value, true);
                    if (style != null)
                        return style.Name;
                    return hVv.VV2.DT1g(wxDc.FxDB.bJku(206878));
                }

                yxda.Cxdq<Uxqk.uxqN> shadowValue = property as yxda.Cxdq<Uxqk.uxqN>;
                if (shadowValue != null)
                {
                    string label;
                    // Shadows get a label by kind (OUTER_SHADOW, TEXT_SHADOW, or a general label),
                    // followed by ", " and the value's TW0f text.
                    if (prop.Name == PName.OUTER_SHADOW)
                        label = hVv.VV2.DT1g(wxDc.FxDB.bJku(206976));
                    else if (prop.Name == PName.TEXT_SHADOW)
                        label = hVv.VV2.DT1g(wxDc.FxDB.bJku(206950));
                    else
                        label = hVv.VV2.DT1g(wxDc.FxDB.bJku(206922));
                    return label + ", " + shadowValue.Value.TW0f();
                }

                if (property is yxda.Cxdq<BmV.ImageAsset>)
                    return hVv.VV2.DT1g(wxDc.FxDB.bJku(85148));

                // Every other property type is described by xCyo().ToString().
                return prop.xCyo().ToString();
            }
        }
    }
}
