/*
 * Runs an abstract property panel that ties on-screen editors to style properties of the diagram
 * selection. Each editor is registered against a PName in one of several two-way maps. The
 * constructor fills those maps through the subclass hook cCDC, loads every value from the
 * controller, attaches handlers and then enables controls by capability. User edits go from the
 * handlers into Controller[property] and are finalised by CommitChanges. Controller change events
 * come back through OnPropertiesChanged into UpdateControl. Combos and sliders can also run a live
 * preview: a pending property and value are stored on the instance, and a timer shared by all
 * panels applies them for the panel held in previewOwner.
 */
namespace Jqt
{
    using Quaratia.Constants;
    using Quaratia.DocumentModel.Objects;
    using Quaratia.DocumentModel.Saving;
    using System;
    using System.Collections.Generic;

    public abstract partial class Jqv : VnM.jni
    {
        /// <summary>
        /// Static size shared by all panels.
        /// </summary>
        public static readonly global::Quaratia.SizeD norratra2;
        /// <summary>
        /// Size given to every combo built by UtP7.
        /// </summary>
        public static readonly global::Quaratia.SizeD htkf;
        /// <summary>
        /// Height used for the labels made by UtP7 and for alignment groups set up by xtkO.
        /// </summary>
        public static readonly double etk5;
        /// <summary>
        /// Preview engine created in the constructor for this panel's client. Its Tt4a flag is what
        /// IsPreviewing and EndPreview read, lt4R starts a session over a list of objects, and Ht4x
        /// ends it.
        /// </summary>
        private readonly jqe.zqK stylePreview;
        /// <summary>
        /// Panel whose pending preview the shared timer applies. It is static, so the panel that
        /// scheduled most recently wins. SchedulePreview sets it and CreateChangeScope clears it.
        /// </summary>
        private static Jqv previewOwner;
        /// <summary>
        /// One timer for all panels. SchedulePreview restarts it for every new value, and
        /// EndPreview and CreateChangeScope stop it.
        /// </summary>
        private static readonly LO1.jO5 previewTimer;
        /// <summary>
        /// Property of the pending preview, written by SchedulePreview and read by OnPreviewTimer.
        /// </summary>
        private PName previewProperty;
        /// <summary>
        /// Value of the pending preview. It is cleared once the timer handler has applied it and
        /// when a real change scope starts.
        /// </summary>
        private object previewValue;
        /// <summary>
        /// Passed through to the preview engine. It comes from the combo's uskl flag, and is false
        /// for slider drags.
        /// </summary>
        private bool previewIsTemporary;
        /// <summary>
        /// Lets SchedulePreview open a new preview session when none is running. Set when a combo
        /// opens or a preview ends; cleared when a session starts or a real change begins.
        /// </summary>
        private bool previewReady;
        /// <summary>
        /// Source and sink of every property value shown by the panel. It is fixed after
        /// construction.
        /// </summary>
        private readonly kxTi.KxTy controller;
        /// <summary>
        /// Flags tested with HasFlag to decide which registered controls are enabled.
        /// </summary>
        private Quaratia.Platform.Controls.Capabilities capabilities;
        private readonly hdw.Xdn client;
        /// <summary>
        /// Maps buttons to properties: toggle buttons, popup buttons from ktPt, colour picker
        /// editors, and border or corner visibility controls. UpdateControl looks a property up
        /// here first.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<Eff.wfO, PName> FtkX;
        protected Editors.Positioning.PositionPicker ItkA;
        protected dOs.q0z rtkj;
        protected CHz.iHm btkL;
        protected AHw.nHn ftkz;
        /// <summary>
        /// Maps combos to properties. A property can have at most one combo, because lookups go
        /// back through GetKeyFromValue.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<Qf6.QfZ, PName> kt3w;
        /// <summary>
        /// Maps number boxes to properties, including the line spacing box from ptPV and the slider
        /// box from rtP2.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<R0q.G07, PName> numberBoxes;
        private readonly global::TwoWayCollections.TwoWayDictionary<Htz.utm, PName> checkBoxes;
        /// <summary>
        /// Maps sliders to properties. The slider handlers and UpdateControl read it to find the
        /// property and to push values back.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<hnq.Gn7, PName> sliders;
        /// <summary>
        /// Maps alignment button groups to HORIZONTAL_ALIGNMENT or VERTICAL_ALIGNMENT.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<fnH.qnx<Eff.wfO>, PName> bt3y;
        /// <summary>
        /// Maps command buttons to their command objects. Clicking a button, or choosing it from a
        /// combo, sets the command's Info.Value to true.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<Eff.wfO, jxTc.fxTB> popupButtons;
        /// <summary>
        /// Maps combo items to the values they stand for. The mixed-value placeholder that YtPZ and
        /// StPC put at index 0 is also stored here, mapped to the value passed in by the caller.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<GnV.JnP, object> Nt30;
        /// <summary>
        /// One colour picker per fill property. Creating a second picker for the same property
        /// replaces the first entry.
        /// </summary>
        private readonly Dictionary<PName, Wire.ColorPickerWire> colorPickers;
        /// <summary>
        /// Maps popup controls from StPw to properties. gCDc enables each one through its ebo
        /// control.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<THY.HHF, PName> popupControls;
        private hqn.Iqf statusView;
        /// <summary>
        /// Maps each container to the properties of the registered controls inside it, filled by
        /// ltPE. One container can hold many properties.
        /// </summary>
        private readonly global::Common.Collections.MultiValueDictionary<GnV.JnP, PName> containerProperties;
        /// <summary>
        /// Items currently in the base style combo. RefreshBaseStyles rebuilds this list, and
        /// ApplyBaseStyle rejects any selected item that is not in it.
        /// </summary>
        private List<Vxs9.Exsh<HxxX.lxxp>> baseStyleItems;
        /// <summary>
        /// True while UpdateTypefaceControls pushes model values into the controls. Dtkh,
        /// ApplyBold, ApplyItalic and ApplyFontName check it so that this refresh is not written
        /// back to the controller.
        /// </summary>
        private bool updatingTypeface;
        /// <summary>
        /// While true, CommitChanges skips the controller commit. OnPropertiesChanged guards it
        /// during its refresh.
        /// </summary>
        private bool suppressCommit;
        /// <summary>
        /// Optional font name map: keys are stored names and values are displayed names.
        /// UpdateFontNameCombo translates key to value for display, and ApplyComboValue translates
        /// the typed value back to its key.
        /// </summary>
        protected global::TwoWayCollections.TwoWayDictionary<string, string> at3q;

        /// <summary>
        /// Subclass hook run inside the constructor. It must create and register every control
        /// here, because AttachHandlers and InitializeValues run only once, right after it.
        /// </summary>
        protected abstract void cCDC();

        /// <summary>
        /// When this returns false, AttachHandlers gives combos no preview handlers.
        /// </summary>
        protected abstract bool qCDV();

        /// <summary>
        /// When true, colour changes are also pushed straight to the diagram editor, and colour
        /// picker tab changes reach the text editor.
        /// </summary>
        protected abstract bool HCD7();

        private kxTi.KxTy Controller
        {
            get { return controller; }
        }

        private Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get { return capabilities; }
            set { capabilities = value; }
        }

        protected hdw.Xdn Client
        {
            get { return client; }
        }

        /// <summary>
        /// Fallbacks come from the client: the controller when none is passed, and the capabilities
        /// when none are passed. Only the fallback capabilities keep following the client.
        /// </summary>
        protected Jqv(
            hdw.Xdn client,
            kxTi.KxTy controller = null,
            Quaratia.Platform.Controls.Capabilities? capabilities = null)
            : base(true, 0.0, true, null)
        {
            VxDz.txDm.oWct5B();
            FtkX = new global::TwoWayCollections.TwoWayDictionary<Eff.wfO, PName>();
            kt3w = new global::TwoWayCollections.TwoWayDictionary<Qf6.QfZ, PName>();
            numberBoxes = new global::TwoWayCollections.TwoWayDictionary<R0q.G07, PName>();
            checkBoxes = new global::TwoWayCollections.TwoWayDictionary<Htz.utm, PName>();
            sliders = new global::TwoWayCollections.TwoWayDictionary<hnq.Gn7, PName>();
            bt3y = new global::TwoWayCollections.TwoWayDictionary<fnH.qnx<Eff.wfO>, PName>();
            popupButtons = new global::TwoWayCollections.TwoWayDictionary<Eff.wfO, jxTc.fxTB>();
            Nt30 = new global::TwoWayCollections.TwoWayDictionary<GnV.JnP, object>();
            colorPickers = new Dictionary<PName, Wire.ColorPickerWire>();
            popupControls = new global::TwoWayCollections.TwoWayDictionary<THY.HHF, PName>();
            containerProperties = new global::Common.Collections.MultiValueDictionary<GnV.JnP, PName>();
            baseStyleItems = new List<Vxs9.Exsh<HxxX.lxxp>>();
            this.client = client;
            // A controller passed in wins. Otherwise the client's controller is used.
            kxTi.KxTy panelController = controller;
            if (controller == null)
            {
                panelController = Client.Controller;
            }
            this.controller = panelController;
            // Explicit capabilities stay fixed. Only the client-supplied ones are re-read, by
            // OnCapabilitiesChanged.
            if (!capabilities.HasValue)
            {
                Capabilities = Client.Capabilities;
                Client.UCvk(OnCapabilitiesChanged);
            }
            else
            {
                Capabilities = capabilities.Value;
            }
            // These subscriptions feed sync state, blur on refresh, document swaps and end of
            // editing into the panel.
            Client.DCA6().SyncOuterObject.Info.uW9Q(OnSyncChanged);
            Client.dCAI(OnClientRefresh);
            Client.PCAU().X09V(OnDocumentChanged);
            Client.YCvy(OnEditingEnded);
            // Lays out children vertically with zero spacing.
            Vertical = true;
            Qs8T(false);
            zsCZ(0.0);
            // The preview engine is created before the subclass builds its controls and before the
            // handlers that use it are attached.
            stylePreview = new jqe.zqK(false, Client);
            // The subclass fills the control maps here. The three calls below walk those maps.
            cCDC();
            // Values are loaded before handlers are attached, so filling the controls does not
            // reach the panel's change handlers.
            InitializeValues();
            AttachHandlers(true);
            // Enabling depends on the maps being filled and on the capabilities read above.
            gCDc();
        }

        /// <summary>
        /// Pulls every value the panel can show from the controller. For a property without a
        /// registered control, UpdateControl finds nothing and does nothing.
        /// </summary>
        private void InitializeValues()
        {
            UpdateControl(PName.HORIZONTAL_ALIGNMENT);
            UpdateControl(PName.VERTICAL_ALIGNMENT);
            // The base style combo and the font name combo have their own refresh paths, and they
            // bypass the generic UpdateControl dispatch.
            UpdateBaseStyleCombo();
            UpdateFontNameCombo();
            // Runs after the font name refresh, which has already rebuilt the typeface combo items
            // through UpdateTypefaceCombo.
            UpdateTypefaceControls();
            UpdateControl(PName.FONT_SIZE);
            UpdateControl(PName.LINE_SPACING);
            UpdateControl(PName.TEXT_BASELINE);
            UpdateControl(PName.LETTER_CASE);
            UpdateControl(PName.PADDING_LEFT);
            UpdateControl(PName.PADDING_TOP);
            UpdateControl(PName.PADDING_RIGHT);
            UpdateControl(PName.PADDING_BOTTOM);
            UpdateControl(PName.VISIBLE);
            UpdateControl(PName.OPACITY);
            UpdateControl(PName.CORNER_RADIUS);
            UpdateControl(PName.BORDER_WIDTH);
            UpdateControl(PName.BUTTON_SIZE);
            UpdateControl(PName.FILL);
            UpdateControl(PName.FORE_GROUND_FILL);
            UpdateControl(PName.BORDER_FILL);
            UpdateControl(PName.IMAGE_REPEAT);
        }

        /// <summary>
        /// Attaches one handler set per control map. With withPreview false, combos get only their
        /// commit handlers.
        /// </summary>
        private void AttachHandlers(bool withPreview)
        {
            foreach (Eff.wfO button in FtkX.Keys)
            {
                // Every registered button reports changes to OnToggleButtonChanged, which decides
                // per property what to write.
                button.fsEn(OnToggleButtonChanged);
            }
            foreach (fnH.qnx<Eff.wfO> group in bt3y.Keys)
            {
                group.Dsla(OnAlignmentChanged);
            }
            // The image position picker is optional and only exists when a subclass assigns ItkA.
            if (ItkA != null)
            {
                ItkA.SelectionChanged += OnImageAlignmentChanged;
            }
            foreach (Htz.utm checkBox in checkBoxes.Keys)
            {
                checkBox.Av6m(OnCheckBoxChanged);
            }
            // Controller events drive the reverse path: property changes refresh controls, and
            // selection changes refresh the status view and tooltip.
            Controller.EWDU(OnPropertiesChanged);
            Controller.eWDr(OnSelectionChanged);
            Controller.gWDA(new EventHandler<uv8.Tvu<PName>>(OnSelectionChanged));
            // Each command button starts in the command's enabled state and follows later changes
            // through OnPopupEnabledChanged.
            foreach (KeyValuePair<Eff.wfO, jxTc.fxTB> pair in popupButtons)
            {
                pair.Key.SetActive(pair.Value.gWdE());
                pair.Value.oWdD(OnPopupEnabledChanged);
            }
            // Every combo commits on focus loss, item selection and key down, whether or not it
            // previews.
            foreach (Qf6.QfZ combo in kt3w.Keys)
            {
                combo.LostFocus += OnComboTextCommitted;
                combo.Bs1I(OnComboItemSelected);
                combo.js1C(OnComboKeyDown);
                // Preview handlers are attached only when asked for and when the subclass allows
                // them through qCDV.
                if (withPreview)
                {
                    if (!qCDV())
                    {
                        continue;
                    }
                    // A combo for which Gs3u returns true becomes preview-ready when it is opened.
                    // Any other combo starts a preview session as soon as it gains focus.
                    if (combo.Gs3u())
                    {
                        combo.ws17(OnComboOpened);
                    }
                    else
                    {
                        combo.GotFocus += OnComboPreviewStart;
                    }
                    combo.Os13(OnComboItemHovered);
                    combo.Ds1Q(OnComboTextPreview);
                    combo.Os1F(OnComboPreviewClosed);
                }
            }
            // Number box edits are written immediately by OnNumberBoxChanged, without a change
            // scope.
            foreach (R0q.G07 box in numberBoxes.Keys)
            {
                box.pvXv(OnNumberBoxChanged);
            }
            // Sliders start a preview when dragging begins, preview while dragging, and write the
            // value on change.
            foreach (hnq.Gn7 slider in sliders.Keys)
            {
                slider.esZv(OnSliderChanged);
                slider.JsZy(OnSliderDragStarted);
                slider.LsZt(OnSliderDragging);
            }
            // Pickers preview fills and opacity, and are bound to the diagram editor's text tool.
            foreach (Wire.ColorPickerWire picker in colorPickers.Values)
            {
                picker.FillPreviewChanged += OnColorChanged;
                picker.OpacityPreviewChanged += OnColorPickerTabChanged;
                picker.AttachEditor(GetTextEditor());
            }
        }

        /// <summary>
        /// The text editing tool of the diagram editor. Colour pickers are attached to it, and
        /// editing end exits it.
        /// </summary>
        private gMX.BMp GetTextEditor()
        {
            return DiagramEditor.xMjy().SixthTool;
        }

        private void OnEditorChanged(object sender, EventArgs e)
        {
            EndPreview();
        }

        /// <summary>
        /// Does nothing unless a session is running. Setting previewReady afterwards lets the next
        /// hover or drag restart a preview without refocusing the combo.
        /// </summary>
        private void EndPreview()
        {
            if (stylePreview.Tt4a)
            {
                previewTimer.Stop();
                stylePreview.Ht4x();
                previewReady = true;
            }
        }

        /// <summary>
        /// Leaves text editing and cancels any colour picker whose popup is currently open (gsxS
        /// non-null).
        /// </summary>
        private void OnEditingEnded(object sender, EventArgs e)
        {
            GetTextEditor().Exit(DiagramEditor);
            foreach (Wire.ColorPickerWire picker in colorPickers.Values)
            {
                // Only pickers with a live popup are cancelled.
                if (picker.Popup.gsxS() != null)
                {
                    picker.Cancel();
                }
            }
        }

        /// <summary>
        /// The whole panel is enabled or disabled from the client's NCQo state.
        /// </summary>
        private void OnSyncChanged(object sender, EventArgs e)
        {
            SetActive(Client.NCQo());
        }

        /// <summary>
        /// Any client refresh removes keyboard focus from the panel.
        /// </summary>
        private void OnClientRefresh(object sender, L2v.n22 e)
        {
            Blur();
        }

        private void OnStyleSheetChanged(object sender, EventArgs e)
        {
            RefreshBaseStyles();
        }

        /// <summary>
        /// Runs when the document changes. It rebinds the panel to the new style sheet and editor,
        /// then reloads the base style list.
        /// </summary>
        private void OnDocumentChanged(object sender, S2p.ValueEventArgs<DocumentChangeAction> e)
        {
            // Removing before adding keeps each editor handler registered once, however many
            // document changes occur.
            DiagramEditor.RemoveHandlerThree(OnEditorChanged);
            DiagramEditor.RemoveHandlerFour(OnEditorChanged);
            // Base style items are rebuilt whenever a style in the new sheet changes.
            StyleSheet.StyleChanged += OnStyleSheetChanged;
            RefreshBaseStyles();
            DiagramEditor.AddHandlerThree(OnEditorChanged);
            DiagramEditor.AddHandlerFour(OnEditorChanged);
        }

        /// <summary>
        /// Reached only when no explicit capabilities were passed to the constructor. It re-reads
        /// the flags, re-enables controls and refreshes the status view.
        /// </summary>
        private void OnCapabilitiesChanged(object sender, EventArgs e)
        {
            Capabilities = Client.Capabilities;
            gCDc();
            UpdateStatusView();
        }

        /// <summary>
        /// Reports the new size to the host, if any, before the base handling runs.
        /// </summary>
        protected override void BC23(EventArgs e)
        {
            if (Host != null)
            {
                Host.Ms2R(Size);
            }
            base.BC23(e);
        }

        /// <summary>
        /// Builds a border or corner visibility control and registers it in FtkX. It is loaded from
        /// the controller's style entry for its own property, and its edits go to
        /// OnPopupValueChanged.
        /// </summary>
        public EHB.MHo Rtgz(PName key, string tooltip = "")
        {
            EHB.MHo control = null;
            if (key == PName.BORDER_VISIBILITY)
            {
                control = new AH9.FHE(key);
            }
            else if (key == PName.CORNER_VISIBILITY)
            {
                control = new bHv.oH2(key);
            }
            // Registered in FtkX, so UpdateControl refreshes it through pCMd and gCDc enables it
            // by capability.
            FtkX[control] = key;
            control.pCMd(Controller.Style[control.dCMG()]);
            control.pCME(OnPopupValueChanged);
            return control;
        }

        /// <summary>
        /// Builds the shadow popup control used for OUTER_SHADOW, INNER_SHADOW or TEXT_SHADOW. opti
        /// and optButton are passed to it unchanged.
        /// </summary>
        protected THY.HHF StPw(PName property, bool opti = true, Eff.wfO optButton = null)
        {
            THY.HHF control = null;
            // TEXT_SHADOW is handled here but not by IsShadowProperty, so ktPt does not give it a
            // shadow button.
            if (IsShadowProperty(property) || property == PName.TEXT_SHADOW)
            {
                control = new cH0.yHt(property, opti, optButton);
            }
            // Registered in popupControls, so UpdateControl reloads it and gCDc enables its ebo
            // part.
            popupControls[control] = property;
            control.pCMd(Controller.Style[control.dCMG()]);
            control.pCME(OnPopupValueChanged);
            return control;
        }

        /// <summary>
        /// Builds a button whose popup edits LINE_ENDS, a shadow or IMAGE_FILTER. The popup is
        /// reloaded from the controller whenever it opens, and its edits go to OnPopupValueChanged.
        /// </summary>
        protected Eff.wfO ktPt(ox7b.IImage image, PName property, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string label = "", string tooltip = "", bool optVisibility = true)
        {
            THY.HHF popup = null;
            if (property == PName.LINE_ENDS)
            {
                popup = new JHh.XHc(property);
            }
            else if (IsShadowProperty(property))
            {
                popup = new cH0.yHt(property, false, null);
            }
            else if (property == PName.IMAGE_FILTER)
            {
                popup = new AHf.THO(property);
            }
            // The button type follows the property: for LINE_ENDS, a text button when no image is
            // given and an image button otherwise; a shadow button for shadows; an image button
            // for anything else.
            Eff.wfO button;
            if (property == PName.LINE_ENDS)
            {
                // The text button for LINE_ENDS is always built in the Panel context, whatever
                // context the caller passed.
                if (image == null)
                {
                    button = new xHV.oHP(tooltip, popup, controlSize, Quaratia.Platform.ControlContext.Panel, label);
                }
                else
                {
                    button = new aHl.GHr(image, popup, controlSize, context, label, false, true);
                }
            }
            else if (IsShadowProperty(property))
            {
                button = new uHN.WH3(image, popup, controlSize, context, label, false);
            }
            else
            {
                button = new aHl.GHr(image, popup, controlSize, context, label, false, optVisibility);
            }
            // Registered in FtkX. UpdateControl returns early for LINE_ENDS and IMAGE_FILTER, so
            // those popups are refreshed only on opening.
            FtkX[button] = property;
            popup.esak(OnPopupOpening);
            popup.pCME(OnPopupValueChanged);
            return button;
        }

        /// <summary>
        /// True for OUTER_SHADOW and INNER_SHADOW only. TEXT_SHADOW is tested separately where it
        /// matters.
        /// </summary>
        private static bool IsShadowProperty(PName property)
        {
            return property == PName.OUTER_SHADOW || property == PName.INNER_SHADOW;
        }

        /// <summary>
        /// Properties whose combo items carry their values through the Nt30 map rather than through
        /// their text. vtkP and OnComboItemSelected rely on this list.
        /// </summary>
        private static bool IsMappedListProperty(PName property)
        {
            return property == PName.BORDER_WIDTH || property == PName.LINE_PATTERN || property == PName.LINE_ENDS;
        }

        private PM6.RMZ DiagramEditor
        {
            get
            {
                return Client.Editor;
            }
        }

        /// <summary>
        /// Selection straight from the diagram editor, before any flattening.
        /// </summary>
        private IEnumerable<YJv.oJ2> GetSelectedObjects()
        {
            return DiagramEditor.GetSelectedObjects();
        }

        /// <summary>
        /// Expands the selection into the objects a change to property touches. Layers are
        /// flattened and only objects with the capability for property are kept.
        /// </summary>
        private IEnumerable<YJv.oJ2> GetAffectedObjects(PName property)
        {
            foreach (YJv.oJ2 obj in LJz.DiagramObjectExtensions.WithCapability(LJz.DiagramObjectExtensions.FlattenLayers(GetSelectedObjects(), false), property))
            {
                // A tree root contributes only its descendants, not itself, because of the
                // continue below.
                if (obj is TreeNodeObject tree && tree.IsTreeRoot)
                {
                    foreach (TreeNodeObject node in tree.Descendants)
                    {
                        yield return node;
                    }
                    continue;
                }
                // A table yields all of its cells and then the table itself. For example, a 2×2
                // table yields five objects.
                if (obj is Table table)
                {
                    foreach (TableCell cell in table.AllTableCells)
                    {
                        yield return cell;
                    }
                }
                // A menu yields its child objects and then the menu itself.
                if (obj is MenuObject menu)
                {
                    foreach (YJv.oJ2 child in menu.DiagramObjects)
                    {
                        yield return child;
                    }
                }
                // Every other object, and every table or menu, is yielded as itself.
                yield return obj;
            }
        }

        private bool IsPreviewing()
        {
            return stylePreview.Tt4a;
        }

        /// <summary>
        /// Starts a preview session over the objects that property would change, but only while the
        /// editor's OCUj check passes.
        /// </summary>
        private void BeginPreview(PName property)
        {
            // The lazy sequence is materialised so the engine gets a fixed list and the count can
            // be tested.
            List<YJv.oJ2> objects = Wgh.zgc.ITqD<YJv.oJ2>(GetAffectedObjects(property));
            // Previews are limited to small selections: 24 affected objects start a session, 25 do
            // not.
            if (DiagramEditor.OCUj() && objects.Count < 25)
            {
                stylePreview.lt4R(objects);
                previewTimer.hCG7(stylePreview.rt4g);
            }
        }

        /// <summary>
        /// Call this before a real write. It ends any preview at once, stops the timer and drops
        /// all pending preview state. The disposable it returns re-walks the affected objects on
        /// dispose and calls D0ht on each with an empty array.
        /// </summary>
        private Disposables.DisposableAction CreateChangeScope(PName property)
        {
            // Stopping the timer first means a queued preview cannot land after the real value is
            // written.
            previewTimer.Stop();
            stylePreview.Ht4x();
            previewReady = false;
            previewOwner = null;
            previewValue = null;
            // The affected objects are computed again at dispose time. Used in a using block, this
            // refresh therefore runs after the controller write inside it.
            return new Disposables.DisposableAction(new Lg5.Ogg(() =>
            {
                foreach (YJv.oJ2 obj in GetAffectedObjects(property))
                {
                    obj.D0ht(Array.Empty<gxqi.Qxqy>());
                }
            }), null);
        }

        /// <summary>
        /// Shared timer handler. It applies the pending property and value of whichever panel
        /// scheduled last, using that panel's style sheet, then clears the value so it is applied
        /// once.
        /// </summary>
        private static void OnPreviewTimer(object sender, object e)
        {
            Jqv owner = previewOwner;
            // If the owner's session has already ended, nothing is applied.
            if (!owner.IsPreviewing())
            {
                return;
            }
            // The temporary flag stored by SchedulePreview is passed through unchanged.
            owner.stylePreview.Preview(owner.previewProperty, owner.previewValue, owner.StyleSheet, owner.previewIsTemporary);
            owner.previewValue = null;
        }

        /// <summary>
        /// Opening the drop-down makes the next hovered item able to start a session through
        /// SchedulePreview.
        /// </summary>
        private void OnComboOpened(object sender, tvx.evs e)
        {
            previewReady = true;
        }

        /// <summary>
        /// For combos that preview on focus, the session starts immediately over the objects
        /// affected by the combo's property.
        /// </summary>
        private void OnComboPreviewStart(object sender, EventArgs e)
        {
            BeginPreview(kt3w[(Qf6.QfZ)sender]);
        }

        /// <summary>
        /// When a combo's preview UI closes, a combo whose Gs3u is true, and the typeface combo,
        /// get a full change scope that is disposed at once, which cancels the preview and
        /// refreshes the objects. Other combos just end the session.
        /// </summary>
        private void OnComboPreviewClosed(object sender, EventArgs e)
        {
            Qf6.QfZ combo = (Qf6.QfZ)sender;
            PName property = kt3w[combo];
            // The scope is opened and closed immediately. No value is written inside it.
            if (combo.Gs3u() || property == PName.TYPEFACE)
            {
                CreateChangeScope(property).Dispose();
            }
            else
            {
                EndPreview();
            }
        }

        private void OnComboItemHovered(object sender, EventArgs e)
        {
            PreviewComboValue((Qf6.QfZ)sender);
        }

        private void OnComboTextPreview(object sender, EventArgs e)
        {
            PreviewComboValue((Qf6.QfZ)sender);
        }

        /// <summary>
        /// Turns a combo's hovered or typed value into a preview, or ends the session when the
        /// value cannot be read.
        /// </summary>
        private void PreviewComboValue(Qf6.QfZ combo)
        {
            // Needs either a running session or readiness to start one; otherwise hovering does
            // nothing.
            if (!IsPreviewing() && !previewReady)
            {
                return;
            }
            PName property = kt3w[combo];
            // vtkP reads the value with 72.0 as its last argument. It returns null for unparsable
            // text and for properties it does not handle, such as TEXT_BASELINE.
            object value = vtkP<object>(combo, property, Nt30, 72.0);
            // Only non-null values are scheduled. A null value ends any running session.
            if (value != null)
            {
                SchedulePreview(property, value, combo.uskl());
            }
            else
            {
                EndPreview();
            }
        }

        /// <summary>
        /// Queues a preview value for the shared timer, starting a session first if one is not
        /// running but the panel is ready.
        /// </summary>
        private void SchedulePreview(PName property, object value, bool tempChange)
        {
            // With no session and no readiness the call is dropped, so a drag or hover alone never
            // starts a preview here.
            if (!IsPreviewing())
            {
                if (!previewReady)
                {
                    return;
                }
                // The session is opened for the property stored by the previous schedule, before
                // this call overwrites that field. Clearing readiness stops a second call from
                // opening another session.
                BeginPreview(previewProperty);
                previewReady = false;
            }
            // Each new value stops and restarts the timer, so rapid hovers or drag steps keep only
            // the latest value for the handler to apply.
            previewTimer.Stop();
            previewIsTemporary = tempChange;
            previewProperty = property;
            previewValue = value;
            previewOwner = this;
            // The timer runs only after the owner and the pending fields are set, because its
            // static handler reads them from previewOwner.
            previewTimer.Start();
        }

        /// <summary>
        /// Reloads the popup from the controller's current style entry every time it opens, so it
        /// never shows a stale value.
        /// </summary>
        private void OnPopupOpening(object sender, EventArgs e)
        {
            ((THY.HHF)sender).pCMd(Controller.Style[((THY.HHF)sender).dCMG()]);
        }

        /// <summary>
        /// Writes a popup control's value into the controller's typed style entry for its property.
        /// The value's type is chosen per property, and indeterminate values are ignored.
        /// </summary>
        private void OnPopupValueChanged(object sender, EventArgs e)
        {
            eHJ.OHk control = (eHJ.OHk)sender;
            // A mixed or unset popup value is not written.
            if (control.Indeterminate)
            {
                return;
            }
            // The client scope and the Nv1u scope both wrap the typed write below.
            using (Client.OR8(true, null))
            using (DvI.Yv1.Nv1u())
            {
                // Each branch casts the style entry and the value to the type the property holds.
                // Properties not listed here are not written.
                PName property = control.dCMG();
                if (property == PName.LINE_ENDS)
                {
                    ((yxda.Cxdq<VxT4.pxTL>)Controller.Style[control.dCMG()]).jm3n((VxT4.pxTL)control.Value);
                }
                else if (IsShadowProperty(property) || property == PName.TEXT_SHADOW)
                {
                    ((yxda.Cxdq<Uxqk.uxqN>)Controller.Style[control.dCMG()]).jm3n((Uxqk.uxqN)control.Value);
                }
                else if (property == PName.BORDER_VISIBILITY || property == PName.CORNER_VISIBILITY)
                {
                    ((yxda.Cxdq<Quaratia.Platform.Position>)Controller.Style[control.dCMG()]).jm3n((Quaratia.Platform.Position)control.Value);
                }
                else if (property == PName.IMAGE_FILTER)
                {
                    ((yxda.Cxdq<ColorTransforms.ImageColorTransform>)Controller.Style[control.dCMG()]).jm3n((ColorTransforms.ImageColorTransform)control.Value);
                }
            }
        }

        /// <summary>
        /// Creates a colour picker for a fill property and registers it twice: by property in
        /// colorPickers and by its editor button in FtkX. Opening the picker loads the current
        /// fill, and its Changed event runs OnColorPickerClosed.
        /// </summary>
        protected Eff.wfO htP4(ox7b.IImage image, nxAg.NxAU color, PName property, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string label = "")
        {
            Wire.ColorPickerWire picker = Wire.ColorPickerWire.Create(image, color, property, controlSize, context, label);
            // At most one picker per property; a second call for the same property replaces the
            // first entry.
            colorPickers[property] = picker;
            FtkX[picker.Editor] = property;
            picker.PopupOpening += OnColorPickerOpening;
            picker.Changed += OnColorPickerClosed;
            return picker.Editor;
        }

        /// <summary>
        /// Finishes a colour change: calls the editor's jMnc, commits the controller, then signals
        /// the Yv1 helper with true.
        /// </summary>
        private void OnColorPickerClosed(object sender, EventArgs e)
        {
            DiagramEditor.jMnc();
            CommitChanges();
            DvI.Yv1.ov1C(true);
        }

        /// <summary>
        /// Seeds the picker from the controller's style entry for the picker's FillType before it
        /// shows.
        /// </summary>
        private void OnColorPickerOpening(object sender, EventArgs e)
        {
            Wire.ColorPickerWire picker = (Wire.ColorPickerWire)sender;
            picker.ApplyValue((yxda.Cxdq<GxQJ.NxQk>)Controller.Style[picker.FillType]);
        }

        /// <summary>
        /// Live fill changes from a picker. They reach the editor when HCD7 allows it, and reach
        /// the controller only when determinate.
        /// </summary>
        private void OnColorChanged(object sender, S2p.ValueEventArgs<GxQJ.NxQk> e)
        {
            Wire.ColorPickerWire picker = (Wire.ColorPickerWire)sender;
            // Pushes the colour straight to the diagram editor's selection, independent of the
            // controller write below.
            if (HCD7())
            {
                WtPi(DiagramEditor, e.Value, picker.FillType);
            }
            // An indeterminate fill is not stored in the controller.
            if (!e.Value.Indeterminate)
            {
                using (DvI.Yv1.Nv1u())
                {
                    Controller[picker.FillType] = e.Value;
                }
            }
        }

        /// <summary>
        /// Forwards the picker's tab index to the text tool, only while the editor is in the mode
        /// hygT accepts and HCD7 is true.
        /// </summary>
        private void OnColorPickerTabChanged(object sender, S2p.ValueEventArgs<int> e)
        {
            if (jSk.DiagramModeExtMethods.hygT(DiagramEditor.cMjt()) && HCD7())
            {
                GetTextEditor().uyyn(e.Value);
            }
        }

        /// <summary>
        /// Static helper that applies a value to a diagram editor passed as object. An empty
        /// selection is a no-op. A value of type Dxup triggers jMnc and a JxQc colour goes to vMnN
        /// with the property. Any other value type is ignored.
        /// </summary>
        public static void WtPi(object editor, object value, PName property)
        {
            PM6.RMZ diagramEditor = (PM6.RMZ)editor;
            // With nothing selected there is nothing to colour, so nothing is called.
            if (diagramEditor.Selection.IsEmpty())
            {
                return;
            }
            // This type check comes before the JxQc test and returns early.
            if (value is hxuX.Dxup)
            {
                diagramEditor.jMnc();
                return;
            }
            // The as-cast yields null for other types, which are then skipped.
            LxQh.JxQc color = value as LxQh.JxQc;
            if (color != null)
            {
                diagramEditor.vMnN(color, property);
            }
        }

        /// <summary>
        /// The single place where edits are committed to the controller. It is skipped while
        /// suppressCommit is true, during OnPropertiesChanged's refresh.
        /// </summary>
        private void CommitChanges()
        {
            if (!suppressCommit)
            {
                Controller.wWDP();
            }
        }

        /// <summary>
        /// Null when the client has no current project document.
        /// </summary>
        private nxde.UxdK StyleSheet
        {
            get
            {
                VJc.ProjectDocument data = Client.rCA5();
                return data?.StyleSheet;
            }
        }

        /// <summary>
        /// Style the controller points at (cWD2), looked up in the current sheet. It is null when
        /// there is no sheet.
        /// </summary>
        private HxxX.lxxp GetCurrentStyle()
        {
            nxde.UxdK styleSheet = StyleSheet;
            return styleSheet?.GetStyle(Controller.cWD2(), true);
        }

        /// <summary>
        /// Collects the controller values that differ from the current style. Only the style's
        /// properties passed through SelectProps and the capability filter kmWw are compared.
        /// </summary>
        private List<dxd7.PropertyValue> GetStyleOverrides()
        {
            List<dxd7.PropertyValue> overrides = new List<dxd7.PropertyValue>();
            // For each style property, the controller's current value is read by name and
            // compared.
            foreach (dxd7.PropertyValue styleValue in Xxsz.fxsm.kmWw(StyleSheet.dm1t(GetCurrentStyle()).SelectProps(nxde.UxdK.Ym1E()), Capabilities))
            {
                dxd7.PropertyValue current = Controller.fWDG(styleValue.Name);
                // A value counts as an override only when the Fm3h check passes on it and its
                // value differs from the style's.
                if (Jxxn.nxxf.Fm3h(current) && !current.SameValue(styleValue))
                {
                    overrides.Add(current);
                }
            }
            // Extra rule: if some override matches omWK and amWm finds nothing in the list, the
            // controller's font name is added when determinate; otherwise every omWK match is
            // removed.
            if (Wgh.zgc.PTqx<dxd7.PropertyValue>(Xxsz.fxsm.immX(overrides, Xxsz.fxsm.omWK)) && Xxsz.fxsm.amWm(overrides) == null)
            {
                dxd7.PropertyValue fontName = Controller.fWDG(PName.FONT_NAME);
                if (!fontName.Indeterminate)
                {
                    overrides.Add(fontName);
                }
                else
                {
                    overrides = Wgh.zgc.ITqD<dxd7.PropertyValue>(Xxsz.fxsm.TmmA(overrides, Xxsz.fxsm.omWK));
                }
            }
            return overrides;
        }

        /// <summary>
        /// Sends the current overrides to the editor as a BE7 command, together with the current
        /// style, hMp6 and the full selection. Without any override nothing runs.
        /// </summary>
        protected void ntPk(object a, C20.a2t b)
        {
            List<dxd7.PropertyValue> overrides = GetStyleOverrides();
            // PTqx gates the command on the override list; the list itself comes from
            // GetStyleOverrides.
            if (Wgh.zgc.PTqx<dxd7.PropertyValue>(overrides))
            {
                PM6.RMZ editor = DiagramEditor;
                editor.mMUh(new wEq.BE7(GetCurrentStyle(), overrides, editor.hMp6(), editor.GetSelectedObjects(true)), true);
            }
        }

        protected void mtP3(object a, C20.a2t b)
        {
            HxxX.lxxp currentStyle = GetCurrentStyle();
            // A current style accepted by Lmm6 is handed to Ch5D as it is. Otherwise a new style
            // is created from CreateStyle(null) and applied only if one comes back.
            if (Xxsz.fxsm.Lmm6(currentStyle))
            {
                ILk.xLN.Ch5D(Client, currentStyle);
                return;
            }
            HxxX.lxxp newStyle = ILk.xLN.Ch5D(Client, StyleSheet.CreateStyle(null));
            if (newStyle != null)
            {
                ((iHx.QHs)Client.nCA0()).qkE(newStyle, true);
            }
        }

        /// <summary>
        /// Refreshes the base style combo, then calls Ch5D with no style.
        /// </summary>
        protected void XtP1(object a, C20.a2t b)
        {
            UpdateBaseStyleCombo();
            ILk.xLN.Ch5D(Client, null);
        }

        /// <summary>
        /// A selection change only touches the status view and the visibility button's tooltip;
        /// values arrive through OnPropertiesChanged.
        /// </summary>
        private void OnSelectionChanged(object sender, EventArgs e)
        {
            UpdateStatusView();
            UpdateVisibilityTooltip();
        }

        /// <summary>
        /// Rebuilds the visibility button's tooltip from its pressed state plus a suffix chosen by
        /// selection size.
        /// </summary>
        private void UpdateVisibilityTooltip()
        {
            // One suffix is used for more than one selected object, the other for zero or one.
            string suffix = DiagramEditor.GetEffectiveSelection().Count > 1 ? wxDc.FxDB.bJku(56008) : wxDc.FxDB.bJku(55992);
            Eff.wfO visibilityButton = FtkX.GetKeyFromValue(PName.VISIBLE);
            if (visibilityButton == null)
            {
                return;
            }
            // Pressed and unpressed states use different base texts, each followed by the same
            // suffix.
            visibilityButton.ToolTip = visibilityButton.VsE0()
                ? hVv.VV2.DT1g(wxDc.FxDB.bJku(56040) + suffix)
                : hVv.VV2.DT1g(wxDc.FxDB.bJku(56026) + suffix);
            // When RsoB returns true the tooltip is re-shown, so the new text appears at once.
            if (visibilityButton.RsoB())
            {
                GnV.JnP.Reshow();
            }
        }

        protected hqn.Iqf Gtkd()
        {
            return statusView;
        }

        protected void otk9(hqn.Iqf value)
        {
            statusView = value;
        }

        /// <summary>
        /// Does nothing when no status view has been set through otk9.
        /// </summary>
        private void UpdateStatusView()
        {
            hqn.Iqf view = Gtkd();
            if (view != null)
            {
                // Overrides are passed as a producer, so the view computes them only when it needs
                // them.
                view.Update(GetBaseStyleCombo(), GetCurrentStyle(), Capabilities, new ngR.Producer<List<dxd7.PropertyValue>>(GetStyleOverrides));
            }
        }

        /// <summary>
        /// Records, for one container, the properties of the registered controls found among its
        /// children by RsFE. Children not in any map add nothing.
        /// </summary>
        protected void ltPE(GnV.JnP container)
        {
            // A child can match at most one of the casts below, and each match adds one property
            // to the container's set.
            foreach (GnV.JnP child in fnN.xn3.RsFE(container))
            {
                Eff.wfO button = child as Eff.wfO;
                if (button != null && FtkX.ContainsKey(button))
                {
                    containerProperties.Add(container, FtkX[button]);
                }
                Qf6.QfZ combo = child as Qf6.QfZ;
                if (combo != null)
                {
                    if (kt3w.ContainsKey(combo))
                    {
                        containerProperties.Add(container, kt3w[combo]);
                    }
                }
                Htz.utm checkBox = child as Htz.utm;
                if (checkBox != null && checkBoxes.ContainsKey(checkBox))
                {
                    containerProperties.Add(container, checkBoxes[checkBox]);
                }
                R0q.G07 box = child as R0q.G07;
                if (box != null && numberBoxes.ContainsKey(box))
                {
                    containerProperties.Add(container, numberBoxes[box]);
                }
            }
        }

        private Qf6.QfZ GetBaseStyleCombo()
        {
            return kt3w.GetKeyFromValue(PName.BASE_STYLE);
        }

        /// <summary>
        /// Rebuilds the base style items from the current sheet, with the default style marked, and
        /// reselects the current one. Panels without a base style combo skip all of it.
        /// </summary>
        private void RefreshBaseStyles()
        {
            // No combo means no items to build and no status view refresh here.
            if (GetBaseStyleCombo() == null)
            {
                return;
            }
            // The list is replaced, not edited, and the same list instance becomes the combo's
            // items.
            baseStyleItems = PropertyPanels.PropertiesEditor.CreateStyleItems<HxxX.lxxp>(StyleSheet.AllStyles, StyleSheet.DefaultStyle, false);
            GetBaseStyleCombo().Items = baseStyleItems;
            // The controller's YWDK runs between loading the items and reselecting.
            Controller.YWDK();
            UpdateBaseStyleCombo();
            UpdateStatusView();
        }

        /// <summary>
        /// Shortcut for YtPZ with Regular size, Panel context and no extra spacing.
        /// </summary>
        protected Qf6.QfZ ztPl(object value, PName property, int selectedIndex, IEnumerable<GnV.JnP> items, string label = null)
        {
            return YtPZ(value, property, selectedIndex, items, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, label, 0.0);
        }

        /// <summary>
        /// Builds a combo for property whose first item is a centred placeholder mapped to value
        /// through Nt30. The combo is registered in kt3w and drops down through OnComboDropDown.
        /// </summary>
        protected Qf6.QfZ YtPZ(object value, PName property, int selectedIndex, IEnumerable<GnV.JnP> items, Quaratia.Platform.ControlSize controlSize, Quaratia.Platform.ControlContext context, string label, double double_0 = 0.0)
        {
            V0H.TextLabel mixedItem = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
            {
                Text = wxDc.FxDB.bJku(32520),
                HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                Font = AppRuntime.AppHost.Assets.BvNx()
            };
            // The placeholder maps to the caller's value, so selecting it is handled like any
            // mapped item.
            Nt30[mixedItem] = value;
            List<GnV.JnP> allItems = Wgh.zgc.ITqD<GnV.JnP>(items);
            // The placeholder is inserted at index 0, so selectedIndex counts it: 0 picks the
            // placeholder and 1 picks the first caller item.
            allItems.Insert(0, mixedItem);
            // Fixed width of 118 for these combos; StPC sizes its combo from the control size
            // instead.
            int width = 118;
            Qf6.QfZ combo = new Qf6.QfZ();
            combo.qs3b(100);
            combo.Bs3q(true);
            combo.Fs3K(false);
            combo.ksk8(controlSize);
            combo.Mskh(context);
            combo.Width = width;
            combo.Items = allItems;
            combo.ys3i(true);
            combo.Ssk5(selectedIndex);
            combo.ToolTip = label;
            combo.VskV(85.0);
            combo.bskz(true);
            combo.Bs1I(OnComboItemSelected);
            combo.Ys1d(OnComboDropDown);
            kt3w[combo] = property;
            return combo;
        }

        /// <summary>
        /// Same as YtPZ but with an icon shown in the combo and its width taken from the asset size
        /// for controlSize.
        /// </summary>
        protected Qf6.QfZ StPC(string image, object value, PName property, int selectedIndex, IEnumerable<GnV.JnP> items, Quaratia.Platform.ControlSize controlSize, Quaratia.Platform.ControlContext context, string label, double double_0 = 0.0)
        {
            Eff.wfO icon = new Eff.wfO();
            icon.Image = uvO.Hv0.rvCz(image);
            icon.esGr(false);
            icon.WsGT(controlSize);
            // The icon image is passed through AdjustIconForTheme.
            icon.KsQe(AdjustIconForTheme);
            V0H.TextLabel mixedItem = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
            {
                Text = wxDc.FxDB.bJku(32520),
                HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center,
                Font = AppRuntime.AppHost.Assets.BvNx()
            };
            Nt30[mixedItem] = value;
            List<GnV.JnP> allItems = Wgh.zgc.ITqD<GnV.JnP>(items);
            allItems.Insert(0, mixedItem);
            Qf6.QfZ combo = new Qf6.QfZ();
            combo.qs3b(100);
            combo.Bs3q(true);
            combo.bs3k(true);
            combo.Fs3K(true);
            combo.ksk8(controlSize);
            combo.Mskh(context);
            // Combo width follows the control size asset rather than a fixed number.
            global::Quaratia.SizeD size = AppRuntime.AppHost.Assets.Fver(controlSize);
            combo.Width = size.Width;
            combo.Items = allItems;
            combo.ys3i(true);
            combo.Ssk5(selectedIndex);
            combo.ToolTip = label;
            combo.VskV(85.0);
            combo.bskz(true);
            combo.rsPg(icon);
            combo.Bs1I(OnComboItemSelected);
            combo.Ys1d(OnComboDropDown);
            kt3w[combo] = property;
            return combo;
        }

        /// <summary>
        /// Icon adjuster for the current theme. When the theme's OvcY check is true the image is
        /// replaced by one built from the theme colour; otherwise it is returned unchanged.
        /// </summary>
        private static yxAb.GxAR AdjustIconForTheme(yxAb.GxAR image)
        {
            if (norratra.HtN.Current.OvcY())
            {
                nxAg.NxAU color = norratra.HtN.avcn().FvEt();
                return color.Pm7S();
            }
            return image;
        }

        /// <summary>
        /// Builds an icon combo item for pairKey. Nt30 is handed over so the item can map back to
        /// its value.
        /// </summary>
        protected Eff.wfO ktPb(object pairKey, ox7b.IImage pairValue)
        {
            return PropertyPanels.PropertiesEditor.CreateIconItem<object>(pairKey, pairValue, Nt30, AdjustIconForTheme);
        }

        /// <summary>
        /// On drop-down, selects the item whose mapped value matches the controller's current value
        /// for the combo's property (LCyV). An unmatched value gives no key to select.
        /// </summary>
        private void OnComboDropDown(object sender, tvx.evs e)
        {
            Qf6.QfZ combo = (Qf6.QfZ)sender;
            // Same lookup as the IMAGE_REPEAT branch of UpdateControl.
            combo.UskO(Nt30.GetKeyFromValue(Controller.fWDG(kt3w[combo]).LCyV()));
        }

        /// <summary>
        /// Adds a label and a combo side by side to container at location. The combo's icon is
        /// copied from the first item, so items must be non-empty and start with a button.
        /// </summary>
        protected Qf6.QfZ UtP7(GnV.JnP container, global::Geometry.Vector2D location, string labelText, double labelWidth, IEnumerable<GnV.JnP> items, string toolTip = null)
        {
            V0H.TextLabel label = new V0H.TextLabel("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Qs8T(false);
            label.Font = AppRuntime.AppHost.Assets.yvN3();
            label.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            label.Text = labelText;
            label.Size = new global::Quaratia.SizeD(labelWidth, etk5);
            label.Location = location;
            Qf6.QfZ combo = new Qf6.QfZ();
            // Uses the theme's tvSP setting through PskH.
            combo.PskH(norratra.HtN.Current.tvSP());
            combo.Bs3q(true);
            combo.ys3i(true);
            combo.bs3k(true);
            combo.Size = htkf;
            // The combo starts right after the label: with location.X 10 and label width 60 it
            // sits at X 70.
            combo.Location = new global::Geometry.Vector2D(location.X + label.Width, location.Y);
            combo.Items = items;
            combo.ToolTip = toolTip;
            combo.Bs1I(OnComboItemSelected);
            Eff.wfO icon = new Eff.wfO();
            // First is taken on items; the cast fails if the first item is not a button.
            icon.Image = ((Eff.wfO)Wgh.zgc.First<GnV.JnP>(items)).Image;
            icon.msGH(false);
            icon.esGr(false);
            combo.rsPg(icon);
            container.AddControl(label, true);
            container.AddControl(combo, true);
            return combo;
        }

        /// <summary>
        /// Command button with a named image. Unlike OtP8 alone, it also runs the command on click.
        /// </summary>
        protected Eff.wfO htPo(jxTc.fxTB popup, string imageName)
        {
            Eff.wfO button = OtP8(popup, uvO.Hv0.rvCz(imageName));
            button.osDP(OnPopupButtonClick);
            return button;
        }

        /// <summary>
        /// An icon button for a command, registered with it: clicks run the command
        /// (OnPopupButtonClick), and the panel makes it follow the command's enabled state; the
        /// tooltip is the command's text.
        /// </summary>
        protected Eff.wfO OtP8(jxTc.fxTB popup, ox7b.IImage image)
        {
            // The button's tooltip is the command's qWdg text.
            Eff.wfO button = ztP9(image, false, false, default(global::Geometry.Vector2D), popup.qWdg());
            popupButtons.Add(button, popup);
            return button;
        }

        /// <summary>
        /// Button registered in FtkX for property, so OnToggleButtonChanged and UpdateControl
        /// handle it. Add throws if the same button is registered twice.
        /// </summary>
        protected Eff.wfO StPd(PName property, ox7b.IImage image, bool optHasWell = false, bool optToggle = false, global::Geometry.Vector2D loc = default(global::Geometry.Vector2D), string tooltip = null)
        {
            Eff.wfO button = ztP9(image, optHasWell, optToggle, loc, tooltip);
            FtkX.Add(button, property);
            return button;
        }

        /// <summary>
        /// An icon button at loc; the well is the button's border, and a toggle button stays
        /// pressed until clicked again.
        /// </summary>
        protected Eff.wfO ztP9(ox7b.IImage image, bool optHasWell = false, bool optToggle = false, global::Geometry.Vector2D loc = default(global::Geometry.Vector2D), string tooltip = null)
        {
            // Zero size here leaves sizing to the button and its layout.
            Eff.wfO button = new Eff.wfO(image, global::Quaratia.SizeD.Zero, false, optHasWell, null);
            button.Toggle = optToggle;
            button.Location = loc;
            button.ToolTip = tooltip;
            return button;
        }

        /// <summary>
        /// Check box registered for property with a fixed caption. OnCheckBoxChanged writes only
        /// for VISIBLE.
        /// </summary>
        protected Htz.utm ytPH(PName property, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Mini)
        {
            Htz.utm check = new Htz.utm(hVv.VV2.DT1g(wxDc.FxDB.bJku(56054)), Quaratia.Platform.ControlSize.Regular, true, false, false, true);
            check.Uv6v(controlSize);
            check.LvYV(true);
            checkBoxes.Add(check, property);
            return check;
        }

        /// <summary>
        /// Number box clamped to minimum and maximum, registered for property so edits go to
        /// OnNumberBoxChanged.
        /// </summary>
        protected R0q.G07 xtPF(long minimum, long maximum, double width, PName property, string tooltip = null, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Regular, bool optVisibility = false, string optLabel = null)
        {
            R0q.G07 box = new R0q.G07(optVisibility, true, optLabel);
            box.nvLH(controlSize);
            box.jvpI(minimum);
            box.gvpC(maximum);
            box.Width = width;
            box.cvjU(true);
            box.Jvje(false);
            box.ToolTip = tooltip;
            numberBoxes[box] = property;
            return box;
        }

        /// <summary>
        /// Line spacing box built on the controller and always registered for LINE_SPACING.
        /// </summary>
        protected yOF.UOJ ptPV(double width, string tooltip = null, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Regular)
        {
            yOF.UOJ box = new yOF.UOJ(Controller);
            box.nvLH(controlSize);
            box.Width = width;
            box.ToolTip = tooltip;
            // Registering under LINE_SPACING routes its edits through the conversion in
            // OnNumberBoxChanged.
            numberBoxes[box] = PName.LINE_SPACING;
            return box;
        }

        /// <summary>
        /// Builds a slider-and-number control and starts it at the default value for property from
        /// the hmB3 table.
        /// </summary>
        protected OAP.SliderNumberBox rtP2(string label, double double_0, double double_1, double double_2, PName property)
        {
            OAP.SliderNumberBox control = new OAP.SliderNumberBox(label, double_0, double_1, double_2, true, 43.0, 1.0, true, 177.0);
            control.Slider.hvp5(true);
            control.NumberBox.qslj(double_2);
            hnq.Gn7 slider = control.NumberBox;
            R0q.G07 box = control.Slider;
            // The starting value comes from the shared default table, not from the controller;
            // UpdateControl overwrites it later.
            double value = (double)XxxR.jxx6.hmB3[property];
            box.avp1(value);
            slider.Value = value;
            // Only the part named Slider, a number box type, is registered, and it goes into
            // numberBoxes.
            numberBoxes[control.Slider] = property;
            return control;
        }

        /// <summary>
        /// Runs the button's command by setting its Info.Value, then commits.
        /// </summary>
        private void OnPopupButtonClick(object sender, C20.a2t e)
        {
            popupButtons[(Eff.wfO)sender].Info.Value = true;
            CommitChanges();
        }

        /// <summary>
        /// Keeps the command button's enabled state equal to the command's gWdE.
        /// </summary>
        private void OnPopupEnabledChanged(object sender, EventArgs e)
        {
            jxTc.fxTB popup = (jxTc.fxTB)sender;
            popupButtons.GetKeyFromValue(popup).SetActive(popup.gWdE());
        }

        /// <summary>
        /// Writes a toggle button's state into the controller by property, then commits in every
        /// case, even when nothing was written.
        /// </summary>
        private void OnToggleButtonChanged(object sender, EventArgs e)
        {
            Eff.wfO button = (Eff.wfO)sender;
            // Bold and italic go through typeface updates guarded by updatingTypeface; bullets map
            // to list styles; other buttons write a plain bool.
            PName property = FtkX[button];
            if (property == PName.BOLD)
            {
                ApplyBold(button);
            }
            else if (property == PName.ITALIC)
            {
                ApplyItalic(button);
            }
            else if (property == PName.BULLETED_LIST)
            {
                global::TextLists.TextListStyle? current = Controller[property] as global::TextLists.TextListStyle?;
                // A mixed bullet button writes nothing.
                if (!button.Indeterminate)
                {
                    if (current.HasValue)
                    {
                        // Turning bullets on keeps an existing indent level but raises 0 to 1.
                        // Level 3 stays 3 and level 0 becomes 1. Turning them off always stores
                        // Unindented.
                        Controller[property] = button.VsE0() ? global::TextLists.TextListStyle.CreateBullet(Math.Max(current.Value.IndentLevel, 1)) : global::TextLists.TextListStyle.Unindented;
                    }
                    else
                    {
                        // When the current value is not a bullet value, for example on a mixed
                        // selection, turning bullets on stores Indented.
                        Controller[property] = button.VsE0() ? global::TextLists.TextListStyle.Indented : global::TextLists.TextListStyle.Unindented;
                    }
                }
            }
            else if (!button.Indeterminate)
            {
                // Other toggles store the pressed state, unless mixed.
                Controller[property] = button.VsE0();
            }
            // Commit happens even when the branch above wrote nothing.
            CommitChanges();
        }

        /// <summary>
        /// The picker's selected cell indices are cast straight to LayoutAlignment values, so
        /// column and row order must follow that enum.
        /// </summary>
        private void OnImageAlignmentChanged(object sender, EventArgs e)
        {
            ValueTuple<int, int> alignment = ItkA.SelectedCell;
            int horizontal = alignment.Item1;
            int vertical = alignment.Item2;
            // UpdateControl does the reverse cast, from alignment back to cell indices.
            Controller.ImageAlignment = new kxTj.XxTC((Quaratia.Platform.LayoutAlignment)horizontal, (Quaratia.Platform.LayoutAlignment)vertical);
            CommitChanges();
        }

        /// <summary>
        /// The index of the pressed button (msIY) is cast to AxStringAlignment, so buttons must be
        /// added in enum order.
        /// </summary>
        private void OnAlignmentChanged(object sender, EventArgs e)
        {
            fnH.qnx<Eff.wfO> group = (fnH.qnx<Eff.wfO>)sender;
            PName property = bt3y[group];
            if (property == PName.HORIZONTAL_ALIGNMENT)
            {
                // UpdateControl presses the button whose index equals this enum's integer value,
                // the reverse of this cast.
                Controller.HorizontalAlignment = (Quaratia.Platform.AxStringAlignment)group.msIY();
            }
            else if (property == PName.VERTICAL_ALIGNMENT)
            {
                Controller.VerticalAlignment = (Quaratia.Platform.AxStringAlignment)group.msIY();
            }
            CommitChanges();
        }

        /// <summary>
        /// Check box edits. Only VISIBLE writes a value, and it is inverted: a checked box stores
        /// false. The commit runs for every box.
        /// </summary>
        private void OnCheckBoxChanged(object sender, EventArgs e)
        {
            Htz.utm checkBox = (Htz.utm)sender;
            PName property = checkBoxes[checkBox];
            if (property == PName.VISIBLE && !checkBox.Indeterminate)
            {
                // Ticked means hidden: Selected true stores VISIBLE false.
                Controller[property] = !checkBox.Selected;
            }
            CommitChanges();
        }

        /// <summary>
        /// Converts a number box edit into a controller value according to the property.
        /// </summary>
        private void OnNumberBoxChanged(object sender, EventArgs e)
        {
            R0q.G07 box = (R0q.G07)sender;
            // Empty text is ignored, so clearing the box writes nothing.
            if (!global::MelsaVan.StringExtensions.IsNotEmpty(box.Text))
            {
                return;
            }
            PName property = numberBoxes[box];
            // Percentage properties are stored as fractions: 50 in the box becomes 0.5.
            if (KNC.iNT.ET73(property))
            {
                Controller[property] = box.Value / 100.0;
                return;
            }
            // Font size is first given to OveO to parse into the style's size entry with the
            // document base DPI.
            if (property == PName.FONT_SIZE)
            {
                // When parsing fails and gs8e is true the edit is left alone; otherwise the box is
                // reset to the stored size.
                if (!norratra.HtN.OveO(Controller.Style.MmJG(), box.Value.ToString(), Client.DocumentBaseDpi))
                {
                    if (box.gs8e())
                    {
                        return;
                    }
                    box.iClH(Controller.Style.MmJG(), Client.DocumentBaseDpi);
                }
                // The controller receives the size held in the style entry, not the raw box
                // number.
                Controller[property] = Controller.Style.MmJG().Value;
                return;
            }
            double value;
            // Line and character spacing are converted with bm5Z against 72.0. Other properties
            // store the box value as is.
            if (property == PName.LINE_SPACING || property == PName.CHARACTER_SPACING)
            {
                value = pxAF.gxAJ.bm5Z(box.Value, 72.0);
            }
            else
            {
                value = box.Value;
            }
            Controller[property] = value;
        }

        /// <summary>
        /// Final slider value, written inside a change scope that ends any drag preview first and
        /// refreshes the objects afterwards.
        /// </summary>
        private void OnSliderChanged(object sender, EventArgs e)
        {
            hnq.Gn7 slider;
            PName property = GetSliderProperty(sender, out slider);
            // Disposal of the scope runs the object refresh after the write.
            using (CreateChangeScope(property))
            {
                Controller[property] = GetSliderValue(property, slider);
            }
        }

        /// <summary>
        /// Percentage properties are divided by 100 (75 becomes 0.75); other properties use the
        /// slider value unchanged.
        /// </summary>
        private double GetSliderValue(PName property, hnq.Gn7 slider)
        {
            if (KNC.iNT.ET73(property))
            {
                return slider.Value / 100.0;
            }
            return slider.Value;
        }

        private PName GetSliderProperty(object sender, out hnq.Gn7 slider)
        {
            slider = (hnq.Gn7)sender;
            return sliders[slider];
        }

        /// <summary>
        /// Starting a drag opens a preview session over the objects the slider's property affects.
        /// </summary>
        private void OnSliderDragStarted(object sender, EventArgs e)
        {
            BeginPreview(GetSliderProperty(sender, out hnq.Gn7 slider));
        }

        /// <summary>
        /// Each drag step queues a non-temporary preview that the shared timer applies.
        /// </summary>
        private void OnSliderDragging(object sender, EventArgs e)
        {
            hnq.Gn7 slider;
            PName property = GetSliderProperty(sender, out slider);
            SchedulePreview(property, GetSliderValue(property, slider), false);
        }

        /// <summary>
        /// Key down on a combo removes its focus, marks the key as handled and commits.
        /// </summary>
        private void OnComboKeyDown(object sender, h2J.VariableEventArgs e)
        {
            ((Qf6.QfZ)sender).Blur();
            // Marks the event as handled.
            e.Value = true;
            CommitChanges();
        }

        /// <summary>
        /// Selection in a combo. Mapped items write their value, base style items apply a style,
        /// and command buttons run their command; then focus leaves the combo and the change is
        /// committed.
        /// </summary>
        private void OnComboItemSelected(object sender, tvx.evs e)
        {
            Qf6.QfZ combo = (Qf6.QfZ)sender;
            GnV.JnP item = e.nvgd();
            PName property = kt3w[combo];
            // Items found in Nt30, including the placeholder at index 0, carry their value
            // directly.
            if (item != null && Nt30.ContainsKey(item))
            {
                object value = Nt30[item];
                // A mapped item is only accepted for list-mapped properties and IMAGE_REPEAT; any
                // other property throws with the property's name in the message.
                if (!IsMappedListProperty(property) && property != PName.IMAGE_REPEAT)
                {
                    throw new Exception(string.Format(wxDc.FxDB.bJku(56070), property));
                }
                using (CreateChangeScope(property))
                {
                    Controller[property] = value;
                }
            }
            else if (KNC.iNT.DTD9(property))
            {
                // The scope is opened for BASE_STYLE, and the selected item is applied straight to
                // the style sheet.
                using (CreateChangeScope(PName.BASE_STYLE))
                {
                    ApplyBaseStyle(combo.isk4(), true);
                }
            }
            else
            {
                // Remaining items are command buttons; a button not registered in popupButtons
                // throws at the lookup.
                Eff.wfO button = item as Eff.wfO;
                if (button != null)
                {
                    popupButtons[button].Info.Value = true;
                }
            }
            // Blur, commit, and then the event is marked with IvgF, in that order.
            combo.Blur();
            CommitChanges();
            e.IvgF(true);
        }

        /// <summary>
        /// Text commits on focus loss. A combo whose Gs3u is true is skipped, though the scope
        /// still ends any preview and refreshes the objects.
        /// </summary>
        private void OnComboTextCommitted(object sender, EventArgs e)
        {
            Qf6.QfZ combo = (Qf6.QfZ)sender;
            using (CreateChangeScope(kt3w[combo]))
            {
                // Gs3u combos take their value from item selection instead.
                if (!combo.Gs3u())
                {
                    ApplyComboValue(combo);
                }
            }
        }

        /// <summary>
        /// Lets the user pick an image and stores it as IMAGE. The rtkj control's Info is disabled
        /// while the chooser is open and re-enabled afterwards.
        /// </summary>
        protected void EtPL(object a, EventArgs b)
        {
            // rtkj.Info may be null; then the disable and enable steps are skipped.
            if (rtkj.Info != null)
            {
                rtkj.Info.zsx4(false);
            }
            // OyKP returns null when no image is chosen, and then the current image is kept.
            BmV.ImageAsset? image = hKg.eKU.OyKP(true);
            if (rtkj.Info != null)
            {
                rtkj.Info.zsx4(true);
            }
            // Only a chosen image is written; no commit follows here.
            if (image.HasValue)
            {
                Controller[PName.IMAGE] = image.Value;
            }
        }

        /// <summary>
        /// Clears the image by writing the empty image asset.
        /// </summary>
        protected void ctPz(object a, EventArgs b)
        {
            Controller[PName.IMAGE] = BmV.ImageAsset.Empty;
        }

        /// <summary>
        /// Applies a combo's typed or selected value according to its property. Properties without
        /// a case are ignored.
        /// </summary>
        private void ApplyComboValue(Qf6.QfZ combo)
        {
            PName property = kt3w[combo];
            switch (property)
            {
                case PName.BASE_STYLE:
                    ApplyBaseStyle(combo.isk4(), false);
                    break;

                case PName.FONT_NAME:
                    {
                        string fontName = combo.Text;
                        // Typed display names are translated back to stored names when at3q knows
                        // them; unknown names pass through unchanged.
                        if (at3q != null && at3q.ContainsValue(fontName))
                        {
                            fontName = at3q.GetKeyFromValue(fontName);
                        }
                        ApplyFontName(fontName);
                        break;
                    }

                case PName.FONT_SIZE:
                    // A size OveO cannot parse resets the combo text to the stored size, so
                    // invalid text does not stay visible.
                    if (!norratra.HtN.OveO(Controller.Style.MmJG(), combo.Text, Client.DocumentBaseDpi))
                    {
                        combo.SskE(norratra.HtN.bvex(Controller.Style.MmJG(), Client.DocumentBaseDpi));
                    }
                    break;

                case PName.TEXT_BASELINE:
                    // Index -1 means no item is selected, and nothing is written. Otherwise the
                    // index is cast to the enum, so item order must follow it.
                    if (combo.sskJ() != -1)
                    {
                        Controller.TextBaseline = (Quaratia.Platform.Baseline)combo.sskJ();
                    }
                    break;

                case PName.LETTER_CASE:
                    if (combo.sskJ() != -1)
                    {
                        Controller.LetterCase = (Quaratia.Platform.LetterCasing)combo.sskJ();
                    }
                    break;

                // The selected item is cast to a typeface and applied through Dtkh.
                case PName.TYPEFACE:
                    Dtkh((HxA3.AxAV)combo.isk4());
                    break;
            }
        }

        /// <summary>
        /// Pushes the render typeface into the typeface combo and the bold and italic buttons.
        /// updatingTypeface is raised for the whole refresh so the buttons' change events write
        /// nothing back.
        /// </summary>
        private void UpdateTypefaceControls()
        {
            // Must be cleared at the end; while it is true, Dtkh and the bold, italic and font
            // name paths ignore user input.
            updatingTypeface = true;
            xxAk.dxAN typeface = Controller.Style.TypefaceForRender;
            Qf6.QfZ typefaceCombo = kt3w.GetKeyFromValue(PName.TYPEFACE);
            if (typefaceCombo != null)
            {
                typefaceCombo.SskE(typeface.Tmfj());
            }
            Eff.wfO boldButton = FtkX.GetKeyFromValue(PName.BOLD);
            if (boldButton != null)
            {
                boldButton.XsQZ(typeface.Bold, typeface.rmfa());
                boldButton.SetActive(Quaratia.Platform.Controls.CapabilitiesHelper.Bold(Capabilities) && typeface.Omfe());
            }
            Eff.wfO italicButton = FtkX.GetKeyFromValue(PName.ITALIC);
            if (italicButton != null)
            {
                italicButton.XsQZ(typeface.Italic, typeface.qm5m);
                italicButton.SetActive(Quaratia.Platform.Controls.CapabilitiesHelper.Italic(Capabilities) && typeface.omfn());
            }
            // Reset after all three controls have been refreshed.
            updatingTypeface = false;
        }

        /// <summary>
        /// Public entry for a typeface choice. Null, or a call during a refresh, does nothing.
        /// </summary>
        public void Dtkh(HxA3.AxAV typeface)
        {
            if (!updatingTypeface && typeface != null)
            {
                Controller.MWDI(typeface.lm28());
            }
        }

        /// <summary>
        /// Writes bold through the controller's typeface path, unless refreshing or mixed.
        /// </summary>
        private void ApplyBold(Eff.wfO button)
        {
            if (!updatingTypeface && !button.Indeterminate)
            {
                Controller.XWDZ(button.VsE0());
            }
        }

        private void ApplyItalic(Eff.wfO button)
        {
            if (!updatingTypeface && !button.Indeterminate)
            {
                Controller.kWDb(button.VsE0());
            }
        }

        /// <summary>
        /// Empty or null names are never sent to the controller.
        /// </summary>
        private void ApplyFontName(string fontName)
        {
            if (!updatingTypeface && !string.IsNullOrEmpty(fontName))
            {
                Controller.TWDE(fontName);
            }
        }

        /// <summary>
        /// Controller change event. It refreshes the controls for each changed property while the
        /// commit guard is held.
        /// </summary>
        private void OnPropertiesChanged(object sender, uv8.Tvu<PName> e)
        {
            // Holds a guard built from SetSuppressCommit and the flag's current value for the
            // whole refresh.
            using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetSuppressCommit), suppressCommit))
            {
                List<PName> changed = Wgh.zgc.ITqD<PName>(e.TvPH());
                if (changed.Contains(PName.FONT_NAME))
                {
                    UpdateFontNameCombo();
                }
                // Any font-related change (name, weight, style, stretch, bold, italic) refreshes
                // the typeface controls once.
                if (Wgh.zgc.TTqV<PName>(changed, new PName[] { PName.FONT_NAME, PName.FONT_WEIGHT, PName.FONT_STYLE, PName.FONT_STRETCH, PName.BOLD, PName.ITALIC }) > 0)
                {
                    UpdateTypefaceControls();
                }
                // The generic refresh runs for every changed property, after the font-specific
                // refreshes.
                foreach (PName property in changed)
                {
                    UpdateControl(property);
                }
            }
        }

        /// <summary>
        /// Shows the current font name in its combo, mapped through at3q, and then rebuilds the
        /// typeface list for that font.
        /// </summary>
        private void UpdateFontNameCombo()
        {
            if (!kt3w.ContainsValue(PName.FONT_NAME))
            {
                return;
            }
            yxda.Cxdq<string> fontName = Controller.Style.imBj();
            // A mixed font name shows as empty text.
            string name = fontName.Indeterminate ? "" : fontName.Value;
            // Stored names found in at3q are shown as their display value.
            if (at3q != null && at3q.ContainsKey(name))
            {
                name = at3q[name];
            }
            kt3w.GetKeyFromValue(PName.FONT_NAME).SskE(name);
            UpdateTypefaceCombo();
        }

        /// <summary>
        /// Loads the typeface combo with the faces of the current font. It is disabled when fonts
        /// are mixed or the FontFamily capability is missing.
        /// </summary>
        private void UpdateTypefaceCombo()
        {
            if (!kt3w.ContainsValue(PName.TYPEFACE))
            {
                return;
            }
            yxda.Cxdq<string> fontName = Controller.Style.imBj();
            Qf6.QfZ typefaceCombo = kt3w.GetKeyFromValue(PName.TYPEFACE);
            // Mixed fonts load the Nm2V list and a single font loads its own faces through qm2o.
            typefaceCombo.Items = fontName.Indeterminate ? HxA3.AxAV.Nm2V() : HxA3.AxAV.qm2o(fontName.Value);
            // The combo stays inactive for mixed fonts even when the capability allows it.
            typefaceCombo.SetActive(Quaratia.Platform.Controls.CapabilitiesHelper.FontFamily(Capabilities) && !fontName.Indeterminate);
        }

        /// <summary>
        /// Applies a base style chosen in the combo. Either the style sheet is updated for the
        /// style, or the controller's BaseStyle is set. The combo is reselected afterwards in every
        /// case.
        /// </summary>
        private void ApplyBaseStyle(GnV.JnP selectedItem, bool updateStyleSheet)
        {
            // Null or unknown items only resync the combo to the stored style.
            if (selectedItem == null || !Wgh.zgc.zT4Q<GnV.JnP>(baseStyleItems, selectedItem))
            {
                UpdateBaseStyleCombo();
                return;
            }
            HxxX.lxxp style = ((Vxs9.Exsh<HxxX.lxxp>)selectedItem).Style;
            // A style for which Vmm5 is true is not applied; the combo resyncs and Ch5D is called
            // with no style.
            if (Xxsz.fxsm.Vmm5(style))
            {
                UpdateBaseStyleCombo();
                ILk.xLN.Ch5D(Client, null);
                return;
            }
            // The item-selection path passes true and updates the sheet; the text commit path
            // passes false and sets the controller.
            if (updateStyleSheet)
            {
                ((iHx.QHs)Client.nCA0()).qkE(style, true);
            }
            else
            {
                Controller.BaseStyle = style;
            }
            UpdateBaseStyleCombo();
        }

        /// <summary>
        /// Reselects the controller's style in the base style combo.
        /// </summary>
        private void UpdateBaseStyleCombo()
        {
            gtkB<HxxX.lxxp>(Controller.cWD2(), GetBaseStyleCombo(), StyleSheet, baseStyleItems);
        }

        /// <summary>
        /// Selects the item for the style localGuid names. Nothing happens without a sheet or a
        /// combo.
        /// </summary>
        public static void gtkB<Vq0>(Guid localGuid, object comp, Quaratia.Types.Repositorydef.StyleReposity<Vq0> styleSheet, IEnumerable<Vxs9.Exsh<Vq0>> styleItems) where Vq0 : XxxR.jxx6
        {
            if (styleSheet == null || comp == null)
            {
                return;
            }
            // When no style is found, the raw guid is used for the item lookup.
            Vq0 style = styleSheet.GetStyle(localGuid, true);
            XxxR.jxx6 styleBase = style;
            Guid styleId;
            // is null checks the reference without any overloaded equality of the style type.
            if (styleBase is null)
            {
                styleId = localGuid;
            }
            else
            {
                styleId = styleBase.Id;
            }
            // imme finds the combo item whose style id matches.
            Vxs9.Exsh<Vq0> item = Xxsz.fxsm.imme<Vq0>(styleItems, styleId);
            if (item == null)
            {
                // With no item, a style that passes lmmY is shown by name with a distinct style
                // name; otherwise the combo text is cleared.
                if (style != null && Xxsz.fxsm.lmmY(style))
                {
                    ((Qf6.QfZ)comp).SskE(style.Name);
                    ((GnV.JnP)comp).SetStyleName(wxDc.FxDB.bJku(56146));
                    return;
                }
                ((Qf6.QfZ)comp).SskE("");
                return;
            }
            ((GnV.JnP)comp).SetStyleName(wxDc.FxDB.bJku(53518));
            ((Qf6.QfZ)comp).UskO(item);
        }

        /// <summary>
        /// Pushes the controller's value for one property into whichever control is registered for
        /// it. Button and combo lookups return early; the other branches may fall through to the
        /// popup, image, alignment and image position updates.
        /// </summary>
        private void UpdateControl(PName property)
        {
            Eff.wfO button = FtkX.GetKeyFromValue(property);
            if (button != null)
            {
                // Fill properties update their colour picker, and only when the picker exists and
                // the value is non-null.
                if (property == PName.FORE_GROUND_FILL || property == PName.FILL || property == PName.BORDER_FILL)
                {
                    GxQJ.NxQk color = (GxQJ.NxQk)Controller[property];
                    // A null colour leaves the picker's fill unchanged.
                    if (colorPickers.ContainsKey(property) && color != null)
                    {
                        colorPickers[property].Fill = (GxQJ.NxQk)Controller[property];
                    }
                    return;
                }
                // These popups reload themselves when opened, so no refresh is needed here.
                if (property == PName.LINE_ENDS || property == PName.TEXT_SHADOW || property == PName.IMAGE_FILTER)
                {
                    return;
                }
                if (IsShadowProperty(property))
                {
                    ((uHN.WH3)button).ebg(Controller.Style[property]);
                    return;
                }
                if (property == PName.BORDER_VISIBILITY || property == PName.CORNER_VISIBILITY)
                {
                    ((EHB.MHo)button).pCMd(Controller.Style[property]);
                    return;
                }
                // The bullet button is pressed when the indent level is above 0 and shown mixed
                // when the value is indeterminate.
                if (property == PName.BULLETED_LIST)
                {
                    yxda.Cxdq<global::TextLists.TextListStyle> bullets = (yxda.Cxdq<global::TextLists.TextListStyle>)Controller.fWDG(property);
                    global::TextLists.TextListStyle bulletValue = bullets.Value;
                    // Level 0 shows unpressed and level 2 shows pressed.
                    button.XsQZ(bulletValue.IndentLevel > 0, bullets.Indeterminate);
                    return;
                }
                // The visibility button also rebuilds its tooltip from its new state, as
                // UpdateVisibilityTooltip does.
                if (property == PName.VISIBLE)
                {
                    string suffix = DiagramEditor.GetEffectiveSelection().Count > 1 ? wxDc.FxDB.bJku(56008) : wxDc.FxDB.bJku(55992);
                    button.GsQl((yxda.Cxdq<bool>)Controller.fWDG(property));
                    button.ToolTip = button.VsE0()
                        ? hVv.VV2.DT1g(wxDc.FxDB.bJku(56040) + suffix)
                        : hVv.VV2.DT1g(wxDc.FxDB.bJku(56026) + suffix);
                    return;
                }
                button.GsQl((yxda.Cxdq<bool>)Controller.fWDG(property));
                return;
            }
            // Combos, where no button is registered for the property.
            Qf6.QfZ combo = kt3w.GetKeyFromValue(property);
            if (combo != null)
            {
                // Base style combos use the style lookup instead of text.
                if (KNC.iNT.DTD9(property))
                {
                    UpdateBaseStyleCombo();
                    return;
                }
                // Gs3u combos are left as they are.
                if (combo.Gs3u())
                {
                    return;
                }
                // Font size text comes from bvex on the style's size with the document DPI.
                if (property == PName.FONT_SIZE)
                {
                    combo.SskE(norratra.HtN.bvex(Controller.Style.MmJG(), Client.DocumentBaseDpi));
                }
                else if (property == PName.IMAGE_REPEAT)
                {
                    combo.UskO(Nt30.GetKeyFromValue(Controller.fWDG(kt3w[combo]).LCyV()));
                }
                else
                {
                    // Other combos show the value's text, or empty text when the value is null.
                    combo.SskE((Controller[property] ?? "").ToString());
                }
                return;
            }
            // Slider values are scaled back for percentage properties; number boxes and check
            // boxes get the raw entry.
            hnq.Gn7 slider = sliders.GetKeyFromValue(property);
            if (slider != null)
            {
                yxda.Cxdq<double> number = (yxda.Cxdq<double>)Controller.fWDG(property);
                double value = number.Value;
                // A fraction of 0.4 shows as 40 on the slider.
                if (KNC.iNT.ET73(number.Name))
                {
                    value = value * 100.0;
                }
                slider.Value = value;
            }
            else
            {
                // Number boxes get the typed entry and the document DPI, so the box formats the
                // value itself.
                R0q.G07 box = numberBoxes.GetKeyFromValue(property);
                if (box != null)
                {
                    box.iClH((yxda.Cxdq<double>)Controller.fWDG(property), Client.DocumentBaseDpi);
                }
                else
                {
                    Htz.utm checkBox = checkBoxes.GetKeyFromValue(property);
                    if (checkBox != null)
                    {
                        checkBox.LvYq((yxda.Cxdq<bool>)Controller.fWDG(property));
                    }
                }
            }
            // Popup controls from StPw are refreshed regardless of the branches above.
            THY.HHF popupControl = popupControls.GetKeyFromValue(property);
            if (popupControl != null)
            {
                popupControl.pCMd(Controller.fWDG(property));
            }
            // The image preview and the btkL control only update when an image value is present
            // and rtkj exists.
            if (property == PName.IMAGE && rtkj != null && Controller[PName.IMAGE] != null)
            {
                rtkj.Qsmn.csmg((BmV.ImageAsset)Controller[PName.IMAGE]);
                if (btkL != null)
                {
                    btkL.N7W(rtkj.Qsmn.tsmi());
                }
            }
            // Alignment groups press the button whose index equals the alignment's integer value.
            fnH.qnx<Eff.wfO> group = bt3y.GetKeyFromValue(property);
            if (group != null && (property == PName.HORIZONTAL_ALIGNMENT || property == PName.VERTICAL_ALIGNMENT))
            {
                // A null alignment is treated as None before the integer cast.
                object alignmentValue = Controller[property] ?? Quaratia.Platform.AxStringAlignment.None;
                int alignment = (int)alignmentValue;
                // Each option in the group is set pressed or unpressed, so exactly the matching
                // index ends up pressed.
                foreach (Eff.wfO option in Wgh.zgc.dTqw<Eff.wfO>(group.rs7e()))
                {
                    option.KsEv(alignment == group.IndexOfControl(option));
                }
            }
            // Only IMAGE_ALIGNMENT reaches the image position picker, and only when one exists.
            if (property != PName.IMAGE_ALIGNMENT || ItkA == null)
            {
                return;
            }
            object imageAlignment = Controller[PName.IMAGE_ALIGNMENT];
            if (imageAlignment != null)
            {
                kxTj.XxTC alignment = (kxTj.XxTC)imageAlignment;
                ItkA.SelectedCell = new ValueTuple<int, int>((int)alignment.Horizontal, (int)alignment.Vertical);
            }
        }

        /// <summary>
        /// Enables every registered control by the capability named for its property. Fill pickers
        /// also get opacity and gradient permissions, and an image-only selection changes the fill
        /// layout.
        /// </summary>
        protected virtual void gCDc()
        {
            foreach (KeyValuePair<Eff.wfO, PName> pair in FtkX)
            {
                Eff.wfO button = pair.Key;
                PName property = pair.Value;
                // Enum.Parse throws when the name is not a member of Capabilities, so every
                // registered button property must map to a valid capability name.
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(property));
                switch (property)
                {
                    // Bold and italic also require the current typeface to support them. continue
                    // skips the generic enabling at the end of the loop.
                    case PName.BOLD:
                        button.SetActive(Quaratia.Platform.Controls.CapabilitiesHelper.Bold(Capabilities) && Controller.Style.Typeface.Omfe());
                        continue;

                    case PName.ITALIC:
                        button.SetActive(Quaratia.Platform.Controls.CapabilitiesHelper.Italic(Capabilities) && Controller.Style.Typeface.omfn());
                        continue;

                    // The foreground fill picker always allows opacity.
                    case PName.FORE_GROUND_FILL:
                        colorPickers[property].AllowOpacity = true;
                        break;

                    // Fill and border pickers read two extra capabilities, named from the
                    // property's name plus a suffix, to allow opacity and gradients.
                    case PName.FILL:
                    case PName.BORDER_FILL:
                        {
                            Wire.ColorPickerWire picker = colorPickers[property];
                            // Name-built capabilities must also exist in the enum, or Parse
                            // throws.
                            Quaratia.Platform.Controls.Capabilities fillCapability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), KNC.iNT.Name(property) + wxDc.FxDB.bJku(56186));
                            picker.AllowOpacity = Capabilities.HasFlag(fillCapability);
                            Quaratia.Platform.Controls.Capabilities borderCapability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), KNC.iNT.Name(property) + wxDc.FxDB.bJku(56208));
                            picker.AllowGradients = Capabilities.HasFlag(borderCapability);
                            // With the Fill capability missing and a selection made only of image
                            // boxes, the fill control is hidden: a P7V panel collapses through
                            // gtMm(false), and other panels flag btkL and hide the button.
                            if (capability == Quaratia.Platform.Controls.Capabilities.Fill && !Capabilities.HasFlag(capability) && Client.Editor.Selection.Count > 0
                                && Wgh.zgc.All<YJv.oJ2>(Client.Editor.Selection, new YgM.igb<YJv.oJ2, bool>(obj => obj is ImageBox)))
                            {
                                // break leaves the switch only, so the generic SetActive below
                                // still runs.
                                if (this is n73.P7V imagePanel)
                                {
                                    imagePanel.gtMm(false);
                                    break;
                                }
                                btkL.v7u(true);
                                button.Visible = false;
                                break;
                            }
                            // When the Fill capability is present, or the selection is not all
                            // images, the fill control is shown again.
                            if (capability == Quaratia.Platform.Controls.Capabilities.Fill)
                            {
                                if (this is n73.P7V panel)
                                {
                                    panel.gtMm(true);
                                }
                                else
                                {
                                    btkL.v7u(false);
                                    button.Visible = true;
                                }
                            }
                            break;
                        }
                }
                // Generic enabling for buttons not handled by continue.
                button.SetActive(Capabilities.HasFlag(capability));
            }
            // Combos, number boxes, check boxes and alignment groups follow the same name-to-flag
            // rule.
            foreach (KeyValuePair<Qf6.QfZ, PName> pair in kt3w)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.SetActive(Capabilities.HasFlag(capability));
            }
            foreach (KeyValuePair<R0q.G07, PName> pair in numberBoxes)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.SetActive(Capabilities.HasFlag(capability));
            }
            foreach (KeyValuePair<Htz.utm, PName> pair in checkBoxes)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.SetActive(Capabilities.HasFlag(capability));
            }
            foreach (KeyValuePair<fnH.qnx<Eff.wfO>, PName> pair in bt3y)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.SetActive(Capabilities.HasFlag(capability));
            }
            // The overflow button needs FontFamily and the image control needs Image.
            if (ftkz != null)
            {
                ftkz.SetActive(Capabilities.HasFlag(Quaratia.Platform.Controls.Capabilities.FontFamily));
            }
            if (btkL != null)
            {
                btkL.SetActive(Capabilities.HasFlag(Quaratia.Platform.Controls.Capabilities.Image));
            }
            // Popup controls are enabled through their ebo part.
            foreach (KeyValuePair<THY.HHF, PName> pair in popupControls)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.ebo.SetActive(Capabilities.HasFlag(capability));
            }
        }

        /// <summary>
        /// Capability name for a property. Listed properties use a fixed resource name, and the
        /// four paddings share one; every other property uses its own name from KNC.iNT.Name.
        /// </summary>
        private static string GetCapabilityName(PName prop)
        {
            switch (prop)
            {
                case PName.BASE_STYLE:
                    return wxDc.FxDB.bJku(56260);

                case PName.FONT_NAME:
                case PName.TYPEFACE:
                    return wxDc.FxDB.bJku(56236);

                case PName.FORE_GROUND_FILL:
                    return wxDc.FxDB.bJku(56282);

                case PName.HORIZONTAL_ALIGNMENT:
                    return wxDc.FxDB.bJku(56420);

                case PName.VERTICAL_ALIGNMENT:
                    return wxDc.FxDB.bJku(56454);

                case PName.PADDING_LEFT:
                case PName.PADDING_TOP:
                case PName.PADDING_RIGHT:
                case PName.PADDING_BOTTOM:
                    return wxDc.FxDB.bJku(56624);

                case PName.IMAGE_REPEAT:
                    return wxDc.FxDB.bJku(56508);

                case PName.IMAGE_ALIGNMENT:
                    return wxDc.FxDB.bJku(56484);

                case PName.OPACITY:
                    return wxDc.FxDB.bJku(56586);

                case PName.INNER_SHADOW:
                    return wxDc.FxDB.bJku(56534);

                case PName.WORD_WRAP:
                    return wxDc.FxDB.bJku(56560);

                case PName.CHARACTER_SPACING:
                    return wxDc.FxDB.bJku(56302);

                case PName.TEXT_BASELINE:
                    return wxDc.FxDB.bJku(56338);

                case PName.LETTER_CASE:
                    return wxDc.FxDB.bJku(56366);

                case PName.STRIKETHROUGH:
                    return wxDc.FxDB.bJku(56390);

                case PName.BULLETED_LIST:
                    return wxDc.FxDB.bJku(56604);
            }
            // The default path assumes the property's name is also a Capabilities member name.
            return KNC.iNT.Name(prop);
        }

        /// <summary>
        /// Builds the collapsible text section: font name, typeface and size, colour and spacings,
        /// alignment groups and the overflow options button. Each control is registered for its
        /// property.
        /// </summary>
        protected global::Quaratia.Platform.CollapsibleHeaderPanel Mtkq(bool fromOkDialog)
        {
            // The font name combo is created by CreateFontSizeCombo but registered under
            // FONT_NAME.
            Qf6.QfZ fontNameCombo = PropertyPanels.PropertiesEditor.CreateFontSizeCombo(230.0, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Form, false, false);
            kt3w[fontNameCombo] = PName.FONT_NAME;
            VnM.jni fontNameRow = new VnM.jni(true, 0.0, true, null);
            fontNameRow.Vertical = false;
            fontNameRow.AddControls(new GnV.JnP[] { fontNameCombo });
            Qf6.QfZ typefaceCombo = PropertyPanels.PropertiesEditor.CreateTypefaceCombo(162.0, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Form);
            kt3w[typefaceCombo] = PName.TYPEFACE;
            // The font size box is limited by the HtN minimum and maximum and is 48 wide.
            R0q.G07 fontSizeBox = xtPF((long)norratra.HtN.mvnU, (long)norratra.HtN.CvnY, 48.0, PName.FONT_SIZE, null, Quaratia.Platform.ControlSize.Regular, false, null);
            // Focus loss runs OnFontSizeCommitted, which resets an unparsable size.
            fontSizeBox.LostFocus += OnFontSizeCommitted;
            fontSizeBox.hvp5(false);
            fontSizeBox.Margin = new global::Quaratia.RectD(19.0, 0.0, 0.0, 0.0);
            Eff.wfO fontColorButton = htP4(uvO.Hv0.font_color_12, norratra.HtN.avcn().PrimaryTextColor, PName.FORE_GROUND_FILL, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, "");
            VnM.jni fontColorRow = new VnM.jni(true, 0.0, true, new GnV.JnP[] { fontColorButton });
            fontColorRow.Margin = new global::Quaratia.RectD(0.0, 0.0, 75.0, 0.0);
            VnM.jni typefaceRow = new VnM.jni(true, 0.0, true, null);
            typefaceRow.Vertical = false;
            typefaceRow.AddControls(new GnV.JnP[] { typefaceCombo, fontSizeBox });
            yOF.UOJ lineSpacingBox = ptPV(60.0, null, Quaratia.Platform.ControlSize.Regular);
            // Icon column 14 and box column 30, with spacing 5.
            global::MelsaVan.Models.Grid.GridTrackSizeList lineSpacingLayout = Jtki(uvO.Hv0.line_spacing, 14, lineSpacingBox, 30, 5, hVv.VV2.DT1g(wxDc.FxDB.bJku(56648)));
            // Character spacing accepts −100 to 1000 and steps by 0.1.
            R0q.G07 characterSpacingBox = xtPF(-100L, 1000L, 38.0, PName.CHARACTER_SPACING, null, Quaratia.Platform.ControlSize.Regular, true, hVv.VV2.DT1g(wxDc.FxDB.bJku(32346)));
            characterSpacingBox.hvp5(false);
            characterSpacingBox.nvpL(0.1);
            global::MelsaVan.Models.Grid.GridTrackSizeList characterSpacingLayout = Jtki(uvO.Hv0.char_spacing, 13, characterSpacingBox, 34, 4, hVv.VV2.DT1g(wxDc.FxDB.bJku(56676)));
            VnM.jni spacingRow = new VnM.jni(true, 0.0, true, null);
            spacingRow.Vertical = false;
            spacingRow.zsCZ(8.0);
            spacingRow.Margin = new global::Quaratia.RectD(0.0, 7.0, 0.0, 0.0);
            spacingRow.AddControls(new GnV.JnP[] { fontColorRow, characterSpacingLayout, lineSpacingLayout });
            // When opened from the dialog, the section's second caption is empty.
            global::Quaratia.Platform.CollapsibleHeaderPanel section = new global::Quaratia.Platform.CollapsibleHeaderPanel(hVv.VV2.DT1g(wxDc.FxDB.bJku(56714)), fromOkDialog ? "" : wxDc.FxDB.bJku(56738), false, false, -1.0, false);
            VnM.jni moreOptionsRow = new VnM.jni(false, 3.0, true, null);
            // The overflow button is stored in ftkz, so gCDc can enable it by FontFamily.
            ftkz = CreateMoreTextOptions(fromOkDialog);
            ftkz.Margin = new global::Quaratia.RectD(5.0, 0.0, 0.0, 0.0);
            ftkz.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(56750));
            moreOptionsRow.AddControl(ftkz, true);
            VnM.jni alignmentRow = new VnM.jni(true, 0.0, true, null);
            alignmentRow.Vertical = false;
            alignmentRow.Margin = new global::Quaratia.RectD(0.0, 5.0, 0.0, 0.0);
            Sns.mfz horizontalAlignment = new Sns.mfz(true, Array.Empty<Eff.wfO>());
            // Group styling is applied before the group is registered and filled.
            xtkO(horizontalAlignment);
            bt3y[horizontalAlignment] = PName.HORIZONTAL_ALIGNMENT;
            // Button order gives the indices cast to AxStringAlignment: left 0, centre 1, right 2,
            // justified 3.
            horizontalAlignment.UsI7(new Eff.wfO[]
            {
                ztP9(uvO.Hv0.left_align, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(56788))),
                ztP9(uvO.Hv0.center_align, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(56812))),
                ztP9(uvO.Hv0.right_align, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(56840))),
                ztP9(uvO.Hv0.justified_align, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(37030)))
            });
            alignmentRow.AddControl(horizontalAlignment, true);
            // The vertical group exists only outside the dialog, so the dialog never registers
            // VERTICAL_ALIGNMENT.
            if (!fromOkDialog)
            {
                Sns.mfz verticalAlignment = new Sns.mfz(true, Array.Empty<Eff.wfO>());
                xtkO(verticalAlignment);
                bt3y[verticalAlignment] = PName.VERTICAL_ALIGNMENT;
                verticalAlignment.UsI7(new Eff.wfO[]
                {
                    ztP9(uvO.Hv0.top, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(37048))),
                    ztP9(uvO.Hv0.middle, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(37070))),
                    ztP9(uvO.Hv0.bottom, false, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(37098)))
                });
                alignmentRow.AddControl(verticalAlignment, true);
            }
            alignmentRow.AddControl(moreOptionsRow, true);
            VnM.jni content = new VnM.jni(true, 0.0, true, null);
            content.zsCZ(11.0);
            content.Width = 230.0;
            content.AddControls(new GnV.JnP[] { fontNameRow, typefaceRow, spacingRow, alignmentRow });
            Tto.JnPProvider contentHost = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
            contentHost.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            // Host width is the panel width minus the section's HE6 amount, with a fixed height of
            // 150.
            contentHost.Size = new global::Quaratia.SizeD(Width - section.HE6(), 150.0);
            contentHost.Margin = new global::Quaratia.RectD(0.0, 0.0, 15.0, 10.0);
            contentHost.Content = content;
            section.PEC(contentHost);
            return section;
        }

        /// <summary>
        /// Commits the font size box on focus loss inside a change scope, resetting its text when
        /// OveO cannot parse the value.
        /// </summary>
        private void OnFontSizeCommitted(object sender, EventArgs e)
        {
            R0q.G07 box = (R0q.G07)sender;
            PName property = numberBoxes[box];
            using (CreateChangeScope(property))
            {
                // Only FONT_SIZE boxes are checked; other boxes only get the scope's preview end
                // and refresh.
                if (property == PName.FONT_SIZE && !norratra.HtN.OveO(Controller.Style.MmJG(), box.Value.ToString(), Client.DocumentBaseDpi))
                {
                    box.iClH(Controller.Style.MmJG(), Client.DocumentBaseDpi);
                }
            }
        }

        /// <summary>
        /// Shared styling for alignment groups: Regular size, the AlignmentControl context, the
        /// etk5 height and a spacing of 3.
        /// </summary>
        protected static void xtkO(fnH.qnx<Eff.wfO> group)
        {
            group.zslK = true;
            group.bsIL(Quaratia.Platform.ControlSize.Regular);
            group.Rslt(Quaratia.Platform.ControlContext.AlignmentControl);
            group.Height = etk5;
            group.cshi(3.0);
        }

        /// <summary>
        /// Stacks a control over a small caption. The panel takes the wider of the two widths, and
        /// a narrower control is centred in a wrapper as wide as the text.
        /// </summary>
        public static VnM.jni jtkx(object control, object text)
        {
            double controlWidth = ((GnV.JnP)control).Width;
            global::Quaratia.SizeD textSize = GnV.JnP.AsDf(text, AppRuntime.AppHost.Assets.yvN3(), 10000.0, true);
            double textWidth = textSize.Width;
            GnV.JnP content = (GnV.JnP)control;
            // With a control 40 wide and text 60 wide, the control sits centred in a 60-wide
            // wrapper.
            if (textWidth > controlWidth)
            {
                Tto.JnPProvider wrapper = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Stretch, default(global::Quaratia.RectD));
                wrapper.Size = new global::Quaratia.SizeD(textWidth, ((GnV.JnP)control).Height);
                wrapper.Content = (GnV.JnP)control;
                content = wrapper;
            }
            VnM.jni panel = new VnM.jni(true, 3.0, true, null);
            V0H.TextLabel label = new V0H.TextLabel((string)text, null, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
            panel.AddControls(new GnV.JnP[] { content, label });
            // The panel width is max(textWidth, controlWidth), 60 in the example above.
            panel.Width = Math.Max(textWidth, controlWidth);
            return panel;
        }

        /// <summary>
        /// One-row grid with a fitted label column and a column fixed to the control's current
        /// width.
        /// </summary>
        public static global::MelsaVan.Models.Grid.GridTrackSizeList otka(object label, object control, int spacing = 2, Quaratia.Platform.ControlSize controlSize = Quaratia.Platform.ControlSize.Micro)
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // The control's width is read when the grid is built; later width changes do not
            // resize the column.
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fixed(((GnV.JnP)control).Width, double.MinValue) });
            layout.cshi(spacing);
            V0H.TextLabel labelControl = new V0H.TextLabel((string)label, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, controlSize, true);
            layout.AddControls(new GnV.JnP[] { labelControl, (GnV.JnP)control });
            return layout;
        }

        /// <summary>
        /// One-row grid with an icon column iconWidth wide and a control column controlWidth wide.
        /// The icon's tooltip is text.
        /// </summary>
        public static global::MelsaVan.Models.Grid.GridTrackSizeList Jtki(object icon, int iconWidth, object control, int controlWidth, int spacing = 3, string text = "")
        {
            global::MelsaVan.Models.Grid.GridTrackSizeList layout = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            layout.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            // Both columns are fixed widths, for example 13 and 34 for character spacing.
            layout.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(iconWidth, double.MinValue), global::MelsaVan.Models.Grid.GridTrackSize.Fixed(controlWidth, double.MinValue) });
            layout.cshi(spacing);
            Y0n.Y0f iconControl = new Y0n.Y0f((ox7b.IImage)icon)
            {
                ToolTip = text
            };
            layout.AddControls(new GnV.JnP[] { iconControl, (GnV.JnP)control });
            return layout;
        }

        /// <summary>
        /// Builds the overflow button's popup: style toggles and the baseline combo, plus letter
        /// case and text shadow outside the dialog.
        /// </summary>
        private AHw.nHn CreateMoreTextOptions(bool fromOkDialog)
        {
            int padding = 15;
            V0H.TextLabel textStyleLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(56866)).ToUpper(), norratra.HtN.Current.xvNC(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            textStyleLabel.SetStyleName(wxDc.FxDB.bJku(32304));
            textStyleLabel.Margin = new global::Quaratia.RectD(padding, 10.0, padding, 0.0);
            VnM.jni styleButtons = new VnM.jni(true, 0.0, true, null);
            styleButtons.Vertical = false;
            styleButtons.zsCZ(3.0);
            styleButtons.AddControls(new GnV.JnP[]
            {
                StPd(PName.BULLETED_LIST, uvO.Hv0.bullets, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(36886))),
                StPd(PName.BOLD, uvO.Hv0.bold, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(45850))),
                StPd(PName.ITALIC, uvO.Hv0.italic, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(56900))),
                StPd(PName.UNDERLINE, uvO.Hv0.underline, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(56916))),
                StPd(PName.STRIKETHROUGH, uvO.Hv0.strikethrough, true, false, default(global::Geometry.Vector2D), hVv.VV2.DT1g(wxDc.FxDB.bJku(56390)))
            });
            styleButtons.Margin = new global::Quaratia.RectD(padding, 0.0, padding, 0.0);
            Qf6.QfZ baselineCombo = PropertyPanels.PropertiesEditor.CreateBaselineCombo(new global::TwoWayCollections.TwoWayDictionary<GnV.JnP, Quaratia.Platform.Baseline>());
            V0H.TextLabel baselineLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(56938)).ToUpper(), norratra.HtN.Current.xvNC(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            baselineLabel.SetStyleName(wxDc.FxDB.bJku(32304));
            VnM.jni baselinePanel = new VnM.jni(true, 0.0, true, null);
            baselinePanel.zsCZ(10.0);
            baselinePanel.AddControls(new GnV.JnP[] { baselineLabel, baselineCombo });
            baselinePanel.Margin = new global::Quaratia.RectD(padding, 0.0, padding, 15.0);
            kt3w[baselineCombo] = PName.TEXT_BASELINE;
            Qf6.QfZ letterCaseCombo = PropertyPanels.PropertiesEditor.CreateLetterCasingCombo(new global::TwoWayCollections.TwoWayDictionary<GnV.JnP, Quaratia.Platform.LetterCasing>());
            V0H.TextLabel letterCaseLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(56958)).ToUpper(), norratra.HtN.Current.xvNC(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            letterCaseLabel.SetStyleName(wxDc.FxDB.bJku(32304));
            letterCaseLabel.Margin = new global::Quaratia.RectD(0.0, 6.0, 0.0, 0.0);
            kt3w[letterCaseCombo] = PName.LETTER_CASE;
            VnM.jni content = new VnM.jni(true, 0.0, true, null);
            content.zsCZ(10.0);
            content.Width = 169.0;
            // The dialog variant leaves out letter case and shadow, though the letter case combo
            // is still registered in kt3w.
            if (fromOkDialog)
            {
                content.AddControls(new GnV.JnP[] { textStyleLabel, styleButtons, new global::Separators.SeparatorLine(), baselinePanel });
            }
            else
            {
                V0H.TextLabel shadowLabel = new V0H.TextLabel(hVv.VV2.DT1g(wxDc.FxDB.bJku(56984)).ToUpper(), norratra.HtN.Current.xvNC(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                shadowLabel.SetStyleName(wxDc.FxDB.bJku(32304));
                shadowLabel.Margin = new global::Quaratia.RectD(padding, 0.0, padding, 0.0);
                // Only the control part of the text shadow popup is placed. The popup itself is
                // registered in popupControls by StPw.
                GnV.JnP shadowControl = StPw(PName.TEXT_SHADOW, true, null).ebo;
                shadowControl.Margin = new global::Quaratia.RectD(padding, 0.0, padding, 10.0);
                baselinePanel.Margin = new global::Quaratia.RectD(padding, 0.0, padding, 0.0);
                // Outside the dialog, letter case is placed under the baseline row in the same
                // panel.
                baselinePanel.AddControls(new GnV.JnP[] { letterCaseLabel, letterCaseCombo });
                content.AddControls(new GnV.JnP[] { textStyleLabel, styleButtons, new global::Separators.SeparatorLine(), baselinePanel });
                content.AddControl(new global::Separators.SeparatorLine(), true);
                content.AddControl(shadowLabel, true);
                content.AddControl(shadowControl, true);
            }
            // The content is placed in a popup opened by the overflow icon button returned below.
            nfA.afH popup = new nfA.afH(true);
            popup.fsxn(content);
            popup.WsxL(true);
            AHw.nHn overflowButton = new AHw.nHn(uvO.Hv0.overflow_icon, popup, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, hVv.VV2.DT1g(wxDc.FxDB.bJku(57010)), false);
            overflowButton.esGr(false);
            return overflowButton;
        }

        /// <summary>
        /// Reads a combo's current value for property. Returns null when the input cannot be parsed
        /// or the property is not handled.
        /// </summary>
        public static object vtkP<oqO>(object comp, PName property, global::TwoWayCollections.TwoWayDictionary<GnV.JnP, oqO> comboBoxList, double double_0 = 72.0)
        {
            GnV.JnP selected = ((Qf6.QfZ)comp).NskK();
            string text = ((GnV.JnP)comp).Text;
            string selectedText = selected == null ? null : selected.Text;
            switch (property)
            {
                case PName.BASE_STYLE:
                    {
                        // A base style item of either style type gives its style id; any other
                        // item gives null.
                        Guid? layoutStyleId = selected is Vxs9.Exsh<HxxX.lxxp> layoutStyle ? layoutStyle.Style.Id : (Guid?)null;
                        Guid? widgetStyleId = selected is Vxs9.Exsh<Rxx1.cxx5> widgetStyle ? widgetStyle.Style.Id : (Guid?)null;
                        return layoutStyleId ?? widgetStyleId;
                    }

                case PName.FONT_NAME:
                    return selectedText;

                case PName.FONT_SIZE:
                    {
                        // Size and spacing read the selected item's text when uskl is true and the
                        // typed text otherwise, then parse against double_0 (72.0 by default).
                        string input = ((Qf6.QfZ)comp).uskl() ? selectedText : text;
                        // A failed parse returns null, which the preview path treats as a reason
                        // to end the preview.
                        ValueTuple<bool, double> parsed = norratra.HtN.yveR(input, double_0);
                        if (parsed.Item1)
                        {
                            return parsed.Item2;
                        }
                        return null;
                    }

                case PName.LINE_SPACING:
                    {
                        string input = ((Qf6.QfZ)comp).uskl() ? selectedText : text;
                        ValueTuple<bool, double> parsed = norratra.HtN.IveJ(input, double_0);
                        if (parsed.Item1)
                        {
                            return parsed.Item2;
                        }
                        return null;
                    }

                case PName.TYPEFACE:
                    {
                        HxA3.AxAV typeface = (HxA3.AxAV)selected;
                        if (typeface == null)
                        {
                            return null;
                        }
                        return typeface.lm28();
                    }
            }
            // List-mapped properties return the value stored for the selected item in the given
            // map.
            if (IsMappedListProperty(property))
            {
                return comboBoxList[selected];
            }
            return null;
        }

        /// <summary>
        /// Reads a number box's value for property. Font size is parsed against 72.0, opacity is
        /// divided by 100 (80 becomes 0.8), a listed set of lengths returns the raw value, and
        /// anything else gives null.
        /// </summary>
        public static object ctkk(object a, PName property)
        {
            R0q.G07 box = (R0q.G07)a;
            if (property == PName.FONT_SIZE)
            {
                double size = box.Value;
                ValueTuple<bool, double> parsed = norratra.HtN.yveR(size.ToString(), 72.0);
                if (parsed.Item1)
                {
                    return parsed.Item2;
                }
                return null;
            }
            // Paddings and border width are returned unchanged, as are line spacing, corner radius
            // and character spacing below.
            if (property == PName.PADDING_LEFT || property == PName.PADDING_TOP || property == PName.PADDING_RIGHT || property == PName.PADDING_BOTTOM || property == PName.BORDER_WIDTH)
            {
                return box.Value;
            }
            if (property == PName.LINE_SPACING)
            {
                return box.Value;
            }
            // Opacity is stored as a fraction of 1.
            if (property == PName.OPACITY)
            {
                return box.Value / 100.0;
            }
            if (property == PName.CORNER_RADIUS || property == PName.CHARACTER_SPACING)
            {
                return box.Value;
            }
            return null;
        }

        /// <summary>
        /// Callback passed to the commit guard in OnPropertiesChanged.
        /// </summary>
        private void SetSuppressCommit(bool value)
        {
            suppressCommit = value;
        }
    }
}
