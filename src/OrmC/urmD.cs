/*
 * Drives a panel that edits the position, size and rotation of the selected diagram objects, laid
 * out either as a compact toolbar strip or as a fuller inspector with alignment, fit and boolean
 * buttons. Values typed into the fields flow through IrmJ, Srm2 and OnRotationChanged into the
 * document inside a Client.BeginEdit scope. Geometry changes are gathered into the static yroQ
 * batch that all instances share. Updates coming from the document go the other way, through the
 * Objects setter, SrhB and ErhY, which raise Sroi so the field handlers do not write those values
 * back. Client must be set before the inspector layout is built, because the alignment and boolean
 * buttons read commands from it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aj4;
using AIVB;
using Quaratia.Client;
using Quaratia.Client.ToolBoxes.Components;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using B12G;
using B1hG;
using BAW8;
using C18p;
using l1RN = global::Quaratia.Platform.PlatformEnumExtensions;
using eI6b;
using eIpl;
using EVXj;
using F1Q5;
using gUig;
using hOM0;
using HMfC;
using iU02;
using JVaR;
using kroW;
using Lc1K;
using Size2D = global::Geometry.Size2D;
using LVaf;
using MrZr;
using nUd5;
using oOIL;
using OMn7;
using pU1q;
using pA5n = global::Geometry.Rect;
using qsM;
using StyleSupport;
using Utilities.Numerics;
using vUEa;
using WUWq;
using dAPE = global::Quaratia.Geometry.Vector2D;
using XOFN;
using Y1pD;
using yrEC;
using YVS5;

namespace OrmC
{
    public abstract partial class urmD : oUEl
    {
        /// <summary>
        /// Grid that holds an empty placeholder followed by the rotation field. It is only assigned
        /// when the inspector layout is built.
        /// </summary>
        public GridDefinition Yrox;

        /// <summary>
        /// Keep-ratio toggle. It stays null unless the toolbar or inspector layout was built, which
        /// is why OnKeepRatioSettingChanged checks it for null.
        /// </summary>
        protected zOIq tror;

        private wOMe sizingOptionsPanel;

        private GridDefinition fitRow;

        private wOMe secondaryRow;

        private wOMe booleanOpsPanel;

        private wOMe fitContentRow;

        private zOIq alignLeftButton;

        private zOIq alignCenterButton;

        private zOIq alignRightButton;

        private zOIq alignTopButton;

        private zOIq alignMiddleButton;

        private zOIq alignBottomButton;

        private zOIq alignVerticalButton;

        private zOIq alignHorizontalButton;

        private zOIq fitWidthButton;

        private zOIq fitHeightButton;

        private zOIq fitContentButton;

        protected zOIq KroH;

        private zOIq firstOptionButton;

        private zOIq secondOptionButton;

        private yUdP titleLabel;

        /// <summary>
        /// Re-entrancy guard. While it is true, the field change handlers (IrmJ, Srm2,
        /// OnRotationChanged) return at once, so values pushed into the fields by this class are
        /// not applied back to the objects.
        /// </summary>
        protected bool Sroi;

        /// <summary>
        /// Current selection. It is replaced only through the Objects setter, which also recomputes
        /// which fields can be edited.
        /// </summary>
        private List<FI6j> selectedObjects;

        /// <summary>
        /// Backing field for Client. Its setter moves the capability handler from the old client to
        /// the new one.
        /// </summary>
        private MsA client;

        private rrZx xField;

        private rrZx yField;

        private rrZx widthField;

        private rrZx heightField;

        private rrZx rotationField;

        private GridDefinition radiusEditor;

        private YOFg radiusAccessory;

        private oUEl sideContainer;

        private YOFg sideContent;

        /// <summary>
        /// Geometry batch shared by every instance of every subclass. ApplyGeometry creates it, and
        /// keeps reusing it until T1p7 reports that a new one is needed.
        /// </summary>
        internal static Y1h3 yroQ;

        private zOIq uniteButton;

        private zOIq subtractButton;

        private zOIq intersectButton;

        private zOIq excludeButton;

        /// <summary>
        /// Chooses whether ormz constrains a width or height change proportionally against the
        /// item's current rectangle.
        /// </summary>
        [SpecialName]
        protected abstract bool OLS4();

        /// <summary>
        /// Change handler attached to the height field in BuildLayout.
        /// </summary>
        protected abstract void WLS8(object sender, EventArgs e);

        /// <summary>
        /// Change handler attached to the width field in BuildLayout.
        /// </summary>
        protected abstract void fLSJ(object sender, EventArgs e);

        /// <summary>
        /// Change handler attached to the y field in BuildLayout.
        /// </summary>
        protected abstract void jLS2(object sender, EventArgs e);

        /// <summary>
        /// Change handler attached to the x field in BuildLayout.
        /// </summary>
        protected abstract void xLSp(object sender, EventArgs e);

        /// <summary>
        /// Checked state the keep-ratio toggle should show. It is used when the toggle is created
        /// and when the setting fires.
        /// </summary>
        [SpecialName]
        protected abstract bool uLSz();

        /// <summary>
        /// Receives the new boolean value whenever the setting returned by OLur fires.
        /// </summary>
        [SpecialName]
        protected abstract void zLux(bool value);

        /// <summary>
        /// Source of the keep-ratio setting. Its Info.Value holds a bool, and its Info.OnFire event
        /// is subscribed in BuildLayout and removed in Dispose.
        /// </summary>
        [SpecialName]
        protected abstract RMfD OLur();

        /// <summary>
        /// Runs once per process, before the first instance is made. It pushes the two
        /// keep-size-ratio client settings into their entries without raising change notifications.
        /// </summary>
        static urmD()
        {
            VMnk.CMSp().Info.SetValueSilently(ClientSettings.Each_Selection_KeepSizeRatio);
            VMnk.rMS8().Info.SetValueSilently(ClientSettings.Entire_Selection_KeepSizeRatio);
        }

        /// <summary>
        /// Shows or hides the inspector's sizing rows and sets the toggle states in one VOFf(true)
        /// scope. It reads controls that only the inspector branch of BuildLayout assigns.
        /// showReserved1 and showReserved2 are accepted but not read.
        /// </summary>
        public void vrmR(bool showFitRow, bool showSecondaryRow, bool optionChecked, bool optionEnabled, bool showReserved1, bool showReserved2, bool showBooleanOps, bool showFitContent, bool fitWidthChecked, bool fitHeightChecked)
        {
            using (VOFf(true))
            {
                // The container stays visible whenever at least one of its three rows is shown.
                // For example, with only showFitContent true it is still visible.
                sizingOptionsPanel.Visible = showFitRow || showSecondaryRow || showFitContent;
                fitRow.Visible = showFitRow;
                secondaryRow.Visible = showSecondaryRow;
                booleanOpsPanel.vO9I().Visible = showBooleanOps;
                fitContentRow.Visible = showFitContent;
                KroH.NO1x(optionChecked);
                KroH.nO94(optionEnabled);
                // The fit-width state goes to whichever button is on screen: the fit-content row's
                // button when that row is shown, otherwise the fit row's width button.
                if (showFitContent)
                {
                    fitContentButton.NO1x(fitWidthChecked);
                }
                else
                {
                    fitWidthButton.NO1x(fitWidthChecked);
                }
                fitHeightButton.NO1x(fitHeightChecked);
            }
        }

        /// <summary>
        /// Sets the title text and hides the label for null or empty text, so an empty title takes
        /// no room.
        /// </summary>
        [SpecialName]
        public void Erht(string text)
        {
            titleLabel.Text = text;
            titleLabel.Visible = !StringExtensions.IsNullOrEmpty(text);
        }

        /// <summary>
        /// The getter is protected while the setter is public, so outside code can only push a
        /// selection.
        /// </summary>
        public List<FI6j> Objects
        {
            protected get
            {
                return selectedObjects;
            }
            set
            {
                // The setter raises Sroi around ALS5, so field updates made while recomputing edit
                // permissions are not treated as user edits.
                Sroi = true;
                selectedObjects = value;
                ALS5();
                Sroi = false;
            }
        }

        /// <summary>
        /// Objects filtered through DiagramObjectExtensions.Locked. ALS5, IrmJ and Srm2 read the
        /// selection through this method.
        /// </summary>
        [SpecialName]
        protected IEnumerable<FI6j> Vrho()
        {
            return DiagramObjectExtensions.Locked(Objects);
        }

        protected MsA Client
        {
            get
            {
                return client;
            }
            set
            {
                // Assigning the same client again returns early, so the handler is not passed to
                // oLnO a second time.
                if (ReferenceEquals(client, value))
                {
                    return;
                }
                // Old client gets the handler through HLnA, new client through oLnO, keeping
                // OnCapabilitiesChanged tied to the current client.
                if (client != null)
                {
                    client.HLnA(OnCapabilitiesChanged);
                }
                client = value;
                if (client != null)
                {
                    client.oLnO(OnCapabilitiesChanged);
                }
            }
        }

        /// <summary>
        /// Target that ApplyGeometry and ApplyPropertyChange hand their change objects to, through
        /// cLe7.
        /// </summary>
        [SpecialName]
        protected mj5 Hrhn()
        {
            return Client.PHG();
        }

        protected TextFormatting.TextFormatController Controller => Client.Controller;

        protected Mc1u Editor => Client.Editor;

        private void OnCapabilitiesChanged(object sender, EventArgs e)
        {
            UpdateRotationEnabled();
        }

        /// <summary>
        /// Passes the rotation capability of the current client to the rotation field's nO94. It
        /// needs a non-null Client.
        /// </summary>
        private void UpdateRotationEnabled()
        {
            Hrh6().nO94(CapabilityExtensions.Rotation(Client.Capabilities));
        }

        [SpecialName]
        public rrZx arhX()
        {
            return xField;
        }

        /// <summary>
        /// Private setters so that only BuildLayout creates the fields. The public accessors below
        /// return whatever was set, or null before BuildLayout.
        /// </summary>
        [SpecialName]
        private void SetXField(rrZx field)
        {
            xField = field;
        }

        [SpecialName]
        public rrZx prhu()
        {
            return yField;
        }

        [SpecialName]
        private void SetYField(rrZx field)
        {
            yField = field;
        }

        [SpecialName]
        public rrZx srha()
        {
            return widthField;
        }

        [SpecialName]
        private void SetWidthField(rrZx field)
        {
            widthField = field;
        }

        [SpecialName]
        public rrZx erhD()
        {
            return heightField;
        }

        [SpecialName]
        private void SetHeightField(rrZx field)
        {
            heightField = field;
        }

        [SpecialName]
        public rrZx Hrh6()
        {
            return rotationField;
        }

        [SpecialName]
        private void SetRotationField(rrZx field)
        {
            rotationField = field;
        }

        [SpecialName]
        public YOFg grh4()
        {
            return radiusAccessory;
        }

        /// <summary>
        /// Replaces the radius accessory control. When one is already set and the new control is a
        /// different instance, it is swapped inside radiusEditor through nOF7. On the first call
        /// radiusAccessory is null, so radiusEditor, which BuildLayout creates only later, is not
        /// touched.
        /// </summary>
        [SpecialName]
        public void grh8(YOFg control)
        {
            if (radiusAccessory != null && !ReferenceEquals(control, radiusAccessory))
            {
                radiusEditor.nOF7(radiusAccessory, control);
            }
            radiusAccessory = control;
        }

        [SpecialName]
        public YOFg Srh2()
        {
            return sideContent;
        }

        /// <summary>
        /// Same swap pattern as grh8, but for the content hosted in sideContainer.
        /// </summary>
        [SpecialName]
        public void Irhp(YOFg control)
        {
            if (sideContent != null && !ReferenceEquals(control, sideContent))
            {
                sideContainer.nOF7(sideContent, control);
            }
            sideContent = control;
        }

        /// <summary>
        /// Applies the rotation text to the controller's style, then reads the style back into the
        /// field. The field then shows what the style accepted rather than the raw input.
        /// </summary>
        private void OnRotationChanged(object sender, EventArgs e)
        {
            if (Sroi)
            {
                return;
            }
            // The style change is made inside a Client.BeginEdit scope. The read-back and the
            // editor notification happen after that scope has closed.
            using (Client.BeginEdit(false, null))
            {
                yUir.FUiH(Controller.Style.nO2q(), Hrh6().grZA().Text);
            }
            Hrh6().NrZy(Controller.Style.nO2q());
            // Reported to the editor as a Resize edit on the whole selection.
            Editor.WcLE(Objects, GeometryEditType.Resize);
        }

        /// <summary>
        /// Refreshes the rotation field from the current style without changing anything.
        /// </summary>
        protected void Xrm4()
        {
            Hrh6().NrZy(Controller.Style.nO2q());
        }

        /// <summary>
        /// Recomputes which geometry fields the current selection allows to be edited. An empty
        /// selection leaves flag false and freedom None for all four fields.
        /// </summary>
        protected virtual void ALS5()
        {
            MovementFreedom movementFreedom = MovementFreedom.None;
            bool flag = false;
            foreach (FI6j item in Vrho())
            {
                // flag latches: once one item has uI8d() true and is not a Connector, flag stays
                // true for the rest of the loop.
                bool flag2;
                if (!flag)
                {
                    flag2 = item.uI8d() && !(item is Connector);
                }
                else
                {
                    flag2 = true;
                }
                flag = flag2;
                // Sizing freedoms are OR-ed over all items. For example, one item that only allows
                // Horizontal and one that only allows Vertical together make width and height both
                // editable.
                movementFreedom |= item.SizingFreedoms;
                // Stops early once nothing more can change, because flag cannot become false and
                // the freedom set is already full.
                if (flag && movementFreedom == MovementFreedom.All)
                {
                    break;
                }
            }
            arhX().nO94(flag);
            prhu().nO94(flag);
            srha().nO94(l1RN.Horizontal(movementFreedom));
            erhD().nO94(l1RN.Vertical(movementFreedom));
        }

        /// <summary>
        /// Calls frZN on each of the five geometry fields.
        /// </summary>
        public void Rrm8()
        {
            arhX().frZN();
            prhu().frZN();
            srha().frZN();
            erhD().frZN();
            Hrh6().frZN();
        }

        /// <summary>
        /// Moves the selection to the rectangles returned by getRectangle. Connectors are filtered
        /// out before anything is applied.
        /// </summary>
        protected void IrmJ(gVah<FI6j, pA5n> getRectangle, bool notifyEditor = true)
        {
            if (Sroi)
            {
                return;
            }
            List<FI6j> list = eVaz.mVap.lVD1(DiagramObjectExtensions.SelectionTypeFilter<Connector>(Vrho()));
            // Diagram refresh, editor notification and the LOCATION tooltip event run only when
            // ApplyGeometry returns false, which is when it wrote into the existing yroQ batch
            // instead of starting a new one. An empty list does nothing at all.
            if (list.Count != 0 && !ApplyGeometry(list, getRectangle, false, false))
            {
                Client.l9T(DiagramObjectExtensions.Diagrams(list));
                if (notifyEditor)
                {
                    Editor.WcLE(list, GeometryEditType.Move);
                }
                Controller.RaisePropertyChanged(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(new PName[] { PName.LOCATION }));
            }
        }

        /// <summary>
        /// Resize counterpart of IrmJ. The kill flags are passed on so that auto-fit options are
        /// dropped on objects whose size really changes. It always notifies the editor and raises
        /// SIZE.
        /// </summary>
        protected void Srm2(gVah<FI6j, pA5n> getRectangle, bool killAutoWidth = false, bool killAutoHeight = false)
        {
            if (Sroi)
            {
                return;
            }
            List<FI6j> list = eVaz.mVap.lVD1(DiagramObjectExtensions.SelectionTypeFilter<Connector>(Vrho()));
            if (list.Count != 0 && !ApplyGeometry(list, getRectangle, killAutoWidth, killAutoHeight))
            {
                Client.l9T(DiagramObjectExtensions.Diagrams(list));
                Editor.WcLE(list, GeometryEditType.Resize);
                Controller.RaisePropertyChanged(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(new PName[] { PName.SIZE }));
            }
        }

        /// <summary>
        /// Writes the rectangles inside one Client.BeginEdit scope. It returns true only when it
        /// started a new yroQ batch and handed it to Hrhn().cLe7. Otherwise the rectangles go into
        /// the existing batch.
        /// </summary>
        private bool ApplyGeometry(IEnumerable<FI6j> objects, gVah<FI6j, pA5n> getRectangle, bool killAutoWidth = false, bool killAutoHeight = false)
        {
            bool result = false;
            using (Client.BeginEdit(false, null))
            {
                // A new batch is started when T1p7 asks for one, when T1p7.f1zR is false, or when
                // no batch exists yet. e1z9(false) is called before the batch is rebuilt.
                if (T1p7.P1zs() || !T1p7.f1zR || yroQ == null)
                {
                    T1p7.e1z9(false);
                    // For an nro0 instance, layers are flattened first, so the batch covers their
                    // nested objects.
                    if (this is nro0)
                    {
                        yroQ = new Y1h3(DiagramObjectExtensions.FlattenLayers(objects, false));
                    }
                    else
                    {
                        yroQ = new Y1h3(objects);
                    }
                    result = true;
                    // In the new-batch path the rectangles are applied before k1od and before the
                    // batch is handed to cLe7.
                    ApplyRectangles();
                    yroQ.k1od();
                    Hrhn().cLe7(yroQ, false);
                }
                else
                {
                    ApplyRectangles();
                }
            }
            return result;

            void ApplyRectangles()
            {
                // The connectors returned by T1oY are collected while the batch is suspended, then
                // passed to Connector.JyaT once all rectangles are set. Each resize or move
                // updates them only once.
                using (dVSP suspension = yroQ.T1oY(out List<Connector> connectors))
                {
                    // Table cells are decided by the first object. Every object must then be a
                    // TableCell, because the typed foreach casts each one and throws
                    // InvalidCastException otherwise.
                    if (eVaz.mVap.First(objects) is TableCell tableCell)
                    {
                        Table containingTable = tableCell.ContainingTable;
                        foreach (TableCell cell in objects)
                        {
                            pA5n cellRect = getRectangle(cell);
                            containingTable.GetRowColumnIndex(cell, out int row, out int column);
                            // Cells are resized through their table: the column takes the
                            // rectangle's width and the row takes its height. Two cells in one
                            // column therefore end up with the width of the last one processed.
                            containingTable.SetColumnWidth(column, cellRect.Width, true);
                            containingTable.SetRowHeight(row, cellRect.Height);
                        }
                    }
                    else
                    {
                        foreach (FI6j item in objects)
                        {
                            pA5n rect = getRectangle(item);
                            if (item is VectorShape vectorShape)
                            {
                                // Auto-fit is turned off only when asked and when the dimension
                                // really changes. For example, with killAutoWidth true, Width 100
                                // and rect.Width 120, AutoFitWidth becomes false. An unchanged
                                // width of 100 keeps it.
                                if (killAutoWidth && rect.Width != vectorShape.Width)
                                {
                                    vectorShape.AutoFitWidth = false;
                                }
                                if (killAutoHeight && rect.Height != vectorShape.Height)
                                {
                                    vectorShape.AutoFitHeight = false;
                                }
                            }
                            else if (item is SelectionButton selectionButton)
                            {
                                if (killAutoWidth && rect.Width != selectionButton.Width)
                                {
                                    selectionButton.AutoFitWidth = false;
                                }
                            }
                            else if (item is ImageBox imageBox)
                            {
                                // For image boxes, either kill flag together with any change in
                                // size turns off fit-to-image.
                                if ((killAutoWidth || killAutoHeight) && rect.Size != item.Size)
                                {
                                    imageBox.FitToImage = false;
                                }
                            }
                            else if (item is DynamicPanel dynamicPanel && (killAutoWidth || killAutoHeight) && rect.Size != item.Size)
                            {
                                dynamicPanel.FitToContent = false;
                            }
                            // Objects other than layers get the rectangle directly. Layers are not
                            // set themselves; only their children are.
                            if (!(item is Layer layer))
                            {
                                item.xI6J(rect, item.rFrX().EditAllAdaptive);
                                continue;
                            }
                            // A resized layer gets child rectangles from
                            // IxEvaluator.CalculateSpacing. Only children that are also in
                            // yroQ.x1t7 are updated.
                            if (item.Size != rect.Size)
                            {
                                Dictionary<FI6j, pA5n> childRects = IxEvaluator.CalculateSpacing(layer, rect.Size, lLQ0.ELQe.ULf1(57022));
                                foreach (FI6j child in childRects.Keys)
                                {
                                    if (yroQ.x1t7.Contains(child))
                                    {
                                        child.xI6J(childRects[child], item.rFrX().EditAllAdaptive);
                                    }
                                }
                                continue;
                            }
                            // A layer with the same size and location needs no change.
                            if (item.Location == rect.Location)
                            {
                                continue;
                            }
                            // A moved layer shifts its children by the location difference. For
                            // example, from (10,20) to (40,20) gives an offset of (30,0), applied
                            // to each nested child that is in yroQ.x1t7.
                            dAPE offset = rect.Location - item.Location;
                            IEnumerable<FI6j> children = layer.GetNestedObjects(false);
                            foreach (FI6j child in layer.GetNestedObjects(false))
                            {
                                if (yroQ.x1t7.Contains(child))
                                {
                                    child.Move(offset, children, item.rFrX().EditAllAdaptive, false, true);
                                }
                            }
                        }
                    }
                    Connector.JyaT(connectors, true);
                }
            }
        }

        /// <summary>
        /// Builds the target rectangle for one item from the width or height field. The location is
        /// kept, so the resize grows from the top-left corner.
        /// </summary>
        protected pA5n ormz(FI6j item, bool widthChanged)
        {
            pA5n rect = item.Rect;
            dAPE delta;
            if (widthChanged)
            {
                // Only the edited dimension changes. For example, with a width of 100 and the
                // field at 150, delta starts at (50,0). OLS4 then decides whether
                // ConstrainProportions adjusts it against the item's rect.
                delta = new dAPE(srha().Value - rect.Width, 0.0);
                if (OLS4())
                {
                    delta.ConstrainProportions(rect, MovementFreedom.Horizontal, Orientation.None);
                }
            }
            else
            {
                delta = new dAPE(0.0, erhD().Value - rect.Height);
                if (OLS4())
                {
                    delta.ConstrainProportions(rect, MovementFreedom.Vertical, Orientation.None);
                }
            }
            return new pA5n(item.Location, rect.Size + delta.ToSize());
        }

        /// <summary>
        /// Creates the fields, attaches their handlers and builds the layout for the given mode.
        /// The fields must exist before CreateKeepRatioButton runs, because that method hooks the
        /// width and height fields.
        /// </summary>
        private void BuildLayout(GeometryEditorMode mode, string title = "", YOFg extraContent = null)
        {
            VerticalAlignment = LayoutAlignment.Fit;
            HorizontalAlignment = LayoutAlignment.Fill;
            // x and y accept values from -10000 to 20000. Width and height accept values from 1 to
            // 20000.
            SetXField(new rrZx(mode, -10000.0, 20000.0, "", false, "", null, 0.0));
            SetYField(new rrZx(mode, -10000.0, 20000.0, "", false, "", null, 0.0));
            SetWidthField(new rrZx(mode, 1.0, 20000.0, "", false, "", null, 0.0));
            SetHeightField(new rrZx(mode, 1.0, 20000.0, "", false, "", null, 0.0));
            arhX().vrZT(xLSp);
            prhu().vrZT(jLS2);
            srha().vrZT(fLSJ);
            erhD().vrZT(WLS8);
            // Rotation is not range-limited: it runs from double.MinValue to double.MaxValue. Its
            // handler is the class's own OnRotationChanged rather than an abstract member.
            SetRotationField(new rrZx(mode, double.MinValue, double.MaxValue, lLQ0.ELQe.ULf1(56570), false, sIVi.UIVh(lLQ0.ELQe.ULf1(56576)), HU1M.rotation, 3.0));
            Hrh6().vrZT(OnRotationChanged);
            // Placeholder controls, so the radius accessory and side content are never null when
            // the inspector grids take them.
            grh8(new YOFg());
            Irhp(new YOFg());
            titleLabel = new yUdP(title, C123.v128().TUYB(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // The toolbar mode lays out a single strip of x, y, width, the keep-ratio toggle and
            // height. The control takes the strip's computed size from PO9q.
            if (mode == GeometryEditorMode.Toolbar)
            {
                arhX().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(30624));
                prhu().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(30630));
                srha().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(56596));
                erhD().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(56602));
                Hrh6().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(56734));
                tror = CreateKeepRatioButton(mode, ControlContext.Toolbar);
                tror.RO9Q(14.0);
                arhX().KO99(new BoundingBox(0.0, 0.0, 11.0, 0.0));
                prhu().KO99(new BoundingBox(0.0, 0.0, 11.0, 0.0));
                tror.KO99(new BoundingBox(5.0, 0.0, 5.0, 0.0));
                wOMe toolbarPanel = new wOMe(false, 0.0, true, new YOFg[] { arhX(), prhu(), srha(), tror, erhD() });
                Size2D size = toolbarPanel.PO9q();
                toolbarPanel.Size = size;
                Size = size;
                vOFS(toolbarPanel, true);
            }
            else if (mode == GeometryEditorMode.Inspector)
            {
                BuildFitRow();
                trhy(extraContent);
                BuildFitContentRow();
                arhX().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(30624));
                prhu().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(30630));
                srha().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(56596));
                erhD().Text = sIVi.UIVh(lLQ0.ELQe.ULf1(56602));

                wOMe mainPanel = new wOMe(true, 0.0, true, null);
                mainPanel.IOM4(10.0);

                GridDefinition geometryGrid = new GridDefinition();
                // Two rows and two columns. The grid is filled in order with the position grid,
                // the rotation grid, the size grid and the radius panel.
                geometryGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
                geometryGrid.EUW5(11.0);
                geometryGrid.PUWJ(10.0);
                geometryGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });

                GridDefinition rotationGrid = new GridDefinition();
                rotationGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
                rotationGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.Fixed(55.0, double.MinValue) });
                Yrox = rotationGrid;
                Yrox.WOFX(new YOFg[] { new YOFg(), Hrh6() });

                GridDefinition positionGrid = CreatePositionGrid(arhX(), prhu());

                GridDefinition sizeGrid = new GridDefinition();
                sizeGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
                sizeGrid.PUWJ(23.0);
                sizeGrid.iUWR(new iU02.GridSize[]
                {
                    iU02.GridSize.Fixed(61.0, double.MinValue),
                    iU02.GridSize.Fixed(61.0, double.MinValue)
                });
                sizeGrid.WOFX(new YOFg[] { srha(), erhD() });

                wOMe optionsPanel = new wOMe(true, 0.0, true, null)
                {
                    Vertical = false,
                    Height = nrED.brtD
                };
                optionsPanel.IOM4(10.0);
                sizingOptionsPanel = optionsPanel;
                sizingOptionsPanel.WOFX(new YOFg[] { fitRow, secondaryRow, fitContentRow });

                wOMe radiusPanel = new wOMe(false, 0.0, true, null);
                radiusPanel.IOM4(9.0);
                radiusEditor = nrED.irtB(HU1M.radius, 12.0, grh4(), 29.0, 3.0, sIVi.UIVh(lLQ0.ELQe.ULf1(56608)));
                // Side content is wrapped in a container, so Irhp can later swap it inside
                // sideContainer.
                sideContainer = new oUEl(LayoutAlignment.Fit, LayoutAlignment.Center, default(BoundingBox))
                {
                    Content = Srh2()
                };
                radiusPanel.WOFX(new YOFg[] { radiusEditor, sideContainer });
                geometryGrid.WOFX(new YOFg[] { positionGrid, Yrox, sizeGrid, radiusPanel });

                tror = CreateKeepRatioButton(mode, ControlContext.Panel);
                tror.Width = 14.0;
                tror.Height = 19.0;

                // Each alignment button is built from a command that Client.qLnu() returns, so
                // Client must already be set in this mode.
                alignLeftButton = CreateCommandButton(Client.qLnu().sM0e().Info.NMnO(), HU1M.align_widgets_left, 55768);
                alignCenterButton = CreateCommandButton(Client.qLnu().bM0X().Info.NMnO(), HU1M.align_widgets_center, 55792);
                alignRightButton = CreateCommandButton(Client.qLnu().PM0u().Info.NMnO(), HU1M.align_widgets_right, 55820);
                alignTopButton = CreateCommandButton(Client.qLnu().CM0a().Info.NMnO(), HU1M.align_widgets_top, 35902);
                alignMiddleButton = CreateCommandButton(Client.qLnu().AlignWidgetsVertMiddle.Info.NMnO(), HU1M.align_widgets_middle, 35924);
                alignBottomButton = CreateCommandButton(Client.qLnu().vM0R().Info.NMnO(), HU1M.align_widgets_bottom, 35952);
                alignVerticalButton = CreateCommandButton(Client.qLnu().uM0p().Info.NMnO(), HU1M.align_widgets_vertical, 56638);
                alignHorizontalButton = CreateCommandButton(Client.qLnu().pM08().Info.NMnO(), HU1M.align_widgets_horizontal, 56684);

                wOMe alignPanel = new wOMe(false, 0.0, true, null);
                alignPanel.IOM4(2.0);
                alignPanel.WOFX(new YOFg[] { alignLeftButton, alignCenterButton, alignRightButton, alignTopButton, alignMiddleButton, alignBottomButton, alignVerticalButton, alignHorizontalButton });
                mainPanel.WOFX(new YOFg[] { alignPanel, geometryGrid, sizingOptionsPanel });
                Content = mainPanel;
                // The keep-ratio toggle is given a fixed 14 by 19 size and added through vOFS.
                // Xrhi computes where it goes.
                vOFS(tror, true);
            }
            // Subscribed for every mode and removed in Dispose. In other modes tror is null, and
            // the handler only calls zLux.
            OLur().Info.OnFire += OnKeepRatioSettingChanged;
        }

        /// <summary>
        /// Builds a command button. Its enabled state is read once, from command.VMvM(), when the
        /// button is created.
        /// </summary>
        private zOIq CreateCommandButton(dynamic command, dynamic image, int toolTipKey)
        {
            KrQc.krQN button = new KrQc.krQN(command)
            {
                Image = image,
                ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(toolTipKey))
            };
            button.JOyk(false);
            button.nO94(command.VMvM());
            return button;
        }

        /// <summary>
        /// Builds the fit width and fit height toggles and the row that holds them. The
        /// boolean-operation panel sits in the last, differently sized column, aligned to its end.
        /// </summary>
        private void BuildFitRow()
        {
            fitWidthButton = new zOIq
            {
                Image = HU1M.fit_width
            };
            fitWidthButton.JOyk(false);
            fitWidthButton.Toggle = true;
            fitWidthButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56740));
            fitWidthButton.GOLJ(Prhg);
            fitHeightButton = new zOIq
            {
                Image = HU1M.fit_height
            };
            fitHeightButton.JOyk(false);
            fitHeightButton.Toggle = true;
            fitHeightButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56778));
            fitHeightButton.GOLJ(YrhN);
            fitRow = new GridDefinition
            {
                Width = 230.0
            };
            fitRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            fitRow.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI });
            fitRow.pUWp(6.0);
            fitRow.Height = nrED.brtD;
            // booleanOpsPanel is created here, so BuildBooleanOpsPanel, and with it Client, is
            // needed whenever the fit row is built.
            booleanOpsPanel = BuildBooleanOpsPanel();
            fitRow.WOFX(new YOFg[]
            {
                fitWidthButton,
                fitHeightButton,
                new oUEl(LayoutAlignment.End, LayoutAlignment.Fit, default(BoundingBox))
                {
                    Content = booleanOpsPanel
                }
            });
        }

        /// <summary>
        /// Passes the fit-width toggle state, read through dOyz, to Ocmk.Hcma.QcQV, together with
        /// the filtered selection from yVDZ.
        /// </summary>
        public void Prhg(object sender, EventArgs e)
        {
            Ocmk.Hcma.QcQV(eVaz.mVap.yVDZ(lLQ0.ELQe.ULf1(16710)), fitWidthButton.dOyz());
        }

        /// <summary>
        /// Same as Prhg, but for the fit-height toggle through scQ1.
        /// </summary>
        public void YrhN(object sender, EventArgs e)
        {
            Ocmk.Hcma.scQ1(eVaz.mVap.yVDZ(lLQ0.ELQe.ULf1(16710)), fitHeightButton.dOyz());
        }

        private void BuildFitContentRow()
        {
            fitContentButton = new zOIq();
            fitContentButton.nOIp(ControlSize.Regular);
            fitContentButton.Image = HU1M.fit_width;
            fitContentButton.JOyk(false);
            fitContentButton.Toggle = true;
            fitContentButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56740));
            fitContentButton.GOLJ(TrhV);
            fitContentRow = new wOMe(true, 0.0, true, null)
            {
                Vertical = false
            };
            fitContentRow.IOM4(2.0);
            fitContentRow.Height = nrED.brtD;
            fitContentRow.KO99(new BoundingBox(0.0, 0.0, 0.0, 0.0));
            fitContentRow.vOFS(fitContentButton, true);
        }

        /// <summary>
        /// Passes the fit-content toggle state to Ocmk.Hcma.TcQI with two keys.
        /// </summary>
        public void TrhV(object sender, EventArgs e)
        {
            Ocmk.Hcma.TcQI(new string[]
            {
                lLQ0.ELQe.ULf1(15792),
                lLQ0.ELQe.ULf1(15726)
            }, fitContentButton.dOyz());
        }

        /// <summary>
        /// Four command buttons built from commands that Client.qLnu() returns, laid out
        /// horizontally with spacing 6.
        /// </summary>
        private wOMe BuildBooleanOpsPanel()
        {
            wOMe panel = new wOMe(true, 0.0, true, null)
            {
                Vertical = false,
                Height = nrED.brtD
            };
            panel.IOM4(6.0);
            uniteButton = new KrQc.krQN(Client.qLnu().XMKa())
            {
                Image = HU1M.unite
            };
            uniteButton.JOyk(false);
            uniteButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56818));
            subtractButton = new KrQc.krQN(Client.qLnu().tMK6())
            {
                Image = HU1M.subtract
            };
            subtractButton.JOyk(false);
            subtractButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56832));
            intersectButton = new KrQc.krQN(Client.qLnu().XMKD())
            {
                Image = HU1M.intersect
            };
            intersectButton.JOyk(false);
            intersectButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56852));
            excludeButton = new KrQc.krQN(Client.qLnu().FMlx())
            {
                Image = HU1M.exclude
            };
            excludeButton.JOyk(false);
            excludeButton.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56874));
            panel.WOFX(new YOFg[] { uniteButton, subtractButton, intersectButton, excludeButton });
            return panel;
        }

        private static void OnOptionLinkClicked(object sender, object e)
        {
            Ocmk.Hcma.QchA(eVaz.mVap.yVDZ(lLQ0.ELQe.ULf1(16894)), true);
        }

        private void UpdateFirstOptionEnabled(object sender, EventArgs e)
        {
            firstOptionButton.nO94(Client.qLnu().WMlE().VMvM());
        }

        private void OnFirstOptionClicked(object sender, EventArgs e)
        {
            Client.qLnu().WMlE().Info.Value = true;
        }

        private void UpdateSecondOptionEnabled(object sender, EventArgs e)
        {
            secondOptionButton.nO94(Client.qLnu().NMld().VMvM());
        }

        private void OnSecondOptionClicked(object sender, EventArgs e)
        {
            Client.qLnu().NMld().Info.Value = true;
        }

        private static void OnOptionToggled(object sender, object e)
        {
            Ocmk.Hcma.wchy(eVaz.mVap.yVDZ(lLQ0.ELQe.ULf1(16894)), ((zOIq)sender).dOyz());
        }

        /// <summary>
        /// Applies the toggle's checked state as FitToContent to the repeaters in the selection, as
        /// one change handed to Hrhn().
        /// </summary>
        private void OnRepeaterFitToggled(object sender, EventArgs e)
        {
            IEnumerable<Repeater> repeaters = DiagramObjectExtensions.SelectionFilter<Repeater>(Objects, eVaz.mVap.yVDZ(lLQ0.ELQe.ULf1(15480)));
            bool fitToContent = ((zOIq)sender).dOyz();
            ApplyPropertyChange<bool, Repeater>(repeaters, fitToContent, repeater => repeater.FitToContent, (repeater, value) => repeater.FitToContent = value, true);
        }

        /// <summary>
        /// Wraps the getter and setter in an s1QR change and hands it to Hrhn().cLe7. merge is
        /// passed through as the second argument.
        /// </summary>
        private void ApplyPropertyChange<TValue, TObject>(IEnumerable<TObject> targets, TValue value, gVah<TObject, TValue> getter, kVa7<TObject, TValue> setter, bool merge = true) where TObject : FI6j
        {
            Hrhn().cLe7(new s1QR<TValue, TObject>(targets, value, getter, setter), merge);
        }

        /// <summary>
        /// The toggle starts checked according to uLSz(). It is enabled only when both the width
        /// and height fields report CO95, and VrhG is attached to both fields so it can follow
        /// later changes.
        /// </summary>
        private zOIq CreateKeepRatioButton(GeometryEditorMode mode, ControlContext context)
        {
            zOIq button = new zOIq();
            button.JOyk(false);
            button.UO9S(false);
            button.zOyy(ButtonMode.Toggle);
            button.hOIP(CustomDrawType.AspectRatio);
            button.ToolTip = sIVi.UIVh(lLQ0.ELQe.ULf1(56984));
            button.NO1x(uLSz());
            button.TOIt(context);
            button.gO1u(OnKeepRatioClicked);
            srha().MOjI(VrhG);
            erhD().MOjI(VrhG);
            button.nO94(srha().CO95() && erhD().CO95());
            return button;
        }

        /// <summary>
        /// The first control is cast to YOFg and throws if it is not one. A null second control is
        /// replaced by an empty YOFg, so the second cell is never left unset.
        /// </summary>
        private static GridDefinition CreatePositionGrid(object first, YOFg second = null)
        {
            GridDefinition grid = new GridDefinition();
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.PUWJ(23.0);
            grid.iUWR(new iU02.GridSize[]
            {
                iU02.GridSize.Fixed(61.0, double.MinValue),
                iU02.GridSize.Fixed(61.0, double.MinValue)
            });
            grid.WOFX(new YOFg[] { (YOFg)first, second ?? new YOFg() });
            return grid;
        }

        /// <summary>
        /// Centers the keep-ratio toggle in the gap between the width and height fields. For
        /// example, with the width field's right edge at 61, the height field's left edge at 84 and
        /// a toggle width of 14, X is 61 + 11.5 - 7 = 65.5.
        /// </summary>
        public void Xrhi()
        {
            tror.X = srha().Right + (erhD().Left - srha().Right) / 2.0 - tror.Width / 2.0;
            tror.Y = 55.0 + srha().grZA().Bottom - 2.0;
        }

        /// <summary>
        /// Loads a rectangle into all four fields while Sroi is raised, so the document's own
        /// geometry is not written back as an edit.
        /// </summary>
        public void SrhB(pA5n rect)
        {
            Sroi = true;
            rect = rect.lA5l(0);
            arhX().MrZg(rect.X, false);
            prhu().MrZg(rect.Y, false);
            srha().MrZg(rect.Width, false);
            erhD().MrZg(rect.Height, false);
            Sroi = false;
        }

        /// <summary>
        /// Like SrhB, but x and y are only updated when their text box is not empty.
        /// </summary>
        public void ErhY(pA5n rect, GeometryEditType editType)
        {
            Sroi = true;
            rect = rect.lA5l(0);
            if (!StringExtensions.IsNullOrEmpty(arhX().grZA().Text))
            {
                arhX().MrZg(rect.X, false);
            }
            if (!StringExtensions.IsNullOrEmpty(prhu().grZA().Text))
            {
                prhu().MrZg(rect.Y, false);
            }
            // On a resize in an nro0 with a selection that passes yV7Q, width and height are
            // filled through UroX from each object's size, rounded up.
            if (editType == GeometryEditType.Resize && this is nro0 multiEditor && eVaz.mVap.yV7Q(Objects))
            {
                multiEditor.UroX(srha(), obj => NumericExtensions.Ceiling(obj.Width));
                multiEditor.UroX(erhD(), obj => NumericExtensions.Ceiling(obj.Height));
            }
            Sroi = false;
        }

        /// <summary>
        /// The setting is written only when it differs from the toggle, so a click that matches the
        /// stored value does not fire OnFire.
        /// </summary>
        private void OnKeepRatioClicked(object sender, EventArgs e)
        {
            if ((bool)OLur().Info.Value != tror.dOyz())
            {
                OLur().Info.Value = tror.dOyz();
            }
        }

        protected void VrhG(object sender, EventArgs e)
        {
            if (tror.CO95() != srha().CO95() && erhD().CO95())
            {
                tror.nO94(srha().CO95() && erhD().CO95());
            }
        }

        /// <summary>
        /// Passes the setting to zLux, then re-checks the toggle only if it disagrees with uLSz().
        /// The check keeps the toggle from being set again when it already matches.
        /// </summary>
        private void OnKeepRatioSettingChanged(object sender, EventArgs e)
        {
            zLux((bool)OLur().Info.Value);
            if (tror != null && tror.dOyz() != uLSz())
            {
                tror.NO1x(uLSz());
            }
        }

        /// <summary>
        /// Removes the handler that BuildLayout attached to the setting before the base class
        /// disposes.
        /// </summary>
        public override void Dispose()
        {
            OLur().Info.OnFire -= OnKeepRatioSettingChanged;
            base.Dispose();
        }
    }
}
