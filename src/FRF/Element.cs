/*
 * Holds the style and render-state half of an element: most appearance properties read or write
 * EffectiveStyle, and a contained element forwards overrides, state changes and property writes to
 * its ContainingWidget. SetStateStyle records the new CurrentState, then AddOnStyleChain either
 * rebuilds the style chain with adaptive-state prefixes or, when the style reference is
 * overridden, applies or clears state styles on EffectiveStyle. SuspendRendering applies a view
 * and state for a while and returns a disposable that restores the previous view, state, image
 * flag and drawing-chain block. SetStyleCore routes property writes either to the all-views style
 * or to the effective style, and IsImage tests border, shadow and brush conditions.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Entities;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.AxDM.StyleInternal;
using AxBrush = global::PrKP.xrK4;
using AdaptiveView = global::dln.ulx;
using Seq = global::Wgh.zgc;

namespace FRF
{
    /// <summary>
    /// Contains styling and rendering code for elements.
    /// </summary>
    public abstract partial class Element : StyledObject, ItemSupportsMultipleKeysAndValues, TransfersEventsToParent, GridItemSupportsIndexInvalidation
    {
        #region Styling

        /// <summary>
        /// Reverts each name in MyStyle to the base value held by EffectiveStyle, then clears that
        /// name on every vgqs entry whose BaseStyle overrides it; when StyleReference is overridden
        /// nothing is changed, and an empty names sequence is a no-op.
        /// </summary>
        public void ClearOverrides(IEnumerable<PName> names)
        {
            if (IsContained)
            {
                ContainingWidget.ClearOverrides(names);
                return;
            }

            if (!StyleReference.Overridden)
            {
                foreach (var name in names)
                {
                    MyStyle.PropertyAssign(name, EffectiveStyle[name].BaseValue(), true);
                    foreach (var kv in vgqs.Values)
                    {
                        var adaptive = kv.BaseStyle;
                        if (adaptive != null && adaptive[name].Overridden())
                        {
                            kv.ClearOverrides(name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignored while Jgqm is true; otherwise drops the HasBitmap flag and invalidates the
        /// changed names.
        /// </summary>
        private void OnChanged(object sender, PropertySet<PName> names)
        {
            if (Jgqm) { return; }

            ggqo.HasBitmap = false;
            Invalidate(names, true);

            // OnResized fires only when PLACED and SIZE change together; a set holding just one of
            // them does not raise it.
            if (names.Contains(PName.PLACED) && names.Contains(PName.SIZE))
            {
                OnResized(EventArgs.Empty);
            }
        }

        #region State Handling

        /// <summary>
        /// Uses the active adaptive view, runs the update and leaves text out of it.
        /// </summary>
        public IDisposable SuspendRendering(IxStyleState state)
        {
            return SuspendRendering(state, ActiveAdaptiveView, true, false);
        }

        /// <summary>
        /// All prior values are captured before anything is switched, so the returned disposable
        /// can put them back; BlockDrawingChain stays true until that disposable runs.
        /// </summary>
        public IDisposable SuspendRendering(IxStyleState state, AdaptiveView view, Boolean doUpdate = true, Boolean updateText = false)
        {
            var oldState = CurrentState;
            var oldBlockDrawingChain = ggqo.BlockDrawingChain;
            ggqo.BlockDrawingChain = true;
            var oldView = ActiveAdaptiveView;
            // The normal state under a non-default view is reapplied with force, since
            // SetStateStyle would otherwise skip a state equal to CurrentState; the same flag is
            // used on restore.
            var forceRefresh = state.Normal() && !view.Default;
            var oldVisible = Visible;
            var hasOverridenImage = EffectiveStyle.ImageProperty().Overridden;
            var oldImage = EffectiveStyle.Image;

            SwitchToRenderState(view ?? AdaptiveViews.Default);
            if (doUpdate)
            {
                Update(ViewModel.UpdateRequest.Normal(CurrentAdaptiveView, false, false, updateText, true));
            }

            SetStateStyle(state, refresh: true, force: forceRefresh);
            // Restore order is view (only while PageViewModel is non-null), rendering state, state
            // style without refresh, HasBitmap, and finally BlockDrawingChain; HasBitmap ends true
            // only when the image was overridden and EffectiveStyle.Image still equals the saved
            // image.
            return new DisposableActionGroup(() => {
                    if (PageViewModel != null)
                    {
                        SwitchToRenderState(oldView);
                    }
                    RefreshRenderingState(oldState);
                    SetStateStyle(oldState, refresh: false, force: forceRefresh);
                    ggqo.HasBitmap = (hasOverridenImage && EffectiveStyle.Image == oldImage);
                    ggqo.BlockDrawingChain = oldBlockDrawingChain;
                }, null);
        }

        /// <summary>
        /// Walks from view through each gYNn result until null, returning true at the first view
        /// whose adaptive style exists; a null view yields false.
        /// </summary>
        public bool HasAdaptiveStyle(AdaptiveView view)
        {
            while (view != null)
            {
                if (StyleProperties.Exists(AdaptiveStyle(view.Id)))
                {
                    return true;
                }
                view = view.gYNn();
            }
            return false;
        }

        /// <summary>
        /// Returns the style for the given state. For the normal state, <paramref name="topLevel"/> selects this element's own style.
        /// </summary>
        public FullStyle GetStyleForState(IxStyleState state, Boolean topLevel = false)
        {
            // For the normal state, topLevel picks MyStyle and otherwise a named style looked up
            // in EffectiveStyle; any other state is resolved through the state styles.
            if (state.Normal())
            {
                return (topLevel)
                  ? MyStyle
                  : EffectiveStyle.FindNamedStyle(StringTable.Get(293560));
            }
            return EffectiveStyle.StateStyles().ForState(state);
        }

        public Boolean HasShape
        {
            get
            {
                return Shape.IsDefined();
            }
        }

        public ShapeDescriptor Shape
        {
            get
            {
                return EffectiveStyle.GetShape();
            }
        }

        public virtual Boolean SettingStateStyle
        {
            get
            {
                // A contained element reports its ContainingWidget's GgqU, while the setter writes
                // only this element's own GgqU.
                if (IsContained)
                    return ContainingWidget.GgqU;
                return GgqU;
            }
            private set
            {
                GgqU = value;
            }
        }

        /// <summary>
        /// The state to render this element in.
        /// </summary>
        protected IxStyleState CurrentState
        {
            get
            {
                return rgqQ.Value;
            }
            set
            {
                // Entering a non-normal state clears HasBitmap; returning to normal does not set
                // it again.
                rgqQ.Value = value;

                if (!value.Normal() && ggqo.HasBitmap)
                {
                    ggqo.HasBitmap = false;
                }
            }
        }

        public Boolean IsEditing
        {
            get
            {
                // True for every state other than Normal.
                return CurrentState != IxStyleState.Normal;
            }
        }

        /// <summary>
        /// Sets the style for the specified state.
        /// </summary>
        /// <param name="state">State of the style to set.</param>
        /// <param name="refresh">Passed on when the element is invalidated after the state change.</param>
        /// <param name="force">If <c>true</c>, re-applies the style even if <c>state == CurrentState</c>.</param>
        public virtual void SetStateStyle(IxStyleState state, Boolean refresh = true, Boolean force = false)
        {
            // A contained element holds no style chain of its own, so the whole request goes to
            // its ContainingWidget.
            if (IsContained)
            {
                ContainingWidget.SetStateStyle(state, refresh, force);
                return;
            }

            // Repeating the current state is a no-op unless force is set.
            if (state == CurrentState && !force) { return; }
            // The using block guarantees the DisposableActionGroup from SetTemporarily is disposed
            // even if one of the three steps throws.
            using (var g = DisposableActionGroup.SetTemporarily(SetSettingStateStyle, SettingStateStyle))
            {
                // CurrentState is set first so AddOnStyleChain and the IX_STYLES invalidation both
                // work with the new state.
                CurrentState = state;
                AddOnStyleChain(state);
                this.Invalidate(new PropertySet<PName>(new List<PName> { PName.IX_STYLES }), refresh);
            }
        }

        protected FullStyle MyStateStyle
        {
            get { return Ggqh; }
            set { Ggqh = value; }
        }

        protected FullStyle LastAdaptive
        {
            get { return IgqL; }
            set { IgqL = value; }
        }

        /// <summary>
        /// Both styles are stored before SetStateStyle runs; because force is false, a state equal
        /// to CurrentState updates the fields without reapplying the chain.
        /// </summary>
        public void SetAdaptiveStyle(IxStyleState state, FullStyle adaptiveStyle, FullStyle baseStyle = null)
        {
            LastAdaptive = adaptiveStyle;
            MyStateStyle = baseStyle;
            SetStateStyle(state, true, false);
        }

        /// <summary>
        /// Contained elements do nothing here; their containing widget builds the chain.
        /// </summary>
        public virtual void AddOnStyleChain(IxStyleState state)
        {
            if (IsContained)
            {
                return;
            }
            // Set true on every call, including after the CurrentState setter cleared it for a
            // non-normal state.
            ggqo.HasBitmap = true;

            var adaptive_states = AdaptiveStates(state);
            if (!StyleReference.Overridden)
            {
                StyleChain chain;
                if (adaptive_states == null)
                {
                    chain = BaseStyleChain();
                }
                else
                {
                    // Adaptive states are combined with the base chain by Seq.ITup, and the prefix
                    // count records how many leading entries are adaptive; two adaptive states
                    // give a prefix count of 2.
                    chain = new StyleChain(Seq.ITup(adaptive_states, BaseStyleChain()));
                    chain.SetPrefixCount(adaptive_states.Count);
                }
                SetStyleChain(chain);
                return;
            }

            // With an overridden style reference, the normal state clears state styles and any
            // other state applies adaptive_states onto EffectiveStyle.
            if (state == IxStyleState.Normal)
            {
                EffectiveStyle.ClearStateStyles();
                return;
            }
            EffectiveStyle.ApplyStateStyles(adaptive_states);
        }

        #endregion

        public void ApplyStyle(FullStyle style)
        {
            // Always applies as styled, since unstyled is passed as false.
            SetStyle(style.Props, false);
        }

        /// <summary>
        /// Sets a group of style property values.
        /// </summary>
        /// <param name="props">A set of styling properties to assign.</param>
        public virtual void SetStyle(IEnumerable<StyleProperty> props, Boolean unstyled = false)
        {
            // Seq.ITqD turns props into the List that SetStyleCore reorders in place.
            SetStyleCore(Seq.ITqD(props), unstyled);
        }

        internal void SetStyleCore(List<StyleProperty> props, Boolean unstyled)
        {
            // When Seq.prs reports true for props, nothing is applied or invalidated.
            if (Seq.prs(props))
                return;

            if (IsContained)
            {
                ContainingWidget.SetStyleCore(props, unstyled);
            }
            else
            {
                var s = props.GetMyStyle();
                IEnumerable<PName> extras = null;
                if (s.Overridden())
                {
                    // For an unstyled write, extras are the names the named base style lacks, or
                    // every style name when no such base style is found.
                    if (unstyled)
                    {
                        var baseStyle = StyleSheet.FindStyle(s.Value, true);
                        extras = baseStyle != null
                            ? StyleProperties.MissingNames(StyleProperties.NamesOf(baseStyle.Props))
                            : StyleProperties.AllNames;
                    }
                    // The entry from GetMyStyle is moved to index 0 so it comes before the other
                    // properties in the list that ApplyProperties receives.
                    props.Remove(s);
                    props.Insert(0, s);
                }

                // When editing all views, or when adaptive edits are not allowed and no adaptive
                // style is overridden, overridden names are first cleared from adaptive overrides,
                // then written to the all-views style; only the names reported as changed are
                // invalidated.
                if (EditAllAdaptive || (!AllowAdaptive && !props.GetAdaptiveStyle().Overridden()))
                {
                    var diff = props.Overridden();
                    ClearAdaptiveOverrides(Seq.Select(diff, e => e.Name));
                    var changed = AllViewsStyle().ApplyProperties(props, extras, StyleContext());
                    RefreshStyles(true, true);
                    Invalidate(new PropertySet<PName>(changed), true);
                }
                else
                {
                    // Otherwise only EffectiveStyle receives the properties, with no refresh or
                    // invalidation issued from here.
                    EffectiveStyle.ApplyProperties(props, extras, StyleContext());
                }
            }
        }

        /// <summary>
        /// Combines the given style into this object's style.
        /// </summary>
        public virtual void CombineStyle(FullStyle style, Boolean skipUnstyled = false, IEnumerable<PName> props = null)
        {
            // A null props means all style properties; skipUnstyled narrows them with Seq.bTuF and
            // StyleProperties.IsStyled before PropertyAssignFromDict is called on the given style
            // with EffectiveStyle.
            props = props ?? StyleProperties.All();
            style.PropertyAssignFromDict(EffectiveStyle, skipUnstyled ? Seq.bTuF(props, StyleProperties.IsStyled) : props);
        }

        public virtual List<StyleProperty> GetEdit(FullStyle style, Boolean baseStyle)
        {
            // For the base style, yields null when IsUnstyled holds and otherwise the single
            // BASE_STYLE entry; otherwise the style's edit against EffectiveStyle.
            return (baseStyle)
              ? (IsUnstyled(style) ? null : DefaultBaseStyle(style))
              : style.GetEdit<FullStyle>(EffectiveStyle);
        }

        public static List<StyleProperty> DefaultBaseStyle(object s)
        {
            // The argument is cast to Style, so anything else throws InvalidCastException.
            return Seq.WTqS(StyleProperty.Create(PName.BASE_STYLE, ((Style)s).Id, StringTable.Get(293596)));
        }

        public Boolean IsUnstyled(FullStyle style)
        {
            // Without the style-name capability everything counts as unstyled; with it, only
            // DefaultStyle can count, and only when it has no default style properties.
            if (!Capabilities.StyleName())
                return true;
            if (style != DefaultStyle)
                return false;

            return Seq.IsEmpty(GetDefaultStyleProperties(style));
        }

        /// <summary>
        /// Brush used to draw the element's border.
        /// </summary>
        public AxBrush BorderFill
        {
            get
            {
                return (EffectiveStyle.BorderFill);
            } 
            set
            {
                EffectiveStyle.BorderFill = value;
            }
        }

        /// <summary>
        /// Color to fill the element with.
        /// </summary>
        public AxBrush Fill
        {
            get
            {
                return EffectiveStyle.Fill;
            }
            set 
            {
                EffectiveStyle.Fill = value;
            }
        }

        public SolidFillBrush ForeGroundFill
        {
            get
            {
                return (SolidFillBrush)(EffectiveStyle.ForeGroundFill);
            }
        }

        public double Opacity
        {
            get { return EffectiveStyle.Opacity; }
        }


        /// <summary>
        /// Whether this element appears to be transparent.
        /// </summary>
        public virtual Boolean IsTransparent
        {
            get
            {
                // Opacity within 0.00001 of zero is enough on its own, for example 0.000005;
                // otherwise both the fill and the text must be transparent.
                return Opacity.IsNearZero(0.00001) || (Fill.IsTransparent && IsTransparentText);
            }
        }

        /// <summary>
        /// Whether this element may have a corner radius.
        /// </summary>
        public virtual Boolean AllowCornerRadius
        {
            get
            {
                // Requires the capability and a non-transparent element.
                return Capabilities.CornerRadius() && !IsTransparent;
            }
        }

        /// <summary>
        /// Rounded corner radius which may be styled.
        /// </summary>
        public Double CornerRadius
        {
            get { return (EffectiveStyle.CornerRadius); }
            set
            {
                EffectiveStyle.CornerRadius = value;
            }
        }

        internal Double CornerRadiusUsed()
        {
            // Caps the radius at half the smaller side: radius 30 on a 40 by 100 element gives
            // min(30, 20) = 20.
            return Math.Min(CornerRadius, Math.Min(Height, Width) * 0.5);
        }

        /// <summary>
        /// Width of the element's edge border.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                // Reads 0 whenever the border-width capability is missing, even though the setter
                // still stores a value in EffectiveStyle.
                return (!Capabilities.BorderWidth()
                  ? 0.0
                  : EffectiveStyle.BorderWidth
                );
            }
            set { EffectiveStyle.BorderWidth = value; }
        }

        /// <summary>
        /// Where vertical text is anchored - either TOP, MIDDEL, or BOTTOM
        /// </summary>
        public AxStringAlignment VerticalAlignment
        {
            get { return (EffectiveStyle.VerticalAlignment); }
        }

        /// <summary>
        /// Where horizontal text is anchored - either LEFT, CENTER, or RIGHT.
        /// </summary>
        public AxStringAlignment HorizontalAlignment
        {
            // Yields None when the style holds no horizontal alignment value.
            get { return (EffectiveStyle.HorizontalAlignmentValue().ValueOr(AxStringAlignment.None)); }
        }

        /// <summary>
        /// A font object
        /// </summary>
        public FontArgsInfo Font
        {
            get { return (EffectiveStyle.Font); }
        }

        /// <summary>
        /// Amount of Spacing on the Left in pixels.
        /// </summary>
        public double PaddingLeft
        {
            get { return (EffectiveStyle.PaddingLeft); }
        }

        /// <summary>
        /// Amount of Spacing on the Top.
        /// </summary>
        public double PaddingTop
        {
            get { return (EffectiveStyle.PaddingTop); }
        }

        /// <summary>
        /// Amount of Spacing on the Right.
        /// </summary>
        public double PaddingRight
        {
            get { return (EffectiveStyle.PaddingRight); }
        }

        /// <summary>
        /// Amount of Spacing on the Bottom.
        /// </summary>
        public double PaddingBottom
        {
            get { return (EffectiveStyle.PaddingBottom); }
        }

        /// <summary>
        /// Arguments follow left, top, right, bottom order.
        /// </summary>
        public PaddingArgs GetPadding()
        {
            return new PaddingArgs(PaddingLeft, PaddingTop, PaddingRight, PaddingBottom);
        }

        /// <summary>
        /// Border line pattern.
        /// </summary>
        public LineStyle LinePattern
        {
            get { return EffectiveStyle.LinePattern; } 
            set
            {
                EffectiveStyle.LinePattern = value;
            }
        }

        public LineEndStyle LineEnds
        {
            get { return (EffectiveStyle.LineEnds); }
            set 
            {
                EffectiveStyle.LineEnds = value;
            }
        }



        /// <summary>
        /// Whether the border is visible.
        /// </summary>
        public Position BorderVisibility
        {
            get
            {
                return EffectiveStyle.BorderVisibility;
            }
        }


        /// <summary>
        /// Whether the corners are visible.
        /// </summary>
        public Position CornerVisibility
        {
            get { return EffectiveStyle.CornerVisibility; }
        }

        /// <summary>
        /// Drop shadow edit.
        /// </summary>
        public ShadowEffect OuterShadow
        {
            get { return EffectiveStyle.OuterShadow; }
            set
            {
                EffectiveStyle.OuterShadow = value;
            }
        }

        /// <summary>
        /// Inner Shadow effect edit.
        /// </summary>
        public ShadowEffect InnerShadow
        {
            get
            {
                return (EffectiveStyle.InnerShadow);
            }
            set
            {
                EffectiveStyle.InnerShadow = value;
            }
        }

        /// <summary>
        /// Shadow drawn behind the element's text.
        /// </summary>
        public ShadowEffect TextShadow
        {
            get { return EffectiveStyle.TextShadow; }
        }

        public Guid StyleId
        {
            get
            {
                return EffectiveStyle.GetStyleId();
            }
        }

        /// <summary>
        /// Returns true as soon as any border, shadow or brush condition below holds and false only
        /// when none does; the border tests run only for a non-zero border width.
        /// </summary>
        protected Boolean IsImage()
        {
            double borderWidth = this.BorderWidth;
            var borderBrush = BorderFill;
            var fillBrush = Fill;

            if (!borderWidth.IsNearZero(0.00001))
            {
                // An element narrower or shorter than twice the border width qualifies: a 5-unit
                // border on an 8-wide element gives 8 < 10.
                double minExtent = borderWidth * 2.0;
                if (Size.Width < minExtent || Size.Height < minExtent)
                {
                    return true;
                }

                if (borderBrush.IsTransparent)
                {
                    return true;
                }

                // The colour is read only after the transparency test, and any alpha below 255
                // qualifies.
                var color = borderBrush.Color;
                if (color.A != 255)
                {
                    return true;
                }

                if (LinePattern != LineStyle.Solid)
                {
                    return true;
                }
            }

            // With an outer shadow, a solid fill whose alpha fraction is not within 0.00001 of one
            // qualifies, as does a layered fill for which Seq.WTqi reports true with
            // LayerNeedsShadowBitmap.
            if (OuterShadow.On)
            {
                var solidFill = fillBrush as SolidFillBrush;
                var layeredFill = fillBrush as LayeredBrush;
                if (solidFill != null && !solidFill.Color.AlphaFraction().IsNearOne(0.00001))
                {
                    return true;
                }

                if (layeredFill != null && Seq.WTqi(layeredFill.Layers(), LayerNeedsShadowBitmap))
                {
                    return true;
                }
            }

            // A layered border brush counts even when the border width is zero.
            if (borderBrush is LayeredBrush)
            {
                return true;
            }

            var layeredBrush = fillBrush as LayeredBrush;
            if (layeredBrush != null && Seq.WTqi(layeredBrush.Layers(), LayerNeedsBitmap))
            {
                return true;
            }

            // The final test is whether the fill is a PaddingDecoratedBrush.
            return fillBrush is PaddingDecoratedBrush;
        }
        #endregion
    }
}
