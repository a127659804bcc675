/*
 * Builds property editors: an abstract panel of rows (TVqU) that shows and edits the properties of
 * a style object (gO41). Assigning a style clears every row, binds each row whose PName matches
 * one of the style's Props, and for text styles (zO8b) also wires the typeface row to the
 * font-name, weight, style and stretch properties. Each value row (xVqu<TValue>) loads its control
 * from a DataProperty. While the user edits, it collects a pending value and pushes it through the
 * shared AVqX after the editor's commit delay, then commits the control's value when editing ends.
 * Static factories build the combo boxes, button groups and image pickers the rows use, and read
 * static sizes that every constructor overwrites.
 */
using System;
using System.Collections.Generic;

namespace bNgR {
    public abstract partial class TNgC : hOM0.wOMe {
        /// <summary>
        /// Static, so every constructor overwrites it with its labelWidth and the most recently
        /// constructed editor wins; the static constructor starts it at 120.
        /// </summary>
        public static double INcs;
        /// <summary>
        /// Shared by all editors and only touched through QNNX and ANNZ.
        /// </summary>
        private static bool sharedFlag;
        /// <summary>
        /// Set by every constructor through GNNK; read through sNNu by the static factories lNNy,
        /// bNNM, nNNB and ANNY and by PNgp, so controls built after a new editor is constructed use
        /// that editor's size.
        /// </summary>
        private static Quaratia.Platform.ControlSize sharedControlSize;
        /// <summary>
        /// When true, PNgp builds color pickers at ControlSize.RegularWide instead of the shared
        /// size, and passes false as the picker's last argument.
        /// </summary>
        private bool wideLayout;
        /// <summary>
        /// Size used only by rNN3; set together with sharedControlSize in the constructor.
        /// </summary>
        private static Quaratia.Platform.ControlSize editorControlSize;

        /// <summary>
        /// Delay handed to the shared AVqX by EVq6 before a pending row value is pushed; the
        /// constructor resets it to 0.
        /// </summary>
        private int commitDelay;
        /// <summary>
        /// Margin applied to each row as it is added in uNgJ, so it must be set before rows are
        /// added; rows added earlier keep the old margin.
        /// </summary>
        private BAW8.BoundingBox rowMargin;

        /// <summary>
        /// Label that is hidden by default and shown only while placeholder mode is on (QNcx).
        /// </summary>
        protected readonly nUd5.yUdP cNcB;

        /// <summary>
        /// Weak event raised by zLWM only while placeholder mode is on; handlers are added with
        /// bNcq and removed with vNcL.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent clickHandlers;
        private bool placeholderMode;

        /// <summary>
        /// Rows registered through uNgJ, searched by YNg2, bNcc and PNcV; sNcg instead walks the
        /// visual descendants.
        /// </summary>
        public readonly System.Collections.Generic.List<TNgC.TVqU> rNcG;

        /// <summary>
        /// Full line-style order used by VNNs; index 0 (None) is skipped there because UNNc adds
        /// its own empty entry mapped to None.
        /// </summary>
        private static readonly Quaratia.Platform.LineStyle[] allLineStyles;
        /// <summary>
        /// Subset returned by pNcy and used by VNNs when basicOnly is true.
        /// </summary>
        private static readonly Quaratia.Platform.LineStyle[] basicLineStyles;

        /// <summary>
        /// Style being edited; written only by GNNG so old subscriptions are removed before it
        /// changes.
        /// </summary>
        private CO4U.gO41 currentStyle;

        [System.Runtime.CompilerServices.SpecialName]
        public void nNN0(bool enabled) {
            foreach (var row in sNcg()) {
                row.FVqb(enabled);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected static bool QNNX()
        {
            return sharedFlag;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected static void ANNZ(bool value)
        {
            sharedFlag = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static Quaratia.Platform.ControlSize sNNu()
        {
            return sharedControlSize;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static void GNNK(Quaratia.Platform.ControlSize size)
        {
            sharedControlSize = size;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected bool WNNa()
        {
            return wideLayout;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected void QNNk(bool value)
        {
            wideLayout = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected static Quaratia.Platform.ControlSize PNND()
        {
            return editorControlSize;
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected static void TNNC(Quaratia.Platform.ControlSize size)
        {
            editorControlSize = size;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int JNN6()
        {
            return commitDelay;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void GNNP(int delay)
        {
            if (commitDelay == delay)
            {
                return;
            }

            commitDelay = delay;
        }

        /// <summary>
        /// Builds the hidden placeholder label, stores size in both static sizes and labelWidth in
        /// INcs, then sets the row margin and a zero commit delay before any subclass adds rows.
        /// </summary>
        protected TNgC(Quaratia.Platform.ControlSize size, double labelWidth = 120d) : base(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null) {
            // Empty text at first; the localized text is assigned a few lines below.
            var label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true);
            label.tO96(true);
            label.Visible = false;
            label.Font = gUig.yUir.Current.wUYA().PAoR();
            label.jLZp(lLQ0.ELQe.ULf1(136058));
            label.UO9S(true);

            label.KO99(new BAW8.BoundingBox(5d, 0d, 0d, 0d));
            label.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136098));
            this.cNcB = label;
            this.clickHandlers = new pIyO.SimpleWeakEvent();
            // Both static sizes get the same value, so rNN3 and the other factories match this
            // editor until another editor is constructed.
            Quaratia.Platform.ControlSize controlSize = size;
            TNNC(controlSize);
            GNNK(controlSize);
            INcs = labelWidth;
            this.rNcG = new System.Collections.Generic.List<TNgC.TVqU>();
            // Set here so that the uNgJ calls in subclass constructors pick up the (5,0,5,0)
            // margin.
            ANN2(new BAW8.BoundingBox(5d, 0d, 5d, 0d));
            GNNP(0);
        }

        /// <summary>
        /// Hands the style source to the BASE_STYLE row, which rebuilds its item list from it; this
        /// needs a vVLe&lt;TStyle&gt; row registered under BASE_STYLE.
        /// </summary>
        public void cNg6<TStyle>(MAOu.pAOZ<TStyle> source) where TStyle : CO4U.gO41 {
            iNg5<TStyle>().iVLW(source);
        }

        protected TNgC.vVLe<TStyle> iNg5<TStyle>() where TStyle : CO4U.gO41 {
            // The cast goes through object, so a BASE_STYLE row of any other type throws
            // InvalidCastException instead of being filtered out.
            return (TNgC.vVLe<TStyle>)(object)YNg2(Quaratia.Constants.PName.BASE_STYLE, false, -1d);
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected TNgC.dVLm nNN4() {
            // Returns the TYPEFACE row as a dVLm; the typeface handling in AttachStyle,
            // DetachStyle, OnFontNameChanged and dNNh all depend on that row existing with this
            // type.
            return (TNgC.dVLm)(object)YNg2(Quaratia.Constants.PName.TYPEFACE, false, -1d);
        }

        /// <summary>
        /// Shows or hides the row for each listed name; every name must have a registered row,
        /// since the result of YNg2 is used without a null check.
        /// </summary>
        public virtual void qLlw(bool visible, params Quaratia.Constants.PName[] names) {
            Quaratia.Constants.PName[] list = names;
            int index = 0;
            // Plain index walk over the params array; an empty array returns at once with no
            // change.
            while (true) {
                if (index >= list.Length) {
                    return;
                }

                Quaratia.Constants.PName name = list[index];
                YNg2(name, false, -1d).Visible = visible;
                index++;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public BAW8.BoundingBox YNNJ() {
            return rowMargin;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void ANN2(BAW8.BoundingBox margin) {
            rowMargin = margin;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void bNcq(System.EventHandler handler) {
            clickHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void vNcL(System.EventHandler handler) {
            clickHandlers.Remove(handler);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool tNNz() {
            return placeholderMode;
        }

        /// <summary>
        /// Entering placeholder mode calls nO94(false) and shows the placeholder label; leaving it
        /// calls nO94(true), hides the label and resets the host cursor that OnMouseEnter may have
        /// changed.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void QNcx(bool value) {
            placeholderMode = value;
            nO94(!placeholderMode);
            cNcB.Visible = placeholderMode;
            // The cursor reset below runs only when placeholder mode is being turned off.
            if (tNNz()) {
                return;
            }

            Quaratia.UI.Controls.ControlHost host = Host;
            // An editor not yet placed in a host has no cursor to reset.
            if (host == null) {
                return;
            }
            host.ResetCursor();
        }

        /// <summary>
        /// Pairs with iL06: the cursor set here while in placeholder mode is reset there.
        /// </summary>
        public override void OnMouseEnter(q1JU.P1J1 e) {
            if (tNNz()) {
                Host.SetCursor(BMwZ.mMwX.wMwR(), false);
            }
            base.OnMouseEnter(e);
        }

        public override void iL06(System.EventArgs e) {
            if (tNNz()) {
                Host.ResetCursor();
            }
            base.iL06(e);
        }

        /// <summary>
        /// Clicks in placeholder mode go to the clickHandlers subscribers first, then to the normal
        /// base handling.
        /// </summary>
        public override void zLWM(q1JU.P1J1 e) {
            if (tNNz()) {
                clickHandlers.Raise(this, System.EventArgs.Empty);
            }
            base.zLWM(e);
        }

        /// <summary>
        /// In placeholder mode the area wO9U returns is drawn with the theme's primary border color
        /// before the normal painting.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju e) {
            if (tNNz()) {
                e.a1Jl().aFg7((uABq.BrushBase)new oABs.ColorBrush(gUig.yUir.zUBD().PrimaryBorderColor), wO9U());
            }
            base.OnPaint(e);
        }

        /// <summary>
        /// Clears Overridden on each prop of the given style whose row is missing or hidden, so no
        /// override stays set on a value the user cannot see. Props that zI9m accepts are looked up
        /// under the TYPEFACE row. For example, a FONT_SIZE prop with no visible FONT_SIZE row ends
        /// with Overridden false.
        /// </summary>
        public void qNg8(CO4U.gO41 style) {
            foreach (tA1v.lA1f prop in style.Props) {
                TNgC editor = this;
                Quaratia.Constants.PName name;
                if (!nI9b.oI9j.zI9m(prop.Name))
                {
                    name = prop.Name;
                } else {
                    name = Quaratia.Constants.PName.TYPEFACE;
                }

                // Rows that exist and are visible keep the prop's override as it is.
                TNgC.TVqU row = editor.YNg2(name, false, -1d);
                if (row != null && row.Visible) {
                    continue;
                }
                prop.Overridden = false;
            }
        }

        /// <summary>
        /// Editor is set first so the row can read this editor's commit delay in EVq6. The row is
        /// added both to rNcG for lookup and, through pOFV, to the layout.
        /// </summary>
        protected void uNgJ(TNgC.TVqU row) {
            row.Editor = this;
            row.KO99(YNNJ());
            rNcG.Add(row);
            pOFV(row);
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected System.Collections.Generic.IEnumerable<TNgC.TVqU> sNcg() {
            return eVaz.mVap.qVk1<TNgC.TVqU>(global::Prototype.Library.Core.ControlExtensions.Descendants(this));
        }

        /// <summary>
        /// Finds the row whose pVqs equals propName; callers such as lLlt and qNg8 treat null as
        /// "no row". With resize true the row is re-sized by gVqO, so a row must exist in that
        /// case.
        /// </summary>
        public TNgC.TVqU YNg2(Quaratia.Constants.PName propName, bool resize = false, double width = -1d) {
            TNgC.TVqU row = eVaz.mVap.vV7G<TNgC.TVqU>(rNcG, new pVaY.jVai<TNgC.TVqU>(candidate => candidate.pVqs() == propName));
            if (!resize) {
                return row;
            }

            // The width is passed on unchanged; -1 keeps the content's current width.
            row.gVqO(width);
            return row;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool bNcc() {
            // True when each registered row is either selected or hidden, so hidden rows never
            // make the result false.
            return eVaz.mVap.All<TNgC.TVqU>((System.Collections.Generic.IEnumerable<TNgC.TVqU>)rNcG, new LVaf.gVah<TNgC.TVqU, bool>(row => row.IVqd() || !row.Visible));
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void PNcV(bool selected) {
            // Only visible rows are changed; hidden rows keep their selection state.
            foreach (TNgC.TVqU row in eVaz.mVap.CVkx<TNgC.TVqU>(rNcG, new LVaf.gVah<TNgC.TVqU, bool>(candidate => candidate.Visible))) {
                row.QVqm(selected);
            }
        }

        protected TNgC.EVFi PNgp(Quaratia.Constants.PName propName, string label, string iconName) {
            UPw.ColorFillSelector picker;
            // The wide layout picks RegularWide and passes false as the last argument; otherwise
            // the shared size is used and true is passed.
            picker = new UPw.ColorFillSelector((gAlY.qAlB)new global::QuaratiaRP.QMc4(KABK.fABu.KA3L()), pU1q.HU1M.DU1L(iconName), WNNa() ? Quaratia.Platform.ControlSize.RegularWide : sNNu(), !WNNa());

            return new TNgC.EVFi(propName, AIVB.sIVi.UIVh(label), picker);
        }

        /// <summary>
        /// Picks the value control by property. The three shadow properties get a KQ7 control.
        /// Border and corner visibility return at once with their own value controls. IMAGE_FILTER
        /// gets an aQv built on a dvf editor with JOyk(false). Every other property gets an aQv
        /// built on an ivN editor.
        /// </summary>
        protected TNgC.hVFw<TValue> TNgz<TValue>(Quaratia.Constants.PName propName, string label, string iconName, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular) {
            vQn.aQv control;
            switch (propName) {
            case Quaratia.Constants.PName.OUTER_SHADOW:
            case Quaratia.Constants.PName.INNER_SHADOW:
            case Quaratia.Constants.PName.TEXT_SHADOW:
                control = new nQD.KQ7(pU1q.HU1M.DU1L(iconName), new evc.ivN(propName, false, null), size, Quaratia.Platform.ControlContext.Panel, "", true);
                break;
            case Quaratia.Constants.PName.BORDER_VISIBILITY:
                // These two cases return directly, using the hVFw constructor that takes a
                // QuaratiaValueControl instead of an aQv.
                return new TNgC.hVFw<TValue>(propName, AIVB.sIVi.UIVh(label), (GfF.QuaratiaValueControl)new MfX.qfW(propName));
            case Quaratia.Constants.PName.CORNER_VISIBILITY:
                return new TNgC.hVFw<TValue>(propName, AIVB.sIVi.UIVh(label), (GfF.QuaratiaValueControl)new Lf5.dfP(propName));
            case Quaratia.Constants.PName.IMAGE_FILTER:
                var filterControl = new vQn.aQv(pU1q.HU1M.DU1L(iconName), new ovv.dvf(propName), size, Quaratia.Platform.ControlContext.Panel, "", true, true);
                filterControl.JOyk(false);
                control = filterControl;
                break;
            default:
                control = new vQn.aQv(pU1q.HU1M.DU1L(iconName), new evc.ivN(propName, false, null), size, Quaratia.Platform.ControlContext.Panel, "", true, true);
                break;
            }

            return new TNgC.hVFw<TValue>(propName, AIVB.sIVi.UIVh(label), control);
        }

        /// <summary>
        /// Builds a combo row with no value map, so the row's Value goes through setFromString on
        /// reads and through stringFromValue to fill the text. The Func arguments are wrapped into
        /// the delegate types the row stores.
        /// </summary>
        protected static TNgC.zVLk<TValue> nNNr<TValue>(Quaratia.Constants.PName propName, object label, object comboBox, System.Func<Quaratia.DataModel.Properties.DataProperty<TValue>, string> stringFromValue, System.Func<Quaratia.DataModel.Properties.DataProperty<TValue>, string, bool> setFromString, double dpi = 72d, Quaratia.Platform.LayoutAlignment alignment = Quaratia.Platform.LayoutAlignment.Near) {
            // label and comboBox are typed object here; a comboBox of another type throws
            // InvalidCastException at this cast.
            var row = new TNgC.zVLk<TValue>(propName, AIVB.sIVi.UIVh(label), (Quaratia.Components.ComboBox)comboBox, null, dpi, alignment);
            row.QVLp(new LVaf.gVah<Quaratia.DataModel.Properties.DataProperty<TValue>, string>(prop => stringFromValue.Invoke(prop)));
            row.cVL8(new QVaW.VVav<Quaratia.DataModel.Properties.DataProperty<TValue>, string, bool>((prop, text) => setFromString.Invoke(prop, text)));
            return row;
        }

        /// <summary>
        /// Prepends a centered "empty" label item at index 0 and maps it to emptyValue in the
        /// caller's map. selectedIndex counts that inserted item. For example, VNNs passes
        /// LineStyle.None with index 0, so the empty entry is the default.
        /// </summary>
        protected static Quaratia.Components.ComboBox UNNc<TValue>(TValue emptyValue, int selectedIndex, System.Collections.Generic.IDictionary<XOFN.YOFg, TValue> map, System.Collections.Generic.IEnumerable<XOFN.YOFg> items, string iconName = null) {
            var emptyLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            emptyLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31276));
            emptyLabel.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            emptyLabel.BUmq(Quaratia.Platform.ControlSize.Regular);
            emptyLabel.Font = B12G.C123.v128().iUY9();
            // The label is a new object on each call, so the indexer adds a fresh key each time
            // rather than replacing an earlier entry.
            map[(XOFN.YOFg)emptyLabel] = emptyValue;
            var list = eVaz.mVap.lVD1<XOFN.YOFg>(items);
            list.Insert(0, (XOFN.YOFg)emptyLabel);
            // lNNy copies the list again before use, so later changes to list here have no effect.
            Quaratia.Components.ComboBox comboBox = lNNy(list, selectedIndex, iconName, true);
            // With an icon name the combo gets an icon adornment, and BO9L is given the icon's
            // size.
            if (iconName != null) {
                var icon = new oOIL.zOIq();
                icon.Image = pU1q.HU1M.DU1L(iconName);
                icon.JOyk(false);
                icon.nOIp(Quaratia.Platform.ControlSize.Regular);
                comboBox.SetAdornment(icon);
                comboBox.BO9L(icon.Size);
            }

            return comboBox;
        }

        /// <summary>
        /// Builds the shared flat combo style used by UNNc and eNN9: up to 100 drop-down items,
        /// opens on click, no border. Its width comes from the shared control size.
        /// </summary>
        protected static Quaratia.Components.ComboBox lNNy(System.Collections.Generic.IEnumerable<XOFN.YOFg> items, int selectedIndex = 0, string iconName = null, bool flag = true) {
            var list = eVaz.mVap.lVD1<XOFN.YOFg>(items);
            // The drop-down width is measured from the first item that qVCM(list, 1) yields, not
            // from every item.
            double itemWidth = eVaz.mVap.First<XOFN.YOFg>(eVaz.mVap.qVCM<XOFN.YOFg>(list, 1)).Width;
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.MaxDropDownItems = 100;
            comboBox.EOgo(flag);
            comboBox.qOgZ(true);
            comboBox.eOgK(true);
            comboBox.DOr8(sNNu());
            comboBox.OOrb(Quaratia.Platform.ControlContext.AlignmentControl);
            // The width follows sNNu(), so a combo built after a new editor is constructed uses
            // that editor's size.
            global::Geometry.Size2D size = B12G.C123.v128().MUiP(sNNu());
            comboBox.Width = size.Width;
            comboBox.Items = list;
            comboBox.OpenOnClick = true;
            comboBox.DefaultIndex = selectedIndex;
            comboBox.DropDownWidth = itemWidth;
            comboBox.gOgH(false);
            comboBox.eOsH(Quaratia.Platform.BorderStyle.None);
            comboBox.DOgY(true);
            return comboBox;
        }

        /// <summary>
        /// Makes an image button sized to its image and maps it to value in the caller's map, so
        /// choosing the button in a combo can be turned back into value. image must be an xAkT or
        /// the casts throw.
        /// </summary>
        public static oOIL.zOIq aNNU<TValue>(TValue value, object image, System.Collections.Generic.IDictionary<XOFN.YOFg, TValue> map, System.Func<uABq.BrushBase, uABq.BrushBase> brushFilter = null) {
            var button = new oOIL.zOIq();
            button.Image = (EAkj.xAkT)image;
            button.rOym(false);
            button.Size = ((EAkj.xAkT)image).Size;
            button.JOyk(false);
            button.rOyC(false);
            button.dOIW(brushFilter);
            // The indexer overwrites any entry already keyed by this button.
            map[(XOFN.YOFg)button] = value;
            return button;
        }

        /// <summary>
        /// Each pair gives the icon name (First) and the tooltip text key (Second). The buttons
        /// share the shared control size and a spacing of 3.
        /// </summary>
        protected KOUv.ButtonGroup<oOIL.zOIq> bNNM(System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<string, string>> icons) {
            var buttons = new KOUv.ButtonGroup<oOIL.zOIq>(eVaz.mVap.Select<ValueTypes.ValuePair<string, string>, oOIL.zOIq>(icons, new LVaf.gVah<ValueTypes.ValuePair<string, string>, oOIL.zOIq>(pair => {
                var button = new oOIL.zOIq();
                button.Image = pU1q.HU1M.DU1L(pair.First);
                button.ToolTip = AIVB.sIVi.UIVh(pair.Second);
                button.UO9S(false);
                button.TOIt(Quaratia.Platform.ControlContext.AlignmentControl);
                return button;
            })), sNNu(), true, true, double.MinValue, 3d);
            buttons.ButtonContext = Quaratia.Platform.ControlContext.AlignmentControl;
            return buttons;
        }

        protected TNgC.cVF9<TValue> vNNq<TValue>(Quaratia.Constants.PName propName, string label, ValueTypes.ValuePair<string, string>[] icons) {
            // The label is passed on as given, without the UIVh lookup the other row factories
            // apply.
            return new TNgC.cVF9<TValue>(propName, label, bNNM(icons));
        }

        public static Quaratia.Components.ComboBox WNNF(bool option = false, bool basicOnly = false) {
            // A fresh map is built for each call and is not returned; only the combo's items carry
            // the values.
            return VNNs(new global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.LineStyle>(), option, basicOnly);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static System.Collections.Generic.IEnumerable<Quaratia.Platform.LineStyle> pNcy() {
            return basicLineStyles;
        }

        /// <summary>
        /// Builds a line-style combo from image buttons plus UNNc's empty entry mapped to None. The
        /// image name uses index − 1, so Solid uses 0, LongDash 1, and so on up to Dot with 7. With
        /// basicOnly, only Solid, ShortDash and Dot remain, and they keep their full-list image
        /// numbers 0, 3 and 7.
        /// </summary>
        public static Quaratia.Components.ComboBox VNNs(global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.LineStyle> map, bool option = false, bool basicOnly = false) {
            var items = new System.Collections.Generic.List<XOFN.YOFg>();
            // Starts at 1 because index 0 (None) is supplied by UNNc as the empty entry.
            for (int index = 1; index < allLineStyles.Length; ++index) {
                if (basicOnly && !eVaz.mVap.IVRU<Quaratia.Platform.LineStyle>(basicLineStyles, allLineStyles[index])) {
                    continue;
                }

                EAkj.xAkT image = pU1q.HU1M.DU1L(string.Format(lLQ0.ELQe.ULf1(136194), (object)(index - 1)));
                // The brush filter swaps in a theme brush whenever vUBR() is true and otherwise
                // keeps the button's own brush.
                items.Add((XOFN.YOFg)aNNU<Quaratia.Platform.LineStyle>(allLineStyles[index], image, map,
                    brush => gUig.yUir.Current.vUBR() ? gUig.yUir.zUBD().BUgJ().pABp() : brush));
            }

            return UNNc<Quaratia.Platform.LineStyle>(Quaratia.Platform.LineStyle.None, 0, map, items, lLQ0.ELQe.ULf1(36106));
        }

        /// <summary>
        /// Appends four labeled entries to the caller's map: top, bottom, fill and center for
        /// vertical, or left, right, fill and center otherwise. It then lists all map keys as
        /// items, so a map that already holds entries shows those too.
        /// </summary>
        public static Quaratia.Components.ComboBox eNN9(global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.Position> map, bool vertical = false) {
            if (vertical) {
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(62690), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.Top);
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(62708), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.Bottom);
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136228), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.FillVertical);
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(62086), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.CenterVertical);
            } else {
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(62102), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.Left);
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(62072), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.Right);
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136256), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.FillHorizontal);
                map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(62086), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Position.CenterHorizontal);
            }

            // Passes false as lNNy's last argument, unlike the line-style combo which passes true.
            return lNNy(map.Keys, 0, null, false);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public static System.Collections.Generic.IEnumerable<string> aNcU() {
            yield return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49932));
        }

        /// <summary>
        /// Builds a font family combo. With mixed, the mixed entry comes first, followed by a
        /// header and FontSpec.hAoz() items (NNNT), then a group header and FontSpec.CAQx() items
        /// (hNNj). The starting text is the mixed text, or one of two default family values chosen
        /// by alternateDefault.
        /// </summary>
        public static Quaratia.Components.ComboBox VNNH(double width, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Form, bool alternateDefault = false, bool mixed = false) {
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.DOr8(size);
            comboBox.OOrb(context);
            comboBox.Width = width;
            comboBox.QOgd(true);
            comboBox.BOgM(true);
            comboBox.ROgD(true);
            comboBox.MaxDropDownItems = 50;
            comboBox.AutoSizeDropDownWidth = true;
            comboBox.gOgH(false);
            comboBox.ItemMargin = new System.Nullable<BAW8.BoundingBox>(BAW8.BoundingBox.Zero);
            if (mixed) {
                // Added before NNNT and hNNj so the mixed entry sits above the font lists.
                comboBox.UOrU(aNcU(), false);
            }

            NNNT(comboBox);
            hNNj(comboBox);
            string text;
            if (mixed) {
                text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(49932));
            } else {
                text = alternateDefault ? FontServices.FontSpec.JAQe : eAhI.tAhV.pAoj;
            }

            comboBox.sOrk(text);
            return comboBox;
        }

        /// <summary>
        /// Takes object and casts it, so any argument that is not a ComboBox throws
        /// InvalidCastException.
        /// </summary>
        public static void NNNT(object comboBox) {
            var target = (Quaratia.Components.ComboBox)comboBox;
            nUd5.yUdP header = Quaratia.Components.ComboBox.CreateItemLabel(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136284)));
            // Margin of 7 above and 5 below keeps the header apart from the font items.
            header.KO99(new BAW8.BoundingBox(0d, 7d, 0d, 5d));
            header.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136304));
            target.UOrx(header);
            target.UOrU(FontServices.FontSpec.hAoz(), false);
        }

        /// <summary>
        /// Appends the group items built from two localized strings, then the CAQx() entries, after
        /// whatever NNNT added.
        /// </summary>
        public static void hNNj(object comboBox) {
            var target = (Quaratia.Components.ComboBox)comboBox;
            target.UOrc(Quaratia.Components.ComboBox.CreateGroupItems(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136456)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136470))));
            target.UOrU(FontServices.FontSpec.CAQx(), false);
        }

        /// <summary>
        /// Read-only picker whose items come from fAmP.lAhx(); up to 20 entries are shown in the
        /// drop-down.
        /// </summary>
        public static Quaratia.Components.ComboBox eNNb(double width, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Form) {
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.DOr8(size);
            comboBox.OOrb(context);
            comboBox.Width = width;
            comboBox.IsEditable = false;
            comboBox.ROgD(true);
            comboBox.OpenOnClick = true;
            comboBox.AutoSizeDropDownWidth = true;
            comboBox.MaxDropDownItems = 20;
            comboBox.Items = gAm5.fAmP.lAhx();
            return comboBox;
        }

        /// <summary>
        /// Unlike eNNb, IsEditable is left as it is and the entries come from yUir.hUG7 through
        /// PONF instead of Items.
        /// </summary>
        public static Quaratia.Components.ComboBox iNNi(double width, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Form) {
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.DOr8(size);
            comboBox.OOrb(context);
            comboBox.Width = width;
            comboBox.ROgD(true);
            comboBox.MaxDropDownItems = 20;
            comboBox.AutoSizeDropDownWidth = true;
            comboBox.PONF(gUig.yUir.hUG7);
            return comboBox;
        }

        /// <summary>
        /// Appends Normal, Superscript and Subscript entries to the caller's map and shows the map
        /// keys in a read-only combo 141 wide at the shared size.
        /// </summary>
        public static Quaratia.Components.ComboBox nNNB(global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.Baseline> map) {
            map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136612), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Baseline.Normal);
            map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136628), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Baseline.Superscript);
            map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136654), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.Baseline.Subscript);
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.Width = 141d;
            comboBox.IsEditable = false;
            comboBox.ROgD(true);
            comboBox.OpenOnClick = true;
            comboBox.Items = map.Keys;
            comboBox.DOr8(sNNu());
            return comboBox;
        }

        /// <summary>
        /// Same layout as nNNB, with Normal, Uppercase and Lowercase entries; both use the same
        /// label string for Normal.
        /// </summary>
        public static Quaratia.Components.ComboBox ANNY(global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.LetterCasing> map) {
            map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136612), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.LetterCasing.Normal);
            map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136676), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.LetterCasing.Uppercase);
            map.Add((XOFN.YOFg)new nUd5.yUdP(lLQ0.ELQe.ULf1(136698), null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center,
                Quaratia.Platform.ControlSize.Regular, true), Quaratia.Platform.LetterCasing.Lowercase);
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.Width = 141d;
            comboBox.IsEditable = false;
            comboBox.ROgD(true);
            comboBox.OpenOnClick = true;
            comboBox.Items = map.Keys;
            comboBox.DOr8(sNNu());
            return comboBox;
        }

        /// <summary>
        /// An editable combo does not open on click, so typing is not interrupted; a read-only one
        /// opens on click. Its size comes from editorControlSize, not the shared size.
        /// </summary>
        public static Quaratia.Components.ComboBox rNN3(System.Collections.Generic.IEnumerable<string> suggestions = null, double width = 140d, bool editable = true) {
            var comboBox = new Quaratia.Components.ComboBox();
            comboBox.AutoSizeDropDownWidth = true;
            comboBox.OpenOnClick = !editable;
            comboBox.IsEditable = editable;
            comboBox.ROgD(true);
            comboBox.Width = width;
            comboBox.DOr8(PNND());
            comboBox.BOgM(true);
            comboBox.PONF(suggestions);

            return comboBox;
        }

        /// <summary>
        /// The setter never applies the typeface to the style's font properties; call GNNG with
        /// applyTypeface true for that.
        /// </summary>
        public CO4U.gO41 Style {
            get {
                return currentStyle;
            }

            set {
                GNNG(value, false);
            }
        }

        /// <summary>
        /// The order matters. DetachStyle must run while currentStyle and the typeface row's
        /// property are still the old ones, and before xLld unbinds every row. A null style leaves
        /// all rows unbound.
        /// </summary>
        public void GNNG(CO4U.gO41 style, bool applyTypeface = false) {
            DetachStyle();
            xLld();
            currentStyle = style;
            if (currentStyle != null) {
                // Each row found for one of the style's props is bound with the style's
                // capabilities.
                lLlt(currentStyle.Props, currentStyle.Capabilities);
                AttachStyle(applyTypeface);
            }
        }

        /// <summary>
        /// Only text styles (zO8b) get typeface handling. A new TYPEFACE DataProperty is built from
        /// the style's typeface, marked overridden when IAhy(false) is true, and bound to the
        /// typeface row. It is then written to the font properties if asked, and both it and the
        /// style's font-name property are subscribed.
        /// </summary>
        private void AttachStyle(bool applyTypeface) {
            var textStyle = currentStyle as UO8i.zO8b;
            if (textStyle == null) {
                return;
            }

            nNN4().Style = textStyle;
            eAhI.tAhV typeface = textStyle.Typeface;
            Quaratia.DataModel.Properties.DataProperty<eAhI.tAhV> typefaceProp = tA1v.lA1f.Create<eAhI.tAhV>(Quaratia.Constants.PName.TYPEFACE, (object)typeface, (object)lLQ0.ELQe.ULf1(136720));
            typefaceProp.Overridden = typeface.IAhy(false);
            // hVLo binds typefaceProp as the row's property, which is the object DetachStyle later
            // unsubscribes from through jVLx().
            nNN4().hVLo(typefaceProp, textStyle.Capabilities);
            if (applyTypeface) {
                ApplyTypeface(typefaceProp);
            }

            // Subscribed after the optional ApplyTypeface call, so that call does not re-enter
            // OnTypefaceChanged.
            typefaceProp.aA15(new System.EventHandler<V15o.N15m<Quaratia.Constants.PName>>(OnTypefaceChanged));
            textStyle.tO8u().aA15(new System.EventHandler<V15o.N15m<Quaratia.Constants.PName>>(OnFontNameChanged));
        }

        /// <summary>
        /// Removes the two handlers added in AttachStyle. It reads the typeface row's current
        /// property, so it must run before xLld replaces that property with null.
        /// </summary>
        private void DetachStyle() {
            if (currentStyle == null) {
                return;
            }

            var textStyle = currentStyle as UO8i.zO8b;
            if (textStyle == null) {
                return;
            }

            nNN4().jVLx().cA14(new System.EventHandler<V15o.N15m<Quaratia.Constants.PName>>(OnTypefaceChanged));
            textStyle.tO8u().cA14(new System.EventHandler<V15o.N15m<Quaratia.Constants.PName>>(OnFontNameChanged));
        }

        /// <summary>
        /// Props without a matching row are skipped; subclasses can override to bind more.
        /// </summary>
        protected virtual void lLlt(System.Collections.Generic.IEnumerable<tA1v.lA1f> props, Quaratia.Platform.Controls.Capabilities capabilities) {
            foreach (tA1v.lA1f prop in props) {
                var row = YNg2(prop.Name, false, -1d);
                if (row == null) {
                    continue;
                }

                row.qL7Y(prop, capabilities);
            }
        }

        private void OnTypefaceChanged(object sender, V15o.N15m<Quaratia.Constants.PName> e) {
            ApplyTypeface((Quaratia.DataModel.Properties.DataProperty<eAhI.tAhV>)sender);
        }

        /// <summary>
        /// Copies the typeface's Overridden flag from the property and forces wAoi when the style's
        /// font-name property is overridden. It then writes family, weight, style and stretch to
        /// the style's four font properties inside one HO4G block that is disposed at the end.
        /// </summary>
        private void ApplyTypeface(Quaratia.DataModel.Properties.DataProperty<eAhI.tAhV> typefaceProp) {
            eAhI.tAhV typeface = typefaceProp.Value;
            typeface.Overridden = typefaceProp.Overridden;
            if (((UO8i.zO8b)(object)currentStyle).tO8u().Overridden) {
                typeface.wAoi = true;
            }

            // The using block ensures the disposable from HO4G is released even if a write throws.
            using (System.IDisposable batch = Style.HO4G()) {
                Style[Quaratia.Constants.PName.FONT_NAME].eA1Z(typeface.Family, typeface.wAoi, typeface.XAoB, false);
                Style[Quaratia.Constants.PName.FONT_WEIGHT].eA1Z((object)typeface.Weight, typeface.pAhn(), typeface.mAhW(), true);
                Style[Quaratia.Constants.PName.FONT_STYLE].eA1Z((object)typeface.Style, typeface.EAot, typeface.zAod, true);
                Style[Quaratia.Constants.PName.FONT_STRETCH].eA1Z((object)typeface.Stretch, typeface.OAoh, typeface.zAoo, true);
            }
        }

        /// <summary>
        /// When the style's font name changes: a non-overridden name clears the typeface override,
        /// and a different family makes the typeface row reload its faces through qVLh. A name
        /// equal to the current family changes nothing more.
        /// </summary>
        private void OnFontNameChanged(object sender, System.EventArgs e) {
            Quaratia.DataModel.Properties.DataProperty<eAhI.tAhV> typefaceProp = nNN4().jVLx();
            Quaratia.DataModel.Properties.DataProperty<string> fontName = ((UO8i.zO8b)(object)Style).tO8u();
            if (!fontName.Overridden) {
                typefaceProp.Overridden = false;
            }

            eAhI.tAhV typeface = typefaceProp.Value;
            // Same family means the face list is already correct, so the reload is skipped.
            if (typeface.Family == fontName.Value) {
                return;
            }

            typeface.bAob = fontName.Value;
            nNN4().qVLh(fontName.Value);
        }

        /// <summary>
        /// Reloads the typeface row from the current style's typeface; Style must be a zO8b or the
        /// cast throws.
        /// </summary>
        public void dNNh() {
            nNN4().MVLQ(((UO8i.zO8b)(object)Style).Typeface);
        }

        /// <summary>
        /// Unbinds every descendant row by passing a null property with Capabilities.None, which
        /// also calls nO94(false) in xVqu rows.
        /// </summary>
        protected virtual void xLld() {
            foreach (TNgC.TVqU row in sNcg()) {
                row.qL7Y(null, Quaratia.Platform.Controls.Capabilities.None);
            }
        }

        /// <summary>
        /// Turns styles into combo items that share defaultStyle. With includeActions, an action
        /// item is inserted at index 0 with an indent of 10, and an AUeO-wrapped item at index 1,
        /// so real styles start at index 2.
        /// </summary>
        public static System.Collections.Generic.List<UOPu.iOPZ<TStyle>> ANNQ<TStyle>(System.Collections.Generic.IEnumerable<TStyle> styles, TStyle defaultStyle, bool includeActions = false) where TStyle : CO4U.gO41 {
            var items = eVaz.mVap.lVD1<UOPu.iOPZ<TStyle>>(eVaz.mVap.Select<TStyle, UOPu.iOPZ<TStyle>>(styles, new LVaf.gVah<TStyle, UOPu.iOPZ<TStyle>>(style => new UOPu.iOPZ<TStyle>(style, style.Name, defaultStyle))));
            if (!includeActions) {
                return items;
            }

            // The action text depends only on whether TStyle is exactly gOzE.
            string text = (typeof(TStyle) != typeof(OOzw.gOzE)) ? AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56134)) : AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56178));
            UOPu.iOPZ<TStyle> actionItem = new UOPu.iOPZ<TStyle>(VOPp.oOP2.NOPz<TStyle>(), text, default(TStyle));
            global::Prototype.Library.Core.ControlExtensions.SetValue<double>(actionItem, Quaratia.Components.ComboBox.IndentProperty, 10d);
            items.Insert(0, actionItem);
            items.Insert(1, kUey.oUeI.AUeO<UOPu.iOPZ<TStyle>>(new UOPu.iOPZ<TStyle>(VOPp.oOP2.NOPz<TStyle>(), lLQ0.ELQe.ULf1(136778), default(TStyle))));
            return items;
        }

        /// <summary>
        /// Builds an image picker whose swatch is size in both uUky and MUkO. The pick button has a
        /// tooltip and its RO9Q value is 92 when wide, 49 otherwise; its Size is then set to
        /// PO9q().
        /// </summary>
        public static FUkl.dUkK tNNn(global::Geometry.Size2D size, bool wide = false) {
            var picker = new FUkl.dUkK(wide);
            picker.PUk7.uUky(size);
            picker.PUk7.MUkO(size);
            picker.xUkD.UO9S(false);
            picker.xUkD.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(136758));
            picker.xUkD.RO9Q(wide ? 92 : 49);
            picker.xUkD.Size = picker.xUkD.PO9q();
            return picker;
        }

        /// <summary>
        /// Lays out the picker's swatch and pick button side by side with a spacing of 11; the
        /// button sits in a horizontal panel centered vertically. picker must be an FUkl.dUkK or
        /// the casts throw.
        /// </summary>
        public static hOM0.wOMe CNNe(object picker) {
            var container = new hOM0.wOMe(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
            container.Vertical = false;
            container.IOM4(11d);

            var holder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(BAW8.BoundingBox));
            holder.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fit;
            holder.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;

            var buttons = new hOM0.wOMe(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
            buttons.Vertical = false;
            buttons.IOM4(5d);

            buttons.vOFS(((FUkl.dUkK)picker).xUkD, true);
            holder.Content = buttons;
            container.WOFX(new XOFN.YOFg[] {((FUkl.dUkK)picker).PUk7, holder});
            return container;
        }

        /// <summary>
        /// Runs once before first use, so the line-style arrays exist before any factory reads
        /// them.
        /// </summary>
        static TNgC() {
            INcs = 120d;
            allLineStyles = new Quaratia.Platform.LineStyle[] {
                Quaratia.Platform.LineStyle.None,
                Quaratia.Platform.LineStyle.Solid,
                Quaratia.Platform.LineStyle.LongDash,
                Quaratia.Platform.LineStyle.MediumDash,
                Quaratia.Platform.LineStyle.ShortDash,
                Quaratia.Platform.LineStyle.DashDot,
                Quaratia.Platform.LineStyle.DashDotDot,
                Quaratia.Platform.LineStyle.LongDashShortDash,
                Quaratia.Platform.LineStyle.Dot
            };

            basicLineStyles = new Quaratia.Platform.LineStyle[] {
                Quaratia.Platform.LineStyle.None,
                Quaratia.Platform.LineStyle.Solid,
                Quaratia.Platform.LineStyle.ShortDash,
                Quaratia.Platform.LineStyle.Dot
            };
        }

        public abstract partial class TVqU : WUWq.GridDefinition {
            /// <summary>
            /// Selection element of the row: its Selected state shows and sets whether the property
            /// is overridden, and PUwS enables or disables it.
            /// </summary>
            protected readonly HUwh.IUwm iVqv;

            /// <summary>
            /// Only read and written through WVqq and XVqL.
            /// </summary>
            private bool SVqn;

            /// <summary>
            /// The property name this row edits; YNg2 matches rows by this value.
            /// </summary>
            private readonly Quaratia.Constants.PName GVqe;
            /// <summary>
            /// Owning editor, set by uNgJ; EVq6 reads its commit delay and pVFq writes through its
            /// Style.
            /// </summary>
            private TNgC OVq0;
            /// <summary>
            /// Horizontal alignment of the holder built in LVqA, so it must be set before LVqA
            /// runs.
            /// </summary>
            private Quaratia.Platform.LayoutAlignment KVqW;

            /// <summary>
            /// Shared by every row of every editor: EVq6 restarts it, and eVLF stops it when an
            /// edit starts or ends.
            /// </summary>
            protected static readonly zUR5.xURP AVqX;
            /// <summary>
            /// The row whose aL73 runs in pVqM; EVq6 replaces it, so only the most recently changed
            /// row has a pending push.
            /// </summary>
            protected static TNgC.TVqU iVqZ;

            /// <summary>
            /// Raised by eVLF with the new editing state each time it changes.
            /// </summary>
            protected readonly lIy9.WeakEvent<V15o.N15m<bool>> vVqS;

            /// <summary>
            /// Called when the selection element changes; xVqu copies that state to the property's
            /// Overridden flag.
            /// </summary>
            protected abstract void hL7i(object p0, System.EventArgs p1);

            [System.Runtime.CompilerServices.SpecialName]
            protected abstract tA1v.lA1f qL7B();

            /// <summary>
            /// Binds the row to a property (null to unbind) and to the capabilities of the owning
            /// style.
            /// </summary>
            public abstract void qL7Y(tA1v.lA1f p0, Quaratia.Platform.Controls.Capabilities p1);

            protected abstract void aL73();

            [System.Runtime.CompilerServices.SpecialName]
            public bool WVqq() {
                return SVqn;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void XVqL(bool value) {
                SVqn = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public Quaratia.Constants.PName pVqs() {
                return GVqe;
            }

            public TNgC Editor {
                get {
                    return OVq0;
                }
                set {
                    OVq0 = value;
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            public bool uVqj() {
                // Reports iVqv.IUwZ(); DVLd uses it to tell FALSE from IGNORE.
                return iVqv.IUwZ();
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void FVqb(bool enabled) {
                iVqv.PUwS(enabled);
                pVqw(!enabled ? true : XA19.eA1s.Overridden(qL7B()));
            }

            [System.Runtime.CompilerServices.SpecialName]
            private void gVqB(bool visible) {
                iVqv.Visible = visible;
            }

            /// <summary>
            /// Hides the selection element, takes child 0 of child 1 as the content, and for
            /// properties where CI9P is true hides that content's second child and uses its first.
            /// A non-negative width is applied, and the row takes the content's size. The default
            /// of -1 leaves the width alone.
            /// </summary>
            public void gVqO(double width = -1d) {
                gVqB(false);
                XOFN.YOFg content = eVaz.mVap.yVRs<XOFN.YOFg>(eVaz.mVap.yVRs<XOFN.YOFg>(mOsB(), 1).mOsB(), 0);
                if (nI9b.oI9j.CI9P(pVqs())) {
                    eVaz.mVap.yVRs<XOFN.YOFg>(content.mOsB(), 1).Visible = false;
                    content = eVaz.mVap.yVRs<XOFN.YOFg>(content.mOsB(), 0);
                }

                if (width >= 0d) {
                    content.Width = width;
                }

                Size = content.Size;
            }

            /// <summary>
            /// The alignment is stored through xVqG first so the holder LVqA creates picks it up;
            /// the control is centered vertically with FitCenter.
            /// </summary>
            protected TVqU(Quaratia.Constants.PName propName, string label, XOFN.YOFg control, Quaratia.Platform.LayoutAlignment alignment = Quaratia.Platform.LayoutAlignment.Near) : this(propName, label, Quaratia.Platform.LayoutAlignment.Near) {
                xVqG(alignment);
                LVqA(control, Quaratia.Platform.LayoutAlignment.FitCenter);
            }

            protected TVqU(Quaratia.Constants.PName propName, string label, AQJ.QuaratiaTextBox control, Quaratia.Platform.LayoutAlignment alignment = Quaratia.Platform.LayoutAlignment.Near) : this(propName, label, Quaratia.Platform.LayoutAlignment.Near) {
                xVqG(alignment);
                // Places the text box's inner content, not the text box object itself.
                LVqA(control.content, Quaratia.Platform.LayoutAlignment.FitCenter);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public Quaratia.Platform.LayoutAlignment tVq3() {
                return KVqW;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void xVqG(Quaratia.Platform.LayoutAlignment alignment) {
                KVqW = alignment;
            }

            /// <summary>
            /// Wraps control in a holder using this row's alignment and appends it with vOFS; each
            /// call adds another holder.
            /// </summary>
            protected void LVqA(XOFN.YOFg control, Quaratia.Platform.LayoutAlignment verticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter) {
                var holder = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fit, Quaratia.Platform.LayoutAlignment.Fit, default(BAW8.BoundingBox));
                holder.HorizontalAlignment = tVq3();
                holder.VerticalAlignment = verticalAlignment;
                holder.Content = control;

                vOFS(holder, true);
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected void pVqw(bool overridden) {
                mOFa(1).nO94(overridden);
                iVqv.Selected = overridden;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public bool IVqd() {
                return iVqv.Selected;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void QVqm(bool selected) {
                iVqv.Selected = selected;
            }

            /// <summary>
            /// Static handler that pushes the pending value of the row stored in iVqZ through its
            /// aL73.
            /// </summary>
            private static void pVqM(object sender, object e) {
                iVqZ.aL73();
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void gVqo(System.EventHandler<V15o.N15m<bool>> handler) {
                vVqS.Add(handler, true);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void YVqQ(System.EventHandler<V15o.N15m<bool>> handler) {
                vVqS.Remove(handler);
            }
        }

        protected abstract class xVqu<TValue> : TNgC.TVqU {

            /// <summary>
            /// Bound property; SetProperty keeps the change subscription on exactly this object.
            /// </summary>
            private Quaratia.DataModel.Properties.DataProperty<TValue> property;

            /// <summary>
            /// Last value the control reported during an edit; only pushed when hasPendingValue is
            /// true.
            /// </summary>
            private TValue pendingValue;
            private bool hasPendingValue;
            /// <summary>
            /// Property value captured when editing starts (or set directly through RVLA); UVq4
            /// restores it.
            /// </summary>
            private TValue originalValue;
            /// <summary>
            /// True between the start and end of an edit; IVqC and aL73 do nothing while it is
            /// false.
            /// </summary>
            private bool editing;

            /// <summary>
            /// Reads or writes the control's value; some setters also write the bound property.
            /// </summary>
            protected abstract TValue Value { get; set; }

            protected xVqu(Quaratia.Constants.PName propName, string label) : base(propName, label, Quaratia.Platform.LayoutAlignment.Near) {
            }

            protected xVqu(Quaratia.Constants.PName propName, string label, AQJ.QuaratiaTextBox control) : base(propName, label, control, Quaratia.Platform.LayoutAlignment.Near) {
            }

            protected xVqu(Quaratia.Constants.PName propName, string label, XOFN.YOFg control, Quaratia.Platform.LayoutAlignment alignment = Quaratia.Platform.LayoutAlignment.Near) : base(propName, label, control, alignment) {
            }

            [System.Runtime.CompilerServices.SpecialName]
            public Quaratia.DataModel.Properties.DataProperty<TValue> jVLx() {
                return property;
            }

            /// <summary>
            /// Unsubscribes from the old property, loads the new one into the control, then
            /// subscribes. Subscribing after the load means setters that write the property (such
            /// as zVLk's without a map) do not re-enter OnPropertyChanged during binding.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            private void SetProperty(Quaratia.DataModel.Properties.DataProperty<TValue> value) {
                if (property != null) {
                    property.cA14(new System.EventHandler<V15o.N15m<Quaratia.Constants.PName>>(OnPropertyChanged));
                }

                property = value;
                if (property != null) {
                    LoadFromProperty(value);
                    property.aA15(new System.EventHandler<V15o.N15m<Quaratia.Constants.PName>>(OnPropertyChanged));
                }
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected TValue sVLN() {
                return pendingValue;
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected void cVLc(TValue value) {
                pendingValue = value;
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected bool qVLy() {
                return hasPendingValue;
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected void hVL1(bool value) {
                hasPendingValue = value;
            }

            /// <summary>
            /// Pushes the pending value through the property's IA1e, but only while editing and
            /// after IVqC has stored a value.
            /// </summary>
            protected override void aL73() {
                if (!NVLL()) {
                    return;
                }

                if (!qVLy()) {
                    return;
                }

                jVLx().IA1e((object)sVLN());
            }

            /// <summary>
            /// Ignored outside an edit. Otherwise it stores the value, marks it pending, and
            /// schedules the push through EVq6.
            /// </summary>
            protected void IVqC(TValue value) {
                if (!NVLL()) {
                    return;
                }

                cVLc(value);
                hVL1(true);
                EVq6();
            }

            /// <summary>
            /// Stops the shared AVqX, makes this row its target, sets the delay from the editor (0
            /// without an editor) and starts it again. A quick run of changes therefore leaves one
            /// push for the last value.
            /// </summary>
            protected void EVq6() {
                TNgC.TVqU.AVqX.Stop();
                TNgC.TVqU.iVqZ = this;
                TNgC.TVqU.AVqX.bFxM(Editor?.JNN6() ?? 0);
                TNgC.TVqU.AVqX.Start();
            }

            [System.Runtime.CompilerServices.SpecialName]
            private TValue GetOriginalValue() {
                return originalValue;
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected void RVLA(TValue value) {
                originalValue = value;
            }

            /// <summary>
            /// Cancels an edit: the pending value becomes the snapshot taken at the start, and
            /// ending the edit pushes that snapshot through aL73 before the final commit.
            /// </summary>
            protected void UVq4() {
                cVLc(GetOriginalValue());
                eVLF(false);
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected bool NVLL() {
                return editing;
            }

            /// <summary>
            /// A repeat of the current state does nothing. Starting an edit clears any stale
            /// pending value. Ending one first flushes the pending value through aL73, which still
            /// sees editing as true, then commits the control's Value with eA1Z.
            /// </summary>
            [System.Runtime.CompilerServices.SpecialName]
            protected void eVLF(bool value) {
                if (editing == value) {
                    return;
                }

                // Stopped so a scheduled push cannot run after the edit state has changed.
                TNgC.TVqU.AVqX.Stop();
                if (value) {
                    hVL1(false);
                } else {
                    aL73();
                }

                // Set only after the flush above, because aL73 returns early once editing is
                // false.
                editing = value;
                vVqS.Raise(this, new V15o.N15m<bool>(value));
                if (editing) {
                    // The starting snapshot is the bound property's value, which a cancel
                    // restores.
                    RVLA(jVLx().Value);
                    return;
                }

                jVLx().eA1Z((object)Value, true, false, true);
            }

            /// <summary>
            /// Event handler that starts an edit, for example when a combo's drop-down opens.
            /// </summary>
            protected void rVq8(object sender, System.EventArgs e) {
                eVLF(true);
            }

            /// <summary>
            /// Event handler that ends an edit and commits, for example when a combo's drop-down
            /// closes.
            /// </summary>
            protected void HVqJ(object sender, System.EventArgs e) {
                eVLF(false);
            }

            /// <summary>
            /// Binds the property (the cast throws if its value type differs from TValue) and calls
            /// nO94 with whether the capabilities support this property. A null prop unbinds and
            /// passes false.
            /// </summary>
            public override void qL7Y(tA1v.lA1f prop, Quaratia.Platform.Controls.Capabilities capabilities) {
                SetProperty((Quaratia.DataModel.Properties.DataProperty<TValue>)(object)prop);
                nO94(prop == null ? false : StyleSupport.CapabilityExtensions.SupportsProperty(capabilities, prop.Name, null));
            }

            [System.Runtime.CompilerServices.SpecialName]
            protected override tA1v.lA1f qL7B() {
                return jVLx();
            }

            /// <summary>
            /// The override display is updated before the control value.
            /// </summary>
            private void LoadFromProperty(Quaratia.DataModel.Properties.DataProperty<TValue> prop) {
                pVqw(prop.Overridden);
                Value = prop.Value;
            }

            private void OnPropertyChanged(object sender, V15o.N15m<Quaratia.Constants.PName> e) {
                LoadFromProperty((Quaratia.DataModel.Properties.DataProperty<TValue>)sender);
            }

            /// <summary>
            /// Writes the control value straight to the property, with no edit state and no delay;
            /// toggles, pickers and value controls use this path.
            /// </summary>
            protected void BVqz(object sender, System.EventArgs e) {
                property.Value = Value;
            }

            /// <summary>
            /// Unbound rows ignore selection changes; bound rows copy the selection to Overridden
            /// and refresh the display.
            /// </summary>
            protected override void hL7i(object sender, System.EventArgs e) {
                if (property == null) {
                    return;
                }

                bool selected = iVqv.Selected;
                property.Overridden = selected;
                pVqw(selected);
            }

            /// <summary>
            /// Unbinding first removes the change subscription from the property.
            /// </summary>
            public override void Dispose() {
                SetProperty(null);
                base.Dispose();
            }
        }

        /// <summary>
        /// Shows a fixed localized text 175 wide instead of an input; Value reads and writes the
        /// bound property directly.
        /// </summary>
        protected class wVLi<TValue> : TNgC.xVqu<TValue> {
            public wVLi(Quaratia.Constants.PName propName, string label) : base(propName, label) {
                var text = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(212524)), gUig.yUir.Current.TUYB(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                text.RO9Q(175d);
                LVqA(text, Quaratia.Platform.LayoutAlignment.FitCenter);
            }

            protected override TValue Value {
                get {
                    return jVLx().Value;
                }
                set {
                    jVLx().Value = value;
                }
            }
        }

        /// <summary>
        /// Base for toggle rows: a toggle button with the given icon next to mini text built from
        /// the lowercased label. Each click writes to the property at once through BVqz.
        /// </summary>
        protected abstract class qVLG<TValue> : TNgC.xVqu<TValue> {
            protected readonly oOIL.zOIq aVLw;

            protected qVLG(Quaratia.Constants.PName propName, string label, string iconName) : base(propName, label) {
                var toggle = new oOIL.zOIq();
                toggle.nOIp(Quaratia.Platform.ControlSize.Regular);
                toggle.Toggle = true;
                toggle.Image = pU1q.HU1M.DU1L(iconName);
                toggle.JOyk(false);
                aVLw = toggle;

                aVLw.gO1u(new System.EventHandler(BVqz));
                var panel = new hOM0.wOMe(true, 0d, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
                panel.Vertical = false;
                panel.IOM4(5d);

                var text = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                text.Text = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(212634), new object[] {label.ToLower()});
                text.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
                text.BUmq(Quaratia.Platform.ControlSize.Mini);
                panel.WOFX(new XOFN.YOFg[] {aVLw, text});
                LVqA(panel, Quaratia.Platform.LayoutAlignment.FitCenter);
            }
        }

        protected class JVLt : TNgC.qVLG<bool> {
            public JVLt(Quaratia.Constants.PName propName, string label, string iconName) : base(propName, label, iconName) {
            }

            /// <summary>
            /// The toggle's pressed state is the value.
            /// </summary>
            protected override bool Value {
                get {
                    return aVLw.dOyz();
                }
                set {
                    aVLw.NO1x(value);
                }
            }
        }

        protected class DVLd : TNgC.qVLG<Quaratia.Constants.BoolOverride> {
            public DVLd(Quaratia.Constants.PName propName, string label, string iconName) : base(propName, label, iconName) {
            }

            /// <summary>
            /// Pressed gives TRUE. Not pressed gives IGNORE when uVqj() is false and FALSE
            /// otherwise. The setter presses the toggle only when oI9j.True(value) holds.
            /// </summary>
            protected override Quaratia.Constants.BoolOverride Value {
                get {
                    if (aVLw.dOyz()) {
                        return Quaratia.Constants.BoolOverride.TRUE;
                    }

                    if (!uVqj()) {
                        return Quaratia.Constants.BoolOverride.IGNORE;
                    }

                    return Quaratia.Constants.BoolOverride.FALSE;
                }
                set {
                    aVLw.NO1x(nI9b.oI9j.True(value));
                }
            }
        }

        /// <summary>
        /// Typeface combo. Its items are the faces of one family, and the four font properties of
        /// the style in Style receive the pending value during an edit.
        /// </summary>
        protected class dVLm : TNgC.zVLk<eAhI.tAhV> {
            private UO8i.zO8b typefaceStyle;

            /// <summary>
            /// Set by AttachStyle to the edited text style; aL73 writes to it, so it must be set
            /// before an edit.
            /// </summary>
            internal UO8i.zO8b Style {
                private get {
                    return typefaceStyle;
                }
                set {
                    typefaceStyle = value;
                }
            }

            public dVLm(Quaratia.Constants.PName propName, string label, Quaratia.Components.ComboBox comboBox, Quaratia.Platform.LayoutAlignment alignment, UO8i.zO8b style) : base(propName, label, comboBox, null, 72d, alignment) {
                Style = style;
            }

            /// <summary>
            /// Reads the typeface of the selected face entry; with no selection the stored property
            /// value is kept.
            /// </summary>
            protected override eAhI.tAhV Value {
                get {
                    XOFN.YOFg selected = LVFx.hOrQ();
                    if (selected == null) {
                        return jVLx().Value;
                    }

                    return ((gAm5.fAmP)(object)selected).DAm8();
                }
                set {
                    // Shows the typeface's LAoH text, leaving item selection to the combo.
                    LVFx.sOrk(value.LAoH());
                }
            }

            /// <summary>
            /// Reloads the faces for family. It keeps the typeface of the face that was selected,
            /// or falls back to the first face of the new family. That typeface gets the new
            /// family, is normalized with mAhE().IAhd(), stored in the property and shown. A family
            /// with no faces and no prior selection leaves the text empty.
            /// </summary>
            internal void qVLh(string family) {
                // Read before Items is replaced, so the old selection is not lost.
                var selected = (gAm5.fAmP)(object)LVFx.hOrQ();
                var faces = eVaz.mVap.lVD1<gAm5.fAmP>(gAm5.fAmP.XAm4(family));
                LVFx.Items = faces;
                eAhI.tAhV typeface = (selected != null) ? selected.DAm8() : (eVaz.mVap.owv((object)faces) ? null : eVaz.mVap.First<gAm5.fAmP>((System.Collections.Generic.IEnumerable<gAm5.fAmP>)faces).DAm8());
                if (typeface != null) {
                    typeface.bAob = family;
                    jVLx().Value = typeface.mAhE().IAhd();
                    LVFx.sOrk(jVLx().Value.LAoH());
                    return;
                }

                LVFx.sOrk("");
            }

            /// <summary>
            /// Instead of pushing the whole typeface to the property, the pending value's family,
            /// weight, style and stretch go to the style's four font properties through IA1e, under
            /// the same editing and pending checks as the base.
            /// </summary>
            protected override void aL73() {
                if (!NVLL()) {
                    return;
                }

                if (!qVLy()) {
                    return;
                }

                Style[Quaratia.Constants.PName.FONT_NAME].IA1e(sVLN().Family);
                Style[Quaratia.Constants.PName.FONT_WEIGHT].IA1e((object)sVLN().Weight);
                Style[Quaratia.Constants.PName.FONT_STYLE].IA1e((object)sVLN().Style);
                Style[Quaratia.Constants.PName.FONT_STRETCH].IA1e((object)sVLN().Stretch);
            }

            /// <summary>
            /// Binds prop to this row, then fills the face list from its value.
            /// </summary>
            internal void hVLo(Quaratia.DataModel.Properties.DataProperty<eAhI.tAhV> prop, Quaratia.Platform.Controls.Capabilities capabilities) {
                qL7Y(prop, capabilities);
                MVLQ(prop.Value);
            }

            /// <summary>
            /// Stores typeface and its override flag (from IAhy(false)) in the bound property,
            /// lists the faces of its family and shows the normalized typeface's text.
            /// </summary>
            public void MVLQ(eAhI.tAhV typeface) {
                bool overridden = typeface.IAhy(false);
                jVLx().Value = typeface;
                jVLx().Overridden = overridden;
                LVFx.Items = gAm5.fAmP.XAm4(typeface.Family);
                LVFx.sOrk(typeface.mAhE().LAoH());
            }
        }

        /// <summary>
        /// Style picker whose value is the Id (Guid) of the chosen style; items come from a style
        /// source through ANNQ.
        /// </summary>
        protected class vVLe<TStyle> : TNgC.zVLk<System.Guid> where TStyle : CO4U.gO41 {
            /// <summary>
            /// Raised by the Value getter when the selected entry's style satisfies bO5r.
            /// </summary>
            private readonly pIyO.SimpleWeakEvent styleCreated;

            private readonly bool includeExtras;

            private MAOu.pAOZ<TStyle> styleSource;
            private System.Collections.Generic.List<UOPu.iOPZ<TStyle>> styleItems;

            [System.Runtime.CompilerServices.SpecialName]
            public void NVLX(System.EventHandler handler) {
                styleCreated.Add(handler, true);
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void BVLZ(System.EventHandler handler) {
                styleCreated.Remove(handler);
            }

            /// <summary>
            /// Only reorders arguments for the other constructor.
            /// </summary>
            public vVLe(Quaratia.Constants.PName propName, string label, Quaratia.Components.ComboBox comboBox, Quaratia.Platform.LayoutAlignment alignment, bool extras = false) : this(propName, label, comboBox, extras, alignment) {
            }

            public vVLe(Quaratia.Constants.PName propName, string label, Quaratia.Components.ComboBox comboBox, bool extras = false, Quaratia.Platform.LayoutAlignment alignment = Quaratia.Platform.LayoutAlignment.Near) : base(propName, label, comboBox, null, 72d, alignment) {
                styleCreated = new pIyO.SimpleWeakEvent();
                includeExtras = extras;
            }

            /// <summary>
            /// Rebuilds the items from the source's styles and default style, without action items.
            /// If a property is already bound, urtq syncs the selection to its Guid.
            /// </summary>
            internal void iVLW(MAOu.pAOZ<TStyle> source) {
                styleSource = source;
                styleItems = TNgC.ANNQ<TStyle>(styleSource.uAAc(), styleSource.DefaultStyle, false);
                LVFx.Items = styleItems;
                if (jVLx() == null) {
                    return;
                }

                yrEC.nrED.urtq<TStyle>(jVLx().Value, LVFx, styleSource, styleItems);
            }

            /// <summary>
            /// With nothing selected it first selects the item for the stored Guid, and returns the
            /// stored value when no item matches. A selected style that fails bO5r yields its Id.
            /// One that passes bO5r restores the selection for the stored Guid, raises styleCreated
            /// and keeps the stored value.
            /// </summary>
            protected override System.Guid Value {
                get {
                    if (LVFx.hOrQ() == null)
                    {
                        UOPu.iOPZ<TStyle> current = VOPp.oOP2.OO5g<TStyle>(styleItems, jVLx().Value);
                        if (current == null) {
                            return jVLx().Value;
                        }

                        LVFx.dOrf(current);
                    }

                    TStyle style = ((UOPu.iOPZ<TStyle>)(object)LVFx.hOrQ()).Style;
                    if (!VOPp.oOP2.bO5r((object)style)) {
                        LVFx.yOxQ(false);
                        return ((CO4U.gO41)style).Id;
                    }

                    LVFx.dOrf(VOPp.oOP2.OO5g<TStyle>(styleItems, jVLx().Value));
                    styleCreated.Raise(this, new System.EventArgs());
                    return jVLx().Value;
                }
                set {
                    yrEC.nrED.urtq<TStyle>(value, LVFx, styleSource, styleItems);
                }
            }
        }

        /// <summary>
        /// Combo row. Values come from an item map, from the caller's string handlers, or from
        /// parsing the text. Opening the drop-down starts an edit, closing it ends the edit, and
        /// each text change during an edit becomes a pending value.
        /// </summary>
        protected class zVLk<TValue> : TNgC.xVqu<TValue> {
            protected internal readonly Quaratia.Components.ComboBox LVFx;
            /// <summary>
            /// Maps combo items to values; when null, Value falls back to the string handlers or
            /// ParseText.
            /// </summary>
            private readonly global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, TValue> valueMap;
            private readonly double dpi;

            private QVaW.VVav<Quaratia.DataModel.Properties.DataProperty<TValue>, string, bool> setFromString;
            private LVaf.gVah<Quaratia.DataModel.Properties.DataProperty<TValue>, string> stringFromValue;

            public zVLk(Quaratia.Constants.PName propName, string label, Quaratia.Components.ComboBox comboBox, global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, TValue> map = null, double unitDpi = 72d, Quaratia.Platform.LayoutAlignment alignment = Quaratia.Platform.LayoutAlignment.Near) : base(propName, label, (XOFN.YOFg)comboBox, alignment) {
                LVFx = comboBox;
                valueMap = map;
                dpi = unitDpi;
                // Edit-finished events either cancel or end the edit, see OnEditFinished.
                LVFx.nON7(new System.EventHandler<B148.r144>(OnEditFinished));
                LVFx.DropDownClosed += new System.EventHandler(HVqJ);
                LVFx.DropDownOpened += new System.EventHandler<B148.r144>(rVq8);
                LVFx.cONS(new System.EventHandler(OnTextChanged));
                LVFx.TextEdited += new System.EventHandler(OnTextChanged);
            }

            /// <summary>
            /// When iOgh() is true the edit is cancelled and the start snapshot restored; otherwise
            /// it ends and commits.
            /// </summary>
            private void OnEditFinished(object sender, B148.r144 e) {
                if (LVFx.iOgh()) {
                    UVq4();
                    return;
                }

                eVLF(false);
            }

            /// <summary>
            /// Text changes outside an edit are ignored. xrt3 converts the combo state using the
            /// property name, map and dpi, and a null result keeps the stored value as the pending
            /// one.
            /// </summary>
            private void OnTextChanged(object sender, System.EventArgs e) {
                if (!NVLL()) {
                    return;
                }

                IVqC((TValue)(yrEC.nrED.xrt3<TValue>(LVFx, jVLx().Name, valueMap, dpi) ?? (object)jVLx().Value));
            }

            [System.Runtime.CompilerServices.SpecialName]
            public QVaW.VVav<Quaratia.DataModel.Properties.DataProperty<TValue>, string, bool> rVL4() {
                return setFromString;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void cVL8(QVaW.VVav<Quaratia.DataModel.Properties.DataProperty<TValue>, string, bool> handler) {
                setFromString = handler;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public LVaf.gVah<Quaratia.DataModel.Properties.DataProperty<TValue>, string> QVL2() {
                return stringFromValue;
            }

            [System.Runtime.CompilerServices.SpecialName]
            public void QVLp(LVaf.gVah<Quaratia.DataModel.Properties.DataProperty<TValue>, string> handler) {
                stringFromValue = handler;
            }

            /// <summary>
            /// With a map, the selected item's value is returned. With setFromString, the handler
            /// gets the text; if it returns false the text is reset from stringFromValue, and in
            /// both cases the property's value is returned. Otherwise the text is parsed.
            /// </summary>
            protected override TValue Value {
                get {
                    if (valueMap != null) {
                        return ValueFromItem(LVFx.hOrQ());
                    }

                    if (rVL4() != null) {
                        if (!rVL4().Invoke(jVLx(), LVFx.Text)) {
                            LVFx.sOrk(QVL2().Invoke(jVLx()));
                        }

                        return jVLx().Value;
                    }

                    return ParseText(LVFx.Text);
                }
                set {
                    // With a map the setter only selects the item for value and leaves the
                    // property untouched.
                    if (valueMap != null) {
                        LVFx.dOrf(valueMap.GetKeyFromValue(value));
                        return;
                    }

                    // Without a map the property is written before the text is refreshed from it.
                    jVLx().Value = value;
                    var comboBox = LVFx;
                    var text = (QVL2() != null) ? QVL2().Invoke(jVLx()) : jVLx().Value.ToString();
                    comboBox.sOrk(text);
                }
            }

            /// <summary>
            /// A missing selection falls back to the item mapped to the stored value. If no item
            /// maps to it either, the stored value is returned.
            /// </summary>
            private TValue ValueFromItem(XOFN.YOFg item) {
                if (item == null) {
                    item = valueMap.GetKeyFromValue(jVLx().Value);
                }

                if (item != null) {
                    return valueMap[item];
                }

                return jVLx().Value;
            }

            /// <summary>
            /// Strings pass through. Doubles are parsed, and a result of 0 restores the stored
            /// value into the text and returns it: "12.5" gives 12.5, while "abc" and "0" both give
            /// the stored value. Every other type gives default(TValue).
            /// </summary>
            private TValue ParseText(string text) {
                if (typeof(TValue) == typeof(string)) {
                    return (TValue)(object)text;
                }

                if (typeof(TValue) == typeof(double)) {
                    double.TryParse(text, out var number);
                    if (number == 0d) {
                        LVFx.sOrk(jVLx().Value.ToString());
                        return jVLx().Value;
                    }

                    return (TValue)(object)number;
                }

                return default(TValue);
            }
        }

        /// <summary>
        /// Numeric spinner row for double properties; scale is 100 in percent mode so the spinner
        /// shows 0–100 while the property holds 0–1.
        /// </summary>
        protected class sVFV : TNgC.xVqu<double> {
            private readonly mUmu.NumericTextBox spinner;

            private readonly double scale;
            private readonly double dpi;

            /// <summary>
            /// dpi is used only for FONT_SIZE conversions through yUir.aUis and yUir.bUi9.
            /// </summary>
            public sVFV(Quaratia.Constants.PName propName, string label, bool percent = false, double unitDpi = 72d) : base(propName, label) {
                dpi = unitDpi;
                var box = new mUmu.NumericTextBox(true);
                box.Width = 40d;

                spinner = box;
                LVqA(box, Quaratia.Platform.LayoutAlignment.FitCenter);
                if (!percent) {
                    scale = 1d;
                    // Ranges per property: font size uses the yUir limits, line spacing 0–1000,
                    // character spacing −100 to 1000 with a 0.1 step, anything else 0–10000.
                    switch (propName) {
                    case Quaratia.Constants.PName.FONT_SIZE:
                        spinner.SetMinimum(gUig.yUir.fUGC);
                        spinner.SetMaximum(gUig.yUir.gUGR);
                        spinner.SetIntegersOnly(false);
                        break;
                    case Quaratia.Constants.PName.LINE_SPACING:
                        spinner.SetMinimum(0d);
                        spinner.SetMaximum(1000d);
                        spinner.SetPlaceholderText(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(212680)));
                        spinner.SetIntegersOnly(false);
                        break;
                    case Quaratia.Constants.PName.CHARACTER_SPACING:
                        spinner.SetMinimum(-100d);
                        spinner.SetMaximum(1000d);
                        spinner.SetPlaceholderText(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31112)));
                        spinner.SetIntegersOnly(false);
                        spinner.SetStep(0.1d);
                        break;
                    default:
                        spinner.SetMinimum(0d);
                        spinner.SetMaximum(10000d);
                        break;
                    }
                }
                else {
                    // Percent mode, e.g. a property value of 0.25 shows as 25.
                    scale = 100d;
                    spinner.SetMinimum(0d);
                    spinner.SetMaximum(100d);
                }

                // JOjU starts an edit, text edits become pending values, and OOjM ends the edit
                // through OnSpinnerLeave.
                spinner.JOjU(new System.EventHandler(rVq8));
                spinner.AddTextEdited(new System.EventHandler(OnSpinnerValueChanged));
                spinner.OOjM(new System.EventHandler(OnSpinnerLeave));
            }

            /// <summary>
            /// On leave, a font size that aUis rejects is replaced in the spinner by the property's
            /// value before the edit ends and commits.
            /// </summary>
            private void OnSpinnerLeave(object sender, System.EventArgs e) {
                if (jVLx().Name == Quaratia.Constants.PName.FONT_SIZE) {
                    double current = spinner.Value;
                    if (!gUig.yUir.aUis(current.ToString(), dpi).Item1) {
                        spinner.ApplyProperty(jVLx(), dpi);
                    }
                }

                eVLF(false);
            }

            /// <summary>
            /// A spin-button change outside an edit is wrapped in a one-change edit, so it is
            /// pushed and committed at once; changes inside an edit only become pending.
            /// </summary>
            private void OnSpinnerValueChanged(object sender, System.EventArgs e) {
                bool startedEdit = false;
                if (!NVLL() && spinner.GetSpinButtonsPressed()) {
                    eVLF(true);
                    startedEdit = true;
                }

                IVqC(Value);
                if (startedEdit) {
                    eVLF(false);
                }
            }

            /// <summary>
            /// Font size is parsed through aUis with dpi. On failure the spinner is reloaded from
            /// the property (unless tOHB() is true) and the stored value is returned. Line and
            /// character spacing are converted with wAo5 at 72. The result is divided by scale, so
            /// 50 in percent mode gives 0.5.
            /// </summary>
            protected override double Value {
                get {
                    var name = jVLx().Name;
                    if (name == Quaratia.Constants.PName.FONT_SIZE) {
                        double current = spinner.Value;
                        var parsed = gUig.yUir.aUis(current.ToString(), dpi);
                        if (parsed.Item1) {
                            return parsed.Item2;
                        }

                        if (!spinner.tOHB()) {
                            spinner.ApplyProperty(jVLx(), dpi);
                        }

                        return jVLx().Value;
                    }

                    double number = (name == Quaratia.Constants.PName.LINE_SPACING || name == Quaratia.Constants.PName.CHARACTER_SPACING) ? FontServices.FontSpec.wAo5(spinner.Value, 72d) : spinner.Value;
                    return number / scale;
                }
                set {
                    var name = jVLx().Name;
                    // Inverse of the getter. For font size the shown number comes from the bound
                    // property through bUi9 rather than from value; spacing is converted with zAo8
                    // at 72, and the result is multiplied by scale.
                    double number = (name == Quaratia.Constants.PName.FONT_SIZE) ? double.Parse(gUig.yUir.bUi9(jVLx(), dpi)) : ((name == Quaratia.Constants.PName.LINE_SPACING || name == Quaratia.Constants.PName.CHARACTER_SPACING) ? FontServices.FontSpec.zAo8(value, 72d) : value);
                    spinner.Value = number * scale;
                }
            }
        }

        /// <summary>
        /// Alignment picker row fixed at 29×29; each change is written at once through BVqz.
        /// </summary>
        protected class rVFA : TNgC.xVqu<global::Alignment.AlignmentPair> {
            private readonly kcxB.Rcxi alignmentPicker;

            public rVFA(Quaratia.Constants.PName propName, string label, kcxB.Rcxi picker) : base(propName, label) {
                alignmentPicker = picker;
                var size = new global::Geometry.Size2D(29d, 29d);
                alignmentPicker.Size = size;
                alignmentPicker.BO9L(size);
                LVqA(picker, Quaratia.Platform.LayoutAlignment.FitCenter);
                picker.Ocxv(new System.EventHandler<System.EventArgs>(BVqz));
            }

            protected override global::Alignment.AlignmentPair Value {
                get {
                    System.ValueTuple<int, int> selection = alignmentPicker.Bcxd();
                    // The picker's integer pair maps directly to LayoutAlignment values,
                    // horizontal first.
                    return new global::Alignment.AlignmentPair((Quaratia.Platform.LayoutAlignment)selection.Item1, (Quaratia.Platform.LayoutAlignment)selection.Item2);
                }
                set {
                    alignmentPicker.Hcxm(new System.ValueTuple<int, int>((int)value.Horizontal, (int)value.Vertical));
                }
            }
        }

        protected partial class pVFq : TNgC.xVqu<Quaratia.Platform.Drawing.ColorStyle> {
            /// <summary>
            /// Button pressed for AppliedColor; the setter keeps it opposite to KVFF.
            /// </summary>
            protected readonly oOIL.zOIq hVFL;
            /// <summary>
            /// Button whose pressed state means Grayscale in the getter.
            /// </summary>
            protected readonly oOIL.zOIq KVFF;
            protected readonly POUh.SimpleButtonGroup XVFs;

            /// <summary>
            /// The getter reports Grayscale only when KVFF is pressed. The setter treats every
            /// value other than AppliedColor as grayscale, sets both buttons to match, and writes
            /// one of two strings to COLOR_STYLE on the editor's style, which must be present.
            /// </summary>
            protected override Quaratia.Platform.Drawing.ColorStyle Value {
                get {
                    if (KVFF.dOyz()) {
                        return Quaratia.Platform.Drawing.ColorStyle.Grayscale;
                    }

                    return Quaratia.Platform.Drawing.ColorStyle.AppliedColor;
                }
                set {
                    bool grayscale = value != Quaratia.Platform.Drawing.ColorStyle.AppliedColor;
                    KVFF.NO1x(grayscale);
                    hVFL.NO1x(!grayscale);
                    Editor.Style.dO4j(Quaratia.Constants.PName.COLOR_STYLE, (grayscale ? lLQ0.ELQe.ULf1(212758) : lLQ0.ELQe.ULf1(212730)), false);
                }
            }
        }

        protected partial class cVF9<HVFH> : TNgC.xVqu<HVFH> {
            /// <summary>
            /// Button group whose selected index is the value.
            /// </summary>
            protected internal readonly KOUv.ButtonGroup<oOIL.zOIq> EVFb;

            /// <summary>
            /// HVFH must be double or int: double returns the index as a double, anything else is
            /// cast from a boxed int and throws for other types.
            /// </summary>
            protected override HVFH Value {
                get {
                    if (typeof(HVFH) == typeof(double)) {
                        return (HVFH)(object)(double)EVFb.SelectedIndex;
                    }

                    return (HVFH)(object)EVFb.SelectedIndex;
                }
                set {
                    if (typeof(HVFH) == typeof(double)) {
                         EVFb.SelectedIndex = (int)(double)(object)value;
                         return;
                    }
                    EVFb.SelectedIndex = (int)(object)value;
                }
            }
        }

        protected partial class EVFi : TNgC.xVqu<gAlY.qAlB> {
            /// <summary>
            /// Color fill selector edited by this row.
            /// </summary>
            public readonly UPw.ColorFillSelector oVFE;

            /// <summary>
            /// Keeps the selector's current fill, binds the selector to the property and starts an
            /// edit, then puts the kept fill back and makes it the cancel snapshot. RVLA runs after
            /// eVLF(true) so it replaces the snapshot eVLF took from the property.
            /// </summary>
            private void iVFB(object sender, System.EventArgs e) {
                gAlY.qAlB previous = oVFE.H5L();
                oVFE.TPS(jVLx());
                eVLF(true);
                oVFE.b5F(previous);
                RVLA(previous);
            }

            /// <summary>
            /// Cancels only during an edit; the start snapshot is restored through UVq4.
            /// </summary>
            private void rVFY(object sender, System.EventArgs e) {
                if (!NVLL()) {
                    return;
                }

                UVq4();
            }

            /// <summary>
            /// A vAlm.FAld value is replaced by the selector's current fill before it becomes
            /// pending; other values pass through.
            /// </summary>
            private void iVF3(object sender, V15o.N15m<gAlY.qAlB> e) {
                IVqC(!(e.Value is vAlm.FAld) ? e.Value : Value);
            }

            /// <summary>
            /// Unlike iVF3, this starts an edit first, so the value is not dropped when no edit is
            /// running.
            /// </summary>
            private void WVFG(object sender, V15o.N15m<gAlY.qAlB> e) {
                eVLF(true);
                IVqC(!(e.Value is vAlm.FAld) ? e.Value : Value);
            }

            /// <summary>
            /// After the base binding, the selector allows gradients and alpha only where the
            /// capabilities support them for this property; unbinding skips this.
            /// </summary>
            public override void qL7Y(tA1v.lA1f prop, Quaratia.Platform.Controls.Capabilities capabilities) {
                base.qL7Y(prop, capabilities);
                if (prop == null) {
                    return;
                }

                oVFE.u5d(StyleSupport.CapabilityExtensions.SupportsGradient(capabilities, prop.Name));
                oVFE.W5o(StyleSupport.CapabilityExtensions.SupportsAlpha(capabilities, prop.Name));
            }

            protected override gAlY.qAlB Value {
                get {
                    return oVFE.H5L();
                }
                set {
                    // Applies iFNW() of the value rather than the value object itself.
                    oVFE.b5F(value.iFNW());
                }
            }
        }

        /// <summary>
        /// Row around a generic value control; every ValueChanged writes the value to the property
        /// at once through BVqz.
        /// </summary>
        protected class hVFw<TValue> : TNgC.xVqu<TValue> {
            private readonly SQ4.qQ5 valueEditor;
            private readonly vQn.aQv valueControl;

            public hVFw(Quaratia.Constants.PName propName, string label, vQn.aQv control) : base(propName, label, (XOFN.YOFg)control, Quaratia.Platform.LayoutAlignment.Near) {
                valueEditor = control.qQ0();
                valueEditor.ValueChanged += new System.EventHandler(BVqz);
                valueControl = control;
            }

            /// <summary>
            /// valueControl stays null on this path; only valueEditor is set.
            /// </summary>
            public hVFw(Quaratia.Constants.PName propName, string label, GfF.QuaratiaValueControl control) : base(propName, label, (XOFN.YOFg)control, Quaratia.Platform.LayoutAlignment.Near) {
                valueEditor = control;
                valueEditor.ValueChanged += new System.EventHandler(BVqz);
            }

            protected override TValue Value {
                get {
                    // Unboxing cast, so the editor's value must be exactly TValue.
                    return (TValue)valueEditor.Value;
                }
                set {
                    // Wraps the value in a new DataProperty named after this row's property, with
                    // a suffix added to its name, and hands it to the editor.
                    valueEditor.ApplyDynamicPanelState(tA1v.lA1f.Create<TValue>(pVqs(), (object)value, (object)(pVqs().ToString() + lLQ0.ELQe.ULf1(212828))));
                }
            }
        }

        /// <summary>
        /// Image row with a swatch, a pick button and an optional preview target; picking or
        /// clearing writes to the property at once.
        /// </summary>
        protected class VVFQ : TNgC.xVqu<SOWk.CacheableImageSource> {
            private readonly BUaS.PUaZ swatch;
            private readonly Qv5.bvP preview;

            private JU8a.Popup info;
            private SOWk.CacheableImageSource currentValue;

            public JU8a.Popup Info {
                private get {
                    return info;
                }
                set {
                    info = value;
                }
            }

            /// <summary>
            /// Full layout uses CNNe; compact wraps the picker in a uUk6. Clearing the swatch and
            /// clicking pick each have their own handler.
            /// </summary>
            public VVFQ(Quaratia.Constants.PName propName, string label, global::Geometry.Size2D size, Qv5.bvP previewTarget = null, bool compact = false, bool wide = false) : base(propName, label) {
                FUkl.dUkK picker = TNgC.tNNn(size, wide);
                swatch = picker.PUk7;
                swatch.sUkG(new System.EventHandler(OnCleared));
                picker.xUkD.GOLJ(new System.EventHandler<b14t.c14w>(OnPickClicked));
                preview = previewTarget;
                XOFN.YOFg content;
                if (!compact) {
                    content = TNgC.CNNe(picker);
                }
                else {
                    content = new dUkP.uUk6(picker);
                }

                LVqA(content, Quaratia.Platform.LayoutAlignment.FitCenter);
            }

            /// <summary>
            /// Info is disabled while the image dialog is open and enabled again afterwards. A
            /// cancelled pick leaves everything unchanged; otherwise the new image is shown and
            /// written to the property.
            /// </summary>
            private void OnPickClicked(object sender, b14t.c14w e) {
                if (Info != null) {
                    Info.IsEnabled = false;
                }

                System.Nullable<SOWk.CacheableImageSource> picked = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(true);
                if (Info != null) {
                    Info.IsEnabled = true;
                }

                if (!picked.HasValue) {
                    return;
                }

                Value = picked.Value;
                BVqz(this, System.EventArgs.Empty);
            }

            /// <summary>
            /// Already-empty values are not rewritten, so clearing twice writes once.
            /// </summary>
            private void OnCleared(object sender, System.EventArgs e) {
                if (Value == SOWk.CacheableImageSource.Empty) {
                    return;
                }

                Value = SOWk.CacheableImageSource.Empty;
                BVqz(this, System.EventArgs.Empty);
            }

            protected override SOWk.CacheableImageSource Value {
                get {
                    return currentValue;
                }
                // Keeps the value, shows it in the swatch and, when a preview target was given, in
                // the preview.
                set {
                    currentValue = value;
                    swatch.aUk9(currentValue);
                    if (preview == null) {
                        return;
                    }

                    preview.Pvz(currentValue);
                }
            }
        }
    }
}
