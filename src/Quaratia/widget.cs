/*
 * Reads, switches and edits the widget's visual style state, and exposes the resolved style
 * values. SetStateStyle caches the requested state, and AddOnStyleChain rebuilds the StyleChain
 * from the state's add-on styles and the base chain. SetStyleEdits sends property edits either to
 * the base view style or to the current chain, with any base-style edit moved to the front first.
 * A widget whose IsContained is true hands state and style edits to LeafWidget. Most public
 * properties read from the resulting StyleChain, and WithStyleState wraps a temporary state switch
 * in a disposable that holds the captured prior values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.QuaratiaStyles;
using Quaratia.Platform.Capability;
using Quaratia.Platform.CoreModel;
using Quaratia.Platform.Communication.XmlGenerator;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ExternalProcess;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.AxDM.StyleInternal;
using Quaratia.Platform.ObjectPersistanceContext.ArtboardComponent;
using Quaratia.Platform.ObjectPersistanceContext.ArtboardPage;
using Quaratia.Platform.ObjectPersistanceContext.Capability;
using Quaratia.Platform.ObjectPersistanceContext.EditAction;
using Quaratia.Platform.ObjectPersistanceContext.SlicePage;
using Quaratia.Platform.PlatformContracts.CoreModel;
using Quaratia.Platform.PlatformContracts.ExternalProcess;
using Quaratia.Platform.PlatformContracts.ObjectPersistanceContext;
using Quaratia.Platform.Providers;
using Quaratia.Platform.Widgets;
using AxColor = global::XrKJ.WrKo;
using AxFont = global::orKY.DrKi;
using Shadow = global::VrxX.brxf;
using LineEnds = global::Rrkv.frkh;

namespace Quaratia
{
    public abstract partial class widget : PropTracker, IxModelPropertyProvider, IxReplayable, IxWidget
    {
        /// <summary>
        /// This only tells true within SetStateStyle().
        /// </summary>
        public virtual bool SettingStateStyle
        {
            // A contained widget reports LeafWidget's flag, because SetStateStyle runs on
            // LeafWidget in that case.
            get
            {
                if (IsContained)
                    return LeafWidget.l0s5;
                return this.l0s5;
            }
            private set
            {
                this.l0s5 = value;
            }
        }

        /// <summary>
        /// The cached state, q0sS.IsActive, visibility, image, image-backdrop override flag and
        /// IsUpdating are read before any change, so the returned object holds the values from
        /// before the switch.
        /// </summary>
        public IDisposable WithStyleState(IxStyleState state, IxAdaptiveView adaptiveView, bool doUpdate = true, bool updateText = false)
        {
            bool force = false;
            var oldState = this.CachedStyleState;
            var oldBlockDrawingChain = this.q0sS.IsActive;
            bool oldVisible = this.IsVisible;
            IImage oldImage = this.StyleChain.Image;
            bool hasOverridenImage = this.StyleChain.GetImageBackdrop().Overridden;
            // The old value was saved in oldBlockDrawingChain just above.
            this.q0sS.IsActive = true;
            bool oldView = this.IsUpdating;
            // Force is true only for the Normal state in a non-base view. SetStateStyle skips an
            // unchanged state, so forcing makes a view switch re-apply Normal even when Normal is
            // already cached.
            force = state.Normal() && !adaptiveView.IsBaseView();

            // A null view falls back to AdaptiveViews.Base.
            this.SetAdaptiveView(adaptiveView ?? AdaptiveViews.Base);
            if (doUpdate)
                this.Update(GraphicsUpdateType.Normal(this.CurrentAdaptiveView, false, false, updateText, true));

            // The disposable is built before SetStateStyle runs, so every captured value predates
            // the new state.
            var iif = new WithStyleStateIDisposable(doUpdate, state, this, oldState, oldBlockDrawingChain, oldVisible, oldImage, hasOverridenImage, oldView);
            this.SetStateStyle(state, true, force);
            return iif;
        }

        /// <summary>
        /// Walks up the parent views recursively. The result is true at the first view whose
        /// adaptive style has overrides, and false once the walk reaches null. Example: view C has
        /// parent B, and B has parent base; if only B has overrides, C fails, B succeeds, and the
        /// result is true.
        /// </summary>
        public bool IsAdpatedView(IxAdaptiveView adaptiveView)
        {
            if (object.ReferenceEquals((object)adaptiveView, (object)null))
                return false;
            if (!StyleProperties.HasOverrides(this.AdaptiveStyle(adaptiveView.Id)))
                return this.IsAdpatedView(adaptiveView.GetParentView());
            else
                return true;
        }

        /// <summary>
        /// A non-Normal state returns that state's style from the chain. Normal returns MyStyle
        /// when topLevel is set, and otherwise a style looked up by name in the chain.
        /// </summary>
        public LeafWidgetStyle GetStyleForState(IxStyleState state, bool topLevel = false)
        {
            if (!state.Normal())
                return this.StyleChain.GetStateStyles().ForState(state);
            if (topLevel)
                return this.MyStyle;
            return this.StyleChain.FindStyle(StringTable.Get(293910));
        }

        public bool HasStyleInfo
        {
            get
            {
                return this.StyleInfo.IsSet();
            }
        }

        public WidgetStyleInfo StyleInfo
        {
            get
            {
                return this.StyleChain.GetStyleInfo();
            }
        }

        /// <summary>
        /// Setting a non-Normal state also resets a pending q0sS with false. Setting Normal only
        /// stores the value.
        /// </summary>
        protected IxStyleState CachedStyleState
        {
            get
            {
                return this.n0se.Value;
            }
            set
            {
                this.n0se.Value = value;
                if (value.Normal())
                    return;
                if (this.q0sS.IsPending())
                    this.q0sS.Reset(false);
            }
        }

        public bool HasStyleState
        {
            get
            {
                return this.CachedStyleState != IxStyleState.Normal;
            }
        }

        /// <summary>
        /// Only a changed state, or force, does any work. The cached state is stored first, then
        /// the chain is rebuilt, then IX_STYLES is raised, so listeners see the new chain. The body
        /// runs inside DisposableAction.SetTemporarily over the SettingStateStyle flag.
        /// </summary>
        public virtual void SetStateStyle(IxStyleState state, bool invalidate = true, bool force = false)
        {
            if (this.IsContained)
            {
                this.LeafWidget.SetStateStyle(state, invalidate, force);
                return;
            }
            if (this.CachedStyleState != state || force)
            {
                using (DisposableAction.SetTemporarily(this.SetSettingStateStyle, this.SettingStateStyle))
                {
                    this.CachedStyleState = state;
                    this.AddOnStyleChain(state);
                    var names = new List<PName>();
                    names.Add(PName.IX_STYLES);
                    this.OnPropertiesChanged(new ChangeSet<PName>(names), invalidate);
                }
            }
        }

        protected LeafWidgetStyle OverrideStyle
        {
            get
            {
                return this.v0sc;
            }
            set
            {
                this.v0sc = value;
            }
        }

        protected LeafWidgetStyle OverrideFallbackStyle
        {
            get
            {
                return this.l0sN;
            }
            set
            {
                this.l0sN = value;
            }
        }

        /// <summary>
        /// The override styles are stored before SetStateStyle runs. With force false, the chain is
        /// rebuilt only when the state differs from the cached one.
        /// </summary>
        public void SetOverrideStateStyle(IxStyleState state, LeafWidgetStyle style, LeafWidgetStyle fallbackStyle = null)
        {
            this.OverrideStyle = style;
            this.OverrideFallbackStyle = fallbackStyle;
            this.SetStateStyle(state, true, false);
        }

        /// <summary>
        /// q0sS is reset with true before anything else. If the state style override is set, the
        /// existing chain keeps its base and only its add-ons change: they are set for a non-Normal
        /// state and cleared for Normal. Otherwise a new chain is built. With no add-ons it is just
        /// the base chain; otherwise the add-ons are placed ahead of the base entries, and
        /// SetAddOnCount records how many lead. Example: 2 add-ons and 3 base styles give 5 entries
        /// with an add-on count of 2.
        /// </summary>
        public virtual void AddOnStyleChain(IxStyleState state)
        {
            if (this.IsContained)
                return;
            this.q0sS.Reset(true);
            IStyleList<LeafWidgetStyle> addOns = this.GetStateStyleChain(state);
            if (this.GetStateStyleOverride().Overridden)
            {
                if (state != IxStyleState.Normal)
                    this.StyleChain.SetAddOnStyles(addOns);
                else
                    this.StyleChain.ClearAddOnStyles();
                return;
            }
            WidgetStyleChain chain;
            if (addOns == null)
            {
                chain = this.GetBaseStyleChain();
            }
            else
            {
                chain = new WidgetStyleChain(addOns.Concat(this.GetBaseStyleChain()));
                chain.SetAddOnCount(addOns.Count);
            }
            this.SetStyleChain(chain);
        }

        /// <summary>
        /// The style's props are applied without base-style resetting.
        /// </summary>
        public void ApplyStyle(LeafWidgetStyle style)
        {
            this.SetStyle(style.Props, false);
        }

        /// <summary>
        /// ToList makes a new list, so the reordering in SetStyleEdits never touches the caller's
        /// sequence. Null edits stay null and are ignored downstream.
        /// </summary>
        public virtual void SetStyle(IEnumerable<PropertyEdit> edits, bool applyBaseStyle = false)
        {
            this.SetStyleEdits(edits?.ToList(), applyBaseStyle);
        }

        /// <summary>
        /// Null or empty edits return at once. A contained widget passes the same list to
        /// LeafWidget.
        /// </summary>
        internal void SetStyleEdits(List<PropertyEdit> edits, bool applyBaseStyle)
        {
            if (CollectionUtils.IsNullOrEmpty(edits))
                return;
            if (this.IsContained)
            {
                this.LeafWidget.SetStyleEdits(edits, applyBaseStyle);
                return;
            }
            PropertyEdit<Guid> baseStyleEdit = StyleProperties.FindBaseStyle(edits);
            IEnumerable<PName> resetNames = null;
            // With applyBaseStyle set, resetNames lists the properties to reset. That is every
            // name if the sheet has no such base style, and otherwise the names the base style
            // does not define. The base-style edit is then moved to index 0 so it is applied
            // before the others.
            if (baseStyleEdit.Overridden())
            {
                if (applyBaseStyle)
                {
                    LeafWidgetStyle baseStyle = this.StyleSheet.GetStyle(baseStyleEdit.Value, true);
                    resetNames = baseStyle == null
                        ? StyleProperties.AllNames
                        : StyleProperties.MissingFrom(StyleProperties.NamesOf(baseStyle.Props));
                }
                edits.Remove((PropertyEdit)baseStyleEdit);
                edits.Insert(0, (PropertyEdit)baseStyleEdit);
            }
            // The && binds tighter than ||. Edits go to the base view style when EditAllAdaptive
            // is set, or when adaptive editing is not allowed and no adaptive edit is present. In
            // that branch, adaptive overrides for the edited names are cleared first, and only the
            // names ApplyEdits reports as changed are raised.
            if (this.EditAllAdaptive || !this.AllowAdaptive && !StyleProperties.FindAdaptiveEdit(edits).Overridden())
            {
                this.ClearAdaptiveOverrides(StyleProperties.Overridden(edits).Select(GetEditName));
                IEnumerable<PName> changed = this.GetBaseViewStyle().ApplyEdits(edits, resetNames, this.RootInstance);
                this.UpdateInvalidates(true, true);
                this.OnPropertiesChanged(new ChangeSet<PName>(changed), true);
                return;
            }
            // Otherwise the edits land on the current chain, and this method raises no change
            // event itself.
            this.StyleChain.ApplyEdits(edits, resetNames, this.RootInstance);
        }

        /// <summary>
        /// With no names given, DefaultNames is used. excludeLayout then removes LayoutNames from
        /// whichever set is in use.
        /// </summary>
        public virtual void CombineStyle(LeafWidgetStyle style, bool excludeLayout = false, IEnumerable<PName> names = null)
        {
            if (names == null)
                names = StyleProperties.DefaultNames();
            style.CombineWith(this.StyleChain, excludeLayout ? names.Except(StyleProperties.LayoutNames) : names);
        }

        /// <summary>
        /// For a non-base style, the result is the style's differences from the chain. For a base
        /// style, the result is null when it is already applied, and otherwise a single BASE_STYLE
        /// edit.
        /// </summary>
        public virtual List<PropertyEdit> GetEdit(LeafWidgetStyle style, bool baseStyle)
        {
            if (!baseStyle)
                return style.GetEdit<LeafWidgetStyle>(this.StyleChain);
            if (!this.IsBaseStyleApplied(style))
                return GetBaseStyleEdit(style);
            return null;
        }

        /// <summary>
        /// The argument is cast to StyleDefinition, so any other type throws InvalidCastException.
        /// </summary>
        public static List<PropertyEdit> GetBaseStyleEdit(object style)
        {
            return new List<PropertyEdit> { PropertyEdit.Create(PName.BASE_STYLE, ((StyleDefinition)style).Id, StringTable.Get(293946)) };
        }

        /// <summary>
        /// Without the StyleName capability, any style counts as applied. With it, only the default
        /// style with no base-style differences counts; every other style returns false.
        /// </summary>
        public bool IsBaseStyleApplied(LeafWidgetStyle style)
        {
            if (!this.Capabilities.StyleName())
                return true;
            if (style == this.GetDefaultStyle())
                return this.GetBaseStyleDifferences(style).IsEmpty();
            return false;
        }

        /// <summary>
        /// This property and the style properties below read the current StyleChain, which after
        /// AddOnStyleChain includes any state add-on styles.
        /// </summary>
        public FillStyle BorderFill
        {
            get
            {
                return this.StyleChain.BorderFill;
            }
            set
            {
                this.StyleChain.BorderFill = value;
            }
        }

        public FillStyle Fill
        {
            get
            {
                return this.StyleChain.Fill;
            }
            set
            {
                this.StyleChain.Fill = value;
            }
        }

        public SolidFill ForeGroundFill
        {
            get
            {
                return (SolidFill)this.StyleChain.ForeGroundFill;
            }
        }

        public double Opacity
        {
            get
            {
                return this.StyleChain.Opacity;
            }
        }

        /// <summary>
        /// An opacity within 1E-05 of zero is transparent. An opaque fill is not. Otherwise the
        /// outline decides.
        /// </summary>
        public virtual bool IsTransparent
        {
            get
            {
                if (Math.Abs(this.Opacity - 0.0) < 1E-05)
                    return true;
                if (!this.Fill.IsTransparent)
                    return false;
                return this.IsOutlineTransparent();
            }
        }

        /// <summary>
        /// Corner radius is allowed only with the capability and a non-transparent widget.
        /// </summary>
        public virtual bool AllowCornerRadius
        {
            get
            {
                if (this.Capabilities.CornerRadius())
                    return !this.IsTransparent;
                else
                    return false;
            }
        }

        public double CornerRadius
        {
            get
            {
                return this.StyleChain.CornerRadius;
            }
            set
            {
                this.StyleChain.CornerRadius = value;
            }
        }

        /// <summary>
        /// The radius is capped at half the shorter side. Example: for 40 by 20 with radius 15, the
        /// result is min(15, 10) = 10.
        /// </summary>
        internal double EffectiveCornerRadius()
        {
            return Math.Min(this.CornerRadius, Math.Min(this.Height, this.Width) * 0.5);
        }

        /// <summary>
        /// Without the BorderWidth capability this reads 0, though the setter still writes to the
        /// chain.
        /// </summary>
        public double BorderWidth
        {
            get
            {
                if (this.Capabilities.BorderWidth())
                    return this.StyleChain.BorderWidth;
                return 0d;
            }
            set
            {
                this.StyleChain.BorderWidth = value;
            }
        }

        public AxStringAlignment VerticalAlignment
        {
            get
            {
                return this.StyleChain.VerticalAlignment;
            }
        }

        public AxStringAlignment HorizontalAlignment
        {
            get
            {
                // An unset alignment reads as None.
                return this.StyleChain.GetHorizontalAlignment().DefaultWhenUnset(AxStringAlignment.None);
            }
        }

        public AxFont Font
        {
            get
            {
                return this.StyleChain.Font;
            }
        }

        public double PaddingLeft
        {
            get
            {
                return this.StyleChain.PaddingLeft;
            }
        }

        public double PaddingTop
        {
            get
            {
                return this.StyleChain.PaddingTop;
            }
        }

        public double PaddingRight
        {
            get
            {
                return this.StyleChain.PaddingRight;
            }
        }

        public double PaddingBottom
        {
            get
            {
                return this.StyleChain.PaddingBottom;
            }
        }

        /// <summary>
        /// The padding box is built from the four chain padding values in left, top, right, bottom
        /// order.
        /// </summary>
        public PaddingBox GetPadding()
        {
            return new PaddingBox(this.PaddingLeft, this.PaddingTop, this.PaddingRight, this.PaddingBottom);
        }

        public LineStyle LinePattern
        {
            get
            {
                return this.StyleChain.LinePattern;
            }
            set
            {
                this.StyleChain.LinePattern = value;
            }
        }

        public LineEnds LineEnds
        {
            get
            {
                return this.StyleChain.LineEnds;
            }
            set
            {
                this.StyleChain.LineEnds = value;
            }
        }

        public Position BorderVisibility
        {
            get
            {
                return this.StyleChain.BorderVisibility;
            }
        }

        public Position CornerVisibility
        {
            get
            {
                return this.StyleChain.CornerVisibility;
            }
        }

        public Shadow OuterShadow
        {
            get
            {
                return this.StyleChain.OuterShadow;
            }
            set
            {
                this.StyleChain.OuterShadow = value;
            }
        }

        public Shadow InnerShadow
        {
            get
            {
                return this.StyleChain.InnerShadow;
            }
            set
            {
                this.StyleChain.InnerShadow = value;
            }
        }

        public Shadow TextShadow
        {
            get
            {
                return this.StyleChain.TextShadow;
            }
        }

        public Guid InternalId
        {
            get
            {
                return this.StyleChain.GetInternalId();
            }
        }

        /// <summary>
        /// The border checks run only for a nonzero width. The result is true when either side is
        /// under twice the border width (a width of 5 with a border of 3 is under 6), or when the
        /// border fill is transparent, its alpha is not 255, or its pattern is not solid.
        /// </summary>
        protected bool RequiresTransparency()
        {
            double borderWidth = this.BorderWidth;
            FillStyle borderFill = this.BorderFill;
            FillStyle fill = this.Fill;
            if (!DoubleUtils.IsZero(borderWidth, 1E-05))
            {
                double doubleWidth = borderWidth * 2d;
                if (this.Size.Width < doubleWidth)
                    return true;
                if (this.Size.Height < doubleWidth)
                    return true;
                if (borderFill.IsTransparent)
                    return true;
                AxColor borderColor = borderFill.Color;
                if (borderColor.A != 255)
                    return true;
                if (this.LinePattern != LineStyle.Solid)
                    return true;
            }
            // With an outer shadow, a solid fill whose opacity is not one, or a gradient fill with
            // a translucent stop, needs transparency.
            if (this.OuterShadow.On)
            {
                SolidFill solidFill = fill as SolidFill;
                GradientFill gradientFill = fill as GradientFill;
                if (solidFill != null && !DoubleUtils.IsOne(solidFill.Color.GetOpacity(), 1E-05))
                    return true;
                if (gradientFill != null && gradientFill.GetStops().Any(IsFillStopTranslucent))
                    return true;
            }
            // A gradient border, a fill gradient with a stop matching IsGradientStopTranslucent,
            // or an image fill also returns true. Anything else returns false.
            if (borderFill is GradientFill)
                return true;
            GradientFill fillGradient = fill as GradientFill;
            if (fillGradient != null && fillGradient.GetStops().Any(IsGradientStopTranslucent))
                return true;
            return fill is ImageFill;
        }

        /// <summary>
        /// The other widget's style is copied into this RootInstance, then this widget's own
        /// location and size are put back, so only the appearance is adopted.
        /// </summary>
        public void AdoptStyle(widget otherWidget, bool transferVisibility = false)
        {
            var thisLocation = this.Location;
            var thisSize = this.Size;
            this.MyStyle = (LeafWidgetStyle)otherWidget.MyStyle.Copy(this.RootInstance);
            this.MyStyle.Location = thisLocation;
            this.MyStyle.Size = thisSize;
            if (transferVisibility)
            {
                this.MyStyle.Placed = BoolOverride.TRUE;
            }

            // An empty change set is raised with invalidate set.
            this.OnPropertiesChanged(new ChangeSet<PName>(), true);
        }

        /// <summary>
        /// This implementation uses only the offset, editAllAdaptive and updateInvalidate. The
        /// offset is added to the current Location.
        /// </summary>
        public virtual void Move(Location offset, IEnumerable<widget> coll, bool editAllAdaptive = false, bool blockReflow = false, bool updateInvalidate = true)
        {
            this.SetLocation(this.Location + offset, editAllAdaptive, updateInvalidate);
        }
    }
}
