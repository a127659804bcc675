/*
 * Builds a three-tab editor for an edited widget's property list, its list of views and a second
 * widget's property list, with a toolbar, grid or list, and rename handling on each tab. Each
 * handler reads the selected row's first-cell text, changes the model by that name (the
 * `properties` collection, the `views` list or the owner widget's `kAsP()` collection), then calls
 * a `Reload*` method that clears and refills the display and reselects a row by a computed index.
 * `properties` and `views` are set together in the `EditedWidget` setter, and `selectedView`
 * decides what the view-properties grid and its add list show. The `Create*` page methods must
 * have assigned the grid, list and panel fields before `EditedWidget` or `OwnerWidget` is set,
 * because both setters reload those controls straight away. Renames pass through a `Validate*`
 * method before the model is touched, and a rejected name is either kept for correction or
 * reverted.
 */
namespace DesktopRP.Prototype.UI.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The control's state is the widget whose properties and views are edited, plus the owner
    /// widget whose property list is edited on the third tab. It has no shown constructor, so
    /// `BuildContent` (or equivalent setup) has to run before the public setters are used.
    /// </summary>
    public class WidgetManageControl : CNUY.lNUB
    {
        /// <summary>
        /// A single padding value of 15, shared by the property list panel, the views list panel
        /// and the options and placeholder panels, so those pages line up.
        /// </summary>
        private static readonly BAW8.BoundingBox PagePadding = new BAW8.BoundingBox(15d);

        private FAsQ.FAso ownerWidget;
        /// <summary>
        /// Taken from `editedWidget.kAsP()` in the `EditedWidget` setter. Every property-tab and
        /// view-tab operation reads names, types and options from this object, and the view grids
        /// look up types here by name.
        /// </summary>
        private RA9f.tA9Q properties;
        /// <summary>
        /// Taken from `editedWidget.lAs7()`. Add, move and delete call `Add`, `Remove` and `Insert`
        /// on this list directly, and `viewsList` is rebuilt from it afterwards.
        /// </summary>
        private List<tA9I.jA9V> views;
        /// <summary>
        /// The view whose name is selected in `viewsList`, found by `FindView`. It is null when
        /// nothing is selected, and `viewPropertiesPanel` gets a `nO94` value of true only while it
        /// is non-null.
        /// </summary>
        private tA9I.jA9V selectedView;
        private FAsQ.FAso editedWidget;
        /// <summary>
        /// Hosts the three pages built in `BuildContent`.
        /// </summary>
        private hOq9.YOqs tabs;
        private XOFN.YOFg propertiesPage;
        private XOFN.YOFg ownerPropertiesPage;
        private XOFN.YOFg viewsPage;
        private Quaratia.Components.ComboBox addPropertyList;
        private oOIL.zOIq movePropertyUpButton;
        private oOIL.zOIq movePropertyDownButton;
        private oOIL.zOIq deletePropertyButton;
        private VUXB.cUXi propertiesGrid;
        private jUo0.bUoe optionsTextBox;
        /// <summary>
        /// `optionsPanel` and `placeholderPanel` share one slot on the properties page:
        /// `OnPropertySelectionChanged` removes one and inserts the other at the same child index,
        /// so only one is on the page at a time.
        /// </summary>
        private hOM0.wOMe optionsPanel;
        private hOM0.wOMe placeholderPanel;
        private oOIL.zOIq moveOwnerPropertyUpButton;
        private oOIL.zOIq moveOwnerPropertyDownButton;
        private oOIL.zOIq deleteOwnerPropertyButton;
        private yU6B.OU6i ownerPropertiesList;
        private oOIL.zOIq addViewButton;
        private oOIL.zOIq moveViewUpButton;
        private oOIL.zOIq moveViewDownButton;
        private oOIL.zOIq deleteViewButton;
        private yU6B.OU6i viewsList;
        private WUWq.GridDefinition viewPropertiesPanel;
        private Quaratia.Components.ComboBox addViewPropertyList;
        private oOIL.zOIq moveViewPropertyUpButton;
        private oOIL.zOIq moveViewPropertyDownButton;
        private oOIL.zOIq removeViewPropertyButton;
        private VUXB.cUXi viewPropertiesGrid;
        /// <summary>
        /// Backs the `DataChanged` event. Handlers go into a `WeakEvent` instead of a plain
        /// delegate field and are raised through `OnDataChanged`.
        /// </summary>
        private readonly lIy9.WeakEvent<EventArgs> dataChangedHandlers;
        /// <summary>
        /// Backing field for `IsLocked`. It is only written through the setter, which compares
        /// before writing.
        /// </summary>
        private bool isLocked;

        /// <summary>
        /// The widget whose own property list appears on the third tab. Reads and edits go through
        /// `OwnerWidget.kAsP()` each time, so the list follows whatever collection that call
        /// returns at that moment.
        /// </summary>
        public FAsQ.FAso OwnerWidget
        {
            get
            {
                return this.ownerWidget;
            }
            private set
            {
                this.ownerWidget = value;
                // The setter reloads at once, so `ownerPropertiesList` must already exist, built
                // by `CreateOwnerPropertiesPage`.
                this.ReloadOwnerProperties();
            }
        }

        /// <summary>
        /// Setting this replaces the whole editing context: the property collection and view list
        /// are re-read from the new widget and every tab is rebuilt.
        /// </summary>
        public FAsQ.FAso EditedWidget
        {
            get
            {
                return this.editedWidget;
            }
            set
            {
                this.editedWidget = value;
                // `properties` and `views` must both be assigned before `Reload`, because
                // `ReloadProperties` and `ReloadViews` read them and would otherwise show the
                // previous widget's data.
                this.properties = this.editedWidget.kAsP();
                this.views = this.editedWidget.lAs7();
                this.Reload();
            }
        }

        /// <summary>
        /// Builds the three pages first, because the tab control's `Pages` array holds references
        /// to them, then makes the tab control this control's content.
        /// </summary>
        private void BuildContent()
        {
            this.propertiesPage = this.CreatePropertiesPage();
            this.ownerPropertiesPage = this.CreateOwnerPropertiesPage();
            this.viewsPage = this.CreateViewsPage();
            hOq9.YOqs tabControl = new hOq9.YOqs(double.MinValue, true, Quaratia.Platform.LayoutAlignment.Center);
            // Fixes the tab control at 800 by 485, which bounds the two-column pages inside it.
            tabControl.BO9L(new global::Geometry.Size2D(800d, 485d));
            // The three header strings pair by position with the `Pages` array below: the first
            // header goes with the properties page, the second with the views page and the third
            // with the owner properties page. Reordering either array without the other mislabels
            // the tabs.
            tabControl.hOq7(new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107778)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107816)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107862))
            });
            tabControl.Pages = new XOFN.YOFg[] { this.propertiesPage, this.viewsPage, this.ownerPropertiesPage };
            this.tabs = tabControl;
            // Setting `Content` last means the control only shows a fully built tab control.
            this.Content = this.tabs;
        }

        /// <summary>
        /// Builds a page with two equal columns (0.5 and 0.5). The left column stacks a title, a
        /// toolbar and the property grid. The right column starts with the placeholder panel, and
        /// `OnPropertySelectionChanged` later swaps the options panel in when a property is
        /// selected.
        /// </summary>
        private WUWq.GridDefinition CreatePropertiesPage()
        {
            WUWq.GridDefinition page = this.CreatePageLayout(0.5, 0.5);

            nUd5.yUdP title = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            title.BUmq(Quaratia.Platform.ControlSize.RegularDoubleTall);
            title.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107896));
            title.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 10d));

            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10d);
            toolbar.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            // Four toolbar columns hold, in order, the add control, the up button, the down button
            // and the delete alignment wrapper; the last column's size kind differs from the first
            // three.
            toolbar.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });

            WUWq.GridDefinition listPanel = new WUWq.GridDefinition();
            listPanel.KO99(PagePadding);
            listPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            listPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            // The three entry strings must stay in step with the text comparisons in
            // `OnAddPropertySelected`. That method maps the 79588 entry to Number and the 107946
            // entry to SelectList, and any other text falls through to Text. Adding or renaming an
            // entry here without changing it there gives a Text property.
            IQw.PQE addProperty = new IQw.PQE(pU1q.HU1M.@add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), (IEnumerable<string>)new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79278)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107946)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79588))
            }, 44d);
            // Keeps the inner combo box so the handler can reset its selection and caption after
            // each add.
            this.addPropertyList = addProperty.SelectList;
            this.addPropertyList.nON7(new EventHandler<B148.r144>(this.OnAddPropertySelected));

            iOII.mOIV upButton = new iOII.mOIV(pU1q.HU1M.up, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99346)), 5d);
            upButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36614));
            this.movePropertyUpButton = upButton;
            this.movePropertyUpButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMovePropertyUp));

            iOII.mOIV downButton = new iOII.mOIV(pU1q.HU1M.down, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99354)), 5d);
            downButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36632));
            this.movePropertyDownButton = downButton;
            this.movePropertyDownButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMovePropertyDown));

            iOII.mOIV deleteButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5d);
            deleteButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654));
            this.deletePropertyButton = deleteButton;

            // Wraps the delete button with far horizontal alignment, so it sits at the far end of
            // the toolbar's last column, away from the add and move buttons.
            vUEa.oUEl deleteAlignment = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            deleteAlignment.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteAlignment.Content = this.deletePropertyButton;
            this.deletePropertyButton.GOLJ(new EventHandler<b14t.c14w>(this.OnDeleteProperty));

            VUXB.cUXi grid = new VUXB.cUXi();
            grid.Header = new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107972)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95358))
            };
            this.propertiesGrid = grid;
            this.propertiesGrid.PUSN(1);
            // Rename edits on grid cells arrive here; `OnPropertyRenamed` decides whether to
            // accept, keep or revert them.
            this.propertiesGrid.sOjE(new EventHandler<B148.r144>(this.OnPropertyRenamed));
            this.propertiesGrid.YUKF(new EventHandler(this.OnPropertySelectionChanged));
            // Gives the three buttons their starting `nO94` state from the grid's current state.
            // The three subscriptions below keep them in step each time the grid reports a change.
            this.movePropertyUpButton.nO94(this.propertiesGrid.oUul());
            this.movePropertyDownButton.nO94(this.propertiesGrid.jUu7());
            this.deletePropertyButton.nO94(this.propertiesGrid.rUuR());
            this.propertiesGrid.aUKd(new EventHandler(this.OnCanMovePropertyUpChanged));
            this.propertiesGrid.DUKE(new EventHandler(this.OnCanMovePropertyDownChanged));
            this.propertiesGrid.KUKb(new EventHandler(this.OnCanDeletePropertyChanged));

            toolbar.WOFX(new XOFN.YOFg[] { addProperty, this.movePropertyUpButton, this.movePropertyDownButton, deleteAlignment });
            listPanel.WOFX(new XOFN.YOFg[] { title, toolbar, this.propertiesGrid });

            // The options panel is built and filled here but not added to the page; only the
            // placeholder is added below, so it is the initial right-hand content.
            hOM0.wOMe options = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            options.KO99(PagePadding);
            this.optionsPanel = options;

            nUd5.yUdP optionsTitle = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            optionsTitle.BUmq(Quaratia.Platform.ControlSize.RegularDoubleTall);
            optionsTitle.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107986));
            optionsTitle.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 10d));

            nUd5.yUdP optionsDescription = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            optionsDescription.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108028));
            optionsDescription.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 0d));

            jUo0.bUoe optionsText = new jUo0.bUoe();
            optionsText.dUoa(false);
            optionsText.BO9L(new global::Geometry.Size2D(210d, 208d));
            optionsText.KO99(new BAW8.BoundingBox(0d, 12d, 0d, 0d));
            this.optionsTextBox = optionsText;
            // Edits in the options box are written back to the selected property on each text
            // change.
            this.optionsTextBox.mUQc(new EventHandler(this.OnOptionsTextChanged));
            this.optionsPanel.WOFX(new XOFN.YOFg[] { optionsTitle, optionsDescription, this.optionsTextBox });

            hOM0.wOMe placeholder = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            placeholder.KO99(PagePadding);
            placeholder.IOM4(10d);
            this.placeholderPanel = placeholder;

            nUd5.yUdP placeholderTitle = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            placeholderTitle.BUmq(Quaratia.Platform.ControlSize.RegularDoubleTall);
            placeholderTitle.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108080));
            placeholderTitle.jLZp(lLQ0.ELQe.ULf1(52374));

            nUd5.yUdP placeholderDescription = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            placeholderDescription.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108112));
            placeholderDescription.jLZp(lLQ0.ELQe.ULf1(52374));
            placeholderDescription.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 0d));

            BUaS.PUaZ placeholderImage = new BUaS.PUaZ();
            placeholderImage.aUk9(VUyP.qUy6.YUyp(pU1q.HU1M.list_items_placeholder, "", -1d, true));
            placeholderImage.MUkO(new global::Geometry.Size2D(275d, 208d));
            placeholderImage.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Near;
            placeholderImage.VerticalAlignment = Quaratia.Platform.LayoutAlignment.Center;
            placeholderImage.KO99(new BAW8.BoundingBox(0d, 2d, 0d, 0d));

            this.placeholderPanel.WOFX(new XOFN.YOFg[] { placeholderTitle, placeholderDescription, placeholderImage });
            // The page's second child slot is the one `OnPropertySelectionChanged` finds with
            // `vOFK` and swaps between the placeholder and options panels.
            page.WOFX(new XOFN.YOFg[] { listPanel, this.placeholderPanel });
            // Runs before any rows exist, so with no selection the delete tooltip starts empty.
            this.UpdateDeletePropertyToolTip();
            return page;
        }

        /// <summary>
        /// Turns the chosen add-list entry into a new property of the matching `DocumentDataType`,
        /// generates its name, rebuilds the grid and selects the new last row.
        /// </summary>
        private void OnAddPropertySelected(object sender, B148.r144 e)
        {
            // A null selected item means there is nothing to add, so the method returns without
            // changing the model or the combo box.
            if (e.o147() == null)
                return;
            // The entry's text is read here, before `dOrf(null)` below clears the combo box.
            nUd5.yUdP item = (nUd5.yUdP)(object)e.o147();
            Quaratia.Platform.DocumentDataType dataType;
            if (item.Text == AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79588)))
                dataType = Quaratia.Platform.DocumentDataType.Number;
            else if (item.Text == AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107946)))
                dataType = Quaratia.Platform.DocumentDataType.SelectList;
            else
                dataType = Quaratia.Platform.DocumentDataType.Text;
            // Resets the combo box so it shows the add caption again and the same type can be
            // chosen again.
            this.addPropertyList.dOrf(null);
            this.addPropertyList.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
            // `lUiN` gets the base name together with every existing property name, so it can
            // produce a name measured against those already in use.
            string name = gUig.yUir.lUiN(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108214)), this.properties.PA9J(), false, false);
            this.properties.yA9v(name, dataType, "");
            this.ReloadProperties();
            // Selects index `iUZl() - 1`, the last row. For example, with four properties after
            // the add it selects row 3, where the new property is expected after the rebuild.
            this.propertiesGrid.WUuI(this.propertiesGrid.iUZl() - 1);
            this.propertiesGrid.MUZD();
        }

        /// <summary>
        /// Moves the selected property one place earlier in the model, then rebuilds and reselects
        /// it at its new row.
        /// </summary>
        private void OnMovePropertyUp(object sender, b14t.c14w e)
        {
            // The row index is read before `ReloadProperties` rebuilds the rows, so it still
            // refers to the property being moved.
            int row = this.propertiesGrid.HUuV();
            // `jA9n` gets the property name and an offset of -1 and returns whether a move
            // happened. When it returns false nothing is reloaded and the selection stays.
            if (this.properties.jA9n(((nUd5.yUdP)(object)this.propertiesGrid.SelectedItem.mOFa(0)).Text, -1))
            {
                this.ReloadProperties();
                // Reselects one row up: a property moved from row 2 ends at row 1.
                this.propertiesGrid.WUuI(row - 1);
            }
        }

        /// <summary>
        /// Mirror of `OnMovePropertyUp` with an offset of +1; on success the selection moves from
        /// `row` to `row + 1`.
        /// </summary>
        private void OnMovePropertyDown(object sender, b14t.c14w e)
        {
            int row = this.propertiesGrid.HUuV();
            if (this.properties.jA9n(((nUd5.yUdP)(object)this.propertiesGrid.SelectedItem.mOFa(0)).Text, 1))
            {
                this.ReloadProperties();
                this.propertiesGrid.WUuI(row + 1);
            }
        }

        /// <summary>
        /// Deletes the selected property only after `S12e` returns true for the confirmation
        /// message, then rebuilds the grid and the delete tooltip.
        /// </summary>
        private void OnDeleteProperty(object sender, b14t.c14w e)
        {
            if (!B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108234)), null))
                return;
            // The property is found by the text of the selected row's first cell, its name.
            this.properties.FA90(((nUd5.yUdP)(object)this.propertiesGrid.SelectedItem.mOFa(0)).Text);
            this.ReloadProperties();
            this.propertiesGrid.BUZ7();
            // Called after the rebuild so the tooltip reflects the new row count and selection.
            this.UpdateDeletePropertyToolTip();
        }

        /// <summary>
        /// Handles a cell rename on the property grid. The cell's pending `XObJ` value is the new
        /// name and its `Text` is still the old one until accepted.
        /// </summary>
        private void OnPropertyRenamed(object sender, B148.r144 e)
        {
            nUd5.yUdP cell = (nUd5.yUdP)(object)e.o147();
            string newName = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(cell, XOFN.YOFg.XObJ);
            string oldName = cell.Text;
            // Returning on an unchanged name is needed because `ValidatePropertyName` would
            // otherwise reject it as a duplicate of itself.
            if (newName == oldName)
                return;
            string contentViolation;
            if (this.ValidatePropertyName(newName, out contentViolation))
            {
                // The model is renamed before `ReloadViewProperties`, because that grid looks up
                // each property's type by name in `properties`.
                this.properties.iA96(oldName, newName);
                this.ReloadViewProperties();
                // Sets the displayed text only after the model accepts the rename, so cell and
                // model match.
                cell.Text = newName;
                return;
            }
            // On a failed check, `y12X` is given the violation message. When it returns true,
            // `C14R(false)` is called on the event args and the edited value is left as typed.
            if (B12G.C123.y12X(contentViolation))
            {
                e.C14R(false);
                return;
            }
            // When `y12X` returns false, the cell's `XObJ` value is set back to the old name,
            // undoing the edit.
            global::Prototype.Library.Core.ControlExtensions.SetValue<string>(cell, XOFN.YOFg.XObJ, oldName);
        }

        /// <summary>
        /// Checks run in a fixed order — empty, forbidden substring, reserved name, duplicate — and
        /// the first failure sets `contentViolation` to its message. On success the message is the
        /// empty string.
        /// </summary>
        private bool ValidatePropertyName(string textValue, out string contentViolation)
        {
            if (string.IsNullOrEmpty(textValue))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108370));
                return false;
            }
            if (textValue.Contains(lLQ0.ELQe.ULf1(28650)))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108488));
                return false;
            }
            if (IsReservedName(textValue))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108642));
                return false;
            }
            // The duplicate check uses `string.Equals`, which is ordinal and case-sensitive,
            // unlike the case-insensitive reserved-name check. For example, if "Total" exists,
            // "total" passes here.
            if (this.properties.PA9J().Any<string>(new Func<string, bool>(textValue.Equals)))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108774));
                return false;
            }
            contentViolation = "";
            return true;
        }

        /// <summary>
        /// Compares against ten reserved names using invariant culture and ignoring case. The first
        /// is compared unchanged, and the other nine are passed through `UIVh` first. The parameter
        /// is `object` and is cast to string, so a non-string argument throws
        /// `InvalidCastException`.
        /// </summary>
        private static bool IsReservedName(object value)
        {
            string name = (string)value;
            return name.Equals(lLQ0.ELQe.ULf1(108898), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108906)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(73560)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108920)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35432)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(57180)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108932)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108964)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108992)), StringComparison.InvariantCultureIgnoreCase)
                || name.Equals(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109030)), StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Swaps the right-hand panel depending on the selected row. When the selected row's second
        /// cell, the type column, matches one string, the options panel replaces the placeholder
        /// and shows that property's options. Otherwise the placeholder comes back and the options
        /// box is cleared.
        /// </summary>
        private void OnPropertySelectionChanged(object sender, EventArgs e)
        {
            // `HUuV() >= 0` is tested first, and `&&` short-circuits, so `SelectedItem` is only
            // read when a row is selected.
            if (this.propertiesGrid.HUuV() >= 0 && ((nUd5.yUdP)(object)this.propertiesGrid.SelectedItem.mOFa(1)).Text == AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109050)))
            {
                string name = ((nUd5.yUdP)(object)this.propertiesGrid.SelectedItem.mOFa(0)).Text;
                string options = this.properties.fA9C(name);
                // `vOFK` gives the child index of the placeholder, or -1 when it is already
                // removed. The guard makes the swap happen once, and inserting at the same index
                // keeps the panel in the same layout slot.
                int index = this.propertiesPage.vOFK(this.placeholderPanel);
                if (index > -1)
                {
                    this.propertiesPage.ALWB(this.placeholderPanel);
                    this.propertiesPage.jOFu(index, this.optionsPanel, true);
                }
                this.optionsTextBox.Text = options;
            }
            else
            {
                // Same guarded swap in the other direction, putting the placeholder back where the
                // options panel was.
                int index = this.propertiesPage.vOFK(this.optionsPanel);
                if (index > -1)
                {
                    this.propertiesPage.ALWB(this.optionsPanel);
                    this.propertiesPage.jOFu(index, this.placeholderPanel, true);
                }
                this.optionsTextBox.Text = "";
            }
            this.UpdateDeletePropertyToolTip();
        }

        /// <summary>
        /// Writes the options box text into the selected property's options, keyed by the property
        /// name in the first cell. With no selected row there is no property to write to, so it
        /// returns.
        /// </summary>
        private void OnOptionsTextChanged(object sender, EventArgs e)
        {
            if (this.propertiesGrid.SelectedItem == null)
                return;
            string name = ((nUd5.yUdP)(object)this.propertiesGrid.SelectedItem.mOFa(0)).Text;
            this.properties.vA9R(name, this.optionsTextBox.Text);
        }

        /// <summary>
        /// The three handlers below copy the grid's current state into the matching button's `nO94`
        /// each time the grid reports a change.
        /// </summary>
        private void OnCanMovePropertyUpChanged(object sender, EventArgs e)
        {
            this.movePropertyUpButton.nO94(this.propertiesGrid.oUul());
        }

        private void OnCanMovePropertyDownChanged(object sender, EventArgs e)
        {
            this.movePropertyDownButton.nO94(this.propertiesGrid.jUu7());
        }

        private void OnCanDeletePropertyChanged(object sender, EventArgs e)
        {
            this.deletePropertyButton.nO94(this.propertiesGrid.rUuR());
        }

        /// <summary>
        /// Rebuilds the property grid from the model in the order `PA9J()` returns the names. Each
        /// row is the name and the `U1RS` text of its `IA97` type, which is the second-cell text
        /// `OnPropertySelectionChanged` compares against.
        /// </summary>
        private void ReloadProperties()
        {
            this.propertiesGrid.qUZS();
            this.propertiesGrid.eUZK();
            foreach (string name in this.properties.PA9J())
                this.propertiesGrid.CUXJ(new string[] { name, global::Quaratia.Platform.PlatformEnumExtensions.U1RS(this.properties.IA97(name)) });
            this.propertiesGrid.LUZu();
            // View-property rows show property names and types too, so they are rebuilt whenever
            // the property list is.
            this.ReloadViewProperties();
        }

        /// <summary>
        /// Sets a non-empty tooltip only when a row is selected and the grid has at most one row,
        /// for example when the last remaining property is selected. Otherwise the tooltip is
        /// cleared.
        /// </summary>
        private void UpdateDeletePropertyToolTip()
        {
            if (this.propertiesGrid.SelectedItem != null && this.propertiesGrid.iUZl() <= 1)
                this.deletePropertyButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109074));
            else
                this.deletePropertyButton.ToolTip = "";
        }

        /// <summary>
        /// Full rebuild after `EditedWidget` changes. `ReloadProperties` also refreshes the
        /// view-properties grid, then the views list is refilled. The work is bracketed by
        /// `cOFv(true)` and `rOFn()`.
        /// </summary>
        private void Reload()
        {
            this.cOFv(true);
            this.propertiesGrid.hUXt(0, true);
            this.ReloadProperties();
            this.ReloadViews();
            this.rOFn();
        }

        /// <summary>
        /// Builds a single-column page, because `CreatePageLayout` makes one column when the second
        /// width is 0. The page holds a title, a description, a toolbar and the owner property
        /// list. It has no type chooser: every added owner property is Text.
        /// </summary>
        private WUWq.GridDefinition CreateOwnerPropertiesPage()
        {
            WUWq.GridDefinition page = this.CreatePageLayout(1d, 0d);

            WUWq.GridDefinition listPanel = new WUWq.GridDefinition();
            listPanel.KO99(new BAW8.BoundingBox(15d));
            listPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            listPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            nUd5.yUdP title = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            title.BUmq(Quaratia.Platform.ControlSize.RegularDoubleTall);
            title.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109142));

            nUd5.yUdP description = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            description.BUmq(Quaratia.Platform.ControlSize.Small);
            description.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109188));
            description.jLZp(lLQ0.ELQe.ULf1(31572));
            description.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 10d));

            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10d);
            toolbar.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            toolbar.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });

            // The add button is kept only as a local, because nothing else needs to reach it after
            // its click handler is attached.
            iOII.mOIV addButton = new iOII.mOIV(pU1q.HU1M.@add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), 5d);
            addButton.GOLJ(new EventHandler<b14t.c14w>(this.OnAddOwnerProperty));

            this.moveOwnerPropertyUpButton = new iOII.mOIV(pU1q.HU1M.up, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99346)), 5d);
            this.moveOwnerPropertyUpButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMoveOwnerPropertyUp));
            this.moveOwnerPropertyDownButton = new iOII.mOIV(pU1q.HU1M.down, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99354)), 5d);
            this.moveOwnerPropertyDownButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMoveOwnerPropertyDown));
            this.deleteOwnerPropertyButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5d);

            vUEa.oUEl deleteAlignment = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            deleteAlignment.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteAlignment.Content = this.deleteOwnerPropertyButton;
            this.deleteOwnerPropertyButton.GOLJ(new EventHandler<b14t.c14w>(this.OnDeleteOwnerProperty));

            yU6B.OU6i list = new yU6B.OU6i();
            list.TUPu(true);
            list.xU51(1);
            this.ownerPropertiesList = list;
            this.ownerPropertiesList.sOjE(new EventHandler<B148.r144>(this.OnOwnerPropertyRenamed));
            this.ownerPropertiesList.PU5m(new EventHandler(this.OnOwnerPropertySelectionChanged));
            // Starting `nO94` states come from the list; the three subscriptions below keep them
            // in step afterwards.
            this.moveOwnerPropertyUpButton.nO94(this.ownerPropertiesList.iU5O());
            this.moveOwnerPropertyDownButton.nO94(this.ownerPropertiesList.GU5q());
            this.deleteOwnerPropertyButton.nO94(this.ownerPropertiesList.TU5s());
            this.ownerPropertiesList.uU5S(new EventHandler(this.OnCanMoveOwnerPropertyUpChanged));
            this.ownerPropertiesList.pU5l(new EventHandler(this.OnCanMoveOwnerPropertyDownChanged));
            this.ownerPropertiesList.vU57(new EventHandler(this.OnCanDeleteOwnerPropertyChanged));

            toolbar.WOFX(new XOFN.YOFg[] { addButton, this.moveOwnerPropertyUpButton, this.moveOwnerPropertyDownButton, deleteAlignment });
            listPanel.WOFX(new XOFN.YOFg[] { title, description, toolbar, this.ownerPropertiesList });
            page.vOFS(listPanel, true);
            this.UpdateDeleteOwnerPropertyToolTip();
            return page;
        }

        private void OnCanMoveOwnerPropertyUpChanged(object sender, EventArgs e)
        {
            this.moveOwnerPropertyUpButton.nO94(this.ownerPropertiesList.iU5O());
        }

        private void OnCanMoveOwnerPropertyDownChanged(object sender, EventArgs e)
        {
            this.moveOwnerPropertyDownButton.nO94(this.ownerPropertiesList.GU5q());
        }

        private void OnCanDeleteOwnerPropertyChanged(object sender, EventArgs e)
        {
            this.deleteOwnerPropertyButton.nO94(this.ownerPropertiesList.TU5s());
        }

        /// <summary>
        /// Adds a Text property with a generated name checked against the owner's existing names,
        /// rebuilds the list and selects the last item, where the new property is expected.
        /// </summary>
        private void OnAddOwnerProperty(object sender, b14t.c14w e)
        {
            this.OwnerWidget.kAsP().yA9v(gUig.yUir.lUiN(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(108214)), this.OwnerWidget.kAsP().PA9J(), false, false), Quaratia.Platform.DocumentDataType.Text, "");
            this.ReloadOwnerProperties();
            this.ownerPropertiesList.EUPH(this.ownerPropertiesList.gU6K() - 1);
            this.ownerPropertiesList.QU6P(null);
        }

        /// <summary>
        /// Reads the selected index before the rebuild, asks the owner's collection to move the
        /// selected name by -1 and, only on success, reselects `index - 1`.
        /// </summary>
        private void OnMoveOwnerPropertyUp(object sender, b14t.c14w e)
        {
            int index = this.ownerPropertiesList.KUP9();
            if (!this.OwnerWidget.kAsP().jA9n(((nUd5.yUdP)(object)this.ownerPropertiesList.FUPi()).Text, -1))
                return;
            this.ReloadOwnerProperties();
            this.ownerPropertiesList.EUPH(index - 1);
        }

        /// <summary>
        /// Same as `OnMoveOwnerPropertyUp` with an offset of +1, reselecting `index + 1`.
        /// </summary>
        private void OnMoveOwnerPropertyDown(object sender, b14t.c14w e)
        {
            int index = this.ownerPropertiesList.KUP9();
            if (!this.OwnerWidget.kAsP().jA9n(((nUd5.yUdP)(object)this.ownerPropertiesList.FUPi()).Text, 1))
                return;
            this.ReloadOwnerProperties();
            this.ownerPropertiesList.EUPH(index + 1);
        }

        /// <summary>
        /// Deletes the selected owner property only after `S12e` returns true for its confirmation
        /// message, then rebuilds the list and updates the tooltip.
        /// </summary>
        private void OnDeleteOwnerProperty(object sender, b14t.c14w e)
        {
            if (!B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109292)), null))
                return;
            this.OwnerWidget.kAsP().FA90(((nUd5.yUdP)(object)this.ownerPropertiesList.FUPi()).Text);
            this.ReloadOwnerProperties();
            this.ownerPropertiesList.AU6l(false, false);
            this.UpdateDeleteOwnerPropertyToolTip();
        }

        /// <summary>
        /// Clears the list and refills it from the owner's property names. It reads `OwnerWidget`
        /// directly, so it needs a non-null owner.
        /// </summary>
        private void ReloadOwnerProperties()
        {
            this.ownerPropertiesList.dU6k();
            this.ownerPropertiesList.gU6a();
            this.ownerPropertiesList.zUP4(this.OwnerWidget.kAsP().PA9J());
            this.ownerPropertiesList.dU67();
        }

        /// <summary>
        /// Same rule as `UpdateDeletePropertyToolTip`: a non-empty tooltip only when an item is
        /// selected and the list has at most one item.
        /// </summary>
        private void UpdateDeleteOwnerPropertyToolTip()
        {
            if (this.ownerPropertiesList.FUPi() != null && this.ownerPropertiesList.gU6K() <= 1)
                this.deleteOwnerPropertyButton.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109432));
            else
                this.deleteOwnerPropertyButton.ToolTip = "";
        }

        /// <summary>
        /// Same accept, keep or revert flow as `OnPropertyRenamed`, but applied to the owner's
        /// collection and without rebuilding any view grid.
        /// </summary>
        private void OnOwnerPropertyRenamed(object sender, B148.r144 e)
        {
            nUd5.yUdP item = (nUd5.yUdP)(object)e.o147();
            string newName = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ);
            string oldName = item.Text;
            if (newName == oldName)
                return;
            string contentViolation;
            if (this.ValidateOwnerPropertyName(newName, out contentViolation))
            {
                this.OwnerWidget.kAsP().iA96(oldName, newName);
                item.Text = newName;
                return;
            }
            if (B12G.C123.y12X(contentViolation))
            {
                e.C14R(false);
                return;
            }
            global::Prototype.Library.Core.ControlExtensions.SetValue<string>(item, XOFN.YOFg.XObJ, oldName);
        }

        /// <summary>
        /// Checks empty, the same forbidden substring as property names, then a case-sensitive
        /// duplicate check against the owner's names. Unlike `ValidatePropertyName` there is no
        /// reserved-name check.
        /// </summary>
        private bool ValidateOwnerPropertyName(string name, out string contentViolation)
        {
            if (string.IsNullOrEmpty(name))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109514));
                return false;
            }
            if (name.Contains(lLQ0.ELQe.ULf1(28650)))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109632));
                return false;
            }
            if (this.OwnerWidget.kAsP().PA9J().Any<string>(new Func<string, bool>(name.Equals)))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109786));
                return false;
            }
            contentViolation = "";
            return true;
        }

        private void OnOwnerPropertySelectionChanged(object sender, EventArgs e)
        {
            this.UpdateDeleteOwnerPropertyToolTip();
        }

        /// <summary>
        /// Builds a two-column page: the left column lists views with a toolbar, and the right
        /// column is the view-properties panel for the selected view.
        /// </summary>
        private WUWq.GridDefinition CreateViewsPage()
        {
            WUWq.GridDefinition page = this.CreatePageLayout(0.5, 0.5);

            WUWq.GridDefinition listPanel = new WUWq.GridDefinition();
            listPanel.KO99(PagePadding);
            listPanel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            listPanel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            nUd5.yUdP title = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            title.BUmq(Quaratia.Platform.ControlSize.RegularDoubleTall);
            title.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109910));

            nUd5.yUdP description = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            description.BUmq(Quaratia.Platform.ControlSize.Small);
            description.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(109942));
            description.jLZp(lLQ0.ELQe.ULf1(31572));
            description.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 10d));

            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10d);
            toolbar.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            toolbar.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });

            this.addViewButton = new iOII.mOIV(pU1q.HU1M.@add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), 5d);
            this.addViewButton.GOLJ(new EventHandler<b14t.c14w>(this.OnAddView));
            this.moveViewUpButton = new iOII.mOIV(pU1q.HU1M.up, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99346)), 5d);
            this.moveViewUpButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMoveViewUp));
            this.moveViewDownButton = new iOII.mOIV(pU1q.HU1M.down, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99354)), 5d);
            this.moveViewDownButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMoveViewDown));
            this.deleteViewButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5d);

            vUEa.oUEl deleteAlignment = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            deleteAlignment.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            deleteAlignment.Content = this.deleteViewButton;
            this.deleteViewButton.GOLJ(new EventHandler<b14t.c14w>(this.OnDeleteView));

            yU6B.OU6i list = new yU6B.OU6i();
            list.TUPu(true);
            this.viewsList = list;
            this.viewsList.PU5m(new EventHandler(this.OnViewSelectionChanged));
            this.viewsList.sOjE(new EventHandler<B148.r144>(this.OnViewRenamed));
            this.moveViewUpButton.nO94(this.viewsList.iU5O());
            this.moveViewDownButton.nO94(this.viewsList.GU5q());
            this.deleteViewButton.nO94(this.viewsList.TU5s());
            this.viewsList.uU5S(new EventHandler(this.OnCanMoveViewUpChanged));
            this.viewsList.pU5l(new EventHandler(this.OnCanMoveViewDownChanged));
            this.viewsList.vU57(new EventHandler(this.OnCanDeleteViewChanged));

            // The panel is built before being placed, so `viewPropertiesPanel` is set before any
            // view selection can reach `OnViewSelectionChanged`.
            this.viewPropertiesPanel = this.CreateViewPropertiesPanel();
            toolbar.WOFX(new XOFN.YOFg[] { this.addViewButton, this.moveViewUpButton, this.moveViewDownButton, deleteAlignment });
            listPanel.WOFX(new XOFN.YOFg[] { title, description, toolbar, this.viewsList });
            page.WOFX(new XOFN.YOFg[] { listPanel, this.viewPropertiesPanel });
            return page;
        }

        /// <summary>
        /// Builds the right-hand panel of the views tab with a title, a toolbar and a grid of the
        /// selected view's properties. It starts with `nO94(false)` until a view is selected.
        /// </summary>
        private WUWq.GridDefinition CreateViewPropertiesPanel()
        {
            WUWq.GridDefinition panel = new WUWq.GridDefinition();
            panel.KO99(new BAW8.BoundingBox(15d, 15d, 15d, 0d));
            panel.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
            panel.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            panel.nO94(false);

            nUd5.yUdP title = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            title.BUmq(Quaratia.Platform.ControlSize.RegularDoubleTall);
            title.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110062));
            title.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 10d));

            WUWq.GridDefinition toolbar = new WUWq.GridDefinition();
            toolbar.KO99(gUig.yUir.Current.mU3C());
            toolbar.PUWJ(10d);
            toolbar.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            toolbar.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });

            // The add list starts with no entries; `ReloadViewProperties` fills it with the
            // properties not yet in the selected view.
            IQw.PQE addProperty = new IQw.PQE(pU1q.HU1M.@add, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)), (IEnumerable<string>)null, 44d);
            this.addViewPropertyList = addProperty.SelectList;
            this.addViewPropertyList.nON7(new EventHandler<B148.r144>(this.OnAddViewPropertySelected));

            this.moveViewPropertyUpButton = new iOII.mOIV(pU1q.HU1M.up, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99346)), 5d);
            this.moveViewPropertyUpButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMoveViewPropertyUp));
            this.moveViewPropertyDownButton = new iOII.mOIV(pU1q.HU1M.down, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(99354)), 5d);
            this.moveViewPropertyDownButton.GOLJ(new EventHandler<b14t.c14w>(this.OnMoveViewPropertyDown));
            this.removeViewPropertyButton = new iOII.mOIV(pU1q.HU1M.delete, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36654)), 5d);

            vUEa.oUEl removeAlignment = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            removeAlignment.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            removeAlignment.Content = this.removeViewPropertyButton;
            this.removeViewPropertyButton.GOLJ(new EventHandler<b14t.c14w>(this.OnRemoveViewProperty));

            VUXB.cUXi grid = new VUXB.cUXi();
            // Uses the same two header strings as the property grid, because rows are built the
            // same way: name, then type text.
            grid.Header = new string[]
            {
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107972)),
                AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(95358))
            };
            grid.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 15d));
            this.viewPropertiesGrid = grid;
            this.viewPropertiesGrid.YUKF(new EventHandler(this.OnViewPropertySelectionChanged));
            this.moveViewPropertyUpButton.nO94(this.viewPropertiesGrid.oUul());
            this.moveViewPropertyDownButton.nO94(this.viewPropertiesGrid.jUu7());
            this.removeViewPropertyButton.nO94(this.viewPropertiesGrid.rUuR());
            this.viewPropertiesGrid.aUKd(new EventHandler(this.OnCanMoveViewPropertyUpChanged));
            this.viewPropertiesGrid.DUKE(new EventHandler(this.OnCanMoveViewPropertyDownChanged));
            this.viewPropertiesGrid.KUKb(new EventHandler(this.OnCanRemoveViewPropertyChanged));

            toolbar.WOFX(new XOFN.YOFg[] { addProperty, this.moveViewPropertyUpButton, this.moveViewPropertyDownButton, removeAlignment });
            panel.WOFX(new XOFN.YOFg[] { title, toolbar, this.viewPropertiesGrid });
            return panel;
        }

        /// <summary>
        /// Builds a view from `properties.FORD()`, a name generated against existing view names and
        /// the property collection. It appends the view and selects the last list item, which is
        /// the new view.
        /// </summary>
        private void OnAddView(object sender, b14t.c14w e)
        {
            tA9I.jA9V view = new tA9I.jA9V(this.properties.FORD(), gUig.yUir.lUiN(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110092)), this.GetViewNames(), false, false), this.properties);
            this.views.Add(view);
            this.ReloadViews();
            this.viewsList.EUPH(this.viewsList.gU6K() - 1);
            this.viewsList.QU6P(null);
        }

        /// <summary>
        /// Moves the selected view one place later. A view already at the last index (`Count - 1`)
        /// is left as is.
        /// </summary>
        private void OnMoveViewDown(object sender, b14t.c14w e)
        {
            tA9I.jA9V view = this.FindView(((nUd5.yUdP)(object)this.viewsList.FUPi()).Text);
            int index = this.views.IndexOf(view);
            if (index >= this.views.Count - 1)
                return;
            int newIndex = index + 1;
            // Removing first and inserting at `index + 1` gives a single swap. For example, with
            // views A, B, C and B at index 1, removing B leaves A, C, and inserting at 2 gives A,
            // C, B.
            this.views.Remove(view);
            this.views.Insert(newIndex, view);
            this.ReloadViews();
            this.viewsList.EUPH(newIndex);
        }

        /// <summary>
        /// Moves the selected view one place earlier. A view at index 0 is left as is. For example,
        /// with A, B, C and C at index 2, removing C then inserting at 1 gives A, C, B.
        /// </summary>
        private void OnMoveViewUp(object sender, b14t.c14w e)
        {
            tA9I.jA9V view = this.FindView(((nUd5.yUdP)(object)this.viewsList.FUPi()).Text);
            int index = this.views.IndexOf(view);
            if (index <= 0)
                return;
            int newIndex = index - 1;
            this.views.Remove(view);
            this.views.Insert(newIndex, view);
            this.ReloadViews();
            this.viewsList.EUPH(newIndex);
        }

        /// <summary>
        /// After `S12e` confirms, removes the view whose name matches the selected item and
        /// rebuilds the list.
        /// </summary>
        private void OnDeleteView(object sender, b14t.c14w e)
        {
            if (!B12G.C123.S12e(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110110)), null))
                return;
            this.views.Remove(this.FindView(((nUd5.yUdP)(object)this.viewsList.FUPi()).Text));
            this.ReloadViews();
            this.viewsList.AU6l(false, false);
        }

        /// <summary>
        /// Keeps `selectedView` and the right-hand panel in step with the views list. A selection
        /// reloads that view's properties; no selection nulls `selectedView`, and the panel's
        /// `nO94` state follows.
        /// </summary>
        private void OnViewSelectionChanged(object sender, EventArgs e)
        {
            bool hasSelection = this.viewsList.KUP9() >= 0;
            if (hasSelection)
            {
                this.selectedView = this.FindView(((nUd5.yUdP)(object)this.viewsList.FUPi()).Text);
                this.ReloadViewProperties();
            }
            else
            {
                this.selectedView = null;
            }
            this.viewPropertiesPanel.nO94(hasSelection);
            // Passes -1 to `WUuI`, the call used elsewhere to select a row by index, so no stale
            // row index is carried over to another view.
            this.viewPropertiesGrid.WUuI(-1);
        }

        /// <summary>
        /// Same accept, keep or revert flow as the other rename handlers, but on success it sets
        /// `Name` on the view found by the old name.
        /// </summary>
        private void OnViewRenamed(object sender, B148.r144 e)
        {
            nUd5.yUdP item = (nUd5.yUdP)(object)e.o147();
            string newName = global::Prototype.Library.Core.ControlExtensions.GetValue<string>(item, XOFN.YOFg.XObJ);
            string oldName = item.Text;
            if (newName == oldName)
                return;
            string contentViolation;
            if (this.ValidateViewName(newName, out contentViolation))
            {
                this.FindView(oldName).Name = newName;
                item.Text = newName;
                return;
            }
            if (B12G.C123.y12X(contentViolation))
            {
                e.C14R(false);
                return;
            }
            global::Prototype.Library.Core.ControlExtensions.SetValue<string>(item, XOFN.YOFg.XObJ, oldName);
        }

        /// <summary>
        /// Same check order as `ValidatePropertyName`, but the forbidden substring is a different
        /// string from the one used for property names, and duplicates are checked against view
        /// names.
        /// </summary>
        private bool ValidateViewName(string view, out string contentViolation)
        {
            if (string.IsNullOrEmpty(view))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110252));
                return false;
            }
            if (view.Contains(lLQ0.ELQe.ULf1(37130)))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110366));
                return false;
            }
            if (IsReservedName(view))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110516));
                return false;
            }
            if (this.GetViewNames().Any<string>(new Func<string, bool>(view.Equals)))
            {
                contentViolation = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(110644));
                return false;
            }
            contentViolation = "";
            return true;
        }

        /// <summary>
        /// Linear search returning the first view whose name equals `viewName` exactly, or null
        /// when none matches. Unique names depend on the duplicate check in `ValidateViewName`.
        /// </summary>
        private tA9I.jA9V FindView(string viewName)
        {
            foreach (tA9I.jA9V view in this.views)
            {
                if (view.Name == viewName)
                    return view;
            }
            return null;
        }

        /// <summary>
        /// Looks up the chosen property by its text with `nA9l`, adds it to the selected view with
        /// `TA9O`, and rebuilds, which also drops that name from the add list. Then it restores the
        /// add caption.
        /// </summary>
        private void OnAddViewPropertySelected(object sender, B148.r144 e)
        {
            this.selectedView.TA9O(this.properties.nA9l(((nUd5.yUdP)(object)e.o147()).Text));
            this.ReloadViewProperties();
            this.addViewPropertyList.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
        }

        /// <summary>
        /// Moves the selected view property by -1 within `selectedView` through `jA9q`. Only when
        /// that returns true does it rebuild and reselect `row - 1`.
        /// </summary>
        private void OnMoveViewPropertyUp(object sender, b14t.c14w e)
        {
            int row = this.viewPropertiesGrid.HUuV();
            qAHq.TAHM property = this.properties.nA9l(((nUd5.yUdP)(object)this.viewPropertiesGrid.SelectedItem.mOFa(0)).Text);
            if (!this.selectedView.jA9q(property, -1))
                return;
            this.ReloadViewProperties();
            this.viewPropertiesGrid.WUuI(row - 1);
        }

        /// <summary>
        /// Same as `OnMoveViewPropertyUp` with +1, reselecting `row + 1`.
        /// </summary>
        private void OnMoveViewPropertyDown(object sender, b14t.c14w e)
        {
            int row = this.viewPropertiesGrid.HUuV();
            qAHq.TAHM property = this.properties.nA9l(((nUd5.yUdP)(object)this.viewPropertiesGrid.SelectedItem.mOFa(0)).Text);
            if (!this.selectedView.jA9q(property, 1))
                return;
            this.ReloadViewProperties();
            this.viewPropertiesGrid.WUuI(row + 1);
        }

        /// <summary>
        /// Removes the selected property from the selected view only; the property stays in
        /// `properties` and returns to the add list after the rebuild.
        /// </summary>
        private void OnRemoveViewProperty(object sender, b14t.c14w e)
        {
            string text = ((nUd5.yUdP)(object)this.viewPropertiesGrid.SelectedItem.mOFa(0)).Text;
            this.selectedView.RA9M(this.properties.nA9l(text));
            this.ReloadViewProperties();
            this.viewPropertiesGrid.BUZ7();
        }

        private void OnViewPropertySelectionChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The six handlers below copy the list's or grid's current state into the matching
        /// button's `nO94` each time it changes.
        /// </summary>
        private void OnCanMoveViewUpChanged(object sender, EventArgs e)
        {
            this.moveViewUpButton.nO94(this.viewsList.iU5O());
        }

        private void OnCanMoveViewDownChanged(object sender, EventArgs e)
        {
            this.moveViewDownButton.nO94(this.viewsList.GU5q());
        }

        private void OnCanDeleteViewChanged(object sender, EventArgs e)
        {
            this.deleteViewButton.nO94(this.viewsList.TU5s());
        }

        private void OnCanMoveViewPropertyUpChanged(object sender, EventArgs e)
        {
            this.moveViewPropertyUpButton.nO94(this.viewPropertiesGrid.oUul());
        }

        private void OnCanMoveViewPropertyDownChanged(object sender, EventArgs e)
        {
            this.moveViewPropertyDownButton.nO94(this.viewPropertiesGrid.jUu7());
        }

        private void OnCanRemoveViewPropertyChanged(object sender, EventArgs e)
        {
            this.removeViewPropertyButton.nO94(this.viewPropertiesGrid.rUuR());
        }

        /// <summary>
        /// Clears `viewsList` and refills it from `views` in list order. `selectedView` is not
        /// touched here.
        /// </summary>
        private void ReloadViews()
        {
            this.viewsList.dU6k();
            this.viewsList.gU6a();
            this.viewsList.zUP4(this.GetViewNames());
            this.viewsList.dU67();
        }

        /// <summary>
        /// Returns a deferred LINQ projection, so names are read from `views` when the result is
        /// enumerated, not when this is called.
        /// </summary>
        private IEnumerable<string> GetViewNames()
        {
            return this.views.Select<tA9I.jA9V, string>(view => view.Name);
        }

        /// <summary>
        /// Clears the view-properties grid and, when a view is selected, adds one row per property
        /// from `fA99()` with its type looked up in `properties` by name. When `selectedView` is
        /// null the grid stays empty and the add list is not refreshed.
        /// </summary>
        private void ReloadViewProperties()
        {
            this.viewPropertiesGrid.qUZS();
            this.viewPropertiesGrid.eUZK();
            if (this.selectedView != null)
            {
                foreach (aAHd.DAHt property in this.selectedView.fA99())
                {
                    string name = property.Name;
                    this.viewPropertiesGrid.CUXJ(new string[] { name, global::Quaratia.Platform.PlatformEnumExtensions.U1RS(this.properties.IA97(name)) });
                }
                this.addViewPropertyList.PONF(this.GetAvailableViewPropertyNames());
            }
            this.viewPropertiesGrid.LUZu();
        }

        /// <summary>
        /// Names of properties in `hA9p()` for which `selectedView.UA9U` is false. The query is
        /// deferred and the lambda reads `this.selectedView` when enumerated, so a null selected
        /// view at that moment throws `NullReferenceException`.
        /// </summary>
        private IEnumerable<string> GetAvailableViewPropertyNames()
        {
            return this.properties.hA9p()
                .Where<aAHd.DAHt>(property => !this.selectedView.UA9U(property))
                .Select<aAHd.DAHt, string>(property => property.Name);
        }

        /// <summary>
        /// Builds a one-row grid with proportional columns. A positive second width gives two
        /// columns, for example (0.5, 0.5) splits the page in halves. A second width of 0 or less
        /// gives a single column using only the first width, as with (1, 0) on the owner properties
        /// page.
        /// </summary>
        private WUWq.GridDefinition CreatePageLayout(double columnWidth1, double columnWidth2)
        {
            WUWq.GridDefinition layout = new WUWq.GridDefinition();
            layout.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
            layout.PUWJ(20d);
            if (columnWidth2 > 0d)
            {
                layout.iUWR(new iU02.GridSize[]
                {
                    iU02.GridSize.Proportional(columnWidth1, double.MinValue, double.MaxValue),
                    iU02.GridSize.Proportional(columnWidth2, double.MinValue, double.MaxValue)
                });
            }
            else
            {
                layout.iUWR(new iU02.GridSize[] { iU02.GridSize.Proportional(columnWidth1, double.MinValue, double.MaxValue) });
            }
            return layout;
        }

        /// <summary>
        /// `Add` is given the handler with a second argument of true, and removal goes straight to
        /// the weak event.
        /// </summary>
        public event EventHandler<EventArgs> DataChanged
        {
            add
            {
                this.dataChangedHandlers.Add(value, true);
            }
            remove
            {
                this.dataChangedHandlers.Remove(value);
            }
        }

        /// <summary>
        /// Passes the negation of `IsLocked` to the owner properties page's `nO94`, so the page's
        /// state flips with the lock.
        /// </summary>
        private void OnLockedChanged(object sender, EventArgs e)
        {
            this.ownerPropertiesPage.nO94(!this.IsLocked);
        }

        /// <summary>
        /// Raises every registered handler with this control as the sender.
        /// </summary>
        private void OnDataChanged(EventArgs e)
        {
            this.dataChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// The setter writes and raises `DataChanged` only when the value actually changes. Setting
        /// the current value again raises nothing.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return this.isLocked;
            }
            set
            {
                if (this.IsLocked != value)
                {
                    this.isLocked = value;
                    this.OnDataChanged(EventArgs.Empty);
                }
            }
        }
    }
}
