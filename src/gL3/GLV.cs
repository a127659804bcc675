/*
 * Builds a style-state editing panel: a selector listing every interaction state in Ah5i, with
 * states the target's capabilities lack switched off, and a borderless popup holding the property
 * list whose rows GCsJ shows or hides for the current state. The constructor lays out the controls
 * first, then picks the targets (the related menu or tree objects in those modes), hooks the
 * property rows, gives each state its own Sh5g entry and finally activates either the requested
 * non-normal state or whatever the selector holds. dh5k is the entry point that wraps a new panel
 * in a dialog and hooks yh5Q to its closing.
 */
namespace gL3
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using IxStyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;

    /// <summary>
    /// 样式状态面板：选择交互状态，并按状态显示可编辑的样式属性
    /// </summary>
    public partial class GLV : ELP.JLl
    {
        /// <summary>
        /// 复选框
        /// </summary>
        public Htz.utm rh5C;

        /// <summary>
        /// 状态选择器
        /// </summary>
        private inW.lnD stateSelector;

        /// <param name="owner">样式组件所在的样式管理器实例</param>
        /// <param name="state">该样式的初始状态</param>
        /// <param name="stylingKeys">自定义样式激活状态和对应的Key，一般不需要自定义</param>
        private GLV(PM6.RMZ owner, IxStyleState state, IEnumerable<YJv.oJ2> stylingKeys = null) : base(owner, stylingKeys)
        {
            VxDz.txDm.oWct5B();

            // InitializeControls must run first, because stateSelector is created there and the
            // branch below reads and sets it.
            this.InitializeControls();
            this.ApplyTargets();
            this.wh51();
            // Each state key in Ah5i is given the result of its own Qmmf call, replacing any entry
            // Sh5g already holds for that key.
            foreach (IxStyleState key in ELP.JLl.Ah5i.Keys)
            {
                this.Sh5g[key] = Xxsz.fxsm.Qmmf<HxxX.lxxp>();
            }

            // A non-normal initial state is pushed into the selector by its localized name and
            // activated directly. A normal state instead falls through to whatever item the
            // selector currently reports, mapped back to its key.
            if (!kmJ.Amk.Normal(state))
            {
                this.stateSelector.dsb5(kmJ.Amk.LocalizedName(state));
                this.nh50(state);
                return;
            }

            this.nh50(ELP.JLl.Ah5i.GetKeyFromValue(this.stateSelector.lsbf()));
        }

        /// <summary>
        /// Shows the state styles of the widgets (the editor's selection when widgets is null) in
        /// a modal dialog that opens on the given state. yh5Q runs as the dialog closes, so the
        /// previews go back to the normal state and the panel stops following its style. The
        /// dialog's title is a hidden string whose build C id is not known, so none is set.
        /// </summary>
        public static void dh5k(PM6.RMZ editor, IxStyleState state, IEnumerable<YJv.oJ2> widgets)
        {
            GLV panel = new GLV(editor, state, widgets);
            H4h.k4c content = new H4h.k4c();
            content.Content = panel;
            // yh5Q is attached before Khp2 shows the dialog, so the handler is in place before the
            // dialog can close.
            content.qhp5().VhA8(panel.yh5Q);
            content.Khp2();
        }

        private void InitializeControls()
        {
            this.bhf5();
            this.eshP(10d);
            this.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            this.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(30d, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });

            // 状态选择器
            this.stateSelector = new inW.lnD(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Near);
            this.stateSelector.asbR(ELP.JLl.Ah5i.Values);
            // One JnP is added per entry in Ah5i, so the selector receives as many of these as
            // there are states.
            for (int i = 0; i < ELP.JLl.Ah5i.Count; i++)
            {
                this.stateSelector.LsbM(new GnV.JnP());
            }

            this.stateSelector.ksbr(this.OnStateSelectionChanged);

            // 禁用控件不支持的状态
            Quaratia.Platform.Controls.Capabilities capabilities = LJz.DiagramObjectExtensions.Capabilities(this.lhfY());
            // Each of the seven checks below turns off the selector item for one state when the
            // capabilities of lhfY() lack it. No check here covers Normal, so this code never
            // disables it.
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.MouseOver(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.MouseOver], false);
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.MouseDown(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.MouseDown], false);
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Selected(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.Selected], false);
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Disabled(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.Disabled], false);
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Hint(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.Hint], false);
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Focused(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.Focused], false);
            }

            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Error(capabilities))
            {
                this.stateSelector.nsCL(ELP.JLl.Ah5i[IxStyleState.Error], false);
            }

            var panel = new z4y.G4b(Gh5J.uCEn().Sm0E(), Quaratia.Platform.ControlSize.Regular, true);
            // ChangeDelay grows with the item count from jhfj(). For example, five items give 5 *
            // 5 = 25.
            panel.ChangeDelay = Wgh.zgc.Count((object)this.jhfj()) * 5;
            this.phfn(panel);

            this.ehfe(this.dhfS());
            // GCsJ runs here so that row visibility is set before the constructor activates any
            // state.
            this.GCsJ();

            // The checkbox starts from ihfz() and reports every change to Ah5w through
            // OnCheckBoxChanged.
            this.rh5C = new Htz.utm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
            {
                Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(133496)),
                Selected = this.ihfz()
            };
            this.rh5C.Margin = new global::Quaratia.RectD(15d, 5d, 0d, 0d);
            this.rh5C.Av6m(this.OnCheckBoxChanged);

            // The popup's content is the same property list that is passed to ehfe above, and it
            // is shown without a border.
            var popup = new wfu.Ofq(wxDc.FxDB.bJku(133514), true, false, (EO3.kOV)null)
            {
                Content = this.dhfS()
            };
            popup.hs7F(Quaratia.Platform.BorderStyle.None);
            popup.MsgR(true);
            popup.Margin = new global::Quaratia.RectD(10d, 0d, 0d, 0d);

            this.AddControls(new GnV.JnP[] { this.stateSelector, popup });
        }

        /// <summary>
        /// Because ahff is added with +=, running this twice would deliver each editing change to
        /// ahff twice. The constructor calls it once, after the targets are applied.
        /// </summary>
        protected void wh51()
        {
            foreach (PName name in Xxsz.fxsm.PmWE)
            {
                // Every name in PmWE gets an entry in the property list, and ahff is added to each
                // entry's EditingChanged. Visibility is decided afterwards by GCsJ.
                this.dhfS().FindGridItem(name, false, -1d).EditingChanged += this.ahff;
            }
        }

        private void OnStateSelectionChanged(object sender, EventArgs e)
        {
            // Maps the selector's current value back to its state key, the same lookup the
            // constructor uses for a normal initial state.
            this.nh50(ELP.JLl.Ah5i.GetKeyFromValue(this.stateSelector.lsbf()));
        }

        public void yh5Q(object sender, h2J.VariableEventArgs e)
        {
            this.Blur();
            this.FhfV();
            // The handler handed to the style's ImBa is eCsN, which this class overrides below to
            // call KhfF.
            this.Style.ImBa(this.eCsN);
        }

        /// <summary>
        /// 根据当前状态更新属性项的可见性
        /// </summary>
        public override void GCsJ()
        {
            // Each row is decided in one pass: a rule chosen by its property name comes first, and
            // then the Hint filter below may still hide it.
            foreach (var item in this.dhfS().Grids)
            {
                switch (item.PropName)
                {
                    case PName.selectedBackground:
                    case PName.disabledBackground:
                    case PName.selectedForeground:
                    case PName.disabledForeground:
                        {
                            // Selected and disabled colours are shown in every state except Hint.
                            item.Visible = this.ih5T() != IxStyleState.Hint;
                            break;
                        }
                    case PName.horizontalAlignment:
                    case PName.verticalAlignment:
                    case PName.fontWeight:
                    case PName.fontStyle:
                    case PName.underline:
                    case PName.fontSize:
                    case PName.textColor:
                        {
                            // Text alignment and font rows are hidden in every state.
                            item.Visible = false;
                            break;
                        }
                    case PName.pImageVerticalAlignment:
                        {
                            // This row is shown only in Image or Shape mode. In Menu mode, for
                            // example, it stays hidden whatever the state.
                            item.Visible = this.Ch5h() == ELP.JLl.StyleMode.Image || this.Ch5h() == ELP.JLl.StyleMode.Shape;
                            break;
                        }
                    default:
                        {
                            item.Visible = item.IsEffectivelyActive();
                            break;
                        }
                }

                // In Hint, only rows listed in WmWI stay visible. For example,
                // pImageVerticalAlignment in Image mode is visible in other states but hidden in
                // Hint unless WmWI contains it.
                if (this.ih5T() == IxStyleState.Hint && item.Visible && !Xxsz.fxsm.WmWI.Contains(item.PropName))
                {
                    item.Visible = false;
                }
            }
        }

        /// <summary>
        /// Ignores which name changed and simply calls KhfF.
        /// </summary>
        protected override void eCsN(object sender, uv8.Tvu<PName> e)
        {
            this.KhfF();
        }

        /// <summary>
        /// Ignores its arguments and calls Qhfc.
        /// </summary>
        protected override void qC4z(object sender, EventArgs e)
        {
            this.Qhfc();
        }

        private void OnCheckBoxChanged(object sender, EventArgs e)
        {
            // Passes the checkbox's new Selected value straight to Ah5w.
            this.Ah5w(this.rh5C.Selected);
        }

        private bool IsMenuOrTree()
        {
            if (this.Ch5h() == ELP.JLl.StyleMode.Menu)
            {
                return true;
            }

            return this.Ch5h() == ELP.JLl.StyleMode.Tree;
        }

        /// <summary>
        /// Menu and Tree modes target the related set of objects found from lhfY(), while every
        /// other mode targets lhfY() itself.
        /// </summary>
        private void ApplyTargets()
        {
            if (this.IsMenuOrTree())
            {
                this.AhfX(this.GetSiblingsAndDescendants());
                return;
            }

            this.AhfX(this.lhfY());
        }

        private IEnumerable<YJv.oJ2> GetSiblingsAndDescendants()
        {
            // Any mode other than Menu uses the tree-node lookup of lhfY()'s parent's descendants.
            // When called from ApplyTargets, that mode can only be Tree.
            if (this.Ch5h() != ELP.JLl.StyleMode.Menu)
            {
                return Quaratia.DocumentModel.Objects.TreeNodeObject.GetParentDescendants(this.lhfY());
            }

            return Quaratia.DocumentModel.Objects.MenuObject.GetSiblingsAndDescendants(this.lhfY());
        }
    }
}
