/*
 * Builds a grid panel holding a title label, a bordered row with the prototype URL label and a
 * copy button, and a note label with a text box. It exposes workspace, prototype name, id, URL and
 * note values to its owner. Setting PrototypeUrl fills the URL label and raises
 * PrototypeUrlChanged. Clicking or hovering the URL label does nothing until a non-empty URL has
 * been stored. The copy button's click is forwarded through CopyClicked.
 */
using System;

namespace Publishing
{
    public class PublishedPrototypePanel : WUWq.GridDefinition, mNja.ONjl, cNj7.WNjk
    {
        private oOIL.zOIq _copyButton;
        private nUd5.yUdP _urlLabel;
        private nUd5.yUdP _titleLabel;
        private vUEa.oUEl _urlContainer;
        private jUo0.bUoe _noteTextBox;
        private string _workspaceName;
        private string _prototypeUrl;
        /// <summary>
        /// Stays null until the first PrototypeUrlChanged subscription, so every use checks for
        /// null first.
        /// </summary>
        private pIyO.SimpleWeakEvent _prototypeUrlChangedHandlers;
        private string _prototypeName;
        private string _prototypeId;
        /// <summary>
        /// Created in the constructor and never replaced, so CopyClicked and OnCopyButtonClicked
        /// need no null check.
        /// </summary>
        private readonly pIyO.SimpleWeakEvent _copyClickedHandlers;
        public PublishedPrototypePanel()
        {
            dLvA.DLvO.MTTr();
            // Created before BuildComponents, which wires the copy button to OnCopyButtonClicked,
            // which raises this list.
            _copyClickedHandlers = new pIyO.SimpleWeakEvent();
            this.KO99(CNUY.lNUB.hNUR);
            this.BuildComponents();
        }

        public Quaratia.Platform.WindowlessControls.PublishType PublishType
        {
            get
            {
                // Fixed value: this panel reports Overwrite whatever URL, name or id it holds.
                return Quaratia.Platform.WindowlessControls.PublishType.Overwrite;
            }
        }

        private void BuildComponents()
        {
            // Four GridSize entries here, and four children are added to this panel in order:
            // title label, URL row, note label, note text box.
            this.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.VUWy,
				iU02.GridSize.PUWI
			});
            this.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.PUWI
			});

            nUd5.yUdP temp = new nUd5.yUdP("", (OSCv.jOs8)null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            temp.HorizontalAlignment = Quaratia.Platform.AxStringAlignment.Center;
            temp.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145892));
            _titleLabel = temp;

            vOFS(_titleLabel, true);

            WUWq.GridDefinition urlLayout = new WUWq.GridDefinition();
            // The URL row has one entry here and two below, the second fixed at 31.0, for its two
            // children: the URL container and the copy button.
            urlLayout.bUWD(new iU02.GridSize[]
			{
			iU02.GridSize.Fixed(36.0, double.MinValue)});
            urlLayout.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.PUWI,
				iU02.GridSize.Fixed(31.0, double.MinValue)
			});

            _urlContainer = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, new BAW8.BoundingBox());

            temp = new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            temp.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(146010));
            _urlLabel = temp;

            // The label sits inside _urlContainer, whose Width and Padding the PrototypeUrl setter
            // reads to fit the text.
            _urlContainer.Content = _urlLabel;

            _urlLabel.jOTf(new System.EventHandler(OnUrlLabelHoverChanged));
            _urlLabel.GOLJ(new System.EventHandler<b14t.c14w>(OnUrlLabelClicked));

            _copyButton = new VOVB.LOVi();
            _copyButton.KO99(new BAW8.BoundingBox(0.0, 5.0, 5.0, 5.0));
            _copyButton.GOLJ(new System.EventHandler<b14t.c14w>(OnCopyButtonClicked));

            urlLayout.WOFX(new XOFN.YOFg[]
			{
				_urlContainer,
				_copyButton
			});
            urlLayout.KO99(new BAW8.BoundingBox(0.0, 15.0, 0.0, 44.0));
            // The URL row's border is drawn by OnUrlLayoutPaint rather than by a border style.
            urlLayout.OOH6(new System.EventHandler<f1JK.i1Ju>(OnUrlLayoutPaint));
            vOFS(urlLayout, true);

            nUd5.yUdP noteLabel = new nUd5.yUdP("", (OSCv.jOs8)null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            noteLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145330));
            noteLabel.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 5.0));
            jUo0.bUoe noteTextBox = new jUo0.bUoe();
            noteTextBox.dUoa(false);
            noteTextBox.Font = gUig.yUir.Current.TUYB();
            noteTextBox.EO9n(106.0);
            noteTextBox.eOsH(Quaratia.Platform.BorderStyle.FixedSingle);
            noteTextBox.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 5.0));
            _noteTextBox = noteTextBox;

            WOFX(new XOFN.YOFg[]
			{
                noteLabel,
				_noteTextBox
			});
        }

        public string WorkspaceName
        {
            set
            {
                _workspaceName = value;
            }
            get
            {
                return _workspaceName;
            }
        }

        public string PrototypeUrl
        {
            set
            {
                _prototypeUrl = value;

                // Padding is set before the text is computed, because the width passed to sNHj is
                // the container's Width minus this Padding.Width.
                _urlContainer.Padding = new BAW8.BoundingBox(8, 3, 6, 3);
                _urlLabel.Font = gUig.yUir.Current.iUY9().GAo7();
                // The label shows what sNHj returns for the URL, the space left inside the padding
                // and the new font, while _prototypeUrl keeps the full value used on click.
                _urlLabel.Text = GNHq.bNHM.sNHj(
                    value,
                    _urlContainer.Width - _urlContainer.Padding.Width, 
                    _urlLabel.Font);

                _urlLabel.Cursor = BMwZ.mMwX.wMwR();

                // Handlers run after the label is updated but before COF6 is called on the
                // container.
                RaisePrototypeUrlChanged(System.EventArgs.Empty);

                _urlContainer.COF6(false, false);
            }
            get
            {
                return _prototypeUrl;
            }
        }

        public event System.EventHandler PrototypeUrlChanged
        {
            add
            {
                // The list is created lazily on first subscription.
                if (this._prototypeUrlChangedHandlers == null)
                    this._prototypeUrlChangedHandlers = new pIyO.SimpleWeakEvent();

                this._prototypeUrlChangedHandlers.Add(value, true);
            }
            remove
            {
                // Nothing was ever added, so there is nothing to remove.
                if (this._prototypeUrlChangedHandlers == null)
                    return;

                this._prototypeUrlChangedHandlers.Remove(value);
            }
        }

        private void RaisePrototypeUrlChanged(System.EventArgs e)
        {
            if (this._prototypeUrlChangedHandlers != null)
            {
                this._prototypeUrlChangedHandlers.Raise(this, e);
            }
        }

        /// <summary>
        /// Getter for the publish area for notes
        /// </summary>
        public string PublishNote
        {
            get
            {
                // Read live from the text box on each call, so it reflects whatever is typed at
                // that moment.
                return _noteTextBox.Text;
            }
        }

        private void OnUrlLabelHoverChanged(object sender, System.EventArgs e)
        {
            {
                // No URL yet: the hover effect is skipped, so the label does not react before
                // PrototypeUrl is set.
                if (!EVXj.StringExtensions.IsNotNullOrEmpty(this._prototypeUrl))
                {
                    return;
                }

                // The cast holds because this handler is attached only to _urlLabel.
                nUd5.yUdP label = (nUd5.yUdP)sender;
                bool flag = label.YOs7();
                label.Font = label.Font.PAoR();
                // The result of YOs7 picks which of two strings goes to jLZp, so entering and
                // leaving the label switch between them.
                label.jLZp((flag ? lLQ0.ELQe.ULf1(145396) : lLQ0.ELQe.ULf1(33088)));
                return;
            }
        }

        private void OnUrlLabelClicked(object sender, b14t.c14w e)
        {
            // Checks the property, which returns the same field that is passed to TLpL below.
            if (!EVXj.StringExtensions.IsNotNullOrEmpty(this.PrototypeUrl))
            {
                return;
            }
            B12G.C123.O127().TLpL(this._prototypeUrl);
        }

        public string PrototypeName
        {
            set
            {
                _prototypeName = value;
            }
            get
            {
                return _prototypeName;
            }
        }

        public string PrototypeId
        {
            set
            {
                _prototypeId = value;
            }
            get
            {
                return _prototypeId;
            }
        }

        public event System.EventHandler CopyClicked
        {
            add
            {
                this._copyClickedHandlers.Add(value, true);
            }
            remove
            {
                this._copyClickedHandlers.Remove(value);
            }
        }

        private void OnCopyButtonClicked(object sender, b14t.c14w e)
        {
            // Subscribers receive the copy button, not this panel, as sender, along with the
            // button's own event args.
            this._copyClickedHandlers.Raise(sender, e);
        }

        private void OnUrlLayoutPaint(object sender, f1JK.i1Ju e)
        {
            // The cast holds because this handler is attached only to the URL row grid.
            WUWq.GridDefinition layout = (WUWq.GridDefinition)sender;
            xAkU.PAk1 graphics = e.a1Jl();
            AAfl.ShapePath border = new AAfl.ShapePath(1.0, Quaratia.Platform.BoxModel.BorderBox);
            // Traces a rounded rectangle with radius 2.0 on all corners over the rectangle from
            // wO9U.
            border.AddRoundedRectangle((NA5v.GA5f)layout.wO9U(), 2.0, Quaratia.Platform.Position.All);
            KABK.fABu borderColor = gUig.yUir.zUBD().PrimaryBorderColor;
            // Uses the current PrimaryBorderColor at each paint, so the color follows the active
            // theme values.
            graphics.nFgu(borderColor.VABz(1.0), border);
        }
	}
}
