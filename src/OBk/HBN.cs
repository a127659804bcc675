/*
 * Accumulates style-sheet text in one StringBuilder. Each writer opens a rule for a selector with
 * BeginRule or BeginScopedRule, appends name/value declarations through WriteDeclaration, and
 * closes it with EndRule, so every opening must be paired with an EndRule before the next rule
 * starts. Declarations are derived from element bounds, rotation and opacity, fills, gradients,
 * borders, shadows, background images and text styles, many of them produced by CssStyleConverter.
 * A dictionary of RuleGeometry records what was last written under each selector key: N02F fills
 * it for a base rule, and M02o diffs a suffixed or state variant against it so that only changed
 * values are emitted. The static helpers D02n, G02Y and H02S return declaration lists instead of
 * writing, so callers can merge them into one rule.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using BmV;
using bgW;
using cBB;
using Quaratia.Platform.Controls;
using UxuM = global::Quaratia.SizeD;
using dFt;
using G2e;
using gxqi;
using Gx7D;
using GxQJ;
using hxuX;
using HxxX;
using IxxO;
using Jm8;
using lxxt;
using nxAg;
using nxqb;
using oP8;
using QJL;
using QxQ9;
using SxQx = global::Quaratia.RectD;
using Rxx1;
using vxqL = global::Geometry.Vector2D;
using YJv;

namespace OBk
{
    /// <summary>
    /// One instance owns one output buffer. All writers append to it in call order, and nothing in
    /// this class clears or trims it.
    /// </summary>
    public class HBN
    {
        /// <summary>
        /// Output buffer, pre-sized to 4096 characters and exposed through u0fk(). Every
        /// Begin/Write/End helper appends here.
        /// </summary>
        private readonly StringBuilder _css;
        /// <summary>
        /// Context handed to CssStyleConverter, Ecx.Rcs.r0na and the saturation lookups through
        /// n0f1(). It stays null when the parameterless constructor is used.
        /// </summary>
        private readonly QBo _context;
        /// <summary>
        /// When true, M02o, N02F, WriteShapeStyle, d026, e02r, N02p, A02X and I02j return without
        /// writing anything. The other writers do not consult it.
        /// </summary>
        private bool _suppressOutput;
        /// <summary>
        /// Last geometry written per rule key. N02F overwrites its entry unconditionally, M02o
        /// updates one only for stateless or MouseOver rules that changed, and only M02o reads it
        /// back.
        /// </summary>
        private readonly Dictionary<string, RuleGeometry> _writtenGeometry;
        /// <summary>
        /// Switches BeginRule to the scoped opening format unless the caller passes direct. Set
        /// through h0fl.
        /// </summary>
        private bool _scoped;
        private static HBN s_instance;

        [System.Runtime.CompilerServices.SpecialName]
        public StringBuilder u0fk()
        {
            return _css;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public QBo n0f1()
        {
            return _context;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool E0fQ()
        {
            return _suppressOutput;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void y0fG(bool value)
        {
            _suppressOutput = value;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the buffer and geometry dictionary
        /// exist before the context is stored.
        /// </summary>
        public HBN(QBo context)
            : this()
        {
            VxDz.txDm.oWct5B();
            _context = context;
        }

        public HBN()
        {
            VxDz.txDm.oWct5B();
            _writtenGeometry = new Dictionary<string, RuleGeometry>();
            _css = new StringBuilder(4096);
        }

        /// <summary>
        /// Writes a variant rule (base selector plus optional suffix and state) containing only the
        /// geometry that differs from the closest previously recorded rule, followed by any extra
        /// declarations.
        /// </summary>
        public void M02o(string selector, Qxqy bounds, double rotation, double opacity, string suffix, IxStyleState state = IxStyleState.Normal, Dictionary<string, string> declarations = null)
        {
            if (E0fQ())
            {
                return;
            }
            // The MouseOver name is resolved up front because a MouseDown variant falls back to
            // the MouseOver entry before the plain selector.
            string stateName = QJL.uJj.HTrq(state);
            string mouseOverName = QJL.uJj.HTrq(IxStyleState.MouseOver);
            // When LWyC() is false the bounds are normalised with MWMV(0), the same form N02F
            // stores. Otherwise they are kept unchanged and no position is written later.
            Qxqy rounded = ((!bounds.LWyC()) ? bounds.MWMV(0) : bounds);
            // A state only counts when its name is non-empty and kmJ.Amk.Normal rejects it.
            // hasState therefore gates both the key suffix and the recording rule below.
            bool hasState = global::MelsaVan.StringExtensions.IsNotEmpty(stateName) && !kmJ.Amk.Normal(state);
            bool hasSuffix = global::MelsaVan.StringExtensions.IsNotEmpty(suffix);
            RuleGeometry previous = null;
            // Lookups go from most to least specific. For a suffixed state the order is
            // selector+suffix+MouseOver (MouseDown only), then selector+suffix, then
            // selector+state. The string from bJku(1512) joins every part, matching how keys are
            // built below.
            if (hasState && hasSuffix)
            {
                if (state == IxStyleState.MouseDown)
                {
                    previous = Wgh.zgc.jT4N(_writtenGeometry, selector + wxDc.FxDB.bJku(1512) + suffix + wxDc.FxDB.bJku(1512) + mouseOverName, null);
                }
                if (previous == null)
                {
                    previous = Wgh.zgc.jT4N(_writtenGeometry, selector + wxDc.FxDB.bJku(1512) + suffix, null);
                }
                if (previous == null)
                {
                    previous = Wgh.zgc.jT4N(_writtenGeometry, selector + wxDc.FxDB.bJku(1512) + stateName, null);
                }
            }
            // Also reached for an unsuffixed MouseDown, so a pressed state is diffed against the
            // hover rule when one was recorded.
            if (previous == null && state == IxStyleState.MouseDown)
            {
                previous = Wgh.zgc.jT4N(_writtenGeometry, selector + wxDc.FxDB.bJku(1512) + mouseOverName, null);
            }
            // The last fallback is the bare selector, which is what N02F records for the base
            // rule.
            if (previous == null)
            {
                previous = Wgh.zgc.jT4N(_writtenGeometry, selector, null);
            }
            // Bounds use exact inequality, while rotation and opacity use a 1E-05 tolerance. For
            // example, a previous rotation of 0 and a new rotation of 0.000001 count as unchanged,
            // but a previous opacity of 1.0 and a new 0.5 mark the rule changed.
            bool changed = previous == null || previous.Bounds != rounded || !global::Shared.Numerics.NumberExtensions.IsNear(previous.Rotation, rotation, 1E-05) || !global::Shared.Numerics.NumberExtensions.IsNear(previous.Opacity, opacity, 1E-05);
            // The key appends the suffix before the state. WriteShapeStyle and I02j append them in
            // the opposite order, so the same pair yields different keys there.
            string key = selector;
            if (hasSuffix)
            {
                key = key + wxDc.FxDB.bJku(1512) + suffix;
            }
            if (hasState)
            {
                key = key + wxDc.FxDB.bJku(1512) + stateName;
            }
            // The rule is opened even when nothing changed, so the optional declarations are still
            // emitted, possibly in an otherwise empty rule.
            BeginRule(key);
            if (changed)
            {
                // Keys containing the string from bJku(315996) never receive an opacity
                // declaration.
                bool skipOpacity = key.Contains(wxDc.FxDB.bJku(315996));
                // Passing previous lets GetPositionDeclarations skip the position-type declaration
                // and any side that is unchanged.
                if ((previous == null || previous.Bounds != rounded) && !rounded.LWyC())
                {
                    WriteChangedPosition(rounded, previous);
                }
                if (previous == null || !global::Shared.Numerics.NumberExtensions.IsNear(previous.Rotation, rotation, 1E-05))
                {
                    WriteRotation(rotation, previous);
                }
                if (!skipOpacity && (previous == null || !global::Shared.Numerics.NumberExtensions.IsNear(previous.Opacity, opacity, 1E-05)))
                {
                    WriteOpacity(opacity, previous);
                }
            }
            WriteOptionalDeclarations(declarations);
            EndRule();
            // Only stateless and MouseOver variants are recorded, so later MouseDown lookups find
            // the hover geometry. A MouseDown rule never becomes the reference for anything.
            if ((!hasState || state == IxStyleState.MouseOver) && changed)
            {
                _writtenGeometry[key] = new RuleGeometry
                {
                    Bounds = rounded,
                    Rotation = rotation,
                    Opacity = opacity
                };
            }
        }

        /// <summary>
        /// Opens the rule with direct set, so it always uses the plain opening format even while
        /// _scoped is on.
        /// </summary>
        public void s028(string selector, Dictionary<string, string> declarations)
        {
            BeginRule(selector, true);
            WriteOptionalDeclarations(declarations);
            EndRule();
        }

        /// <summary>
        /// Writes a rule for the selector followed by the fixed string from bJku(316008) and, when
        /// the suffix is non-empty, the joining string plus suffix.
        /// </summary>
        public void D02d(string selector, bool direct, string suffix, Dictionary<string, string> declarations)
        {
            string textSelector = wxDc.FxDB.bJku(316008);
            string suffixPart;
            if (!global::MelsaVan.StringExtensions.IsNotEmpty(suffix))
            {
                suffixPart = "";
            }
            else
            {
                suffixPart = wxDc.FxDB.bJku(1512) + suffix;
            }
            BeginRule(selector + textSelector + suffixPart, direct);
            WriteOptionalDeclarations(declarations);
            EndRule();
        }

        /// <summary>
        /// Emits a fixed two-declaration rule for the selector followed by the string from
        /// bJku(316024).
        /// </summary>
        public void g029(string selector)
        {
            BeginRule(selector + wxDc.FxDB.bJku(316024));
            WriteDeclaration(wxDc.FxDB.bJku(80928), wxDc.FxDB.bJku(316040));
            WriteDeclaration(wxDc.FxDB.bJku(80840), wxDc.FxDB.bJku(31074));
            EndRule();
        }

        /// <summary>
        /// Unlike WritePosition, the raw X, Y, Width and Height are written without MWMV
        /// normalisation and without the -1 width/height check. The text object's own styles follow
        /// inside the same rule.
        /// </summary>
        public void v02H(string selector, Qxqy bounds, RichTextObject text)
        {
            BeginRule(selector);
            WriteDeclaration(wxDc.FxDB.bJku(314316), wxDc.FxDB.bJku(316040));
            WriteDeclaration(wxDc.FxDB.bJku(316050), wxDc.FxDB.bJku(316070));
            WriteDeclaration(wxDc.FxDB.bJku(316090), wxDc.FxDB.bJku(316108));
            WriteDeclaration(wxDc.FxDB.bJku(80928), global::MelsaVan.StringExtensions.ToUnitString(bounds.X));
            WriteDeclaration(wxDc.FxDB.bJku(80918), global::MelsaVan.StringExtensions.ToUnitString(bounds.Y));
            WriteDeclaration(wxDc.FxDB.bJku(80840), global::MelsaVan.StringExtensions.ToUnitString(bounds.Width));
            WriteDeclaration(wxDc.FxDB.bJku(80854), global::MelsaVan.StringExtensions.ToUnitString(bounds.Height));
            WriteElementStyle(text);
            EndRule();
        }

        /// <summary>
        /// Writes the base rule for an element and records its geometry so that later M02o variants
        /// can diff against it. When withText is set, a separate text rule is appended after this
        /// one closes.
        /// </summary>
        public void N02F(string selector, Qxqy bounds, double rotation = 0.0, double opacity = 1.0, oJ2 element = null, Dictionary<string, string> declarations = null, IEnumerable<ValueTypes.ValuePair<string, string>> extraDeclarations = null, bool direct = false, FrameScrollBars scrollBars = FrameScrollBars.None, bool showBorder = false, bool withText = false)
        {
            VectorShape vectorShape = element as VectorShape;
            // GenerateCompoundForStyle is evaluated before the suppression check, so it runs even
            // when nothing is written.
            bool isCompound = vectorShape != null && vectorShape.GenerateCompoundForStyle(false);
            if (E0fQ())
            {
                return;
            }
            BeginRule(selector, direct);
            // This declaration always comes first. showBorder only selects which of two values it
            // gets.
            WriteDeclaration(wxDc.FxDB.bJku(314316), showBorder ? wxDc.FxDB.bJku(316120) : wxDc.FxDB.bJku(316040));
            // Overwrites any entry for this selector unconditionally, using the MWMV(0) form even
            // when LWyC() is true.
            _writtenGeometry[selector] = new RuleGeometry
            {
                Bounds = bounds.MWMV(0),
                Rotation = rotation,
                Opacity = opacity,
                IsCompound = isCompound
            };
            if (!bounds.LWyC())
            {
                WritePosition(bounds, wxDc.FxDB.bJku(316070), null, 0);
            }
            if (withText)
            {
                WriteDeclaration(wxDc.FxDB.bJku(316090), wxDc.FxDB.bJku(316108));
            }
            if (scrollBars != FrameScrollBars.None)
            {
                WriteDeclaration(wxDc.FxDB.bJku(316130), uJj.FTp0(scrollBars));
            }
            // With no previous geometry, a zero rotation and an opacity of one are omitted, so the
            // defaults add no declarations.
            WriteRotation(rotation);
            WriteOpacity(opacity);
            WriteOptionalDeclarations(declarations);
            if (extraDeclarations != null)
            {
                foreach (ValueTypes.ValuePair<string, string> item in extraDeclarations)
                {
                    WriteDeclaration(item.First, item.Second);
                }
            }
            // ListBox elements get no converter text styles in this rule.
            if (!(element is ListBox))
            {
                WriteElementStyle(element);
            }
            EndRule();
            // The text rule is written only after EndRule, because O022 opens its own rule.
            if (withText)
            {
                O022(selector, element, direct);
            }
        }

        /// <summary>
        /// Appends the converter's text styles for the element. Nothing is written for a null or
        /// contained element.
        /// </summary>
        private void WriteElementStyle(oJ2 element, bool skipFontStyle = false)
        {
            if (element == null || element.IsContained)
            {
                return;
            }
            Dictionary<string, string> style = global::Quaratia.Rapid.Exporting.CssStyleConverter.GetTextStyles(element.MyStyle, n0f1(), false, element.r00O().Typeface, false);
            foreach (KeyValuePair<string, string> item in style)
            {
                // Drops two keys, the same two that I02j rewrites from group values. g0fw uses
                // this mode.
                if (skipFontStyle)
                {
                    if (item.Key == wxDc.FxDB.bJku(285344))
                    {
                        continue;
                    }
                    if (item.Key == wxDc.FxDB.bJku(271228))
                    {
                        continue;
                    }
                }
                WriteDeclaration(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Writes the text sub-rule for an element: vertical alignment, padding and sizing, emitted
        /// through D02d with an empty suffix.
        /// </summary>
        public void O022(string selector, oJ2 element, bool direct)
        {
            VectorShape vectorShape = element as VectorShape;
            SxQx padding;
            // The element must be a VectorShape or a DiagramObject. Otherwise the cast throws
            // InvalidCastException, and a null element fails at GetPadding.
            if (vectorShape != null)
            {
                padding = vectorShape.PaddingForText();
            }
            else
            {
                padding = ((DiagramObject)element).GetPadding();
            }
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            dictionary[wxDc.FxDB.bJku(316050)] = wxDc.FxDB.bJku(316070);
            // Three-way choice: Center takes one value, Far another, and every other alignment the
            // third.
            dictionary[wxDc.FxDB.bJku(316150)] = (G2e.a2K.Center(element.VerticalAlignment) ? wxDc.FxDB.bJku(180778) : ((!G2e.a2K.Far(element.VerticalAlignment)) ? wxDc.FxDB.bJku(316174) : wxDc.FxDB.bJku(316198)));
            // Padding is formatted in top, right, bottom, left order into a single value.
            dictionary[wxDc.FxDB.bJku(316218)] = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316236), padding.Top, padding.Right, padding.Bottom, padding.Left);
            dictionary[wxDc.FxDB.bJku(316286)] = wxDc.FxDB.bJku(316310);
            // SelectionButton text rules omit this width declaration.
            if (!(element is SelectionButton))
            {
                dictionary[wxDc.FxDB.bJku(80840)] = wxDc.FxDB.bJku(31074);
            }
            D02d(selector, direct, "", dictionary);
        }

        /// <summary>
        /// Derives the selector from the context and forces direct, so the plain opening format is
        /// used regardless of _scoped.
        /// </summary>
        public void Y02f(QBo context, oJ2 element)
        {
            O022(context.a054(element), element, true);
        }

        /// <summary>
        /// Applies WWyQ() to the bounds before they reach WriteShapeStyle.
        /// </summary>
        public void T025(string selector, Qxqy bounds, oJ2 element, IxStyleState state = IxStyleState.Normal, string suffix = "")
        {
            WriteShapeStyle(selector, bounds.WWyQ(), element, state, suffix);
        }

        /// <summary>
        /// Collects fill, image, border and shadow declarations into one list and passes it to N02F
        /// as extra declarations, so the shape is written as a single base rule.
        /// </summary>
        private void WriteShapeStyle(string selector, Qxqy bounds, oJ2 element, IxStyleState state = IxStyleState.Normal, string suffix = "")
        {
            if (E0fQ())
            {
                return;
            }
            List<ValueTypes.ValuePair<string, string>> list = new List<ValueTypes.ValuePair<string, string>>();
            // Fill, border and shadow colours all use the same saturation, read from the context's
            // h0eV() group.
            double saturation = Xxsz.fxsm.ColorSaturation(n0f1().h0eV());
            double thickness = element.BorderWidth;
            list.AddRange(D02n(element.Fill, saturation, bounds));
            VectorShape vectorShape = element as VectorShape;
            if (vectorShape != null)
            {
                ImageAsset image = vectorShape.Image;
                // Image declarations are added only when the shape has a non-empty image. For SVG
                // images a repeat-aware copy is made from the shape's ImageRepeat first.
                if (!image.IsEmpty())
                {
                    ImageAsset source = image.IsSvg() ? image.CreateForRepeat(vectorShape.r00O().ImageRepeat, true) : image;
                    string imagePath = Ecx.Rcs.r0na(source, selector, n0f1());
                    list.AddRange(GetImageDeclarations(selector, bounds, vectorShape, imagePath));
                }
            }
            // Border declarations come after the fill and image ones, and shadows come last, so
            // the output keeps that order.
            list.AddRange(G02Y(thickness, element.LinePattern, element.BorderFill, element.BorderVisibility, element.CornerRadius, element.CornerVisibility, element.uCEn().BoxModel, saturation));
            list.AddRange(H02S(element.OuterShadow, element.InnerShadow, saturation));
            string key = selector;
            // The state name is appended before the suffix, the reverse of M02o's order.
            if (state != IxStyleState.Normal)
            {
                key = key + wxDc.FxDB.bJku(1512) + uJj.HTrq(state);
            }
            if (suffix != "")
            {
                key = key + wxDc.FxDB.bJku(1512) + suffix;
            }
            // Rotation 0 and opacity 1 are passed, so N02F writes neither declaration for shapes.
            N02F(key, bounds, 0.0, 1.0, element, null, list, false, FrameScrollBars.None, false, false);
        }

        /// <summary>
        /// Scales the image uniformly to cover or fit the bounds and truncates the result to whole
        /// units. For bounds 200×100 and an image 50×50 the scales are 4 and 2: cover gives 200×200
        /// and contain gives 100×100. The image size must be non-zero.
        /// </summary>
        private static void ScaleImageSize(Qxqy bounds, UxuM imageSize, bool cover, out int width, out int height)
        {
            double horizontalScale = bounds.Width / imageSize.Width;
            double verticalScale = bounds.Height / imageSize.Height;
            double scale = cover ? Math.Max(horizontalScale, verticalScale) : Math.Min(horizontalScale, verticalScale);
            width = (int)(imageSize.Width * scale);
            height = (int)(imageSize.Height * scale);
        }

        /// <summary>
        /// Returns a numeric offset for Center or Far and a fixed string otherwise. For available
        /// 200 and size 50, Center gives 75 and Far gives 150. An image larger than the space gives
        /// a negative offset.
        /// </summary>
        private static string GetAlignedOffset(double available, double size, LayoutAlignment alignment)
        {
            if (alignment == LayoutAlignment.Center)
            {
                return global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316334), 0.5 * (available - size));
            }
            if (alignment == LayoutAlignment.Far)
            {
                return global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316334), available - size);
            }
            return wxDc.FxDB.bJku(316356);
        }

        /// <summary>
        /// Combines outer and inner shadows into one value and returns it under three keys. The
        /// list stays empty when the combined value is empty.
        /// </summary>
        public static IEnumerable<ValueTypes.ValuePair<string, string>> H02S(object outerShadow, object innerShadow, double saturation)
        {
            List<ValueTypes.ValuePair<string, string>> list = new List<ValueTypes.ValuePair<string, string>>();
            string shadow = global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssShadow(outerShadow, false, saturation);
            // A null inner shadow maps to the sentinel string from bJku(271380), which is also
            // compared against the outer value below.
            string inner = ((innerShadow == null) ? wxDc.FxDB.bJku(271380) : global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssBoxShadow(innerShadow, true, saturation));
            if (inner != wxDc.FxDB.bJku(271380))
            {
                // If the outer value is the sentinel, the inner shadow replaces it. Otherwise the
                // two are joined with the string from bJku(13712), outer first.
                shadow = ((!(shadow != wxDc.FxDB.bJku(271380))) ? inner : (shadow + wxDc.FxDB.bJku(13712) + inner));
            }
            if (global::MelsaVan.StringExtensions.IsNotEmpty(shadow))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316368), shadow));
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316402), shadow));
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316442), shadow));
            }
            return list;
        }

        /// <summary>
        /// Returns background declarations for a solid (Dxup) or LinearGradient fill. Any other
        /// fill, including null, yields an empty list.
        /// </summary>
        public static IEnumerable<ValueTypes.ValuePair<string, string>> D02n(object fill, double saturation, Qxqy bounds)
        {
            StopFormatter formatter = new StopFormatter();
            formatter.saturation = saturation;
            List<ValueTypes.ValuePair<string, string>> list = new List<ValueTypes.ValuePair<string, string>>();
            Dxup solidFill = fill as Dxup;
            LinearGradient gradientFill = fill as LinearGradient;

            // Solid fills produce two declarations, the second being the saturation-adjusted
            // colour as rgba.
            if (solidFill != null)
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316466), wxDc.FxDB.bJku(316490)));
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316508), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRgba(solidFill.Color.nm7U(formatter.saturation))));
            }
            else if (gradientFill != null)
            {
                double angle;
                // Stops are projected onto the bounds, which also yields the gradient angle used
                // below.
                List<WxQE> stops = gradientFill.ProjectStops((IPointQuad)bounds, out angle);
                // The output angle is the projected angle plus 90, wrapped at 360. For an angle of
                // 30 this gives 120, and the legacy form below gives 330. C# % keeps the sign, so
                // an angle of -100 gives -10.
                double cssAngle = (angle + 90.0) % 360.0;
                // Folds the stops into one string, starting from empty. Each Format call receives
                // the text so far and extends it.
                string stopList = Wgh.zgc.OT4v<WxQE, string>(stops, "", new Func<string, WxQE, string>(formatter.Format));
                string gradient = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316544), cssAngle, stopList);
                string legacyGradient = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316544), (360.0 - angle) % 360.0, stopList);
                // All three entries share one key, which is why a list is used: a Dictionary would
                // keep only the last. The two prefixed variants come before the plain gradient.
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316466), wxDc.FxDB.bJku(316600) + legacyGradient));
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316466), wxDc.FxDB.bJku(316620) + gradient));
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316466), gradient));
            }
            return list;
        }

        /// <summary>
        /// Builds the image, repeat, size and position declarations for a shape's background image,
        /// using the image path already resolved by the caller.
        /// </summary>
        private IEnumerable<ValueTypes.ValuePair<string, string>> GetImageDeclarations(string selector, Qxqy bounds, VectorShape shape, string imagePath)
        {
            List<ValueTypes.ValuePair<string, string>> declarations = new List<ValueTypes.ValuePair<string, string>>
            {
                new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316634), global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316670), imagePath))
            };
            LayoutAlignment horizontal = shape.r00O().ImageAlignment.Horizontal;
            LayoutAlignment vertical = shape.r00O().ImageAlignment.Vertical;
            // Starts from the image's own size, which is used unchanged for Repeat, RepeatX,
            // RepeatY and any unlisted mode.
            int width = (int)shape.Image.Width;
            int height = (int)shape.Image.Height;
            // Default repeat value, kept for the stretch modes and any unlisted mode.
            string repeat = wxDc.FxDB.bJku(316706);
            switch (shape.r00O().ImageRepeat)
            {
                case ImageRepeat.Repeat:
                    repeat = wxDc.FxDB.bJku(316768);
                    break;
                case ImageRepeat.RepeatX:
                    repeat = wxDc.FxDB.bJku(316728);
                    break;
                case ImageRepeat.RepeatY:
                    repeat = wxDc.FxDB.bJku(316748);
                    break;
                // Cover and contain rescale uniformly through ScaleImageSize, while Stretch below
                // takes the bounds size exactly.
                case ImageRepeat.StretchCover:
                    ScaleImageSize(bounds, shape.Image.Size, true, out width, out height);
                    break;
                case ImageRepeat.StretchContain:
                    ScaleImageSize(bounds, shape.Image.Size, false, out width, out height);
                    break;
                case ImageRepeat.Stretch:
                    width = (int)bounds.Width;
                    height = (int)bounds.Height;
                    break;
            }
            declarations.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316784), repeat));
            declarations.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316822), global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316856), width, height)));
            string left;
            string top;
            // If either axis is centred, both axes use numeric offsets from GetAlignedOffset, so a
            // non-centred axis gets its Far offset or the Near string from there.
            if (horizontal == LayoutAlignment.Center || vertical == LayoutAlignment.Center)
            {
                left = GetAlignedOffset(bounds.Width, width, horizontal);
                top = GetAlignedOffset(bounds.Height, height, vertical);
            }
            else
            {
                // With no centring, each axis picks one of two fixed strings depending on whether
                // its alignment is Far.
                left = ((horizontal != LayoutAlignment.Far) ? wxDc.FxDB.bJku(316882) : wxDc.FxDB.bJku(316896));
                top = ((vertical != LayoutAlignment.Far) ? wxDc.FxDB.bJku(316912) : wxDc.FxDB.bJku(316924));
            }
            // The left and top parts are concatenated directly into one value, so each part
            // carries its own spacing.
            declarations.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316942), left + top));
            return declarations;
        }

        /// <summary>
        /// Returns border, per-edge visibility and corner-radius declarations. borderFill must be
        /// an NxQk, because it is cast whenever a positive width and non-None style reach the
        /// transparency check.
        /// </summary>
        public static IEnumerable<ValueTypes.ValuePair<string, string>> G02Y(double borderWidth, LineStyle lineStyle, object borderFill, Position borderVisibility, double cornerRadius, Position cornerVisibility, BoxModel boxModel, double saturation)
        {
            List<ValueTypes.ValuePair<string, string>> list = new List<ValueTypes.ValuePair<string, string>>();
            // A border is written only for a positive width, a line style other than None, and a
            // non-transparent fill. Otherwise a single sentinel declaration is emitted instead.
            if (borderWidth > 0.0 && lineStyle != LineStyle.None && !((NxQk)borderFill).IsTransparent)
            {
                // Only the BorderBox model adds this declaration, the same pair O022 writes for
                // text rules.
                if (boxModel == BoxModel.BorderBox)
                {
                    list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316286), wxDc.FxDB.bJku(316310)));
                }
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(314316), global::MelsaVan.StringExtensions.ToUnitString(borderWidth)));
                string value = wxDc.FxDB.bJku(41370);
                // Dotted-style and dashed-style line patterns map to two values. Every other style
                // keeps the default from bJku(41370).
                switch (lineStyle)
                {
                    case LineStyle.DashDot:
                    case LineStyle.DashDotDot:
                    case LineStyle.Dot:
                        {
                            value = wxDc.FxDB.bJku(285612);
                            break;
                        }
                    case LineStyle.LongDashShortDash:
                    case LineStyle.LongDash:
                    case LineStyle.MediumDash:
                    case LineStyle.ShortDash:
                        {
                            value = wxDc.FxDB.bJku(285596);
                            break;
                        }
                }
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(316984), value));
                NxAU color = ((NxQk)borderFill).Color;
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(314126), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRgba(color.nm7U(saturation))));
            }
            else
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317012), wxDc.FxDB.bJku(271380)));
            }
            // Each edge whose flag is clear in borderVisibility gets its own override declaration,
            // independent of the border test above.
            if (!a2K.HvxU(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317028), wxDc.FxDB.bJku(316040)));
            }
            if (!a2K.Rvx6(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317054), wxDc.FxDB.bJku(316040)));
            }
            if (!a2K.ivxp(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317078), wxDc.FxDB.bJku(316040)));
            }
            if (!a2K.HvxA(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317106), wxDc.FxDB.bJku(316040)));
            }
            // Corner radius is always written, even when no border is drawn.
            list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317136), global::MelsaVan.StringExtensions.ToUnitString(cornerRadius)));
            // A corner is overridden when its own corner flag is clear or its two adjoining edges
            // differ in visibility. For example, with all flags set no corner is touched, but
            // hiding the HvxU edge alone overrides the HvxU and HvxA corners.
            if (!a2K.HvxU(cornerVisibility) || a2K.HvxU(borderVisibility) != a2K.Rvx6(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317166), wxDc.FxDB.bJku(316040)));
            }
            if (!a2K.Rvx6(cornerVisibility) || a2K.ivxp(borderVisibility) != a2K.Rvx6(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317214), wxDc.FxDB.bJku(316040)));
            }
            if (!a2K.ivxp(cornerVisibility) || a2K.ivxp(borderVisibility) != a2K.HvxA(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317264), wxDc.FxDB.bJku(316040)));
            }
            if (!a2K.HvxA(cornerVisibility) || a2K.HvxU(borderVisibility) != a2K.HvxA(borderVisibility))
            {
                list.Add(new ValueTypes.ValuePair<string, string>(wxDc.FxDB.bJku(317320), wxDc.FxDB.bJku(316040)));
            }
            return list;
        }

        /// <summary>
        /// Writes a two-declaration offset rule from the group's dmkc() value and Vmk6() edge
        /// flags.
        /// </summary>
        public void d026(string selector, hxx0 group)
        {
            if (E0fQ())
            {
                return;
            }
            double offset = group.dmkc().Value;
            // The negated test also returns for NaN, so only a strictly positive offset produces a
            // rule.
            if (!(offset > 0.0))
            {
                return;
            }
            Position edges = group.Vmk6().Value;
            BeginRule(selector);
            // A set flag writes the negated offset, otherwise zero. With an offset of 8 and only
            // HvxU set, the two values are -8 and 0.
            WriteDeclaration(wxDc.FxDB.bJku(80928), global::MelsaVan.StringExtensions.ToUnitString(a2K.HvxU(edges) ? -offset : 0.0));
            WriteDeclaration(wxDc.FxDB.bJku(80918), global::MelsaVan.StringExtensions.ToUnitString(a2K.Rvx6(edges) ? -offset : 0.0));
            EndRule();
        }

        /// <summary>
        /// Writes a point-positioned rule, adding the hiding declaration via T02A when not visible.
        /// </summary>
        public void e02r(string selector, vxqL point, bool visible, Dictionary<string, string> declarations = null)
        {
            if (E0fQ())
            {
                return;
            }
            BeginRule(selector);
            // Coordinates are rounded half away from zero, so 2.5 becomes 3 and -2.5 becomes -3.
            WritePoint(point);
            T02A(visible, ref declarations);
            WriteOptionalDeclarations(declarations);
            EndRule();
        }

        public void N02p(string selector, Qxqy bounds, bool visible, Dictionary<string, string> declarations = null)
        {
            if (!E0fQ())
            {
                BeginRule(selector);
                // Uses the position value from bJku(317374) rather than the one N02F and I02j use.
                WritePosition(bounds, wxDc.FxDB.bJku(317374), null, 0);
                T02A(visible, ref declarations);
                WriteOptionalDeclarations(declarations);
                EndRule();
            }
        }

        /// <summary>
        /// Writes a pinned-panel rule from the converter's pinned position styles, then the
        /// optional overflow, visibility, rotation and caller declarations in that order.
        /// </summary>
        public void A02X(string selector, DynamicPanel panel, bool overflowVisible = true, bool visible = true, bool withFill = true, double rotation = 0.0, Dictionary<string, string> declarations = null)
        {
            if (!E0fQ())
            {
                BeginRule(selector);
                WriteDeclarations(global::Quaratia.Rapid.Exporting.CssStyleConverter.GetPinnedPositionStyles(panel, withFill));
                if (!overflowVisible)
                {
                    // Same key that N02F uses for scroll bars.
                    WriteDeclaration(wxDc.FxDB.bJku(316130), wxDc.FxDB.bJku(317394));
                }
                T02A(visible, ref declarations);
                WriteRotation(rotation);
                WriteOptionalDeclarations(declarations);
                EndRule();
            }
        }

        /// <summary>
        /// Adds the hiding declaration when not visible. The dictionary is passed by ref so that a
        /// null one can be allocated and handed back. When visible, it is left as is, possibly
        /// null, and an existing entry for the key is overwritten.
        /// </summary>
        public void T02A(bool visible, ref Dictionary<string, string> declarations)
        {
            if (!visible)
            {
                if (declarations == null)
                {
                    declarations = new Dictionary<string, string>();
                }
                declarations[wxDc.FxDB.bJku(317410)] = wxDc.FxDB.bJku(317394);
            }
        }

        /// <summary>
        /// Writes the rule for a plain text input: position, padding, text styles and optional
        /// group-driven font and colour overrides.
        /// </summary>
        public void I02j(PlainTextObject textObject, string selector, QBo context, bool editable, Qxqy bounds, string suffix, IxStyleState state = IxStyleState.Normal)
        {
            if (E0fQ())
            {
                return;
            }
            string key = selector;
            // The state is appended before the suffix, as in WriteShapeStyle.
            if (state != IxStyleState.Normal)
            {
                key = key + wxDc.FxDB.bJku(1512) + QJL.uJj.HTrq(state);
            }
            if (suffix != "")
            {
                key = key + wxDc.FxDB.bJku(1512) + suffix;
            }
            BeginRule(key);
            WritePosition(bounds, wxDc.FxDB.bJku(316070), null, 0);
            Quaratia.Platform.Controls.Capabilities capabilities = textObject.Capabilities;
            SxQx padding = textObject.GetPadding();
            SxQx textPadding;
            SxQx borderOffset;
            // Negative padding sides are moved into a border offset, leaving non-negative text
            // padding.
            bool adjusted = SplitNegativePadding(padding, out textPadding, out borderOffset);
            // Padding is written only if at least one side differs from zero by more than 1E-05.
            if (!(global::Shared.Numerics.NumberExtensions.IsZero(textPadding.Top, 1E-05) && global::Shared.Numerics.NumberExtensions.IsZero(textPadding.Right, 1E-05) && global::Shared.Numerics.NumberExtensions.IsZero(textPadding.Bottom, 1E-05) && global::Shared.Numerics.NumberExtensions.IsZero(textPadding.Left, 1E-05)))
            {
                WriteDeclaration(wxDc.FxDB.bJku(316218), global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316236), textPadding.Top, textPadding.Right, textPadding.Bottom, textPadding.Left));
            }
            // The border declaration appears only when some padding side was negative.
            if (adjusted)
            {
                WriteDeclaration(wxDc.FxDB.bJku(314316), global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316236), borderOffset.Top, borderOffset.Right, borderOffset.Bottom, borderOffset.Left));
            }
            Dictionary<string, string> style = global::Quaratia.Rapid.Exporting.CssStyleConverter.GetTextStyles(textObject.r00O(), context, false, null, false);
            // The converter's horizontal-alignment entry is kept only when the capabilities allow
            // horizontal alignment. The key removed next is dropped unconditionally.
            if (!CapabilitiesHelper.HasAnyHorizontalAlign(capabilities))
            {
                style.Remove(wxDc.FxDB.bJku(317434));
            }
            style.Remove(wxDc.FxDB.bJku(317458));
            WriteDeclarations(style);
            // Same key/value pairs that s0fy writes, in the opposite order.
            WriteDeclaration(wxDc.FxDB.bJku(316508), wxDc.FxDB.bJku(317484));
            WriteDeclaration(wxDc.FxDB.bJku(314126), wxDc.FxDB.bJku(317484));
            // When the context has a group, these declarations follow the converter's styles in
            // the same rule, so they come later in the output.
            if (context.P0eI())
            {
                hxx0 group = context.h0eV();
                // Rewritten only when the converter produced this key and fm59 rejects its value.
                // The new value is formatted from the group's umk5().
                if (style.ContainsKey(wxDc.FxDB.bJku(285344)) && !pxAF.gxAJ.fm59(style[wxDc.FxDB.bJku(285344)]))
                {
                    WriteDeclaration(wxDc.FxDB.bJku(285344), global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(317510), group.umk5().Value));
                }
                NxAU color = textObject.ForeGroundFill.Color;
                WriteDeclaration(wxDc.FxDB.bJku(271228), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssHex(color.nm7U(Xxsz.fxsm.ColorSaturation(group))));
            }
            if (textObject is TextArea)
            {
                WriteDeclaration(wxDc.FxDB.bJku(317524), wxDc.FxDB.bJku(271380));
            }
            EndRule();
        }

        /// <summary>
        /// Starts each border offset side at SxQx(2.0) and adds any negative padding side onto it,
        /// zeroing that side. For a top padding of -3, the border top becomes -1, the text top 0,
        /// and the method returns true.
        /// </summary>
        private bool SplitNegativePadding(SxQx padding, out SxQx textPadding, out SxQx borderOffset)
        {
            borderOffset = new SxQx(2.0);
            bool adjusted = false;
            if (padding.Top < 0.0)
            {
                borderOffset.Top = borderOffset.Top + padding.Top;
                padding.Top = 0.0;
                adjusted = true;
            }
            if (padding.Right < 0.0)
            {
                borderOffset.Right = borderOffset.Right + padding.Right;
                padding.Right = 0.0;
                adjusted = true;
            }
            if (padding.Bottom < 0.0)
            {
                borderOffset.Bottom = borderOffset.Bottom + padding.Bottom;
                padding.Bottom = 0.0;
                adjusted = true;
            }
            if (padding.Left < 0.0)
            {
                borderOffset.Left = borderOffset.Left + padding.Left;
                padding.Left = 0.0;
                adjusted = true;
            }
            textPadding = padding;
            return adjusted;
        }

        /// <summary>
        /// Single-declaration rule with the colour as hex, without the saturation adjustment the
        /// other writers apply.
        /// </summary>
        public void x02z(string selector, NxAU color)
        {
            BeginRule(selector);
            WriteDeclaration(wxDc.FxDB.bJku(316508), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssHex(color));
            EndRule();
        }

        /// <summary>
        /// Always opens a scoped rule and writes the list's styles without the two font keys.
        /// </summary>
        public void g0fw(string selector, ListObject list)
        {
            BeginScopedRule(selector);
            WriteElementStyle(list, true);
            EndRule();
        }

        /// <summary>
        /// Returns the element's rectangle in its owner. DynamicPanel adds its padding constant,
        /// and a bordered InlineFrame subtracts a 4×4 size.
        /// </summary>
        public static Qxqy y0ft(object element)
        {
            DynamicPanel dynamicPanel = element as DynamicPanel;
            if (dynamicPanel != null)
            {
                return dynamicPanel.GetRectInOwner() + dynamicPanel.DYNAMIC_PANEL_PADDING;
            }
            InlineFrame inlineFrame = element as InlineFrame;
            if (inlineFrame == null || !inlineFrame.ShowBorder)
            {
                // Any other element must be an oJ2, otherwise the cast throws.
                return ((oJ2)element).GetRectInOwner();
            }
            return inlineFrame.GetRectInOwner() - new UxuM(4.0, 4.0);
        }

        /// <summary>
        /// Scoped rule for a shared style, with its selector taken from the context. One converter
        /// key is removed before writing.
        /// </summary>
        internal void m0fh(lxxp style)
        {
            BeginScopedRule(n0f1().R05v(style));
            Dictionary<string, string> dictionary = global::Quaratia.Rapid.Exporting.CssStyleConverter.GetTextStyles(style, n0f1(), true, style.StyleSheet.dm1t(style).Typeface, false);
            dictionary.Remove(wxDc.FxDB.bJku(317540));
            WriteDeclarations(dictionary);
            EndRule();
        }

        /// <summary>
        /// Writes two rules in sequence: a fixed opening with the page background, then a scoped
        /// rule containing s0fy's pair.
        /// </summary>
        public void i0fM(oFv page, QBo context)
        {
            u0fk().Append(wxDc.FxDB.bJku(317574)).AppendLine();
            WriteDeclaration(wxDc.FxDB.bJku(317590), wxDc.FxDB.bJku(316040));
            WriteBackgroundStyle(page, context, null);
            EndRule();
            BeginScopedRule(wxDc.FxDB.bJku(317606));
            s0fy();
            EndRule();
        }

        public void s0fy()
        {
            WriteDeclaration(wxDc.FxDB.bJku(314126), wxDc.FxDB.bJku(317484));
            WriteDeclaration(wxDc.FxDB.bJku(316508), wxDc.FxDB.bJku(317484));
        }

        /// <summary>
        /// Opens with the plain format like BeginRule, but never switches to the scoped form.
        /// </summary>
        public void s0fT(string selector)
        {
            u0fk().AppendFormat(wxDc.FxDB.bJku(317632), selector).AppendLine();
            WriteDeclaration(wxDc.FxDB.bJku(316050), wxDc.FxDB.bJku(316070));
            WriteDeclaration(wxDc.FxDB.bJku(317650), wxDc.FxDB.bJku(32346));
            EndRule();
        }

        /// <summary>
        /// The opening is formatted with context.r0en() and the current adaptive view, so the
        /// background is written per view.
        /// </summary>
        public void E0f0(oFv page, QBo context)
        {
            u0fk().AppendFormat(wxDc.FxDB.bJku(317668), context.r0en());
            WriteBackgroundStyle(page, context, context.CurrentAdaptiveView);
            EndRule();
        }

        /// <summary>
        /// Writes background fill, image and page-extent declarations for the page, or for one
        /// adaptive view when view is set, and registers any image with the context.
        /// </summary>
        private void WriteBackgroundStyle(oFv page, QBo context, Pma view)
        {
            string viewName;
            if (view == null)
            {
                viewName = "";
            }
            else
            {
                // The view part of the image key is empty for the page itself.
                viewName = wxDc.FxDB.bJku(68758) + context.N05O(view.Id);
            }
            hxx0 group = page.f0aU();
            Dictionary<string, string> declarations = new Dictionary<string, string>();
            string imagePath;
            // forceColor follows whether a view is given, the image is always anchored, and the
            // colour is skipped when it equals NxAU.gmHA() unless forced.
            ImageAsset image = P0fs<cxx5>(context, group, view != null, true, false, wxDc.FxDB.bJku(317694) + viewName, declarations, out imagePath);
            WriteDeclarations(declarations);
            // The image source is registered per view id for views and through b0ew for the page.
            if (!image.IsEmpty())
            {
                QBo.e9W source = new QBo.e9W();
                source.gvJk(image.Size);
                source.Path = imagePath;
                if (view != null)
                {
                    context.X05m(view.Id, source);
                }
                else
                {
                    context.b0ew(source);
                }
            }
            // Falls back to the diagram's Bounds when S0w0(false) is empty.
            Qxqy bounds = page.Diagram.S0w0(false);
            if (bounds.IsEmpty(false))
            {
                bounds = page.Diagram.Bounds;
            }
            // A negative X is removed and the width shrinks by twice that amount. For X -20 and
            // width 300, the result is X 0 and width 260.
            if (bounds.X < 0.0)
            {
                bounds = new Qxqy(0.0, bounds.Y, bounds.Width + 2.0 * bounds.X, bounds.Height);
            }
            UxuM size;
            // Non-adaptive pages use the page size, adaptive ones the view's size, or the default
            // adaptive view's size when no view is given.
            if (!page.W0is())
            {
                size = page.Size;
            }
            else if (view != null)
            {
                size = view.Size;
            }
            else
            {
                size = page.uCEn().DefaultAdaptiveView.Size;
            }
            // A positive width replaces the horizontal extent entirely, so X becomes 0.
            if (size.Width > 0.0)
            {
                bounds.X = 0.0;
                bounds.Width = size.Width;
            }
            // Centre-aligned groups with no fixed height get one set of six declarations, offset
            // by -Left. All other cases get a second set, whose width is Left + Width.
            if (group.qmkI().Value == LayoutAlignment.Center && size.Height <= 0.0)
            {
                WriteDeclaration(wxDc.FxDB.bJku(316050), wxDc.FxDB.bJku(317374));
                WriteDeclaration(wxDc.FxDB.bJku(80928), global::MelsaVan.StringExtensions.ToUnitString(-bounds.Left));
                WriteDeclaration(wxDc.FxDB.bJku(80840), global::MelsaVan.StringExtensions.ToUnitString(bounds.Width));
                WriteDeclaration(wxDc.FxDB.bJku(313164), wxDc.FxDB.bJku(207838));
                WriteDeclaration(wxDc.FxDB.bJku(313190), wxDc.FxDB.bJku(207838));
                WriteDeclaration(wxDc.FxDB.bJku(317434), wxDc.FxDB.bJku(80928));
            }
            else
            {
                WriteDeclaration(wxDc.FxDB.bJku(316050), wxDc.FxDB.bJku(223424));
                WriteDeclaration(wxDc.FxDB.bJku(80928), wxDc.FxDB.bJku(207838));
                WriteDeclaration(wxDc.FxDB.bJku(80840), global::MelsaVan.StringExtensions.ToUnitString(bounds.Left + bounds.Width));
                WriteDeclaration(wxDc.FxDB.bJku(313164), wxDc.FxDB.bJku(32346));
                WriteDeclaration(wxDc.FxDB.bJku(313190), wxDc.FxDB.bJku(32346));
                WriteDeclaration(wxDc.FxDB.bJku(317434), wxDc.FxDB.bJku(80928));
            }
        }

        /// <summary>
        /// Fills declarations with the background colour and image values from the style and
        /// returns the image, or ImageAsset.Empty when none. imagePath is the resolved path, or
        /// empty without an image.
        /// </summary>
        public ImageAsset P0fs<wBJ>(QBo context, cxx2<wBJ> style, bool forceColor, bool anchorImage, bool includeWhite, string imageKey, Dictionary<string, string> declarations, out string imagePath) where wBJ : cxx5
        {
            // Assigned first so that the out parameter is set on the early-return path too.
            imagePath = "";
            Dxup fill = style.omkZ().Value as Dxup;
            if (fill != null)
            {
                // The saturation adjustment is applied to the fill object itself before its colour
                // is read.
                if (context.P0eI())
                {
                    fill.gCxy(Xxsz.fxsm.ColorSaturation(context.h0eV()));
                }
                // Precedence: forceColor, or a non-transparent fill that is either allowed to
                // equal NxAU.gmHA() or differs from it.
                if (forceColor || !fill.IsTransparent && (includeWhite || fill.Color != NxAU.gmHA()))
                {
                    declarations[wxDc.FxDB.bJku(316508)] = global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRgba(fill.Color);
                }
            }
            // With no image, only the sentinel image declaration is written, and any colour
            // declaration above is kept.
            if (style.Rmkb().Value.IsEmpty())
            {
                declarations[wxDc.FxDB.bJku(316634)] = wxDc.FxDB.bJku(271380);
                return ImageAsset.Empty;
            }
            ImageAsset image = style.Rmkb().Value;
            imagePath = Ecx.Rcs.r0na(image, imageKey, context);
            declarations[wxDc.FxDB.bJku(316634)] = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(316670), imagePath);
            declarations[wxDc.FxDB.bJku(316942)] = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(141674), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssHorizontalPosition(style.umk7().Value.Horizontal), global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssVerticalPosition(style.umk7().Value.Vertical));
            declarations[wxDc.FxDB.bJku(316784)] = global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRepeat(style.Cmk8().Value);
            bool stretched = a2K.jvxE(style.Cmk8().Value);
            // Anchored images take the second value unless they are unstretched and vertically
            // Near. Unanchored images always take the first.
            declarations[wxDc.FxDB.bJku(317702)] = ((!anchorImage || (!stretched && style.umk7().Value.Vertical == LayoutAlignment.Near)) ? wxDc.FxDB.bJku(317748) : wxDc.FxDB.bJku(317764));
            UxuM size = style.Rmkb().Value.GetSize();
            // Stretched modes take the converter's repeat style, others the image's pixel size.
            declarations[wxDc.FxDB.bJku(316822)] = (stretched ? global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRepeatStyle(style.Cmk8().Value) : string.Format(wxDc.FxDB.bJku(316856), size.Width, size.Height));
            declarations[wxDc.FxDB.bJku(317778)] = wxDc.FxDB.bJku(316310);
            return image;
        }

        /// <summary>
        /// Writes the declarations from GetPositionDeclarations one by one. Passing previous limits
        /// them to changed sides.
        /// </summary>
        private void WritePosition(Qxqy bounds, string position = "absolute", RuleGeometry previous = null, int digits = 0)
        {
            foreach (KeyValuePair<string, string> item in GetPositionDeclarations(bounds, position, previous, digits))
            {
                WriteDeclaration(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Width and height only, normalised with MWMV(0). A raw value of -1 on either axis skips
        /// that declaration.
        /// </summary>
        public Dictionary<string, string> C0fW(Qxqy bounds)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            Qxqy rounded = bounds.MWMV(0);
            if (bounds.Width != -1.0)
            {
                dictionary[wxDc.FxDB.bJku(80840)] = global::MelsaVan.StringExtensions.ToUnitString(rounded.Width);
            }
            if (bounds.Height != -1.0)
            {
                dictionary[wxDc.FxDB.bJku(80854)] = global::MelsaVan.StringExtensions.ToUnitString(rounded.Height);
            }
            return dictionary;
        }

        public Dictionary<string, string> R0fB(Qxqy bounds)
        {
            return GetPositionDeclarations(bounds, wxDc.FxDB.bJku(316070), null, 0);
        }

        /// <summary>
        /// Builds position declarations, writing the position type only when no previous geometry
        /// exists. For previous bounds (10,20,100,50) and new (10,25,100,60), only top and height
        /// are produced. A width or height of exactly -1 is never written.
        /// </summary>
        private Dictionary<string, string> GetPositionDeclarations(Qxqy bounds, string position, RuleGeometry previous, int digits = 0)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            Qxqy rounded = bounds.MWMV(digits);
            if (previous == null)
            {
                dictionary[wxDc.FxDB.bJku(316050)] = position;
            }
            if (previous == null || !(previous.Bounds.Left == rounded.Left))
            {
                dictionary[wxDc.FxDB.bJku(80928)] = global::MelsaVan.StringExtensions.ToUnitString(rounded.Left);
            }
            if (previous == null || !(previous.Bounds.Top == rounded.Top))
            {
                dictionary[wxDc.FxDB.bJku(80918)] = global::MelsaVan.StringExtensions.ToUnitString(rounded.Top);
            }
            if (bounds.Width != -1.0 && (previous == null || previous.Bounds.Width != rounded.Width))
            {
                dictionary[wxDc.FxDB.bJku(80840)] = global::MelsaVan.StringExtensions.ToUnitString(rounded.Width);
            }
            if (bounds.Height != -1.0 && (previous == null || previous.Bounds.Height != rounded.Height))
            {
                dictionary[wxDc.FxDB.bJku(80854)] = global::MelsaVan.StringExtensions.ToUnitString(rounded.Height);
            }
            return dictionary;
        }

        private void WriteChangedPosition(Qxqy bounds, RuleGeometry previous)
        {
            WritePosition(bounds, wxDc.FxDB.bJku(316070), previous, 0);
        }

        /// <summary>
        /// Always writes the position type, then the rounded X and Y. There is no width or height.
        /// </summary>
        private void WritePoint(vxqL point)
        {
            WriteDeclaration(wxDc.FxDB.bJku(316050), wxDc.FxDB.bJku(316070));
            WriteDeclaration(wxDc.FxDB.bJku(80928), global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(point.X, 0, MidpointRounding.AwayFromZero)));
            WriteDeclaration(wxDc.FxDB.bJku(80918), global::MelsaVan.StringExtensions.ToUnitString(global::Shared.Numerics.NumberExtensions.Round(point.Y, 0, MidpointRounding.AwayFromZero)));
        }

        /// <summary>
        /// Without previous geometry, a rotation near zero is omitted. With it, only a change
        /// beyond 1E-05 is written, so going from 15 back to 0 still writes a rotation.
        /// </summary>
        private void WriteRotation(double rotation, RuleGeometry previous = null)
        {
            if (previous == null)
            {
                if (global::Shared.Numerics.NumberExtensions.IsZero(rotation, 1E-05))
                {
                    return;
                }
            }
            else if (global::Shared.Numerics.NumberExtensions.IsNear(rotation, previous.Rotation, 1E-05))
            {
                return;
            }
            // The same transform value is written under four keys.
            string transform = global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(317816), rotation);
            WriteDeclaration(wxDc.FxDB.bJku(317848), transform);
            WriteDeclaration(wxDc.FxDB.bJku(317886), transform);
            WriteDeclaration(wxDc.FxDB.bJku(317918), transform);
            WriteDeclaration(wxDc.FxDB.bJku(317948), transform);
        }

        /// <summary>
        /// Same pattern as WriteRotation, with an opacity near one omitted when there is no
        /// previous geometry.
        /// </summary>
        private void WriteOpacity(double opacity, RuleGeometry previous = null)
        {
            if (previous == null)
            {
                if (global::Shared.Numerics.NumberExtensions.IsOne(opacity, 1E-05))
                {
                    return;
                }
            }
            else if (global::Shared.Numerics.NumberExtensions.IsNear(opacity, previous.Opacity, 1E-05))
            {
                return;
            }
            WriteDeclaration(wxDc.FxDB.bJku(80970), global::MelsaVan.StringExtensions.ToCultureString(opacity));
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal bool E0fI()
        {
            return _scoped;
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal void h0fl(bool value)
        {
            _scoped = value;
        }

        /// <summary>
        /// Uses the plain opening format unless _scoped is on and direct is false.
        /// </summary>
        private void BeginRule(string selector, bool direct = false)
        {
            if (!E0fI() || direct)
            {
                u0fk().AppendFormat(wxDc.FxDB.bJku(317632), selector).AppendLine();
            }
            else
            {
                BeginScopedRule(selector);
            }
        }

        private void BeginScopedRule(string selector)
        {
            u0fk().AppendFormat(wxDc.FxDB.bJku(317970), selector).AppendLine();
        }

        /// <summary>
        /// Closes whichever rule is open. Nothing tracks nesting, so calls must alternate with the
        /// Begin helpers.
        /// </summary>
        private void EndRule()
        {
            u0fk().Append(wxDc.FxDB.bJku(46718)).AppendLine();
        }

        /// <summary>
        /// Every declaration goes on its own line, formatted from the prefix string from
        /// bJku(90524), the name and the value.
        /// </summary>
        private void WriteDeclaration(string name, string value)
        {
            u0fk().AppendFormat(wxDc.FxDB.bJku(317988), wxDc.FxDB.bJku(90524), name, value).AppendLine();
        }

        /// <summary>
        /// Output follows the dictionary's enumeration order, which Dictionary does not guarantee.
        /// </summary>
        private void WriteDeclarations(Dictionary<string, string> declarations)
        {
            Dictionary<string, string>.Enumerator enumerator = declarations.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    KeyValuePair<string, string> current = enumerator.Current;
                    WriteDeclaration(current.Key, current.Value);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        private void WriteOptionalDeclarations(Dictionary<string, string> declarations)
        {
            if (declarations != null)
            {
                WriteDeclarations(declarations);
            }
        }

        internal static bool SyDj()
        {
            return s_instance == null;
        }

        internal static HBN YyDc()
        {
            return s_instance;
        }

        /// <summary>
        /// Geometry last written under a rule key. M02o compares its Bounds, Rotation and Opacity
        /// against new values.
        /// </summary>
        private class RuleGeometry
        {
            private Qxqy _bounds;
            private double _rotation;
            private double _opacity;
            private bool _isCompound;

            public RuleGeometry()
            {
                VxDz.txDm.oWct5B();
            }

            public Qxqy Bounds
            {
                get
                {
                    return _bounds;
                }
                set
                {
                    _bounds = value;
                }
            }

            public double Rotation
            {
                get
                {
                    return _rotation;
                }
                set
                {
                    _rotation = value;
                }
            }

            public double Opacity
            {
                get
                {
                    return _opacity;
                }
                set
                {
                    _opacity = value;
                }
            }

            public bool IsCompound
            {
                get
                {
                    return _isCompound;
                }
                set
                {
                    _isCompound = value;
                }
            }
        }

        /// <summary>
        /// Carries the saturation into the stop-folding callback used by D02n.
        /// </summary>
        private sealed class StopFormatter
        {
            public double saturation;

            public StopFormatter()
            {
                VxDz.txDm.oWct5B();
            }

            /// <summary>
            /// Called once per stop with the text accumulated so far. The stop position is
            /// multiplied by 100, so 0.25 becomes 25.
            /// </summary>
            internal string Format(string str, WxQE stop)
            {
                return global::MelsaVan.StringExtensions.FormatWith(wxDc.FxDB.bJku(364660), str, global::Quaratia.Rapid.Exporting.CssStyleConverter.ToCssRgba(stop.Color.nm7U(this.saturation)), stop.umAQ() * 100.0);
            }
        }
    }
}
