/*
 * A dialog for editing an attributed text and inserting references into it. The text box and an
 * options panel sit side by side above a row list. Choosing a row adds a link to the text for the
 * current link target. The insert-variable link opens a picker, and the chosen variable is
 * formatted into the text at the caret. One formatting controller is shared by the options panel
 * and the key handler, and it is retargeted to the text box on every edit.
 */
using System;
using Quaratia.Constants;

namespace QuaratiaRP
{
    public partial class CiteLinkEditor : CNUY.lNUB
    {
        /// <summary>
        /// Bold, italic and underline toggles go through this controller, whether they come from
        /// keys or from the options panel.
        /// </summary>
        private readonly TextFormatting.TextFormatController _insertVariableTracker;
        private readonly Quaratia.Platform.Controls.Capabilities _typingCapabilities;
        private jUo0.bUoe _textbox;
        private OptionsPanel _optionsPanel;
        private readonly BIpd.yIpt _primarySource;
        private readonly YAA2.NAAJ _secondarySource;
        private arzF.IrzL _rowList;
        private YOL6.TOLR _insertVariableLink;
        private Sgg7.pggk _variablePicker;
        private readonly SIDp.xID2 _diagramEditor;
        private readonly qsM.MsA _project;
        /// <summary>
        /// Must be assigned by the caller before the insert-variable link is clicked, since its
        /// GlobalVariableSet is read then.
        /// </summary>
        private dIDy.DesignDocument _variableScope;
        private XOFN.YOFg _firstOption;

        public CiteLinkEditor(TNOc.DialogControl element, qsM.MsA project, SIDp.xID2 diagramEditor, lyIT.IyIH linkTarget, BIpd.yIpt primarySource, YAA2.NAAJ secondarySource) : base(element)
        {
            dLvA.DLvO.MTTr();
            TNUd().Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(142872));
            TNUd().MinimumSize = new global::Geometry.Size2D(500d, 520d);
            TNUd().InitialSize = new global::Geometry.Size2D(600d, 520d);
            // These fields are set before InitializeComponent because it reads Client, Diagram,
            // both sources, the tracker and the capabilities.
            _project = project;
            _diagramEditor = diagramEditor;
            _insertVariableTracker = new TextFormatting.TextFormatController(new UO8i.zO8b((cOam.GOad) null, lLQ0.ELQe.ULf1(51504), true), project.qLnu().InsertLink);
            _typingCapabilities = Quaratia.Platform.Controls.Capabilities.All;
            _primarySource = primarySource;
            _secondarySource = secondarySource;
            InitializeComponent();
            // This must come after InitializeComponent, because the setter forwards to _rowList,
            // which is created there.
            LinkTarget = linkTarget;
            // Focus is moved to the text box each time the window is shown.
            TNUd().Shown += new EventHandler(Reload_LinkEditor);
        }
      
        private void Reload_LinkEditor(object sender, EventArgs e)
        {
            _textbox.Focus();
        }

        private SIDp.xID2 Diagram
        {
            get { return _diagramEditor; }
        }
        private qsM.MsA Client
        {
            get { return _project; }
        }

        private eI6b.FI6j PrimaryDataSource
        {
            // This is null when the source is not an eI6b.FI6j, and Data then returns null too.
            get { return (object) _primarySource as eI6b.FI6j; }
        }

        private eI6b.FI6j SecondaryDataSource
        {
            get { return (object) _secondarySource as eI6b.FI6j; }
        }

        public RIkh.WIkm Data
        {
            get
            {
                if (PrimaryDataSource != null)
                    return PrimaryDataSource.Data;
                return null;
            }
        }

        public RIkh.WIkm SecondaryData
        {
            get
            {
                if (SecondaryDataSource != null)
                    return SecondaryDataSource.Data;
                return null;
            }
        }

        public dIDy.DesignDocument VariableScope
        {
            get { return _variableScope; }
            set { _variableScope = value; }
        }

        public c17M.P17A AttributedString
        {
            get
            {
                // The text box's string has j17e applied before it is returned, so the value read
                // here can differ from the one last assigned.
                c17M.P17A attributedString = _textbox.AttributedString;
                attributedString.j17e();
                return attributedString;
            }
            set
            {
                _textbox.AttributedString = value;
            }
        }

        public lyIT.IyIH LinkTarget
        {
            // The row list stores the link target, so this property has no backing field of its
            // own.
            get { return _rowList.nrz3(); }
            private set { _rowList.przG(value); }
        }
        
        public void InitializeComponent()
        {
            WUWq.GridDefinition outerStack = new WUWq.GridDefinition();
            outerStack.pUWp(CNUY.lNUB.pNU6);
            outerStack.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.PUWI });
            outerStack.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            nUd5.yUdP headerLabel = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            headerLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(142896));

            WUWq.GridDefinition editStack = new WUWq.GridDefinition();
            editStack.pUWp(15d);
            editStack.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
            editStack.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });

            jUo0.bUoe textbox = new jUo0.bUoe();
            textbox.Capabilities = StyleSupport.CapabilityExtensions.Remove(Quaratia.Platform.Controls.Capabilities.AllFont | Quaratia.Platform.Controls.Capabilities.NumberedList | Quaratia.Platform.Controls.Capabilities.AllHorizontalAlign | Quaratia.Platform.Controls.Capabilities.Links | Quaratia.Platform.Controls.Capabilities.CharacterSpacing | Quaratia.Platform.Controls.Capabilities.TextBaseline | Quaratia.Platform.Controls.Capabilities.Strikethrough, Quaratia.Platform.Controls.Capabilities.Links);
            textbox.rUoz(true);
            textbox.dUoa(true);
            textbox.DLlo(lLQ0.ELQe.ULf1(78658));
            _textbox = textbox;
            _textbox.aOT9(new EventHandler<q1JU.P1J1>(Textbox_StateChanged));
            _textbox.JOjU(new EventHandler(LinkText_TextChanged));
            editStack.vOFS(_textbox, true);

            oOIL.zOIq insertVariableLink = new oOIL.zOIq();
            insertVariableLink.Link = true;
            insertVariableLink.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(78594));
            insertVariableLink.UO9S(true);
            insertVariableLink.Font = B12G.C123.v128().iUY9();
            insertVariableLink.KO99(new BAW8.BoundingBox(5d, 20d, 0d, 0d));
            _insertVariableLink = insertVariableLink;
            _insertVariableLink.GOLJ(new EventHandler<b14t.c14w>(InsertVariableLink_Click));

            _variablePicker = new Sgg7.pggk(_insertVariableLink);
            _variablePicker.Ngg8(new EventHandler<Sgg7.pggk.HV1L>(VariablePicker_VariableChosen));

            _optionsPanel = new OptionsPanel(Client, _insertVariableTracker, _typingCapabilities);
            _firstOption = _optionsPanel.mOFa(0);
            _optionsPanel.AddControl(_insertVariableLink);

            YUp2.JUpJ scrollPanel = new YUp2.JUpJ();
            scrollPanel.MUzj(true);
            scrollPanel.RO9Q(260d);
            scrollPanel.eUzG(true);
            scrollPanel.Content = _optionsPanel;
            scrollPanel.eOsH(Quaratia.Platform.BorderStyle.None);
            scrollPanel.SUzs(new BAW8.BoundingBox(0d));
            editStack.vOFS(scrollPanel, true);

            _rowList = new arzF.IrzL(Client, Diagram, _primarySource, _secondarySource);
            _rowList.KO99(new BAW8.BoundingBox(0d, CNUY.lNUB.YNUP, 0d, 0d));
            _rowList.Arzw(new EventHandler<Trzu.RrzS>(RowList_RowChosen));

            outerStack.WOFX(new XOFN.YOFg[] { headerLabel, editStack, _rowList });
            vOFS(outerStack, true);
        }

        private void LinkText_TextChanged(object sender, EventArgs args)
        {
            // Each edit points the tracker at the text box's kUoJ result, so the next toggle works
            // on the current text.
            _insertVariableTracker.SetTarget(_textbox.kUoJ());
        }
        
        private void Textbox_StateChanged(object sender, q1JU.P1J1 args)
        {
            // Any change of text box state makes the options panel run COF5.
            _optionsPanel.COF5();
        }
        
        protected internal override void OL0r(S18i.p18b args)
        {
            AxKeys key = args.Q18m();
            // This is compared against the exact combined flag value, so the key and modifiers
            // must match exactly. Handled keys are marked with J18n(true) and still passed to the
            // base handler.
            if (key == (AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control))
            {
                _insertVariableTracker.ToggleBold();
                args.J18n(true);
            }
            else if (key == (AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control))
            {
                _insertVariableTracker.ToggleItalic();
                args.J18n(true);
            }
            else if (key == (AxKeys.U | AxKeys.Control))
            {
                _insertVariableTracker.ToggleUnderline();
                args.J18n(true);
            }
            base.OL0r(args);
        }

        private void RowList_RowChosen(object sender, Trzu.RrzS args)
        {
            global::Quaratia.Editors.Variables.LocalVariableRow row = args.Row;
            pLxA.ALxO link = new pLxA.ALxO();
            link.eLxM(args.Text, row.Name);
            uqp8.kqp4.Hqp2(null);
            // A link built from the row's text and name is attached to the current link target.
            // The result is assigned back so that the text box shows it.
            c17M.P17A attributedString = AttributedString.n17a();
            attributedString.G17k(LinkTarget, link);
            AttributedString = attributedString;
        }

        private void InsertVariableLink_Click(object sender, EventArgs args)
        {
            _variablePicker.Agg4(VariableScope.GlobalVariableSet, LinkTarget, Data, SecondaryData, false);
            _variablePicker.IggP();
        }

        private void VariablePicker_VariableChosen(object sender, Sgg7.pggk.HV1L args)
        {
            string format;
            // One of two format strings is chosen by caret position, and the variable's hV1F value
            // fills its placeholder.
            if (IsCaretInsideBrackets())
                format = lLQ0.ELQe.ULf1(51946);
            else
                format = lLQ0.ELQe.ULf1(78714);
            _textbox.mUoP(string.Format(format, (object) args.hV1F()));
            _textbox.Focus();
        }
        
        private bool IsCaretInsideBrackets()
        {
            string text = _textbox.Text;
            if (text.Length == 0)
                return false;
            // The selected range is excluded, and its end is clamped to the text length before the
            // tail is taken.
            long selectionStart = _textbox.jUo7();
            long selectionLength = _textbox.IUoC();
            string before = EVXj.StringExtensions.SubstringRange(text, 0L, selectionStart);
            string after = EVXj.StringExtensions.SubstringFrom(text, Math.Min((long) text.Length, selectionStart + selectionLength));
            // Returns true only when marker 1982 occurs before the selection later than any marker
            // 1990, and marker 1990 occurs after the selection before any marker 1982. For
            // example, with 1982 at index 3 and 1990 at index 1 in the head, and 1990 at 2 and
            // 1982 at 5 in the tail, the result is true.
            if (before.LastIndexOf(lLQ0.ELQe.ULf1(1982), StringComparison.Ordinal) <= before.LastIndexOf(lLQ0.ELQe.ULf1(1990), StringComparison.Ordinal))
                return false;
            if (!after.Contains(lLQ0.ELQe.ULf1(1990)))
                return false;
            if (!after.Contains(lLQ0.ELQe.ULf1(1982)))
                return true;
            return after.IndexOf(lLQ0.ELQe.ULf1(1982), StringComparison.Ordinal) >= after.IndexOf(lLQ0.ELQe.ULf1(1990), StringComparison.Ordinal);
        }

        private partial class OptionsPanel : yrEC.nrED
        {
            protected override void KLSw()
            {
                Vertical = true;
                RO9Q(230d);
                IOM4(0d);
                // The panel is a vertical stack 230 wide. It starts with one option control, and
                // AddControl appends to it.
                WOFX(new XOFN.YOFg[] { CreateOptionControl() });
            }

            protected override bool zLSt()
            {
                return false;
            }

            protected override bool rLSd()
            {
                return false;
            }

            internal void AddControl(XOFN.YOFg control)
            {
                // Null controls are ignored, so adding one does nothing.
                if (control != null)
                    vOFS(control, true);
            }

            private XOFN.YOFg CreateOptionControl()
            {
                XOFN.YOFg control = Crt9(true).Utw();
                // The width is fixed at 230 and the height is kept, so the control lines up with
                // the panel width set in KLSw.
                global::Geometry.Size2D size = new global::Geometry.Size2D(230d, control.Size.Height);
                control.Size = size;
                control.BO9L(size);
                return control;
            }
        }
    }
}
