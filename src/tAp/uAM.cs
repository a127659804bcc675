/*
 * Shows and edits the interaction style states (mouse-over, selected, disabled, mouse-down, error)
 * of the currently selected widgets as a tree. RjbS takes a new selection: it collects the states
 * each widget type supports, updates the add-state button, regroups the widgets and asks for a
 * rebuild, which MFd0 performs by adding a group node with one state node per state. The add-state
 * menu, the keyboard handlers and the context-menu commands all build edits and submit them
 * through the TriggerIxStyleEdit command info. Node expansion and similar per-node state is kept
 * in nodeStateStore, keyed by a Guid derived from a widget and a state.
 */
namespace tAp
{
    using System;
    using System.Collections.Generic;
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Interaction;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using Quaratia.Platform.ObjectPersistanceContext;
    using BGc;
    using bV0;
    using CL3;
    using DrxM;
    using e7a;
    using eVe;
    using Err8;
    using FHt;
    using Fkc;
    using FRF;
    using FTd;
    using gR7;
    using Gryj;
    using hOX;
    using irxv;
    using iWK;
    using K7Q;
    using Lkt;
    using lrbk;
    using N7s;
    using nlR;
    using okG;
    using P57;
    using P7V;
    using pkR;
    using PTX;
    using qreK;
    using Qw3;
    using t7O;
    using ukA;
    using UrkL;
    using urkG;
    using Vrk8;
    using XrKJ;
    using xGZ;
    using Ywq;

    public class uAM : AVr, Qkg
    {
        /// <summary>
        /// Replaced as a whole by RjbS and never null afterwards, since a null argument becomes an
        /// empty list.
        /// </summary>
        private List<sR1> selectedWidgets = new List<sR1>();
        /// <summary>
        /// Built by RjbS and read by MFd0; it stays null until RjbS has run once.
        /// </summary>
        private List<GGQ<int, sR1>> widgetGroups;
        private Gwu addStateButton;
        private YWN stateMenu;
        private bool firstResize = true;
        /// <summary>
        /// Filled from TjbN for every selected widget type and emptied on each new selection.
        /// </summary>
        private readonly IGt<IxStyleState> availableStates = new IGt<IxStyleState>();
        private readonly ukq nodeStateStore = new ukq();
        private mrka contextMenu;
        /// <summary>
        /// Maps a widget's ActualTypeName to the states it can take; types not listed contribute no
        /// states at all.
        /// </summary>
        public static readonly Dictionary<string, IEnumerable<IxStyleState>> TjbN = new Dictionary<string, IEnumerable<IxStyleState>>
            { { "IG_Calendar", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "IG_Clock", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "IG_DateRange", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "IG_DatePicker", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "IG_Menu", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.MouseDown } }, { "IG_SubMenu", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.MouseDown } }, { "IG_Tree", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.MouseDown } }, { "IG_TreeNode", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.MouseDown } }, { "IG_HorizontalMenu", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "IG_HMenuTopLevel", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "IG_SubMenuItem", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "Image", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "RadioButton", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.Disabled } }, { "Checkbox", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.Disabled } }, { "Dropdown", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.Disabled, IxStyleState.Error } }, { "ListBox", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.Disabled, IxStyleState.Error } }, { "Textbox", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.Disabled, IxStyleState.Error } }, { "Textarea", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected, IxStyleState.Disabled, IxStyleState.Error } }, { "Table", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "TableCell", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "DynamicPanel", new IxStyleState[] { IxStyleState.MouseOver, IxStyleState.Selected } }, { "PrimaryButton", new IxStyleState[] { IxStyleState.MouseDown, IxStyleState.MouseOver, IxStyleState.Disabled } } };
        /// <summary>
        /// Menu labels for each state; OnStateMenuItemClicked turns a chosen label back into its
        /// state with u21w, so every label must stay distinct.
        /// </summary>
        public static readonly Dictionary<IxStyleState, string> ejb0 = new Dictionary<IxStyleState, string>
            { { IxStyleState.MouseOver, fraD.xraI.qESJ(82882) }, { IxStyleState.Selected, fraD.xraI.qESJ(82918) }, { IxStyleState.Disabled, fraD.xraI.qESJ(82948) }, { IxStyleState.MouseDown, fraD.xraI.qESJ(82990) }, { IxStyleState.Error, fraD.xraI.qESJ(83024) } };
        /// <summary>
        /// Per-state format strings used by KjbZ; a state without an entry here, such as Normal,
        /// makes the indexer throw.
        /// </summary>
        private static readonly Dictionary<IxStyleState, string> stateDescriptionFormats = new Dictionary<IxStyleState, string>
            { { IxStyleState.MouseOver, fraD.xraI.qESJ(83064) }, { IxStyleState.Selected, fraD.xraI.qESJ(83108) }, { IxStyleState.Disabled, fraD.xraI.qESJ(83138) }, { IxStyleState.MouseDown, fraD.xraI.qESJ(83168) }, { IxStyleState.Error, fraD.xraI.qESJ(83212) } };
        /// <summary>
        /// Read by GetTypeOrder and GetStatesForGroup; nothing in this class adds entries to it.
        /// </summary>
        private static readonly Dictionary<string, int> typeOrder = new Dictionary<string, int>();

        public override bool gFri()
        {
            return true;
        }

        public override bool DFrk()
        {
            return true;
        }

        public Gwu ljbP()
        {
            return this.addStateButton;
        }

        private void SetAddStateButton(Gwu button)
        {
            this.addStateButton = button;
        }

        /// <summary>
        /// Command handlers are attached before the context menu is built, so its items refer to
        /// commands that already have handlers; the add-state button is then created and its click
        /// wired to OnAddStateButtonClick.
        /// </summary>
        public uAM()
        {
            AttachCommandHandlers();
            CreateContextMenu();
            QTV(true);
            VZV(true);
            gZ7(TreeNodeFit.Wrap);
            DTb(false);
            ReadOnly = false;
            BTM(0.0);
            SetAddStateButton(new aWF.aW1(c77.add, DfF.nf1.i2JE(fraD.xraI.qESJ(83352)), 5.0));
            ljbP().eYmH(OnAddStateButtonClick);
        }

        /// <summary>
        /// On the first resize only, every item in IPd gets oFml called once; later resizes go
        /// straight to the base.
        /// </summary>
        protected override void OnResize(X7Z e)
        {
            if (this.firstResize)
            {
                IPd.ForEach(d => d.oFml());
                this.firstResize = false;
            }
            base.OnResize(e);
        }

        private void ResetAddStateButton(object sender, EventArgs e) => this.ljbP().WYUT(false, false);

        /// <summary>
        /// Draws an 11 by 11 icon at (17, 7) and the label beside it in a rectangle offset from
        /// those bounds. The icon and text use the disabled text color while the button is not
        /// enabled, and both switch to the link mouse-over color when the enabled button is
        /// hovered. Which label string is used depends on whether oTT() is zero or less.
        /// </summary>
        private void PaintAddStateButton(object sender, v7P e)
        {
            FrbA g = e.OqSN();
            prxs bounds = new(17.0, 7.0, 11.0, 11.0);
            WrKo iconColor = this.ljbP().yYLP() ? TOf.Uqam().CanvasEmphasisColor : TOf.Uqam().DisabledTextColor;
            WrKo textColor = this.ljbP().yYLP() ? TOf.Uqam().PrimaryTextColor : TOf.Uqam().DisabledTextColor;
            if (this.ljbP().FYQh() && this.ljbP().yYLP())
            {
                WrKo linkMouseoverColor = TOf.Uqam().LinkMouseoverColor;
                textColor = linkMouseoverColor;
                iconColor = linkMouseoverColor;
            }
            string text = this.oTT() <= 0 ? DfF.nf1.i2JE(fraD.xraI.qESJ(83388)) : DfF.nf1.i2JE(fraD.xraI.qESJ(83352));
            g.FFQe(text, B7o.O78.cq50().EqHg().gnWw(), textColor.mnQn(), bounds + new prxs(17.0, -3.0, 200.0, 10.0));
            TOf.NqMd(g, bounds, iconColor.cnQc(1.0), NrVy.prKz.Enpm());
        }

        /// <summary>
        /// Only layers, tables, menus and tree nodes that are a tree root take part in state edits;
        /// all other selected widgets are filtered out here.
        /// </summary>
        public IEnumerable<sR1> XjbM() => this.selectedWidgets.n2EQ(obj => obj is Layer || obj is Table || obj is MenuObject || (obj is TreeNodeObject treeNode && treeNode.IsTreeRoot));

        /// <summary>
        /// Nothing happens while this control is disabled. The state menu is created once and
        /// reused, and a click is ignored while it is already showing or while jYlD is false.
        /// </summary>
        private void OnAddStateButtonClick(object sender, H55 e)
        {
            if (!this.yYLP())
                return;
            if (this.stateMenu == null)
            {
                List<string> stringList = new List<string>();
                this.stateMenu = new YWN(this.ljbP(), stringList, null);
                this.stateMenu.yY3k(OnStateMenuItemClicked);
            }
            if (this.stateMenu.Visible || !this.stateMenu.jYlD())
                return;
            // Items are rebuilt only when F2en holds for availableStates; otherwise the menu keeps
            // the items from its last showing. A state is offered only if n6e2 returns a negative
            // value for every target widget.
            if (this.availableStates.F2en())
            {
                List<string> stringList = new List<string>();
                foreach (IxStyleState key in this.availableStates)
                {
                    string str = uAM.ejb0[key];
                    if (this.XjbM().All(o => this.addStateButton.n6e2(key, o) < 0))
                        stringList.Add(str);
                }
                this.stateMenu.HY3R(stringList);
            }
            // The menu is as wide as this control and shifted 16 units left of the button.
            this.stateMenu.lY3S(this.Width);
            this.stateMenu.RYRn(new srxh(-16.0, 0.0));
            this.stateMenu.Show();
        }

        private void OnStateMenuItemClicked(object sender, X7m e)
        {
            IxStyleState state = uAM.ejb0.u21w(e.Text);
            this.AddState(state);
        }

        /// <summary>
        /// Targets are the filtered selection for which n6e2 returns a negative value for this
        /// state; with none left nothing is edited. The edit object is built over the targets
        /// before h7fq applies a new style to each widget under the state, and it is then
        /// submitted.
        /// </summary>
        private void AddState(IxStyleState state)
        {
            List<sR1> targets = this.XjbM().G2Em(w => this.addStateButton.n6e2(state, w) < 0).c2ed();
            if (!targets.F2en())
                return;
            (sR1, IxStyleState) firstWidget = (null, state);
            uc7.mc5 edit = new uc7.mc5(targets, false, null);
            foreach (sR1 widget in targets)
            {
                // The first target that is not a Layer is remembered for finding the new state
                // node afterwards; if every target is a Layer it stays null and no node is
                // expanded.
                if (firstWidget.Item1 == null && !(widget is Layer))
                    firstWidget.Item1 = widget;
                rrra styleEdit = new(widget.TngZ(), state.ToString(), false);
                NTg.STS.h7fq(widget, state, styleEdit);
            }
            ((Frkt) Client.KF3R().TriggerIxStyleEdit.Info).wcor(edit, true);
            // The node for the new state is selected and, if it exists, BFwM is called on it; wfB
            // runs last.
            CkD stateNode = this.Qjbo(firstWidget.Item1, firstWidget.Item2);
            this.jZY(stateNode);
            if (stateNode != null)
                stateNode.BFwM(true, true);
            this.wfB();
        }

        public ukq XFwo()
        {
            return nodeStateStore;
        }

        /// <summary>
        /// The add-state button stays visible only when at least one available state passes the
        /// same every-target check that OnAddStateButtonClick uses for listing it.
        /// </summary>
        public void RjbF()
        {
            bool visible = false;
            if (this.availableStates.F2en())
            {
                foreach (IxStyleState ixStyleState in this.availableStates)
                {
                    IxStyleState ixstyle = ixStyleState;
                    _ = uAM.ejb0[ixstyle];
                    if (this.XjbM().All(o => this.addStateButton.n6e2(ixstyle, o) < 0))
                        visible = true;
                }
            }
            this.ljbP().Visible = visible;
        }

        /// <summary>
        /// Example: selecting a Textbox and a Checkbox adds both of their state lists from TjbN,
        /// while a widget whose type is not in TjbN adds nothing. After the button visibility is
        /// updated and nodeStateStore is cleared, widgets are grouped by GetTypeOrder, groups with
        /// a negative key are dropped, and dFdO is called.
        /// </summary>
        public void RjbS(IEnumerable<sR1> widgets)
        {
            this.selectedWidgets = ((widgets != null ? widgets.c2ed<sR1>() : (List<sR1>)null) ?? new List<sR1>());
            this.availableStates.Clear();
            foreach (string typeName in this.selectedWidgets.Select(w => w.ActualTypeName))
            {
                IEnumerable<IxStyleState> ixStyleStates;
                if (uAM.TjbN.TryGetValue(typeName, out ixStyleStates))
                    this.availableStates.Add(ixStyleStates);
            }
            this.RjbF();
            this.XFwo().C7nK();
            this.widgetGroups = this.selectedWidgets.v2er(w => GetTypeOrder(w.ActualTypeName)).G2Em(g => g.Key >= 0 && jHD.Count(g.Group) >= 0).c2ed();
            this.dFdO();
        }

        /// <summary>
        /// tfz runs first, and with no widget groups (as g21B reports) the tree is left as tfz
        /// leaves it.
        /// </summary>
        protected override void MFd0()
        {
            this.tfz();
            if (this.widgetGroups.g21B())
                return;
            foreach (GGQ<int, sR1> ggq in this.widgetGroups)
            {
                // A group node is added only when its first state node is about to be added, so a
                // group where no widget qualifies for any state never shows up.
                QkL group = new(ggq.Group, false);
                bool flag = false;
                foreach (IxStyleState state in GetStatesForGroup(ggq.Key))
                {
                    IxStyleState s = state;
                    // A state node is created for a state when at least one widget in the group
                    // gets a negative result from n6e2; i2e2 picks that widget.
                    sR1 sr1 = group.Widgets.i2e2(w => this.addStateButton.n6e2(s, w) < 0);
                    if (sr1 != null)
                    {
                        if (!flag)
                        {
                            this.lT7(group);
                            flag = true;
                        }
                        // The Guid combines the chosen widget's Guid with the state's index in
                        // pT3.m7wa.Keys, so the same widget and state give the same Guid on each
                        // rebuild and stored node state carries over.
                        Guid guid = IxAction.ModifyGuidByIndex(sr1.vngU(), pT3.m7wa.Keys.O21y(s));
                        CkD stateNode = new CkD(s, ggq.Group, guid);
                        stateNode.sFmv(group);
                        this.lT7(stateNode);
                    }
                }
            }
            // Stored entries whose Guid no longer matches a node are removed; the Guids are copied
            // into a list first because s7nU changes the store inside the loop.
            foreach (Guid guid in this.XFwo().B7nZ().c2ed())
            {
                if (this.DfY(guid) == null)
                    this.XFwo().s7nU(guid, false, false);
            }
        }

        public void ijb5(bool enabled = true) => this.XFwo().r7no<uAM>(this, enabled);

        /// <summary>
        /// True when the base reports true; otherwise the answer comes from Client.s3J().
        /// </summary>
        public override bool VFdv() => !base.VFdv() ? Client.s3J() : true;

        /// <summary>
        /// Delete, Backspace and Enter are marked handled only if the matching action succeeds and
        /// VFdv is false. Escape on a state node for which HFdY holds calls dFwe or D7YW depending
        /// on v7Yw. The cut, copy and paste shortcuts are compared after the switch, and the base
        /// handler always runs last.
        /// </summary>
        protected internal override void YFvo(y7K e)
        {
            switch (e.sqFb())
            {
                case AxKeys.Back:
                case AxKeys.Delete:
                    e.CqFz(!this.VFdv() && this.DeleteSelectedStates());
                    break;
                case AxKeys.Enter:
                    e.CqFz(!this.VFdv() && this.EditSelectedState());
                    break;
                case AxKeys.Escape:
                    if (!this.VFdv() && this.fZq() is CkD stateNode && stateNode.HFdY())
                    {
                        if (stateNode.v7Yw())
                            stateNode.dFwe();
                        else
                            stateNode.D7YW();
                        e.CqFz(true);
                    }
                    break;
            }
            if (!this.VFdv())
            {
                if (e.sqFb() == Client.KF3R().Cut.Shortcut)
                {
                    this.TjbJ();
                    e.CqFz(true);
                }
                else if (e.sqFb() == Client.KF3R().Copy.Shortcut)
                    e.CqFz(this.Rjbk());
                else if (e.sqFb() == Client.KF3R().Paste.Shortcut)
                    e.CqFz(this.yjbA());
            }
            base.YFvo(e);
        }

        /// <summary>
        /// Needs wFjP and a focused node. With more than one selected node, the editor opens for
        /// the focused node's state, the first state of a focused group, or Normal. A single state
        /// node only has BFwM toggled, and a single group opens the editor for its first state.
        /// </summary>
        private bool EditSelectedState()
        {
            if (!this.wFjP() || this.fZq() == null)
                return false;
            if (jHD.Count(this.bZc()) > 1)
            {
                IxStyleState state = IxStyleState.Normal;
                if (this.fZq() is CkD selectedState)
                    state = selectedState.r7cH;
                else if (this.fZq() is QkL selectedGroup && selectedGroup.x7cC().F2en())
                    state = selectedGroup.x7cC().First();
                NTf.U7wD(Client.Editor, state, this.selectedWidgets);
                return true;
            }
            if (this.fZq() is CkD stateNode)
            {
                stateNode.BFwM(!stateNode.HFdY(), false);
                return true;
            }
            if (this.fZq() is QkL groupNode)
                NTf.U7wD(Client.Editor, groupNode.x7cC().First(), this.selectedWidgets);
            return true;
        }

        /// <summary>
        /// Cut is a copy through Rjbk followed by deleting the selected states.
        /// </summary>
        public void TjbJ()
        {
            this.Rjbk();
            this.DeleteSelectedStates();
        }

        /// <summary>
        /// If the focused node is a state node, every selected state node is removed in one edit
        /// built over the focused node's widgets. If it is a group, each selected group loses all
        /// of its state nodes, and the combined edit is submitted only when SFsd holds for it.
        /// </summary>
        private bool DeleteSelectedStates()
        {
            if (!this.wFjP() || !this.bZc().L2ec())
                return false;
            if (this.fZq() is CkD stateNode)
            {
                EditBase edit = this.wjbd(stateNode.Widgets, this.bZc().S2Eh<CkD>().T2ep());
                ((Frkt) Client.KF3R().TriggerIxStyleEdit.Info).wcor(edit, true);
                return true;
            }
            if (!(this.fZq() is QkL))
                return false;
            yLB.CompositeEdit edits = new yLB.CompositeEdit(Array.Empty<EditBase>());
            foreach (QkL group in this.bZc().S2Eh<QkL>())
                edits.Add(this.wjbd(group.Widgets, this.AT6(group).S2Eh<CkD>().T2ep()));
            if (!edits.SFsd())
                return false;
            ((Frkt) Client.KF3R().TriggerIxStyleEdit.Info).wcor(edits, true);
            return true;
        }

        /// <summary>
        /// Returns true without doing anything when wFjP is false, and false when nothing is
        /// selected or cgfW gives no rrra. Styles for which pnYI or DnYg holds are left out of the
        /// pasted set.
        /// </summary>
        public bool yjbA()
        {
            if (!this.wFjP())
                return true;
            if (!this.bZc().L2ec())
                return false;
            rrra edit = (rrra) ytZ.TtB.cgfW(Client.MF3x(), fraD.xraI.qESJ(83492), this.selectedWidgets.First().TngZ());
            if (edit == null)
                return false;
            this.tjb6(edit);
            StateStyleCollection styles = edit.XnIH().Value;
            IEnumerable<rrra> pastedStyles = styles.G2Em(s => !sryw.pnYI(s) && !sryw.DnYg(s));
            int num = jHD.Count(pastedStyles);
            yLB.CompositeEdit edits = new yLB.CompositeEdit(Array.Empty<EditBase>());
            // A single pasted style is applied only when every selected node is a state node, each
            // node's widgets receiving it under that node's state; if any group is selected,
            // nothing is pasted.
            if (num == 1 && this.bZc().All(node => node is CkD))
            {
                rrra s = pastedStyles.First();
                foreach (CkD ckD in this.bZc())
                {
                    uc7.mc5 widgetEdit = new(ckD.Widgets, false, null);
                    foreach (sR1 widget in ckD.Widgets)
                        NTg.STS.h7fq(widget, ckD.r7cH, s);
                    edits.Add(widgetEdit);
                }
            }
            // With several pasted styles, each selected node, or for a state node its parent
            // group, has the edit applied to each of its widgets through that widget's style
            // chain; widgets for which GetEdit returns nothing are skipped.
            if (num > 1)
            {
                foreach (jVJ.OVo ovo in this.bZc())
                {
                    CkD stateNode = ovo as CkD;
                    QkL group = stateNode == null ? (QkL)ovo : stateNode.S7co();
                    foreach (sR1 widget in group.Widgets)
                    {
                        List<PropertyValue> edit1 = edit.GetEdit<rrra>(widget.GetStyleChain());
                        if (edit1.F2en())
                            edits.Add(uc7.mc5.FqGk(widget, edit1));
                    }
                }
            }
            if (edits.SFsd())
                ((Frkt) Client.KF3R().TriggerIxStyleEdit.Info).wcor(edits, true);
            return true;
        }

        /// <summary>
        /// Items passing aFwY are drawn before the base paint, and only while this control is
        /// hovered; items passing cFwv are drawn after it, and only when JZ1() is not empty. The
        /// first set is collected into a list before any of them is drawn.
        /// </summary>
        public override void OnPaint(v7P e)
        {
            FrbA c = e.OqSN();
            List<Mki<uAM>> mkiList = new List<Mki<uAM>>();
            foreach (Mki<uAM> current in this.IPd.S2Eh<Mki<uAM>>())
            {
                if (this.FYQh() && current.a7ci().aFwY())
                    mkiList.Add(current);
            }
            foreach (Mki<uAM> mki in mkiList)
                mki.m7c1(c, true);
            base.OnPaint(e);
            bool flag = this.JZ1().L2ec();
            foreach (Mki<uAM> current in this.IPd.S2Eh<Mki<uAM>>())
            {
                if (flag && current.a7ci().cFwv())
                    current.m7c1(c, false);
            }
        }

        /// <summary>
        /// hfC(node, -1) is applied to every selected node and to all of its descendants.
        /// </summary>
        protected override void KFr5()
        {
            foreach (jVJ.OVo organizedObject in this.bZc())
                this.ResetNodeRecursive(organizedObject);
        }

        private void ResetNodeRecursive(jVJ.OVo node)
        {
            this.hfC(node, -1);
            foreach (jVJ.OVo child in node.GetChildren())
                this.ResetNodeRecursive(child);
        }

        /// <summary>
        /// When sZp is false, the selection is cleared if there is no host, or if the control
        /// owning the focused node is neither the host nor passes the host's PYU3 check.
        /// </summary>
        public override void cFNk(EventArgs e)
        {
            if (!this.sZp())
            {
                kwG host = this.Host?.EYZp();
                OwnedItem selectedControl = this.ufq(this.fZq());
                if (host == null || (!ReferenceEquals(host, selectedControl) && !host.PYU3(selectedControl)))
                    this.jZY(null);
            }
            base.cFNk(e);
        }

        /// <summary>
        /// Left empty, so none of the base implementation runs for this control.
        /// </summary>
        protected override void jFdp(FrbA g)
        {
        }

        private void CreateContextMenu()
        {
            mrka menu = new mrka(null);
            // Holds edit and delete items, then the shared hrkq.ycLs entry, then cut, copy and
            // paste, each bound to the same command that AttachCommandHandlers wires.
            menu.dcLr(new hrkq[] { new hrkq(cPi.Kcpz(), DfF.nf1.i2JE(fraD.xraI.qESJ(83564)), null), new hrkq(cPi.ycvR(), DfF.nf1.i2JE(fraD.xraI.qESJ(37436)), c77.mqfy()), hrkq.ycLs, new hrkq(cPi.fcvK(), DfF.nf1.i2JE(fraD.xraI.qESJ(20972)), c77.cut_16), new hrkq(cPi.fcvh(), DfF.nf1.i2JE(fraD.xraI.qESJ(20982)), c77.copy_16), new hrkq(cPi.CcvT(), DfF.nf1.i2JE(fraD.xraI.qESJ(20994)), c77.paste_16) });
            this.contextMenu = menu;
        }

        private void AttachCommandHandlers()
        {
            cPi.fcvh().pchS(OnCopyCommand);
            cPi.fcvK().pchS(OnCutCommand);
            cPi.CcvT().pchS(OnPasteCommand);
            cPi.Kcpz().pchS(OnEditCommand);
            cPi.ycvR().pchS(OnDeleteCommand);
        }

        private void OnDeleteCommand(object sender, EventArgs e) => this.DeleteSelectedStates();

        private void OnEditCommand(object sender, EventArgs e) => this.EditSelectedState();

        private void OnPasteCommand(object sender, EventArgs e) => this.yjbA();

        private void OnCutCommand(object sender, EventArgs e) => this.TjbJ();

        private void OnCopyCommand(object sender, EventArgs e) => this.Rjbk();

        /// <summary>
        /// Before the shared menu is returned, cut, paste, edit and delete are enabled according to
        /// wFjP; copy keeps whatever enabled state it already had, and the node argument is not
        /// used.
        /// </summary>
        public override mrka HFdh(jVJ.OVo node)
        {
            cPi.fcvK().fchP(this.wFjP());
            cPi.CcvT().fchP(this.wFjP());
            cPi.Kcpz().fchP(this.wFjP());
            cPi.ycvR().fchP(this.wFjP());
            return this.contextMenu;
        }

        /// <summary>
        /// Returns null when no group node among YTh() contains the widget, or when that group has
        /// no state node for the state.
        /// </summary>
        public CkD Qjbo(sR1 widget, IxStyleState state)
        {
            QkL group = this.YTh().S2Eh<QkL>().i2e2(n => n.Widgets.Contains(widget));
            if (group == null)
                return null;
            return group.GetChildren().S2Eh<CkD>().i2e2(child => child.r7cH == state);
        }

        /// <summary>
        /// Names missing from typeOrder give -1, and RjbS drops groups with that key.
        /// </summary>
        private static int GetTypeOrder(object typeName)
        {
            int num;
            return uAM.typeOrder.TryGetValue((string) typeName, out num) ? num : -1;
        }

        /// <summary>
        /// Looks up the type name whose order equals the key, then its state list in TjbN; the
        /// Dictionary indexer throws if that name is not in TjbN.
        /// </summary>
        private static IEnumerable<IxStyleState> GetStatesForGroup(int groupKey) => TjbN[typeOrder.First(order => order.Value == groupKey).Key];

        /// <summary>
        /// Yields lazily in a fixed order whatever the flag order: for example, RolloverStyle
        /// together with ErrorStyle gives MouseOver and then Error; with no matching flag nothing
        /// is yielded.
        /// </summary>
        public static IEnumerable<IxStyleState> vjbT(WidgetSpecificProps prop)
        {
            if ((prop & WidgetSpecificProps.RolloverStyle) == WidgetSpecificProps.RolloverStyle)
                yield return IxStyleState.MouseOver;
            if ((prop & WidgetSpecificProps.MouseDownStyle) == WidgetSpecificProps.MouseDownStyle)
                yield return IxStyleState.MouseDown;
            if ((prop & WidgetSpecificProps.SelectedStyle) == WidgetSpecificProps.SelectedStyle)
                yield return IxStyleState.Selected;
            if ((prop & WidgetSpecificProps.DisabledStyle) == WidgetSpecificProps.DisabledStyle)
                yield return IxStyleState.Disabled;
            if ((prop & WidgetSpecificProps.ErrorStyle) == WidgetSpecificProps.ErrorStyle)
                yield return IxStyleState.Error;
        }

        /// <summary>
        /// The target must be castable to TR5; its display name is lower-cased with the current
        /// culture and placed into the format string for the state.
        /// </summary>
        public static string KjbZ(IxStyleState state, object target)
        {
            string displayName = IxEvent.GetObjectDisplayName((TR5)target).ToLower();
            return DfF.nf1.K2JI(stateDescriptionFormats[state], new object[] { displayName });
        }
    }
}
