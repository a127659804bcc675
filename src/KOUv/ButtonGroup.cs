/*
 * Arranges a set of zOIq-derived buttons in one grid row and keeps their size, checked state and
 * keyboard focus in step. Assigning Buttons rebuilds the row's grid sizes and children, and each
 * attached button passes through SLpZ, which applies ButtonSize and subscribes the handlers that
 * call COF6 or update the selection. SelectedButton is the single path that unchecks the previous
 * button and raises SelectionChanged, and it only does so when ExclusiveSelection is true. Left,
 * Right and Space keys move FocusedIndex with wraparound or act on the focused button, and
 * painting hands the group to the current gUig.yUir renderer first.
 */
namespace KOUv
{
    using System.Collections.Generic;
    using LUWj;
    using oOIL;
    using pIyO;
    using iU02;
    using B148;
    using S18i;
    using b14t;
    using q1JU;
    using f1JK;
    using zUyG;
    using KABK;

    public class ButtonGroup<TButton> : GridLayoutPanel<TButton> where TButton : zOIq
    {
        private readonly bool autoSizeButtons;
        private readonly double minButtonWidth;
        private List<TButton> buttons;
        /// <summary>
        /// Holds SelectionChanged subscribers; raised only from OnSelectionChanged.
        /// </summary>
        private readonly SimpleWeakEvent selectionChanged;
        public bool ExclusiveSelection;
        /// <summary>
        /// Assigned only on the exclusive path of SelectedButton's setter, so with
        /// ExclusiveSelection false it keeps whatever value it already had.
        /// </summary>
        private zOIq selectedButton;
        private int focusedIndex;
        private Quaratia.Platform.ControlSize buttonSize;
        private Quaratia.Platform.ControlContext buttonContext;
        private string styleKey;
        private bool isSegmented;
        private bool isCompact;
        private bool showSeparators;
        public ButtonGroup(Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular,  bool exclusiveSelection = false, params TButton[] buttons) : this(buttons, size, exclusiveSelection, true)
        {
        }
        public ButtonGroup(IEnumerable<TButton> buttons, Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular,  bool exclusiveSelection = false, bool autoSizeButtons = true, double minButtonWidth = double.MinValue, double spacing = 0) : base()
        {
            // Must exist before ButtonSize is assigned below, because that setter iterates this
            // list.
            this.buttons = new List<TButton>();
            this.selectionChanged = new SimpleWeakEvent();
            this.styleKey = lLQ0.ELQe.ULf1(404984);
            this.minButtonWidth = minButtonWidth;
            this.autoSizeButtons = autoSizeButtons;
            this.bUWD(new GridSize[]{GridSize.VUWy});
            this.PUWJ(spacing);
            this.ButtonContext = Quaratia.Platform.ControlContext.Panel;
            // The list is still empty here, so nothing is resized now; SLpZ applies this size to
            // each button as it is attached.
            this.ButtonSize = size;
            this.UO9S(false);
            this.yOsO(true);
            this.jFry(true);
            // Set before Buttons because SelectedButton's setter, reached from SLpZ for
            // already-checked buttons, reads this flag.
            this.ExclusiveSelection = exclusiveSelection;
            this.Buttons = buttons;
        }
        public double MinButtonWidth
        {
            get { return this.minButtonWidth; }
        }

        public void SetButtons(params TButton[] buttons)
        {
            this.Buttons = buttons;
        }

        public IEnumerable<TButton> Buttons
        {
            get
            {
                return this.buttons;
            }
            set
            {
                // jLpp and the rebuild run inside the VOFf(true) scope, which is disposed on every
                // exit, including the early return.
                using (VOFf(true))
                {
                    this.jLpp();
                    // On this early return the grid sizes and the buttons field are left as they
                    // were.
                    if (eVaz.mVap.WV67(value))
                    {
                        return;
                    }
                    List<TButton> list = eVaz.mVap.lVD1<TButton>(value);
                    List<GridSize> sizes = new List<GridSize>();
                    for (int i = 0; i < eVaz.mVap.Count<TButton>(list); i++)
                    {
                        // Example: three buttons with autoSizeButtons false and MinButtonWidth 80
                        // give three identical Proportional(1, 80, double.MaxValue) entries; with
                        // autoSizeButtons true all three get GridSize.VUWy.
                        sizes.Add(this.autoSizeButtons ? GridSize.VUWy : GridSize.Proportional(1, this.MinButtonWidth, double.MaxValue));
                    }
                    // Sizes are installed before the children so there is one size entry per
                    // button when jOFZ adds them.
                    this.iUWR(sizes);
                    this.jOFZ(list);
                    this.buttons = list;
                }
            }
        }

        protected override void SLpZ(r144 e)
        {
            zOIq button = (zOIq)e.o147();
            button.nOIp(this.ButtonSize);
            button.JOyk(false);
            button.jFry(false);
            // A button that arrives already checked becomes the selection, unchecking the previous
            // one in exclusive mode.
            if (button.dOyz())
            {
                this.SelectedButton = button;
            }
            // These subscriptions tie every child change (checked state, appearance, enabled
            // state, properties, text, unchecking) back to this group.
            button.gO1u(new System.EventHandler(this.Button_CheckedChanged));
            button.MOjI(new System.EventHandler(this.Button_AppearanceChanged));
            button.aOHG(new System.EventHandler(this.Button_EnabledChanged));
            button.pOTA(new System.EventHandler<P1J1>(this.Button_PropertyChanged));
            button.SOTL(new System.EventHandler(this.Button_TextChanged));
            button.GOLJ(new System.EventHandler<c14w>(this.Button_Unchecking));
            base.SLpZ(e);
        }

        public event System.EventHandler SelectionChanged
        {
            add
            {
                this.selectionChanged.Add(value, true);
            }
            remove
            {
                this.selectionChanged.Remove(value);
            }
        }

        private void OnSelectionChanged(System.EventArgs e)
        {
            this.selectionChanged.Raise(this, e);
        }

        public zOIq SelectedButton
        {
            get
            {
                return this.selectedButton;
            }
            set
            {
                // Clearing unchecks every child but neither resets selectedButton nor raises
                // SelectionChanged.
                if (value == null)
                {
                    foreach (TButton button in this)
                    {
                        button.NO1x(false);
                    }
                    return;
                }
                // The button is checked in both modes; the remaining steps run only for exclusive
                // selection.
                value.NO1x(true);
                if (!this.ExclusiveSelection)
                {
                    return;
                }
                // Reselecting the current button raises no second event.
                if (this.selectedButton == value)
                {
                    return;
                }
                // Example: with A selected, setting B checks B, unchecks A, stores B and raises
                // SelectionChanged once with r144(B).
                if (this.selectedButton != null)
                {
                    this.selectedButton.NO1x(false);
                }
                this.selectedButton = value;
                this.OnSelectionChanged(new r144(value));
            }
        }

        public zOIq this[int index]
        {
            get
            {
                return (zOIq)this.mOFa(index);
            }
        }

        public int SelectedIndex
        {
            get
            {
                return this.vOFK(this.SelectedButton);
            }
            set
            {
                // Only checks the indexed button; selection then follows from its CheckedChanged
                // handler, not from this setter.
                this[value].NO1x(true);
            }
        }

        private void Button_CheckedChanged(object sender, System.EventArgs e)
        {
            zOIq button = (zOIq)sender;
            // Only a button that ends up checked changes the selection; an unchecked one just
            // triggers COF6.
            if (button.dOyz())
            {
                this.SelectedButton = button;
            }
            this.COF6(false, false);
        }

        private void Button_Unchecking(object sender, c14w e)
        {
            // In exclusive mode the sender is forced back to checked via NO1x(true).
            if (this.ExclusiveSelection)
            {
                ((zOIq)sender).NO1x(true);
            }
        }

        public int FocusedIndex
        {
            get
            {
                return this.focusedIndex;
            }
            private set
            {
                // Private; changed only by the arrow-key handling below.
                this.focusedIndex = value;
            }
        }

        protected internal override void OL0r(p18b e)
        {
            Quaratia.Constants.AxKeys key = e.Q18m();
            if (key == Quaratia.Constants.AxKeys.Space)
            {
                // Space acts on the focused button through POLP.
                this[this.FocusedIndex].POLP();
                e.J18n(true);
            }
            else if (key == Quaratia.Constants.AxKeys.Left)
            {
                int index;
                if (this.FocusedIndex != 0)
                {
                    index = this.FocusedIndex - 1;
                }
                else
                {
                    // Example: with SOFl() returning 4, Left from index 0 wraps to 3.
                    index = this.SOFl() - 1;
                }
                this.FocusedIndex = index;
                this.COF6(false, false);
                e.J18n(true);
            }
            else if (key == Quaratia.Constants.AxKeys.Right)
            {
                // Example: with SOFl() returning 4, Right from index 3 gives (3 + 1) % 4 = 0.
                this.FocusedIndex = (this.FocusedIndex + 1) % this.SOFl();
                this.COF6(false, false);
                e.J18n(true);
            }
            // Runs for every key, including those already marked by J18n(true).
            base.OL0r(e);
        }

        public Quaratia.Platform.ControlSize ButtonSize
        {
            get
            {
                return this.buttonSize;
            }
            set
            {
                this.buttonSize = value;
                // Reaches only buttons currently in the list; later ones get the size in SLpZ.
                foreach (TButton button in this.Buttons)
                {
                    button.nOIp(this.buttonSize);
                }
            }
        }

        public Quaratia.Platform.ControlContext ButtonContext
        {
            get
            {
                return this.buttonContext;
            }
            set
            {
                // Only stored; nothing in this class reads it back.
                this.buttonContext = value;
            }
        }

        protected override void WLXH(System.EventArgs e)
        {
            this.COF6(false, false);
            base.WLXH(e);
        }

        private void Button_AppearanceChanged(object sender, System.EventArgs e)
        {
            this.COF6(false, false);
        }

        private void Button_EnabledChanged(object sender, System.EventArgs e)
        {
            this.COF6(false, false);
        }

        private void Button_PropertyChanged(object sender, System.EventArgs e)
        {
            this.COF6(false, false);
        }

        private void Button_TextChanged(object sender, System.EventArgs e)
        {
            this.COF6(false, false);
        }

        public string StyleKey
        {
            get
            {
                return this.styleKey;
            }
            set
            {
                this.styleKey = value;
            }
        }

        public fABu Style
        {
            get
            {
                // Looked up on every read, so a new StyleKey takes effect on the next access.
                return gUig.yUir.zUBD().zUru(this.StyleKey);
            }
        }

        public bool IsSegmented
        {
            get
            {
                return this.isSegmented;
            }
            set
            {
                this.isSegmented = value;
            }
        }

        public string ButtonStyleKey
        {
            // Write-only and not stored: it is applied to the buttons held now, and buttons
            // assigned later do not receive it.
            set
            {
                foreach (TButton button in this.Buttons)
                {
                    button.nO1F(value);
                }
            }
        }

        public bool IsCompact
        {
            get
            {
                return this.isCompact;
            }
            set
            {
                this.isCompact = value;
            }
        }

        public bool ShowSeparators
        {
            get
            {
                return this.showSeparators;
            }
            set
            {
                this.showSeparators = value;
            }
        }

        public override void OnPaint(i1Ju e)
        {
            // The group is passed to the renderer before base painting runs.
            gUig.yUir.Current.PUiG(e.a1Jl(), new eUyY<TButton>(this));
            base.OnPaint(e);
        }
    }
}
