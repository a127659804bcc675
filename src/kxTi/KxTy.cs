namespace kxTi
{
    /// <summary>
    /// The client's style controller (Xdn.Controller): the merged style of the selected objects,
    /// read and written by property name, with the text alignment and format commands. Declared
    /// here under the name its callers use; build A's twin is TextFormatting.TextFormatController.
    /// </summary>
    public class KxTy
    {
        private readonly HxxX.lxxp style;
        private readonly jxTc.fxTB insertLink;

        /// <summary>
        /// The default target: the client's most recently added document editor (build A's
        /// DefaultTarget), for when no other editor has the style.
        /// </summary>
        public AXa.EXu IWDz;

        public KxTy(HxxX.lxxp style, jxTc.fxTB insertLink)
        {
            this.style = style;
            Style.smBx(OnStylePropertyChanging);
            this.insertLink = insertLink;
        }

        public HxxX.lxxp Style
        {
            get { return style; }
        }

        /// <summary>The insert-link command; the text editors fire it from their menus.</summary>
        public jxTc.fxTB InsertLink
        {
            get { return insertLink; }
        }

        /// <summary>The style setting itself, for the panels that edit it in place.</summary>
        public dxd7.PropertyValue fWDG(Quaratia.Constants.PName name)
        {
            return Style[name];
        }

        private global::Events.WeakEvent<uv8.Tvu<Quaratia.Constants.PName>> propertyChangedHandlers;

        public void gWDA(System.EventHandler<uv8.Tvu<Quaratia.Constants.PName>> handler)
        {
            propertyChangedHandlers ??= new global::Events.WeakEvent<uv8.Tvu<Quaratia.Constants.PName>>();
            propertyChangedHandlers.Add(handler, true);
        }

        public void iWDQ(uv8.Tvu<Quaratia.Constants.PName> e)
        {
            propertyChangedHandlers?.Raise(this, e);
        }

        private global::Events.WeakEvent<uv8.Tvu<Quaratia.Constants.PName>> propertyChangingHandlers;

        /// <summary>
        /// Adds a handler of changes to the style's properties (build A's AddPropertyChanging);
        /// the panels refresh their controls from it.
        /// </summary>
        public void EWDU(System.EventHandler<uv8.Tvu<Quaratia.Constants.PName>> handler)
        {
            propertyChangingHandlers ??= new global::Events.WeakEvent<uv8.Tvu<Quaratia.Constants.PName>>();
            propertyChangingHandlers.Add(handler, true);
        }

        private bool applying;

        /// <summary>
        /// A style edit goes to the target (build A's OnStylePropertyChanged); while it is applied
        /// the target's properties are not loaded back into the style.
        /// </summary>
        private void OnStylePropertyChanging(object sender, uv8.Tvu<Quaratia.Constants.PName> e)
        {
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetApplying), applying))
            {
                propertyChangingHandlers?.Raise(this, new uv8.Tvu<Quaratia.Constants.PName>(e.TvPH()));
                CWD8()?.uCQU(Style);
            }
            iWDQ(e);
        }

        private void SetApplying(bool value)
        {
            applying = value;
        }

        /// <summary>
        /// Loads the target's properties into the style again (build A's Update). In this build
        /// the target reads its selection into the style itself (xWD3) when the target-changed
        /// handlers run, so they are raised here.
        /// </summary>
        public void YWDK()
        {
            targetChangedHandlers.Raise(this, System.EventArgs.Empty);
        }

        private DxT6.rxTZ currentTarget;
        private readonly rVz.qVm targetChangedHandlers = new rVz.qVm();

        /// <summary>
        /// The editor the style applies to: the one set by BWDa, else the default target (build
        /// A's GetTarget). Editors compare it with themselves before they refresh from the style.
        /// </summary>
        public DxT6.rxTZ CWD8()
        {
            return currentTarget ?? IWDz as DxT6.rxTZ;
        }

        /// <summary>Makes the editor the target and tells the target-changed handlers.</summary>
        public void BWDa(DxT6.rxTZ target)
        {
            if (currentTarget == target)
            {
                return;
            }
            currentTarget = target;
            targetChangedHandlers.Raise(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Gives the target back to the default when the editor passed is the current one (or
        /// null is passed), as build A's ResetTarget.
        /// </summary>
        public void pWDg(DxT6.rxTZ target)
        {
            if (target == null || currentTarget == target)
            {
                BWDa(null);
            }
        }

        public void wWDP()
        {
            CWD8().Focus();
        }

        public void eWDr(System.EventHandler handler)
        {
            targetChangedHandlers.Add(handler, true);
        }

        /// <summary>The value of a style setting by property name.</summary>
        public object this[Quaratia.Constants.PName name]
        {
            get { return Style[name].MCyp(); }
            set { Style[name].UCyC(value); }
        }

        /// <summary>
        /// Loads the target's property values into the style, not as set values (build A's
        /// LoadProperties).
        /// </summary>
        public void xWD3(System.Collections.Generic.IEnumerable<dxd7.PropertyValue> properties)
        {
            if (!applying)
            {
                Style.smWr(properties, false, false);
            }
        }

        /// <summary>
        /// Sets the opacity; asking for zero when it is already zero gives full opacity instead.
        /// </summary>
        public void PWD7(double opacity)
        {
            double current = 1.0;
            if (this[Quaratia.Constants.PName.OPACITY] != null)
            {
                current = (double)this[Quaratia.Constants.PName.OPACITY];
            }
            this[Quaratia.Constants.PName.OPACITY] = global::Shared.Numerics.NumberExtensions.IsZero(current, 0.00001) && global::Shared.Numerics.NumberExtensions.IsZero(opacity, 0.00001) ? 1.0 : opacity;
        }

        /// <summary>The id of the base style; empty when the selection mixes base styles.</summary>
        public System.Guid cWD2()
        {
            yxda.Cxdq<System.Guid> baseStyle = Style.qmBp();
            return baseStyle.Indeterminate ? System.Guid.Empty : baseStyle.Value;
        }

        /// <summary>A null style is ignored.</summary>
        public HxxX.lxxp BaseStyle
        {
            set
            {
                if (value != null)
                {
                    Style.BaseStyle = value;
                }
            }
        }

        /// <summary>Sets the font family, keeping the rendered weight, style and stretch.</summary>
        public void TWDE(string family)
        {
            xxAk.dxAN typeface = Style.TypefaceForRender;
            typeface.Family = family;
            ApplyTypeface(typeface);
        }

        public void MWDI(xxAk.dxAN typeface)
        {
            ApplyTypeface(typeface);
        }

        /// <summary>
        /// The typeface goes in as its closest real face, with the separate bold and italic
        /// settings cleared, in one batch of changes; nothing changes while a style edit is being
        /// applied to the target (build A's ApplyTypeface).
        /// </summary>
        private void ApplyTypeface(xxAk.dxAN typeface)
        {
            if (!applying)
            {
                using (Style.EmWn())
                {
                    Style.Typeface = typeface.bmf0();
                    Style.Bold = Quaratia.Constants.BoolOverride.IGNORE;
                    Style.Italic = Quaratia.Constants.BoolOverride.IGNORE;
                }
            }
        }

        /// <summary>Toggle bold; a mixed weight turns bold on.</summary>
        public void cWDl()
        {
            xxAk.dxAN typeface = Style.Typeface;
            XWDZ(typeface.rmfa() || !typeface.Bold);
        }

        /// <summary>
        /// Does nothing unless the family has both bold and non-bold faces. The style's italic
        /// setting is folded into the typeface first.
        /// </summary>
        public void XWDZ(bool bold)
        {
            xxAk.dxAN typeface = Style.Typeface;
            if (!typeface.Omfe())
            {
                return;
            }
            typeface.bm2Y((Bxdi.pxdy)Style[Quaratia.Constants.PName.ITALIC]);
            typeface.Bold = bold;
            ApplyTypeface(typeface);
        }

        /// <summary>Toggle italic; a mixed style turns italic on.</summary>
        public void VWDC()
        {
            xxAk.dxAN typeface = Style.Typeface;
            kWDb(typeface.qm5m || !typeface.Italic);
        }

        /// <summary>
        /// Does nothing unless the family has both italic and upright faces. The style's bold
        /// setting is folded into the typeface first.
        /// </summary>
        public void kWDb(bool italic)
        {
            xxAk.dxAN typeface = Style.Typeface;
            if (!typeface.omfn())
            {
                return;
            }
            typeface.vm2n((Bxdi.pxdy)Style[Quaratia.Constants.PName.BOLD]);
            typeface.Italic = italic;
            ApplyTypeface(typeface);
        }

        /// <summary>Toggle underline; a mixed underline turns it on.</summary>
        public void DWDD()
        {
            yxda.Cxdq<bool> underline = (yxda.Cxdq<bool>)Style[Quaratia.Constants.PName.UNDERLINE];
            underline.jm3n(underline.Indeterminate || !underline.Value);
        }

        /// <summary>None is ignored.</summary>
        public Quaratia.Platform.AxStringAlignment HorizontalAlignment
        {
            set
            {
                if (value != Quaratia.Platform.AxStringAlignment.None)
                {
                    ((yxda.Cxdq<Quaratia.Platform.AxStringAlignment>)Style[Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT]).jm3n(value);
                }
            }
        }

        /// <summary>None is ignored.</summary>
        public Quaratia.Platform.AxStringAlignment VerticalAlignment
        {
            set
            {
                if (value != Quaratia.Platform.AxStringAlignment.None)
                {
                    ((yxda.Cxdq<Quaratia.Platform.AxStringAlignment>)Style[Quaratia.Constants.PName.VERTICAL_ALIGNMENT]).jm3n(value);
                }
            }
        }

        /// <summary>Only an alignment within the near-to-far range on both axes is taken.</summary>
        public kxTj.XxTC ImageAlignment
        {
            set
            {
                if (value.IsPositional())
                {
                    ((yxda.Cxdq<kxTj.XxTC>)Style[Quaratia.Constants.PName.IMAGE_ALIGNMENT]).jm3n(value);
                }
            }
        }

        public Quaratia.Platform.Baseline TextBaseline
        {
            set { ((yxda.Cxdq<Quaratia.Platform.Baseline>)Style[Quaratia.Constants.PName.TEXT_BASELINE]).jm3n(value); }
        }

        public Quaratia.Platform.LetterCasing LetterCase
        {
            set { ((yxda.Cxdq<Quaratia.Platform.LetterCasing>)Style[Quaratia.Constants.PName.LETTER_CASE]).jm3n(value); }
        }
    }
}
