/*
 * Builds and runs an editing panel for one annotation, shown as srsH(). The panel has a header row
 * holding a footnote text box and an overflow button, and below it a panel of field controls built
 * from either the current view's properties or a field set picked by the annotation kind. MrsT
 * swaps the annotation: it moves event subscriptions, re-resolves the owner widget and rebuilds
 * the fields. When a field gains focus, the text formatting controller is pointed at that field's
 * rich-text editor. When it loses focus, PrFe commits the value, either by inserting the
 * annotation into the diagram's collection or by recording an edit through Client.OLnh().cLe7. The
 * owner widget's events keep the text and status static fields in sync, and listeners are told of
 * changes through weak events.
 */
namespace HrFi
{
    /// <summary>
    /// The header and fields panel are built by BuildLayout and assigned to Content. The rest of
    /// the class keeps the fields panel, focus state and owner subscriptions consistent with
    /// whichever annotation is set.
    /// </summary>
    public class irFb : vUEa.oUEl
    {
        private readonly qsM.MsA client;
        private readonly TextFormatting.TextFormatController controller;
        private readonly hOM0.wOMe editorPanel;
        private CrWg.orWr.JVVK textEditor;
        private readonly YUp2.JUpJ editorSpacer;
        private readonly YUp2.JUpJ focusSpacer;
        private readonly wNRh.VNRm ownerSelector;
        /// <summary>
        /// View stored by ResetView(view). While it is non-null, its fA99() properties replace the
        /// field set's property list on every rebuild.
        /// </summary>
        private tA9I.jA9V currentView;
        /// <summary>
        /// Style read by OnPaint. A null style, a non-null yLZt() or a nonzero FC8() lets the
        /// divider line be drawn for diagram-object annotations.
        /// </summary>
        private Ar9R.Br9C widgetStyle;
        public static readonly string xr9T;
        private hOM0.wOMe rootPanel;
        private WUWq.GridDefinition headerGrid;
        private VOVl.rOVK footnoteBox;
        private XOFN.YOFg headerSpacer;
        private oOIL.zOIq overflowButton;
        private hOM0.wOMe fieldsPanel;
        /// <summary>
        /// Set by ErFE. It picks the footnote box state in UpdateFootnoteState. When true,
        /// OnOwnerSelected applies an owner at once through Grsg instead of recording a history
        /// edit, and OnAnnotationOwnerChanged skips Client.Editor.KcA9().
        /// </summary>
        private bool directEdit;
        private mIKp.QIK2 annotation;
        private string footnote;
        private SIDp.xID2 diagram;
        private readonly Jymw.IymE context;
        private string annotationKind;
        private readonly pIyO.SimpleWeakEvent fieldFocusedHandlers;
        /// <summary>
        /// When true, OnFieldGotFocus and irFX return at once, leaving focus state untouched.
        /// </summary>
        private bool focusLocked;
        /// <summary>
        /// Rich-text editor of the focused field. While it is non-null, OL0r applies formatting
        /// shortcuts and ToggleTextEditor works. It is cleared in OnFieldLostFocus after the
        /// controller target is reset.
        /// </summary>
        private LMdi.jMdb activeEditor;
        /// <summary>
        /// Control that last received field focus. vrF0 and HrsQ report whether it is set, and
        /// OnFieldLostFocus does nothing while it is null.
        /// </summary>
        private XOFN.YOFg focusedControl;
        private krQA.UrQO focusedField;
        /// <summary>
        /// Last focused rich-text field that lost focus. OnBlurTimerElapsed removes the editor
        /// spacer from it. It is never cleared, so each timer callback acts on the most recently
        /// blurred field.
        /// </summary>
        private krQA.UrQO blurredField;
        /// <summary>
        /// Changed only through SetUpdating, which PrFe hands to the scope object it opens around a
        /// commit. While true, annotation value-change events do not reload the fields, and MrsT
        /// skips its own ResetView call.
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// When true, ResetView returns without rebuilding. Set through Wrsn and read through Crsv.
        /// </summary>
        private bool resetSuspended;
        /// <summary>
        /// Status object taken from the owner widget's QL6A(). SetLinkedStatus keeps
        /// OnLinkedStatusChanged attached to exactly the current one.
        /// </summary>
        private TycJ.pyc8 linkedStatus;
        private readonly lIy9.WeakEvent<j1J6.r1JR> footnoteChangedHandlers;
        private readonly pIyO.SimpleWeakEvent valueUnchangedHandlers;
        private readonly pIyO.SimpleWeakEvent valueChangedHandlers;
        private readonly pIyO.SimpleWeakEvent layoutChangingHandlers;
        private readonly pIyO.SimpleWeakEvent annotationAttachedHandlers;
        private static readonly string[] excludedPropertyNames;
        /// <summary>
        /// Widget resolved from the annotation's OwnerId by RefreshOwner. Which of its events are
        /// subscribed depends on the annotation's StaticFields flags.
        /// </summary>
        private eI6b.FI6j ownerWidget;
        /// <summary>
        /// Popup and static-fields editor are created on the first overflow click and reused
        /// afterwards.
        /// </summary>
        private JU8a.Popup staticFieldsPopup;
        private PRl.lRK staticFieldsEditor;
        private readonly pIyO.SimpleWeakEvent fieldValueChangedHandlers;

        private qsM.MsA Client
        {
            get
            {
                return client;
            }
        }

        private TextFormatting.TextFormatController Controller
        {
            get
            {
                return controller;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public Ar9R.Br9C Srsq()
        {
            return widgetStyle;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void jrsL(Ar9R.Br9C style)
        {
            widgetStyle = style;
        }

        /// <summary>
        /// Builds the header and the fields panel. rootPanel stacks headerGrid above fieldsPanel.
        /// ResetView relies on fieldsPanel being a child of rootPanel, because it detaches it and
        /// reinserts it at the same index.
        /// </summary>
        private void BuildLayout()
        {
            hOM0.wOMe root = new hOM0.wOMe(true, 0, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
            root.IOM4(0);
            rootPanel = root;

            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            // The three sizes in the first array place footnoteBox, headerSpacer and
            // overflowButton in that order. The second array gives one fixed size of 24.
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.Fixed(24, double.MinValue) });
            grid.pUWp(10);
            grid.KO99(new BAW8.BoundingBox(14, 13, 14, 0));
            headerGrid = grid;

            VOVl.rOVK box = new VOVl.rOVK();
            box.VUvY(Quaratia.Platform.ControlSize.Micro);
            box.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(51672));
            box.jLZp(lLQ0.ELQe.ULf1(51694));
            box.NUvX(true);
            box.KO99(new BAW8.BoundingBox(0, 3, 0, 1));
            footnoteBox = box;
            // The footnote is committed both on the box's commit event and on losing focus, so
            // either way the text reaches CommitFootnote.
            footnoteBox.AUvp(new System.EventHandler<O155.J15P>(OnFootnoteCommitted));
            footnoteBox.OOjM(new System.EventHandler(OnFootnoteLostFocus));

            headerSpacer = new XOFN.YOFg();

            oOIL.zOIq button = new oOIL.zOIq();
            button.nOIp(Quaratia.Platform.ControlSize.Regular);
            button.UO9S(false);
            button.Image = pU1q.HU1M.overflow_icon;
            button.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(51732));
            button.JOyk(false);
            overflowButton = button;
            overflowButton.GOLJ(new System.EventHandler<b14t.c14w>(OnOverflowClick));

            fieldsPanel = new hOM0.wOMe(true, 0, true, (System.Collections.Generic.IEnumerable<XOFN.YOFg>)null);
            headerGrid.pOFV(headerSpacer);
            headerGrid.WOFX(new XOFN.YOFg[] { footnoteBox, headerSpacer, overflowButton });
            rootPanel.WOFX(new XOFN.YOFg[] { headerGrid, fieldsPanel });
            Content = rootPanel;
        }

        /// <summary>
        /// Builds a rounded-rectangle path from the control bounds. Trace: bounds (0,0,200,100)
        /// with inset 9 become x 9, y 4, width 182, height 105, with corner radius 5 on all
        /// corners.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju e)
        {
            AAfl.ShapePath painter = new AAfl.ShapePath(default(BAW8.BoundingBox?), Quaratia.Platform.BoxModel.BorderBox);
            global::Geometry.Rect bounds = wO9U();
            int inset = 9;
            bounds.Width = bounds.Width - 2 * inset;
            bounds.Height = bounds.Height + 5;
            bounds.X = bounds.X + inset;
            bounds.Y = bounds.Y + 4;
            painter.AddRoundedRectangle((NA5v.GA5f)bounds, 5, Quaratia.Platform.Position.All);
            // The divider is drawn only for diagram-object annotations, and only when there is no
            // style or the style has a non-null yLZt() or a nonzero FC8().
            if (IsDiagramObject() && (Srsq() == null || Srsq().yLZt() != null || Srsq().FC8() != 0))
            {
                // The bounds are re-read so the divider uses its own inset of 14: (0,0,200,100)
                // becomes x 14, y -3, width 172. The line is drawn with the primary border color.
                bounds = wO9U();
                inset = 14;
                bounds.Width = bounds.Width - 2 * inset;
                bounds.X = bounds.X + inset;
                bounds.Y = bounds.Y - 3;
                xAkU.PAk1 graphics = e.a1Jl();
                KABK.fABu color = gUig.yUir.zUBD().PrimaryBorderColor;
                graphics.GFgX(color.VABz(1), bounds.rFN8(), bounds.lFNJ());
            }
            base.OnPaint(e);
        }

        private void OnFootnoteLostFocus(object sender, System.EventArgs e)
        {
            CommitFootnote();
        }

        private void OnFootnoteCommitted(object sender, O155.J15P e)
        {
            CommitFootnote();
        }

        /// <summary>
        /// An empty box is refilled with the last value given to the Footnote setter, so clearing
        /// the box reverts it. Any non-empty text raises the footnote-changed event, whether or not
        /// it differs, and the stored footnote is not updated here.
        /// </summary>
        private void CommitFootnote()
        {
            if (string.IsNullOrEmpty(footnoteBox.Text))
            {
                footnoteBox.Text = footnote;
            }
            else
            {
                RaiseFootnoteChanged(new j1J6.r1JR(footnoteBox.Text));
            }
        }

        /// <summary>
        /// Stores the direct-edit flag and refreshes the footnote box as if no field had focus.
        /// </summary>
        public void ErFE(bool direct = true)
        {
            directEdit = direct;
            UpdateFootnoteState(false);
        }

        /// <summary>
        /// Calls dOVk(true) and nO94(false) on the footnote box only in direct-edit mode while no
        /// field is focused; every other case passes the opposite flags. OnFieldGotFocus passes
        /// true, and both ErFE and OnFieldLostFocus pass false.
        /// </summary>
        private void UpdateFootnoteState(bool fieldFocused = false)
        {
            if (directEdit && !fieldFocused)
            {
                footnoteBox.dOVk(true);
                footnoteBox.nO94(false);
            }
            else
            {
                footnoteBox.dOVk(false);
                footnoteBox.nO94(true);
            }
        }

        /// <summary>
        /// Does nothing without an owner selector. The toggle's flag is the negation of
        /// ClientSettings.FilterWidgetAnn when Client.Editor.Mcjt() is non-null, and true
        /// otherwise. KNR0 then runs on the selector.
        /// </summary>
        public void JrFt()
        {
            if (ownerSelector == null)
            {
                return;
            }
            YOL6.TOLR toggle = ownerSelector.LNa8();
            bool visible;
            if (Client.Editor.Mcjt() != null)
            {
                visible = !Quaratia.Client.ClientSettings.FilterWidgetAnn;
            }
            else
            {
                visible = true;
            }
            toggle.nO94(visible);
            ownerSelector.KNR0();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private bool IsDiagramObject()
        {
            // Compares against the same kind key that GetFieldSet maps to
            // DiagramObjectAnnotationFieldSet.
            return GetAnnotationKind() == lLQ0.ELQe.ULf1(51804);
        }

        /// <summary>
        /// Makes the control's height follow the bottom edge of the fields panel.
        /// </summary>
        private void OnFieldsPanelResized(object sender, System.EventArgs e)
        {
            double bottom = fieldsPanel.Bottom;
            EO9n(bottom);
            Height = bottom;
        }

        /// <summary>
        /// Shortcuts are checked only while a rich-text editor is active. Each of the three
        /// combinations toggles bold, italic or underline through the controller and calls
        /// J18n(true). The base handler still runs in every case.
        /// </summary>
        protected internal override void OL0r(S18i.p18b e)
        {
            if (activeEditor != null)
            {
                Quaratia.Constants.AxKeys key = e.Q18m();
                if (key == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
                {
                    Controller.ToggleBold();
                    e.J18n(true);
                }
                else if (key == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
                {
                    Controller.ToggleItalic();
                    e.J18n(true);
                }
                else if (key == (Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
                {
                    Controller.ToggleUnderline();
                    e.J18n(true);
                }
            }
            base.OL0r(e);
        }

        protected override void OnResize(m12L.X12q e)
        {
            base.OnResize(e);
            // textEditor is created lazily by ToggleTextEditor, so it is checked for null before
            // its width is set to the fields panel's width.
            if (editorPanel != null && fieldsPanel != null && textEditor != null)
            {
                textEditor.HVVk(fieldsPanel.Width);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public mIKp.QIK2 srsH()
        {
            return annotation;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void MrsT(mIKp.QIK2 value)
        {
            if (srsH() == value)
            {
                return;
            }
            UnsubscribeAnnotation();
            COF5();
            annotation = value;
            if (IsDiagramObject())
            {
                RefreshOwner();
            }
            if (!isUpdating)
            {
                ResetView();
            }
            SubscribeAnnotation();
            mIKp.QIK2 current = srsH();
            // The overflow button shows only when an annotation is set and its OIlb() is true.
            overflowButton.Visible = current != null && current.OIlb();
        }

        /// <summary>
        /// Attaches value-change and owner-change handlers to the current annotation.
        /// UnsubscribeAnnotation removes the same pair, and MrsT calls it before replacing the
        /// annotation.
        /// </summary>
        private void SubscribeAnnotation()
        {
            if (srsH() != null)
            {
                srsH().IIlE(new System.EventHandler(OnAnnotationValuesChanged));
                srsH().TIld(new System.EventHandler(OnAnnotationOwnerChanged));
            }
        }

        private void UnsubscribeAnnotation()
        {
            if (srsH() != null)
            {
                srsH().TIlw(new System.EventHandler(OnAnnotationValuesChanged));
                srsH().LIlm(new System.EventHandler(OnAnnotationOwnerChanged));
            }
        }

        /// <summary>
        /// Stores the value as the fallback used by CommitFootnote and shows it in the box.
        /// </summary>
        public string Footnote
        {
            set
            {
                footnote = value;
                footnoteBox.Text = value;
            }
        }

        /// <summary>
        /// Number of '.' characters in the footnote text. "1.2.3" splits into 3 parts, giving 2,
        /// and an empty string splits into one part, giving 0. The result is the depth passed to
        /// EIKH and GetEdit when committing.
        /// </summary>
        private int Indent
        {
            get
            {
                return footnoteBox.Text.Split(new[] { '.' }, System.StringSplitOptions.None).Length - 1;
            }
        }

        public SIDp.xID2 Diagram
        {
            private get
            {
                return diagram;
            }
            set
            {
                diagram = value;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        private System.Collections.Generic.IEnumerable<krQA.UrQO> GetFields()
        {
            return eVaz.mVap.qVkl<krQA.UrQO>(fieldsPanel);
        }

        [System.Runtime.CompilerServices.SpecialName]
        private Jymw.IymE GetContext()
        {
            return context;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private string GetAnnotationKind()
        {
            return annotationKind;
        }

        [System.Runtime.CompilerServices.SpecialName]
        private void SetAnnotationKind(string kind)
        {
            annotationKind = kind;
        }

        /// <summary>
        /// Maps the annotation kind to its field set and returns null for any other kind.
        /// ResetView, AddField and PrFe call members on the result without checking, so they need
        /// one of the two recognised kinds.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private RA9f.tA9Q GetFieldSet()
        {
            string kind = GetAnnotationKind();
            if (kind == lLQ0.ELQe.ULf1(51804))
            {
                return Client.hLn7().DiagramObjectAnnotationFieldSet.kAsP();
            }
            if (kind == lLQ0.ELQe.ULf1(34374))
            {
                return Client.hLn7().PageFragmentAnnotationFieldSet.kAsP();
            }
            return null;
        }

        /// <summary>
        /// Moves focus to the footnote box and selects all of its text so typing replaces it.
        /// </summary>
        internal void WrFo()
        {
            footnoteBox.Focus();
            footnoteBox.SelectAll();
        }

        /// <summary>
        /// A Tab press on the focused field, when L18v() is false and the field's rLug() is true,
        /// calls oLuN(false) on it.
        /// </summary>
        private void OnFieldKeyDown(object sender, S18i.p18b e)
        {
            if (focusedField != null && focusedField.rLug() && !e.L18v() && e.l18X() == Quaratia.Constants.AxKeys.Tab)
            {
                focusedField.oLuN(false);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void XrsC(System.EventHandler handler)
        {
            fieldFocusedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void CrsR(System.EventHandler handler)
        {
            fieldFocusedHandlers.Remove(handler);
        }

        private void RaiseFieldFocused(System.EventArgs e)
        {
            fieldFocusedHandlers.Raise(this, e);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool HrsQ()
        {
            return focusedControl != null;
        }

        /// <summary>
        /// The owning field is found from the focused control through YrQM. Only a non-numeric PUQK
        /// whose yUfS() is true and that has a YUv5() editor becomes the formatting target: it gets
        /// AUfa(true), its editor goes to the controller, and a focus spacer of height 26 is
        /// inserted into the field's WrQj() panel.
        /// </summary>
        private void OnFieldGotFocus(object sender, System.EventArgs e)
        {
            if (focusLocked)
            {
                return;
            }
            focusedControl = (XOFN.YOFg)sender;
            krQA.UrQO field = krQA.UrQO.YrQM(focusedControl);
            KUQl.PUQK richText = field.crQs() as KUQl.PUQK;
            if (richText != null && richText.yUfS() && !(richText is mUmu.NumericTextBox) && richText.YUv5() != null)
            {
                richText.AUfa(true);
                focusedField = field;
                activeEditor = richText.YUv5();
                Controller.SetTarget(activeEditor);
                Client.GLem(true);
                field.WrQj().vOFS(focusSpacer, true);
                focusSpacer.EO9n(26);
                focusSpacer.Height = 26;
            }
            // Every focused field, rich-text or not, gets cLuV(true), switches the footnote box to
            // its field-focused state and raises the field-focused event.
            field.cLuV(true);
            UpdateFootnoteState(true);
            RaiseFieldFocused(System.EventArgs.Empty);
        }

        /// <summary>
        /// Returns when no control holds field focus, so a repeated loss does nothing. A field
        /// whose rLug() is true keeps its state.
        /// </summary>
        private void OnFieldLostFocus(object sender, System.EventArgs e)
        {
            if (!vrF0())
            {
                return;
            }
            krQA.UrQO field = krQA.UrQO.YrQM((XOFN.YOFg)sender);
            if (field.rLug())
            {
                return;
            }
            // The value is committed before focus state is cleared.
            PrFe(field.Name, field.Value);
            focusedControl = null;
            UpdateFootnoteState(false);
            field.cLuV(false);
            KUQl.PUQK richText = field.crQs() as KUQl.PUQK;
            if (richText == null || !richText.yUfS())
            {
                return;
            }
            // Only the field that held the formatting target is remembered for the delayed spacer
            // removal.
            if (ReferenceEquals(field, focusedField))
            {
                blurredField = field;
            }
            // ResetTarget needs the editor that was set, so it runs before activeEditor is
            // cleared.
            Controller.ResetTarget(activeEditor);
            focusedField = null;
            activeEditor = null;
            Client.GLem(false);
            field.WrQj().ALWB(focusSpacer);
            // The editor spacer is removed later in OnBlurTimerElapsed rather than here. h12m is
            // given 200 as its first argument.
            B12G.C123.h12m(200, false, new System.EventHandler(OnBlurTimerElapsed), lLQ0.ELQe.ULf1(51834), true);
        }

        /// <summary>
        /// Resolves the field id by name from the field set. The old value comes from the
        /// annotation, or from QIK2.LIly().t170() when there is none, and j17e() runs on the new
        /// value before the two are compared.
        /// </summary>
        public void PrFe(string name, c17M.P17A value)
        {
            using (YVS5.dVSP updating = YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetUpdating), isUpdating))
            {
                System.Guid fieldId = GetFieldSet().jA9K(name);
                c17M.P17A oldValue;
                if (srsH() != null)
                {
                    oldValue = srsH().qIlV(fieldId);
                }
                else
                {
                    oldValue = mIKp.QIK2.LIly().t170();
                }
                value.j17e();
                // An equal value raises only the value-unchanged event. The using scope still
                // ends, so SetUpdating runs again on return.
                if (oldValue == value)
                {
                    RaiseValueUnchanged(System.EventArgs.Empty);
                    return;
                }
                // From here on the annotation must be non-null. When XIlT() is true and the
                // diagram's tLCX() collection's OIlP does not accept the annotation, it is
                // inserted into that collection; otherwise a plain value edit is recorded.
                if (srsH().XIlT() && !Diagram.tLCX().OIlP(srsH()))
                {
                    // The F1Gr edit is created from Diagram before any change and handed to
                    // history only after the value is set and the insertion is done. The
                    // layout-changing event is raised both before and after the insertion.
                    C1Gg.F1Gr edit = C1Gg.F1Gr.O1G1(Diagram);
                    RaiseLayoutChanging(System.EventArgs.Empty);
                    srsH().TIlg(srsH().fIl3().cA9k(fieldId).Name, value);
                    KIK0.AnnotationCollection insertion = new KIK0.AnnotationCollection(new mIKp.QIK2[]
                    {
                        srsH()
                    });
                    // The insertion root is chosen from the collection and the footnote depth. For
                    // the footnote "1.2" the depth passed is 1.
                    insertion.Root = dIK9.pIKs.EIKH(Diagram.tLCX(), Indent, null);
                    Diagram.tLCX().yIl7(insertion, default(System.Guid?));
                    RaiseLayoutChanging(System.EventArgs.Empty);
                    Client.OLnh().cLe7(edit, false);
                    RaiseAnnotationAttached(System.EventArgs.Empty);
                }
                else
                {
                    // GetEdit builds a single edit from the annotation, diagram, field id, new
                    // value and footnote depth. Recording it is followed by the value-changed
                    // event.
                    R1w1.D1wy edit = dIK9.pIKs.GetEdit(srsH(), Diagram, fieldId, value, Indent);
                    Client.OLnh().cLe7(edit, false);
                    RaiseValueChanged(System.EventArgs.Empty);
                }
            }
        }

        public bool vrF0()
        {
            return focusedControl != null;
        }

        /// <summary>
        /// Removes the editor spacer from the last blurred field. sender is the timer object, and
        /// it is disposed here.
        /// </summary>
        private void OnBlurTimerElapsed(object sender, System.EventArgs e)
        {
            krQA.UrQO field = blurredField;
            if (field != null)
            {
                field.LrQi().ALWB(editorSpacer);
            }
            ((zUR5.xURP)sender).Dispose();
        }

        /// <summary>
        /// Ignored while focus is locked. It first calls oLuN(false) on a focused field whose
        /// rLug() is true, then calls cLSa on the focused control.
        /// </summary>
        public void irFX()
        {
            if (focusLocked)
            {
                return;
            }
            if (focusedField != null && focusedField.rLug())
            {
                focusedField.oLuN(false);
            }
            if (vrF0())
            {
                focusedControl.cLSa(System.EventArgs.Empty);
            }
        }

        private void MarkHandled(object sender, q1JU.P1J1 e)
        {
            e.b1Jm(true);
        }

        /// <summary>
        /// Works only while a rich-text editor is active, which also means focusedField is set. The
        /// full-capability text editor is created once and added to editorPanel.
        /// </summary>
        private void ToggleTextEditor(object sender, b14t.c14w e)
        {
            if (activeEditor == null)
            {
                return;
            }
            if (textEditor == null)
            {
                CrWg.orWr.JVVK editor = new CrWg.orWr.JVVK(Client, Controller, Quaratia.Platform.Controls.Capabilities.All);
                editor.KO99(new BAW8.BoundingBox(0, 1, 0, 0));
                editor.EVV6(lLQ0.ELQe.ULf1(51864));
                textEditor = editor;
                editorPanel.vOFS(textEditor, true);
            }
            // Acts as a toggle. If the spacer already sits in the focused field's LrQi() panel it
            // is removed; otherwise it is sized to the editor panel's height plus 3 (40 gives 43),
            // nO94(true) runs on the editor panel, and the spacer is inserted.
            if (eVaz.mVap.IVRU<XOFN.YOFg>(focusedField.LrQi().mOsB(), editorSpacer))
            {
                focusedField.LrQi().ALWB(editorSpacer);
            }
            else
            {
                editorSpacer.EO9n(editorPanel.Height + 3);
                editorPanel.nO94(true);
                focusedField.LrQi().vOFS(editorSpacer, true);
            }
            // Focus goes back to the rich-text editor so typing continues after the toggle.
            activeEditor.Focus();
        }

        /// <summary>
        /// Reloading is skipped while a commit is in progress, so PrFe's own changes do not rewrite
        /// the fields mid-commit.
        /// </summary>
        private void OnAnnotationValuesChanged(object sender, System.EventArgs e)
        {
            if (!isUpdating)
            {
                ReloadValues();
            }
        }

        /// <summary>
        /// LoadValues runs inside the fields panel's VOFf(true) scope, as it does during ResetView.
        /// </summary>
        private void ReloadValues()
        {
            using (fieldsPanel.VOFf(true))
            {
                LoadValues();
            }
        }

        /// <summary>
        /// Matches fields on their Name against the property's Name.
        /// </summary>
        public krQA.UrQO qrFl(aAHd.DAHt propName)
        {
            return eVaz.mVap.vV7G<krQA.UrQO>(GetFields(), field => field.Name == propName.Name);
        }

        public void Blur()
        {
            XOFN.YOFg control = focusedControl;
            if (control != null)
            {
                control.COF5();
            }
        }

        /// <summary>
        /// Focuses the first child of the fields panel when nLad() is true and yV7Q reports on its
        /// children.
        /// </summary>
        public void CrFa()
        {
            if (nLad() && eVaz.mVap.yV7Q<XOFN.YOFg>(fieldsPanel.mOsB()))
            {
                eVaz.mVap.First<XOFN.YOFg>(fieldsPanel.mOsB()).Focus();
            }
        }

        public override bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            // Rebuilding on change matters because AddField copies ReadOnly to each new field;
            // existing fields keep the old flag until rebuilt.
            set
            {
                if (base.ReadOnly == value)
                {
                    return;
                }
                base.ReadOnly = value;
                ResetView();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool Crsv()
        {
            return resetSuspended;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Wrsn(bool suspended)
        {
            resetSuspended = suspended;
        }

        /// <summary>
        /// The view is kept for all later rebuilds, not just this one.
        /// </summary>
        public void ResetView(tA9I.jA9V view)
        {
            currentView = view;
            ResetView();
        }

        /// <summary>
        /// Skipped while suspended or when xOsn() is true. fieldsPanel is taken out of rootPanel
        /// during the rebuild and put back at the index it had.
        /// </summary>
        private void ResetView()
        {
            if (Crsv() || xOsn())
            {
                return;
            }
            int index = eVaz.mVap.eVRb<XOFN.YOFg>(rootPanel.mOsB(), fieldsPanel);
            rootPanel.ALWB(fieldsPanel);
            using (fieldsPanel.VOFf(true))
            {
                // Existing fields are enumerated through lVD1 while being removed. Their
                // lost-focus and value-changed handlers are detached first.
                foreach (krQA.UrQO field in eVaz.mVap.lVD1<krQA.UrQO>(GetFields()))
                {
                    field.crQs().kOjq(new System.EventHandler(OnFieldLostFocus));
                    field.jrQE(new System.EventHandler(OnFieldValueChanged));
                    fieldsPanel.ALWB(field);
                }
                tA9I.jA9V view = currentView;
                System.Collections.Generic.IEnumerable<aAHd.DAHt> properties;
                if (view != null)
                {
                    properties = view.fA99();
                }
                else
                {
                    properties = GetFieldSet().hA9p();
                }
                // One field per property, with the control type chosen from the data type the
                // field set gives for that name.
                foreach (aAHd.DAHt property in properties)
                {
                    string name = property.Name;
                    AddField(name, GetFieldSet().IA97(name));
                }
                // Static fields are added only when the annotation's OIlb() is true, one for the
                // Text flag and one for the Ix flag in StaticFields.
                if (srsH() != null && srsH().OIlb())
                {
                    if (global::Quaratia.Platform.PlatformEnumExtensions.Text(srsH().StaticFields))
                    {
                        AddField(OrQk.hrQa.wrQ6, Quaratia.Platform.DocumentDataType.Static);
                    }
                    if (global::Quaratia.Platform.PlatformEnumExtensions.Ix(srsH().StaticFields))
                    {
                        AddField(OrQk.hrQa.JrQP, Quaratia.Platform.DocumentDataType.Static);
                    }
                }
                LoadValues();
                // Value-change handlers are attached only after LoadValues, so the values written
                // by the load are set before any handler is attached.
                foreach (krQA.UrQO field in GetFields())
                {
                    field.TrQG(new System.EventHandler(OnFieldValueChanged));
                }
            }
            rootPanel.jOFu(index, fieldsPanel, true);
        }

        /// <summary>
        /// Any data type other than Text, Number, SelectList or Static throws
        /// ArgumentOutOfRangeException. A select field gets its choices from the field set's lA9D
        /// for the same name.
        /// </summary>
        private void AddField(string name, Quaratia.Platform.DocumentDataType dataType)
        {
            krQA.UrQO field;
            switch (dataType)
            {
                case Quaratia.Platform.DocumentDataType.Text:
                    field = new krQe.HrQn(name);
                    break;
                case Quaratia.Platform.DocumentDataType.Number:
                    field = new krQW.prQ0(name);
                    break;
                case Quaratia.Platform.DocumentDataType.SelectList:
                    drQZ.vrQX selectField = new drQZ.vrQX(name);
                    selectField.mrQS(GetFieldSet().lA9D(name));
                    field = selectField;
                    break;
                case Quaratia.Platform.DocumentDataType.Static:
                    // The second argument is true only for the wrQ6 name. GetTextStaticField and
                    // GetStatusStaticField separate the two static fields through SrQ7().
                    field = new OrQk.hrQa(name, name == OrQk.hrQa.wrQ6);
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            field.ReadOnly = ReadOnly;
            field.cLen().JOjU(new System.EventHandler(OnFieldGotFocus));
            field.cLen().OOjM(new System.EventHandler(OnFieldLostFocus));
            field.cLen().yOjF(new System.EventHandler<S18i.p18b>(OnFieldKeyDown));
            BAW8.BoundingBox margin;
            // The margin's second component is 6 when fieldsPanel.SOFl() is nonzero, 3 for a
            // diagram-object annotation when it is zero, and 0 otherwise.
            if (fieldsPanel.SOFl() != 0)
            {
                margin = new BAW8.BoundingBox(0, 6, 0, 0);
            }
            else if (IsDiagramObject())
            {
                margin = new BAW8.BoundingBox(0, 3, 0, 0);
            }
            else
            {
                margin = new BAW8.BoundingBox(0, 0, 0, 0);
            }
            field.KO99(margin);
            fieldsPanel.vOFS(field, true);
        }

        /// <summary>
        /// Detaches owner-widget and annotation handlers before the base dispose.
        /// </summary>
        public override void Dispose()
        {
            UnsubscribeOwner();
            UnsubscribeAnnotation();
            base.Dispose();
        }

        /// <summary>
        /// Null when there is no annotation or its OwnerId is Guid.Empty. Otherwise it is built
        /// from FORD() and OwnerId, with both lists null.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private iygO.AygU GetOwnerReference()
        {
            if (srsH() == null || srsH().OwnerId == System.Guid.Empty)
            {
                return null;
            }
            return new iygO.AygU(srsH().FORD(), (System.Collections.Generic.List<System.Guid>)null, (System.Collections.Generic.List<System.Guid>)null, srsH().OwnerId);
        }

        private void Rebuild()
        {
            ResetView();
        }

        [System.Runtime.CompilerServices.SpecialName]
        private TycJ.pyc8 GetLinkedStatus()
        {
            return linkedStatus;
        }

        /// <summary>
        /// Moves the OnLinkedStatusChanged subscription from the old status object to the new one.
        /// Null is accepted on either side.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private void SetLinkedStatus(TycJ.pyc8 status)
        {
            if (GetLinkedStatus() != null)
            {
                GetLinkedStatus().syHI(new System.EventHandler(OnLinkedStatusChanged));
            }
            linkedStatus = status;
            if (GetLinkedStatus() != null)
            {
                GetLinkedStatus().GyHV(new System.EventHandler(OnLinkedStatusChanged));
            }
        }

        /// <summary>
        /// Which owner events are attached depends on the StaticFields flags at call time.
        /// UnsubscribeOwner reads the same flags, so they must not change between the two calls;
        /// OnStaticFieldsApplied brackets its change with them for this reason.
        /// </summary>
        private void SubscribeOwner()
        {
            if (GetOwnerWidget() == null)
            {
                return;
            }
            if (global::Quaratia.Platform.PlatformEnumExtensions.Text(srsH().StaticFields))
            {
                GetOwnerWidget().MI2y(new System.EventHandler<V15o.N15m<object>>(OnOwnerTextChanged));
            }
            if (global::Quaratia.Platform.PlatformEnumExtensions.Ix(srsH().StaticFields))
            {
                GetOwnerWidget().AL6q(new System.EventHandler(OnOwnerStatusChanged));
                SetLinkedStatus(GetOwnerWidget().QL6A());
            }
            GetOwnerWidget().LI2Y(new System.EventHandler(OnOwnerWidgetChanged));
        }

        private void OnOwnerWidgetChanged(object sender, System.EventArgs e)
        {
            ownerSelector.KNR0();
        }

        private void UnsubscribeOwner()
        {
            if (GetOwnerWidget() == null)
            {
                return;
            }
            if (global::Quaratia.Platform.PlatformEnumExtensions.Text(srsH().StaticFields))
            {
                GetOwnerWidget().UI21(new System.EventHandler<V15o.N15m<object>>(OnOwnerTextChanged));
            }
            if (global::Quaratia.Platform.PlatformEnumExtensions.Ix(srsH().StaticFields))
            {
                GetOwnerWidget().FL6L(new System.EventHandler(OnOwnerStatusChanged));
                SetLinkedStatus(null);
            }
            GetOwnerWidget().uI23(new System.EventHandler(OnOwnerWidgetChanged));
        }

        /// <summary>
        /// First static field whose SrQ7() is true; GetStatusStaticField takes the first whose
        /// SrQ7() is false.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private OrQk.hrQa GetTextStaticField()
        {
            System.Collections.Generic.IEnumerable<OrQk.hrQa> staticFields = eVaz.mVap.qVk1<OrQk.hrQa>(GetFields());
            return eVaz.mVap.vV7G<OrQk.hrQa>(staticFields, field => field.SrQ7());
        }

        [System.Runtime.CompilerServices.SpecialName]
        private OrQk.hrQa GetStatusStaticField()
        {
            System.Collections.Generic.IEnumerable<OrQk.hrQa> staticFields = eVaz.mVap.qVk1<OrQk.hrQa>(GetFields());
            return eVaz.mVap.vV7G<OrQk.hrQa>(staticFields, field => !field.SrQ7());
        }

        private void OnOwnerTextChanged(object sender, System.EventArgs e)
        {
            // Writes the owner's text into the text static field, or "" when the owner has no
            // attributed string. Ignored when the Text flag is off.
            eI6b.FI6j owner = (eI6b.FI6j)sender;
            if (!global::Quaratia.Platform.PlatformEnumExtensions.Text(srsH().StaticFields))
            {
                return;
            }
            GetTextStaticField().prQC(owner.AttributedString?.Text ?? "");
        }

        /// <summary>
        /// The owner may now expose a different status object, so the subscription is rebound
        /// before the field is refreshed.
        /// </summary>
        private void OnOwnerStatusChanged(object sender, System.EventArgs e)
        {
            SetLinkedStatus(GetOwnerWidget().QL6A());
            UpdateStatusField();
        }

        private void OnLinkedStatusChanged(object sender, System.EventArgs e)
        {
            UpdateStatusField();
        }

        /// <summary>
        /// Copies JyV3() of the linked status into the status static field while the Ix flag is
        /// set.
        /// </summary>
        private void UpdateStatusField()
        {
            if (global::Quaratia.Platform.PlatformEnumExtensions.Ix(srsH().StaticFields))
            {
                GetStatusStaticField().prQC(GetLinkedStatus().JyV3());
            }
        }

        /// <summary>
        /// Footnote-changed listeners are held through a weak event and raised by CommitFootnote
        /// with the box text.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void prsP(System.EventHandler<j1J6.r1JR> handler)
        {
            footnoteChangedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void zrs5(System.EventHandler<j1J6.r1JR> handler)
        {
            footnoteChangedHandlers.Remove(handler);
        }

        private void RaiseFootnoteChanged(j1J6.r1JR e)
        {
            footnoteChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Raised by PrFe when the committed value equals the stored one.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void qrs8(System.EventHandler handler)
        {
            valueUnchangedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void orsJ(System.EventHandler handler)
        {
            valueUnchangedHandlers.Remove(handler);
        }

        private void RaiseValueUnchanged(System.EventArgs e)
        {
            valueUnchangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Raised after PrFe, OnOwnerSelected or OnStaticFieldsApplied record an edit to history.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void krsp(System.EventHandler handler)
        {
            valueChangedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void jrsz(System.EventHandler handler)
        {
            valueChangedHandlers.Remove(handler);
        }

        private void RaiseValueChanged(System.EventArgs e)
        {
            valueChangedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Raised twice around the insertion in PrFe and once in OnStaticFieldsApplied.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void jr9r(System.EventHandler handler)
        {
            layoutChangingHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void Or9g(System.EventHandler handler)
        {
            layoutChangingHandlers.Remove(handler);
        }

        private void RaiseLayoutChanging(System.EventArgs e)
        {
            layoutChangingHandlers.Raise(this, e);
        }

        /// <summary>
        /// Raised after an annotation has been inserted into the diagram collection and its edit
        /// recorded.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public void er9c(System.EventHandler handler)
        {
            annotationAttachedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void br9V(System.EventHandler handler)
        {
            annotationAttachedHandlers.Remove(handler);
        }

        private void RaiseAnnotationAttached(System.EventArgs e)
        {
            annotationAttachedHandlers.Raise(this, e);
        }

        /// <summary>
        /// Static fields read from the owner widget, so one must be set whenever static fields
        /// exist: the SrQ7() field gets the attributed text, the other gets QL6A().JyV3(). Other
        /// fields get AIlN(name) from the annotation, or null when no annotation is set.
        /// </summary>
        private void LoadValues()
        {
            mIKp.QIK2 current = srsH();
            foreach (krQA.UrQO field in GetFields())
            {
                OrQk.hrQa staticField = field as OrQk.hrQa;
                if (staticField != null)
                {
                    eI6b.FI6j owner = GetOwnerWidget();
                    string text;
                    if (staticField.SrQ7())
                    {
                        text = owner.AttributedString?.Text ?? "";
                    }
                    else
                    {
                        text = owner.QL6A().JyV3();
                    }
                    staticField.prQC(text);
                }
                else
                {
                    field.Value = current?.AIlN(field.Name);
                }
            }
        }

        /// <summary>
        /// Re-resolves the owner and rebuilds. Outside direct-edit mode it also calls
        /// Client.Editor.KcA9().
        /// </summary>
        private void OnAnnotationOwnerChanged(object sender, System.EventArgs e)
        {
            RefreshOwner();
            if (!directEdit)
            {
                Client.Editor.KcA9();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        private eI6b.FI6j GetOwnerWidget()
        {
            return ownerWidget;
        }

        /// <summary>
        /// Setting the same widget does nothing. Otherwise subscriptions move from the old widget
        /// to the new one, and the overflow button follows the annotation's OIlb(). This needs a
        /// non-null annotation.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        private void SetOwnerWidget(eI6b.FI6j owner)
        {
            if (GetOwnerWidget() == owner)
            {
                return;
            }
            UnsubscribeOwner();
            ownerWidget = owner;
            SubscribeOwner();
            overflowButton.Visible = srsH().OIlb();
        }

        /// <summary>
        /// Writes OwnerId straight onto the annotation, Guid.Empty for a null owner, without a
        /// history edit, then refreshes. An annotation must be set.
        /// </summary>
        public void Grsg(eI6b.FI6j owner)
        {
            mIKp.QIK2 current = srsH();
            System.Guid ownerId;
            if (owner == null)
            {
                ownerId = System.Guid.Empty;
            }
            else
            {
                ownerId = owner.bORZ();
            }
            current.OwnerId = ownerId;
            RefreshOwner();
        }

        /// <summary>
        /// Resolves the owner reference against Diagram, giving a null widget when there is no
        /// reference. It then rebuilds the fields and passes the selector a freshly built
        /// reference.
        /// </summary>
        private void RefreshOwner()
        {
            iygO.AygU reference = GetOwnerReference();
            SetOwnerWidget(reference?.fygi(Diagram));
            Rebuild();
            ownerSelector.mNRe(GetOwnerReference());
        }

        /// <summary>
        /// In direct-edit mode the selection is applied at once. Otherwise an FIK3 edit with the
        /// annotation, diagram and selected owner, null when nothing is selected, is recorded and
        /// the value-changed event is raised.
        /// </summary>
        private void OnOwnerSelected(object sender, System.EventArgs e)
        {
            if (directEdit)
            {
                eI6b.FI6j owner;
                if (ownerSelector.hN6r() != null)
                {
                    owner = ownerSelector.hN6r().fygi(Diagram);
                }
                else
                {
                    owner = null;
                }
                Grsg(owner);
                return;
            }
            oVno.pVnh history = Client.OLnh();
            mIKp.QIK2 current = srsH();
            SIDp.xID2 currentDiagram = Diagram;
            iygO.AygU selected = ownerSelector.hN6r();
            eI6b.FI6j selectedOwner = selected?.fygi(Diagram);
            history.cLe7(new YIKG.FIK3(current, currentDiagram, selectedOwner), false);
            RaiseValueChanged(System.EventArgs.Empty);
        }

        /// <summary>
        /// sender is the popup. Each time it becomes visible, the selector is given Diagram through
        /// XNRu and then the current owner reference through mNRe.
        /// </summary>
        private void OnOwnerSelectorVisibleChanged(object sender, System.EventArgs e)
        {
            if (((JU8a.Popup)sender).Visible)
            {
                ownerSelector.XNRu(null, Diagram);
                ownerSelector.mNRe(GetOwnerReference());
            }
        }

        /// <summary>
        /// The editor is created from the StaticFields value at the first click only, while CRa()
        /// runs on it every click. The popup is placed at the button's height below its origin.
        /// </summary>
        private void OnOverflowClick(object sender, b14t.c14w e)
        {
            if (staticFieldsPopup == null)
            {
                staticFieldsEditor = new PRl.lRK(srsH().StaticFields);
                staticFieldsEditor.hRW(new System.EventHandler(OnStaticFieldsApplied));
                JU8a.Popup popup = new JU8a.Popup(true);
                popup.Host = overflowButton;
                popup.Content = staticFieldsEditor;
                staticFieldsPopup = popup;
            }
            staticFieldsEditor.CRa();
            staticFieldsPopup.Position = new global::Quaratia.Geometry.Vector2D(0, overflowButton.Height);
            overflowButton.Host.BeginDrag(staticFieldsPopup);
        }

        /// <summary>
        /// Owner events are detached under the old flags and reattached under the new ones at the
        /// end. The insertion branch mirrors PrFe: the F1Gr edit is created first, StaticFields is
        /// assigned directly, the fields are rebuilt and then the annotation is inserted. The other
        /// branch records an EIKh edit carrying the new flags and the owner widget.
        /// </summary>
        private void OnStaticFieldsApplied(object sender, System.EventArgs e)
        {
            staticFieldsPopup.Hide();
            UnsubscribeOwner();
            if (srsH().XIlT() && !Diagram.tLCX().OIlP(srsH()))
            {
                RaiseFieldValueChanged(System.EventArgs.Empty);
                C1Gg.F1Gr edit = C1Gg.F1Gr.O1G1(Diagram);
                srsH().StaticFields = staticFieldsEditor.ORk();
                Rebuild();
                RaiseLayoutChanging(System.EventArgs.Empty);
                KIK0.AnnotationCollection insertion = new KIK0.AnnotationCollection(new mIKp.QIK2[]
                {
                    srsH()
                });
                insertion.Root = dIK9.pIKs.EIKH(Diagram.tLCX(), Indent, null);
                Diagram.tLCX().yIl7(insertion, default(System.Guid?));
                Client.OLnh().cLe7(edit, false);
                RaiseAnnotationAttached(System.EventArgs.Empty);
            }
            else
            {
                MIKo.EIKh edit = new MIKo.EIKh(srsH(), staticFieldsEditor.ORk(), GetOwnerWidget());
                Client.OLnh().cLe7(edit, false);
                Rebuild();
                RaiseValueChanged(System.EventArgs.Empty);
            }
            SubscribeOwner();
        }

        private void OnFieldValueChanged(object sender, System.EventArgs e)
        {
            RaiseFieldValueChanged(System.EventArgs.Empty);
        }

        private void RaiseFieldValueChanged(System.EventArgs e)
        {
            fieldValueChangedHandlers.Raise(this, e);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void xr9y(System.EventHandler handler)
        {
            fieldValueChangedHandlers.Add(handler, true);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void kr91(System.EventHandler handler)
        {
            fieldValueChangedHandlers.Remove(handler);
        }

        /// <summary>
        /// Passed as a delegate to the scope object in PrFe; it is the only writer of isUpdating.
        /// </summary>
        private void SetUpdating(bool updating)
        {
            isUpdating = updating;
        }
    }
}
