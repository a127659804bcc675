/*
 * Shows the pages of a toolbox definition as drawers in an accordion, and lets the user reorder
 * drawers, tear one off into a new floating panel, drag the whole panel out of its dock, or merge
 * another panel into this one. The constructor builds the layout and creates one drawer per
 * definition item. Every later change to the drawers is written back to the same ErVo.DataDocker.
 * The accordion's mouse handlers track one press at a time: a 1000 ms hold timer and an 8-unit
 * movement threshold decide between selecting a drawer, dragging a drawer and dragging the panel.
 * While FloatingWindow is set, a second set of handlers moves that window. EnterUpdate sets the
 * shared isUpdating flag, which makes mouse-move and resize handling return early, and the nested
 * ToolBoxAccordion shortens or restores drawer captions so they fit the width.
 */
using System;
using System.Collections.Generic;

namespace grNJ
{
    /// <summary>
    /// A panel of toolbox drawers that can be docked or floated in its own window.
    /// </summary>
    public class ToolBoxPanel : WUWq.GridDefinition, FoP.Bo6
    {
        /// <summary>
        /// Backing field for Accordion; the constructor subscribes the mouse and TopDrawerChanged
        /// handlers on this instance, so replacing it through the setter leaves those handlers on
        /// the old accordion.
        /// </summary>
        private ToolBoxAccordion accordion;
        /// <summary>
        /// Every page is obtained through MainWindow.MLC from a definition item, and floating,
        /// docking and tear-off all go through this window.
        /// </summary>
        public readonly RL0.CLe MainWindow;
        private readonly vUEa.oUEl headerBar;
        /// <summary>
        /// Changed only through SetUpdating, which EnterUpdate hands out; while true,
        /// OnAccordionMouseMove and OnResize return at once.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// The drawer under the mouse at the last press; set through PressedDrawer so that its erNN
        /// flag is kept in step.
        /// </summary>
        private Srgv.drgf pressedDrawer;
        /// <summary>
        /// Set from pressedDrawer once a drawer drag starts; ResetDrag clears it only when
        /// PressedDrawer is not null.
        /// </summary>
        private Srgv.drgf draggedDrawer;
        /// <summary>
        /// The separator picked by vL0K as the drop position for another panel; HL0u reads it
        /// through rL0l.
        /// </summary>
        private Jes.AeF dropSeparator;
        /// <summary>
        /// Becomes true once the mouse has passed the movement threshold after a press, so the
        /// following mouse-up does not treat the press as a click.
        /// </summary>
        private bool hasMoved;
        /// <summary>
        /// Null while no press is active; OnAccordionMouseMove ignores moves in that case, and
        /// mouse-up and double-click set it back to null.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D? mouseDownLocation;
        /// <summary>
        /// The press point relative to the pressed drawer's X position, with the press Y left as it
        /// was; DetachDrawer uses it to place the torn-off panel.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D dragOffset;
        /// <summary>
        /// Created on the first press and then reused; Dispose disposes it and sets it to null.
        /// </summary>
        private zUR5.xURP holdTimer;
        private bool isDragging;
        /// <summary>
        /// Non-null exactly while the panel floats, because IsFloating tests this field through
        /// FloatingWindow.
        /// </summary>
        private TdB.Ddi floatingWindow;
        /// <summary>
        /// Assigned only through Definition, whose setter calls PrVz on the old and new
        /// definitions.
        /// </summary>
        private ErVo.DataDocker definition;

        /// <summary>
        /// The accordion.
        /// </summary>
        public ToolBoxAccordion Accordion
        {
            get { return accordion; }
            set { accordion = value; }
        }

        /// <summary>
        /// Counts the drawers again on every read. The drag logic uses it to keep a lone drawer
        /// from being dragged on its own.
        /// </summary>
        new public int Count => eVaz.mVap.Count(Accordion.Drawers);

        /// <summary>
        /// The cast throws InvalidCastException when MainWindow.Client is not a qsM.MsA.
        /// </summary>
        new public qsM.MsA Client => (qsM.MsA)MainWindow.Client;

        /// <summary>
        /// Creates the drawer interface.
        /// </summary>
        public ToolBoxPanel(RL0.CLe mainWindow, ErVo.DataDocker toolboxDefinition)
        {
            // MainWindow and Definition must both be set before LoadDrawers runs at the end of the
            // constructor, because it reads the definition's items and looks up their pages
            // through MainWindow.
            MainWindow = mainWindow;
            // Assigned through the property, so the definition's PrVz receives this panel.
            Definition = toolboxDefinition;
            // Four sizes in order. Index 0 is the 15-unit entry that ShowHeader toggles and that
            // EndFloatingMove passes to KdD as 15. The second entry uses the theme's hUGq value,
            // the same value LayoutSize returns when the panel is collapsed.
            bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.Fixed(15d, double.MinValue),
                iU02.GridSize.Fixed(gUig.yUir.Current.hUGq(), double.MinValue),
                iU02.GridSize.Fixed(1d, double.MinValue),
                iU02.GridSize.PUWI
            });
            // A single PUWI size for the other grid direction.
            iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            // Header
            var closeButton = new oOIL.zOIq();
            // The close button is a 12 by 12 custom-drawn Close control; its click handler hides
            // the panel.
            closeButton.KO99(new BAW8.BoundingBox(10d, 0d, 7d, 1d));
            closeButton.hOIP(Quaratia.Platform.WindowlessControls.CustomDrawType.Close);
            closeButton.Size = new global::Geometry.Size2D(12d, 12d);
            closeButton.BO9L(new global::Geometry.Size2D(12d, 12d));
            closeButton.JOyk(false);
            closeButton.GOLJ(new EventHandler<b14t.c14w>(OnCloseClick));

            // Header bar
            headerBar = new vUEa.oUEl(
                B12G.C123.G1pF() == Quaratia.Platform.OS.PC ? Quaratia.Platform.LayoutAlignment.End : Quaratia.Platform.LayoutAlignment.Start,
                Quaratia.Platform.LayoutAlignment.Center,
                new BAW8.BoundingBox(0d, 0d));
            headerBar.Content = closeButton;
            headerBar.DLlo(lLQ0.ELQe.ULf1(34986));

            // Pressing the header starts moving the floating window. The up and move handlers are
            // added here for the header itself, while HookFloatingEvents adds the same pair to the
            // accordion only while the panel floats.
            headerBar.MouseDown += OnHeaderMouseDown;
            headerBar.BOHJ(new EventHandler<q1JU.P1J1>(OnFloatingMouseUp));
            headerBar.hOHz(new EventHandler<q1JU.P1J1>(OnFloatingMouseMove));

            // The accordion's own mouse handlers run whether or not the panel floats; the floating
            // handlers are added to them later, not put in their place.
            Accordion = new ToolBoxAccordion();
            Accordion.TopDrawerChanged += OnTopDrawerChanged;
            Accordion.MouseDown += OnAccordionMouseDown;
            Accordion.BOHJ(new EventHandler<q1JU.P1J1>(OnAccordionMouseUp));
            Accordion.hOHz(new EventHandler<q1JU.P1J1>(OnAccordionMouseMove));
            Accordion.NOTg(new EventHandler<q1JU.P1J1>(OnAccordionDoubleClick));

            // Filler at the bottom
            var filler = new MUnC.gUnD(false);
            // A horizontal filler of height 1 at the end of the child list.
            filler.Vertical = false;
            filler.Height = 1d;

            // Children are added in the order header bar, accordion, filler.
            WOFX(new XOFN.YOFg[]
            {
                headerBar,
                Accordion,
                filler
            });

            // Definition order is already known, so LoadDrawers does not write it back.
            LoadDrawers();

            // Falls back to the first drawer when no drawer has the stored selected key.
            Accordion.SelectDrawer(Definition.SelectedTabKey);
            // The header stays hidden until the first floating move ends in EndFloatingMove.
            ShowHeader(false);
            DLlo(lLQ0.ELQe.ULf1(30244));
        }

        /// <summary>
        /// e.Value holds the old and the new top drawer. The old top drawer's page is taken out of
        /// the panel; if the client's eLnZ returns that page, vLn0(null, null) is called first. The
        /// new top drawer's page is then added through vOFS.
        /// </summary>
        private void OnTopDrawerChanged(object sender, V15o.N15m<ValueTuple<Srgv.drgf, Srgv.drgf>> e)
        {
            var oldPage = e.Value.Item1?.Irgz;
            if (oldPage != null)
            {
                if (ReferenceEquals(oldPage.Client.eLnZ(), oldPage))
                    oldPage.Client.vLn0(null, null);
                ALWB(oldPage);
            }
            if (e.Value.Item2 != null)
            {
                vOFS(e.Value.Item2.Irgz, true);
            }
        }

        /// <summary>
        /// The close button passes true, so the pages are hidden and stay in the definition instead
        /// of being removed.
        /// </summary>
        private void OnCloseClick(object sender, b14t.c14w e)
        {
            using (MainWindow.zLW())
            {
                Close(true);
            }
        }

        /// <summary>
        /// Shows or hides the header.
        /// </summary>
        public void ShowHeader(bool show)
        {
            // Index 0 is the header's 15-unit grid entry set up in the constructor.
            PUWY(0, show);
        }

        /// <summary>
        /// Adds a drawer for each page of the toolbox definition.
        /// </summary>
        public void LoadDrawers()
        {
            // Runs inside EnterUpdate, so resize events caused by loading cannot overwrite the
            // stored width.
            using (EnterUpdate())
            {
                foreach (var item in Definition.irIc())
                {
                    // A drawer is added for every item returned by irIc whatever its Visible flag;
                    // the flag is only copied to the page.
                    var page = MainWindow.MLC(item.TVgz());
                    page.Visible = item.Visible;
                    AddPage(page, false, false);
                }
            }
        }

        /// <summary>
        /// Shows a page in the drawers, inserting it in the order kept by the toolbox definition.
        /// </summary>
        public void ShowPage(DrNV.VrNc page, bool select)
        {
            // When the page already has a drawer, nothing is inserted; it is only brought to the
            // top if select is true.
            var drawer = Accordion.FindDrawerForPage(page);
            if (drawer != null)
            {
                if (select)
                    Accordion.TopDrawer = drawer;
                return;
            }

            // Finds the insert position. The loop walks the drawers in order and stops at the
            // first one whose definition tab index is greater than the page's, taking that
            // drawer's stored bUW9 value. Otherwise it uses the last drawer's value plus one.
            // Example: drawers with tab indices 0 and 2 store 1 and 3, and the page has tab index
            // 1. The first drawer gives index 2, then the second drawer matches, so the page is
            // inserted at 3. With no drawers the index stays 1.
            int order = Definition.TabIndex(page.UL00());
            int index = 1;
            foreach (var existing in Accordion.Drawers)
            {
                int existingIndex = global::Prototype.Library.Core.ControlExtensions.GetValue<int>(existing, eUWF.ConnectionSettings.bUW9);
                if (order < Definition.TabIndex(existing.Yrga()))
                {
                    index = existingIndex;
                    break;
                }
                index = existingIndex + 1;
            }

            // Marked visible in the definition before the drawer exists.
            Definition.SetTabVisibility(page, true);
            using (Accordion.DeferTruncation(true))
            {
                // The new drawer also goes on top when it is the definition's selected tab, even
                // if select is false.
                Accordion.InsertDrawer(page, index, select || Definition.SelectedTabKey == page.UL00());
            }
        }

        /// <summary>
        /// Stores the position of a drawer in the toolbox definition.
        /// </summary>
        private void StoreDrawerOrder(Srgv.drgf drawer)
        {
            // Stores the drawer's place as the key of the drawer before it, or null when it is
            // first. Example: drawers A, B, C; storing C gives index 2 and previousKey B.
            int index = eVaz.mVap.eVRb<Srgv.drgf>(Accordion.Drawers, drawer);
            string previousKey = index > 0 ? eVaz.mVap.yVRs<Srgv.drgf>(Accordion.Drawers, index - 1).Yrga() : null;
            Definition.urVf(drawer.Yrga(), previousKey);
        }

        /// <summary>
        /// Adds a page to the drawers.
        /// </summary>
        /// <param name="page">The page to add.</param>
        /// <param name="select">Show the new page in the drawer.</param>
        /// <param name="storeOrder">Store the position in the toolbox definition.</param>
        public void AddPage(DrNV.VrNc page, bool select = false, bool storeOrder = true)
        {
            // Appends the drawer at the end; the order is written back only when storeOrder is
            // true.
            var drawer = Accordion.AddDrawer(page, select);
            if (!storeOrder)
                return;
            StoreDrawerOrder(drawer);
        }

        /// <summary>
        /// Adds the visible pages of another toolbox definition to this panel.
        /// </summary>
        public void MergeDefinition(ErVo.DataDocker other, int index = -1)
        {
            // The three scopes are released in reverse order, MainWindow's zLW scope first.
            using (EnterUpdate())
            using (Accordion.DeferTruncation(true))
            using (MainWindow.zLW())
            {
                // Reads rrIT of the other definition, not irIc as LoadDrawers does, and skips
                // hidden items.
                foreach (var item in other.rrIT)
                {
                    if (!item.Visible)
                        continue;
                    var page = MainWindow.MLC(item.TVgz());
                    // With -1, each page is appended and its order stored. Otherwise each page is
                    // inserted at index, and index then grows by 2, because each insert adds a
                    // drawer together with a separator (see InsertWithSeparator). Starting at 3,
                    // the pages go to 3, 5, 7, keeping their order after the drop separator.
                    if (index == -1)
                    {
                        AddPage(page, false, true);
                    }
                    else
                    {
                        var drawer = Accordion.InsertDrawer(page, index, false);
                        StoreDrawerOrder(drawer);
                        index = index + 2;
                    }
                }
                // The other panel's FrIO is copied, so GetFloatingSize then returns the other
                // panel's stored size.
                Definition.FrIO = other.FrIO;
                // The drawer with the other definition's selected key goes on top after the merge.
                Accordion.TopDrawer = Accordion.FindDrawer(other.SelectedTabKey);
            }
        }

        /// <summary>
        /// Removes a page from the drawers. The panel closes when no drawer is left.
        /// </summary>
        public void RemovePage(DrNV.VrNc page, bool hiding, Srgv.drgf drawer = null)
        {
            // DetachDrawer passes the dragged drawer so that no lookup by key is needed.
            if (drawer == null)
                drawer = Accordion.FindDrawerForPage(page);
            // Read before the drawer is removed, since removal can change which drawer is on top.
            bool wasTop = drawer.JrgJ();

            using (Accordion.DeferTruncation(true))
            using (Accordion.VOFf(false))
            {
                Accordion.RemoveDrawer(drawer);
                // Hiding keeps the page in the definition as invisible; otherwise trVe is given
                // the page key.
                if (hiding)
                    Definition.SetTabVisibility(page, false);
                else
                    Definition.trVe(page.UL00());

                // When WV67 holds for the remaining drawers the panel closes, passing hiding on.
                // Otherwise, if the removed drawer was on top, the first remaining drawer takes
                // its place.
                if (eVaz.mVap.WV67(Accordion.Drawers))
                    Close(hiding);
                else if (wasTop)
                    Accordion.TopDrawer = eVaz.mVap.First<Srgv.drgf>(Accordion.Drawers);
            }
        }

        /// <summary>
        /// A double-click floats a docked panel and cancels the press, so the moves and the hold
        /// timer that follow do nothing.
        /// </summary>
        private void OnAccordionDoubleClick(object sender, q1JU.P1J1 e)
        {
            if (IsFloating)
                return;
            Float();
            mouseDownLocation = null;
            holdTimer?.Stop();
        }

        /// <summary>
        /// Starts floating.
        /// </summary>
        public void Float()
        {
            // EnterUpdate keeps OnResize from storing the width the panel gets while BFg moves it.
            using (EnterUpdate())
                MainWindow.BFg(this);
        }

        /// <summary>
        /// Accepts another ToolBoxPanel dropped on this one, but only while vL0K has chosen a drop
        /// position. A DrawerSeparator target merges at its stored bUW9 position; any other target
        /// appends. The other panel is then closed without hiding, which clears its items only
        /// after MergeDefinition has read them. A panel that is docked and collapsed is then passed
        /// to BFg. Returns false when nothing is merged.
        /// </summary>
        public bool HL0u(XOFN.YOFg control)
        {
            if (rL0l() != null && control is ToolBoxPanel other)
            {
                using (MainWindow.zLW())
                {
                    if (rL0l() is DrawerSeparator)
                        MergeDefinition(other.Definition, global::Prototype.Library.Core.ControlExtensions.GetValue<int>(rL0l(), eUWF.ConnectionSettings.bUW9));
                    else
                        MergeDefinition(other.Definition, -1);
                    other.Close(false);
                    if (Definition.erIF == Quaratia.Platform.ToolBoxLayoutState.DockedCollapsed)
                        MainWindow.BFg(this);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// isUpdating is changed only through SetUpdating, which is passed to QVS4 along with the
        /// current value; callers hold the result in a using block for the work that must not be
        /// seen by mouse-move and resize handling.
        /// </summary>
        public IDisposable EnterUpdate()
        {
            return YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), isUpdating);
        }

        /// <summary>
        /// The setter clears erNN on the old drawer and sets it on the new one, calling COF6(false,
        /// false) on each after the change.
        /// </summary>
        private Srgv.drgf PressedDrawer
        {
            get { return pressedDrawer; }
            set
            {
                if (pressedDrawer != null)
                {
                    pressedDrawer.erNN = false;
                    pressedDrawer.COF6(false, false);
                }
                pressedDrawer = value;
                if (pressedDrawer != null)
                {
                    pressedDrawer.erNN = true;
                    pressedDrawer.COF6(false, false);
                }
            }
        }

        public Jes.AeF rL0l()
        {
            return dropSeparator;
        }

        public void vL0a(Jes.AeF value)
        {
            dropSeparator = value;
        }

        /// <summary>
        /// Hit test for dropping a panel here. If the location lies inside the accordion's GO90
        /// bounds combined with Rect(0, 13, 0, -15), it picks the separator just before the first
        /// drawer whose bA4b exceeds location.X. If no drawer matches, it picks the last child. It
        /// then returns this panel. Outside those bounds, the drop target is cleared and null is
        /// returned.
        /// </summary>
        public FoP.Bo6 vL0K(global::Quaratia.Geometry.Vector2D location)
        {
            global::Geometry.Rect bounds = Accordion.GO90() + new global::Geometry.Rect(0d, 13d, 0d, -15d);
            if (bounds.Contains(location))
            {
                vL0a(null);
                foreach (var drawer in Accordion.Drawers)
                {
                    bounds = drawer.GO90();
                    if (location.X < bounds.bA4b())
                    {
                        vL0a((DrawerSeparator)Accordion.mOFa(Accordion.vOFK(drawer) - 1));
                        break;
                    }
                }
                if (rL0l() == null)
                    vL0a((DrawerSeparator)eVaz.mVap.Last<XOFN.YOFg>(Accordion));
                return this;
            }
            vL0a(null);
            return null;
        }

        /// <summary>
        /// Once the mouse has moved far enough from where it was pressed, either moves the pressed
        /// drawer within the accordion, tears it off into a new floating panel, or drags the whole panel.
        /// </summary>
        private void OnAccordionMouseMove(object sender, q1JU.P1J1 e)
        {
            // Repeats the checks described above in order: no update is running, a press is
            // active, and the mouse has moved more than 8 units from the press as measured by
            // CASy.
            var location = e.Location;
            if (isUpdating)
                return;
            if (!mouseDownLocation.HasValue)
                return;
            if (!(eAZd.PAZt.CASy(location, mouseDownLocation.Value) > 8d))
                return;

            hasMoved = true;
            // Drawer dragging needs a pressed drawer and at least two drawers, since the pressed
            // drawer is one of them; a lone drawer falls through to dragging the whole panel.
            if (pressedDrawer != null && Count != 1)
            {
                IsDragging = true;
                draggedDrawer = pressedDrawer;
                var target = Accordion.FindDrawerAt(location);
                // Nothing happens over the dragged drawer itself, or inside the accordion where no
                // drawer is hit, such as over a separator. Outside the accordion the drawer is
                // torn off.
                if (target == draggedDrawer)
                    return;
                if (target == null && Accordion.GO90().Contains(location))
                    return;

                using (EnterUpdate())
                using (Accordion.DeferTruncation(true))
                using (MainWindow.zLW())
                {
                    if (target == null)
                        DetachDrawer(location);
                    else
                        MoveDrawer(target, draggedDrawer);
                }
                Accordion.bOFW();
                return;
            }

            // A floating panel is moved by the floating handlers, so only a docked panel is
            // dragged here, and only with the left button.
            if (IsFloating)
                return;
            if (!global::Quaratia.Platform.PlatformEnumExtensions.Left(e.J1JM()))
                return;

            using (EnterUpdate())
            using (Accordion.DeferTruncation(true))
            using (MainWindow.zLW())
            {
                StartPanelDrag(location);
            }
        }

        /// <summary>
        /// Takes the whole panel out of its dock and starts dragging it.
        /// </summary>
        private void StartPanelDrag(global::Quaratia.Geometry.Vector2D location)
        {
            // The screen location is computed first, while the panel is still in its parent.
            var screenLocation = Accordion.uOFt(location);
            ResetDrag();
            // A parent of type drV1.CrVy releases the panel through SrVO; any other parent removes
            // it as a child.
            if (vO9I() is drV1.CrVy dock)
                dock.SrVO(this);
            else
                vO9I().ALWB(this);
            // mouseDownLocation has a value here because OnAccordionMouseMove returned earlier
            // when it did not.
            MainWindow.QL8(this, screenLocation, mouseDownLocation.Value, GetFloatingSize());
        }

        /// <summary>
        /// Moves a drawer to the position of another drawer, in the accordion and in the toolbox definition.
        /// </summary>
        private void MoveDrawer(Srgv.drgf target, Srgv.drgf drawer)
        {
            // Both positions come from the bUW9 value; -1 on either side leaves the order as it
            // is.
            int targetIndex = global::Prototype.Library.Core.ControlExtensions.GetValue<int>(target, eUWF.ConnectionSettings.bUW9);
            int drawerIndex = global::Prototype.Library.Core.ControlExtensions.GetValue<int>(drawer, eUWF.ConnectionSettings.bUW9);
            if (targetIndex == -1 || drawerIndex == -1)
                return;
            // The accordion and the definition are updated together so that the stored order
            // matches the drawers on screen.
            Accordion.keB(targetIndex, drawerIndex, false);
            Definition.IrVQ(target.Yrga(), drawer.Yrga());
        }

        /// <summary>
        /// Removes the dragged drawer from this panel and floats it in a new panel of its own.
        /// </summary>
        private void DetachDrawer(global::Quaratia.Geometry.Vector2D location)
        {
            // The page is taken before RemovePage. Passing hiding false removes the key from this
            // definition, so the page moves instead of being hidden. At least one drawer remains,
            // because dragging needed two or more.
            var page = draggedDrawer.Irgz;
            RemovePage(page, false, draggedDrawer);
            ResetDrag();

            // The new definition copies this one's hrVC and VrVk values and holds only the
            // torn-off page. It is given to LLS before the panel is built, because the constructor
            // loads its drawers from it.
            var newDefinition = new ErVo.DataDocker();
            newDefinition.FrVR(Definition.hrVC());
            newDefinition.IrV7(Definition.VrVk());
            newDefinition.yrVv(page.UL00());
            MainWindow.LLS(newDefinition);

            var panel = new ToolBoxPanel(MainWindow, newDefinition);
            // Shifts the press offset 16 units along X. Example: a press at X 120 on a drawer at X
            // 100 gives a dragOffset X of 20 and an offset X of 36.
            var offset = dragOffset + new global::Quaratia.Geometry.Vector2D(16d, 0d);
            using (panel.EnterUpdate())
                MainWindow.QL8(panel, Accordion.uOFt(location), offset, GetFloatingSize());
        }

        /// <summary>
        /// Brings the pressed drawer to the top if the mouse was not dragged.
        /// </summary>
        private void OnAccordionMouseUp(object sender, q1JU.P1J1 e)
        {
            // A press released without moving past the threshold counts as a click and brings the
            // pressed drawer to the top.
            if (!hasMoved && PressedDrawer?.Irgz != null)
                Accordion.TopDrawer = PressedDrawer;
            ResetDrag();
            mouseDownLocation = null;
            hasMoved = false;
        }

        /// <summary>
        /// The setter changes the cursor only when the value actually changes, so repeated sets do
        /// nothing.
        /// </summary>
        private bool IsDragging
        {
            get { return isDragging; }
            set
            {
                if (isDragging == value)
                    return;
                isDragging = value;
                if (isDragging)
                    Host.SetCursor(BMwZ.mMwX.KMtL(), false);
                else
                    Host.ResetCursor();
            }
        }

        /// <summary>
        /// Fires when the mouse is pressed down on a drawer.
        /// </summary>
        private void OnAccordionMouseDown(object sender, q1JU.P1J1 e)
        {
            // Every press calls aLne(null) on the client before the drawer under the mouse is
            // looked up.
            Client.aLne(null);
            hasMoved = false;
            PressedDrawer = Accordion.FindHoveredDrawer();

            mouseDownLocation = e.Location;
            if (PressedDrawer != null)
            {
                Accordion.iOs5(true);
                // Example: a press at (120, 8) on a drawer at X 100 gives dragOffset (20, 8).
                dragOffset = mouseDownLocation.Value - new global::Quaratia.Geometry.Vector2D(PressedDrawer.Location.X, 0d);
            }

            // The 1000 ms timer is created once and restarted on every press; ResetDrag and a
            // double-click stop it.
            if (holdTimer == null)
                holdTimer = B12G.C123.h12m(1000d, false, new EventHandler(OnHoldTimerElapsed), lLQ0.ELQe.ULf1(35042), false);
            holdTimer.Start();
        }

        /// <summary>
        /// Fires when the mouse button has been held down for a while.
        /// </summary>
        private void OnHoldTimerElapsed(object sender, EventArgs e)
        {
            // Holding the button for 1000 ms shows the drag cursor even without movement.
            IsDragging = true;
        }

        /// <summary>
        /// Stops the hold timer and releases the pressed and dragged drawers.
        /// </summary>
        private void ResetDrag()
        {
            // Stops the timer first so it cannot set IsDragging again after the reset.
            holdTimer?.Stop();

            if (PressedDrawer != null)
            {
                Accordion.iOs5(false);
                PressedDrawer = null;
                draggedDrawer = null;
            }

            IsDragging = false;
        }

        /// <summary>
        /// Size of the floating window: the stored size if there is one, 300x600 when collapsed,
        /// otherwise the current size.
        /// </summary>
        public global::Geometry.Size2D GetFloatingSize()
        {
            // Example: a zero stored size on a collapsed panel gives 300 by 600; a nonzero stored
            // size is returned whatever the layout state.
            if (Definition.FrIO.Size != global::Geometry.Size2D.Zero)
                return Definition.FrIO.Size;
            if (IsCollapsed)
                return new global::Geometry.Size2D(300d, 600d);
            return Size;
        }

        /// <summary>
        /// Determines whether the panel is floating.
        /// </summary>
        public bool IsFloating => FloatingWindow != null;

        /// <summary>
        /// The window holding the panel while it floats.
        /// </summary>
        public TdB.Ddi FloatingWindow
        {
            // Assigning the same window again is ignored, so the floating handlers are never added
            // twice.
            get { return floatingWindow; }
            set
            {
                if (floatingWindow == value)
                    return;
                if (floatingWindow != null)
                    UnhookFloatingEvents();
                floatingWindow = value;
                if (floatingWindow != null)
                    HookFloatingEvents();
            }
        }

        /// <summary>
        /// Closes the panel. When hiding, its pages are hidden; otherwise they are removed from the toolbox definition.
        /// </summary>
        public void Close(bool hiding = false)
        {
            // Hiding marks each page and each item invisible and keeps the items. Otherwise the
            // items are cleared and the definition is given to KLZ.
            if (hiding)
            {
                foreach (var item in Definition.irIc())
                {
                    MainWindow.MLC(item.TVgz()).Visible = false;
                    item.Visible = false;
                }
            }
            else
            {
                Definition.rrIT.Clear();
                MainWindow.KLZ(Definition);
            }

            // After this the definition is detached and Definition is null, so the panel must not
            // be used once Close has run; Dispose follows at the end.
            COF5();
            DetachTopPage();
            Definition.PrVz(null);
            Definition = null;

            // Closes the floating window if there is one and removes the panel from its parent if
            // it has one.
            FloatingWindow?.CloseWindow();
            vO9I()?.ALWB(this);
            Dispose();
        }

        public override void Dispose()
        {
            // The hold timer is disposed and set to null, so a later press would create a new one.
            base.Dispose();
            holdTimer?.Dispose();
            holdTimer = null;
        }

        /// <summary>
        /// Takes the top drawer's page out of the panel, as OnTopDrawerChanged does for an old top
        /// drawer.
        /// </summary>
        private void DetachTopPage()
        {
            var page = Accordion.TopDrawer?.Irgz;
            if (page == null)
                return;
            ALWB(Accordion.TopDrawer?.Irgz);
        }

        /// <summary>
        /// Adds the mouse hooks used to move the floating window.
        /// </summary>
        private void HookFloatingEvents()
        {
            // Added alongside the accordion's docked handlers, so both sets run while the panel
            // floats.
            Accordion.MouseDown += OnFloatingAccordionMouseDown;
            Accordion.BOHJ(new EventHandler<q1JU.P1J1>(OnFloatingMouseUp));
            Accordion.hOHz(new EventHandler<q1JU.P1J1>(OnFloatingMouseMove));
        }

        /// <summary>
        /// Removes the mouse hooks used to move the floating window.
        /// </summary>
        private void UnhookFloatingEvents()
        {
            Accordion.MouseDown -= OnFloatingAccordionMouseDown;
            Accordion.gOH2(new EventHandler<q1JU.P1J1>(OnFloatingMouseUp));
            Accordion.AOTx(new EventHandler<q1JU.P1J1>(OnFloatingMouseMove));
            // Also calls iOs5(false) on the accordion, matching the iOs5(true) set when a press or
            // floating move begins.
            Accordion.iOs5(false);
        }

        private void OnFloatingMouseMove(object sender, q1JU.P1J1 e)
        {
            // Moves only between BeginFloatingMove and EndFloatingMove; the sender's location is
            // converted to screen coordinates first.
            if (FloatingWindow.IsMoving)
                MoveFloatingWindow(((XOFN.YOFg)sender).uOFt(e.Location));
        }

        /// <summary>
        /// Moves the floating window once the mouse has moved past the threshold.
        /// </summary>
        public void MoveFloatingWindow(global::Quaratia.Geometry.Vector2D screenLocation)
        {
            // The window stays in place until the distance from the header press point, measured
            // by CASy, exceeds MovingThreshold.
            var delta = screenLocation - FloatingWindow.HeaderMouseDownScreenLoc;
            if (!(eAZd.PAZt.CASy(delta, global::Quaratia.Geometry.Vector2D.Zero) > FloatingWindow.MovingThreshold))
                return;

            // The window manager gets the window rectangle and attached windows recorded at the
            // press, then MainWindow's KL5 is given the same screen location.
            FloatingWindow.WindowManager.gde(FloatingWindow, screenLocation, FloatingWindow.MouseDownWindowRect.Location, delta, FloatingWindow.MouseDownAttachedWindowsForMove);
            MainWindow.KL5(this, screenLocation);
            Host.SetCursor(BMwZ.mMwX.KMtL(), true);
            IsDragging = true;
        }

        private void OnFloatingMouseUp(object sender, q1JU.P1J1 e)
        {
            EndFloatingMove();
        }

        /// <summary>
        /// Ends moving the floating window, unless it was docked.
        /// </summary>
        public void EndFloatingMove()
        {
            Accordion.iOs5(false);
            IsDragging = false;
            // When a move is in progress and MainWindow's ELP accepts the panel, the method
            // returns before the floating state is reset.
            if (FloatingWindow.IsMoving && MainWindow.ELP(this))
                return;

            // Clears everything BeginFloatingMove recorded, so the next press starts from scratch.
            FloatingWindow.SetOpacity(1d);
            FloatingWindow.HeaderMouseDownScreenLoc = global::Quaratia.Geometry.Vector2D.Zero;
            FloatingWindow.MouseDownWindowRect = global::Geometry.Rect.Empty;
            FloatingWindow.MouseDownAttachedWindowsForMove = null;
            FloatingWindow.IsMoving = false;

            // The header is shown only once. The 15 given to KdD matches the header's 15-unit grid
            // entry.
            if (headerBar.Visible)
                return;
            using (VOFf(true))
            {
                ShowHeader(true);
                FloatingWindow.WindowManager.KdD(FloatingWindow, 15, false);
            }
        }

        /// <summary>
        /// Fires when the header is pressed outside its close button.
        /// </summary>
        private void OnHeaderMouseDown(object sender, q1JU.P1J1 e)
        {
            // A press inside the close button's bounds does not start a move, so the button can
            // still be clicked.
            var buttonBounds = ((vUEa.oUEl)sender).Content.GO90();
            if (!buttonBounds.Contains(e.Location))
                BeginFloatingMove(((XOFN.YOFg)sender).uOFt(e.Location));
        }

        /// <summary>
        /// Fires when the mouse is pressed on the accordion of a floating panel.
        /// </summary>
        private void OnFloatingAccordionMouseDown(object sender, q1JU.P1J1 e)
        {
            // On a floating panel with several drawers, a press on a drawer is left to drawer
            // dragging; with one drawer, or away from the drawers, the press moves the window.
            if (Count > 1 && Accordion.FindHoveredDrawer() != null)
                return;
            BeginFloatingMove(((XOFN.YOFg)sender).uOFt(e.Location));
        }

        /// <summary>
        /// Starts moving the floating window from the given screen location.
        /// </summary>
        public void BeginFloatingMove(global::Quaratia.Geometry.Vector2D screenLocation)
        {
            // Records the state that MoveFloatingWindow reads and EndFloatingMove clears;
            // FloatingWindow must not be null.
            Accordion.iOs5(true);
            FloatingWindow.HeaderMouseDownScreenLoc = screenLocation;
            FloatingWindow.MouseDownAttachedWindowsForMove = FloatingWindow.WindowManager.Lda(FloatingWindow);
            FloatingWindow.MouseDownWindowRect = FloatingWindow.Rect;
            FloatingWindow.IsMoving = true;
            FloatingWindow.BeforeDrag();

            IsDragging = true;
        }

        /// <summary>
        /// The toolbox definition which holds the pages of this panel.
        /// </summary>
        public ErVo.DataDocker Definition
        {
            get { return definition; }
            // The old definition is given PrVz(null) before the new one receives this panel.
            set
            {
                if (definition != null)
                    definition.PrVz(null);
                definition = value;
                if (definition != null)
                    definition.PrVz(this);
            }
        }

        /// <summary>
        /// Tests whether the toolbox is docked and collapsed.
        /// </summary>
        public bool IsCollapsed =>
            Definition.erIF == Quaratia.Platform.ToolBoxLayoutState.DockedCollapsed;

        /// <summary>
        /// Collapsed gives a fixed size equal to the theme's hUGq value; otherwise a proportional
        /// size built from VrVk, hUGq and double.MaxValue.
        /// </summary>
        public iU02.GridSize LayoutSize
        {
            get
            {
                if (IsCollapsed)
                    return iU02.GridSize.Fixed(gUig.yUir.Current.hUGq(), double.MinValue);
                return iU02.GridSize.Proportional(Definition.VrVk(), gUig.yUir.Current.hUGq(), double.MaxValue);
            }
        }

        /// <summary>
        /// Uses the stored width that OnResize keeps up to date while the panel is docked.
        /// </summary>
        public iU02.GridSize WidthSize =>
            iU02.GridSize.Fixed(Definition.hrVC(), double.MinValue);

        /// <summary>
        /// Stores the width only while docked and not updating, and never a zero or negative width.
        /// </summary>
        protected override void OnResize(m12L.X12q e)
        {
            base.OnResize(e);
            if (IsFloating || isUpdating)
                return;
            if (Width > 0d)
                Definition.FrVR(Width);
        }

        private void SetUpdating(bool value)
        {
            isUpdating = value;
        }

        /// <summary>
        /// The drawers of a panel, side by side with separators between them.
        /// </summary>
        public class ToolBoxAccordion : Lej.NeH<DrawerSeparator>
        {
            /// <summary>
            /// Handlers are added with true and removed through this WeakEvent; TopDrawer raises
            /// it.
            /// </summary>
            private readonly lIy9.WeakEvent<V15o.N15m<ValueTuple<Srgv.drgf, Srgv.drgf>>> topDrawerChanged;
            private Srgv.drgf topDrawer;
            /// <summary>
            /// The common truncate level given to the drawers other than the top one;
            /// UpdateTruncation moves it one enum step at a time between None and OneLetter.
            /// </summary>
            private Quaratia.Client.ToolBoxes.TruncateLevels truncateLevel;
            private bool isUpdating;
            /// <summary>
            /// Null means no truncation is waiting; true means UpdateTruncation runs when the
            /// update ends.
            /// </summary>
            private bool? pendingTruncation;
            /// <summary>
            /// Set when TryShrinkLastFiller could not run because the width was zero; OnResize
            /// tries again.
            /// </summary>
            private bool fillerPending;
            /// <summary>
            /// The width at the last truncation update, compared in OnResize.
            /// </summary>
            private double lastWidth;

            /// <summary>
            /// Passes false to the base constructor; the accordion sets up only its event store
            /// here.
            /// </summary>
            public ToolBoxAccordion() : base(false)
            {
                topDrawerChanged = new lIy9.WeakEvent<V15o.N15m<ValueTuple<Srgv.drgf, Srgv.drgf>>>();
            }

            /// <summary>
            /// Brings the drawer with the given key to the top, or the first drawer if there is none.
            /// </summary>
            public void SelectDrawer(string toolboxKey)
            {
                // When no drawer has the key, the first drawer goes on top.
                var drawer = FindDrawer(toolboxKey);
                TopDrawer = drawer ?? eVaz.mVap.First<Srgv.drgf>(Drawers);
            }

            /// <summary>
            /// Fires when the top drawer changes.
            /// </summary>
            public event EventHandler<V15o.N15m<ValueTuple<Srgv.drgf, Srgv.drgf>>> TopDrawerChanged
            {
                add { topDrawerChanged.Add(value, true); }
                remove { topDrawerChanged.Remove(value); }
            }

            /// <summary>
            /// The total width of the drawers.
            /// </summary>
            private double TotalDrawerWidth =>
                eVaz.mVap.XVCn<Srgv.drgf>(Drawers, t => t.Width);

            /// <summary>
            /// The drawer on top. The old top drawer takes the common truncate level, the new one takes
            /// the level the old top drawer had.
            /// </summary>
            public Srgv.drgf TopDrawer
            {
                get { return topDrawer; }
                set
                {
                    if (topDrawer == value)
                        return;
                    // The event arguments capture the old and new top drawer before the field
                    // changes.
                    var args = new V15o.N15m<ValueTuple<Srgv.drgf, Srgv.drgf>>(new ValueTuple<Srgv.drgf, Srgv.drgf>(topDrawer, value));
                    using (DeferTruncation(true))
                    {
                        var level = Quaratia.Client.ToolBoxes.TruncateLevels.None;

                        // The old top drawer gives up its own level, which the new top drawer
                        // takes, and drops to the common level. With no old top drawer, the new
                        // one starts at None.
                        if (TopDrawer != null)
                        {
                            topDrawer.rrg2(false);
                            level = topDrawer.Irg5();
                            topDrawer.vrg4(truncateLevel);
                        }

                        topDrawer = value;
                        // Returning inside the using block skips the event, so clearing the top
                        // drawer to null raises no TopDrawerChanged.
                        if (topDrawer == null)
                            return;

                        topDrawer.rrg2(true);
                        topDrawer.vrg4(level);
                    }
                    // Raised after the deferral scope has been left.
                    topDrawerChanged.Raise(this, args);
                }
            }

            /// <summary>
            /// While updating, truncation is deferred until the update ends.
            /// </summary>
            public bool IsUpdating
            {
                get { return isUpdating; }
                set
                {
                    if (isUpdating == value)
                        return;
                    isUpdating = value;
                    if (isUpdating)
                        return;
                    // When the update ends, a waiting truncation runs, unless xOsn() holds, and
                    // the waiting request is cleared. isUpdating is already false, so
                    // UpdateTruncation does not defer again.
                    if (pendingTruncation == true && !xOsn())
                    {
                        UpdateTruncation();
                        pendingTruncation = null;
                    }
                }
            }

            /// <summary>
            /// Defers truncation until the returned object is disposed.
            /// </summary>
            public IDisposable DeferTruncation(bool? doFire = null)
            {
                // IsUpdating is set before pendingTruncation. On release, the setter therefore
                // runs a waiting truncation before the field is set back to null. Every caller
                // here passes true, so each scope ends with a truncation pass. The default null
                // runs one only if UpdateTruncation was asked for during the scope.
                return YVS5.dVSP.QVS4(new bVak.tVal<bool>(value =>
                {
                    IsUpdating = value;
                    pendingTruncation = IsUpdating ? doFire : null;
                }), IsUpdating);
            }

            /// <summary>
            /// Adjusts the truncate levels so the drawer captions fit the width as well as possible.
            /// </summary>
            public void UpdateTruncation()
            {
                if (IsUpdating)
                {
                    // A request made during an update is recorded; a value already set by
                    // DeferTruncation is kept.
                    if (!pendingTruncation.HasValue)
                        pendingTruncation = true;
                    return;
                }
                if (Width == 0d)
                    return;

                int count = eVaz.mVap.Count(Drawers);
                // With zero or one drawer there is nothing to balance.
                if (count == 0 || count == 1)
                    return;

                // Allows 32 units plus 15 for each gap between drawers. Example: 3 drawers give
                // 62; with a width of 400 and drawers totalling 300, space is 38.
                int separatorsWidth = 32 + (count - 1) * 15;
                double space = Width - separatorsWidth - TotalDrawerWidth;

                // More than 5 units of slack expands captions: the top drawer first, one irgZ step
                // at a time while the step fits. Then the common level is lowered while the summed
                // irgZ of the other drawers is positive and fits. Any step that does not fit ends
                // the pass.
                if (space > 5d)
                {
                    // Expand captions while there is room
                    while (space > 5d)
                    {
                        if (topDrawer.Irg5() != Quaratia.Client.ToolBoxes.TruncateLevels.None)
                        {
                            double step = topDrawer.irgZ();
                            if (!(step <= space))
                                return;
                            topDrawer.irgS();
                            space = space - step;
                        }
                        else
                        {
                            if (truncateLevel == Quaratia.Client.ToolBoxes.TruncateLevels.None)
                                return;
                            double gain = eVaz.mVap.XVCn<Srgv.drgf>(Drawers, GetExpansionWidth);
                            if (!(gain > 0d) || !(gain <= space))
                                return;
                            truncateLevel = truncateLevel - 1;
                            SetTruncateLevel(truncateLevel);
                            space = space - gain;
                        }
                    }
                    return;
                }

                // Truncate captions until they fit
                while (space < 0d)
                {
                    // Raises the common level until it reaches OneLetter, then shortens only the
                    // top drawer through brgX until that fails. Space is measured again from the
                    // real widths after each step.
                    if (truncateLevel != Quaratia.Client.ToolBoxes.TruncateLevels.OneLetter)
                    {
                        truncateLevel = truncateLevel + 1;
                        SetTruncateLevel(truncateLevel);
                    }
                    else if (!topDrawer.brgX())
                    {
                        return;
                    }
                    space = Width - separatorsWidth - TotalDrawerWidth;
                }
            }

            /// <summary>
            /// Adds a drawer for a page at the end.
            /// </summary>
            public Srgv.drgf AddDrawer(DrNV.VrNc page, bool select = false)
            {
                // Inserts before the last child, which vL0K also treats as the closing separator.
                // Example: with 3 children the drawer goes to index 2.
                return InsertDrawer(page, eVaz.mVap.Count(this) - 1, select);
            }

            /// <summary>
            /// Inserts a drawer for a page at the given index.
            /// </summary>
            public Srgv.drgf InsertDrawer(DrNV.VrNc page, int index, bool select = false)
            {
                var drawer = new Srgv.drgf(page);

                // Selection happens inside the same VOFf scope as the insertion.
                using (VOFf(false))
                {
                    AddDrawerAt(index, drawer);
                    if (select)
                        TopDrawer = drawer;
                }

                return drawer;
            }

            /// <summary>
            /// Sets the truncate level.
            /// </summary>
            private void SetTruncateLevel(Quaratia.Client.ToolBoxes.TruncateLevels level)
            {
                // Sets the common level first, then applies it to the drawers that gVkc selects
                // with IsTopDrawer.
                truncateLevel = level;
                foreach (var drawer in eVaz.mVap.gVkc<Srgv.drgf>(Drawers, IsTopDrawer))
                    drawer.vrg4(truncateLevel);
            }

            /// <summary>
            /// Gets the drawer with the given key.
            /// </summary>
            public Srgv.drgf FindDrawer(string toolboxKey)
            {
                // Keys are compared with string equality.
                return eVaz.mVap.vV7G<Srgv.drgf>(Drawers, t => t.Yrga() == toolboxKey);
            }

            public Srgv.drgf FindDrawerForPage(DrNV.VrNc page)
            {
                return FindDrawer(page.UL00());
            }

            public Srgv.drgf FindHoveredDrawer()
            {
                return eVaz.mVap.vV7G<Srgv.drgf>(Drawers, t => t.YOs7());
            }

            /// <summary>
            /// Gets the drawer at the given point.
            /// </summary>
            public Srgv.drgf FindDrawerAt(global::Quaratia.Geometry.Vector2D point)
            {
                return eVaz.mVap.vV7G<Srgv.drgf>(Drawers, t => t.GO90().Contains(point));
            }

            /// <summary>
            /// Both overrides create separators with Create(true), while separators added next to
            /// drawers use Create(false).
            /// </summary>
            public override zeL.Neq tLWH()
            {
                return DrawerSeparator.Create(true);
            }

            public override zeL.Neq NLWT()
            {
                return DrawerSeparator.Create(true);
            }

            /// <summary>
            /// The drawers.
            /// </summary>
            public IEnumerable<Srgv.drgf> Drawers => eVaz.mVap.qVk1<Srgv.drgf>(mOsB());

            /// <summary>
            /// Removes a drawer and updates the last filler.
            /// </summary>
            public void RemoveDrawer(Srgv.drgf drawer)
            {
                // The last filler is fixed to 16 before the removal when 1 or 2 drawers are left.
                // Afterwards, 2 remaining drawers shrink it and 1 stretches it. Removing the only
                // drawer leaves it fixed at 16.
                if (eVaz.mVap.Count(Drawers) == 2 || eVaz.mVap.Count(Drawers) == 1)
                    FixLastFiller();

                ALWB(drawer);

                if (eVaz.mVap.Count(Drawers) == 2)
                    UpdateLastFiller();
                else if (eVaz.mVap.Count(Drawers) == 1)
                    StretchLastFiller();
            }

            /// <summary>
            /// Adds a drawer at the given index and updates the last filler.
            /// </summary>
            public void AddDrawerAt(int index, Srgv.drgf drawer)
            {
                // Same rule as RemoveDrawer: adding a second drawer fixes the filler, then shrinks
                // it; adding the first only stretches it, since there was no drawer to fix it for.
                if (eVaz.mVap.Count(Drawers) == 2 || eVaz.mVap.Count(Drawers) == 1)
                    FixLastFiller();

                InsertWithSeparator(iU02.GridSize.VUWy, drawer, index);

                if (eVaz.mVap.Count(Drawers) == 2)
                    UpdateLastFiller();
                else if (eVaz.mVap.Count(Drawers) == 1)
                    StretchLastFiller();
            }

            protected void InsertWithSeparator(iU02.GridSize size, Srgv.drgf drawer, int index)
            {
                // The drawer and a new Create(false) separator go to yew together, which is why
                // MergeDefinition steps its index by 2.
                yew(index, size, drawer, DrawerSeparator.Create(false), true);
            }

            public void FixLastFiller()
            {
                lei(eVaz.mVap.Last<XOFN.YOFg>(mOsB()), iU02.GridSize.Fixed(16d, double.MinValue), false);
                // A fixed filler no longer waits for a shrink, so a shrink left over from a
                // zero-width moment is dropped.
                fillerPending = false;
            }

            public void StretchLastFiller()
            {
                lei(eVaz.mVap.Last<XOFN.YOFg>(mOsB()), iU02.GridSize.Proportional(1d, 16d, double.MaxValue), false);
            }

            public void UpdateLastFiller()
            {
                fillerPending = !TryShrinkLastFiller();
            }

            /// <summary>
            /// Gives the last filler a small weight; fails while the accordion has no width.
            /// </summary>
            public bool TryShrinkLastFiller()
            {
                // Fails at zero width; UpdateLastFiller then leaves fillerPending set so OnResize
                // can try again.
                if (Width <= 0d)
                    return false;
                lei(eVaz.mVap.Last<XOFN.YOFg>(mOsB()), iU02.GridSize.Proportional(0.75, 0d, double.MaxValue), false);
                return true;
            }

            /// <summary>
            /// Updates the truncation when the width changed by more than 2 pixels.
            /// </summary>
            protected override void OnResize(m12L.X12q e)
            {
                base.OnResize(e);
                // Truncation is updated only when the width differs from lastWidth by more than 2.
                // Small changes add up: going 300, 301, 302, 303 triggers at 303. The first
                // nonzero width is only recorded.
                if (lastWidth - Width > 2d)
                {
                    lastWidth = Width;
                    UpdateTruncation();
                }
                else if (Width - lastWidth > 2d)
                {
                    lastWidth = Width;
                    UpdateTruncation();
                }
                else if (lastWidth == 0d)
                {
                    lastWidth = Width;
                }

                if (!fillerPending)
                    return;
                // A shrink that is still waiting is retried on resize unless zOHg() holds.
                if (zOHg())
                    return;
                fillerPending = !TryShrinkLastFiller();
            }

            private double GetExpansionWidth(Srgv.drgf drawer)
            {
                // The top drawer is expanded on its own in UpdateTruncation, so it adds nothing to
                // the common-level gain.
                if (drawer == topDrawer)
                    return 0d;
                return drawer.irgZ();
            }

            private bool IsTopDrawer(Srgv.drgf drawer)
            {
                return drawer == TopDrawer;
            }
        }

        /// <summary>
        /// The separator between two drawers.
        /// </summary>
        public class DrawerSeparator : Jes.AeF
        {
            public override void OnPaint(f1JK.i1Ju e)
            {
                base.OnPaint(e);
                // Draws only when xLWF() and zOHg() are false and Width is not positive. The line
                // is vertical, at the floored bA4b X, from Y 16 to 10 units above the bottom, in
                // the theme's ToolboxBorderColor with a pen of width 1.
                if (xLWF())
                    return;
                if (zOHg())
                    return;
                if (!(Width <= 0d))
                    return;

                xAkU.PAk1 graphics = e.a1Jl();
                KABK.fABu borderColor = gUig.yUir.zUBD().ToolboxBorderColor;
                AxShape.AxLinePen pen = borderColor.VABz(1d);
                global::Geometry.Rect bounds = wO9U();
                var start = new global::Quaratia.Geometry.Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(bounds.bA4b()), 16d);
                bounds = wO9U();
                graphics.GFgX(pen, start, new global::Quaratia.Geometry.Vector2D(global::Utilities.Numerics.NumericExtensions.Floor(bounds.bA4b()), Height - 10d));
            }

            public static DrawerSeparator Create(bool value)
            {
                var separator = new DrawerSeparator();
                // The flag is passed to GLWs; the two accordion overrides pass true and
                // InsertWithSeparator passes false.
                separator.GLWs(value);
                return separator;
            }

            public override iU02.GridSize GridSize
            {
                get
                {
                    // Proportional with a 15-unit value when xLWF() is false, fixed 16 otherwise;
                    // UpdateTruncation counts 15 per gap and 32 in total for the two 16-unit ends.
                    if (!xLWF())
                        return iU02.GridSize.Proportional(1d, 15d, double.MaxValue);
                    return iU02.GridSize.Fixed(16d, double.MinValue);
                }
            }

            public override ValueTuple<global::Geometry.Rect, Quaratia.Platform.DockStyle> BLWL()
            {
                // Returns a 4 by 14 rectangle at 2 units left of bA4b and 14 units below the top,
                // converted through the parent's uOFt, with DockStyle.None.
                XOFN.YOFg parent = vO9I();
                global::Geometry.Rect bounds = GO90();
                double left = bounds.bA4b() - 2d;
                bounds = GO90();
                return new ValueTuple<global::Geometry.Rect, Quaratia.Platform.DockStyle>(
                    new global::Geometry.Rect(parent.uOFt(new global::Quaratia.Geometry.Vector2D(left, bounds.Y + 14d)), new global::Geometry.Size2D(4d, 14d)),
                    Quaratia.Platform.DockStyle.None);
            }
        }
    }
}
