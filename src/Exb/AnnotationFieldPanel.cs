/*
 * Edits the field values of one annotation, held in Target, and reports changes through weak
 * events. The header holds a footnote text box, a stretching spacer and an overflow button, and
 * the fields panel sits below it. ResetView rebuilds the field controls from fieldView or from the
 * field set chosen by ItemType. For diagram-object annotations it also adds static fields that
 * mirror a linked document. When a field loses focus, its value goes through CommitFieldValue,
 * which either submits an edit through Client or inserts the annotation into the diagram. The
 * updating flag wraps each commit so the panel does not rebuild or reload values while its own
 * edit is applied.
 */
using System;
using System.Collections.Generic;

namespace Exb
{
    public class AnnotationFieldPanel : sO9.UIBase
    {
        private readonly iej.eew client;
        private readonly brkM.Lrks controller;
        private readonly cwp.AwM popupHostPanel;
        /// <summary>
        /// Created on the first OnPopupEditorToggle and added to popupHostPanel; OnResize keeps its
        /// width equal to fieldsPanel's.
        /// </summary>
        private Dni.wnX.fZL popupEditor;
        /// <summary>
        /// Inserted into the active field's wjk4() container to make room for popupHostPanel;
        /// removed on the next toggle or by OnCollapseTimer.
        /// </summary>
        private readonly kWb.uWV popupSpacer;
        /// <summary>
        /// Added to a focused field's kjky() container with height 26 while that field's editor is
        /// active, and removed when it loses focus.
        /// </summary>
        private readonly kWb.uWV focusSpacer;
        private readonly hpe.Kpr ownerSelector;
        /// <summary>
        /// When set through ResetView(view), its vn6y() list replaces AnnotationFields.bn6t() as
        /// the fields to show.
        /// </summary>
        private hrN1.hrNc fieldView;
        private vxn.oxx layoutInfo;
        public static readonly string DefaultCaption;
        private cwp.AwM rootPanel;
        private GridDefinitions.GridDefinition headerGrid;
        private zWR.xWY footnoteBox;
        private Qw3.kwG headerSpacer;
        private sWC.MWO overflowButton;
        private cwp.AwM fieldsPanel;
        /// <summary>
        /// When true, the footnote box swaps its two visibility flags outside editing, owner
        /// selection calls SetOwner directly instead of submitting an edit, and owner changes skip
        /// Client.Editor.nGDK().
        /// </summary>
        private bool immediateMode;
        private AnnotationModel.Annotation target;
        /// <summary>
        /// Last value given through Footnote; CommitFootnote puts it back when the box is emptied.
        /// </summary>
        private string footnote;
        private mRL.NRt diagram;
        private readonly gD8.eDa context;
        private string itemType;
        private readonly EventHelpers.WeakEvent editingStartedHandlers;
        /// <summary>
        /// While true, OnFieldGotFocus and EndEditing return at once.
        /// </summary>
        private bool suspended;
        /// <summary>
        /// Element taken from the focused editor's Pq8B(); while non-null, the key shortcuts in
        /// YFvo and the popup toggle are active.
        /// </summary>
        private urkE.KrkT activeElement;
        private Qw3.kwG focusedControl;
        private Mnk.SnA activeField;
        /// <summary>
        /// Keeps the field that was active when focus left, after activeField is cleared, so
        /// OnCollapseTimer can still remove popupSpacer from it.
        /// </summary>
        private Mnk.SnA lastActiveField;
        /// <summary>
        /// Changed only through SetUpdating by the scope in CommitFieldValue; the Target setter and
        /// OnTargetFieldsChanged read it.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Read by ResetView, which does nothing while it is true.
        /// </summary>
        private bool frozen;
        private y90.h9Q linkedSource;
        private readonly WeakEvents.WeakEvent<c7p.z7M> footnoteChangedHandlers;
        private readonly EventHelpers.WeakEvent valueUnchangedHandlers;
        private readonly EventHelpers.WeakEvent fieldsChangedHandlers;
        private readonly EventHelpers.WeakEvent layoutChangingHandlers;
        private readonly EventHelpers.WeakEvent objectInsertedHandlers;
        private static readonly string[] ignoredFieldNames;
        private FRF.sR1 linkedDocument;
        private nWe.TWr staticFieldsPopup;
        private vVu.nV6 staticFieldsEditor;
        private readonly EventHelpers.WeakEvent contentChangedHandlers;

        static AnnotationFieldPanel()
        {
            Lraj.eraw.uYtZJ6();
            DefaultCaption = DfF.nf1.i2JE(fraD.xraI.qESJ(52696));
            ignoredFieldNames = new string[] { fraD.xraI.qESJ(17778), fraD.xraI.qESJ(18186) };
        }

        private iej.eew Client => client;

        private brkM.Lrks Controller => controller;

        public vxn.oxx LayoutInfo
        {
            get => layoutInfo;
            set => layoutInfo = value;
        }

        /// <summary>
        /// Header grid columns are Fit, Star, Fit, so the footnote box and overflow button keep
        /// their size and headerSpacer takes the rest; its single row is fixed at 24.
        /// </summary>
        private void BuildLayout()
        {
            cwp.AwM root = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            root.NYxC(0d);
            rootPanel = root;

            GridDefinitions.GridDefinition grid = new GridDefinitions.GridDefinition();
            grid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            grid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(24d, double.MinValue) });
            grid.eYjO(10d);
            grid.PYL2(new NrVy.prKz(14d, 13d, 14d, 0d));
            headerGrid = grid;

            zWR.xWY box = new zWR.xWY();
            box.Xq8y(Quaratia.Platform.ControlSize.Micro);
            box.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(52452));
            box.FF7y(fraD.xraI.qESJ(52474));
            box.Jq8f(true);
            box.PYL2(new NrVy.prKz(0d, 3d, 0d, 1d));
            footnoteBox = box;
            // Both committing the text and leaving the box lead to CommitFootnote, so a footnote
            // edit is reported either way.
            footnoteBox.Dq88(new EventHandler<f5i.F5X>(OnFootnoteCommitted));
            footnoteBox.SYKr(new EventHandler(OnFootnoteLostFocus));

            headerSpacer = new Qw3.kwG();

            sWC.MWO button = new sWC.MWO();
            button.fYdw(Quaratia.Platform.ControlSize.Regular);
            button.bYLx(false);
            button.Image = t7O.c77.overflow_icon;
            button.ToolTip = DfF.nf1.i2JE(fraD.xraI.qESJ(52512));
            button.uYkm(false);
            overflowButton = button;
            overflowButton.eYmH(new EventHandler<P57.H55>(OnOverflowClick));

            fieldsPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            headerGrid.oYmb(headerSpacer);
            headerGrid.LYU6(new Qw3.kwG[] { footnoteBox, headerSpacer, overflowButton });
            rootPanel.LYU6(new Qw3.kwG[] { headerGrid, fieldsPanel });
            // rootPanel stacks the header grid above fieldsPanel; ResetView later takes
            // fieldsPanel out and puts it back at the same index.
            Content = rootPanel;
        }

        public override void OnPaint(N7s.v7P e)
        {
            // The rounded rectangle is 9 narrower on each side, 4 lower and 5 taller than the
            // control: for bounds (0, 0, 300, 40) it becomes (9, 4, 282, 45) with radius 5.
            ShapeGeometry.ShapePath shadow = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
            DrxM.prxs bounds = CYQ8();
            int inset = 9;
            bounds.Width = bounds.Width - 2 * inset;
            bounds.Height = bounds.Height + 5d;
            bounds.X = bounds.X + inset;
            bounds.Y = bounds.Y + 4d;
            shadow.RoundedRectangle((zrxP.Erx4)bounds, 5d, Quaratia.Platform.Position.All);

            // The line is drawn for diagram objects unless LayoutInfo exists, has no parent and
            // has index 0, so only that first top-level item is left without one.
            if (IsDiagramObject && (LayoutInfo == null || LayoutInfo.GetParent() != null || LayoutInfo.GetIndex() != 0))
            {
                // Line bounds are inset 14 per side and raised 3: a width of 300 at x 0 becomes
                // 272 at x 14.
                bounds = CYQ8();
                inset = 14;
                bounds.Width = bounds.Width - 2 * inset;
                bounds.X = bounds.X + inset;
                bounds.Y = bounds.Y - 3d;
                lrbk.FrbA graphics = e.OqSN();
                XrKJ.WrKo borderColor = hOX.TOf.Uqam().PrimaryBorderColor;
                graphics.dF52(borderColor.cnQc(1d), bounds.OFWM(), bounds.lFWF());
            }

            base.OnPaint(e);
        }

        private void OnFootnoteLostFocus(object sender, EventArgs e)
        {
            CommitFootnote();
        }

        private void OnFootnoteCommitted(object sender, f5i.F5X e)
        {
            CommitFootnote();
        }

        /// <summary>
        /// Empty text is not accepted: the box gets the last footnote back and no event is raised.
        /// Any non-empty text raises FootnoteChanged, even when it equals the stored footnote.
        /// </summary>
        private void CommitFootnote()
        {
            if (string.IsNullOrEmpty(footnoteBox.Text))
            {
                footnoteBox.Text = footnote;
                return;
            }

            OnFootnoteChanged(new c7p.z7M(footnoteBox.Text));
        }

        public void SetImmediateMode(bool immediate = true)
        {
            immediateMode = immediate;
            UpdateFootnoteVisibility(false);
        }

        /// <summary>
        /// The footnote box's two flags are set opposite to each other; field focus passes editing
        /// true, so it then gets the same state as non-immediate mode.
        /// </summary>
        private void UpdateFootnoteVisibility(bool editing = false)
        {
            if (!immediateMode || editing)
            {
                footnoteBox.kY4a(false);
                footnoteBox.VYLW(true);
            }
            else
            {
                footnoteBox.kY4a(true);
                footnoteBox.VYLW(false);
            }
        }

        /// <summary>
        /// The selector returned by pGAI() is hidden only when Client.Editor.TG8Z() is non-null and
        /// Gei.deX.hEC is true; gG9e() is called afterwards in every case.
        /// </summary>
        public void RefreshOwnerSelector()
        {
            if (ownerSelector == null)
                return;

            Ywq.Gwu selector = ownerSelector.pGAI();
            bool visible;
            if (Client.Editor.TG8Z() != null)
                visible = !Gei.deX.hEC;
            else
                visible = true;
            selector.VYLW(visible);
            ownerSelector.gG9e();
        }

        /// <summary>
        /// Uses the same key as the first branch of AnnotationFields, so diagram objects read
        /// DiagramObjectAnnotationFieldSet.
        /// </summary>
        private bool IsDiagramObject => ItemType == fraD.xraI.qESJ(52584);

        private void OnFieldsLayoutUpdated(object sender, EventArgs e)
        {
            // Sizes this panel to the bottom edge of fieldsPanel, passing the same value to uYL4
            // and Height.
            double height = fieldsPanel.Bottom;
            uYL4(height);
            Height = height;
        }

        /// <summary>
        /// Shortcuts apply only while an editor element is active. Each branch compares the whole
        /// key value with ==, so a combination with extra keys matches no branch. A matched key
        /// calls one Controller method and marks the event through CqFz(true); base.YFvo runs
        /// afterwards in every case.
        /// </summary>
        protected internal override void YFvo(P7V.y7K e)
        {
            if (activeElement != null)
            {
                Quaratia.Constants.AxKeys keys = e.sqFb();
                if (keys == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
                {
                    Controller.RcmW();
                    e.CqFz(true);
                }
                else if (keys == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
                {
                    Controller.YcmM();
                    e.CqFz(true);
                }
                else if (keys == (Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
                {
                    Controller.rcmH();
                    e.CqFz(true);
                }
            }

            base.YFvo(e);
        }

        protected override void OnResize(e7a.X7Z e)
        {
            base.OnResize(e);
            // popupEditor exists only after the first popup toggle, hence the null checks before
            // matching its width to fieldsPanel.
            if (popupHostPanel != null && fieldsPanel != null && popupEditor != null)
                popupEditor.vOKF(fieldsPanel.Width);
        }

        public override bool ReadOnly
        {
            get => base.ReadOnly;
            // AddField copies ReadOnly into each new field, so a change rebuilds the view to apply
            // it; setting the same value does nothing.
            set
            {
                if (base.ReadOnly == value)
                    return;
                base.ReadOnly = value;
                ResetView();
            }
        }

        public AnnotationModel.Annotation Target
        {
            get => target;
            // Order matters: handlers come off the old target before the field changes, because
            // UnsubscribeTarget reads Target. The new target is then assigned, the owner refreshed
            // (which also rebuilds the fields), and handlers attached. The direct ResetView is
            // skipped while a commit is running.
            set
            {
                if (Target == value)
                    return;

                UnsubscribeTarget();
                OYUP();
                target = value;
                if (IsDiagramObject)
                    UpdateOwner();
                if (!updating)
                    ResetView();
                SubscribeTarget();
                // The overflow button shows only for a non-null target that is a diagram-object
                // annotation.
                overflowButton.Visible = Target is not null && Target.IsDiagramObjectAnnotation();
            }
        }

        /// <summary>
        /// Target's value and owner changes reach OnTargetFieldsChanged and OnTargetOwnerChanged;
        /// UnsubscribeTarget removes the same pair.
        /// </summary>
        private void SubscribeTarget()
        {
            if (Target != null)
            {
                Target.AddValueChangedHandler(new EventHandler(OnTargetFieldsChanged));
                Target.AddOwnerChangedHandler(new EventHandler(OnTargetOwnerChanged));
            }
        }

        private void UnsubscribeTarget()
        {
            if (Target != null)
            {
                Target.RemoveValueChangedHandler(new EventHandler(OnTargetFieldsChanged));
                Target.RemoveOwnerChangedHandler(new EventHandler(OnTargetOwnerChanged));
            }
        }

        public string Footnote
        {
            set
            {
                footnote = value;
                footnoteBox.Text = value;
            }
        }

        /// <summary>
        /// Counts the dots in the footnote text: "2.4.1" splits into three parts and gives 2, and
        /// text with no dot, including empty text, gives 0. CommitFieldValue and
        /// OnStaticFieldsCommitted pass it to QRP.DR4.
        /// </summary>
        private int Indent => footnoteBox.Text.Split('.', StringSplitOptions.None).Length - 1;

        public mRL.NRt Diagram
        {
            private get => diagram;
            set => diagram = value;
        }

        private IEnumerable<Mnk.SnA> Fields => FHt.jHD.j2EX<Mnk.SnA>(fieldsPanel);

        private gD8.eDa Context => context;

        private string ItemType
        {
            get => itemType;
            set => itemType = value;
        }

        /// <summary>
        /// Returns null for any ItemType other than the two keys, and CommitFieldValue and
        /// ResetView (when fieldView is null) call members on the result.
        /// </summary>
        private OldDocumentDatas.DocumentDataList AnnotationFields
        {
            get
            {
                string type = ItemType;
                if (type == fraD.xraI.qESJ(52584))
                    return Client.bF35().DiagramObjectAnnotationFieldSet.Dn6r();
                if (type == fraD.xraI.qESJ(35156))
                    return Client.bF35().PageFragmentAnnotationFieldSet.Dn6r();
                return null;
            }
        }

        internal void FocusFootnote()
        {
            footnoteBox.Focus();
            footnoteBox.SelectAll();
        }

        /// <summary>
        /// Tab, when e.sqFt() is false and the active field's EFNt() holds, calls NFNG(false) on
        /// that field; the event is not marked handled, so the key still goes on.
        /// </summary>
        private void OnFieldKeyDown(object sender, P7V.y7K e)
        {
            if (activeField != null && activeField.EFNt() && !e.sqFt() && e.bqSG() == Quaratia.Constants.AxKeys.Tab)
                activeField.NFNG(false);
        }

        public event EventHandler FieldEditingStarted
        {
            add => editingStartedHandlers.Add(value, true);
            remove => editingStartedHandlers.Remove(value);
        }

        private void OnFieldEditingStarted(EventArgs e)
        {
            editingStartedHandlers.Raise(this, e);
        }

        public bool IsFieldFocused => focusedControl != null;

        /// <summary>
        /// Every focused field gets CFNz(true), switches the footnote to editing state and raises
        /// FieldEditingStarted. Only an editor that passes KqCZ(), is not a NumericSpinBox and has
        /// a Pq8B() element becomes active: its element goes to Controller.ncm9, Client.IFYI(true)
        /// is called and a 26-high focusSpacer is inserted.
        /// </summary>
        private void OnFieldGotFocus(object sender, EventArgs e)
        {
            if (suspended)
                return;

            focusedControl = (Qw3.kwG)sender;
            Mnk.SnA field = Mnk.SnA.gjku(focusedControl);
            nCs.HCP editor = field.Yjk3() as nCs.HCP;
            if (editor != null && editor.KqCZ() && !(editor is Quaratia.NumericSpinBox) && editor.Pq8B() != null)
            {
                editor.KqCM(true);
                activeField = field;
                activeElement = editor.Pq8B();
                Controller.ncm9(activeElement);
                Client.IFYI(true);
                field.kjky().lYUx(focusSpacer, true);
                double spacerHeight = 26d;
                focusSpacer.uYL4(spacerHeight);
                focusSpacer.Height = spacerHeight;
            }

            field.CFNz(true);
            UpdateFootnoteVisibility(true);
            OnFieldEditingStarted(EventArgs.Empty);
        }

        /// <summary>
        /// Does nothing when no field is focused or the field still reports EFNt(). Otherwise the
        /// value is committed first, then focus state is cleared. The active-editor steps (ncmU,
        /// IFYI(false), removing focusSpacer and starting the collapse timer) run only for an
        /// editor that passes KqCZ().
        /// </summary>
        private void OnFieldLostFocus(object sender, EventArgs e)
        {
            if (!HasFocusedField())
                return;

            Mnk.SnA field = Mnk.SnA.gjku((Qw3.kwG)sender);
            if (field.EFNt())
                return;

            CommitFieldValue(field.Name, field.Value);
            focusedControl = null;
            UpdateFootnoteVisibility(false);
            field.CFNz(false);

            nCs.HCP editor = field.Yjk3() as nCs.HCP;
            if (editor == null || !editor.KqCZ())
                return;

            // Saved before activeField is cleared, because OnCollapseTimer reads lastActiveField
            // after this method has returned.
            if ((object)field == (object)activeField)
                lastActiveField = field;

            Controller.ncmU(activeElement);
            activeField = null;
            activeElement = null;
            Client.IFYI(false);
            field.kjky().nFrK(focusSpacer);
            // Starts a B7o.O78.pq5x timer with value 200 whose handler is OnCollapseTimer.
            B7o.O78.pq5x(200d, false, new EventHandler(OnCollapseTimer), fraD.xraI.qESJ(52614), true);
        }

        /// <summary>
        /// The scope built from SetUpdating and updating wraps the whole commit and is disposed on
        /// each of the three return paths. The field id comes from AnnotationFields by name. The
        /// old value comes from Target, or from the annotation empty value when Target is null, and
        /// value.cq1G() runs before the two are compared.
        /// </summary>
        public void CommitFieldValue(string fieldName, P5x.t5b value)
        {
            using (Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), updating))
            {
                Guid fieldId = AnnotationFields.cn6w(fieldName);
                P5x.t5b current;
                if (Target != null)
                    current = Target.GetValueById(fieldId);
                else
                    current = AnnotationModel.Annotation.GetEmptyValue().Tq1O();

                value.cq1G();
                if (current != value)
                {
                    // An owned target for which Diagram.wFbF().D2Na returns false is not edited in
                    // place. The value is set on Target directly, Target is placed through j2NZ in
                    // a selection whose Root is built from Indent, and the TLQ.aLm edit made
                    // before these steps is submitted after them. LayoutChanging is raised before
                    // and after placement, then ObjectInserted.
                    if (Target.HasOwner() && !Diagram.wFbF().D2Na(Target))
                    {
                        TLQ.aLm insertEdit = TLQ.aLm.hg8A(Diagram);
                        OnLayoutChanging(EventArgs.Empty);
                        Target.SetValue(Target.GetFieldSet().An6H(fieldId).Name, value);
                        CR0.cRQ selection = new CR0.cRQ(new AnnotationModel.Annotation[] { Target });
                        selection.Root = QRP.DR4.r2bS(Diagram.wFbF(), Indent, null);
                        Diagram.wFbF().j2NZ(selection, default(Guid?));
                        OnLayoutChanging(EventArgs.Empty);
                        Client.jF3w().oFY5(insertEdit, false);
                        OnObjectInserted(EventArgs.Empty);
                        return;
                    }

                    // Other changes become one edit from QRP.DR4.GetEdit, submitted through
                    // Client.jF3w().oFY5, followed by FieldsChanged; equal values only raise
                    // ValueUnchanged.
                    CL3.EditBase edit = QRP.DR4.GetEdit(Target, Diagram, fieldId, value, Indent);
                    Client.jF3w().oFY5(edit, false);
                    OnFieldsChanged(EventArgs.Empty);
                    return;
                }

                OnValueUnchanged(EventArgs.Empty);
            }
        }

        public bool HasFocusedField()
        {
            return focusedControl != null;
        }

        /// <summary>
        /// The timer that raised this call is disposed here. popupSpacer is removed from the last
        /// active field if one was recorded.
        /// </summary>
        private void OnCollapseTimer(object sender, EventArgs e)
        {
            Mnk.SnA field = lastActiveField;
            if (field != null)
                field.wjk4().nFrK(popupSpacer);
            ((I2H.M2U)sender).Dispose();
        }

        /// <summary>
        /// Ends the active field's EFNt state first, then raises cFNk on the focused control.
        /// </summary>
        public void EndEditing()
        {
            if (suspended)
                return;

            if (activeField != null && activeField.EFNt())
                activeField.NFNG(false);

            if (HasFocusedField())
                focusedControl.cFNk(EventArgs.Empty);
        }

        private void MarkHandled(object sender, K7T.C7v e)
        {
            e.fqSw(true);
        }

        /// <summary>
        /// Needs an active editor element. The popup editor is built once and then reused. Each
        /// call toggles popupSpacer in the active field's wjk4() container: it is removed if
        /// present, otherwise sized to popupHostPanel.Height + 3 (120 gives 123), the host is shown
        /// and the spacer is inserted. Focus then goes back to the element.
        /// </summary>
        private void OnPopupEditorToggle(object sender, P57.H55 e)
        {
            if (activeElement == null)
                return;

            if (popupEditor == null)
            {
                Dni.wnX.fZL editor = new Dni.wnX.fZL(Client, Controller, Quaratia.Platform.Controls.Capabilities.All);
                editor.PYL2(new NrVy.prKz(0d, 1d, 0d, 0d));
                editor.OOK4(fraD.xraI.qESJ(52644));
                popupEditor = editor;
                popupHostPanel.lYUx(popupEditor, true);
            }

            if (FHt.jHD.D21i<Qw3.kwG>(activeField.wjk4().FYQI(), popupSpacer))
            {
                activeField.wjk4().nFrK(popupSpacer);
            }
            else
            {
                popupSpacer.uYL4(popupHostPanel.Height + 3d);
                popupHostPanel.VYLW(true);
                activeField.wjk4().lYUx(popupSpacer, true);
            }

            activeElement.Focus();
        }

        /// <summary>
        /// Skipped while updating is set by CommitFieldValue's scope; other changes to Target
        /// reload every field value.
        /// </summary>
        private void OnTargetFieldsChanged(object sender, EventArgs e)
        {
            if (!updating)
                RefreshFieldValues();
        }

        private void RefreshFieldValues()
        {
            // The disposable from fieldsPanel.cYUy(true) wraps the refresh; ResetView uses the
            // same pattern around its rebuild.
            using (fieldsPanel.cYUy(true))
            {
                RefreshValues();
            }
        }

        public Mnk.SnA FindField(DocumentDataNames.PropertyNameData property)
        {
            // Matches on Name only, taking the first field whose Name equals property.Name.
            return FHt.jHD.i2e2<Mnk.SnA>(Fields, new rHg.wHn<Mnk.SnA>(field => field.Name == property.Name));
        }

        public void Blur()
        {
            Qw3.kwG control = focusedControl;
            if (control != null)
                control.OYUP();
        }

        public void FocusFirstField()
        {
            // Focuses the first child of fieldsPanel, and only when wFjP() and FHt.jHD.F2en over
            // those children are both true.
            if (wFjP() && FHt.jHD.F2en<Qw3.kwG>(fieldsPanel.FYQI()))
                FHt.jHD.First<Qw3.kwG>(fieldsPanel.FYQI()).Focus();
        }

        public bool Frozen
        {
            get => frozen;
            set => frozen = value;
        }

        public void ResetView(hrN1.hrNc view)
        {
            fieldView = view;
            ResetView();
        }

        /// <summary>
        /// Does nothing while Frozen or when CYQ4() is true. fieldsPanel is taken out of rootPanel
        /// during the rebuild and put back at the same index.
        /// </summary>
        private void ResetView()
        {
            if (Frozen || CYQ4())
                return;

            int index = FHt.jHD.O21y<Qw3.kwG>(rootPanel.FYQI(), fieldsPanel);
            rootPanel.nFrK(fieldsPanel);
            using (fieldsPanel.cYUy(true))
            {
                // Existing fields are listed through c2ed before the loop, because each one is
                // removed from fieldsPanel inside it; their lost-focus and value-changed handlers
                // come off first.
                foreach (Mnk.SnA field in FHt.jHD.c2ed<Mnk.SnA>(Fields))
                {
                    field.Yjk3().OYKj(new EventHandler(OnFieldLostFocus));
                    field.bjks(new EventHandler(OnFieldValueChanged));
                    fieldsPanel.nFrK(field);
                }

                IEnumerable<DocumentDataNames.PropertyNameData> properties;
                if (fieldView != null)
                    properties = fieldView.vn6y();
                else
                    properties = AnnotationFields.bn6t();

                // The type of each field comes from AnnotationFields.In6V, even when the names
                // come from fieldView.
                foreach (DocumentDataNames.PropertyNameData property in properties)
                {
                    string name = property.Name;
                    AddField(name, AnnotationFields.In6V(name));
                }

                // Static fields are added only for diagram-object annotations, one for each flag
                // set in StaticFields: the text field under RjkM and the source field under Xjka.
                if (Target != null && Target.IsDiagramObjectAnnotation())
                {
                    if (l50.i5Q.Text(Target.StaticFields))
                        AddField(nnm.inp.RjkM, Quaratia.Platform.DocumentDataType.Static);
                    if (l50.i5Q.Ix(Target.StaticFields))
                        AddField(nnm.inp.Xjka, Quaratia.Platform.DocumentDataType.Static);
                }

                // Values are loaded before OnFieldValueChanged is attached through Vjk6, so
                // loading them raises no ContentChanged.
                RefreshValues();
                foreach (Mnk.SnA field in Fields)
                    field.Vjk6(new EventHandler(OnFieldValueChanged));
            }

            rootPanel.cYU9(index, fieldsPanel, true);
        }

        /// <summary>
        /// Picks the control by data type; a select list gets its options from
        /// AnnotationFields.Jn6D, and any other type throws ArgumentOutOfRangeException.
        /// </summary>
        private void AddField(string name, Quaratia.Platform.DocumentDataType dataType)
        {
            Mnk.SnA field;
            switch (dataType)
            {
                case Quaratia.Platform.DocumentDataType.Text:
                    field = new Unv.Nnh(name);
                    break;
                case Quaratia.Platform.DocumentDataType.Number:
                    field = new vnE.XnT(name);
                    break;
                case Quaratia.Platform.DocumentDataType.SelectList:
                    onP.Ln4 listField = new onP.Ln4(name);
                    listField.Gjkf(AnnotationFields.Jn6D(name));
                    field = listField;
                    break;
                case Quaratia.Platform.DocumentDataType.Static:
                    // The second argument is true only for the RjkM name; TextStaticField and
                    // SourceStaticField later pick between the static fields by mjkZ().
                    field = new nnm.inp(name, name == nnm.inp.RjkM);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            field.ReadOnly = ReadOnly;
            field.LFYZ().oYo8(new EventHandler(OnFieldGotFocus));
            field.LFYZ().SYKr(new EventHandler(OnFieldLostFocus));
            field.LFYZ().kYKG(new EventHandler<P7V.y7K>(OnFieldKeyDown));

            NrVy.prKz margin;
            // The margin is 6 when fieldsPanel.SYUU() is non-zero, otherwise 3 for diagram objects
            // and 0 for others, in the second position of NrVy.prKz in each case.
            if (fieldsPanel.SYUU() != 0)
                margin = new NrVy.prKz(0d, 6d, 0d, 0d);
            else if (IsDiagramObject)
                margin = new NrVy.prKz(0d, 3d, 0d, 0d);
            else
                margin = new NrVy.prKz(0d, 0d, 0d, 0d);
            field.PYL2(margin);
            fieldsPanel.lYUx(field, true);
        }

        public override void Dispose()
        {
            // The linked document is detached first, while Target is still set, because
            // UnsubscribeLinkedDocument reads Target.StaticFields.
            UnsubscribeLinkedDocument();
            UnsubscribeTarget();
            base.Dispose();
        }

        private void RebuildFields()
        {
            ResetView();
        }

        private y90.h9Q LinkedSource
        {
            get => linkedSource;
            // Moves OnLinkedSourceChanged from the old source to the new one; null is allowed on
            // either side.
            set
            {
                if (LinkedSource != null)
                    LinkedSource.lg4n(new EventHandler(OnLinkedSourceChanged));
                linkedSource = value;
                if (LinkedSource != null)
                    LinkedSource.Ag4Y(new EventHandler(OnLinkedSourceChanged));
            }
        }

        /// <summary>
        /// Which handlers are attached depends on Target.StaticFields, and
        /// UnsubscribeLinkedDocument repeats the same checks. StaticFields must therefore not
        /// change between the two calls, which is why OnStaticFieldsCommitted unsubscribes before
        /// replacing it.
        /// </summary>
        private void SubscribeLinkedDocument()
        {
            if (LinkedDocument == null)
                return;

            if (l50.i5Q.Text(Target.StaticFields))
                LinkedDocument.DataChanged += new EventHandler<C5a.j5B<object>>(OnLinkedTextChanged);

            if (l50.i5Q.Ix(Target.StaticFields))
            {
                LinkedDocument.BFix(new EventHandler(OnLinkedSourceReplaced));
                LinkedSource = LinkedDocument.OFi7();
            }

            LinkedDocument.AddNameChanged(new EventHandler(OnLinkedDocumentChanged));
        }

        private void OnLinkedDocumentChanged(object sender, EventArgs e)
        {
            ownerSelector.gG9e();
        }

        private void UnsubscribeLinkedDocument()
        {
            if (LinkedDocument == null)
                return;

            if (l50.i5Q.Text(Target.StaticFields))
                LinkedDocument.DataChanged -= new EventHandler<C5a.j5B<object>>(OnLinkedTextChanged);

            if (l50.i5Q.Ix(Target.StaticFields))
            {
                LinkedDocument.XFiV(new EventHandler(OnLinkedSourceReplaced));
                LinkedSource = null;
            }

            LinkedDocument.RemoveNameChanged(new EventHandler(OnLinkedDocumentChanged));
        }

        private nnm.inp TextStaticField => FHt.jHD.i2e2<nnm.inp>(FHt.jHD.S2Eh<nnm.inp>(Fields), new rHg.wHn<nnm.inp>(field => field.mjkZ()));

        private nnm.inp SourceStaticField => FHt.jHD.i2e2<nnm.inp>(FHt.jHD.S2Eh<nnm.inp>(Fields), new rHg.wHn<nnm.inp>(field => !field.mjkZ()));

        /// <summary>
        /// Only acts while the text static flag is set; a document without AttributedString shows
        /// an empty string.
        /// </summary>
        private void OnLinkedTextChanged(object sender, EventArgs e)
        {
            FRF.sR1 document = (FRF.sR1)sender;
            if (!l50.i5Q.Text(Target.StaticFields))
                return;

            nnm.inp field = TextStaticField;
            string text = document.AttributedString?.Text ?? "";
            field.bjkW(text);
        }

        /// <summary>
        /// The document's OFi7() result is taken again, so the change handler moves to the new
        /// source before the field is refreshed.
        /// </summary>
        private void OnLinkedSourceReplaced(object sender, EventArgs e)
        {
            LinkedSource = LinkedDocument.OFi7();
            UpdateSourceStaticField();
        }

        private void OnLinkedSourceChanged(object sender, EventArgs e)
        {
            UpdateSourceStaticField();
        }

        private void UpdateSourceStaticField()
        {
            if (l50.i5Q.Ix(Target.StaticFields))
                SourceStaticField.bjkW(LinkedSource.Vgeb());
        }

        public event EventHandler<c7p.z7M> FootnoteChanged
        {
            add => footnoteChangedHandlers.Add(value, true);
            remove => footnoteChangedHandlers.Remove(value);
        }

        private void OnFootnoteChanged(c7p.z7M e)
        {
            footnoteChangedHandlers.Raise(this, e);
        }

        public event EventHandler ValueUnchanged
        {
            add => valueUnchangedHandlers.Add(value, true);
            remove => valueUnchangedHandlers.Remove(value);
        }

        private void OnValueUnchanged(EventArgs e)
        {
            valueUnchangedHandlers.Raise(this, e);
        }

        public event EventHandler FieldsChanged
        {
            add => fieldsChangedHandlers.Add(value, true);
            remove => fieldsChangedHandlers.Remove(value);
        }

        private void OnFieldsChanged(EventArgs e)
        {
            fieldsChangedHandlers.Raise(this, e);
        }

        public event EventHandler LayoutChanging
        {
            add => layoutChangingHandlers.Add(value, true);
            remove => layoutChangingHandlers.Remove(value);
        }

        private void OnLayoutChanging(EventArgs e)
        {
            layoutChangingHandlers.Raise(this, e);
        }

        public event EventHandler ObjectInserted
        {
            add => objectInsertedHandlers.Add(value, true);
            remove => objectInsertedHandlers.Remove(value);
        }

        private void OnObjectInserted(EventArgs e)
        {
            objectInsertedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Static fields read from LinkedDocument: the text field from AttributedString (empty when
        /// absent), the other from OFi7().Vgeb(). All other fields read Target by name, or null
        /// when there is no target.
        /// </summary>
        private void RefreshValues()
        {
            AnnotationModel.Annotation current = Target;
            foreach (Mnk.SnA field in Fields)
            {
                nnm.inp staticField = field as nnm.inp;
                if (staticField != null)
                {
                    FRF.sR1 document = LinkedDocument;
                    string text;
                    if (staticField.mjkZ())
                        text = document.AttributedString?.Text ?? "";
                    else
                        text = document.OFi7().Vgeb();
                    staticField.bjkW(text);
                }
                else
                {
                    field.Value = current?.GetValue(field.Name);
                }
            }
        }

        private void OnTargetOwnerChanged(object sender, EventArgs e)
        {
            UpdateOwner();
            // In immediate mode the owner change is not followed by Client.Editor.nGDK().
            if (!immediateMode)
                Client.Editor.nGDK();
        }

        private J9E.k9T OwnerReference
        {
            get
            {
                // Null when there is no target or its OwnerId is Guid.Empty; otherwise it wraps
                // Target.TngZ() and OwnerId.
                if (Target == null || Target.OwnerId == Guid.Empty)
                    return null;
                return new J9E.k9T(Target.TngZ(), (List<Guid>)null, (List<Guid>)null, Target.OwnerId);
            }
        }

        private FRF.sR1 LinkedDocument
        {
            get => linkedDocument;
            set
            {
                // Same value does nothing. Otherwise old subscriptions are removed, the new
                // document is subscribed to, and overflow visibility is set again from Target.
                if (LinkedDocument == value)
                    return;

                UnsubscribeLinkedDocument();
                linkedDocument = value;
                SubscribeLinkedDocument();
                overflowButton.Visible = Target.IsDiagramObjectAnnotation();
            }
        }

        public void SetOwner(FRF.sR1 owner)
        {
            // A null owner clears OwnerId to Guid.Empty, and UpdateOwner then sets LinkedDocument
            // to null.
            Target.OwnerId = owner?.vngU() ?? Guid.Empty;
            UpdateOwner();
        }

        private void UpdateOwner()
        {
            // Resolves the owner through vgct on Diagram, or null when there is no owner, then
            // rebuilds the fields and hands the same reference to ownerSelector.
            LinkedDocument = OwnerReference?.vgct(Diagram);
            RebuildFields();
            ownerSelector.BG9E(OwnerReference);
        }

        private void OnOwnerSelected(object sender, EventArgs e)
        {
            // Immediate mode writes the owner straight into Target; otherwise a CRM.iRs edit is
            // submitted through Client and FieldsChanged is raised.
            if (immediateMode)
            {
                FRF.sR1 owner;
                if (ownerSelector.GG9h() != null)
                    owner = ownerSelector.GG9h().vgct(Diagram);
                else
                    owner = null;
                SetOwner(owner);
                return;
            }

            J9E.k9T selected = ownerSelector.GG9h();
            Client.jF3w().oFY5(new CRM.iRs(Target, Diagram, selected?.vgct(Diagram)), false);
            OnFieldsChanged(EventArgs.Empty);
        }

        private void OnOwnerPopupVisibleChanged(object sender, EventArgs e)
        {
            // Only acts when the popup becomes visible; then the selector is filled for Diagram
            // and shows the current owner.
            if (!((nWe.TWr)sender).Visible)
                return;

            ownerSelector.EG9i(null, Diagram);
            ownerSelector.BG9E(OwnerReference);
        }

        private void OnOverflowClick(object sender, P57.H55 e)
        {
            // The popup and editor are built on the first click from the StaticFields at that time
            // and reused later; cDG() runs on the editor each time before the popup opens below
            // the button at (0, button height).
            if (staticFieldsPopup == null)
            {
                staticFieldsEditor = new vVu.nV6(Target.StaticFields);
                staticFieldsEditor.SVt(new EventHandler(OnStaticFieldsCommitted));
                nWe.TWr popup = new nWe.TWr(true);
                popup.cYRs(overflowButton);
                popup.LYRm(staticFieldsEditor);
                staticFieldsPopup = popup;
            }

            staticFieldsEditor.cDG();
            staticFieldsPopup.RYRn(new irxv.srxh(0d, overflowButton.Height));
            overflowButton.Host.vYTY(staticFieldsPopup);
        }

        /// <summary>
        /// Subscriptions are removed before StaticFields changes and restored at the end, so they
        /// match the new flags. An owned target not accepted by D2Na follows the insert path of
        /// CommitFieldValue, raising ContentChanged first; other targets get a CRm.JRp edit, a
        /// rebuild and FieldsChanged.
        /// </summary>
        private void OnStaticFieldsCommitted(object sender, EventArgs e)
        {
            staticFieldsPopup.Hide();
            UnsubscribeLinkedDocument();

            if (Target.HasOwner() && !Diagram.wFbF().D2Na(Target))
            {
                OnContentChanged(EventArgs.Empty);
                TLQ.aLm insertEdit = TLQ.aLm.hg8A(Diagram);
                Target.StaticFields = staticFieldsEditor.TDO();
                RebuildFields();
                OnLayoutChanging(EventArgs.Empty);
                CR0.cRQ selection = new CR0.cRQ(new AnnotationModel.Annotation[] { Target });
                selection.Root = QRP.DR4.r2bS(Diagram.wFbF(), Indent, null);
                Diagram.wFbF().j2NZ(selection, default(Guid?));
                Client.jF3w().oFY5(insertEdit, false);
                OnObjectInserted(EventArgs.Empty);
            }
            else
            {
                CRm.JRp edit = new CRm.JRp(Target, staticFieldsEditor.TDO(), LinkedDocument);
                Client.jF3w().oFY5(edit, false);
                RebuildFields();
                OnFieldsChanged(EventArgs.Empty);
            }

            SubscribeLinkedDocument();
        }

        /// <summary>
        /// Every field value change is passed on as ContentChanged.
        /// </summary>
        private void OnFieldValueChanged(object sender, EventArgs e)
        {
            OnContentChanged(EventArgs.Empty);
        }

        private void OnContentChanged(EventArgs e)
        {
            contentChangedHandlers.Raise(this, e);
        }

        public event EventHandler ContentChanged
        {
            add => contentChangedHandlers.Add(value, true);
            remove => contentChangedHandlers.Remove(value);
        }

        private void SetUpdating(bool value)
        {
            updating = value;
        }
    }
}
