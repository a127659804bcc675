/*
 * Builds a grid panel for picking a local publishing folder, with an optional second folder, and
 * copies every edit into a settings object. The constructor fixes whether the second-folder
 * section exists, and InitializeComponent then stacks the title, the main path row with its browse
 * button and reset link, the optional second section, a spacer and an open-in-browser checkbox.
 * DN9i must attach settings before any edit, reset or toggle, because those handlers write
 * straight into the settings field, which stays null until then. jN9s and FN99 use the second box
 * only when that section exists and settings.S1sL() is true.
 */
using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace lNsz
{  
    /// <summary>
    /// KLlR always reports PublishType.Local, whatever the panel's state.
    /// </summary>
    public class nNsp : WUWq.GridDefinition, mNja.ONjl
    {
        private KUQl.PUQK destinationPathBox;
        private oOIL.zOIq browseDestinationButton;
        private HUwh.IUwm openInBrowserCheck;
        private nUd5.yUdP titleLabel;

        /// <summary>
        /// Filled only by CreateBrowserSelector; being two-way, it lets a selected display text be
        /// turned back into its Browser value.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<Browser, string> browserNames = new global::TwoWayCollections.TwoWayDictionary<Browser, string>();
        /// <summary>
        /// CreateViewOptionSelector selects by casting the current option to int, so this relies on
        /// each text's list position matching that option's numeric value.
        /// </summary>
        private readonly global::TwoWayCollections.TwoWayDictionary<PrototypeViewOptions, string> viewOptionNames = new global::TwoWayCollections.TwoWayDictionary<PrototypeViewOptions, string>{
            { PrototypeViewOptions.Default, global::Quaratia.Platform.PlatformEnumExtensions.k167(PrototypeViewOptions.Default) },
            { PrototypeViewOptions.PagesOpen, global::Quaratia.Platform.PlatformEnumExtensions.k167(PrototypeViewOptions.PagesOpen) },
            { PrototypeViewOptions.PlayerMinimized, global::Quaratia.Platform.PlatformEnumExtensions.k167(PrototypeViewOptions.PlayerMinimized) }
        };

        /// <summary>
        /// Fixed at construction; when false the second-folder fields below stay null, which is why
        /// every public member checks this flag before touching them.
        /// </summary>
        private bool hasSecondaryPath = false;

        private HUwh.IUwm useSecondaryPathCheck;
        private KUQl.PUQK secondaryPathBox;
        private VOVB.LOVi browseSecondaryButton;
        private hOM0.wOMe secondaryPathRow;

        /// <summary>
        /// Holds the main path row and the reset link; qN9L flips nO94 on each of them.
        /// </summary>
        private readonly List<XOFN.YOFg> lockableControls = new List<XOFN.YOFg>();
        private bool isLocked;
        private D1Fz.b1Fp settings;
        
        /// <summary>
        /// The flag must be stored before InitializeComponent, because the layout reads it to
        /// choose margins and whether to add the second section.
        /// </summary>
        public nNsp(bool showSecondaryPath) {
            hasSecondaryPath = showSecondaryPath;

            KO99(CNUY.lNUB.hNUR);
            InitializeComponent();
        }

		public PublishType KLlR() {
            return PublishType.Local;
        }

        /// <summary>
        /// Declares the row sizes, then appends children in order through vOFS; the main row's top
        /// margin is 0 with a second section and 5 without, and its nO94 flag starts as the inverse
        /// of hasSecondaryPath.
        /// </summary>
        private void InitializeComponent()
        {
            bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
            iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });

            hOM0.wOMe outerStack = new hOM0.wOMe(true, 0, true, (IEnumerable<XOFN.YOFg>)null);

            titleLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);

            hOM0.wOMe pathRow = new hOM0.wOMe(true, 0, true, (IEnumerable<XOFN.YOFg>)null);
            pathRow.IOM4(8);
            pathRow.Vertical = false;
            pathRow.KO99(new BAW8.BoundingBox(0, hasSecondaryPath ? 0 : 5, 0, 0));
            pathRow.nO94(!hasSecondaryPath);

            destinationPathBox = new KUQl.PUQK();
            RO9Q(196);
            destinationPathBox.Width = 196;
            destinationPathBox.FUv8(new EventHandler(OnDestinationPathChanged));

            browseDestinationButton = new VOVB.LOVi();
            vUEa.oUEl browseButtonHost = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BAW8.BoundingBox)) {
                VerticalAlignment = LayoutAlignment.Far,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = browseDestinationButton
            };
            browseDestinationButton.GOLJ(new EventHandler<b14t.c14w>(OnBrowseDestinationClick));

            pathRow.WOFX(new XOFN.YOFg[] { destinationPathBox, browseButtonHost });

            wOVy.sOVI resetLink = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145496)));
            resetLink.GOLJ(new EventHandler<b14t.c14w>(OnResetDestinationClick));

            outerStack.WOFX(new XOFN.YOFg[] { titleLabel, pathRow, resetLink });
            vOFS(outerStack, true);

            if (hasSecondaryPath)
                AddSecondaryPathSection();

            vOFS(new XOFN.YOFg(), true);

            hOM0.wOMe treeStack = new hOM0.wOMe(true, 0, true, (IEnumerable<XOFN.YOFg>)null);

            openInBrowserCheck = new HUwh.IUwm("", ControlSize.Regular, true, false, false, true) {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145522)),
                Selected = yUsD.YUs7.VUH9() != Browser.None
            };
            openInBrowserCheck.uUtw(new EventHandler(OnOpenInBrowserChanged));

            treeStack.WOFX(new XOFN.YOFg[] { openInBrowserCheck });
            vOFS(treeStack, true);

            lockableControls.AddRange(new XOFN.YOFg[] { pathRow, resetLink });
        }

        /// <summary>
        /// Restores s1F6(), the same fallback DN9i uses when a1sA() is null or empty.
        /// </summary>
        private void OnResetDestinationClick(object sender, b14t.c14w e) {
            destinationPathBox.Text = settings.s1F6();
        }

        /// <summary>
        /// Lists Default first, then each browser from O127().vLpj(), then None, and preselects the
        /// entry whose text matches the stored browser VUH9().
        /// </summary>
        private Quaratia.Components.ComboBox CreateBrowserSelector() {
            Dictionary<Browser, string> browsers = B12G.C123.O127().vLpj();
            browserNames.Add(Browser.Default, global::Quaratia.Platform.PlatformEnumExtensions.V1R9(Browser.Default));
            foreach(Browser browser in browsers.Keys) {
                browserNames.Add(browser, global::Quaratia.Platform.PlatformEnumExtensions.V1R9(browser));
            }
            browserNames.Add(Browser.None, global::Quaratia.Platform.PlatformEnumExtensions.V1R9(Browser.None));

            Quaratia.Components.ComboBox browserSelector = new Quaratia.Components.ComboBox();
            browserSelector.AutoSizeDropDownWidth = true;
            browserSelector.PONF(browserNames.Values);
            browserSelector.IsEditable = false;
            browserSelector.OpenOnClick = true;
            browserSelector.DOr8(ControlSize.Small);
            browserSelector.RO9Q(115);
            browserSelector.MOrh(eVaz.mVap.lVD1<string>(browserSelector.ItemTexts).IndexOf(global::Quaratia.Platform.PlatformEnumExtensions.V1R9(yUsD.YUs7.VUH9())));
            browserSelector.SelectedIndexChanged += new EventHandler(OnBrowserSelectionChanged);
            return browserSelector;
        }

        /// <summary>
        /// Turns the selected text back into a Browser through browserNames and stores it with
        /// RUHH, the same setter the open-in-browser checkbox uses.
        /// </summary>
        private void OnBrowserSelectionChanged(object sender, EventArgs e) {
            yUsD.YUs7.RUHH(browserNames.GetKeyFromValue(((Quaratia.Components.ComboBox)sender).gOra()));
        }

        private Quaratia.Components.ComboBox CreateViewOptionSelector() {
            Quaratia.Components.ComboBox viewOptionSelector = new Quaratia.Components.ComboBox();
            viewOptionSelector.AutoSizeDropDownWidth = true;
            viewOptionSelector.PONF(viewOptionNames.Values);
            viewOptionSelector.IsEditable = false;
            viewOptionSelector.OpenOnClick = true;
            viewOptionSelector.DOr8(ControlSize.Small);
            viewOptionSelector.RO9Q(115);
            viewOptionSelector.MOrh((int)yUsD.YUs7.nUHj());
            viewOptionSelector.SelectedIndexChanged += new EventHandler(OnViewOptionSelectionChanged);
            return viewOptionSelector;
        }

        private void OnViewOptionSelectionChanged(object sender, EventArgs e) {
            // Maps the chosen text back to its option through viewOptionNames before storing it
            // with XUHb.
            yUsD.YUs7.XUHb(viewOptionNames.GetKeyFromValue(((Quaratia.Components.ComboBox)sender).gOra()));
        }

        /// <summary>
        /// Adds a label, the second path row and its checkbox with a 20-unit top margin; the row
        /// starts with nO94(false) until DN9i or the checkbox sets it.
        /// </summary>
        private void AddSecondaryPathSection() {
            hOM0.wOMe preferencesStack = new hOM0.wOMe(true, 0, true, (IEnumerable<XOFN.YOFg>)null);
            preferencesStack.KO99(new BAW8.BoundingBox(0, 20, 0, 0));

            nUd5.yUdP secondaryPathLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            secondaryPathLabel.BUmq(ControlSize.RegularTall);
            secondaryPathLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145584));

            secondaryPathRow = new hOM0.wOMe(true, 0, true, (IEnumerable<XOFN.YOFg>)null);
            secondaryPathRow.IOM4(8);
            secondaryPathRow.Vertical = false;
            secondaryPathRow.KO99(new BAW8.BoundingBox(0, 8, 0, 0));
            secondaryPathRow.nO94(false);

            secondaryPathBox = new KUQl.PUQK();
            RO9Q(197);
            secondaryPathBox.Width = 197;
            secondaryPathBox.FUv8(new EventHandler(OnSecondaryPathChanged));

            browseSecondaryButton = new VOVB.LOVi();
            vUEa.oUEl browseButtonHost = new vUEa.oUEl(LayoutAlignment.Fit, LayoutAlignment.Fit, default(BAW8.BoundingBox)) {
                VerticalAlignment = LayoutAlignment.Far,
                HorizontalAlignment = LayoutAlignment.Fit,
                Content = browseSecondaryButton
            };
            browseSecondaryButton.GOLJ(new EventHandler<b14t.c14w>(OnBrowseSecondaryPathClick));

            useSecondaryPathCheck = new HUwh.IUwm("", ControlSize.Regular, true, false, false, true) {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145624))
            };
            useSecondaryPathCheck.KO99(new BAW8.BoundingBox(0, 10, 0, 0));
            useSecondaryPathCheck.uUtw(new EventHandler(OnUseSecondaryPathChanged));

            secondaryPathRow.WOFX(new XOFN.YOFg[] { secondaryPathBox, browseButtonHost });
            preferencesStack.WOFX(new XOFN.YOFg[] { secondaryPathLabel, secondaryPathRow, useSecondaryPathCheck });

            vOFS(preferencesStack, true);
        }

        public bool sN9q() {
            return isLocked;
        }

        /// <summary>
        /// Without a second section this does nothing, so isLocked stays false and sN9q keeps
        /// returning false.
        /// </summary>
        public void qN9L(bool locked) {
            if (hasSecondaryPath) {
                isLocked = locked;
                lockableControls.ForEach(control => control.nO94(!locked));
            }
        }

        /// <summary>
        /// Writes the flag to settings first, so jN9s and FN99 switch boxes at once, then sets the
        /// row's nO94 state to match.
        /// </summary>
        private void OnUseSecondaryPathChanged(object sender, EventArgs e) {
            settings.n1sF(useSecondaryPathCheck.Selected);
            secondaryPathRow.nO94(useSecondaryPathCheck.Selected);
        }

        private void OnDestinationPathChanged(object sender, EventArgs e) {
            settings.F1sM(destinationPathBox.Text);
        }

        private void OnSecondaryPathChanged(object sender, EventArgs e) {
            settings.M1sH(secondaryPathBox.Text);
        }

        /// <summary>
        /// Example: with the second section present and S1sL() true, this returns the second box's
        /// text; in every other case it returns the main box's text.
        /// </summary>
        public string jN9s() {
            if (hasSecondaryPath && settings.S1sL())
                return secondaryPathBox.Text;
            return destinationPathBox.Text;
        }

        /// <summary>
        /// Uses the same test as jN9s, so a path written here is the one jN9s reads back.
        /// </summary>
        public void FN99(string path) {
            if (hasSecondaryPath && settings.S1sL())
                secondaryPathBox.Text = path;
            else
                destinationPathBox.Text = path;
        }

        /// <summary>
        /// Only an OK result replaces the text, and that change then reaches settings through the
        /// text-change handler; any other result leaves the box as it was.
        /// </summary>
        private void OnBrowseDestinationClick(object sender, b14t.c14w e) {
            fM5D.MM57 publishingDestinationDialog = new fM5D.MM57 {
                Description = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145670))
            };

            if (publishingDestinationDialog.rM5N() == AxDialogResult.OK)
                destinationPathBox.Text = publishingDestinationDialog.EM54();
        }

        /// <summary>
        /// Uses the same description string as the main browse dialog.
        /// </summary>
        private void OnBrowseSecondaryPathClick(object sender, b14t.c14w e) {
            fM5D.MM57 localPluginsPathDialog = new fM5D.MM57 {
                Description = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145670))
            };

            if (localPluginsPathDialog.rM5N() == AxDialogResult.OK)
                secondaryPathBox.Text = localPluginsPathDialog.EM54();
        }

        /// <summary>
        /// A checked box stores Browser.Default and an unchecked one stores None; the box starts
        /// checked whenever the stored browser is not None.
        /// </summary>
        private void OnOpenInBrowserChanged(object sender, EventArgs e) {
            yUsD.YUs7.RUHH(openInBrowserCheck.Selected ? Browser.Default : Browser.None);
        }

        /// <summary>
        /// Fits the title into the label by measuring its width with bOFb and dropping one trailing
        /// character at a time.
        /// </summary>
        private void SetTitle(string title) {
            if (hasSecondaryPath)
                titleLabel.Text = lLQ0.ELQe.ULf1(145790);

            string shortened = title;
            double width = XOFN.YOFg.bOFb(title, titleLabel.Font, 10000, true).Width;
            int length = shortened.Length;

            // Example: a title 90 units wide loses characters until it measures 70 or less; a
            // title that already fits skips the loop and gets no suffix.
            while (width > 70) {
                length = length - 1;

                shortened = shortened.Substring(0, length);

                width = XOFN.YOFg.bOFb(shortened, titleLabel.Font, 10000, true).Width;
            }

            // The suffix is added only when something was cut, so a title that fits is shown
            // whole.
            if (shortened != title)
                shortened = shortened + lLQ0.ELQe.ULf1(30980);

            titleLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(145834) + shortened + lLQ0.ELQe.ULf1(145862));
        }

        public D1Fz.b1Fp fN9b() {
            return settings;
        }

        /// <summary>
        /// Settings are stored before any box text is set, so any change handler that fires from
        /// these assignments already has an object to write into.
        /// </summary>
        public void DN9i(D1Fz.b1Fp value) {
            settings = value;
            SetTitle(settings.n1FD());
            // Shows a1sA() unless it is null or empty, otherwise s1F6().
            destinationPathBox.Text = EVXj.StringExtensions.IsNullOrEmpty(settings.a1sA()) ? settings.s1F6() : settings.a1sA();
            if (!hasSecondaryPath)
                return;
            // The second-folder fields exist only when hasSecondaryPath is true, hence the early
            // return above.
            secondaryPathBox.Text = settings.x1s9();
            useSecondaryPathCheck.Selected = settings.S1sL();
            secondaryPathRow.nO94(useSecondaryPathCheck.Selected);
        }
    }
}
