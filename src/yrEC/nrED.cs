/*
 * Binds a set of formatting controls (buttons, drop-downs, numeric boxes, sliders, toggles, button
 * groups, color pickers and style editors) to style properties and keeps them in step with a
 * TextFormatController in both directions. Subclasses build the controls inside KLSw through the
 * protected factory methods, and each factory records its control in a two-way dictionary keyed by
 * control with the PName as value. User edits flow from the handlers wired by AttachHandlers into
 * Controller and then CommitChanges, while controller property events flow back through
 * RefreshControl. One static timer and previewOwner drive debounced live previews of drop-down and
 * slider values on the selected diagram objects, and CommitScope ends any preview before a value
 * is written. LLSP enables each control by testing the current Capabilities flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QHkl;
using AIVB;
using CO4U;
using AQJ;
using Pry9;
using Qv5;
using WUWq;
using XOFN;
using vAUD;
using LMf5;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform;
using SOWk;
using DAAo;
using NZzA;
using eI6b;
using dIDy;
using frju;
using hOM0;
using mtr;
using muw4;
using i0XC;
using UPw;
using UOPu;
using Quaratia.Platform.Controls;
using Quaratia.DocumentModel;
using BAW8;
using lLQ0;
using qsM;
using nVUM;
using TA03;
using IWaZ;
using Quaratia.DocumentModel.Objects;
using qsc4;
using ISNB;
using YVS5;
using krdJ;
using OOzw;
using KOUv;
using zUR5;
using Quaratia.DocumentModel.Saving;
using UO8i;
using tA1v;
using nI9b;
using XA19;
using VOPp;
using eVaz;
using WXb2;
using LJNR;
using Y1pD;
using Quaratia.DataModel.Properties;
using ucEy;
using Lc1K;
using Bcum;
using SQ4;
using JRQr;
using krdT;
using Bk9A;
using LVaf;
using UayK;
using fIr3;
using QtM5;
using dA1h;
using Size2D = global::Geometry.Size2D;
using pA5n = global::Geometry.Rect;
using POUh;
using iU02;
using LinkStyles;
using Y05Y;
using aR5o;
using I14L;
using ovv;

namespace yrEC
{
    /// <summary>
    /// Represents a base format pane composed of a set of all the generic app formatting controls.
    /// </summary>
    public abstract partial class nrED : hOM0.wOMe
    {
        /// <summary>
        /// BeginPreview refuses to start when the target count reaches this bound: 24 flattened
        /// targets still preview, 25 do not.
        /// </summary>
        private const int MaxPreviewObjects = 25;

        /// <summary>
        /// jrt7 is the size Xrwe gives its drop-downs, and brtD is the height of the label in Xrwe
        /// and of every button group styled by lrtT.
        /// </summary>
        public static readonly global::Geometry.Size2D Wrtk;
        public static readonly global::Geometry.Size2D jrt7;
        public static readonly double brtD;
        /// <summary>
        /// Runs live previews. srja() is the test IsPreviewing uses, erjK takes the target list
        /// when a preview begins, and Xrjl is called to end it.
        /// </summary>
        private readonly frju.TrjS previewer;
        /// <summary>
        /// Static, like previewTimer, so the single shared tick handler knows which panel's
        /// previewProperty, previewValue and StyleSheet to use. SchedulePreview sets it and
        /// CommitScope clears it.
        /// </summary>
        private static nrED previewOwner;
        /// <summary>
        /// One timer for all panels. SchedulePreview stops and restarts it on every new value, so a
        /// fast run of highlight or drag events leads to one Preview call with the latest value
        /// when the timer fires.
        /// </summary>
        private static readonly zUR5.xURP previewTimer;
        private Quaratia.Constants.PName previewProperty;
        private object previewValue;
        /// <summary>
        /// The XOrD() result of the drop-down whose value is being previewed. It is passed through
        /// to Preview and is false for slider drags.
        /// </summary>
        private bool previewFromSelection;
        /// <summary>
        /// Arms a preview. It is set by opening a drop-down or by EndPreview, cleared by the first
        /// SchedulePreview that starts a preview, and cleared again by CommitScope, so a committed
        /// value is not re-previewed until the panel is armed again.
        /// </summary>
        private bool canStartPreview;
        /// <summary>
        /// Either the controller passed to the constructor or, when that is null, the client's own
        /// controller. Every read and write of style values in this class goes through it.
        /// </summary>
        private readonly TextFormatting.TextFormatController controller;
        private Quaratia.Platform.Controls.Capabilities capabilities;
        private readonly qsM.MsA client;

        /// <summary>
        /// Button-to-property map. Because it is two-way, RefreshControl and LLSP can find the
        /// button for a property with GetKeyFromValue, which returns a single key, so each property
        /// is expected to have at most one button here.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<oOIL.zOIq, Quaratia.Constants.PName> crtz;
        protected kcxB.Rcxi drdx;
        protected FUkl.dUkK jrdr;
        protected Qv5.bvP Xrdg;
        protected jv7.avk drdN;
        /// <summary>
        /// Drop-down-to-property map. The same drop-down handlers serve every entry and use this
        /// lookup to decide which property a change applies to.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<Quaratia.Components.ComboBox, Quaratia.Constants.PName> rrdc;
        /// <summary>
        /// Numeric boxes by property. It also holds the text box of each slider made by Qrwl and
        /// the line-spacing box from ErwK, so edits in those boxes go through
        /// OnNumericValueChanged.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<mUmu.NumericTextBox, Quaratia.Constants.PName> numericBoxes;
        private readonly global::TwoWayCollections.TwoWayDictionary<HUwh.IUwm, Quaratia.Constants.PName> toggleButtons;
        private readonly global::TwoWayCollections.TwoWayDictionary<fOO0.eOOe, Quaratia.Constants.PName> sliders;
        /// <summary>
        /// Button groups by property. OnAlignmentChanged and RefreshControl only act on
        /// HORIZONTAL_ALIGNMENT and VERTICAL_ALIGNMENT entries.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<KOUv.ButtonGroup<oOIL.zOIq>, Quaratia.Constants.PName> ird1;
        /// <summary>
        /// Maps each linked button to its RMfD value. Clicking the button, or choosing it as a
        /// drop-down item, sets the value's Info.Value to true, and the button is kept in step with
        /// VMvM() through OnLinkedValueChanged.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<oOIL.zOIq, HMfC.RMfD> linkedButtons;
        /// <summary>
        /// Maps drop-down items to the values they stand for. OnDropDownItemSelected reads the
        /// value of a chosen item, and OnDropDownSyncRequested and RefreshControl look up in
        /// reverse to find the item for the controller's current value, which needs equal values to
        /// be equal objects.
        /// </summary>
        protected readonly global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, object> CrdO;
        /// <summary>
        /// One picker per property, keyed by property rather than by control. Registering a second
        /// picker for the same property through Vrws replaces the first in this map.
        /// </summary>
        private readonly Dictionary<Quaratia.Constants.PName, UPw.ColorFillSelector> colorPickers;
        private readonly global::TwoWayCollections.TwoWayDictionary<AQJ.QuaratiaTextBox, Quaratia.Constants.PName> styleEditors;
        private Yrdj.krdT baseStylePanel;
        /// <summary>
        /// Filled by mrwm with pairs of a container control and the property of each registered
        /// control found inside it.
        /// </summary>
        private readonly hV5t.pV5G<XOFN.YOFg, Quaratia.Constants.PName> controlProperties;
        /// <summary>
        /// The items currently shown in the base-style drop-down. ApplyBaseStyle rejects any item
        /// that is not in this list, and RefreshBaseStyleList rebuilds it.
        /// </summary>
        private List<UOPu.iOPZ<UO8i.zO8b>> baseStyleItems;
        /// <summary>
        /// Set only while RefreshTypefaceControls pushes controller values into the typeface
        /// drop-down and bold and italic buttons. artc, ApplyBold, ApplyItalic and ApplyFontName
        /// return early while it is set, so control updates raised by the refresh are not written
        /// back to the controller.
        /// </summary>
        private bool refreshingTypeface;
        /// <summary>
        /// Set through SetSuspendCommit while OnControllerPropertiesChanged refreshes controls.
        /// CommitChanges skips FocusTarget while it is true, so refreshes driven by the controller
        /// do not act like user commits.
        /// </summary>
        private bool suspendCommit;
        /// <summary>
        /// Optional font-name translation. Keys are names as stored in the controller and values
        /// are names shown in the font drop-down: RefreshFontName maps key to value for display and
        /// ApplyDropDownValue maps value back to key before applying. When it is null, names pass
        /// through unchanged.
        /// </summary>
        protected global::TwoWayCollections.TwoWayDictionary<string, string> FrdH;

        /// <summary>
        /// Implemented by subclasses to create and register their controls. The constructor calls
        /// it before the initial refresh and before AttachHandlers, so every control must be
        /// registered here to be refreshed and wired.
        /// </summary>
        protected abstract void KLSw();

        /// <summary>
        /// When false, AttachHandlers wires no preview handlers to drop-downs, so drop-down
        /// highlights and typing never start a live preview.
        /// </summary>
        protected abstract bool zLSt();

        /// <summary>
        /// When true, color changes are also applied straight to the editor selection through Crwi,
        /// and color tool changes are forwarded to ColorTool().
        /// </summary>
        protected abstract bool rLSd();

        private TextFormatting.TextFormatController Controller => controller;

        private Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return capabilities;
            }
            set
            {
                capabilities = value;
            }
        }

        protected qsM.MsA Client => client;

        /// <summary>
        /// The base constructor calls the abstract KLSw, so a subclass's override runs before that
        /// subclass's own constructor body. It can rely on the collections created here and on
        /// field initializers, but not on values set later in the subclass constructor.
        /// </summary>
        protected nrED(qsM.MsA owner, TextFormatting.TextFormatController styleController = null, Quaratia.Platform.Controls.Capabilities? capabilityOverride = default) : base(true, 0, true, null)
        {
            crtz = new global::TwoWayCollections.TwoWayDictionary<oOIL.zOIq, PName>();
            rrdc = new global::TwoWayCollections.TwoWayDictionary<Quaratia.Components.ComboBox, PName>();
            numericBoxes = new global::TwoWayCollections.TwoWayDictionary<mUmu.NumericTextBox, PName>();
            toggleButtons = new global::TwoWayCollections.TwoWayDictionary<HUwh.IUwm, PName>();
            sliders = new global::TwoWayCollections.TwoWayDictionary<fOO0.eOOe, PName>();
            ird1 = new global::TwoWayCollections.TwoWayDictionary<KOUv.ButtonGroup<oOIL.zOIq>, PName>();
            linkedButtons = new global::TwoWayCollections.TwoWayDictionary<oOIL.zOIq, HMfC.RMfD>();
            CrdO = new global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, object>();
            colorPickers = new Dictionary<PName, UPw.ColorFillSelector>();
            styleEditors = new global::TwoWayCollections.TwoWayDictionary<AQJ.QuaratiaTextBox, PName>();
            controlProperties = new hV5t.pV5G<XOFN.YOFg, PName>();
            baseStyleItems = new List<UOPu.iOPZ<UO8i.zO8b>>();

            client = owner;
            // A null styleController means the panel edits the client's controller.
            controller = styleController ?? Client.Controller;
            // Only without an override does the panel follow the client's capabilities and
            // subscribe to their changes. An explicit override stays fixed for the panel's
            // lifetime.
            if (capabilityOverride == null)
            {
                Capabilities = Client.Capabilities;
                Client.oLnO(OnCapabilitiesChanged);
            }
            else
            {
                Capabilities = capabilityOverride.Value;
            }
            Client.qLnu().SyncOuterObject.Info.OnFire += OnSyncChanged;
            Client.fLns(OnClientStateChanged);
            Client.QLna().EyoY(OnDocumentChanged);
            Client.pLnx(OnClosing);
            Vertical = true;
            UO9S(false);
            IOM4(0d);
            // Created before KLSw and AttachHandlers, so handlers that reach BeginPreview or
            // EndPreview always find a previewer.
            previewer = new frju.TrjS(false, Client);
            // The order matters. Controls are created, then filled from the controller while none
            // of this class's handlers are attached, so the initial values are not written back as
            // edits. Only then are handlers attached, and LLSP finally sets each control from the
            // current capabilities.
            KLSw();
            RefreshAllControls();
            AttachHandlers(true);
            LLSP();
        }

        /// <summary>
        /// Pulls the current controller value into every control type the panel may hold. The font
        /// name is refreshed before the typeface controls, and RefreshFontName also rebuilds the
        /// typeface list for the current family. A property with no registered control passes
        /// through RefreshControl without effect.
        /// </summary>
        private void RefreshAllControls()
        {
            RefreshControl(PName.HORIZONTAL_ALIGNMENT);
            RefreshControl(PName.VERTICAL_ALIGNMENT);
            RefreshBaseStyleSelection();
            RefreshFontName();
            RefreshTypefaceControls();
            RefreshControl(PName.FONT_SIZE);
            RefreshControl(PName.LINE_SPACING);
            RefreshControl(PName.TEXT_BASELINE);
            RefreshControl(PName.LETTER_CASE);
            RefreshControl(PName.PADDING_LEFT);
            RefreshControl(PName.PADDING_TOP);
            RefreshControl(PName.PADDING_RIGHT);
            RefreshControl(PName.PADDING_BOTTOM);
            RefreshControl(PName.VISIBLE);
            RefreshControl(PName.OPACITY);
            RefreshControl(PName.CORNER_RADIUS);
            RefreshControl(PName.BORDER_WIDTH);
            RefreshControl(PName.BUTTON_SIZE);
            RefreshControl(PName.FILL);
            RefreshControl(PName.FORE_GROUND_FILL);
            RefreshControl(PName.BORDER_FILL);
            RefreshControl(PName.IMAGE_REPEAT);
        }

        /// <summary>
        /// Wires every registered control to its handler. Only controls already in the maps at this
        /// moment are wired. Preview handlers are added to drop-downs only when both
        /// attachDropDownPreview and zLSt() are true.
        /// </summary>
        private void AttachHandlers(bool attachDropDownPreview)
        {
            foreach (var button in crtz.Keys)
            {
                button.gO1u(OnButtonClicked);
            }
            foreach (var alignment in ird1.Keys)
            {
                alignment.SelectionChanged += OnAlignmentChanged;
            }
            if (drdx != null)
            {
                drdx.Ocxv(OnImageAlignmentChanged);
            }
            foreach (var toggle in toggleButtons.Keys)
            {
                toggle.uUtw(OnToggleChanged);
            }
            Controller.AddPropertyChanged(OnControllerPropertiesChanged);
            Controller.CMmr(OnSelectionChanged);
            Controller.iMmc(OnSelectionChanged);
            // Linked buttons first pass their value's VMvM() to nO94 and then follow later changes
            // through OnLinkedValueChanged.
            foreach (var pair in linkedButtons)
            {
                pair.Key.nO94(pair.Value.VMvM());
                pair.Value.gMvH(OnLinkedValueChanged);
            }
            foreach (var dropDown in rrdc.Keys)
            {
                dropDown.OOjM(OnDropDownValueCommitted);
                dropDown.nON7(OnDropDownItemSelected);
                dropDown.EnterPressed += OnDropDownTextCommitted;
                if (attachDropDownPreview)
                {
                    // Drop-downs for which iOgh() is false start a preview as soon as they are
                    // activated. The others only arm one when opened, so the preview starts with
                    // the first highlighted or typed value. Both kinds then preview highlight and
                    // text changes and settle on close.
                    if (zLSt())
                    {
                        if (!dropDown.iOgh())
                        {
                            dropDown.JOjU(OnDropDownActivated);
                        }
                        else
                        {
                            dropDown.DropDownOpened += OnDropDownOpened;
                        }
                        dropDown.cONS(OnDropDownHighlightChanged);
                        dropDown.TextEdited += OnDropDownTextChanged;
                        dropDown.DropDownClosed += OnDropDownClosed;
                    }
                }
            }
            foreach (var box in numericBoxes.Keys)
            {
                box.AddTextEdited(OnNumericValueChanged);
            }
            foreach (var slider in sliders.Keys)
            {
                slider.xOAM(OnSliderValueChanged);
                slider.rOAU(OnSliderDragStarted);
                slider.bOAI(OnSliderDragging);
            }
            foreach (var picker in colorPickers.Values)
            {
                picker.n5C(OnColorChanged);
                picker.G5p(OnColorToolChanged);
                picker.j5P(OnColorCommitted);
                // Each picker is handed the editor's color tool object from ColorTool().
                picker.MPa(ColorTool());
            }
        }

        /// <summary>
        /// Reached through DiagramEditor, so it reflects whichever editor the client holds at the
        /// time of the call.
        /// </summary>
        private ucEy.wcEI ColorTool()
        {
            return DiagramEditor.vcTF().OcKP;
        }

        private void OnEditorStateChanged(object sender, System.EventArgs e)
        {
            EndPreview();
        }

        /// <summary>
        /// Does nothing unless a preview is running. Ending it re-arms canStartPreview so the next
        /// highlight can start a new preview. Unlike CommitScope it leaves previewOwner and
        /// previewValue as they are and does not clear the targets.
        /// </summary>
        private void EndPreview()
        {
            if (previewer.srja())
            {
                previewTimer.Stop();
                previewer.Xrjl();
                canStartPreview = true;
            }
        }

        /// <summary>
        /// On close, the editor's color tool exits, and each picker whose y5f() still has content
        /// gets lP2.
        /// </summary>
        private void OnClosing(object sender, System.EventArgs e)
        {
            ColorTool().Exit(DiagramEditor);
            foreach (var picker in colorPickers.Values)
            {
                if (picker.y5f().Content != null)
                {
                    picker.lP2();
                }
            }
        }

        /// <summary>
        /// Passes the client's DLeb() result to this panel's nO94 whenever the sync object's Info
        /// fires.
        /// </summary>
        private void OnSyncChanged(object sender, System.EventArgs e)
        {
            nO94(Client.DLeb());
        }

        private void OnClientStateChanged(object sender, I14L.g14q e)
        {
            COF5();
        }

        private void OnStylesChanged(object sender, System.EventArgs e)
        {
            RefreshBaseStyleList();
        }

        /// <summary>
        /// Runs when the document changes. OnEditorStateChanged is passed to four editor calls and
        /// OnStylesChanged to the style sheet, then the base-style list is rebuilt from the new
        /// document's style sheet.
        /// </summary>
        private void OnDocumentChanged(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            DiagramEditor.SciI(OnEditorStateChanged);
            DiagramEditor.mciU(OnEditorStateChanged);
            StyleSheet.FAA1(OnStylesChanged);
            RefreshBaseStyleList();
            DiagramEditor.aciV(OnEditorStateChanged);
            DiagramEditor.tci1(OnEditorStateChanged);
        }

        /// <summary>
        /// Subscribed only when the constructor got no capability override. It copies the new
        /// capabilities, re-applies them to every control, and refreshes the base-style panel,
        /// whose content depends on the capabilities.
        /// </summary>
        private void OnCapabilitiesChanged(object sender, System.EventArgs e)
        {
            Capabilities = Client.Capabilities;
            LLSP();
            RefreshBaseStylePanel();
        }

        /// <summary>
        /// Keeps the host's content size equal to this panel's size before the base handling runs.
        /// </summary>
        protected override void NLXy(System.EventArgs a)
        {
            if (Host != null)
            {
                Host.ContentSize = Size;
            }
            base.NLXy(a);
        }

        /// <summary>
        /// Makes a border- or corner-visibility control, registers it in crtz so RefreshControl and
        /// LLSP reach it, and fills it at once from Controller.Style by the control's Name. Edits
        /// go through OnStyleEditorValueChanged.
        /// </summary>
        public GfF.QuaratiaValueControl Xrwx(Quaratia.Constants.PName property, string label = "")
        {
            GfF.QuaratiaValueControl button = null;
            switch (property)
            {
                case PName.BORDER_VISIBILITY:
                    button = new MfX.qfW(property);
                    break;
                case PName.CORNER_VISIBILITY:
                    button = new Lf5.dfP(property);
                    break;
            }
            crtz[button] = property;
            button.ApplyDynamicPanelState(Controller.Style[button.Name]);
            button.ValueChanged += OnStyleEditorValueChanged;
            return button;
        }

        /// <summary>
        /// Makes a shadow editor, registers it in styleEditors so RefreshControl updates it and
        /// LLSP passes the capability test to its content, and fills it from Controller.Style at
        /// once.
        /// </summary>
        protected AQJ.QuaratiaTextBox wrwr(Quaratia.Constants.PName property, bool showHeader = true, oOIL.zOIq owner = null)
        {
            AQJ.QuaratiaTextBox editor = null;
            switch (property)
            {
                case PName.OUTER_SHADOW:
                case PName.INNER_SHADOW:
                case PName.TEXT_SHADOW:
                    editor = new evc.ivN(property, showHeader, owner);
                    break;
            }
            styleEditors[editor] = property;
            editor.ApplyDynamicPanelState(Controller.Style[editor.Name]);
            editor.ValueChanged += OnStyleEditorValueChanged;
            return editor;
        }

        /// <summary>
        /// Builds an editor for the property and then a button that hosts it. LINE_ENDS uses a text
        /// button when no icon is given, and the two shadow properties use KQ7, the type
        /// RefreshControl casts to when refreshing them. The editor refreshes itself from
        /// Controller.Style through IU2w rather than through RefreshControl.
        /// </summary>
        protected oOIL.zOIq grwg(EAkj.xAkT icon, Quaratia.Constants.PName property, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string toolTip = "", string text = "", bool showArrow = true)
        {
            AQJ.QuaratiaTextBox editor = null;
            switch (property)
            {
                case PName.LINE_ENDS:
                    editor = new Jfw.RPRadioGroup(property);
                    break;
                case PName.OUTER_SHADOW:
                case PName.INNER_SHADOW:
                    editor = new evc.ivN(property, false, null);
                    break;
                case PName.IMAGE_FILTER:
                    editor = new ovv.dvf(property);
                    break;
            }
            oOIL.zOIq button = null;
            switch (property)
            {
                case PName.LINE_ENDS:
                    if (icon != null)
                    {
                        button = new vQn.aQv(icon, editor, size, context, toolTip, false, true);
                        break;
                    }
                    button = new uQu.SQS(text, editor, size, Quaratia.Platform.ControlContext.Panel, toolTip);
                    break;
                case PName.OUTER_SHADOW:
                case PName.INNER_SHADOW:
                    button = new nQD.KQ7(icon, editor, size, context, toolTip, false);
                    break;
                default:
                    button = new vQn.aQv(icon, editor, size, context, toolTip, false, showArrow);
                    break;
            }
            crtz[button] = property;
            editor.IU2w(OnStyleEditorRefresh);
            editor.ValueChanged += OnStyleEditorValueChanged;
            return button;
        }

        private Lc1K.Mc1u DiagramEditor => Client.Editor;

        private IEnumerable<eI6b.FI6j> SelectedObjects()
        {
            return DiagramEditor.CcHy();
        }

        /// <summary>
        /// Expands the selection into the objects a preview or commit touches. Layers are flattened
        /// and filtered by the property's capability. A tree root is replaced by its descendants
        /// and is not itself returned. A table returns each cell and then the table, so a 2x3 table
        /// gives 7 targets. A menu returns its options and then the menu.
        /// </summary>
        private IEnumerable<eI6b.FI6j> GetPreviewTargets(Quaratia.Constants.PName property)
        {
            foreach (eI6b.FI6j obj in eIpl.DiagramObjectExtensions.MatchCapability(eIpl.DiagramObjectExtensions.FlattenLayers(SelectedObjects(), false), property))
            {
                if (obj is Quaratia.DocumentModel.Objects.TreeNodeObject treeNode && treeNode.IsTreeRoot)
                {
                    foreach (Quaratia.DocumentModel.Objects.TreeNodeObject node in treeNode.Descendants)
                    {
                        yield return node;
                    }
                    continue;
                }
                if (obj is Quaratia.DocumentModel.Objects.Table table)
                {
                    foreach (Quaratia.DocumentModel.Objects.TableCell cell in table.AllTableCells)
                    {
                        yield return cell;
                    }
                }
                if (obj is Quaratia.DocumentModel.Objects.MenuObject menu)
                {
                    // include all options
                    foreach (eI6b.FI6j option in menu.DiagramObjects)
                    {
                        yield return option;
                    }
                }
                yield return obj;
            }
        }

        private bool IsPreviewing()
        {
            return previewer.srja();
        }

        /// <summary>
        /// The target list is built first, because its size decides whether a preview may start.
        /// The call returns without starting when the editor's nLad() is false or when there are 25
        /// or more targets, and in that case IsPreviewing stays false.
        /// </summary>
        private void BeginPreview(Quaratia.Constants.PName property)
        {
            List<eI6b.FI6j> targets = eVaz.mVap.lVD1<eI6b.FI6j>(GetPreviewTargets(property));
            if (!DiagramEditor.nLad())
            {
                return;
            }
            if (targets.Count >= MaxPreviewObjects)
            {
                return;
            }
            previewer.erjK(targets);
            previewTimer.bFxM(previewer.nrj7());
        }

        /// <summary>
        /// Stops the timer and the previewer whether or not a preview is running, clears the shared
        /// owner and value, and disarms preview start. The returned scope, when disposed,
        /// recomputes the targets and passes each an empty Rect array through qI6E, so the call
        /// sees any values written inside the using block.
        /// </summary>
        private YVS5.dVSP CommitScope(Quaratia.Constants.PName property)
        {
            previewTimer.Stop();
            previewer.Xrjl();
            canStartPreview = false;
            previewOwner = null;
            previewValue = null;
            return new YVS5.dVSP(new rVaK.dVau(() =>
            {
                foreach (eI6b.FI6j target in GetPreviewTargets(property))
                {
                    target.qI6E(System.Array.Empty<global::Geometry.Rect>());
                }
            }), null);
        }

        /// <summary>
        /// Static because the timer is shared. It acts only when the panel that last scheduled a
        /// value still has a preview running, so a tick that arrives after EndPreview or
        /// CommitScope does nothing.
        /// </summary>
        private static void OnPreviewTimerTick(object sender, object e)
        {
            nrED owner = previewOwner;
            if (!owner.IsPreviewing())
            {
                return;
            }
            owner.previewer.Preview(owner.previewProperty, owner.previewValue, owner.StyleSheet, owner.previewFromSelection);
        }

        /// <summary>
        /// Opening only arms a preview. The first highlight or text change then starts it through
        /// SchedulePreview.
        /// </summary>
        private void OnDropDownOpened(object sender, B148.r144 e)
        {
            canStartPreview = true;
        }

        /// <summary>
        /// Wired only for drop-downs whose iOgh() is false. The preview starts on activation with
        /// the property mapped to the drop-down.
        /// </summary>
        private void OnDropDownActivated(object sender, System.EventArgs e)
        {
            BeginPreview(rrdc[(Quaratia.Components.ComboBox)sender]);
        }

        /// <summary>
        /// For drop-downs where iOgh() is true, and for the typeface drop-down, closing ends the
        /// preview and disposes a commit scope at once, which runs the per-target call without
        /// writing a value. Other drop-downs just end the preview and stay armed.
        /// </summary>
        private void OnDropDownClosed(object sender, System.EventArgs e)
        {
            Quaratia.Components.ComboBox dropDown = (Quaratia.Components.ComboBox)sender;
            PName property = rrdc[dropDown];
            if (dropDown.iOgh() || property == PName.TYPEFACE)
            {
                CommitScope(property).Dispose();
                return;
            }
            EndPreview();
        }

        private void OnDropDownHighlightChanged(object sender, System.EventArgs e)
        {
            PreviewDropDownValue((Quaratia.Components.ComboBox)sender);
        }

        private void OnDropDownTextChanged(object sender, System.EventArgs e)
        {
            PreviewDropDownValue((Quaratia.Components.ComboBox)sender);
        }

        /// <summary>
        /// Ignored unless a preview is running or armed. The value comes from xrt3 with 72 as the
        /// conversion base. A null value, from unparsable text or from a property xrt3 does not
        /// handle, ends the preview instead of scheduling it.
        /// </summary>
        private void PreviewDropDownValue(Quaratia.Components.ComboBox dropDown)
        {
            if (!IsPreviewing() && !canStartPreview)
            {
                return;
            }
            PName property = rrdc[dropDown];
            object value = xrt3(dropDown, property, CrdO, 72d);
            if (value == null)
            {
                EndPreview();
                return;
            }
            SchedulePreview(property, value, dropDown.XOrD());
        }

        /// <summary>
        /// The first value after arming starts the preview and disarms, and later values only
        /// replace the pending value and restart the timer. If BeginPreview declines, for example
        /// with 30 targets, canStartPreview is still cleared and the timer still starts, but the
        /// tick finds no preview and does nothing.
        /// </summary>
        private void SchedulePreview(Quaratia.Constants.PName property, object value, bool fromSelection)
        {
            if (!IsPreviewing())
            {
                if (!canStartPreview)
                {
                    return;
                }
                BeginPreview(previewProperty);
                canStartPreview = false;
            }
            previewTimer.Stop();
            previewFromSelection = fromSelection;
            previewProperty = property;
            previewValue = value;
            previewOwner = this;
            previewTimer.Start();
        }

        /// <summary>
        /// Re-reads the editor's property from Controller.Style by the editor's Name, so the editor
        /// shows the current controller value.
        /// </summary>
        private void OnStyleEditorRefresh(object sender, System.EventArgs e)
        {
            ((AQJ.QuaratiaTextBox)sender).ApplyDynamicPanelState(Controller.Style[((AQJ.QuaratiaTextBox)sender).Name]);
        }

        /// <summary>
        /// An indeterminate editor value, for example a selection with mixed values, is never
        /// written. Otherwise the value is forced into the typed DataProperty named by the editor,
        /// inside a client edit and a T1p7.k1p2() scope. The editor value must have the property's
        /// type or the cast throws, and names outside the four handled groups are ignored.
        /// </summary>
        private void OnStyleEditorValueChanged(object sender, System.EventArgs e)
        {
            SQ4.qQ5 editor = (SQ4.qQ5)sender;
            if (editor.Indeterminate)
            {
                return;
            }

            using (Client.BeginEdit(true))
            using (Y1pD.T1p7.k1p2())
            {
                var prop = editor.Name;

                switch (prop)
                {
                    case PName.OUTER_SHADOW:
                    case PName.INNER_SHADOW:
                    case PName.TEXT_SHADOW:
                        ((Quaratia.DataModel.Properties.DataProperty<Dast.Effects.Shadow>)Controller.Style[editor.Name]).ForceValue((Dast.Effects.Shadow)editor.Value);
                        break;
                    case PName.LINE_ENDS:
                        ((Quaratia.DataModel.Properties.DataProperty<LinkStyles.ArrowPair>)Controller.Style[editor.Name]).ForceValue((LinkStyles.ArrowPair)editor.Value);
                        break;
                    case PName.CORNER_VISIBILITY:
                    case PName.BORDER_VISIBILITY:
                        ((Quaratia.DataModel.Properties.DataProperty<Quaratia.Platform.Position>)Controller.Style[editor.Name]).ForceValue((Quaratia.Platform.Position)editor.Value);
                        break;
                    case PName.IMAGE_FILTER:
                        ((Quaratia.DataModel.Properties.DataProperty<yAZN.mAZg>)Controller.Style[editor.Name]).ForceValue((yAZN.mAZg)editor.Value);
                        break;
                }
            }
        }

        /// <summary>
        /// Creates the picker, stores it by property, and registers its e5y() control in crtz under
        /// the same property. That entry is how RefreshControl and LLSP find the picker when they
        /// walk the button map.
        /// </summary>
        protected UPw.ColorFillSelector Vrws(EAkj.xAkT icon, KABK.fABu color, Quaratia.Constants.PName property, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext context = Quaratia.Platform.ControlContext.Panel, string toolTip = "")
        {
            var picker = UPw.ColorFillSelector.Create(icon, color, property, size, context, toolTip);
            colorPickers[property] = picker;
            crtz[picker.e5y()] = property;
            picker.A5k(OnColorPickerReset);
            picker.H5K(OnColorPickerClosed);
            return picker;
        }

        /// <summary>
        /// Closing a picker calls the editor's bcAP, commits as any control edit does, and then
        /// calls T1p7.e1z9(true).
        /// </summary>
        private void OnColorPickerClosed(object sender, System.EventArgs e)
        {
            DiagramEditor.bcAP();
            CommitChanges();
            Y1pD.T1p7.e1z9(true);
        }

        /// <summary>
        /// Resetting passes the controller's current fill property for the picker's property to the
        /// picker's TPS.
        /// </summary>
        private void OnColorPickerReset(object sender, System.EventArgs e)
        {
            UPw.ColorFillSelector picker = (UPw.ColorFillSelector)sender;
            picker.TPS((Quaratia.DataModel.Properties.DataProperty<gAlY.qAlB>)Controller.Style[picker.c59()]);
        }

        /// <summary>
        /// When rLSd() is true, the color is also applied straight to the editor selection through
        /// Crwi. The controller is updated only with a determinate value, inside a T1p7.k1p2()
        /// scope.
        /// </summary>
        private void OnColorChanged(object sender, V15o.N15m<gAlY.qAlB> e)
        {
            UPw.ColorFillSelector picker = (UPw.ColorFillSelector)sender;
            if (rLSd())
            {
                Crwi(DiagramEditor, e.Value, picker.c59());
            }
            if (!e.Value.Indeterminate)
            {
                using (Y1pD.T1p7.k1p2())
                {
                    Controller[picker.c59()] = e.Value;
                }
            }
        }

        /// <summary>
        /// Takes the same steps as OnColorChanged for the committed color: Crwi when rLSd() is
        /// true, then a controller write of a determinate value inside a T1p7.k1p2() scope.
        /// </summary>
        private void OnColorCommitted(object sender, V15o.N15m<gAlY.qAlB> e)
        {
            UPw.ColorFillSelector picker = (UPw.ColorFillSelector)sender;
            if (rLSd())
            {
                Crwi(DiagramEditor, e.Value, picker.c59());
            }
            if (!e.Value.Indeterminate)
            {
                using (Y1pD.T1p7.k1p2())
                {
                    Controller[picker.c59()] = e.Value;
                }
            }
        }

        /// <summary>
        /// Forwards the tool index to the color tool only when mcud.Wcun accepts the editor's
        /// McTM() and rLSd() is true.
        /// </summary>
        private void OnColorToolChanged(object sender, V15o.N15m<int> e)
        {
            if (Bcum.mcud.Wcun(DiagramEditor.McTM()) && rLSd())
            {
                ColorTool().scEM(e.Value);
            }
        }

        /// <summary>
        /// Takes plain objects and casts the editor to Mc1u. With an empty selection nothing
        /// happens. A QMc4 value calls bcAP. A value that is not a zAl0 is ignored, and only a zAl0
        /// reaches xcA5 together with the property.
        /// </summary>
        public static void Crwi(object editor, object value, Quaratia.Constants.PName property)
        {
            if (((Lc1K.Mc1u)editor).Selection.IsEmpty())
            {
                return;
            }
            if (value is global::QuaratiaRP.QMc4)
            {
                ((Lc1K.Mc1u)editor).bcAP();
                return;
            }
            mAlW.zAl0 fill = value as mAlW.zAl0;
            if (fill == null)
            {
                return;
            }
            ((Lc1K.Mc1u)editor).xcA5(fill, property);
        }

        /// <summary>
        /// Each control edit ends here. While suspendCommit is set during a controller-driven
        /// refresh, FocusTarget is skipped.
        /// </summary>
        private void CommitChanges()
        {
            if (!suspendCommit)
            {
                Controller.FocusTarget();
            }
        }

        #region Shared property panel updates

        /// <summary>
        /// Gets the style sheet of the active editor, <c>null</c> if there is currently no active editor.
        /// </summary>
        private vAUD.LAU7 StyleSheet
        {
            get
            {
                dIDy.DesignDocument editor = Client.hLn7();
                if (editor == null)
                {
                    return null;
                }
                return editor.StyleSheet;
            }
        }

        /// <summary>
        /// Returns null when there is no active document. Otherwise the style sheet's GAO5 resolves
        /// the controller's style id, with true as the second argument.
        /// </summary>
        private UO8i.zO8b CurrentBaseStyle()
        {
            vAUD.LAU7 styleSheet = StyleSheet;
            if (styleSheet == null)
            {
                return null;
            }
            return styleSheet.GAO5(Controller.GetStyleId(), true);
        }

        /// <summary>
        /// Collects the controller properties that differ from the current base style. Base style
        /// properties are read with the selector from TAO9, filtered to the panel's capabilities by
        /// UO5d, and each controller property that passes eA1T and is not WA1W-equal to its base
        /// value is kept. When yV7Q accepts the pO5p-filtered overrides and DO5W returns null, a
        /// determinate FONT_NAME is added, and otherwise the pO5p overrides are removed.
        /// </summary>
        private List<tA1v.lA1f> GetStyleOverrides()
        {
            List<tA1v.lA1f> overrides = new List<tA1v.lA1f>();
            var styleProperties = StyleSheet.KAUC(CurrentBaseStyle()).GetProps(vAUD.LAU7.TAO9());
            foreach (var baseProperty in VOPp.oOP2.UO5d(styleProperties, Capabilities))
            {
                tA1v.lA1f current = Controller.GetProperty(baseProperty.Name);
                if (XA19.eA1s.eA1T(current) && !current.WA1W(baseProperty))
                {
                    overrides.Add(current);
                }
            }
            if (eVaz.mVap.yV7Q(VOPp.oOP2.WO53(overrides, VOPp.oOP2.pO5p)) && tA1v.lA1f.op_Equality(VOPp.oOP2.DO5W(overrides), null))
            {
                var fontName = Controller.GetProperty(Quaratia.Constants.PName.FONT_NAME);
                if (!fontName.Indeterminate)
                {
                    overrides.Add(fontName);
                }
                else
                {
                    overrides = eVaz.mVap.lVD1<tA1v.lA1f>(VOPp.oOP2.UO5G(overrides, VOPp.oOP2.pO5p));
                }
            }

            return overrides;
        }

        /// <summary>
        /// Only when yV7Q accepts the override list does this pass the editor a P1QO built from the
        /// base style, the overrides, and two editor values, through ycM1.
        /// </summary>
        protected void Lrw3(object sender, b14t.c14w e)
        {
            List<tA1v.lA1f> overrides = GetStyleOverrides();
            if (eVaz.mVap.yV7Q(overrides))
            {
                Lc1K.Mc1u editor = DiagramEditor;
                editor.ycM1(new X1QA.P1QO(CurrentBaseStyle(), overrides,
                    editor.kc9V(), editor.rcAT(true)), true);
            }
        }

        /// <summary>
        /// When tO5i accepts the current base style, Hgpq is called with that style. Otherwise Hgpq
        /// is called with the style sheet's YFr7(null), and a non-null result is passed to VBL.
        /// </summary>
        protected void JrwG(object sender, b14t.c14w e)
        {
            UO8i.zO8b baseStyle = CurrentBaseStyle();
            if (VOPp.oOP2.tO5i(baseStyle))
            {
                SgpM.ggpA.Hgpq(Client, baseStyle);
                return;
            }
            var style = SgpM.ggpA.Hgpq(Client, StyleSheet.YFr7(null));
            if (style != null)
            {
                ((Aj4.mj5)Client.OLnh()).VBL(style, true);
            }
        }

        /// <summary>
        /// Resets the drop-down to the controller's style before calling Hgpq with null.
        /// </summary>
        protected void OrwE(object sender, b14t.c14w e)
        {
            RefreshBaseStyleSelection();
            SgpM.ggpA.Hgpq(Client, null);
        }

        /// <summary>
        /// Wired to two controller selection events in AttachHandlers. The base-style panel and the
        /// visibility tooltip both depend on what is selected.
        /// </summary>
        private void OnSelectionChanged(object sender, System.EventArgs e)
        {
            RefreshBaseStylePanel();
            RefreshVisibilityToolTip();
        }

        /// <summary>
        /// Picks one resource label for more than one selected object and another for one or none,
        /// and prefixes a second resource string chosen by the button's dOyz(). The text is run
        /// through UIVh. When the button's YOs7() is true, YOFg.tOFM() is called after the tooltip
        /// changes.
        /// </summary>
        private void RefreshVisibilityToolTip()
        {
            string selectionLabel = (DiagramEditor.NcjE().Count > 1) ? lLQ0.ELQe.ULf1(55026) : lLQ0.ELQe.ULf1(55010);
            oOIL.zOIq visibleButton = crtz.GetKeyFromValue(PName.VISIBLE);
            if (visibleButton == null)
            {
                return;
            }
            visibleButton.ToolTip = AIVB.sIVi.UIVh(((visibleButton.dOyz()) ? (lLQ0.ELQe.ULf1(55058)) : (lLQ0.ELQe.ULf1(55044))) + selectionLabel);
            if (visibleButton.YOs7())
            {
                XOFN.YOFg.tOFM();
            }
        }
        #endregion

        #region base style code
        protected Yrdj.krdT GrtS()
        {
            return baseStylePanel;
        }

        protected void Ertu(Yrdj.krdT a)
        {
            baseStylePanel = a;
        }

        /// <summary>
        /// Passes GetStyleOverrides as a method, not as a list, so the panel computes overrides
        /// whenever it needs them. Nothing happens until a subclass has set a panel through Ertu.
        /// </summary>
        private void RefreshBaseStylePanel()
        {
            Yrdj.krdT panel = GrtS();
            if (panel == null)
            {
                return;
            }
            panel.Update(BaseStyleDropDown(), CurrentBaseStyle(), Capabilities, GetStyleOverrides);
        }

        /// <summary>
        /// Walks every descendant of the container and records a container-to-property pair for
        /// each registered button, drop-down, toggle or numeric box found. Sliders and style
        /// editors are not looked up.
        /// </summary>
        protected void mrwm(XOFN.YOFg a)
        {
            foreach (XOFN.YOFg child in global::Prototype.Library.Core.ControlExtensions.Descendants(a))
            {
                if (child is oOIL.zOIq button && crtz.ContainsKey(button))
                {
                    controlProperties.Add(a, crtz[button]);
                }
                if (child is Quaratia.Components.ComboBox dropDown && rrdc.ContainsKey(dropDown))
                {
                    controlProperties.Add(a, rrdc[dropDown]);
                }
                if (child is HUwh.IUwm toggle && toggleButtons.ContainsKey(toggle))
                {
                    controlProperties.Add(a, toggleButtons[toggle]);
                }
                if (child is mUmu.NumericTextBox box && numericBoxes.ContainsKey(box))
                {
                    controlProperties.Add(a, numericBoxes[box]);
                }
            }
        }
        #endregion

        #region Theme or type drop-down updates
        /// <summary>
        /// Null when no drop-down is registered for BASE_STYLE. RefreshBaseStyleList checks this,
        /// and urtq returns early on a null drop-down.
        /// </summary>
        private Quaratia.Components.ComboBox BaseStyleDropDown()
        {
            return rrdc.GetKeyFromValue(PName.BASE_STYLE);
        }

        /// <summary>
        /// The order matters. The item list is rebuilt and assigned first, then the controller gets
        /// iMdQ(), and only then are the selection and the base-style panel refreshed, so they
        /// match the new items.
        /// </summary>
        private void RefreshBaseStyleList()
        {
            if (BaseStyleDropDown() == null)
            {
                return;
            }
            baseStyleItems = bNgR.TNgC.ANNQ<UO8i.zO8b>(StyleSheet.uAAc(), StyleSheet.DefaultStyle, false);
            BaseStyleDropDown().Items = baseStyleItems;
            Controller.iMdQ();
            RefreshBaseStyleSelection();
            RefreshBaseStylePanel();
        }
        #endregion

        #region Formatting control utility method
        /// <summary>
        /// Shorthand for vrwQ with Regular size, Panel context and no offset.
        /// </summary>
        protected Quaratia.Components.ComboBox Mrwo(object value, Quaratia.Constants.PName property, int width, IEnumerable<XOFN.YOFg> items, string toolTip = null)
        {
            return vrwQ(value, property, width, items, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, toolTip, 0d);
        }

        /// <summary>
        /// Creates a styled dropdown.
        /// </summary>
        /// <param name="property">The style key for this control</param>
        /// <param name="items">Items of this control</param>
        /// <param name="toolTip">Tooltip to show when user hovers over control</param>
        /// <returns>The dropdown</returns>
        protected Quaratia.Components.ComboBox vrwQ(object value, Quaratia.Constants.PName property, int width, IEnumerable<XOFN.YOFg> items, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, string toolTip, double offset = 0d)
        {
            // The first item is a label whose text comes from a resource and whose CrdO value is
            // the value argument, so choosing that label stands for that value. The other items
            // follow in their given order. Only item selection and the opening event are wired
            // here; all other drop-down handlers come from AttachHandlers.
            nUd5.yUdP label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = lLQ0.ELQe.ULf1(31276);
            label.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            label.Font = B12G.C123.v128().iUY9();
            CrdO[label] = value;
            List<XOFN.YOFg> allItems = eVaz.mVap.lVD1<XOFN.YOFg>(items);
            allItems.Insert(0, label);
            Quaratia.Components.ComboBox dropDown = new Quaratia.Components.ComboBox();
            dropDown.MaxDropDownItems = 100;
            dropDown.EOgo(true);
            dropDown.eOgK(false);
            dropDown.DOr8(size);
            dropDown.OOrb(context);
            dropDown.Width = 118;
            dropDown.Items = allItems;
            dropDown.OpenOnClick = true;
            dropDown.DefaultIndex = width;
            dropDown.ToolTip = toolTip;
            dropDown.DropDownWidth = 85d;
            dropDown.gOgH(true);

            dropDown.nON7(OnDropDownItemSelected);
            dropDown.DropDownOpening += OnDropDownSyncRequested;
            rrdc[dropDown] = property;

            return dropDown;
        }

        /// <summary>
        /// Creates a styled dropdown with an icon.
        /// </summary>
        protected Quaratia.Components.ComboBox Urwf(string icon, object value, Quaratia.Constants.PName property, int width, IEnumerable<XOFN.YOFg> items, Quaratia.Platform.ControlSize size, Quaratia.Platform.ControlContext context, string toolTip, double offset = 0d)
        {
            // Like vrwQ, with an icon adornment and a width taken from the control size. The icon
            // image is swapped for a theme image whenever the current theme's vUBR() is true.
            oOIL.zOIq iconButton = new oOIL.zOIq();
            iconButton.Image = pU1q.HU1M.DU1L(icon);
            iconButton.JOyk(false);
            iconButton.nOIp(size);
            iconButton.dOIW(image => gUig.yUir.Current.vUBR() ? gUig.yUir.zUBD().BUgJ().pABp() : image);

            nUd5.yUdP label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.Text = lLQ0.ELQe.ULf1(31276);
            label.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            label.Font = B12G.C123.v128().iUY9();
            CrdO[label] = value;
            List<XOFN.YOFg> allItems = eVaz.mVap.lVD1<XOFN.YOFg>(items);
            allItems.Insert(0, label);
            Quaratia.Components.ComboBox dropDown = new Quaratia.Components.ComboBox();
            dropDown.MaxDropDownItems = 100;
            dropDown.EOgo(true);
            dropDown.qOgZ(true);
            dropDown.eOgK(true);
            dropDown.DOr8(size);
            dropDown.OOrb(context);
            global::Geometry.Size2D controlSize = B12G.C123.v128().MUiP(size);
            dropDown.Width = controlSize.Width;
            dropDown.Items = allItems;
            dropDown.OpenOnClick = true;
            dropDown.DefaultIndex = width;
            dropDown.ToolTip = toolTip;
            dropDown.DropDownWidth = 85d;
            dropDown.gOgH(true);

            dropDown.SetAdornment(iconButton);
            dropDown.nON7(OnDropDownItemSelected);
            dropDown.DropDownOpening += OnDropDownSyncRequested;
            rrdc[dropDown] = property;

            return dropDown;
        }

        protected oOIL.zOIq rrwv(object value, EAkj.xAkT icon)
        {
            // Builds a drop-down item for the value through TNgC.aNNU, recording it in CrdO so
            // selection and reverse lookup work, with the same theme-dependent image swap as Urwf.
            return bNgR.TNgC.aNNU<object>(value, icon, CrdO, image => gUig.yUir.Current.vUBR() ? gUig.yUir.zUBD().BUgJ().pABp() : image);
        }

        /// <summary>
        /// Before the list opens, it selects the item whose CrdO value equals the controller's
        /// current value from SFgy(). No match gives a null key, which is passed on to dOrf as it
        /// is.
        /// </summary>
        private void OnDropDownSyncRequested(object sender, B148.r144 e)
        {
            Quaratia.Components.ComboBox dropDown = (Quaratia.Components.ComboBox)sender;
            dropDown.dOrf(CrdO.GetKeyFromValue(Controller.GetProperty(rrdc[dropDown]).SFgy()));
        }

        /// <summary>
        /// Places a label and a drop-down side by side in the container, with the drop-down's X
        /// offset by the label width. The adornment copies the image of the first item, so items
        /// must not be empty and the first item must be a zOIq.
        /// </summary>
        protected Quaratia.Components.ComboBox Xrwe(XOFN.YOFg container, global::Quaratia.Geometry.Vector2D location, string text, double labelWidth, IEnumerable<XOFN.YOFg> items, string toolTip = null)
        {
            nUd5.yUdP label = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.UO9S(false);
            label.Font = B12G.C123.v128().TUYB();
            label.VerticalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            label.Text = text;
            label.Size = new global::Geometry.Size2D(labelWidth, brtD);
            label.Location = location;
            Quaratia.Components.ComboBox dropDown = new Quaratia.Components.ComboBox();
            dropDown.bOrp(gUig.yUir.Current.IU3b());
            dropDown.EOgo(true);
            dropDown.OpenOnClick = true;
            dropDown.qOgZ(true);
            dropDown.Size = jrt7;
            dropDown.Location = new global::Quaratia.Geometry.Vector2D(location.X + label.Width, location.Y);  // side by side with label
            dropDown.Items = items;
            dropDown.ToolTip = toolTip;

            dropDown.nON7(OnDropDownItemSelected);

            oOIL.zOIq iconButton = new oOIL.zOIq();
            iconButton.Image = ((oOIL.zOIq)eVaz.mVap.First<XOFN.YOFg>(items)).Image;
            iconButton.NOyQ(false);
            iconButton.JOyk(false);
            dropDown.SetAdornment(iconButton);

            container.vOFS(label, true);
            container.vOFS(dropDown, true);
            return dropDown;
        }

        /// <summary>
        /// Creates a linked button through drwW with an icon loaded by name. Clicking it sets its
        /// value's Info.Value to true and commits.
        /// </summary>
        protected oOIL.zOIq srw0(HMfC.RMfD value, string icon)
        {
            oOIL.zOIq button = drwW(value, pU1q.HU1M.DU1L(icon));
            button.GOLJ(OnLinkedButtonClicked);
            return button;
        }
        #endregion

        /// <summary>
        /// Unlike most factories, this one uses Add rather than the indexer to record the button.
        /// </summary>
        protected oOIL.zOIq yrwX(Quaratia.Constants.PName property, EAkj.xAkT icon, bool toggle = false, bool large = false, global::Quaratia.Geometry.Vector2D location = default, string toolTip = null)
        {
            oOIL.zOIq button = GrwZ(icon, toggle, large, location, toolTip);
            crtz.Add(button, property);
            return button;
        }

        /// <summary>
        /// A toggle is registered by property. OnToggleChanged writes only VISIBLE, and
        /// RefreshControl passes the controller property to the toggle's iUwo.
        /// </summary>
        protected HUwh.IUwm trwS(Quaratia.Constants.PName property, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Mini)
        {
            HUwh.IUwm toggle = new HUwh.IUwm(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55072)),
                                             Quaratia.Platform.ControlSize.Regular,
                                             true,
                                             false,
                                             false,
                                             true);
            toggle.zUtG(size);
            toggle.JUtx(true);
            toggleButtons.Add(toggle, property);
            return toggle;
        }

        /// <summary>
        /// Creates a numeric box bounded by minimum and maximum and registers it, so
        /// OnNumericValueChanged writes its edits and RefreshControl fills it.
        /// </summary>
        protected mUmu.NumericTextBox erwu(long minimum, long maximum, double width, Quaratia.Constants.PName property, string toolTip = null, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, bool allowDecimals = false, string unit = null)
        {
            mUmu.NumericTextBox box = new mUmu.NumericTextBox(allowDecimals, true, unit);
            box.VUvY(size);
            box.SetMinimum(minimum);
            box.SetMaximum(maximum);
            box.Width = width;
            box.nUff(true);
            box.PUfd(false);
            box.ToolTip = toolTip;
            numericBoxes[box] = property;

            return box;
        }

        /// <summary>
        /// Always registered as LINE_SPACING, so its edits are converted by wAo5 with 72 in
        /// OnNumericValueChanged.
        /// </summary>
        protected wU6V.JU6c ErwK(double width, string toolTip = null, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular)
        {
            wU6V.JU6c box = new wU6V.JU6c(Controller);
            box.VUvY(size);
            box.Width = width;
            box.ToolTip = toolTip;
            numericBoxes[box] = Quaratia.Constants.PName.LINE_SPACING;

            return box;
        }

        /// <summary>
        /// The start value comes from gO41.mO8r for the property and is cast to double, so that
        /// entry must hold a double. Only the slider's text box b0T is registered, in numericBoxes,
        /// so its edits reach the controller through OnNumericValueChanged.
        /// </summary>
        protected a0L.S0q Qrwl(string label, double minimum, double maximum, double step, Quaratia.Constants.PName property)
        {
            a0L.S0q slider = new a0L.S0q(label, minimum, maximum, step, true, 43d, 1d, true, 177d);
            slider.b0T.SetIntegersOnly(true);
            slider.d0j.nOAg(step);
            double defaultValue = (double)CO4U.gO41.mO8r[property];
            slider.b0T.SetRawValue(defaultValue);
            slider.d0j.Value = defaultValue;
            numericBoxes[slider.b0T] = property;
            return slider;
        }

        private void OnLinkedButtonClicked(object sender, b14t.c14w e)
        {
            linkedButtons[(oOIL.zOIq)sender].Info.Value = true;
            CommitChanges();
        }

        private void OnLinkedValueChanged(object sender, System.EventArgs e)
        {
            HMfC.RMfD value = (HMfC.RMfD)sender;
            linkedButtons.GetKeyFromValue(value).nO94(value.VMvM());
        }

        /// <summary>
        /// BOLD and ITALIC go through the typeface-aware setters. For BULLETED_LIST with a current
        /// LAAh, turning on keeps the indent but raises 0 to 1: indent 0 gives kAAQ(1) and indent 3
        /// gives kAAQ(3). With no LAAh value the choices are MAA7 and HAAk. An indeterminate button
        /// writes nothing, but CommitChanges still runs.
        /// </summary>
        private void OnButtonClicked(object sender, System.EventArgs e)
        {
            oOIL.zOIq button = (oOIL.zOIq)sender;
            PName property = crtz[button];
            switch (property)
            {
                case PName.BOLD:
                    ApplyBold(button);
                    break;
                case PName.ITALIC:
                    ApplyItalic(button);
                    break;
                case PName.BULLETED_LIST:
                    DAAo.LAAh? listStyle = Controller[property] as DAAo.LAAh?;
                    if (!button.Indeterminate)
                    {
                        if (listStyle.HasValue)
                        {
                            Controller[property] = button.dOyz() ? DAAo.LAAh.kAAQ(System.Math.Max(listStyle.Value.IndentLevel, 1)) : DAAo.LAAh.HAAk;
                        }
                        else
                        {
                            Controller[property] = button.dOyz() ? DAAo.LAAh.MAA7 : DAAo.LAAh.HAAk;
                        }
                    }
                    break;
                default:
                    if (!button.Indeterminate)
                    {
                        Controller[property] = button.dOyz();
                    }
                    break;
            }
            CommitChanges();
        }

        /// <summary>
        /// The pair from Bcxd() is cast to LayoutAlignment values in the order horizontal,
        /// vertical, and replaces the controller's image alignment.
        /// </summary>
        private void OnImageAlignmentChanged(object sender, System.EventArgs e)
        {
            (int horizontal, int vertical) = drdx.Bcxd();
            Controller.ImageAlignment = new global::Alignment.AlignmentPair((Quaratia.Platform.LayoutAlignment)horizontal, (Quaratia.Platform.LayoutAlignment)vertical);
            CommitChanges();
        }

        /// <summary>
        /// The selected index is cast straight to AxStringAlignment, so the order of buttons in a
        /// group must match that enum. Crt9 adds left, center, right and justified for horizontal,
        /// and top, middle and bottom for vertical.
        /// </summary>
        private void OnAlignmentChanged(object sender, System.EventArgs e)
        {
            KOUv.ButtonGroup<oOIL.zOIq> alignment = (KOUv.ButtonGroup<oOIL.zOIq>)sender;
            PName property = ird1[alignment];
            if (property == PName.HORIZONTAL_ALIGNMENT)
            {
                Controller.HorizontalAlignment = (Quaratia.Platform.AxStringAlignment)alignment.SelectedIndex;
            }
            else if (property == PName.VERTICAL_ALIGNMENT)
            {
                Controller.VerticalAlignment = (Quaratia.Platform.AxStringAlignment)alignment.SelectedIndex;
            }
            CommitChanges();
        }

        /// <summary>
        /// Only VISIBLE is written, as the inverse of Selected, and an indeterminate toggle writes
        /// nothing. Other toggle properties still reach CommitChanges.
        /// </summary>
        private void OnToggleChanged(object sender, System.EventArgs e)
        {
            HUwh.IUwm toggle = (HUwh.IUwm)sender;
            PName property = toggleButtons[toggle];
            if (property == PName.VISIBLE && !toggle.Indeterminate)
            {
                Controller[property] = !toggle.Selected;
            }
            CommitChanges();
        }

        /// <summary>
        /// Empty text is ignored. Properties that jIHM accepts are stored as fractions, so 50
        /// becomes 0.5. Font size is checked by WUiF against the style property and the document
        /// DPI. On failure, the box either keeps its text when tOHB() is true or is reset from the
        /// style. Line and character spacing are converted by wAo5 with 72, and anything else is
        /// stored as entered.
        /// </summary>
        private void OnNumericValueChanged(object sender, System.EventArgs e)
        {
            mUmu.NumericTextBox box = (mUmu.NumericTextBox)sender;
            if (!EVXj.StringExtensions.IsNotNullOrEmpty(box.Text))
            {
                return;
            }
            PName property = numericBoxes[box];
            if (nI9b.oI9j.jIHM(property))
            {
                Controller[property] = box.Value / 100d;
                return;
            }
            double value;
            switch (property)
            {
                case PName.FONT_SIZE:
                    if (!gUig.yUir.WUiF(Controller.Style.iOJq(), box.Value.ToString(), Client.DocumentBaseDpi))
                    {
                        if (box.tOHB())
                        {
                            return;
                        }
                        box.ApplyProperty(Controller.Style.iOJq(), Client.DocumentBaseDpi);
                    }
                    Controller[property] = Controller.Style.iOJq().Value;
                    return;
                case PName.LINE_SPACING:
                case PName.CHARACTER_SPACING:
                    value = FontServices.FontSpec.wAo5(box.Value, 72d);
                    break;
                default:
                    value = box.Value;
                    break;
            }
            Controller[property] = value;
        }

        /// <summary>
        /// The new value is written inside a commit scope, so any running preview ends first and
        /// the targets get their qI6E call after the write.
        /// </summary>
        private void OnSliderValueChanged(object sender, System.EventArgs e)
        {
            PName property = GetSliderProperty(sender, out fOO0.eOOe slider);
            using (CommitScope(property))
            {
                Controller[property] = GetSliderValue(property, slider);
            }
        }

        /// <summary>
        /// Uses the same percent rule as the numeric boxes: for properties jIHM accepts, a slider
        /// at 75 yields 0.75.
        /// </summary>
        private double GetSliderValue(Quaratia.Constants.PName property, fOO0.eOOe slider)
        {
            if (nI9b.oI9j.jIHM(property))
            {
                return slider.Value / 100d;
            }
            return slider.Value;
        }

        private Quaratia.Constants.PName GetSliderProperty(object sender, out fOO0.eOOe slider)
        {
            slider = (fOO0.eOOe)sender;
            return sliders[slider];
        }

        /// <summary>
        /// A drag starts the preview at once. BeginPreview may still decline it, for example when
        /// there are 25 or more targets.
        /// </summary>
        private void OnSliderDragStarted(object sender, System.EventArgs e)
        {
            PName property = GetSliderProperty(sender, out fOO0.eOOe slider);
            BeginPreview(property);
        }

        /// <summary>
        /// Each drag step reschedules the preview with the latest value, with fromSelection false.
        /// </summary>
        private void OnSliderDragging(object sender, System.EventArgs e)
        {
            PName property = GetSliderProperty(sender, out fOO0.eOOe slider);
            SchedulePreview(property, GetSliderValue(property, slider), false);
        }

        /// <summary>
        /// Enter commits the typed text: the drop-down gets COF5, the event gets d158(true), and
        /// the edit is committed.
        /// </summary>
        private void OnDropDownTextCommitted(object sender, O155.J15P e)
        {
            ((Quaratia.Components.ComboBox)sender).COF5();
            e.d158(true);
            CommitChanges();
        }

        /// <summary>
        /// Three paths. An item with a CrdO value is written inside a commit scope, and only border
        /// width, button size, line ends and image repeat are accepted; any other property throws.
        /// Properties that LI9w accepts apply the item as a base style and open the editor. A
        /// linked button item sets its value. All three paths end with COF5, CommitChanges and
        /// C14R(true).
        /// </summary>
        private void OnDropDownItemSelected(object sender, B148.r144 e)
        {
            Quaratia.Components.ComboBox dropDown = (Quaratia.Components.ComboBox)sender;
            XOFN.YOFg item = e.o147();
            PName property = rrdc[dropDown];
            if (item != null && CrdO.ContainsKey(item))
            {
                object value = CrdO[item];
                switch (property)
                {
                    case PName.BORDER_WIDTH:
                    case PName.BUTTON_SIZE:
                    case PName.LINE_ENDS:
                    case PName.IMAGE_REPEAT:
                        using (CommitScope(property))
                        {
                            Controller[property] = value;
                        }
                        break;
                    default:
                        throw new System.Exception(string.Format(lLQ0.ELQe.ULf1(55088), property));
                }
            }
            else if (nI9b.oI9j.LI9w(property))
            {
                using (CommitScope(PName.BASE_STYLE))
                {
                    ApplyBaseStyle(dropDown.hOrQ(), true);
                }
            }
            else if (item is oOIL.zOIq button)
            {
                linkedButtons[button].Info.Value = true;
            }
            dropDown.COF5();
            CommitChanges();
            e.C14R(true);
        }

        /// <summary>
        /// Drop-downs whose iOgh() is true only end the preview here and apply nothing. The others
        /// apply their current value inside the commit scope.
        /// </summary>
        private void OnDropDownValueCommitted(object sender, System.EventArgs e)
        {
            Quaratia.Components.ComboBox dropDown = (Quaratia.Components.ComboBox)sender;
            using (CommitScope(rrdc[dropDown]))
            {
                if (!dropDown.iOgh())
                {
                    ApplyDropDownValue(dropDown);
                }
            }
        }

        /// <summary>
        /// jrdr.Info is disabled while PickImage runs and enabled again after it returns. When no
        /// image comes back, IMAGE is left unchanged.
        /// </summary>
        protected void Lrtx(object sender, System.EventArgs e)
        {
            if (jrdr.Info != null)
            {
                jrdr.Info.IsEnabled = false;
            }
            SOWk.CacheableImageSource? image = global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PickImage(true);
            if (jrdr.Info != null)
            {
                jrdr.Info.IsEnabled = true;
            }
            if (image.HasValue)
            {
                Controller[PName.IMAGE] = image.Value;
            }
        }

        /// <summary>
        /// Clears the image by writing CacheableImageSource.Empty, not null.
        /// </summary>
        protected void Artr(object sender, System.EventArgs e)
        {
            Controller[PName.IMAGE] = SOWk.CacheableImageSource.Empty;
        }

        /// <summary>
        /// A font name shown through FrdH is mapped back to its stored name before it is applied.
        /// For font size, text that WUiF rejects is replaced by the current value formatted with
        /// bUi9. For baseline and letter case, an index of -1 writes nothing, and any other index
        /// is cast straight to the enum, so item order must match enum order.
        /// </summary>
        private void ApplyDropDownValue(Quaratia.Components.ComboBox dropDown)
        {
            PName property = rrdc[dropDown];
            switch (property)
            {
                case PName.BASE_STYLE:
                    ApplyBaseStyle(dropDown.hOrQ(), false);
                    break;
                case PName.FONT_NAME:
                    string fontName = dropDown.Text;
                    if (FrdH != null && FrdH.ContainsValue(fontName))
                    {
                        fontName = FrdH.GetKeyFromValue(fontName);
                    }
                    ApplyFontName(fontName);
                    break;
                case PName.FONT_SIZE:
                    if (!gUig.yUir.WUiF(Controller.Style.iOJq(), dropDown.Text, Client.DocumentBaseDpi))
                    {
                        dropDown.sOrk(gUig.yUir.bUi9(Controller.Style.iOJq(), Client.DocumentBaseDpi));
                    }
                    break;
                case PName.TEXT_BASELINE:
                    if (dropDown.cOrm() != -1)
                    {
                        Controller.TextBaseline = (Quaratia.Platform.Baseline)dropDown.cOrm();
                    }
                    break;
                case PName.LETTER_CASE:
                    if (dropDown.cOrm() != -1)
                    {
                        Controller.LetterCase = (Quaratia.Platform.LetterCasing)dropDown.cOrm();
                    }
                    break;
                case PName.TYPEFACE:
                    artc((gAm5.fAmP)dropDown.hOrQ());
                    break;
            }
        }

        /// <summary>
        /// The guard stays set during the whole refresh, so typeface-driven control changes do not
        /// write back. Bold and italic get both the value and the mixed state from eOI3. Each is
        /// enabled only when the capability allows it and the typeface supports it (XAoI and KAoO).
        /// </summary>
        private void RefreshTypefaceControls()
        {
            refreshingTypeface = true;
            eAhI.tAhV typeface = Controller.Style.TypefaceForRender;
            Quaratia.Components.ComboBox typefaceDropDown = rrdc.GetKeyFromValue(PName.TYPEFACE);
            if (typefaceDropDown != null)
            {
                typefaceDropDown.sOrk(typeface.LAoH());
            }
            oOIL.zOIq boldButton = crtz.GetKeyFromValue(PName.BOLD);
            if (boldButton != null)
            {
                boldButton.eOI3(typeface.Bold, typeface.mAhW());
                boldButton.nO94(StyleSupport.CapabilityExtensions.Bold(Capabilities) && typeface.XAoI());
            }
            oOIL.zOIq italicButton = crtz.GetKeyFromValue(PName.ITALIC);
            if (italicButton != null)
            {
                italicButton.eOI3(typeface.Italic, typeface.zAod);
                italicButton.nO94(StyleSupport.CapabilityExtensions.Italic(Capabilities) && typeface.KAoO());
            }
            refreshingTypeface = false;
        }

        /// <summary>
        /// Ignored during RefreshTypefaceControls and when the typeface is null. Otherwise the
        /// controller receives the typeface's DAm8().
        /// </summary>
        public void artc(gAm5.fAmP typeface)
        {
            if (refreshingTypeface)
            {
                return;
            }
            if (typeface != null)
            {
                Controller.SetTypeface(typeface.DAm8());
            }
        }

        private void ApplyBold(oOIL.zOIq button)
        {
            if (refreshingTypeface)
            {
                return;
            }
            if (!button.Indeterminate)
            {
                Controller.SetBold(button.dOyz());
            }
        }

        private void ApplyItalic(oOIL.zOIq button)
        {
            if (refreshingTypeface)
            {
                return;
            }
            if (!button.Indeterminate)
            {
                Controller.SetItalic(button.dOyz());
            }
        }

        /// <summary>
        /// A null or empty name is never written, so clearing the drop-down text leaves the font
        /// family unchanged.
        /// </summary>
        private void ApplyFontName(string fontName)
        {
            if (refreshingTypeface)
            {
                return;
            }
            if (string.IsNullOrEmpty(fontName))
            {
                return;
            }
            Controller.SetFontFamily(fontName);
        }

        /// <summary>
        /// Runs the whole refresh inside a scope built from SetSuspendCommit and suspendCommit, so
        /// CommitChanges does not run FocusTarget for changes the refresh itself causes. The font
        /// name is refreshed first, then the typeface controls if any of six font properties
        /// changed (for example only FONT_WEIGHT), and then every changed property one by one.
        /// </summary>
        private void OnControllerPropertiesChanged(object sender, QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> e)
        {
            using (YVS5.dVSP.QVS4(new bVak.tVal<bool>(SetSuspendCommit), suspendCommit))
            {
                List<PName> changed = eVaz.mVap.lVD1<PName>(e.Tooltip);
                if (changed.Contains(PName.FONT_NAME))
                {
                    RefreshFontName();
                }
                if (eVaz.mVap.tVDE<PName>(changed, new PName[] { PName.FONT_NAME, PName.FONT_WEIGHT, PName.FONT_STYLE, PName.FONT_STRETCH, PName.BOLD, PName.ITALIC }) > 0)
                {
                    RefreshTypefaceControls();
                }
                foreach (PName property in changed)
                {
                    RefreshControl(property);
                }
            }
        }

        /// <summary>
        /// Does nothing without a FONT_NAME drop-down. A mixed value shows empty text, and a FrdH
        /// key shows its mapped display name. The typeface list is rebuilt afterwards because it
        /// depends on the family.
        /// </summary>
        private void RefreshFontName()
        {
            if (!rrdc.ContainsValue(PName.FONT_NAME))
            {
                return;
            }
            Quaratia.DataModel.Properties.DataProperty<string> fontName = Controller.Style.tO8u();
            string name = fontName.Indeterminate ? "" : fontName.Value;
            if (FrdH != null && FrdH.ContainsKey(name))
            {
                name = FrdH[name];
            }
            rrdc.GetKeyFromValue(PName.FONT_NAME).sOrk(name);
            RefreshTypefaceList();
        }

        /// <summary>
        /// With a single family the list holds that family's typefaces, and with a mixed family it
        /// holds lAhx(). In the mixed case the drop-down also gets false from nO94.
        /// </summary>
        private void RefreshTypefaceList()
        {
            if (!rrdc.ContainsValue(PName.TYPEFACE))
            {
                return;
            }
            Quaratia.DataModel.Properties.DataProperty<string> fontName = Controller.Style.tO8u();
            Quaratia.Components.ComboBox typefaceDropDown = rrdc.GetKeyFromValue(PName.TYPEFACE);
            IEnumerable<gAm5.fAmP> typefaces = !fontName.Indeterminate ? gAm5.fAmP.XAm4(fontName.Value) : gAm5.fAmP.lAhx();
            typefaceDropDown.Items = typefaces;
            typefaceDropDown.nO94(StyleSupport.CapabilityExtensions.FontFamily(Capabilities) && !fontName.Indeterminate);
        }

        /// <summary>
        /// Items that are null or not in baseStyleItems only reset the selection. A style accepted
        /// by bO5r resets the selection and calls Hgpq with null. Otherwise openEditor decides
        /// between setting the controller's base style and passing the style to VBL. The selection
        /// is synced at the end in every case.
        /// </summary>
        private void ApplyBaseStyle(XOFN.YOFg item, bool openEditor)
        {
            if (item == null || !eVaz.mVap.IVRU<XOFN.YOFg>(baseStyleItems, item))
            {
                RefreshBaseStyleSelection();
                return;
            }
            UO8i.zO8b style = ((UOPu.iOPZ<UO8i.zO8b>)item).Style;
            if (VOPp.oOP2.bO5r(style))
            {
                RefreshBaseStyleSelection();
                SgpM.ggpA.Hgpq(Client, null);
                return;
            }
            if (!openEditor)
            {
                Controller.BaseStyle = style;
            }
            else
            {
                ((Aj4.mj5)Client.OLnh()).VBL(style, true);
            }
            RefreshBaseStyleSelection();
        }

        private void RefreshBaseStyleSelection()
        {
            urtq<UO8i.zO8b>(Controller.GetStyleId(), BaseStyleDropDown(), StyleSheet, baseStyleItems);
        }

        /// <summary>
        /// Resolves the id through the style sheet and uses the resolved style's id when it exists.
        /// With no matching item, a style that wO5b accepts shows its name with one tag, and
        /// anything else shows empty text. A matching item is selected and the drop-down gets a
        /// different tag. A null style sheet or drop-down does nothing.
        /// </summary>
        public static void urtq<TStyle>(System.Guid styleId, object dropDown, MAOu.pAOZ<TStyle> styles, IEnumerable<UOPu.iOPZ<TStyle>> items) where TStyle : CO4U.gO41
        {
            if (styles == null || dropDown == null)
            {
                return;
            }
            TStyle style = styles.GAO5(styleId, true);
            System.Guid id = style == null ? styleId : style.Id;
            UOPu.iOPZ<TStyle> item = VOPp.oOP2.OO5g<TStyle>(items, id);
            if (item == null)
            {
                if (style != null && VOPp.oOP2.wO5b(style))
                {
                    ((Quaratia.Components.ComboBox)dropDown).sOrk(style.Name);
                    ((XOFN.YOFg)dropDown).jLZp(lLQ0.ELQe.ULf1(55164));
                    return;
                }
                ((Quaratia.Components.ComboBox)dropDown).sOrk("");
                return;
            }
            ((XOFN.YOFg)dropDown).jLZp(lLQ0.ELQe.ULf1(33088));
            ((Quaratia.Components.ComboBox)dropDown).dOrf(item);
        }

        /// <summary>
        /// Checks control types in a fixed order. A registered button or drop-down handles the
        /// property and returns. Otherwise a slider, numeric box or toggle is updated, and then the
        /// style editor, image, alignment group and image alignment are each checked in turn.
        /// </summary>
        private void RefreshControl(Quaratia.Constants.PName property)
        {
            oOIL.zOIq button = crtz.GetKeyFromValue(property);
            if (button != null)
            {
                switch (property)
                {
                    case PName.FORE_GROUND_FILL:
                    case PName.FILL:
                    case PName.BORDER_FILL:
                        // A picker is updated only when one is registered and the controller value
                        // is not null, so a null fill leaves the picker showing its last color.
                        gAlY.qAlB fill = (gAlY.qAlB)Controller[property];
                        if (colorPickers.ContainsKey(property) && fill != null)
                        {
                            colorPickers[property].b5F((gAlY.qAlB)Controller[property]);
                        }
                        return;
                    case PName.LINE_ENDS:
                    case PName.TEXT_SHADOW:
                    case PName.IMAGE_FILTER:
                        // These buttons are not refreshed here. Their editors read
                        // Controller.Style through OnStyleEditorRefresh instead.
                        return;
                    case PName.OUTER_SHADOW:
                    case PName.INNER_SHADOW:
                        ((nQD.KQ7)button).FQC(Controller.Style[property]);
                        return;
                    case PName.BORDER_VISIBILITY:
                    case PName.CORNER_VISIBILITY:
                        ((GfF.QuaratiaValueControl)button).ApplyDynamicPanelState(Controller.Style[property]);
                        return;
                    case PName.BULLETED_LIST:
                        // The bullet button shows as on whenever the indent level is above 0, and
                        // as mixed when the property is indeterminate.
                        Quaratia.DataModel.Properties.DataProperty<DAAo.LAAh> listStyle = (Quaratia.DataModel.Properties.DataProperty<DAAo.LAAh>)Controller.GetProperty(property);
                        button.eOI3(listStyle.Value.IndentLevel > 0, listStyle.Indeterminate);
                        return;
                    case PName.VISIBLE:
                        string selectionLabel = (DiagramEditor.NcjE().Count > 1) ? lLQ0.ELQe.ULf1(55026) : lLQ0.ELQe.ULf1(55010);
                        button.UOIY((Quaratia.DataModel.Properties.DataProperty<bool>)Controller.GetProperty(property));
                        button.ToolTip = AIVB.sIVi.UIVh(((button.dOyz()) ? (lLQ0.ELQe.ULf1(55058)) : (lLQ0.ELQe.ULf1(55044))) + selectionLabel);
                        return;
                    default:
                        button.UOIY((Quaratia.DataModel.Properties.DataProperty<bool>)Controller.GetProperty(property));
                        return;
                }
            }

            Quaratia.Components.ComboBox dropDown = rrdc.GetKeyFromValue(property);
            if (dropDown != null)
            {
                if (nI9b.oI9j.LI9w(property))
                {
                    RefreshBaseStyleSelection();
                    return;
                }
                // Drop-downs whose iOgh() is true are not refreshed from the controller.
                if (dropDown.iOgh())
                {
                    return;
                }
                switch (property)
                {
                    case PName.FONT_SIZE:
                        dropDown.sOrk(gUig.yUir.bUi9(Controller.Style.iOJq(), Client.DocumentBaseDpi));
                        return;
                    case PName.IMAGE_REPEAT:
                        dropDown.dOrf(CrdO.GetKeyFromValue(Controller.GetProperty(rrdc[dropDown]).SFgy()));
                        return;
                    default:
                        // A null value is shown as empty text, and anything else as its
                        // ToString().
                        dropDown.sOrk((Controller[property] ?? "").ToString());
                        return;
                }
            }

            fOO0.eOOe slider = sliders.GetKeyFromValue(property);
            if (slider != null)
            {
                Quaratia.DataModel.Properties.DataProperty<double> sliderStyle = (Quaratia.DataModel.Properties.DataProperty<double>)Controller.GetProperty(property);
                double sliderValue = sliderStyle.Value;
                // Reverses the percent rule, so a stored 0.4 moves the slider to 40.
                if (nI9b.oI9j.jIHM(sliderStyle.Name))
                {
                    sliderValue = sliderValue * 100d;
                }
                slider.Value = sliderValue;
            }
            else
            {
                mUmu.NumericTextBox box = numericBoxes.GetKeyFromValue(property);
                if (box != null)
                {
                    box.ApplyProperty((Quaratia.DataModel.Properties.DataProperty<double>)Controller.GetProperty(property), Client.DocumentBaseDpi);
                }
                else
                {
                    HUwh.IUwm toggle = toggleButtons.GetKeyFromValue(property);
                    if (toggle != null)
                    {
                        toggle.iUwo((Quaratia.DataModel.Properties.DataProperty<bool>)Controller.GetProperty(property));
                    }
                }
            }

            AQJ.QuaratiaTextBox editor = styleEditors.GetKeyFromValue(property);
            if (editor != null)
            {
                editor.ApplyDynamicPanelState(Controller.GetProperty(property));
            }

            if (property == PName.IMAGE && jrdr != null && Controller[PName.IMAGE] != null)
            {
                jrdr.PUk7.aUk9((SOWk.CacheableImageSource)Controller[PName.IMAGE]);
                if (Xrdg != null)
                {
                    Xrdg.Pvz(jrdr.PUk7.jUks());
                }
            }

            KOUv.ButtonGroup<oOIL.zOIq> alignment = ird1.GetKeyFromValue(property);
            if (alignment != null && (property == PName.HORIZONTAL_ALIGNMENT || property == PName.VERTICAL_ALIGNMENT))
            {
                // A null value counts as AxStringAlignment.None. Each option is marked when its
                // index in the group (vOFK) equals the enum's integer, so with Center stored only
                // the option at Center's index is marked.
                int selected = (int)(Controller[property] ?? Quaratia.Platform.AxStringAlignment.None);
                foreach (oOIL.zOIq option in eVaz.mVap.qVkl<oOIL.zOIq>(alignment.mOsB()))
                {
                    option.NO1x(selected == alignment.vOFK(option));
                }
            }

            // This is the last step, so the early return on a null image alignment skips nothing.
            if (property == PName.IMAGE_ALIGNMENT && drdx != null)
            {
                object imageAlignment = Controller[PName.IMAGE_ALIGNMENT];
                if (imageAlignment == null)
                {
                    return;
                }
                global::Alignment.AlignmentPair alignmentValue = (global::Alignment.AlignmentPair)imageAlignment;
                drdx.Hcxm(((int)alignmentValue.Horizontal, (int)alignmentValue.Vertical));
            }
        }

        /// <summary>
        /// Each control's capability comes from Enum.Parse on GetCapabilityName, which throws
        /// ArgumentException when the name is not a Capabilities member. Bold and italic skip the
        /// generic flag test and also need the typeface's support. Fill and border fill derive two
        /// more flag names by adding resource suffixes to the property name, and pass those flags
        /// to W5o and u5d.
        /// </summary>
        protected virtual void LLSP()
        {
            foreach (var pair in crtz)
            {
                oOIL.zOIq button = pair.Key;
                PName property = pair.Value;
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(property));
                switch (property)
                {
                    case PName.BOLD:
                        button.nO94(StyleSupport.CapabilityExtensions.Bold(Capabilities) && Controller.Style.Typeface.XAoI());
                        continue;
                    case PName.ITALIC:
                        button.nO94(StyleSupport.CapabilityExtensions.Italic(Capabilities) && Controller.Style.Typeface.KAoO());
                        continue;
                    case PName.FORE_GROUND_FILL:
                        colorPickers[property].W5o(true);
                        break;
                    case PName.FILL:
                    case PName.BORDER_FILL:
                        UPw.ColorFillSelector picker = colorPickers[property];
                        Quaratia.Platform.Controls.Capabilities fillCapability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), nI9b.oI9j.Name(property) + lLQ0.ELQe.ULf1(55204));
                        picker.W5o(Capabilities.HasFlag(fillCapability));
                        Quaratia.Platform.Controls.Capabilities gradientCapability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), nI9b.oI9j.Name(property) + lLQ0.ELQe.ULf1(55226));
                        picker.u5d(Capabilities.HasFlag(gradientCapability));
                        // When FILL has no capability and every selected object is an ImageBox,
                        // Xrdg gets true from ong and the fill button is hidden. A Pryx panel
                        // instead gets false from WryL. With FILL capability present, the reverse
                        // is applied. The generic flag test below still runs in both cases.
                        if (capability == Quaratia.Platform.Controls.Capabilities.Fill && !Capabilities.HasFlag(capability)
                            && Client.Editor.Selection.Count > 0
                            && eVaz.mVap.All<eI6b.FI6j>(Client.Editor.Selection, obj => obj is Quaratia.DocumentModel.Objects.ImageBox))
                        {
                            if (this is cryr.Pryx hiddenFillPanel)
                            {
                                hiddenFillPanel.WryL(false);
                                break;
                            }
                            Xrdg.ong(true);
                            button.Visible = false;
                            break;
                        }
                        if (capability == Quaratia.Platform.Controls.Capabilities.Fill)
                        {
                            if (this is cryr.Pryx shownFillPanel)
                            {
                                shownFillPanel.WryL(true);
                            }
                            else
                            {
                                Xrdg.ong(false);
                                button.Visible = true;
                            }
                        }
                        break;
                }
                button.nO94(Capabilities.HasFlag(capability));
            }
            foreach (var pair in rrdc)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.nO94(Capabilities.HasFlag(capability));
            }
            foreach (var pair in numericBoxes)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.nO94(Capabilities.HasFlag(capability));
            }
            foreach (var pair in toggleButtons)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.nO94(Capabilities.HasFlag(capability));
            }
            foreach (var pair in ird1)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.nO94(Capabilities.HasFlag(capability));
            }
            // drdN follows the FontFamily flag and Xrdg follows the Image flag, because neither is
            // in the property maps.
            if (drdN != null)
            {
                drdN.nO94(Capabilities.HasFlag(Quaratia.Platform.Controls.Capabilities.FontFamily));
            }
            if (Xrdg != null)
            {
                Xrdg.nO94(Capabilities.HasFlag(Quaratia.Platform.Controls.Capabilities.Image));
            }
            // For style editors, nO94 is called on the editor's content, not on the editor itself.
            foreach (var pair in styleEditors)
            {
                Quaratia.Platform.Controls.Capabilities capability = (Quaratia.Platform.Controls.Capabilities)System.Enum.Parse(typeof(Quaratia.Platform.Controls.Capabilities), GetCapabilityName(pair.Value));
                pair.Key.content.nO94(Capabilities.HasFlag(capability));
            }
        }

        /// <summary>
        /// Names are compared to Capabilities members in LLSP. Several properties share one name:
        /// the four paddings share one, and FONT_NAME and TYPEFACE share another. Properties
        /// without a case use their own Name.
        /// </summary>
        private static string GetCapabilityName(Quaratia.Constants.PName property)
        {
            switch (property)
            {
                case PName.BASE_STYLE:
                    return lLQ0.ELQe.ULf1(55278);
                case PName.FONT_NAME:
                case PName.TYPEFACE:
                    return lLQ0.ELQe.ULf1(55254);
                case PName.FORE_GROUND_FILL:
                    return lLQ0.ELQe.ULf1(55300);
                case PName.HORIZONTAL_ALIGNMENT:
                    return lLQ0.ELQe.ULf1(55438);
                case PName.VERTICAL_ALIGNMENT:
                    return lLQ0.ELQe.ULf1(55472);
                case PName.PADDING_LEFT:
                case PName.PADDING_TOP:
                case PName.PADDING_RIGHT:
                case PName.PADDING_BOTTOM:
                    return lLQ0.ELQe.ULf1(55642);
                case PName.IMAGE_REPEAT:
                    return lLQ0.ELQe.ULf1(55526);
                case PName.IMAGE_ALIGNMENT:
                    return lLQ0.ELQe.ULf1(55502);
                case PName.OPACITY:
                    return lLQ0.ELQe.ULf1(55604);
                case PName.INNER_SHADOW:
                    return lLQ0.ELQe.ULf1(55552);
                case PName.PARAGRAPH_SPACING:
                    return lLQ0.ELQe.ULf1(55578);
                case PName.CHARACTER_SPACING:
                    return lLQ0.ELQe.ULf1(55320);
                case PName.TEXT_BASELINE:
                    return lLQ0.ELQe.ULf1(55356);
                case PName.LETTER_CASE:
                    return lLQ0.ELQe.ULf1(55384);
                case PName.STRIKE_THROUGH:
                    return lLQ0.ELQe.ULf1(55408);
                case PName.BULLETED_LIST:
                    return lLQ0.ELQe.ULf1(55622);
                default:
                    return nI9b.oI9j.Name(property);
            }
        }

        /// <summary>
        /// Builds the text section: a font-name row, a typeface and size row, a grid with the font
        /// color and line spacing, and an alignment row ending with the text options button. When a
        /// is true, vertical alignment is left out, the section's second text is empty, and the
        /// options popup uses its compact layout. The controls are registered as they are created,
        /// so this belongs inside KLSw.
        /// </summary>
        protected mtr.Jtx Crt9(bool a)
        {
            // font family
            Quaratia.Components.ComboBox fontNameDropDown = bNgR.TNgC.VNNH(230d, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Form, false, false);
            rrdc[fontNameDropDown] = PName.FONT_NAME;
            hOM0.wOMe fontNameRow = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null)
            {
                Vertical = false
            };
            fontNameRow.WOFX(new XOFN.YOFg[] { fontNameDropDown });

            // typeface, size and color
            Quaratia.Components.ComboBox typefaceDropDown = bNgR.TNgC.eNNb(162d, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Form);
            rrdc[typefaceDropDown] = PName.TYPEFACE;
            mUmu.NumericTextBox fontSizeBox = erwu((long)gUig.yUir.fUGC, (long)gUig.yUir.gUGR, 48d, PName.FONT_SIZE, null, Quaratia.Platform.ControlSize.Regular, false, null);
            // Besides the usual numeric handler, committing this box runs OnFontSizeCommitted,
            // which resets rejected text.
            fontSizeBox.OOjM(OnFontSizeCommitted);
            fontSizeBox.SetIntegersOnly(false);
            fontSizeBox.KO99(new BAW8.BoundingBox(19d, 0d, 0d, 0d));
            UPw.ColorFillSelector fontColor = Vrws(pU1q.HU1M.font_color_12, gUig.yUir.zUBD().PrimaryTextColor, PName.FORE_GROUND_FILL, Quaratia.Platform.ControlSize.RegularWide, Quaratia.Platform.ControlContext.Panel, "");
            hOM0.wOMe fontColorGroup = new hOM0.wOMe(false, 11d, true, new XOFN.YOFg[] { fontColor.e5y(), fontColor.X5j() });
            hOM0.wOMe typefaceRow = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null)
            {
                Vertical = false
            };
            typefaceRow.WOFX(new XOFN.YOFg[] { typefaceDropDown, fontSizeBox });

            // font line spacing
            wU6V.JU6c lineSpacingBox = ErwK(60d, null, Quaratia.Platform.ControlSize.Regular);
            WUWq.GridDefinition lineSpacingGroup = irtB(pU1q.HU1M.line_spacing, 14d, lineSpacingBox, 48d, 5d, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55666)));
            WUWq.GridDefinition colorRow = new WUWq.GridDefinition();
            colorRow.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            colorRow.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            colorRow.pUWp(8d);
            colorRow.KO99(new BAW8.BoundingBox(0d, 7d, 0d, 0d));
            colorRow.WOFX(new XOFN.YOFg[] { fontColorGroup, new XOFN.YOFg(), lineSpacingGroup });

            mtr.Jtx section = new mtr.Jtx(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55694)),
                                          a ? "" : lLQ0.ELQe.ULf1(55718),
                                          false, false, -1d, false);

            hOM0.wOMe optionsRow = new hOM0.wOMe(false, 3d, true, (IEnumerable<XOFN.YOFg>)null);
            drdN = CreateTextOptionsButton(a);
            drdN.KO99(new BAW8.BoundingBox(5d, 0d, 0d, 0d));
            drdN.ToolTip = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55730));
            optionsRow.vOFS(drdN, true);

            hOM0.wOMe alignmentRow = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null)
            {
                Vertical = false
            };
            alignmentRow.KO99(new BAW8.BoundingBox(0d, 5d, 0d, 0d));

            // The order of these four buttons sets the index OnAlignmentChanged casts to
            // AxStringAlignment.
            POUh.SimpleButtonGroup horizontalAlignment = new POUh.SimpleButtonGroup(true, System.Array.Empty<oOIL.zOIq>());
            lrtT(horizontalAlignment);
            ird1[horizontalAlignment] = Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT;
            horizontalAlignment.qOUn(new oOIL.zOIq[]
            {
                GrwZ(pU1q.HU1M.left_align, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55768))),
                GrwZ(pU1q.HU1M.center_align, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55792))),
                GrwZ(pU1q.HU1M.right_align, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55820))),
                GrwZ(pU1q.HU1M.justified_align, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35884))),
            });
            alignmentRow.vOFS(horizontalAlignment, true);

            if (!a)
            {
                POUh.SimpleButtonGroup verticalAlignment = new POUh.SimpleButtonGroup(true, System.Array.Empty<oOIL.zOIq>());
                lrtT(verticalAlignment);
                ird1[verticalAlignment] = Quaratia.Constants.PName.VERTICAL_ALIGNMENT;
                verticalAlignment.qOUn(new oOIL.zOIq[]
                {
                    GrwZ(pU1q.HU1M.top, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35902))),
                    GrwZ(pU1q.HU1M.middle, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35924))),
                    GrwZ(pU1q.HU1M.bottom, false, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35952))),
                });
                alignmentRow.vOFS(verticalAlignment, true);
            }
            alignmentRow.vOFS(optionsRow, true);

            hOM0.wOMe content = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            content.IOM4(11d);
            content.Width = 230d;
            content.WOFX(new XOFN.YOFg[] { fontNameRow, typefaceRow, colorRow, alignmentRow });

            vUEa.oUEl container = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Stretch, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
            container.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Far;
            // Fills the section's width minus the section's HtD() value, with a fixed height of
            // 150.
            container.Size = new global::Geometry.Size2D(Width - section.HtD(), 150d);
            container.KO99(new BAW8.BoundingBox(0d, 0d, 15d, 10d));
            container.Content = content;
            section.Xtt(container);
            return section;
        }

        /// <summary>
        /// Inside a commit scope, a font size that WUiF rejects resets the box from the style's
        /// current value. Accepted sizes are written through OnNumericValueChanged, not here.
        /// </summary>
        private void OnFontSizeCommitted(object sender, System.EventArgs e)
        {
            mUmu.NumericTextBox box = (mUmu.NumericTextBox)sender;
            PName property = numericBoxes[box];
            using (CommitScope(property))
            {
                if (property == PName.FONT_SIZE)
                {
                    if (!gUig.yUir.WUiF(Controller.Style.iOJq(), box.Value.ToString(), Client.DocumentBaseDpi))
                    {
                        box.ApplyProperty(Controller.Style.iOJq(), Client.DocumentBaseDpi);
                    }
                }
            }
        }

        /// <summary>
        /// Makes the group single-choice, which OnAlignmentChanged relies on when it reads one
        /// SelectedIndex.
        /// </summary>
        protected static void lrtT(KOUv.ButtonGroup<oOIL.zOIq> a)
        {
            a.ExclusiveSelection = true;
            a.ButtonSize = Quaratia.Platform.ControlSize.Regular;
            a.ButtonContext = Quaratia.Platform.ControlContext.AlignmentControl;
            a.Height = brtD;
            a.PUWJ(3);
        }

        /// <summary>
        /// Puts a caption under a control. When the measured label is wider than the control, the
        /// control is first wrapped in a centered box as wide as the label. For example, a 40-wide
        /// control with a 64-wide label gets a 64-wide wrapper, and the panel is 64 wide.
        /// </summary>
        public static hOM0.wOMe rrtb(object control, object label)
        {
            XOFN.YOFg content = (XOFN.YOFg)control;
            double contentWidth = content.Width;
            global::Geometry.Size2D labelSize = XOFN.YOFg.bOFb(label, B12G.C123.v128().TUYB(), 10000d, true);
            double labelWidth = labelSize.Width;
            if (labelWidth > contentWidth)
            {
                vUEa.oUEl centered = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Center, Quaratia.Platform.LayoutAlignment.Stretch, default(BAW8.BoundingBox));
                centered.Size = new global::Geometry.Size2D(labelWidth, content.Height);
                centered.Content = content;
                content = centered;
            }
            hOM0.wOMe panel = new hOM0.wOMe(true, 3d, true, (IEnumerable<XOFN.YOFg>)null);
            nUd5.yUdP caption = new nUd5.yUdP((string)label, null, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Micro, true);
            panel.WOFX(new XOFN.YOFg[] { content, caption });
            panel.Width = System.Math.Max(labelWidth, contentWidth);
            return panel;
        }

        /// <summary>
        /// A two-column grid: the caption in the first column and the control in a fixed column
        /// equal to the control's current width.
        /// </summary>
        public static WUWq.GridDefinition rrti(object label, object control, int spacing = 2, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Micro)
        {
            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Fixed(((XOFN.YOFg)control).Width, double.MinValue) });
            grid.PUWJ(spacing);
            nUd5.yUdP caption = new nUd5.yUdP((string)label, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, size, true);
            grid.WOFX(new XOFN.YOFg[] { caption, (XOFN.YOFg)control });
            return grid;
        }

        /// <summary>
        /// Two fixed columns, the icon width and the control width, with the given spacing, for
        /// example 14 and 48 for line spacing in Crt9.
        /// </summary>
        public static WUWq.GridDefinition irtB(object icon, double iconWidth, object control, double controlWidth, double spacing = 3d, string toolTip = "")
        {
            WUWq.GridDefinition grid = new WUWq.GridDefinition();
            grid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy });
            grid.iUWR(new iU02.GridSize[] { iU02.GridSize.Fixed(iconWidth, double.MinValue), iU02.GridSize.Fixed(controlWidth, double.MinValue) });
            grid.PUWJ(spacing);
            SUao.nUah iconImage = new SUao.nUah((EAkj.xAkT)icon)
            {
                ToolTip = toolTip
            };
            grid.WOFX(new XOFN.YOFg[] { iconImage, (XOFN.YOFg)control });
            return grid;
        }

        /// <summary>
        /// Builds the popup behind the text options button. The bullet, bold, italic, underline and
        /// strike buttons are registered in crtz through yrwX, and the baseline drop-down as
        /// TEXT_BASELINE. Character spacing runs from -100 to 1000 in steps of 0.1. The letter-case
        /// drop-down is registered in both layouts but placed in the menu only in the full one,
        /// which also adds the text shadow editor.
        /// </summary>
        private jv7.avk CreateTextOptionsButton(bool compact)
        {
            int sideMargin = 15;
            nUd5.yUdP styleHeader = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55846)).ToUpper(), gUig.yUir.Current.PUYh(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            styleHeader.jLZp(lLQ0.ELQe.ULf1(31070));
            styleHeader.KO99(new BAW8.BoundingBox(sideMargin, 10d, sideMargin, 0d));

            hOM0.wOMe styleButtons = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null)
            {
                Vertical = false
            };
            styleButtons.IOM4(3d);
            styleButtons.WOFX(new XOFN.YOFg[]
            {
                yrwX(PName.BULLETED_LIST, pU1q.HU1M.bullets, true, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35740))),
                yrwX(PName.BOLD, pU1q.HU1M.bold, true, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(44602))),
                yrwX(PName.ITALIC, pU1q.HU1M.italic, true, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55880))),
                yrwX(PName.UNDERLINE, pU1q.HU1M.underline, true, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55896))),
                yrwX(PName.STRIKE_THROUGH, pU1q.HU1M.strikethrough, true, false, default(global::Quaratia.Geometry.Vector2D), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55408))),
            });
            styleButtons.KO99(new BAW8.BoundingBox(sideMargin, 0d, sideMargin, 0d));

            Quaratia.Components.ComboBox baselineDropDown = bNgR.TNgC.nNNB(new global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.Baseline>());
            nUd5.yUdP baselineHeader = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55918)).ToUpper(), gUig.yUir.Current.PUYh(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            baselineHeader.jLZp(lLQ0.ELQe.ULf1(31070));
            hOM0.wOMe textGroup = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            textGroup.IOM4(10d);
            textGroup.WOFX(new XOFN.YOFg[] { baselineHeader, baselineDropDown });
            textGroup.KO99(new BAW8.BoundingBox(sideMargin, 0d, sideMargin, 15d));
            rrdc[baselineDropDown] = Quaratia.Constants.PName.TEXT_BASELINE;

            // font case
            Quaratia.Components.ComboBox letterCaseDropDown = bNgR.TNgC.ANNY(new global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, Quaratia.Platform.LetterCasing>());
            nUd5.yUdP letterCaseHeader = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55938)).ToUpper(), gUig.yUir.Current.PUYh(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            letterCaseHeader.jLZp(lLQ0.ELQe.ULf1(31070));
            letterCaseHeader.KO99(new BAW8.BoundingBox(0d, 6d, 0d, 0d));
            rrdc[letterCaseDropDown] = PName.LETTER_CASE;

            nUd5.yUdP spacingHeader = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(55964)).ToUpper(), gUig.yUir.Current.PUYh(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            spacingHeader.jLZp(lLQ0.ELQe.ULf1(31070));
            spacingHeader.KO99(new BAW8.BoundingBox(0d, 6d, 0d, 0d));
            mUmu.NumericTextBox characterSpacing = erwu(-100L, 1000L, 38d, Quaratia.Constants.PName.CHARACTER_SPACING, null, Quaratia.Platform.ControlSize.Regular, true, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(31112)));
            characterSpacing.SetIntegersOnly(false);
            characterSpacing.SetStep(0.1);

            hOM0.wOMe menuContent = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            menuContent.IOM4(10d);
            menuContent.Width = 169d;

            if (compact)
            {
                textGroup.WOFX(new XOFN.YOFg[]
                {
                    spacingHeader,
                    new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Baseline, default(BAW8.BoundingBox))
                    {
                        Content = characterSpacing
                    }
                });
                menuContent.WOFX(new XOFN.YOFg[] { styleHeader, styleButtons, new c67.n6k(), textGroup });
            }
            else
            {
                nUd5.yUdP shadowHeader = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56002)).ToUpper(), gUig.yUir.Current.PUYh(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
                shadowHeader.jLZp(lLQ0.ELQe.ULf1(31070));
                shadowHeader.KO99(new BAW8.BoundingBox(sideMargin, 0d, sideMargin, 0d));
                XOFN.YOFg textShadow = wrwr(Quaratia.Constants.PName.TEXT_SHADOW, true, null).content;
                textShadow.KO99(new BAW8.BoundingBox(sideMargin, 0d, sideMargin, 10d));
                // Replaces the margin set earlier, dropping the 15 bottom space that the compact
                // layout keeps.
                textGroup.KO99(new BAW8.BoundingBox(sideMargin, 0d, sideMargin, 0d));
                textGroup.WOFX(new XOFN.YOFg[]
                {
                    letterCaseHeader,
                    letterCaseDropDown,
                    spacingHeader,
                    new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Near, Quaratia.Platform.LayoutAlignment.Baseline, default(BAW8.BoundingBox))
                    {
                        Content = characterSpacing
                    }
                });
                menuContent.WOFX(new XOFN.YOFg[] { styleHeader, styleButtons, new c67.n6k(), textGroup });
                menuContent.vOFS(new c67.n6k(), true);
                menuContent.vOFS(shadowHeader, true);
                menuContent.vOFS(textShadow, true);
            }

            JU8a.Popup menu = new JU8a.Popup(true);
            menu.Content = menuContent;
            menu.CloseOnClickOutside = true;

            jv7.avk button = new jv7.avk(pU1q.HU1M.overflow_icon, menu, Quaratia.Platform.ControlSize.Regular, Quaratia.Platform.ControlContext.Panel, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56028)), false);
            button.JOyk(false);
            return button;
        }

        /// <summary>
        /// Turns a drop-down's current choice into a preview value. Font size and line spacing
        /// parse the selected item's text when XOrD() is true and the typed text otherwise, with d
        /// as the conversion base, and return null when parsing fails. Base style returns the id of
        /// either kind of style item. Border width, button size and line ends look up c, and
        /// unhandled properties give null.
        /// </summary>
        public static object xrt3<TValue>(object a, Quaratia.Constants.PName b, global::TwoWayCollections.TwoWayDictionary<XOFN.YOFg, TValue> c, double d = 72)
        {
            XOFN.YOFg selectedItem = ((Quaratia.Components.ComboBox)a).rOrK();
            string typedText = ((XOFN.YOFg)a).Text;
            string selectedText = (selectedItem == null) ? null : selectedItem.Text;
            switch (b)
            {
                case PName.BASE_STYLE:
                    {
                        System.Guid? styleId = selectedItem is UOPu.iOPZ<UO8i.zO8b> styleItem ? styleItem.Style.Id : (System.Guid?)null;
                        System.Guid? widgetStyleId = selectedItem is UOPu.iOPZ<OOzw.gOzE> widgetStyleItem ? widgetStyleItem.Style.Id : (System.Guid?)null;
                        return styleId ?? widgetStyleId;
                    }
                case PName.FONT_NAME:
                    {
                        return selectedText;
                    }
                case PName.FONT_SIZE:
                    {
                        var check = gUig.yUir.aUis((((Quaratia.Components.ComboBox)a).XOrD()) ? (selectedText) : (typedText), d);
                        if (check.Item1)
                        {
                            return check.Item2;
                        }
                        return null;
                    }
                case PName.LINE_SPACING:
                    {
                        var check = gUig.yUir.MUiA((((Quaratia.Components.ComboBox)a).XOrD()) ? (selectedText) : (typedText), d);
                        if (check.Item1)
                        {
                            return check.Item2;
                        }
                        return null;
                    }
                case PName.BORDER_WIDTH:
                case PName.BUTTON_SIZE:
                case PName.LINE_ENDS:
                    {
                        return c[selectedItem];
                    }
                case PName.TYPEFACE:
                    {
                        return ((gAm5.fAmP)selectedItem)?.DAm8();
                    }
            }
            return null;
        }

        /// <summary>
        /// Converts a numeric box's value for the property. Opacity is a percentage, so 80 gives
        /// 0.8. Font size is reparsed with 72 as the base and gives null when rejected. Other
        /// listed properties return the raw value, and unlisted ones give null.
        /// </summary>
        public static object rrtE(object a, PName b)
        {
            switch (b)
            {
                case PName.OPACITY:
                    {
                        return ((mUmu.NumericTextBox)a).Value / 100d;
                    }
                case PName.CORNER_RADIUS:
                case PName.CHARACTER_SPACING:
                case PName.LINE_SPACING:
                case PName.PADDING_LEFT:
                case PName.PADDING_TOP:
                case PName.PADDING_RIGHT:
                case PName.PADDING_BOTTOM:
                case PName.BORDER_WIDTH:
                    {
                        return ((mUmu.NumericTextBox)a).Value;
                    }
                case PName.FONT_SIZE:
                    {
                        double size = ((mUmu.NumericTextBox)a).Value;
                        var check = gUig.yUir.aUis(size.ToString(), 72d);
                        if (check.Item1)
                        {
                            return check.Item2;
                        }
                        return null;
                    }
            }
            return null;
        }

        /// <summary>
        /// Called by the scope in OnControllerPropertiesChanged, which passes it the value that
        /// CommitChanges checks.
        /// </summary>
        private void SetSuspendCommit(bool suspend)
        {
            suspendCommit = suspend;
        }
    }
}
