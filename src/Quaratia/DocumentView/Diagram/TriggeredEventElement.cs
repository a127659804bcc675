/*
 * Shows one triggered action as a row of an interaction diagram tree, with a one-line summary
 * label when collapsed and an editor for that action type as its body when expanded. The
 * constructor builds a hidden warning icon, then calls SetDefaultStyles and ReLayout.
 * SetDefaultStyles either builds the editor through UpdateActionElement and installs it as the
 * body, or removes and disposes it. The ActionElement setter attaches the editor's check-box and
 * size handlers and removes them again, so a change in editor height clears the cached row height
 * and asks the owner to lay out again. The drawing overrides use a highlight predicate to decide
 * how far the chrome and background reach into the row's bottom band.
 */
using System;
using Quaratia;
using Quaratia.DocumentView;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Style;
using Quaratia.Constants;
using Quaratia.DocumentModel.Adaptive;
using Quaratia.Localization;
using StringHelper = global::MelsaVan.StringExtensions;

namespace Quaratia.DocumentView.Diagram
{
    
    /// <summary>
    /// The model's Item is cast to TriggeredActionModel by the properties below, so this element is
    /// meant for models whose Item is a triggered action; any other Item makes those casts throw
    /// InvalidCastException.
    /// </summary>
    public class TriggeredEventElement : DiagramElement<Quaratia.DocumentModel.DiagramObjectModel> {
        
        /// <summary>
        /// Backing field of ActionElement; it owns the editor, which is disposed when it is
        /// replaced through the setter and when this element is disposed.
        /// </summary>
        private ActionElement actionElement;
        
        /// <summary>
        /// Editor height seen last, so size notifications that leave the height unchanged can be
        /// ignored; -1 marks that no editor is being tracked.
        /// </summary>
        private double actionElementLastHeight;
        
        /// <summary>
        /// Cleared by UpdateLabel when the label is hidden, which makes ActualHeight report 0.
        /// </summary>
        private bool labelShown;
        
        private TriggeredActionModel TriggeredEventModel {
            get {
                return ((TriggeredActionModel)(this.Model.Item));
            }
        }
        
        public DiagramElementModel DiagramElementModel {
            get {
                return ((DiagramElementModel)(this.Model));
            }
        }
        
        private IxAction Action {
            get {
                return this.TriggeredEventModel.Action;
            }
        }
        
        /// <summary>
        /// The label height plus its margin, but at least 23: a label of 14 with a margin of 4
        /// gives 18, so 23 is returned, while 20 plus 6 gives 26.
        /// </summary>
        protected override double ActualHeight {
            get {
                if (this.labelShown) {
                    return Math.Max((this.Label.Height + this.DiagramElementModel.LabelMargin), 23);
                }
                return 0;
            }
        }
        
        private DiagramModel Diagram {
            get {
                return this.TriggeredEventModel.Diagram;
            }
        }
        
        /// <summary>
        /// Replacing the editor unhooks and disposes the old one before hooking the new one, so
        /// assigning null also disposes the current editor and stops its events reaching this
        /// element.
        /// </summary>
        public ActionElement ActionElement {
            get {
                return this.actionElement;
            }
            set {
                if (this.actionElement != null) {
                    if (this.actionElement.EnableCheckBox != null) {
                        // The handler is removed using a new delegate instance; removal still
                        // works because delegates with the same target and method compare equal.
                        this.actionElement.EnableCheckBox.RemoveCheckedChangedHandler(new System.EventHandler(this.HandleEnableCheckBoxChanged));
                    }
                    this.actionElement.RemoveSizeChangedHandler(new System.EventHandler<ResizeEventArgs>(this.HandleTriggeredEventElementSizeChanged));
                    this.actionElementLastHeight = -1;
                    this.actionElement.Dispose();
                }
                this.actionElement = value;
                if (this.actionElement != null) {
                    if (this.actionElement.EnableCheckBox != null) {
                        this.actionElement.EnableCheckBox.AddCheckedChangedHandler(new System.EventHandler(this.HandleEnableCheckBoxChanged));
                    }
                    this.actionElement.AddSizeChangedHandler(new System.EventHandler<ResizeEventArgs>(this.HandleTriggeredEventElementSizeChanged));
                    // Seeding the last height with the new editor's height means the first size
                    // notification that does not change the height causes no relayout.
                    this.actionElementLastHeight = this.actionElement.Height;
                }
            }
        }
        
        /// <summary>
        /// Hit testing uses GetLayoutBounds, so the band at the bottom that GetLayoutBounds trims
        /// off does not count as part of this element.
        /// </summary>
        public override bool Contains(Quaratia.Geometry.Point point) {
            return this.GetLayoutBounds().Contains(point);
        }
        
        private void HandleClicked(object sender, PointerEventArgs e) {
            this.Owner.Select(this.Model);
        }
        
        public override Quaratia.Markup.Substitution.MasterPeerMap SaveMasterPeerMap() {
            return new Quaratia.Markup.Substitution.MasterDiagramObjectMap(((DiagramObject)(this.TriggeredEventModel.Item)));
        }
        
        /// <summary>
        /// The icon has to exist before SetDefaultStyles and ReLayout, because UpdateLabel, called
        /// from ReLayout, shows and positions it; ReLayout runs after SetDefaultStyles so that
        /// LayoutBody sees the body that was installed.
        /// </summary>
        public TriggeredEventElement(Interaction.EditCallback callback) : 
                base(callback) {
            
            this.SetText("");
            
            // Warning icon, 14 by 13 and hidden at first; UpdateLabel shows it only for a
            // collapsed row whose display prefix is blank.
            ImageElement icon = new ImageElement();
            icon.Size = new Quaratia.Measurement(14, 13);
            icon.SetMinimumSize(new Quaratia.Measurement(14, 13));
            icon.Visible = false;
            this.Icon = icon;
            
            this.Icon.AddClickHandler(new System.EventHandler<PointerClickEventArgs>(this.HandleWarningClick));
            
            this.Icon.MouseDown += new System.EventHandler<PointerEventArgs>(this.HandleIconMouseDown);
            
            this.AddChild(this.Icon, true);
            
            this.UpdateChrome();
            
            this.SetDefaultStyles();
            
            this.ReLayout();
        }
        
        /// <summary>
        /// Each change in height makes the owner refresh this model's row, so the rows that follow
        /// are placed again.
        /// </summary>
        protected override void OnHeightChanged(System.EventArgs e) {
            base.OnHeightChanged(e);
            this.Owner.RefreshRow(this.Model, -1);
        }
        
        /// <summary>
        /// A click on the warning icon opens a popup of the warning image at the pointer, centred
        /// against the icon's bounds.
        /// </summary>
        private void HandleWarningClick(object sender, PointerClickEventArgs e) {
            Popup popup = PopupFactory.CreateImagePopup(Export.Properties.Resources.warning, "", 0, true);
            popup.Show(e.GetLocation(), Alignment.Center(Export.Properties.Resources.warning.Size, this.Icon.GetBounds()), 1, true);
        }
        
        public void UpdateIndent() {
            this.SetIndent(this.DiagramElementModel.Depth);
        }
        
        /// <summary>
        /// An unchecked enable box marks this row's event context as disabled in the owner's
        /// DisabledActions, and a checked box clears it.
        /// </summary>
        private void HandleEnableCheckBoxChanged(object sender, System.EventArgs e) {
            this.Owner.DisabledActions.SetDisabled(this.DiagramElementModel.EventContext, !this.actionElement.EnableCheckBox.IsChecked());
        }
        
        /// <summary>
        /// Full width, and Height less the node's label band, but never under 23: Height 60 with
        /// LabelHeight 20 gives 40, and Height 30 with LabelHeight 20 gives 23.
        /// </summary>
        public override global::Geometry.Rect GetLayoutBounds() {
            return new global::Geometry.Rect(0, 0, this.Width, Math.Max((this.Height - this.Node.LabelHeight), 23));
        }
        
        /// <summary>
        /// A guide line is drawn only when collapsed, at x 4 and one pixel past the client bottom;
        /// rows that show case colour add a second line at x 12 in that colour.
        /// </summary>
        public override void DrawGuides(Quaratia.Graphics.Graphics g) {
            if (this.IsExpanded) {
                return;
            }
            Quaratia.Graphics.Pen pen = new Quaratia.Graphics.Pen(Skin.Current.GetGuideColor(), 1, Quaratia.Platform.AxDashStyle.Solid);
            g.DrawLine(pen, new Quaratia.Geometry.Point(4, this.ClientBounds.Y), new Quaratia.Geometry.Point(4, (this.ClientBounds.Bottom + 1)));
            if (this.DiagramElementModel.ShowsCaseColor) {
                pen.Color = this.TriggeredEventModel.CaseColor;
                g.DrawLine(pen, new Quaratia.Geometry.Point(12, this.ClientBounds.Y), new Quaratia.Geometry.Point(12, (this.ClientBounds.Bottom + 1)));
            }
        }
        
        /// <summary>
        /// When the predicate matches the node itself, the chrome is drawn around the layout bounds
        /// with all four edges; otherwise the bottom edge and the height depend on which ancestor
        /// level matches.
        /// </summary>
        protected override void OnDrawChrome(Quaratia.Graphics.Graphics g, Quaratia.Graphics.Pen pen, NodeFilter<TreeNode<DiagramObjectModel>> predicate) {
            if (predicate.Invoke(this.Node)) {
                global::Geometry.Rect compareValue = (this.GetLayoutBounds() + Location);
                this.OnDrawDiagramElementChrome(g, pen, compareValue, true, true, true, true);
                return;
            }
            global::Geometry.Rect elementRect = this.ClientBounds;
            bool drawBottom;
            // Matched at the triggered action: the bottom edge is drawn when the node is last, and
            // an enabled last node also loses its label band.
            if (predicate.Invoke(this.TriggeredEventModel)) {
                drawBottom = this.Node.IsLast;
                if (!this.Node.IsDisabled && drawBottom) {
                    elementRect.Height = (elementRect.Height - this.Node.LabelHeight);
                }
            }
            else if (!this.TriggeredEventModel.Parent.IsRoot && predicate.Invoke(this.TriggeredEventModel.Parent)) {
                // Matched at a parent that is not the root: the bottom edge is drawn only when
                // both the node and the action are last, and the height is kept.
                drawBottom = this.Node.IsLast && this.TriggeredEventModel.IsLast;
            }
            else {
                // No nearer match: the bottom edge needs the node, the action and its parent all
                // to be last, and an enabled row of that kind loses the header band instead of the
                // label band.
                drawBottom = this.Node.IsLast && this.TriggeredEventModel.IsLast && this.TriggeredEventModel.Parent.IsLast;
                if (!this.Node.IsDisabled && drawBottom) {
                    elementRect.Height = (elementRect.Height - this.Node.HeaderHeight);
                }
            }
            this.OnDrawDiagramElementChrome(g, pen, elementRect, false, drawBottom, true, true);
        }
        
        /// <summary>
        /// Uses the same cases as OnDrawChrome, so the fill ends where the chrome ends; when a
        /// non-root parent matches, the full client bounds are filled.
        /// </summary>
        protected override void OnDrawBackground(Quaratia.Graphics.Graphics g, NodeFilter<TreeNode<DiagramObjectModel>> predicate) {
            if (predicate.Invoke(this.Node)) {
                g.FillRectangle(Skin.Current.RowBackground.Color, (this.GetLayoutBounds() + Location));
                return;
            }
            global::Geometry.Rect elementRect = this.ClientBounds;
            if (predicate.Invoke(this.TriggeredEventModel)) {
                if (!this.Node.IsDisabled && this.Node.IsLast) {
                    elementRect.Height = (elementRect.Height - this.Node.LabelHeight);
                }
            }
            else if (this.TriggeredEventModel.Parent.IsRoot || !predicate.Invoke(this.TriggeredEventModel.Parent)) {
                bool isLastRow = this.Node.IsLast && this.TriggeredEventModel.IsLast && this.TriggeredEventModel.Parent.IsLast;
                if (!this.Node.IsDisabled && isLastRow) {
                    elementRect.Height = (elementRect.Height - this.Node.HeaderHeight);
                }
            }
            g.FillRectangle(Skin.Current.RowBackground.Color, elementRect);
        }
        
        /// <summary>
        /// When expanded, the current editor is dropped and a new one is built, so each call gives
        /// an editor for the current action; when collapsed, the body is cleared before the editor
        /// is disposed, so the body no longer holds it at that point.
        /// </summary>
        public sealed override void SetDefaultStyles() {
            if (this.IsExpanded) {
                this.ActionElement = null;
                this.UpdateActionElement();
                // The body's indent comes from the editor; with no editor, which happens when the
                // type name has no case, the indent is 0.
                this.SetBody(this.ActionElement, this.ShowBody, (this.ActionElement == null) ? 0 : this.ActionElement.GetIndent());
                return;
            }
            this.SetBody(null, false, 0);
            this.ActionElement = null;
        }
        
        /// <summary>
        /// Does nothing while an editor exists, so callers have to set ActionElement to null first
        /// to force a rebuild.
        /// </summary>
        public void UpdateActionElement() {
            if ((this.ActionElement != null)) {
                return;
            }
            // The editor is built inside the using scope of RecursionGuard.Enter, which is given a
            // setter for TriggeredActionModel.IsUpdating and its current value.
            using (Quaratia.Util.RecursionGuard.Enter(value => TriggeredActionModel.IsUpdating = value, TriggeredActionModel.IsUpdating)) {
                string typeName = this.Action.TypeName;
                // Chooses the editor class from the action's type name; a name with no case leaves
                // ActionElement null, and the method returns below before any setup.
                switch (typeName) {
                    case "OpenLink":
                        this.ActionElement = new LinkActionElement(((Quaratia.DocumentModel.Interaction.IxLinkWindowAction)(this.Action)), this.OwnerCallback);
                        break;
                    case "OpenLinkInFrame":
                        this.ActionElement = new LinkFrameActionElement(this.Diagram, ((Quaratia.DocumentModel.Interaction.IxLinkFrameAction)(this.Action)), this.OwnerCallback);
                        break;
                    case "Close":
                        this.ActionElement = new WindowActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "SetValue":
                        this.ActionElement = new SetValueActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "ToggleTree":
                        // The event type is read from the tree node two levels above this action's
                        // node, looked up in the action's IxMap and cast to IxEvent; the cast
                        // throws if that entry is not an event.
                        Quaratia.Constants.IxEventType eventType = ((Quaratia.DocumentModel.Interaction.IxEvent)(this.Action.IxMap.Get(this.TriggeredEventModel.TreeNode.ParentNode.ParentNode))).EventType;
                        this.ActionElement = new TreeActionElement(this.Diagram, this.Action, eventType, this.OwnerCallback);
                        break;
                    case "BindWidgetToData":
                        this.ActionElement = new BindWidgetToDataActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "OtherActions":
                        this.ActionElement = new CommonActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "EnableShadow":
                        this.ActionElement = new EffectActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "SetFunction":
                        // The same SetFunction action gets a variable editor or a widget editor
                        // depending on its ForVariable flag.
                        if ((this.Action as IxActionSetFunction).ForVariable) {
                            this.ActionElement = new SetVariableActionElement(this.OwnerCallback, this.Diagram, ((Quaratia.DocumentModel.Interaction.IxActionSetFunction)(this.Action)));
                        }
                        else {
                            this.ActionElement = new SetWidgetActionElement(this.OwnerCallback, this.Diagram, (this.Action as IxActionSetFunction));
                        }
                        break;
                    case "PlaySound":
                        this.ActionElement = new SoundActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "CaseColorChange":
                        this.ActionElement = new CaseActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "PageScrollAction":
                        this.ActionElement = new PageScrollActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "GlobalSettingAction":
                        this.ActionElement = new GlobalSettingActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "SetAdaptiveViewAction":
                        this.ActionElement = new SetSizeActionElement(((Quaratia.DocumentModel.Interaction.IxSetAdaptiveViewAction)(this.Action)), this.OwnerCallback, AdaptiveModel.AdaptiveViewSet(this.TriggeredEventModel.Diagram));
                        break;
                    case "SwitchPage":
                        this.ActionElement = new SwitchPageActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "MasterShowHideAction":
                        this.ActionElement = new ShowHideMasterActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "PageMasterShowHideAction":
                        this.ActionElement = new ShowHidePageMasterActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "TabSwitchAction":
                        this.ActionElement = new SwitchTabActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "AccordionTabSetPanelExpanded":
                        this.ActionElement = new SwitchAccordionTabActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "ImageCarouselMoveAction":
                        this.ActionElement = new ImageCarouselActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "ComboboxItemSelectedAction":
                        this.ActionElement = new DropdownListItemSelectedActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "ListboxItemSelectedAction":
                        this.ActionElement = new ListBoxItemSelectedActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "RadioButtonSelectedAction":
                        this.ActionElement = new RadioButtonItemSelectedActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "CheckboxSelectedAction":
                        this.ActionElement = new CheckBoxActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "SelectedListboxOptionsChangedAction":
                        this.ActionElement = new MultiListBoxItemSelectedActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "SelectedCheckboxOptionsChangedAction":
                        this.ActionElement = new MultiCheckboxActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "TableCellSortAction":
                        this.ActionElement = new SortTableActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "TableRowSortAction":
                        this.ActionElement = new SortTableByRowActionElement(this.Diagram, this.Action, this.OwnerCallback);
                        break;
                    case "RDLShowHideAction":
                        this.ActionElement = new ShowHideRepeaterActionElement();
                        break;
                    case "WaitAction":
                        this.ActionElement = new WaitActionElement(((Quaratia.DocumentModel.Interaction.IxWaitAction)(this.Action)));
                        break;
                    case "CallExternalAction":
                        this.ActionElement = new CallExternalActionElement(((Quaratia.DocumentModel.Interaction.IxOtherAction)(this.Action)));
                        break;
                    case "FireCustomEvent":
                        Quaratia.DocumentModel.Interaction.IxFireEventsAction fireCustomEvent = ((Quaratia.DocumentModel.Interaction.IxFireEventsAction)(this.Action));
                        // Custom-event actions split on Raised, and each branch passes the same
                        // cast action to a different editor.
                        if (fireCustomEvent.Raised) {
                            this.ActionElement = new FireRaisedEventActionElement(this.OwnerCallback, this.Diagram, fireCustomEvent);
                        }
                        else {
                            this.ActionElement = new FireCustomEventActionElement(this.Diagram, fireCustomEvent, this.OwnerCallback);
                        }
                        break;
                }
            }
            if ((this.ActionElement == null)) {
                return;
            }
            // A new editor needs the row's event context before it is shown, the same context that
            // OnAddedToHost passes to it.
            this.ApplyEventContext();
            if ((this.ActionElement.EnableCheckBox != null)) {
                // The box is checked only when the model is enabled and the owner has not recorded
                // this event context as disabled.
                this.ActionElement.EnableCheckBox.SetChecked(!this.TriggeredEventModel.IsDisabled && !this.Owner.DisabledActions.IsDisabled(this.DiagramElementModel.EventContext));
            }
            // Editable owners stop here; for a read-only owner, a hyperlink editor also gets its
            // link value editor turned off, and other editor types are not changed at this point.
            if ((this.Owner.IsReadOnly == false)) {
                return;
            }
            HyperlinkActionElement maybeLinkActionElement = (this.ActionElement as HyperlinkActionElement);
            if (maybeLinkActionElement != null) {
                maybeLinkActionElement.LinkValue.Editor.SetEnabled(false);
            }
        }
        
        /// <summary>
        /// The base is disposed first, and the editor is then disposed unless it already reports
        /// IsDisposed.
        /// </summary>
        public override void Dispose() {
            base.Dispose();
            if (this.ActionElement != null && !this.ActionElement.IsDisposed) {
                this.ActionElement.Dispose();
            }
        }
        
        protected override void OnResize(ResizeEventArgs e) {
            base.OnResize(e);
        }
        
        /// <summary>
        /// Size notifications that leave the height unchanged are ignored; otherwise the model's
        /// cached height is cleared and the new height recorded, even when the relayout that
        /// follows is skipped.
        /// </summary>
        private void HandleTriggeredEventElementSizeChanged(object sender, System.EventArgs e) {
            if (this.actionElementLastHeight == this.actionElement.Height) {
                return;
            }
            this.DiagramElementModel.CachedHeight = null;
            this.actionElementLastHeight = this.actionElement.Height;
            // A disabled action, or an action with its change notifications suspended, does not
            // trigger an owner relayout here.
            if (this.TriggeredEventModel.IsDisabled) {
                return;
            }
            if (this.Action.ActionChangedSuspended) {
                return;
            }
            // The argument false is passed to the owner's Relayout as it stands.
            this.Owner.Relayout(false);
        }
        
        /// <summary>
        /// The model is selected before the menu is requested, so the owner builds the menu for
        /// this row; a null menu means nothing is shown.
        /// </summary>
        public override void ShowContextMenu(Quaratia.Geometry.Point location) {
            this.Model.View.Select(this.Model);
            ContextMenu menu = this.Owner.GetContextMenu(this.Model);
            if (menu != null) {
                this.Owner.ShowContextMenu(this.Model, location, menu);
            }
        }
        
        /// <summary>
        /// The order matters: UpdateLabel sizes the label against Width, so Width is set first
        /// (taken from the owner and kept at 0 or more), and LayoutBody sets Height after the label
        /// and header are arranged.
        /// </summary>
        public sealed override void ReLayout() {
            this.Width = Math.Max(this.Owner.Width, 0);
            this.UpdateIndent();
            this.UpdateLabel();
            this.ArrangeHeader();
            this.LayoutBody();
            base.ReLayout();
        }
        
        /// <summary>
        /// The cached height is cleared first, so ComputeHeight does not use an old value; the body
        /// is then placed at the bottom, so Height 80 with a body of 50 places it at y 30, at full
        /// width.
        /// </summary>
        public void LayoutBody() {
            this.DiagramElementModel.CachedHeight = null;
            if (this.NeedsMeasure()) {
                this.MeasureContent();
            }
            this.Height = this.ComputeHeight();
            if (this.HasBody()) {
                this.Body.Location = new Quaratia.Geometry.Point(0, (this.Height - this.Body.Height));
                this.Body.Width = this.Width;
            }
        }
        
        /// <summary>
        /// Passes the row's event context to the editor when one exists, and does nothing
        /// otherwise.
        /// </summary>
        public void ApplyEventContext() {
            ActionElement element = this.actionElement;
            if (element != null) {
                element.SetEventContext(this.DiagramElementModel.EventContext);
            }
        }
        
        /// <summary>
        /// The display text is split into a prefix and a suffix for this event context, and a blank
        /// prefix selects the placeholder or warning layouts in place of the summary.
        /// </summary>
        public void UpdateLabel() {
            var displayText = this.Action.SplitDisplayText(this.DiagramElementModel.EventContext);
            string prefix = displayText.Item1;
            string suffix = displayText.Item2;
            this.Label.Visible = true;
            this.labelShown = true;
            if (StringHelper.IsBlank(prefix)) {
                if (this.IsExpanded) {
                    this.Icon.Visible = false;
                    this.Label.Text = StringTable.Get(3272);
                    // An expanded row whose body is visible hides the label and clears labelShown,
                    // so ActualHeight is 0, and returns before any width is set.
                    if (this.ShowBody) {
                        this.Label.Visible = false;
                        this.labelShown = false;
                        return;
                    }
                    this.Label.X = 16;
                    this.Label.Y = (this.DiagramElementModel.LabelY + 1);
                }
                else {
                    this.Icon.Visible = true;
                    // The x offset is 27 plus 8 when the case node's parent is the root, otherwise
                    // plus 16, which gives 35 or 43; the label then starts 4 past the icon's right
                    // edge.
                    this.Icon.Location = new Quaratia.Geometry.Point((27 + (this.DiagramElementModel.CaseNode.Parent.IsRoot ? 8 : 16)), 6);
                    this.Label.SetToolTip(StringTable.Get(62776));
                    this.Label.Text = Localizer.Translate(StringTable.Get(91922));
                    this.Label.X = (this.Icon.Right + 4);
                    this.Label.Y = this.DiagramElementModel.LabelY;
                }
            }
            else {
                this.Icon.Visible = false;
                // The prefix, the string-table separator and the suffix are joined with
                // surrounding spaces trimmed, and parsed as rich text whose look depends on
                // whether the mouse is over the row.
                this.Label.AttributedString = RichText.Parse(string.Concat(prefix.Trim(), StringTable.Get(3272), suffix).TrimEnd(), this.IsMouseOver);
                // The tooltip is enabled only when the text is truncated, the mouse is over the
                // row and the row is collapsed.
                this.Label.SetToolTipEnabled(this.Label.IsTruncated() && this.IsMouseOver && !this.IsExpanded);
                if (this.IsExpanded) {
                    this.Label.SetToolTip(StringTable.Get(91958));
                    this.Label.X = 16;
                    this.Label.Y = (this.DiagramElementModel.LabelY + 1);
                }
                else {
                    this.Label.X = (27 + (this.DiagramElementModel.CaseNode.Parent.IsRoot ? 8 : 16));
                    this.Label.Y = this.DiagramElementModel.LabelY;
                }
            }
            // Width is treated as at least 220: with Width 300, label X 35 and RightPadding 20,
            // 245 is available; with Width 100, 220 - 35 - 20 gives 165.
            double availableWidth = ((Math.Max(this.Width, 220) - this.Label.X) - this.DiagramElementModel.RightPadding);
            if ((availableWidth > 0)) {
                // The label is as wide as its text up to the space available, and never under 50;
                // when no space is available the label keeps its earlier size.
                this.Label.Width = Math.Max(Math.Min(this.Label.GetTextSize().Width, availableWidth), 50);
                this.Label.Height = this.Label.GetPreferredSize().Height;
            }
        }
        
        /// <summary>
        /// The host's invalidation handler is removed before the base runs; OnAddedToHost adds it
        /// again on the next attach.
        /// </summary>
        protected override void OnRemovedFromHost(System.EventArgs e) {
            if ((this.Host != null)) {
                this.Host.RemoveInvalidatedHandler(new System.EventHandler(this.HandleHostInvalidated));
            }
            base.OnRemovedFromHost(e);
        }
        
        /// <summary>
        /// On attach, the editor gets the current event context again before the invalidation
        /// handler is hooked and the base runs.
        /// </summary>
        protected override void OnAddedToHost(System.EventArgs e) {
            if ((this.Host != null)) {
                ActionElement element = this.actionElement;
                if (element != null) {
                    element.SetEventContext(this.DiagramElementModel.EventContext);
                }
                this.Host.AddInvalidatedHandler(new System.EventHandler(this.HandleHostInvalidated));
            }
            base.OnAddedToHost(e);
        }
    }
}
