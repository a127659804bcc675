/*
 * Edits a widget's style for one interaction state: a property grid panel sits above a clickable
 * states label, and the control's height follows both. The nested StylePropertyPanel creates
 * property editors on demand, places them in WidthAffectingPNames order and hooks color editors
 * back to the outer class, which forwards fill and opacity previews to the model. The refresh,
 * reset, properties-changed and dispose paths each run inside a DisposableAction guard. Each guard
 * is given bhHw's current value and a setter that writes bhHw. GCsJ decides which editors are
 * visible, and the static Vh9F writes one state's style into a widget's own style collection.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.ObjectPersistanceContext;
using GxQJ;
using HxxX;
using nxAg;
using uv8;

namespace gL8
{
    using T = dLa;

    public partial class dLa : ELP.JLl
    {
        /// <summary>
        /// The states link label; its height is part of the height formula set up in
        /// InitializeLayout.
        /// </summary>
        public V0H.TextLabel zh9j;

        /// <summary>
        /// Handlers stored by ph9Y (added with true as second argument) and removed by yh96; kept
        /// apart from secondToggleHandlers, which kh9p and ch9X manage.
        /// </summary>
        private readonly global::Events.WeakEvent<S2p.ValueEventArgs<bool>> firstToggleHandlers;

        private readonly global::Events.WeakEvent<S2p.ValueEventArgs<bool>> secondToggleHandlers;
				
        /// <summary>
        /// Public flag that every guarded section passes to DisposableAction.Guard together with a
        /// setter that writes it back.
        /// </summary>
        public bool bhHw;

        public dLa(PM6.RMZ model, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, System.Collections.Generic.IEnumerable<YJv.oJ2> sources = null)
        :
            base(model, sources)
        {
            // The handler lists are created before InitializeLayout so they exist before any
            // control is built.
            firstToggleHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<bool>>();
            secondToggleHandlers = new global::Events.WeakEvent<S2p.ValueEventArgs<bool>>();
            InitializeLayout();
            AhfX(lhfY());
            // Each key of Ah5i gets its own fresh value from Qmmf in Sh5g, and nh50 receives the
            // state only after that has run.
            foreach (var styleState in Ah5i.Keys) {
                Sh5g[styleState] = Xxsz.fxsm.Qmmf<HxxX.lxxp>();
            }
            nh50(state);
        }

        private void InitializeLayout()
        {
            bhf5();
            eshP(10);
            Oshq(new [] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            nshJ(new [] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            var panel = new StylePropertyPanel(this, Gh5J.uCEn().Sm0E());
            // The delay grows with the number of items from jhfj(): for example, 4 items give 4 *
            // 5 = 20.
            panel.ChangeDelay = Wgh.zgc.Count((object)jhfj()) * 5;
            panel.ItemMargin = global::Quaratia.RectD.Zero;
            phfn(panel);
            ehfe(dhfS());
            // Each resize of the panel recomputes this control's height as label height + 10 +
            // panel height, for example 20 + 10 + 150 = 180.
            dhfS().Resize += (sender, args) => Height = zh9j.Height + 10 + dhfS().Height;
            var statesLink = new V0H.TextLabel(string.Concat(wxDc.FxDB.bJku(117736), hVv.VV2.DT1g("_HOVER_STATES_LINK_TITLE")), norratra.HtN.Current.yvN3(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            statesLink.SetStyleName("States");
            statesLink.tvpw(norratra.HtN.avcn().LinkMouseoverColor);
            statesLink.Cursor = bxT8.rxTa.OWCp();
            statesLink.rCEj(true);
            zh9j = statesLink;
            // The panel is added before the label.
            AddControls(new GnV.JnP[] {dhfS(), zh9j});
            zh9j.osDP(OnStatesLinkClicked);
            // Runs once the panel exists so the first visible editor set is decided before any
            // refresh.
            GCsJ();
        }

        /// <summary>
        /// Picks the editors shown when nothing is overridden: the Hint state always gets three
        /// names, and otherwise the choice follows Ch5h(). Shape and Text get three names, Image
        /// gets four, and any other mode gets four; every list starts with BASE_STYLE.
        /// </summary>
        public Quaratia.Constants.PName[] xh97() => ih5T() == IxStyleState.Hint
            ? new[] { PName.BASE_STYLE, PName.FORE_GROUND_FILL, PName.ITALIC }
            : Ch5h() switch
            {
                StyleMode.Shape or StyleMode.Text => new[] { PName.BASE_STYLE, PName.FILL, PName.FORE_GROUND_FILL },
                StyleMode.Image => new[] { PName.BASE_STYLE, PName.OPACITY, PName.IMAGE, PName.IMAGE_FILTER },
                _ => new[] { PName.BASE_STYLE, PName.FILL, PName.FORE_GROUND_FILL, PName.OPACITY }
            };

        private void OnEditCommitted(object sender, EventArgs e)
        {
            // jMnc runs inside the scope returned by iMnF, which is disposed right after.
            using (mh5W.iMnF())
                mh5W.jMnc();
        }

        private void OnIndexChanged(object sender, S2p.ValueEventArgs<int> e)
        {
            // Opacity previews reach SixthTool only when hygT accepts the mode from cMjt();
            // otherwise the event is dropped.
            if (jSk.DiagramModeExtMethods.hygT(mh5W.cMjt()))
                mh5W.xMjy().SixthTool.uyyn(e.Value);
        }

        private void OnValueChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            // The cast throws InvalidCastException if any sender other than a ColorPickerWire
            // raises this event.
            var editor = (Wire.ColorPickerWire) sender;
            // The guard is given the current mh5W.lyt6 and SetModelFlag, and it lives until the
            // fill preview is applied.
            using var flagScope = Disposables.DisposableAction.Guard(SetModelFlag, mh5W.lyt6);
            Jqt.Jqv.WtPi(mh5W, e.Value, editor.FillType);
        }

        private void OnStatesLinkClicked(object sender, C20.a2t e)
        {
            // Clicks are ignored unless the label is effectively active.
            if (zh9j.IsEffectivelyActive())
            {
                // Ah5w(false) runs before dh5k, and Ah5w(true) is called afterwards only when
                // Ls7z() returns false.
                Ah5w(false);
                gL3.GLV.dh5k(mh5W, ih5T(), lhfY());
                if (!Ls7z())
                    Ah5w(true);
            }
        }

        /// <summary>
        /// Puts the style into the widget's own style as the style of the state; null drops the
        /// state's style. The widget gets a new state collection, so an edit made before the call
        /// still holds the old one (build B's NTg.STS.h7fq, build A's wgPq.GgPi; no build holds the
        /// body).
        /// </summary>
        public static void Vh9F(YJv.oJ2 widget, IxStyleState state, HxxX.lxxp style)
        {
            QxdS.ExdM current = widget.MyStyle.FmuK();
            // A missing style or a null Value starts an empty collection; otherwise the copy is
            // cast to wmY.fmF, and the cast throws if Copy returns another type.
            wmY.fmF styles = current == null || current.Value == null ? new wmY.fmF() : (wmY.fmF)current.Value.Copy();
            styles[state] = style;
            widget.MyStyle.Vm40(styles);
        }

        /// <summary>
        /// Shows the editors that the style now in place overrides, or the defaults of xh97 when
        /// it overrides none, after the style was rebuilt or its properties changed (no build holds
        /// the body; build B's STS.R7fY is declared nowhere either).
        /// </summary>
        private void Sh9V()
        {
            GCsJ();
        }

        public void ph9Y(System.EventHandler<S2p.ValueEventArgs<bool>> handler) => firstToggleHandlers.Add(handler, true);

        public void yh96(System.EventHandler<S2p.ValueEventArgs<bool>> handler) => firstToggleHandlers.Remove(handler);

        public void kh9p(System.EventHandler<S2p.ValueEventArgs<bool>> handler) => secondToggleHandlers.Add(handler, true);

        public void ch9X(System.EventHandler<S2p.ValueEventArgs<bool>> handler) => secondToggleHandlers.Remove(handler);
        
        protected override void qC4z(object sender, System.EventArgs e)
        {
            // Qhfc, then Sh9V (which re-runs GCsJ), then KhfF.
            using var updatingScope = Disposables.DisposableAction.Guard(RestoreUpdatingAfterRefresh, bhHw);
            Qhfc();
            Sh9V();
            KhfF();
        }

        public void dh92()
        {
            using var updatingScope = Disposables.DisposableAction.Guard(RestoreUpdatingAfterReset, bhHw);
            // When LJz.DiagramObjectExtensions.j0mm rejects the current source and state, the panel only refreshes and
            // keeps its current Style. The placeholder style is assigned only when the check
            // passes.
            if (!LJz.DiagramObjectExtensions.HasMixedStyles(Ehfp(), ih5T()))
            {
                Qhfc();
                return;
            }
            // The placeholder uses the default gzw.qzn and the "_RT_STRING_UNKNOWN" text with
            // Overrides false.
            Style = new HxxX.lxxp((gzw.qzn) default, "_RT_STRING_UNKNOWN", true)
            {
                Overrides = false
            };
            // The panel switches to TitleOnly before KhfF runs.
            dhfS().TitleOnly = true;
            KhfF();
        }
        
        public override void Dispose()
        {
            // Style is cleared and every editor from GetStyleItems is detached inside the guard;
            // base.Dispose runs only after the guard is disposed.
            using (Disposables.DisposableAction.Guard(RestoreUpdatingAfterDispose, bhHw))
            {
                Oh5O.Ht4x();
                FhfV();
                Style = null;
                foreach (var editor in dhfS().GetStyleItems()) {
                    DetachEditor(editor);
                }
            }
            base.Dispose();
        }

        /// <summary>
        /// Subscribes four handlers and attaches SixthTool; DetachEditor must undo exactly this
        /// set, or the editor keeps this control reachable through its events.
        /// </summary>
        private void AttachEditor(Wire.ColorPickerWire editor)
        {
            editor.Popup.QsaZ(OnEditorVisibleChanged);
            editor.FillPreviewChanged += OnValueChanged;
            editor.OpacityPreviewChanged += OnIndexChanged;
            editor.Changed += OnEditCommitted;
            editor.AttachEditor(mh5W.xMjy().SixthTool);
        }

        private void OnEditorVisibleChanged(object sender, System.EventArgs e)
        {
            var control = (nfA.afH)sender;
            // Only a popup becoming visible moves focus back to this control.
            if (!control.Visible) return;
            Focus();
        }

        private void DetachEditor(Wire.ColorPickerWire editor)
        {
            editor.Popup.SsaC(OnEditorVisibleChanged);
            editor.FillPreviewChanged -= OnValueChanged;
            editor.OpacityPreviewChanged -= OnIndexChanged;
            editor.Changed -= OnEditCommitted;
            editor.DetachEditor(mh5W.xMjy().SixthTool);
        }

        /// <summary>
        /// Each grid is shown exactly when IsOverridden is true. If no grid is shown, including
        /// when there are none, the xh97 defaults are shown and created if missing. For example, in
        /// Image mode with no overrides, BASE_STYLE, OPACITY, IMAGE and IMAGE_FILTER appear.
        /// </summary>
        public override void GCsJ()
        {
            var allHidden = true;
            using (var editors = dhfS().Grids.GetEnumerator())
            {
                while (editors.MoveNext())
                {
                    var editor = editors.Current;
                    editor.Visible = editor.IsOverridden;
                    if (editor.Visible)
                        allHidden = false;
                }
            }
            if (allHidden)
                dhfS().SetItemsVisible(true, xh97());
        }

        protected override void eCsN(object sender, Tvu<PName> e)
        {
            // FhfV runs before Sh9V, so the visibility pass happens after FhfV.
            using var updatingScope = Disposables.DisposableAction.Guard(RestoreUpdatingAfterPropertiesChanged, bhHw);
            FhfV();
            Sh9V();
            KhfF();
        }

        private void SetModelFlag(bool value)
        {
            mh5W.lyt6 = value;
        }

        private void RestoreUpdatingAfterRefresh(bool value) 
        { 
            bhHw = value; 
        }

        private void RestoreUpdatingAfterReset(bool value) 
        { 
            bhHw = value; 
        }

        private void RestoreUpdatingAfterDispose(bool value) 
        { 
            bhHw = value; 
        }

        private void RestoreUpdatingAfterPropertiesChanged(bool value) 
        { 
            bhHw = value;
        }

        private sealed class StylePropertyPanel : 
            z4y.G4b
        {
            private readonly T owner;

            /// <summary>
            /// The default column width of 72 is used only when no width is given; the outer class
            /// always passes Sm0E().
            /// </summary>
            public StylePropertyPanel(T owner, double columnWidth = 72)
            : base(ControlSize.Regular, true, true, columnWidth, 120)
            {
                ItemMargin = global::Quaratia.RectD.Zero;
                this.owner = owner;
                // The section title is added first, so editors created later are inserted after
                // it.
                AddControl(SectionTitle, true);
                AddProperties(PName.BASE_STYLE, PName.TYPEFACE);
            }

            private void AddProperties(params Quaratia.Constants.PName[] names)
            {
                Wgh.zgc.IT4E<Quaratia.Constants.PName>(names, AddProperty);
            }

            /// <summary>
            /// The base editor is created first, and null passes through untouched. The current
            /// Style's value is then applied, names in PmWE report editing changes to owner.ahff,
            /// and color items hook their ColorControl to the owner.
            /// </summary>
            protected override PropertyPanels.PropertiesEditor.GridItem kCsw(Quaratia.Constants.PName name)
            {
                var editor = base.kCsw(name);
                if (editor == null) return editor;
                if (Style != null)
                    ApplyProperty(Style[name], Style.Capabilities);
                if (Xxsz.fxsm.PmWE.Contains(name))
                    editor.EditingChanged += owner.ahff;
                if (editor is PropertyPanels.PropertiesEditor.ColorItem styledEditor)
                    owner.AttachEditor(styledEditor.ColorControl);
                return editor;
            }

            private PropertyPanels.PropertiesEditor.GridItem GetOrAddEditor(Quaratia.Constants.PName name)
            {
                // An editor that already exists is returned unchanged, so calling this twice never
                // duplicates an editor.
                var existing = FindGridItem(name, false, -1);
                if (existing != null) return existing;

                var editor = kCsw(name);
                if (editor == null) return null;

                // The new editor is placed before the first existing editor that comes later in
                // WidthAffectingPNames. When there is none, it goes at the end, so the display
                // order follows WidthAffectingPNames.
                int index = Wgh.zgc.GT4Z<Quaratia.Constants.PName>(WidthAffectingPNames, name);
                var control = Wgh.zgc.dTqq<PropertyPanels.PropertiesEditor.GridItem>(Wgh.zgc.ATu5<PropertyPanels.PropertiesEditor.GridItem>(rs7e()), IsAfter);

                // The insertion index counts every control in rs7e(), including the section title,
                // not just grid items.
                InsertControl(control == null ? Wgh.zgc.Count((object)rs7e()) : Wgh.zgc.GT4Z<GnV.JnP>(rs7e(), control), editor, true);
                return editor;

                bool IsAfter(PropertyPanels.PropertiesEditor.GridItem other)
                {
                    return Wgh.zgc.GT4Z<Quaratia.Constants.PName>(WidthAffectingPNames, other.PropName) > index;
                }
            }

            /// <summary>
            /// Hiding only touches editors that already exist; showing creates missing ones through
            /// GetOrAddEditor. Names that yield no editor are skipped in both cases.
            /// </summary>
            public override void SetItemsVisible(bool visible, params Quaratia.Constants.PName[] names)
            {
                for (var i = 0; i < names.Length; i++) {
                    var name = names[i];
                    if (!visible)
                    {
                        var shown = FindGridItem(name, false, -1);
                        if (shown == null) continue;
                        shown.Visible = false;
                    }
                    else
                    {
                        var editor = GetOrAddEditor(name);
                        if (editor == null) continue;
                        editor.Visible = true;
                    }
                }
            }

            protected override void SetFromProps(System.Collections.Generic.IEnumerable<dxd7.PropertyValue> properties, Quaratia.Platform.Controls.Capabilities capabilities)
            {
                foreach (var property in properties)
                    ApplyProperty(property, capabilities);
            }

            private void ApplyProperty(dxd7.PropertyValue property, Capabilities capabilities)
            {
                // Null properties and properties the capabilities do not support are ignored.
                if (property == null || !Quaratia.Platform.Controls.CapabilitiesHelper.SupportsProperty(capabilities, property.Name, null)) return;
                // A property that is not overridden only updates an editor that already exists; an
                // overridden one gets an editor created for it.
                if (!property.Overridden && FindGridItem(property.Name, false, -1) == null) return;
                GetOrAddEditor(property.Name)?.SetFromProp(property, capabilities);
            }

            private void AddProperty(Quaratia.Constants.PName name)
            {
                GetOrAddEditor(name);
            }
        }
    }
}
