/*
 * Presents an interaction set as an outline tree of events, their cases, their actions and
 * per-action info rows, and turns user commands into edits of that set. Almost every change
 * follows one path: copy the set through yLKM or qLKq, alter the copy, then commit it through
 * CLKL, which wraps a change object from Lg9s in PerformEdit; OnEditFinished then notifies the
 * set's owner. A nested drop-down picker lists action names. og90, Gg9W and ELK9 store an
 * insertion target in it and open it, and OnActionPicked hands the chosen name to Yg9S, which
 * places the new action through kg9u. Restricted mode (forced, or whenever a diagram is set)
 * blocks selecting and deleting event rows and disables edit, show/hide and cut for them. The
 * Document setter keeps an owner-changed subscription on the current set's owner and reloads from
 * that owner.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace Dg9N
{
    /// <summary>
    /// Tree control that overrides OutlineTreeControl's menus, node models, deletion, key handling,
    /// row stepping and painting for interaction sets, and owns one KVOo picker (NgHn) used to
    /// insert actions.
    /// </summary>
    public class Dg9g : orZX.OutlineTreeControl, ng9r.Gg9x
    {
        /// <summary>
        /// Action-name picker drawn over the tree. Its first list item is a non-selectable host
        /// holding the add-conditions button; bVOZ tracks whether that host is shown, and MVOS
        /// records a click on the button so ShowCaseEditor can reopen the picker once the case
        /// editor closes.
        /// </summary>
        public class KVOo : COxV.cOxc
        {
            /// <summary>
            /// Describes where the next picked action goes; GetTargetNode and kg9u read it, and
            /// Yg9S reads RVtB.
            /// </summary>
            public struct jVt9
            {
                /// <summary>
                /// When true, inserting on a case row uses the case node's YRr() as index,
                /// otherwise index 0. Both factories below set it true, so only a
                /// default-constructed value leaves it false.
                /// </summary>
                public bool oVtj;

                /// <summary>
                /// Row index of the target row passed to eZb. GetTargetNode only uses its IV7D
                /// fallback over the tree's event children when this is negative.
                /// </summary>
                public int OVtb;

                /// <summary>
                /// True only for targets built from a grid row by QVtT; TVtH sets it false.
                /// </summary>
                public bool dVti;

                /// <summary>
                /// When true, Yg9S skips LLPS() and passes a null info to KLKF, which then picks
                /// the action row's child through WV7Y instead of matching an info id.
                /// </summary>
                public bool RVtB;

                /// <summary>
                /// Target from a tree row index; Gg9W and ELK9 pass JZH of the node as index and
                /// leave RVtB false.
                /// </summary>
                public static KVOo.jVt9 TVtH(int index, bool skipDefaultInfo = false)
                {
                    return new KVOo.jVt9() { OVtb = index, dVti = false, oVtj = true, RVtB = skipDefaultInfo };
                }

                /// <summary>
                /// Target from a grid row, using its lggu() value as row index.
                /// </summary>
                public static KVOo.jVt9 QVtT(mggS.yggZ row)
                {
                    return new KVOo.jVt9() { oVtj = true, OVtb = row.lggu(), dVti = true };
                }
            }

            /// <summary>
            /// Decides which of two LVOk entries WVO0 selects; the Document setter sets it by
            /// comparing the bound set's type name.
            /// </summary>
            private bool extended;

            /// <summary>
            /// True between QVOQ and qVOf. Gg9X hides the button host again right after opening
            /// when this is still false, so the button only appears when QVOQ ran first.
            /// </summary>
            public bool bVOZ;

            /// <summary>
            /// Set by a click on the add-conditions button and cleared by ShowCaseEditor once it
            /// has reopened the picker.
            /// </summary>
            public bool MVOS;

            /// <summary>
            /// Button shown inside buttonHost; its click runs OnAddConditionsClicked.
            /// </summary>
            private oOIL.zOIq addConditionsButton;

            /// <summary>
            /// Button handed in by the last QVOQ call; OnAddConditionsClicked calls POLP on it
            /// after closing the picker.
            /// </summary>
            private oOIL.zOIq targetButton;

            /// <summary>
            /// Layout host inserted at position 0 of ItemList to carry addConditionsButton.
            /// </summary>
            private vUEa.oUEl buttonHost;

            /// <summary>
            /// Insertion target for the next picked action. It is written before each opening and
            /// read by OnActionPicked and ShowCaseEditor.
            /// </summary>
            public KVOo.jVt9 fVOa;

            /// <summary>
            /// Item texts of the picker, built once by the static constructor and shared by every
            /// instance.
            /// </summary>
            public static readonly List<string> LVOk;

            public bool vVOe()
            {
                return this.extended;
            }

            /// <summary>
            /// Returns early when the value is unchanged, so the current pick is not reset
            /// needlessly. Each branch passes PONF the result of gVkc for an entry equal to a
            /// localized key; both keys compared against also appear as entries of LVOk.
            /// </summary>
            public void WVO0(bool value)
            {
                if (this.extended == value)
                {
                    return;
                }

                this.extended = value;
                if (this.extended)
                {
                    this.PONF(eVaz.mVap.gVkc<string>(LVOk, s => s == IxConstants.Localize(lLQ0.ELQe.ULf1(59156))));
                    return;
                }

                this.PONF(eVaz.mVap.gVkc<string>(LVOk, s => s == IxConstants.Localize(lLQ0.ELQe.ULf1(61054))));
            }

            /// <summary>
            /// Shows the button host and stores which button OnAddConditionsClicked forwards to;
            /// all three assignments run inside the VOFf(true) scope.
            /// </summary>
            public void QVOQ(oOIL.zOIq button)
            {
                using (this.VOFf(true))
                {
                    this.bVOZ = true;
                    this.buttonHost.Visible = true;
                    this.targetButton = button;
                }
            }

            /// <summary>
            /// Undoes QVOQ inside the same VOFf(true) scope: the host reached through vO9I() is
            /// hidden and bVOZ cleared, so a later Gg9X no longer keeps the button.
            /// </summary>
            public void qVOf()
            {
                using (this.VOFf(true))
                {
                    this.buttonHost.vO9I().Visible = false;
                    this.bVOZ = false;
                }
            }

            /// <summary>
            /// Configures the picker, builds the hidden button host at list position 0, and hooks
            /// the button click and the close event.
            /// </summary>
            public KVOo()
            {
                dLvA.DLvO.MTTr();
                // Add-conditions button in micro size with panel context; its text comes from
                // UIVh.
                this.addConditionsButton = new oOIL.zOIq(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211334)), ControlSize.Micro, true, true, ControlContext.Panel);
                this.VONO(true);
                this.BOgM(true);
                this.ROgD(true);
                this.AutoSizeDropDownWidth = true;
                this.gOgH(false);
                this.mOg6(50);
                this.nOxT(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79512)));
                // Starts on the same entry WVO0 selects when extended is false, matching that
                // field's default.
                this.PONF(eVaz.mVap.gVkc<string>(LVOk, s => s == IxConstants.Localize(lLQ0.ELQe.ULf1(61054))));
                this.pOxY(true);
                this.LOxb(true);
                // Host aligned to the far side horizontally and filling vertically; it stays
                // hidden until QVOQ shows it.
                vUEa.oUEl host = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BAW8.BoundingBox))
                {
                    VerticalAlignment = LayoutAlignment.Fit,
                    HorizontalAlignment = LayoutAlignment.Far,
                    Content = this.addConditionsButton,
                    Visible = false
                };
                host.KO99(new BAW8.BoundingBox(0.0, 0.0, 5.0, 0.0));
                this.buttonHost = host;
                // Attaches the AddConditions callout to the button with the given offsets; the
                // created object is not stored.
                new kUe9.QUes(this.addConditionsButton, kUe9.QUes.CalloutId.AddConditions, new global::Quaratia.Geometry.Vector2D(-25.0, 0.0), new global::Quaratia.Geometry.Vector2D(-kUe9.QUes.AUev, 10.0), tAU.EA1.HAL());
                // Marks the host non-selectable so keyboard or mouse picking skips it like a
                // header rather than an action name.
                global::Prototype.Library.Core.ControlExtensions.SetValue<bool>(this.buttonHost, Quaratia.Components.ComboBox.IsSelectableProperty, false);
                // Position 0 puts the host ahead of every LVOk item.
                this.ItemList.aUD9(0, this.buttonHost);
                this.addConditionsButton.GOLJ(new EventHandler<b14t.c14w>(this.OnAddConditionsClicked));
                this.KONz(new EventHandler(this.OnClosed));
            }

            /// <summary>
            /// Sets MVOS before closing via XOrs, so ShowCaseEditor can tell that the case editor
            /// was reached from the picker, then triggers the stored target button with POLP.
            /// </summary>
            private void OnAddConditionsClicked(object sender, b14t.c14w e)
            {
                this.MVOS = true;
                this.XOrs();
                this.targetButton.POLP();
            }

            /// <summary>
            /// Closing the drop-down hides the whole picker and its button host, so the next Gg9X
            /// starts from a hidden, button-less state.
            /// </summary>
            private void OnClosed(object sender, EventArgs e)
            {
                this.Visible = false;
                this.qVOf();
            }

            /// <summary>
            /// Four entries join the ULf1(53624) text with a UIVh text instead of going through
            /// Localize; the rest are localized keys. OnActionPicked runs the chosen text back
            /// through Unlocalize before creating an action from it.
            /// </summary>
            static KVOo()
            {
                dLvA.DLvO.MTTr();

                LVOk = new List<string>
                {
                    lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211366)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(57424)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(57774)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(57848)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59078)),
                    lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211394)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(4638)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(58074)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(1640)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59012)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(1534)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(1564)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(58842)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59224)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(4708)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(4778)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(4852)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(58554)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(4928)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59468)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59550)),
                    lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211426)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60558)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60642)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60372)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60460)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60736)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60820)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60006)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59792)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59894)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60184)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60090)),
                    lLQ0.ELQe.ULf1(53624) + AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(211462)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(59156)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(58794)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(2280)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(60994)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(61126)),
                    IxConstants.Localize(lLQ0.ELQe.ULf1(61054))
                };
            }
        }

        /// <summary>
        /// Handlers added with MgHb and removed with DgHi; held in a SimpleWeakEvent.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent changeHandlers;

        /// <summary>
        /// A non-null diagram turns on restricted mode in ag9R, makes Jg9G return a scope, and is
        /// the diagram handed to Ug9q and ShowCaseEditor.
        /// </summary>
        private SIDp.xID2 diagram;

        /// <summary>
        /// Turns on restricted mode even without a diagram; see ag9R.
        /// </summary>
        private bool forceRestricted;

        private bool secondaryMode;

        internal readonly string wgHw;

        internal readonly global::Geometry.Size2D MgHt;

        private lMoT.MMoH eventMenu;

        private lMoT.MMoH caseMenu;

        private lMoT.MMoH actionMenu;

        private lMoT.MMoH actionInfoMenu;

        /// <summary>
        /// While true, the Document setter skips its yL6U call on the old owner; toggled through
        /// the scope from Wg9M.
        /// </summary>
        private bool suppressReload;

        /// <summary>
        /// Non-null only while the Ug9q dialog is open; a second Ug9q call in that time returns at
        /// once.
        /// </summary>
        public gNk7.PNkk NgHf;

        /// <summary>
        /// Node-group state returned by vLKy and updated by Eg9c and Hg9n.
        /// </summary>
        private readonly DgjC.FgjD nodeGroups;

        /// <summary>
        /// The single action picker, created hidden in the constructor and reused for every
        /// insertion.
        /// </summary>
        protected readonly Dg9g.KVOo NgHn;

        public void MgHb(EventHandler handler)
        {
            this.changeHandlers.Add(handler, true);
        }

        public void DgHi(EventHandler handler)
        {
            this.changeHandlers.Remove(handler);
        }

        public SIDp.xID2 xg97()
        {
            return this.diagram;
        }

        public void Yg9D(SIDp.xID2 value)
        {
            this.diagram = value;
        }

        /// <summary>
        /// Restricted when forceRestricted is set or a diagram is attached; either alone is enough.
        /// </summary>
        public bool ag9R()
        {
            return this.forceRestricted || this.xg97() != null;
        }

        public void eg96(bool value)
        {
            this.forceRestricted = value;
        }

        public bool Bg95()
        {
            return this.secondaryMode;
        }

        public void Jg94(bool value)
        {
            this.secondaryMode = value;
        }

        /// <summary>
        /// Reports the restricted state from ag9R as the base control's HLWK value.
        /// </summary>
        public override bool HLWK()
        {
            return this.ag9R();
        }

        /// <summary>
        /// Never smaller than the control's own width: base 120 with Width 300.7 gives Max 300.7,
        /// truncated to 300.
        /// </summary>
        protected override int MLWl()
        {
            return (int) Math.Max(this.Width, (double)base.MLWl());
        }

        protected override void VLWa(int value)
        {
            base.VLWa(value);
        }

        /// <summary>
        /// Hooks commands and builds the four context menus before anything can call rLXT, installs
        /// the node filter, measures wgHw, and creates the hidden picker.
        /// </summary>
        public Dg9g()
        {
            dLvA.DLvO.MTTr();
            this.changeHandlers = new pIyO.SimpleWeakEvent();
            this.wgHw = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91510));
            this.nodeGroups = new DgjC.FgjD();
            this.HookCommands();
            this.BuildEventMenu();
            this.BuildCaseMenu();
            this.BuildActionMenu();
            this.BuildActionInfoMenu();
            // IsNodeShown becomes the filter that decides which nodes the tree shows.
            this.llL = this.IsNodeShown;
            this.GSJ(true);
            this.gug(true);
            this.ReadOnly = false;
            this.huJ(true);
            // Measures wgHw once with the font from TUYB() and a width limit of 10000.0.
            this.MgHt = XOFN.YOFg.bOFb(this.wgHw, B12G.C123.v128().TUYB(), 10000.0, true);
            this.NgHn = new KVOo()
            {
                Visible = false
            };
            // Picks from the drop-down go to OnActionPicked, which turns the chosen name into an
            // action.
            this.NgHn.nON7(new EventHandler<B148.r144>(this.OnActionPicked));
            this.vOFS(this.NgHn, true);
        }

        /// <summary>
        /// Passes this control and value to the node-group helper agjJ.
        /// </summary>
        public void Eg9c(bool value = true)
        {
            this.vLKy().agjJ<Dg9g>(this, value);
        }

        private void OnRefresh(object sender, EventArgs e)
        {
            this.aLXb();
        }

        /// <summary>
        /// Decides visibility per node from the event type at the top of its branch. A branch is
        /// hidden only when its event type satisfies UI9T, and only if some event in the set passes
        /// that test at all.
        /// </summary>
        private bool IsNodeShown(fD0.rDe node)
        {
            // If the AV7e check over the set's events with UI9T fails, every node is shown without
            // looking at the branch.
            if (!eVaz.mVap.AV7e<IxEvent>(this.HgH1().GyVx(), e => AI9M.TI9A.UI9T(e.EventType)))
            {
                return true;
            }

            IxEventType eventType;
            // With a hidden root node the first event of the set decides for every node, since the
            // branch top cannot be climbed to.
            if (this.RootNode != null && this.HideRootNode)
            {
                eventType = eVaz.mVap.First<IxEvent>(this.HgH1().GyVx()).EventType;
            }
            else
            {
                // Climbs parents until yLZt() is null to reach the branch's top-level node.
                fD0.rDe root = node;
                while (root.yLZt() != null)
                {
                    root = root.yLZt();
                }

                // Finds the event whose outline node id equals the top-level node's id.
                byyy.NyyI eventNode = eVaz.mVap.First<byyy.NyyI>(
                    eVaz.mVap.Select<IxEvent, byyy.NyyI>(this.HgH1().GyVx(), this.GetEventNode),
                    n => n.bORZ() == root.XLZw());
                eventType = ((IxEvent) this.HgH1().dy9E(eventNode)).EventType;
            }

            return !AI9M.TI9A.UI9T(eventType);
        }

        public override CommandContext CommandContext
        {
            get { return CommandContext.Interaction; }
        }

        /// <summary>
        /// Ties the copy, paste, cut, toggle-if-group and clear-condition commands to this
        /// control's handlers; the menus below reuse the same command objects.
        /// </summary>
        private void HookCommands()
        {
            this.yKE.iMCU().dMf6(new EventHandler(this.OnCopy));
            this.yKE.tMCA().dMf6(new EventHandler(this.OnPaste));
            this.yKE.dMCq().dMf6(new EventHandler(this.OnCut));
            this.yKE.WMCF().dMf6(new EventHandler(this.ToggleIfGroup));
            this.yKE.DMCV().dMf6(new EventHandler(this.ClearCondition));
        }

        /// <summary>
        /// Clears the description and condition of the only case of the selected event, as one edit
        /// on a copy of the set.
        /// </summary>
        private void ClearCondition(object sender, EventArgs e)
        {
            // Any selection other than an event row leaves the set unchanged.
            IxEvent ixEvent = this.HgH1().dy9E(this.SelectedOutlineNode) as IxEvent;
            if (ixEvent == null)
            {
                return;
            }

            // Zero or several cases also leave the set unchanged; only a single case is cleared.
            if (eVaz.mVap.Count(this.HgH1().zyVc(ixEvent)) != 1)
            {
                return;
            }

            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = this.yLKM(out ids);

            Guid eventId;
            // A null map means the copy kept the original ids; otherwise the event's id is
            // translated into the copy's id before lookup.
            if (ids == null)
            {
                eventId = ixEvent.bORZ();
            }
            else
            {
                eventId = ids[ixEvent.bORZ()];
            }

            // Edits the first case of the copied event, never the live set, so the change reaches
            // the document only through CLKL.
            IxCase ixCase = eVaz.mVap.First<IxCase>(((IxEvent) copy.oy9h(eventId)).K1IY());
            ixCase.Description = "";
            ixCase.Condition = null;
            this.CLKL(this.HgH1(), copy, ids, false);
        }

        /// <summary>
        /// Event menu: show/hide, clear condition, cut/copy/paste, edit. rLXT enables and hides
        /// these per selected node.
        /// </summary>
        private void BuildEventMenu()
        {
            lMoT.MMoH menu = new lMoT.MMoH(null);
            menu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(this.yKE.AMD8(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91566)), pU1q.HU1M.aUFP()),
                new global::Menus.MenuItem(this.yKE.DMCV(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91588)), null),
                global::Menus.MenuItem.YMQR,
                new global::Menus.MenuItem(this.yKE.dMCq(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20026)), pU1q.HU1M.cut_16),
                new global::Menus.MenuItem(this.yKE.iMCU(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20036)), pU1q.HU1M.copy_16),
                new global::Menus.MenuItem(this.yKE.tMCA(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20048)), pU1q.HU1M.paste_16),
                global::Menus.MenuItem.YMQR,
                new global::Menus.MenuItem(this.yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), pU1q.HU1M.lUFp())
            });
            this.SetEventMenu(menu);
        }

        /// <summary>
        /// Case menu: move up/down, edit, cut/copy/paste, toggle if-group.
        /// </summary>
        private void BuildCaseMenu()
        {
            lMoT.MMoH menu = new lMoT.MMoH(null);
            menu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(this.yKE.FMD7(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91624)), pU1q.HU1M.move_dynamic_panel_state_up),
                new global::Menus.MenuItem(this.yKE.iMDC(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91654)), pU1q.HU1M.move_dynamic_panel_state_down),
                new global::Menus.MenuItem(this.yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), pU1q.HU1M.lUFp()),
                global::Menus.MenuItem.YMQR,
                new global::Menus.MenuItem(this.yKE.dMCq(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20026)), pU1q.HU1M.cut_16),
                new global::Menus.MenuItem(this.yKE.iMCU(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20036)), pU1q.HU1M.copy_16),
                new global::Menus.MenuItem(this.yKE.tMCA(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20048)), pU1q.HU1M.paste_16),
                global::Menus.MenuItem.YMQR,
                new global::Menus.MenuItem(this.yKE.WMCF(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91688)), null)
            });
            this.SetCaseMenu(menu);
        }

        /// <summary>
        /// Action menu: move up/down, edit, cut/copy/paste; no toggle item.
        /// </summary>
        private void BuildActionMenu()
        {
            lMoT.MMoH menu = new lMoT.MMoH(null);
            menu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(this.yKE.FMD7(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91726)), pU1q.HU1M.move_dynamic_panel_state_up),
                new global::Menus.MenuItem(this.yKE.iMDC(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91760)), pU1q.HU1M.move_dynamic_panel_state_down),
                new global::Menus.MenuItem(this.yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(16578)), pU1q.HU1M.lUFp()),
                global::Menus.MenuItem.YMQR,
                new global::Menus.MenuItem(this.yKE.dMCq(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20026)), pU1q.HU1M.cut_16),
                new global::Menus.MenuItem(this.yKE.iMCU(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20036)), pU1q.HU1M.copy_16),
                new global::Menus.MenuItem(this.yKE.tMCA(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20048)), pU1q.HU1M.paste_16)
            });
            this.SetActionMenu(menu);
        }

        /// <summary>
        /// Menu for action-info rows with two items; rLXT returns it without touching command
        /// states.
        /// </summary>
        private void BuildActionInfoMenu()
        {
            lMoT.MMoH menu = new lMoT.MMoH(null);
            menu.AddItems(new global::Menus.MenuItem[]
            {
                new global::Menus.MenuItem(this.yKE.KMDa(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(91798)), null),
                new global::Menus.MenuItem(this.yKE.vMCN(), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(86402)), null)
            });
            this.SetActionInfoMenu(menu);
        }

        /// <summary>
        /// Picks the context menu by row type and first updates the shared command states; the
        /// order of checks matters because the event branch returns early.
        /// </summary>
        public override lMoT.MMoH rLXT(fD0.rDe a)
        {
            if (a is kgHz.pgHp)
            {
                return this.GetActionInfoMenu();
            }

            // Move commands are enabled from nLad() together with IndentInternal's result for that
            // direction, called with false.
            this.yKE.FMD7().oMvq(this.nLad() && this.IndentInternal(SZF.TZL.MoveNodesDirection.Up, false));
            this.yKE.iMDC().oMvq(this.nLad() && this.IndentInternal(SZF.TZL.MoveNodesDirection.Down, false));

            ygtk.ogta eventNode = a as ygtk.ogta;
            // Copy and cut are disabled only for an event row whose outline node fails yV7Q on its
            // children; every other row keeps them enabled.
            this.yKE.iMCU().oMvq(eventNode == null || eVaz.mVap.yV7Q<byyy.NyyI>(eventNode.NrZQ().Children));
            this.yKE.dMCq().oMvq(eventNode == null || eVaz.mVap.yV7Q<byyy.NyyI>(eventNode.NrZQ().Children));
            this.yKE.AMD8().oMvq(this.nLad());
            this.yKE.vMCN().oMvq(this.nLad());
            this.yKE.tMCA().oMvq(this.nLad());
            this.yKE.WMCF().oMvq(this.nLad());

            // Event rows tailor the menu: clear condition, edit, show/hide and cut each end up
            // hidden whenever they end up disabled.
            if (eventNode != null)
            {
                // Clear condition needs exactly one child row and that child must not be XLZD,
                // matching ClearCondition's single-case rule.
                this.yKE.DMCV().oMvq(eVaz.mVap.Count(eventNode.cC0()) == 1 && !eVaz.mVap.First<fD0.rDe>(eventNode.cC0()).XLZD());
                this.yKE.DMCV().Visible = this.yKE.DMCV().VMvM();

                HMfC.RMfD edit = this.yKE.vMCN();
                // The & keeps the state computed above and adds the restricted-mode check; this
                // pattern repeats for show/hide and cut.
                edit.oMvq(edit.VMvM() & !this.ag9R());
                this.yKE.vMCN().Visible = this.yKE.vMCN().VMvM();

                HMfC.RMfD showHide = this.yKE.AMD8();
                showHide.oMvq(showHide.VMvM() & !this.ag9R());
                this.yKE.AMD8().Visible = this.yKE.AMD8().VMvM();

                HMfC.RMfD cut = this.yKE.dMCq();
                cut.oMvq(cut.VMvM() & !this.ag9R());
                this.yKE.dMCq().Visible = this.yKE.dMCq().VMvM();

                return this.GetEventMenu();
            }

            // Case rows force the move, edit and toggle items visible every time the menu is
            // requested.
            if (a is fgtU.jgt1)
            {
                global::Menus.MenuItem moveUp = this.GetCaseMenu().PMoP(this.yKE.FMD7());
                global::Menus.MenuItem moveDown = this.GetCaseMenu().PMoP(this.yKE.iMDC());
                global::Menus.MenuItem edit = this.GetCaseMenu().PMoP(this.yKE.vMCN());
                global::Menus.MenuItem toggleGroup = this.GetCaseMenu().PMoP(this.yKE.WMCF());
                toggleGroup.Visible = true;
                edit.Visible = true;
                moveDown.Visible = true;
                moveUp.Visible = true;
                return this.GetCaseMenu();
            }

            if (a is sgwh.Bgwm)
            {
                return this.GetActionMenu();
            }

            // Any other row type gets no context menu.
            return null;
        }

        private lMoT.MMoH GetEventMenu()
        {
            return this.eventMenu;
        }

        private void SetEventMenu(lMoT.MMoH menu)
        {
            this.eventMenu = menu;
        }

        private lMoT.MMoH GetCaseMenu()
        {
            return this.caseMenu;
        }

        private void SetCaseMenu(lMoT.MMoH menu)
        {
            this.caseMenu = menu;
        }

        private lMoT.MMoH GetActionMenu()
        {
            return this.actionMenu;
        }

        private void SetActionMenu(lMoT.MMoH menu)
        {
            this.actionMenu = menu;
        }

        private lMoT.MMoH GetActionInfoMenu()
        {
            return this.actionInfoMenu;
        }

        private void SetActionInfoMenu(lMoT.MMoH menu)
        {
            this.actionInfoMenu = menu;
        }

        /// <summary>
        /// Maps each document item to its row model by runtime type; an outline node holding
        /// anything other than an event, case or action yields null.
        /// </summary>
        protected internal override DrZd.ErZt CreateNodeModel(byyy.NyyI a, SZF.TZL b)
        {
            object item = this.Document.dy9E(a);

            IxEvent ixEvent = item as IxEvent;
            if (ixEvent != null)
            {
                return new ygtk.ogta(ixEvent, b);
            }

            IxCase ixCase = item as IxCase;
            if (ixCase != null)
            {
                return new fgtU.jgt1(ixCase, b);
            }

            IxAction ixAction = item as IxAction;
            if (ixAction != null)
            {
                return new sgwh.Bgwm(ixAction, b);
            }

            return null;
        }

        /// <summary>
        /// Calls aZE(node, true) on every node FuT returns.
        /// </summary>
        protected override void yLWR()
        {
            foreach (fD0.rDe node in this.FuT())
            {
                this.aZE(node, true);
            }
        }

        /// <summary>
        /// Direct cast of Document; a Document of another type throws InvalidCastException here,
        /// while null passes through.
        /// </summary>
        public TycJ.pyc8 HgH1()
        {
            return (TycJ.pyc8) this.Document;
        }

        /// <summary>
        /// Null when no set is bound, so callers must check before subscribing.
        /// </summary>
        private BIpd.yIpt GetOwner()
        {
            if (this.HgH1() == null)
            {
                return null;
            }

            return this.HgH1().GyV4();
        }

        /// <summary>
        /// Returns the scope object that QVS4 builds from SetSuppressReload and the current
        /// suppressReload value; the Document setter reads that flag.
        /// </summary>
        public IDisposable Wg9M()
        {
            return YVS5.dVSP.QVS4(new bVak.tVal<bool>(this.SetSuppressReload), this.suppressReload);
        }

        /// <summary>
        /// Rebinds to a new interaction set. The owner-changed handler is removed before base.Document
        /// and added again afterwards, so that it is attached exactly once to the current owner.
        /// </summary>
        public override cy9b.uy9j Document
        {
            set
            {
                // All rebinding runs inside the Jg9G scope, which is null without a diagram.
                using (this.Jg9G())
                {
                    if (this.Document != null)
                    {
                        if (this.GetOwner() != null)
                        {
                            this.GetOwner().FL6L(new EventHandler(this.OnOwnerChanged));
                        }

                        // yL6U runs only when reloading is not suppressed, the new set is null or
                        // has a different owner, and the owner's QL6A() is the set being replaced.
                        if (!this.suppressReload && (value == null || this.GetOwner() != ((TycJ.pyc8) value).GyV4()))
                        {
                            if (this.GetOwner() != null && this.GetOwner().QL6A() == this.HgH1())
                            {
                                this.GetOwner().yL6U();
                            }
                        }
                    }

                    base.Document = value;
                    // The picker becomes extended when the new set's PFrl().TypeName equals
                    // ULf1(2338); a null set leaves it not extended.
                    this.NgHn.WVO0(this.HgH1() != null && this.HgH1().PFrl().TypeName == lLQ0.ELQe.ULf1(2338));

                    if (this.Document != null)
                    {
                        if (this.GetOwner() != null)
                        {
                            this.GetOwner().AL6q(new EventHandler(this.OnOwnerChanged));
                        }

                        // A newly bound set gets the client's current action durations on every
                        // action.
                        this.ApplyActionDurations(Quaratia.Client.ClientSettings.ActionDurations);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the PNkk dialog on a copy of the set and commits the copy only on OK.
        /// </summary>
        public void Ug9q()
        {
            if (this.NgHf != null)
            {
                return;
            }

            TycJ.pyc8 copy = this.qLKq();
            fD0.rDe selected = this.Sus();
            // Preselects the selected row's id, or Guid.Empty when nothing is selected.
            this.NgHf = new gNk7.PNkk(copy, this.Client, selected == null ? Guid.Empty : selected.XLZw(), this.xg97());

            using (this.Jg9G())
            {
                // bHJ(true) and bHJ(false) bracket the modal dialog.
                this.Client.bHJ(true);

                if (this.NgHf.cNUw() == AxDialogResult.OK)
                {
                    // ids is null because qLKq copies without an id map; reopen is true.
                    this.CLKL(this.HgH1(), copy, null, true);
                }

                this.Client.bHJ(false);
                this.NgHf = null;
            }
        }

        /// <summary>
        /// Sets Durations on every action of every case of every event; skipped when no set is
        /// bound or DORa() is true.
        /// </summary>
        private void ApplyActionDurations(Dictionary<string, double> durations)
        {
            if (this.HgH1() != null && !this.HgH1().DORa())
            {
                IEnumerable<IxAction> actions = eVaz.mVap.mVkR<IxEvent, IxAction>(
                    this.HgH1().GyVx(),
                    e => eVaz.mVap.mVkR<IxCase, IxAction>(e.K1IY(), kase => kase.V1gA(), false),
                    false);
                foreach (IxAction ixAction in actions)
                {
                    ixAction.Durations = durations;
                }
            }
        }

        /// <summary>
        /// Does nothing when the bound set has no owner; otherwise rebinds to the owner's QL6A().
        /// </summary>
        private void OnOwnerChanged(object sender, EventArgs e)
        {
            if (this.GetOwner() != null)
            {
                this.Document = this.GetOwner().QL6A();
            }
        }

        /// <summary>
        /// Direct cast of the selected row; used wherever the outline node behind a row is needed.
        /// </summary>
        private DrZd.ErZt GetSelectedEditorNode()
        {
            return (DrZd.ErZt) this.Sus();
        }

        /// <summary>
        /// Roots the tree at the case's outline node inside the Jg9G scope.
        /// </summary>
        public void HgHL(IxCase ixCase)
        {
            using (this.Jg9G())
            {
                this.RootNode = this.Document.qy9d(ixCase);
            }
        }

        /// <summary>
        /// A null action is ignored; otherwise du3 receives the id of the action's outline node.
        /// </summary>
        public void QgHs(IxAction ixAction)
        {
            if (ixAction == null)
            {
                return;
            }

            this.du3(this.Document.qy9d(ixAction).bORZ());
        }

        /// <summary>
        /// Without a Client returns an empty collection instead of reading DocumentSettings.
        /// </summary>
        public override zVPW.PVPe<Guid> XLXY()
        {
            if (this.Client != null)
            {
                return this.DocumentSettings.Uytn();
            }
            return new zVPW.PVPe<Guid>();
        }

        /// <summary>
        /// Records the node's id in DocumentSettings through hyw7; wLXE below is the counterpart
        /// using QywD.
        /// </summary>
        public override void wLXG(fD0.rDe node)
        {
            this.DocumentSettings.hyw7(node.XLZw());
        }

        public override void wLXE(fD0.rDe node)
        {
            this.DocumentSettings.QywD(node.XLZw());
        }

        /// <summary>
        /// Every change object carries the owner, the restricted flag at creation time and
        /// DocumentSettings; the last constructor argument is always false here.
        /// </summary>
        public Q1wJ.C1w8 Lg9s(TycJ.pyc8 original, TycJ.pyc8 changed, Dictionary<Guid, Guid> ids, Guid focusId = default(Guid))
        {
            return new Q1wJ.C1w8(this.GetOwner(), original, changed, ids, this.DocumentSettings, this.ag9R(), focusId, false);
        }

        /// <summary>
        /// Copies the set into its own package FORD(); ids maps original ids to copy ids. Callers
        /// treat a null map as unchanged ids (ClearCondition) or test it with WV67 (ToggleIfGroup).
        /// </summary>
        public virtual TycJ.pyc8 yLKM(out Dictionary<Guid, Guid> ids)
        {
            return (TycJ.pyc8) this.HgH1().Copy(this.HgH1().FORD(), out ids);
        }

        /// <summary>
        /// Copy without an id map, used by the dialog paths, which therefore commit with a null
        /// map.
        /// </summary>
        public virtual TycJ.pyc8 qLKq()
        {
            return (TycJ.pyc8) this.HgH1().PL6Y();
        }

        /// <summary>
        /// reopen goes to O1t1 before PerformEdit; the dialog paths pass true and tree edits false.
        /// </summary>
        public virtual void CLKL(TycJ.pyc8 original, TycJ.pyc8 changed, Dictionary<Guid, Guid> ids, bool reopen = false)
        {
            Q1wJ.C1w8 change = this.Lg9s(original, changed, ids, default(Guid));
            change.O1t1(reopen);
            this.PerformEdit(new V15o.N15m<R1w1.D1wy>(change));
        }

        /// <summary>
        /// Finds an owner to notify with cL6O, trying in order this control's owner, the change's
        /// own owner, then the owner of the set inside the first d1fh of a composite edit. The base
        /// handler runs in every case.
        /// </summary>
        protected override void OnEditFinished(object a, EventArgs b)
        {
            BIpd.yIpt owner = this.GetOwner();
            if (owner == null)
            {
                Q1wJ.C1w8 change = a as Q1wJ.C1w8;
                if (change != null)
                {
                    owner = change.K1wz();
                }

                if (owner == null)
                {
                    v1Gq.CompositeEdit group = a as v1Gq.CompositeEdit;
                    if (group != null)
                    {
                        // WV7Y over the d1fh items of the group; a group without them leaves owner
                        // null.
                        E1fo.d1fh first = eVaz.mVap.WV7Y<E1fo.d1fh>(eVaz.mVap.qVk1<E1fo.d1fh>(group));
                        if (first != null)
                        {
                            owner = ((TycJ.pyc8) first.a1fa()).GyV4();
                        }
                    }
                }
            }

            if (owner != null)
            {
                owner.cL6O();
            }

            base.OnEditFinished(a, b);
        }

        /// <summary>
        /// Restores expanded rows, vertical scroll, selection and focus; the horizontal scroll
        /// position is kept as it is.
        /// </summary>
        private void RestoreView(List<Guid> expanded, double scrollY, Guid selectedId, Guid focusedId)
        {
            this.xLW7(expanded);
            // Only Y changes; X is read back from the current scroll location.
            this.Host.ScrollTo(new global::Quaratia.Geometry.Vector2D(this.Host.ScrollLocation.X, scrollY));
            this.xuZ(selectedId);
            this.zuK(focusedId);
        }

        /// <summary>
        /// Makes sure an event of this type exists and has a case. A missing event is appended and
        /// committed, then selected and handed to ELK9, which opens the picker on it.
        /// </summary>
        public void Hg9H(IxEventType eventType)
        {
            byyy.NyyI eventNode = this.HgH1().qyVO(eventType);

            if (eventNode == null)
            {
                Dictionary<Guid, Guid> ids;
                TycJ.pyc8 copy = this.yLKM(out ids);
                // Using the tree's MyyE() as index places the new event after the existing ones,
                // as the other append calls in this class do.
                byyy.NyyI added = copy.fy9n(null, copy.Tree, copy.Tree.MyyE(), new IxEvent(copy.FORD(), eventType));
                this.CLKL(this.HgH1(), copy, ids, false);
                this.Cu9(this.FindNodeModel(added));
                this.ELK9(this.Sus());
                return;
            }

            // An existing event with children is left unchanged and not selected.
            if (eventNode.MyyE() != 0)
            {
                return;
            }

            // UpdateMoveCommands then calls og9j, which commits a further edit that adds or resets
            // the event's case.
            this.Cu9(this.FindNodeModel(eventNode));
            this.UpdateMoveCommands();
        }

        /// <summary>
        /// Same flow as Hg9H for a Raised event tied to the set's master; without a master nothing
        /// happens.
        /// </summary>
        public void fg9T(Guid raisedEventInfoId)
        {
            MasterEvents.MasterRootObject master = this.HgH1().Wyc2();

            if (master == null)
            {
                return;
            }

            // Looks up an existing raised event by master package id and event info id; a found
            // event is only selected, and only when it has no children.
            byyy.NyyI existing = this.HgH1().XyVq(master.PackageId, raisedEventInfoId);

            if (existing != null)
            {
                if (existing.MyyE() == 0)
                {
                    this.Cu9(this.FindNodeModel(existing));
                    this.UpdateMoveCommands();
                }
                return;
            }

            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = this.yLKM(out ids);
            // The new event carries both the master and the info id, which XyVq uses to find it
            // next time.
            IxEvent raised = new IxEvent(copy.FORD(), IxEventType.Raised)
            {
                MasterContainingRaisedEvent = master,
                RaisedEventInfoId = raisedEventInfoId
            };
            byyy.NyyI added = copy.fy9n(null, copy.Tree, copy.Tree.MyyE(), raised);
            this.CLKL(this.HgH1(), copy, ids, false);
            this.Cu9(this.FindNodeModel(added));
            this.ELK9(this.Sus());
        }

        /// <summary>
        /// Ensures the event has a case in a copy, commits, selects that case and lets ELK9 open
        /// it. Returns the case's outline node from the copy.
        /// </summary>
        public byyy.NyyI og9j(IxEvent ixEvent)
        {
            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = this.yLKM(out ids);
            IxEventType eventType = ixEvent.EventType;
            // Re-finds the event inside the copy by type, master id and raised info id, since the
            // argument belongs to the live set.
            ixEvent = copy.uyVr(eventType, ixEvent.MasterContainingRaisedEventId, ixEvent.RaisedEventInfoId);
            byyy.NyyI eventNode = copy.qy9d(ixEvent);
            IEnumerable<IxCase> cases;
            byyy.NyyI caseNode;

            if (copy.LyVj(eventNode, out cases))
            {
                IxCase ixCase = eVaz.mVap.First<IxCase>(cases);
                caseNode = copy.qy9d(ixCase);
                // When LyVj reports cases, only the first one is kept and its Description reset
                // from uy9Z with an empty name list.
                ixCase.Description = cy9b.uy9j.uy9Z(IxCase.A1gb, new zVPW.PVPe<string>());
            }
            else
            {
                // Without cases a new case is appended through qg9b, with c true so it may get a
                // default description.
                caseNode = qg9b(copy, eventNode, true);
            }

            this.CLKL(this.HgH1(), copy, ids, false);
            this.Cu9(this.FindNodeModel(caseNode));
            this.USr();
            this.ELK9(this.Sus());
            return caseNode;
        }

        /// <summary>
        /// Resolves the event behind the current selection and hands it to og9j, which commits an
        /// edit. Without nLad() it does nothing.
        /// </summary>
        public override void UpdateMoveCommands()
        {
            if (!this.nLad())
            {
                return;
            }

            byyy.NyyI node = this.SelectedOutlineNode == null ? null : this.GetSelectedEditorNode().NrZQ();
            IxEvent ixEvent = null;

            if (node != null)
            {
                object item = this.HgH1().dy9E(node);
                ixEvent = item as IxEvent;
                if (ixEvent == null)
                {
                    // A case row walks up one level and an action row two levels to reach the
                    // event.
                    if (item is IxCase)
                    {
                        node = node.ParentNode;
                        ixEvent = this.HgH1().dy9E(node) as IxEvent;
                    }
                    else if (item is IxAction)
                    {
                        node = node.ParentNode.ParentNode;
                        ixEvent = this.HgH1().dy9E(node) as IxEvent;
                    }
                }
            }

            // With no event found, falls back to the first top-level node when the tree has any
            // children.
            if (ixEvent == null && this.HgH1().Tree.MyyE() > 0)
            {
                node = this.HgH1().Tree.Children[0];
                ixEvent = this.HgH1().dy9E(node) as IxEvent;
            }

            if (ixEvent != null)
            {
                this.og9j(ixEvent);
            }
        }

        /// <summary>
        /// Arguments are the set, the event's outline node and whether a description may be set;
        /// they are typed object and cast inside. The Description is set only when UyV9 yields no
        /// names and c is true; both sides of &amp; are evaluated. The case is appended after
        /// existing children, and its outline node is returned.
        /// </summary>
        public static byyy.NyyI qg9b(object a, object b, bool c = false)
        {
            IxCase ixCase = new IxCase(((wORE.RORG) a).FORD());
            zVPW.PVPe<string> names = ((TycJ.pyc8) a).UyV9((byyy.NyyI) b);

            if (eVaz.mVap.IsEmpty(names) & c)
            {
                ixCase.Description = cy9b.uy9j.uy9Z(IxCase.A1gb, names);
            }

            return ((cy9b.uy9j) a).fy9f(null, (byyy.NyyI) b, ((byyy.NyyI) b).MyyE(), ixCase, names, null);
        }

        /// <summary>
        /// Deletes the selection, with a special path for action-info rows and refusals for
        /// restricted event rows and rows without an outline node.
        /// </summary>
        public override bool DeleteSelectedNodes()
        {
            // Without nLad() or VuE() the base deletion runs unchanged.
            if (!this.nLad() || !this.VuE())
            {
                return base.DeleteSelectedNodes();
            }

            if (!(this.Sus() is kgHz.pgHp))
            {
                // In restricted mode event rows cannot be deleted; false tells the caller nothing
                // happened.
                if (this.ag9R() && this.Sus() is ygtk.ogta)
                {
                    return false;
                }

                if (this.GetSelectedEditorNode().NrZQ() == null)
                {
                    return false;
                }

                return base.DeleteSelectedNodes();
            }

            // For info rows the parent action node removes the infos itself, so deletion never
            // reaches the base control.
            sgwh.Bgwm actionNode = (sgwh.Bgwm) this.Sus().yLZt();
            Guid[] ids = eVaz.mVap.eVCO<Guid>(eVaz.mVap.Select<fD0.rDe, Guid>(this.FuT(), n => n.XLZw()));

            // Candidates for the next selection: the two siblings returned by CC2 and wCz, then
            // the parent action row.
            List<fD0.rDe> neighbours = new List<fD0.rDe>
            {
                this.Sus().CC2(),
                this.Sus().wCz(),
                this.Sus().yLZt()
            };

            // Selects the WV7Y result of the candidates after DVkI, filtered by wVks against the
            // current selection, before the info rows disappear.
            this.Cu9(eVaz.mVap.WV7Y<fD0.rDe>(eVaz.mVap.wVks<fD0.rDe>(eVaz.mVap.DVkI<fD0.rDe>(neighbours), this.FuT())));
            // cgwf receives the ids of every selected row, not only the focused one.
            actionNode.cgwf(ids);

            return true;
        }

        public bool ig9i()
        {
            return this.EditNode();
        }

        /// <summary>
        /// Finds the info row for info under the action's row and selects it. A null info picks
        /// WV7Y of its children; otherwise the child whose id equals info.bORZ(). When nothing
        /// matches, the selection is untouched.
        /// </summary>
        public virtual void KLKF(IxAction ixAction, wORE.RORG info, bool expand = true)
        {
            byyy.NyyI actionNode = this.HgH1().qy9d(ixAction);
            fD0.rDe actionTreeNode = this.FindNodeModel(actionNode);

            fD0.rDe found;
            if (info == null)
            {
                found = eVaz.mVap.WV7Y<fD0.rDe>(actionTreeNode.cC0());
            }
            else
            {
                found = eVaz.mVap.vV7G<fD0.rDe>(actionTreeNode.cC0(), tn =>
                {
                    kgHz.pgHp candidate = tn as kgHz.pgHp;
                    return candidate != null && candidate.XLZw() == info.bORZ();
                });
            }

            kgHz.pgHp infoNode = (kgHz.pgHp) found;
            if (infoNode == null)
            {
                return;
            }

            this.Cu9(infoNode);
            // NLKH(true, true) on the info row, then ESg on it; kgTx runs only when expand is
            // true.
            infoNode.NLKH(true, true);
            this.ESg(infoNode);

            if (expand)
            {
                infoNode.kgTx();
            }
        }

        /// <summary>
        /// Returns false when editing is off or nothing is selected.
        /// </summary>
        public override bool EditNode()
        {
            if (!this.nLad() || this.Sus() == null)
            {
                return false;
            }

            kgHz.pgHp infoNode = this.GetSelectedEditorNode() as kgHz.pgHp;
            if (infoNode != null)
            {
                // Toggles the info row: NLKH receives the opposite of its current zLXd() state.
                infoNode.NLKH(!infoNode.zLXd(), false);
                return true;
            }

            fgtU.jgt1 caseNode = this.GetSelectedEditorNode() as fgtU.jgt1;
            if (caseNode != null)
            {
                // Case rows open the case editor on the existing case.
                this.ug9Y(caseNode.IxCase, true);
                return true;
            }

            // A PN7G subclass reports success without opening any dialog for event and action
            // rows.
            if (this is lN7E.PN7G)
            {
                return true;
            }

            this.Ug9q();
            return true;
        }

        /// <summary>
        /// Adds an empty case to a copy of the event and opens the case editor on it as a new case;
        /// the copy is committed only if the editor accepts.
        /// </summary>
        public void Kg9B(IxEvent ixEvent)
        {
            TycJ.pyc8 copy = this.qLKq();
            IxEvent copiedEvent = copy.uyVr(ixEvent.EventType, ixEvent.MasterContainingRaisedEventId, ixEvent.RaisedEventInfoId);
            byyy.NyyI eventNode = copy.qy9d(copiedEvent);
            IxCase ixCase = new IxCase(copy.FORD());
            copy.fy9f(null, eventNode, eventNode.MyyE(), ixCase, new zVPW.PVPe<string>(), null);
            this.ShowCaseEditor(ixCase, copy, false);
        }

        /// <summary>
        /// Opens the case editor on the copy's case with the same id, so edits stay off the live
        /// set until committed.
        /// </summary>
        public void ug9Y(IxCase ixCase, bool editExisting)
        {
            TycJ.pyc8 copy = this.qLKq();
            IxCase copiedCase = copy.PyV1(ixCase.bORZ());
            this.ShowCaseEditor(copiedCase, copy, editExisting);
        }

        /// <summary>
        /// Runs the modal case editor on a case from a copy and commits the copy when the editor
        /// accepts. When the editor was reached from the picker's add-conditions button (MVOS), the
        /// picker is reopened either way.
        /// </summary>
        private void ShowCaseEditor(IxCase ixCase, TycJ.pyc8 copy, bool editExisting)
        {
            TNOc.DialogControl bounds = new TNOc.DialogControl();
            // Initial dialog size 790 by 400, never smaller than 700 by 250.
            bounds.InitialSize = new global::Geometry.Size2D(790.0, 400.0);
            bounds.MinimumSize = new global::Geometry.Size2D(700.0, 250.0);

            SIDp.xID2 targetDiagram = this.xg97();
            if (targetDiagram == null)
            {
                // Without a diagram of its own, a sub-package's case resolves its diagram through
                // the client's GLnl lookup by package id; any other case uses its own package.
                Guid packageId = ixCase.FORD().kFra();
                cOam.GOad owner;
                if (ixCase.FORD().IsSubPackage)
                {
                    owner = this.Client.GLnl()[packageId, default(Guid)];
                }
                else
                {
                    owner = ixCase.FORD();
                }
                targetDiagram = ((oyUQ.gyUo) owner).Diagram;
            }

            egO9.xgOs editor = new egO9.xgOs(bounds, ixCase, targetDiagram, this.Client, editExisting);
            this.Client.CHp(true);

            // Commits only when the dialog returns OK and XgOt() is also true; ids is null since
            // the copy came from qLKq.
            if (editor.cNUw() == AxDialogResult.OK && editor.XgOt())
            {
                this.CLKL(this.HgH1(), copy, null, true);

                if (this.NgHn.MVOS)
                {
                    // Reopens the picker at the first child row of the stored target; if that row
                    // is not a case, MVOS stays set.
                    fgtU.jgt1 caseNode = this.GetTargetNode(this.NgHn.fVOa).UDX(0) as fgtU.jgt1;
                    if (caseNode != null)
                    {
                        this.Gg9X(caseNode.Kgtq());
                        this.NgHn.MVOS = false;
                    }
                }
            }
            else if (this.NgHn.MVOS)
            {
                // On cancel the picker reopens at the stored event row with the add-conditions
                // button shown again.
                ygtk.ogta eventNode = (ygtk.ogta) this.GetTargetNode(this.NgHn.fVOa);
                ygtk.ogta.oVAf view = (ygtk.ogta.oVAf) this.LZs(eventNode);
                this.NgHn.QVOQ(view.aVAW);
                this.Gg9X(eventNode.NgbM());
                this.NgHn.MVOS = false;
            }

            this.Client.CHp(false);
        }

        /// <summary>
        /// Null without a diagram; callers put it in using, which accepts null and then disposes
        /// nothing.
        /// </summary>
        public IDisposable Jg9G()
        {
            if (this.xg97() == null)
            {
                return null;
            }

            return iygO.AygU.LygH(this.xg97());
        }

        /// <summary>
        /// Returns a copy of the source set whose OnClick event gets a new link-window action
        /// placed first in its first case. A new case is appended when the event has none.
        /// </summary>
        public static TycJ.pyc8 ig9E(object source, object target, out IxAction linkAction)
        {
            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = (TycJ.pyc8) ((wORE.RORG) source).Copy(((wORE.RORG) source).FORD(), out ids);
            byyy.NyyI clickNode = copy.GyVA(IxEventType.OnClick);
            IEnumerable<IxCase> cases;
            byyy.NyyI caseNode;

            if (copy.LyVj(clickNode, out cases))
            {
                caseNode = eVaz.mVap.First<byyy.NyyI>(clickNode.Children);
            }
            else
            {
                IxCase ixCase = new IxCase(copy.FORD());
                caseNode = copy.fy9n(null, clickNode, clickNode.MyyE(), ixCase);
            }

            linkAction = new IxLinkWindowAction(((wORE.RORG) source).FORD());
            // Index 0 puts the link action ahead of existing actions in the case.
            copy.fy9n(null, caseNode, 0, linkAction);
            return copy;
        }

        /// <summary>
        /// Returns a copy with a new case at index 0 of OnClick, ahead of existing cases, holding
        /// one action built by vrf1 from the ULf1(57424) key. The c argument is not read.
        /// </summary>
        public static TycJ.pyc8 qg9w(object a, out Dictionary<Guid, Guid> b, object c)
        {
            TycJ.pyc8 copy = (TycJ.pyc8) ((wORE.RORG) a).Copy(((wORE.RORG) a).FORD(), out b);
            byyy.NyyI clickNode = copy.GyVA(IxEventType.OnClick);
            IxCase ixCase = new IxCase(((wORE.RORG) a).FORD());
            copy.fy9n(null, clickNode, 0, ixCase);
            byyy.NyyI caseNode = copy.qy9d(ixCase);
            IxAction ixAction = Prfr.zrfx.vrf1(lLQ0.ELQe.ULf1(57424), copy.FORD());
            copy.fy9n(null, caseNode, 0, ixAction);

            return copy;
        }

        /// <summary>
        /// Flips IsNewIfGroup on every selected case inside one shared copy and applies all changes
        /// as one composite edit.
        /// </summary>
        private void ToggleIfGroup(object sender, EventArgs e)
        {
            List<fD0.rDe> selected;
            this.GZe(this.FuT(), out selected);
            List<byyy.NyyI> nodes = orZX.OutlineTreeControl.ToOutlineNodes(selected);
            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = this.yLKM(out ids);
            List<Q1wJ.C1w8> changes = new List<Q1wJ.C1w8>();

            foreach (byyy.NyyI node in nodes)
            {
                IxCase ixCase;
                // WV67(ids) true means nodes can be read straight from the copy; otherwise each
                // case id is mapped into the copy first.
                if (eVaz.mVap.WV67(ids))
                {
                    ixCase = (IxCase) copy.dy9E(node);
                }
                else
                {
                    Guid caseId = ((IxCase) this.HgH1().dy9E(node)).bORZ();
                    ixCase = copy.PyV1(ids[caseId]);
                }

                ixCase.IsNewIfGroup = !ixCase.IsNewIfGroup;
                // Each change wraps the same original and copy and differs only in focus id, so
                // the composite n1wC holds one entry per selected case.
                changes.Add(this.Lg9s(this.HgH1(), copy, ids, node.bORZ()));
            }

            this.PerformEdit(new V15o.N15m<R1w1.D1wy>(new x1wR.n1wC(changes)));
        }

        /// <summary>
        /// Handles delete, enter, escape and the client's cut/copy/paste shortcuts, then always
        /// passes the key to the base handler.
        /// </summary>
        protected internal override void OL0r(S18i.p18b a)
        {
            AxKeys key = a.Q18m();

            if (key == AxKeys.Back || key == AxKeys.Delete)
            {
                // Delete is refused while qLXm() is true; the handled flag carries
                // DeleteSelectedNodes' result.
                a.J18n(!this.qLXm() && this.DeleteSelectedNodes());
            }
            else if (key == AxKeys.Enter)
            {
                a.J18n(this.ig9i());
            }
            else if (key == AxKeys.Escape && !this.qLXm())
            {
                // Escape only matters on an info row whose zLXd() is true: YLKb when mgTp() holds,
                // otherwise cgT2.
                kgHz.pgHp infoNode = this.Sus() as kgHz.pgHp;
                if (infoNode != null && infoNode.zLXd())
                {
                    if (infoNode.mgTp())
                    {
                        infoNode.YLKb();
                    }
                    else
                    {
                        infoNode.cgT2();
                    }
                    a.J18n(true);
                }
            }

            // Shortcuts are compared after the fixed keys, so one equal to Enter or Delete runs
            // both actions.
            if (!this.qLXm())
            {
                if (a.Q18m() == this.Client.qLnu().Cut.Shortcut)
                {
                    this.hg9d();
                    a.J18n(true);
                }
                else if (a.Q18m() == this.Client.qLnu().Copy.Shortcut)
                {
                    this.Kg9h();
                    a.J18n(true);
                }
                else if (a.Q18m() == this.Client.qLnu().Paste.Shortcut)
                {
                    this.ng9Q(null, false);
                    a.J18n(true);
                }
            }

            base.OL0r(a);
        }

        /// <summary>
        /// Also busy while the client's WTg() is true, which blocks delete, escape and the
        /// shortcuts in OL0r.
        /// </summary>
        public override bool qLXm()
        {
            if (base.qLXm())
            {
                return true;
            }

            return this.Client.WTg();
        }

        public override bool aLWW()
        {
            return false;
        }

        public override bool TLWX()
        {
            return false;
        }

        public override bool HLWZ()
        {
            return true;
        }

        public override bool SLWu()
        {
            return true;
        }

        /// <summary>
        /// Every name is accepted.
        /// </summary>
        public override bool IsValidNodeName(string a)
        {
            return true;
        }

        /// <summary>
        /// Copies first, then deletes; if deletion is refused, as for restricted event rows, the
        /// copy has still happened.
        /// </summary>
        public void hg9d()
        {
            this.Kg9h();
            this.DeleteSelectedNodes();
        }

        private void OnCopy(object sender, EventArgs e)
        {
            this.Kg9h();
        }

        /// <summary>
        /// No-op without a selected outline node.
        /// </summary>
        public void Kg9h()
        {
            byyy.NyyI node = this.SelectedOutlineNode;

            if (node == null)
            {
                return;
            }

            // Copies the node via the set, using DocumentSettings as the second argument.
            this.HgH1().xyVX(node, this.DocumentSettings);
        }

        /// <summary>
        /// Paste is available only with editing on, a bound set, and S1CJ true for the wLKc()
        /// value.
        /// </summary>
        public bool og9o()
        {
            return this.nLad() && this.HgH1() != null && K1C8.b1C4.S1CJ(B12G.C123.O127().uL2e().wLKc());
        }

        /// <summary>
        /// Pastes into node a, otherwise into the selection, otherwise (only in restricted mode)
        /// into RootNode. If NyVE yields no change, restricted mode resets through RSq(Guid.Empty).
        /// </summary>
        public void ng9Q(byyy.NyyI a = null, bool b = false)
        {
            if (!this.nLad() || this.HgH1() == null)
            {
                return;
            }

            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = this.yLKM(out ids);

            byyy.NyyI target = a;
            if (target is null)
            {
                target = this.SelectedOutlineNode;
                if (target is null)
                {
                    target = this.ag9R() ? this.RootNode : null;
                }
            }

            // NyVE gets the client's QLna() value, the current action durations, the restricted
            // flag, b, and the prepared copy with its id map.
            R1w1.D1wy change = this.HgH1().NyVE(this.Client.QLna(), target, Quaratia.Client.ClientSettings.ActionDurations, this.ag9R(), b, copy, ids);
            if (change != null)
            {
                this.PerformEdit(new V15o.N15m<R1w1.D1wy>(change));
                return;
            }

            if (this.ag9R())
            {
                this.RSq(Guid.Empty);
            }
        }

        private void OnPaste(object sender, EventArgs e)
        {
            this.ng9Q(null, false);
        }

        private void OnCut(object sender, EventArgs e)
        {
            this.hg9d();
        }

        public DgjC.FgjD vLKy()
        {
            return this.nodeGroups;
        }

        /// <summary>
        /// Replaces oldId by newId in the node groups and in zuB at the same position, so order is
        /// preserved, then calls aSM(oldId).
        /// </summary>
        public void Hg9n(Guid oldId, Guid newId)
        {
            this.vLKy().agjR(oldId, newId);
            int index = this.zuB().IndexOf(oldId);
            if (index >= 0)
            {
                this.zuB().RemoveAt(index);
                this.zuB().Insert(index, newId);
            }

            this.aSM(oldId);
        }

        /// <summary>
        /// After the base handling, aZE(node, true) runs for the node.
        /// </summary>
        protected override void lLXA(fD0.rDe node)
        {
            base.lLXA(node);
            this.aZE(node, true);
        }

        /// <summary>
        /// Selection is cleared on reload only when bup() is false; subclasses may override.
        /// </summary>
        protected virtual bool dLKs()
        {
            return !this.bup();
        }

        /// <summary>
        /// Keeps the selection only when focus is the selected row's view or lies inside it (COFm);
        /// otherwise selection is cleared before reloading.
        /// </summary>
        public override void OnTreeReloading(EventArgs a)
        {
            if (this.dLKs())
            {
                XOFN.YOFg focused = this.Host.FocusedControl;
                l7E.i7G selectedView = this.LZs(this.Sus());

                if (focused == null || (!ReferenceEquals(focused, selectedView) && !focused.COFm(selectedView)))
                {
                    this.Cu9(null);
                }
            }

            base.OnTreeReloading(a);
        }

        /// <summary>
        /// Steps a rows from row b to the nearest selectable row, a &gt; 0 going down and otherwise
        /// up, skipping rows IsSelectable rejects. Returns that row's id or Guid.Empty when none is
        /// found before the edge.
        /// </summary>
        protected override Guid lLXN(int a, int b)
        {
            fD0.rDe node;

            if (a > 0)
            {
                while (true)
                {
                    // Clamps to the last row: with 5 rows, b = 3 and a = 1 gives row 4; if it is
                    // not selectable, a = 2 passes the edge and row 4 is still checked below.
                    node = b + a < this.ySD() - 1 ? this.eZb(b + a) : this.eZb(this.ySD() - 1);

                    if (this.IsSelectable(node))
                    {
                        break;
                    }

                    a++;
                    if (b + a > this.ySD() - 1)
                    {
                        break;
                    }
                }
            }
            else
            {
                while (true)
                {
                    // Clamps to row 0: b = 2, a = -1 tries row 1, then row 0, then stops at b + a
                    // = -1.
                    node = b + a <= 0 ? this.eZb(0) : this.eZb(b + a);

                    if (this.IsSelectable(node))
                    {
                        break;
                    }

                    a--;
                    if (b + a < 0)
                    {
                        break;
                    }
                }
            }

            // Rechecked because the loops can also exit at the edge with a non-selectable row,
            // which yields Guid.Empty.
            if (this.IsSelectable(node))
            {
                return node.XLZw();
            }

            return Guid.Empty;
        }

        public string qgHH()
        {
            return lLQ0.ELQe.ULf1(30244);
        }

        /// <summary>
        /// True without a set, when Ky9k() holds, or when the tree's Myyj() reports it.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                if (this.HgH1() == null || this.HgH1().Ky9k())
                {
                    return true;
                }

                return this.HgH1().Tree.Myyj();
            }
        }

        /// <summary>
        /// Paints in three steps over the visible igbn views: a pass that draws those passing
        /// fgbK().yLKm() with wgbX(true) after all others, the base paint, then a pass drawing
        /// wgbX(false) for views whose MLKh() holds. The last pass runs only while zuB holds ids.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju a)
        {
            xAkU.PAk1 graphics = a.a1Jl();
            List<Ngb0.igbn<Dg9g>> selectedViews = new List<Ngb0.igbn<Dg9g>>();

            foreach (Ngb0.igbn<Dg9g> view in eVaz.mVap.qVk1<Ngb0.igbn<Dg9g>>(global::Prototype.Library.Core.ControlExtensions.Visible(this.WKf)))
            {
                view.NLKG(graphics);

                // Collected first and drawn after the loop, so these overlays sit above every
                // view's NLKG output and beneath the base paint.
                if (this.YOs7() && view.fgbK().yLKm())
                {
                    selectedViews.Add(view);
                }
            }

            foreach (Ngb0.igbn<Dg9g> view in selectedViews)
            {
                view.wgbX(graphics, true);
            }

            base.OnPaint(a);

            bool hasMarked = eVaz.mVap.jV7v<Guid>(this.zuB());

            foreach (Ngb0.igbn<Dg9g> view in eVaz.mVap.qVk1<Ngb0.igbn<Dg9g>>(global::Prototype.Library.Core.ControlExtensions.Visible(this.WKf)))
            {
                view.NLKG(graphics);

                if (hasMarked && view.fgbK().MLKh())
                {
                    view.wgbX(graphics, false);
                }
            }
        }

        protected override bool TLXM()
        {
            return false;
        }

        protected override void iLXq(xAkU.PAk1 a)
        {
        }

        /// <summary>
        /// Row height comes from the node's KLZ7(), truncated to int.
        /// </summary>
        protected override int hLXc(fD0.rDe node)
        {
            return (int) node.KLZ7();
        }

        /// <summary>
        /// Inserts one info row per ActionInfo directly below its action row and returns the new
        /// rows plus the base extra rows.
        /// </summary>
        public override List<fD0.rDe> GetExtraRows()
        {
            List<fD0.rDe> list = new List<fD0.rDe>();

            // Action rows are gathered through lVD1 before the loop inserts rows into SSl.
            foreach (sgwh.Bgwm actionNode in eVaz.mVap.lVD1<sgwh.Bgwm>(eVaz.mVap.qVk1<sgwh.Bgwm>(this.SSl())))
            {
                IxAction ixAction = actionNode.Action;
                // The index is looked up again per action, since earlier inserts shift rows: an
                // action at row 4 with two infos puts them at rows 5 and 6.
                int index = eVaz.mVap.eVRb<fD0.rDe>(this.SSl(), actionNode);

                foreach (ActionInfo actionInfo in ixAction.kLPZ())
                {
                    kgHz.pgHp infoNode = this.ag9e(actionInfo.bORZ(), actionNode);
                    this.zSU(infoNode, ++index);
                    list.Add(infoNode);
                }
            }

            list.AddRange(base.GetExtraRows());
            return list;
        }

        /// <summary>
        /// Builds an info row with the given id and client, parented to the action row, with JCy
        /// true and drZh false.
        /// </summary>
        protected kgHz.pgHp ag9e(Guid id, sgwh.Bgwm actionNode)
        {
            kgHz.pgHp infoNode = new kgHz.pgHp();

            infoNode.GgTA(id);
            infoNode.Client = this.Client;
            infoNode.JCy(true);
            infoNode.YLZd(actionNode);
            infoNode.drZh(false);

            return infoNode;
        }

        /// <summary>
        /// Returns false when the first node is an info row; other sets go to the base check.
        /// </summary>
        protected override bool cLXn(IEnumerable<fD0.rDe> nodes)
        {
            if (eVaz.mVap.yV7Q<fD0.rDe>(nodes) && eVaz.mVap.First<fD0.rDe>(nodes) is kgHz.pgHp)
            {
                return false;
            }

            return base.cLXn(nodes);
        }

        /// <summary>
        /// Grid-row handler that opens the picker for that row; ignored while the picker is visible
        /// or pOgJ() is false.
        /// </summary>
        public void og90(object sender, EventArgs e)
        {
            mggS.yggZ row = (mggS.yggZ) sender;

            if (this.NgHn.Visible || !this.NgHn.pOgJ())
            {
                return;
            }

            this.NgHn.fVOa = Dg9g.KVOo.jVt9.QVtT(row);
            ygtk.ogta eventNode = this.GetTargetNode(this.NgHn.fVOa) as ygtk.ogta;
            // Only event rows show the add-conditions button; other rows open the picker without
            // it.
            if (eventNode != null)
            {
                ygtk.ogta.oVAf view = (ygtk.ogta.oVAf) this.LZs(eventNode);
                this.NgHn.QVOQ(view.aVAW);
            }

            Quaratia.UI.Controls.ControlHost host = row.Host;
            if (host != null)
            {
                host.Refresh();
            }

            // Opens at the row's MLKV() location after the host has refreshed.
            this.Gg9X(row.MLKV());
        }

        /// <summary>
        /// Opens the picker at location for the node's row, targeting that row.
        /// </summary>
        public void Gg9W(global::Quaratia.Geometry.Vector2D location, fD0.rDe node)
        {
            this.NgHn.fVOa = Dg9g.KVOo.jVt9.TVtH(this.JZH(node), false);
            this.Gg9X(location);
        }

        /// <summary>
        /// Matches the tree's width, shows the picker at location, resets the pick with dOrf(null)
        /// and opens the list. Without a prior QVOQ (bVOZ false) the button host is hidden again.
        /// </summary>
        public void Gg9X(global::Quaratia.Geometry.Vector2D location)
        {
            this.NgHn.Width = this.Width;
            this.NgHn.Visible = true;
            this.NgHn.Location = location;
            this.NgHn.dOrf(null);
            this.NgHn.TryOpenDropDown();

            if (!this.NgHn.bVOZ)
            {
                this.NgHn.qVOf();
            }
        }

        /// <summary>
        /// Closes the list first; a null pick leaves the picker shown and nothing inserted.
        /// </summary>
        private void OnActionPicked(object sender, B148.r144 e)
        {
            this.NgHn.XOrs();

            if (e.o147() == null)
            {
                return;
            }

            // Unlocalize turns the localized list text back into the name vrf1 expects.
            string actionName = IxConstants.Unlocalize(this.NgHn.gOra());
            this.NgHn.Visible = false;
            this.Yg9S(actionName, this.NgHn.fVOa);
            this.NgHn.lOxR();
        }

        /// <summary>
        /// Inserts a new action with this name at the position kg9u computes in a copy, commits it,
        /// selects the action and opens its info row.
        /// </summary>
        public void Yg9S(string actionName, Dg9g.KVOo.jVt9 target)
        {
            Dictionary<Guid, Guid> ids;
            TycJ.pyc8 copy = this.yLKM(out ids);

            ValueTuple<byyy.NyyI, int> position = this.kg9u(target, copy, ids);
            byyy.NyyI parent = position.Item1;
            int index = position.Item2;

            // No target row or an index of -1 inserts nothing.
            if (parent == null || index == -1)
            {
                return;
            }

            IxAction ixAction = Prfr.zrfx.vrf1(actionName, copy.FORD());
            // A null info makes KLKF pick the action row's child through WV7Y rather than LLPS().
            wORE.RORG info = target.RVtB ? null : ixAction.LLPS();
            byyy.NyyI actionNode = copy.fy9n(null, parent, index, ixAction);

            this.CLKL(this.HgH1(), copy, ids, false);
            this.SelectedOutlineNode = actionNode;
            this.USr();
            this.KLKF(ixAction, info, true);
        }

        /// <summary>
        /// Maps the target row to a parent outline node and index inside the copy, translating ids
        /// through the map when it is not null. Returns (null, -1) for row types with no place for
        /// an action.
        /// </summary>
        public ValueTuple<byyy.NyyI, int> kg9u(Dg9g.KVOo.jVt9 target, TycJ.pyc8 copy, Dictionary<Guid, Guid> ids)
        {
            fD0.rDe node = this.GetTargetNode(target);
            int index = -1;
            byyy.NyyI parent = null;

            ygtk.ogta eventNode = node as ygtk.ogta;
            if (eventNode != null)
            {
                byyy.NyyI copiedEvent = copy.Dy9m(ids == null ? eventNode.IxEvent.bORZ() : ids[eventNode.IxEvent.bORZ()]);
                IEnumerable<IxCase> cases;

                // For an event row with cases from LyVj the action is appended to the first case.
                if (copy.LyVj(copiedEvent, out cases))
                {
                    parent = copy.qy9d(eVaz.mVap.First<IxCase>(cases));
                    index = parent.MyyE();
                }
                else if (eVaz.mVap.WV67(cases))
                {
                    // With WV67(cases) true a fresh case is created via qg9b without description,
                    // and the action goes first.
                    index = 0;
                    parent = qg9b(copy, copiedEvent, false);
                }
                else
                {
                    // Otherwise the action is appended to the last case.
                    parent = copy.qy9d(eVaz.mVap.Last<IxCase>(cases));
                    index = parent.MyyE();
                }
            }
            else
            {
                fgtU.jgt1 caseNode = node as fgtU.jgt1;

                if (caseNode != null)
                {
                    index = target.oVtj ? caseNode.YRr() : 0;
                    parent = copy.Dy9m(ids == null ? caseNode.IxCase.bORZ() : ids[caseNode.IxCase.bORZ()]);
                }
                else
                {
                    fD0.rDe parentNode = node == null ? null : node.yLZt();
                    fgtU.jgt1 parentCase = parentNode as fgtU.jgt1;

                    if (parentCase != null)
                    {
                        // On an action row the new action goes right after it: the third action of
                        // a case gives index 3.
                        index = eVaz.mVap.eVRb<fD0.rDe>(parentCase.cC0(), node) + 1;
                        parent = copy.Dy9m(ids == null ? parentCase.IxCase.bORZ() : ids[parentCase.IxCase.bORZ()]);
                    }
                    else
                    {
                        kgHz.pgHp infoNode = node as kgHz.pgHp;
                        if (infoNode != null)
                        {
                            // On an info row the new action goes after the info's action within
                            // its case.
                            fD0.rDe actionNode = infoNode.yLZt();
                            fgtU.jgt1 owningCase = (fgtU.jgt1) actionNode.yLZt();
                            parent = copy.Dy9m(ids == null ? owningCase.IxCase.bORZ() : ids[owningCase.IxCase.bORZ()]);
                            index = eVaz.mVap.eVRb<fD0.rDe>(owningCase.cC0(), actionNode) + 1;
                        }
                    }
                }
            }

            return new ValueTuple<byyy.NyyI, int>(parent, index);
        }

        /// <summary>
        /// A row index of zero or more maps straight to that row through eZb.
        /// </summary>
        private fD0.rDe GetTargetNode(Dg9g.KVOo.jVt9 target)
        {
            if (target.OVtb >= 0)
            {
                return this.eZb(target.OVtb);
            }

            return eVaz.mVap.IV7D<ygtk.ogta>(eVaz.mVap.qVk1<ygtk.ogta>(this.HgH1().Tree.Children));
        }

        /// <summary>
        /// Follow-up after adding a node: a case row that is not XLZD gets a synthetic left click
        /// at the origin and tSH; an event row opens the picker with the add-conditions button;
        /// other rows get nothing.
        /// </summary>
        protected virtual void ELK9(fD0.rDe node)
        {
            fgtU.jgt1 caseNode = node as fgtU.jgt1;
            if (caseNode != null && !caseNode.XLZD())
            {
                this.GZp(caseNode, new q1JU.P1J1(AxMouseButtons.Left, 0L, global::Quaratia.Geometry.Vector2D.Zero, 0.0, 0.0, 0.0, 0.0, false), true);
                this.tSH(caseNode);
                return;
            }

            ygtk.ogta eventNode = node as ygtk.ogta;
            if (eventNode == null)
            {
                return;
            }

            ygtk.ogta.oVAf view = (ygtk.ogta.oVAf) this.LZs(eventNode);
            this.NgHn.fVOa = Dg9g.KVOo.jVt9.TVtH(this.JZH(node), false);
            this.NgHn.QVOQ(view.aVAW);
            this.Gg9X(eventNode.NgbM());
        }

        private byyy.NyyI GetEventNode(IxEvent ixEvent)
        {
            return this.HgH1().qyVO(ixEvent.EventType);
        }

        private void SetSuppressReload(bool value)
        {
            this.suppressReload = value;
        }

        /// <summary>
        /// Rows flagged XLZD are never selectable; in restricted mode event rows are not either.
        /// </summary>
        private bool IsSelectable(fD0.rDe node)
        {
            if (node.XLZD())
            {
                return false;
            }

            if (!this.ag9R())
            {
                return true;
            }

            return !(node is ygtk.ogta);
        }
    }
}
