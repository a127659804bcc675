/*
 * Holds an object's style state and reads and writes its style properties, which live in a style
 * stack. A contained object passes state changes and edit lists on to its parent object, and reads
 * its SettingStateStyle flag from that parent. Setting a state stores it and rebuilds the selected
 * stack from the state's styles, either in the adaptive override's stack or layered over the base
 * stack. An IX_STYLES update message is then sent. Edits go either to the default view's stack,
 * which clears matching adaptive overrides, refreshes and reports changes, or to the current stack
 * alone. Most visual properties pass straight through StyleStack(), and RequiresComplexRendering
 * combines them.
 */
using Quaratia.Constants;
using Quaratia.Globals;
using Quaratia.Model;
using Quaratia.Model.Organization;
using Quaratia.Model.Page;
using Quaratia.Model.View;
using Quaratia.Platform;
using Quaratia.AxDM.StyleInternal;
using Quaratia.Platform.UI.Trees;
using Quaratia.Platform.Utility.Typescript;
using Quaratia.Reflection.Serialization;
using Quaratia.ViewLibrary;
using BGla;
using eK5M;
using eVaz;
using Gr2T;
using LinkStyles;
using IPFB;
using Dast.Effects;
using KABK;
using kvq0;
using Size2D = global::Geometry.Size2D;
using lPT9;
using LVaf;
using nu2n;
using FontServices;
using StyleSupport;
using tA1v;
using Utilities.Numerics;
using wORE;
using XA19;
using YOrl;
using YVS5;
using zAlT;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Quaratia.Platform.IPC;
using Quaratia.Platform.IPC.Commands;
using Quaratia.Platform.Utility;
using Quaratia.Util;
using eI6b.ObjectState;
using IPFB.Contract;
using WIWA;

namespace eI6b 
{
    public abstract partial class ObjectStyleManager
    {        
        /// <summary>
        /// A contained object reports its parent's flag instead of its own, so only the outermost
        /// object's value counts; the private setter still writes only the local field.
        /// </summary>
        public virtual bool SettingStateStyle 
        { 
            get
            {
                return IsContained ? ParentObject.tIpF : tIpF;
            }
            private set
            {
                tIpF = value;
            }
        }

        protected IxStyleState GetStyleState()
        {
            return oIps.Value;
        }

        /// <summary>
        /// Storing any non-normal state turns off iIpT's default setting if it is on; storing the
        /// normal state leaves that setting unchanged.
        /// </summary>
        protected void SetStyleState(IxStyleState state)
        {
            oIps.Value = state;
            if (!state.Normal() && iIpT.UseDefault())
            {
                iIpT.SetUseDefault(false);
            }
        }

        public bool HasNonNormalState()
        {
            return GetStyleState() != IxStyleState.Normal;
        }

        /// <summary>
        /// A contained object hands the call and all its arguments to its parent. Otherwise nothing
        /// happens when the state is unchanged, unless updateSelectedStatesForChildren forces the
        /// rebuild and message.
        /// </summary>
        public virtual void SetStyleSheetState(IxStyleState state, bool updateInvalidate = true, bool updateSelectedStatesForChildren = false)
        {
            if (IsContained)
            {
                ParentObject.SetStyleSheetState(state, updateInvalidate, updateSelectedStatesForChildren);
            }
            else if (GetStyleState() != state || updateSelectedStatesForChildren)
            {
                using (ValueScope.Set(SetSettingStateStyle, SettingStateStyle))
                {
                    SetStyleState(state);
                    UpdateSelectedStateFromStyleState(state);

                    // The message is sent last, after the state is stored and the stack rebuilt,
                    // and it names IX_STYLES as the only changed property; updateInvalidate is
                    // passed through to it.
                    List<PName> properties = new List<PName>();
                    properties.Add(PName.IX_STYLES);
                    SendUpdateMessage(new ChangeSet<PName>(properties), updateInvalidate);
                }
            }
        }

        /// <summary>
        /// MyStyle and MyTopStyle only wrap UIp9 and hIpH; SetState assigns both before changing
        /// state, and CopyStates replaces MyStyle.
        /// </summary>
        protected StyleData MyStyle
        {
            get
            {
                return UIp9;
            }
            set
            {
                UIp9 = value;
            }
        }

        protected StyleData MyTopStyle
        {
            get
            {
                return hIpH;
            }
            set
            {
                hIpH = value;
            }
        }

        /// <summary>
        /// Whether the object shows the given style state, looking through the adaptive views
        /// before falling back to the selected state.
        /// </summary>
        public bool IsInStyleState(IxStyleState state, IThing level = null)
        {
            // The normal state always counts as shown, whatever the level or the selected state.
            if (state.Normal())
            {
                return true;
            }

            // Walks from level up through its parents, and the first adaptive style whose
            // selected-state override is set and matches decides. For example, a page whose
            // adaptive style overrides to a matching state gives true even when the object's own
            // selected state does not match. A null level skips the walk.
            while (level != null)
            {
                StyleData adaptiveStyle = AdaptiveStyle(level);
                if (adaptiveStyle != null && adaptiveStyle.SelectedStateOverride().Overridden() && adaptiveStyle.SelectedStateOverride().Value.Matches(state))
                {
                    return true;
                }
                level = level.Parent();
            }

            return SelectedState().Matches(state);
        }

        public StyleData GetStyleForState(IxStyleState state, bool topLevel = false)
        {
            // Normal with topLevel returns MyStyle itself; normal without it looks up the stack by
            // a key from the string table; any other state is looked up among the stack's state
            // styles.
            if (state.Normal())
            {
                if (topLevel)
                {
                    return MyStyle;
                }

                return StyleStack().GetStyleByKey(StringTable.Get(301642));
            }
            return StyleStack().StateStyles().StyleFor(state);
        }

        public bool IsSelectedStateNormal()
        {
            return SelectedState().IsNormal();
        }

        public LazyObStateRef SelectedState()
        {
            return StyleStack().SelectedState();
        }

        /// <summary>
        /// Both styles are replaced before the state call. If the state is already current,
        /// SetStyleSheetState skips its work, so the new styles are kept but no update message is
        /// sent.
        /// </summary>
        public void SetState(IxStyleState state, StyleData style, StyleData topStyle = null)
        {
            MyStyle = style;
            MyTopStyle = topStyle;
            SetStyleSheetState(state, true, false);
        }

        public virtual void UpdateSelectedStateFromStyleState(IxStyleState state)
        {
            // Contained objects return without changing anything.
            if (IsContained)
            {
                return;
            }

            iIpT.SetUseDefault(true);
            var stateStyles = StateStylesFor(state);
            // With an adaptive override set, the current stack is changed in place: the normal
            // state clears its state styles, and any other state installs the state's styles.
            if (AdaptiveOverride().Overridden)
            {
                if (state == IxStyleState.Normal)
                {
                    StyleStack().ClearStateStyles();
                }
                else
                {
                    StyleStack().SetStateStyles(stateStyles);
                }
                return;
            }

            StyleStack stack;
            // With no state styles, the base stack is reused as it is. Otherwise a new stack puts
            // the state styles ahead of the base entries and records how many leading entries they
            // are. For example, 2 state styles over a 3-entry base give 5 entries with a count of
            // 2.
            if (stateStyles == null)
            {
                stack = BaseStyleStack();
            }
            else
            {
                stack = new StyleStack(stateStyles.Concat(BaseStyleStack()));
                stack.SetStateStyleCount(stateStyles.Count);
            }
            SetStyleStack(stack);
        }

        public void ApplyStyleEdits(StyleData a)
        {
            // A style's props are applied as edits with useStyleProps off, so no affected set is
            // derived from a base style.
            ApplyEdits(a.Props, false);
        }

        public virtual void ApplyEdits(IEnumerable<CStyle> edits, bool useStyleProps = false)
        {
            // The edits are copied into a list because ApplyEditList may remove and reinsert the
            // base style edit.
            ApplyEditList(edits.ToList(), useStyleProps);
        }

        internal void ApplyEditList(List<CStyle> edits, bool useStyleProps)
        {
            // A null or empty edit list changes nothing and sends no message.
            if (edits.IsNullOrEmpty())
            {
                return;
            }

            if (IsContained)
            {
                ParentObject.ApplyEditList(edits, useStyleProps);
                return;
            }

            var baseStyleEdit = StyleProps.BaseStyleEdit(edits);
            IEnumerable<PName> affected = null;
            // When useStyleProps is on, the affected names come from the base style's props, or
            // are all style names when that style cannot be found; otherwise affected stays null.
            // The base style edit is always moved to the front of the list.
            if (baseStyleEdit.Overridden())
            {
                if (useStyleProps)
                {
                    StyleData baseStyle = StyleSheet.FindStyle(baseStyleEdit.Value, true);
                    if (baseStyle == null)
                    {
                        affected = StyleProps.AllStyleNames;
                    }
                    else
                    {
                        affected = StyleProps.Names(StyleProps.Labels(baseStyle.Props));
                    }
                }
                edits.Remove((CStyle)baseStyleEdit);
                edits.Insert(0, (CStyle)baseStyleEdit);
            }

            // Because && binds tighter, this path runs when EditAllAdaptive is set, or when
            // adaptive editing is not allowed and no adaptive edit is present. Adaptive overrides
            // for every overridden label are removed so that the default view's values are used.
            if (EditAllAdaptive || !AllowAdaptive && !StyleProps.AdaptiveStyleEdit(edits).Overridden())
            {
                IEnumerable<CStyle> overridden = StyleProps.Overridden(edits);
                RemoveAdaptiveOverrides(overridden.Select(edit => edit.Label));
                IEnumerable<PName> changed = DefaultViewStyleStack().ApplyEdits(edits, affected, StyleSheetContext());
                RefreshView(true, true);
                SendUpdateMessage(new ChangeSet<PName>(changed), true);
                return;
            }

            // Here the edits change only the current stack; no refresh or update message is sent
            // from this method.
            StyleStack().ApplyEdits(edits, affected, StyleSheetContext());
        }

        public virtual void PerformEdits(StyleData a, bool updateInvalidate = false, IEnumerable<PName> affected = null)
        {
            // A null affected set means every property name.
            if (affected == null)
            {
                affected = StyleProps.AllNames();
            }

            // With updateInvalidate on, size and location names are left out of the update of a
            // from the current stack.
            a.Update(StyleStack(), updateInvalidate ? affected.Except(StyleProps.SizeAndLocation) : affected);
        }

        public virtual List<CStyle> GetEdit(StyleData style, bool baseStyle)
        {
            // Without baseStyle, the result is the style's edit against the current stack. With
            // baseStyle it is a single base-style insert, or null for the default style, so
            // callers must handle null.
            if (!baseStyle) 
            { 
                return style.GetEdit(StyleStack()); 
            }
            else if (!IsDefaultStyle(style))
            {
                return GenerateBaseStyleInsert(style);
            }
            return null;
        }

        public static List<CStyle> GenerateBaseStyleInsert(Object style)
        {
            var m = new List<CStyle>();
            // The edit carries the style's Id; the cast throws InvalidCastException when style is
            // not a StyleObject.
            m.Add(CStyle.Create(PName.BASE_STYLE, ((StyleObject)style).Id, StringTable.Get(301678)));
            return m;
        }

        public bool IsDefaultStyle(StyleData style)
        {
            // Without the style-name capability every style counts as default. Otherwise the style
            // must be DefaultStyle() and must also have at least one inherited style sheet style.
            if (!Capabilities.StyleName())
            {
                return true;
            }

            if (style != DefaultStyle())
            {
                return false;
            }

            return GetInheritedStyleSheetStyleDatas(style).Any();
        }

        public FillData BorderFill
        {
            get
            {
                return StyleStack().BorderFill;
            }
            set
            {
                StyleStack().BorderFill = value;
            }
        }

        public FillData Fill
        {
            get
            {
                return StyleStack().Fill;
            }
            set
            {
                StyleStack().Fill = value;
            }
        }

        public ColorFillData ForeGroundFill
        {
            get
            {
                // The explicit cast throws if the stack's foreground fill is some other fill type.
                return (ColorFillData)StyleStack().ForeGroundFill;
            }
        }

        public double Opacity => StyleStack().Opacity;

        public virtual bool IsTransparent
        {
            get
            {
                // An opacity within 1e-05 of zero is transparent whatever the fill. An opaque fill
                // is not transparent, and a transparent fill leaves the answer to the content.
                if (Opacity.IsNearlyZero(1e-05))
                {
                    return true;
                }

                if (!Fill.IsTransparent)
                {
                    return false;
                }

                return IsContentTransparent();
            }
        }

        public virtual bool AllowCornerRadius
        {
            get
            {   
                // A corner radius is allowed only with the capability and when the object is not
                // transparent.
                return Capabilities.CornerRadius() && !IsTransparent;
            }
        }

        public double CornerRadius
        {
            get
            {
                return StyleStack().CornerRadius;
            }
            set
            {
                StyleStack().CornerRadius = value;
            }
        }

        internal double AdjustedCornerRadius()
        {
            // Clamped to half the smaller side: radius 30 on a 40 by 100 object gives 20.
            return Math.Min(CornerRadius, Math.Min(Height, Width) * .5);
        }

        public double BorderWidth
        {
            get
            {
                // Without the border-width capability the getter reads 0, but the setter still
                // writes the stack.
                return Capabilities.BorderWidth() ? StyleStack().BorderWidth : 0;
            }
            set
            {
                StyleStack().BorderWidth = value;
            }
        }

        public AxStringAlignment VerticalAlignment => StyleStack().VerticalAlignment;

        public AxStringAlignment HorizontalAlignment
        {
            get
            {
                // Unlike VerticalAlignment, an alignment that is not overridden reads as None
                // rather than as the stack's value.
                return StyleStack().HorizontalAlignmentOverride().ValueOr(AxStringAlignment.None);
            }
        }

        public FontData Font => StyleStack().Font;

        // Left, top, right, bottom
        public double PaddingLeft => StyleStack().PaddingLeft;
        public double PaddingTop => StyleStack().PaddingTop;
        public double PaddingRight => StyleStack().PaddingRight;
        public double PaddingBottom => StyleStack().PaddingBottom;

        public Thickness PaddingAsThickness()
        {
            return new Thickness(PaddingLeft, PaddingTop, PaddingRight, PaddingBottom);
        }

        public LineStyle LinePattern
        {
            get
            {
                return StyleStack().LinePattern;
            }
            set
            {
                StyleStack().LinePattern = value;
            }
        }

        public LineEnds LineEnds
        {
            get
            {
                return StyleStack().LineEnds;
            }
            set
            {
                StyleStack().LineEnds = value;
            }
        }

        public Position BorderVisibility => StyleStack().BorderVisibility;

        public Position CornerVisibility => StyleStack().CornerVisibility;

        public ShadowData OuterShadow
        {
            get
            {
                return StyleStack().OuterShadow;
            }
            set
            {
                StyleStack().OuterShadow = value;
            }
        }

        public ShadowData InnerShadow
        {
            get
            {
                return StyleStack().InnerShadow;
            }
            set
            {
                StyleStack().InnerShadow = value;
            }
        }

        public ShadowData TextShadow => StyleStack().TextShadow;

        public Guid GetBaseStyleGuid()
        {
            return StyleStack().BaseStyleGuid();
        }

        /// <summary>
        /// Whether the border, shadow or fill settings need more than a plain opaque shape to draw.
        /// </summary>
        protected bool RequiresComplexRendering()
        {
            // Border checks run only for a nonzero width. Complex drawing is needed when either
            // side is under twice the width (width 3 with a border of 2, since 3 is under 4), or
            // when the border fill is transparent, its alpha isn't 255 or its line isn't solid.
            double borderWidth = BorderWidth;
            FillData borderFill = BorderFill;
            FillData fill = Fill;
            if (!borderWidth.IsNearlyZero(1e-05))
            {
                double minimum = borderWidth * 2d;
                if (Size.Width < minimum)
                {
                    return true;
                }

                if (Size.Height < minimum)
                {
                    return true;
                }

                if (borderFill.IsTransparent)
                {
                    return true;
                }

                var borderColor = borderFill.Color;
                if (borderColor.A != 255)
                {
                    return true;
                }

                if (LinePattern != LineStyle.Solid)
                {
                    return true;
                }
            }

            // With an outer shadow on, a colour fill whose alpha is not zero, or a gradient fill
            // with any stop that IsTranslucentStop accepts, needs complex drawing.
            if (OuterShadow.On)
            {
                ColorFillData colorFill = fill as ColorFillData;
                GradientFillData gradientFill = fill as GradientFillData;
                if (colorFill != null && !colorFill.Color.AlphaFraction().IsZeroWithin(1e-05))
                {
                    return true;
                }

                if (gradientFill != null && gradientFill.Stops().Any(IsTranslucentStop))
                {
                    return true;
                }
            }

            // A gradient border always needs complex drawing. A fill gradient needs it only when a
            // stop passes IsTranslucentGradientStop, and an image fill always needs it; every
            // other case returns false.
            if (borderFill is GradientFillData)
            {
                return true;
            }

            GradientFillData fillGradient = fill as GradientFillData;
            if (fillGradient != null && fillGradient.Stops().Any(IsTranslucentGradientStop))
            {
                return true;
            }

            return fill is ImageFillData;
        }

        /// <summary>
        /// Whether or not the object is using an adaptive style
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public bool HasAdaptiveBaseOverride(IThing level)
        {
            // Walks from level up through its parents and returns true at the first adaptive
            // style, looked up by the level's Id, that has props; a null level gives false.
            while (level != null)
            {
                if (StyleProps.HasProps(AdaptiveStyle(level.Id)))
                {
                    return true;
                }
                level = level.Parent();
            }

            return false;
        }

        public void CopyStates(ObjectStyleManager a, bool markPlaced = false)
        {
            // Location and size are read before MyStyle is replaced, so the copy keeps this
            // object's position instead of taking the one from a.
            var location = Location;
            var size = Size;
            MyStyle = (StyleData)a.MyStyle.Copy(StyleSheetContext());
            MyStyle.Location = location;
            MyStyle.Size = size;

            if (markPlaced)
            {
                MyStyle.Placed = BoolOverride.TRUE;
            }
            // An empty change set is sent with invalidation on.
            SendUpdateMessage(new ChangeSet<PName>(), true);
        }

        public virtual void Move(Location offset, IEnumerable<ObjectStyleManager> coll, bool editAllAdaptive = false, bool blockReflow = false, bool updateInvalidate = true)
        {
            // The new location is the current Location plus offset, handed to MoveSize.
            MoveSize(Location + offset, editAllAdaptive, updateInvalidate);
        }

        public virtual void MoveTo(Location a, bool editAllAdaptive = false)
        {
            // When adaptive locations are allowed and not all adaptive views are being edited, the
            // move goes through MoveAdaptiveLocation with a fresh context.
            if (!editAllAdaptive && AllowAdaptiveLocation)
            {
                MoveAdaptiveLocation(a, new AdaptiveMoveContext(), false);
            }
            else
            {
                MoveSize(Location + a, editAllAdaptive, false);
            }
        }
    }
}
