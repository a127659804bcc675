/*
 * Builds a settings panel that shows the site's pages in a two-column editable list, with add,
 * move up, move down and delete buttons that change a shared settings object and then update the
 * list to match. The list raises change events that keep each button's enabled state in step with
 * it. Edits to the first column are cleaned, cut to 25 characters and checked before the selected
 * page is renamed; edits to the second column are written straight to the page. Adding, deleting
 * and renaming set a flag. The apply handler uses that flag to refresh a view looked up from the
 * client, then clears it.
 */
using Quaratia;
using Quaratia.Mockups.Common.Strings;
using Quaratia.Platform;
using System;
using System.Text.RegularExpressions;

namespace Ev3 {
    public class JvG : mEc.hEL {
        private readonly glq.ylu _settings;
        private readonly doC.coO _client;
        private sWC.MWO _moveUpButton, _moveDownButton, _deleteButton;
        private rCi.QCX _pageList;
        /// <summary>
        /// Shared by all instances; E7sX removes every match of this pattern from a name.
        /// </summary>
        private static readonly Regex InvalidCharsRegex = new Regex(Constants.InvalidNameCharsPattern);
        /// <summary>
        /// Set by add, delete and first-column renames, but not by moves or second-column edits;
        /// only OnApply clears it.
        /// </summary>
        private bool _changed;
        private int _selectedIndex;
        public doC.coO Client { get { return _client; } }
        /// <summary>
        /// The argument is cast to string, so passing any other type throws at the cast.
        /// </summary>
        public static string E7sX(object a) { return InvalidCharsRegex.Replace((string)a, ""); }
        /// <summary>
        /// The root grid has one column and three rows: the title and note rows fit their content,
        /// and the list panel takes the rest. The toolbar gives the add, up and down buttons fitted
        /// columns. The delete button sits in a star column aligned far, so it ends up at the
        /// opposite end of the toolbar.
        /// </summary>
        private void BuildContent() {
            GridDefinitions.GridDefinition root = new GridDefinitions.GridDefinition();
            root.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            root.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            root.eYjO(5d);

            eCr.MCy title = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            title.Text = StringsResource.Page_Site_Pages_Title;
            eCr.MCy note = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            note.Text = StringsResource.Page_Site_Pages_Note;

            GridDefinitions.GridDefinition listPanel = new GridDefinitions.GridDefinition();
            listPanel.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            listPanel.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            listPanel.PYL2(new NrVy.prKz(0d, 5d, 0d, 0d));

            GridDefinitions.GridDefinition toolbar = new GridDefinitions.GridDefinition();
            toolbar.PYL2(hOX.TOf.Current.rqVU());
            toolbar.tYj7(10d);
            toolbar.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            toolbar.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star });

            aWF.aW1 addButton = new aWF.aW1(t7O.c77.@add, StringsResource.Add, 5d);
            addButton.eYmH(new EventHandler<P57.H55>(OnAddPage));

            _moveUpButton = new aWF.aW1(t7O.c77.up, StringsResource.MoveUp, 5d);
            _moveUpButton.eYmH(new EventHandler<P57.H55>(OnMoveUp));

            _moveDownButton = new aWF.aW1(t7O.c77.down, StringsResource.MoveDown, 5d);
            _moveDownButton.eYmH(new EventHandler<P57.H55>(OnMoveDown));

            _deleteButton = new aWF.aW1(t7O.c77.delete, StringsResource.Delete, 5d);
            sO9.UIBase deleteAlignment = new sO9.UIBase(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(NrVy.prKz));
            deleteAlignment.HorizontalAlignment = LayoutAlignment.Far;
            deleteAlignment.Content = _deleteButton;
            _deleteButton.eYmH(new EventHandler<P57.H55>(OnDeletePage));

            _pageList = new rCi.QCX();
            _pageList.oYGG(1);
            _pageList.dYKu(new EventHandler<B5z.g5l>(OnPageEdited));
            _pageList.LY2E(new EventHandler(OnSelectionChanged));

            // The buttons take their first enabled state from the list here; the three handlers
            // registered below update it later.
            _moveUpButton.VYLW(_pageList.KYOP());
            _moveDownButton.VYLW(_pageList.KYOM());
            _deleteButton.VYLW(_pageList.lYOV());

            _pageList.fY2s(new EventHandler(OnCanMoveUpChanged));
            _pageList.kY2k(new EventHandler(OnCanMoveDownChanged));
            _pageList.AY2S(new EventHandler(OnCanDeleteChanged));

            toolbar.LYU6(new Qw3.kwG[] { addButton, _moveUpButton, _moveDownButton, deleteAlignment });
            listPanel.LYU6(new Qw3.kwG[] { toolbar, _pageList });
            root.LYU6(new Qw3.kwG[] { title, note, listPanel });
            Content = root;
        }
        private void OnCanMoveUpChanged(object a, EventArgs b) {
            _moveUpButton.VYLW(_pageList.KYOP());
        }
        private void OnCanMoveDownChanged(object a, EventArgs b) {
            _moveDownButton.VYLW(_pageList.KYOM());
        }
        private void OnCanDeleteChanged(object a, EventArgs b) {
            _deleteButton.VYLW(_pageList.lYOV());
        }
        /// <summary>
        /// The flag is checked only after the list value and the client call have run. The view
        /// refresh therefore happens once per apply, and only if something changed since the last
        /// apply.
        /// </summary>
        private void OnApply(object a, f5i.F5X b) {
            OYUP();
            b.nq3w(_pageList.HFdY());
            Client.BF3d();
            if (_changed) {
                jbd.bb3 view = FHt.jHD.Q2eO<jbd.bb3>(FHt.jHD.S2Eh<jbd.bb3>(Client.hF3f()));
                if (view != null)
                    view.dj7x();
                _changed = false;
            }
        }
        /// <summary>
        /// The row count is read once, and index 0 is removed that many times, because indices
        /// shift down after each removal. The list is then rebuilt with one row per page, in the
        /// settings' order.
        /// </summary>
        private void RefreshPageList() {
            int count = _pageList.FY7w();
            for (int i = 0; i < count; i++) _pageList.hYjB(0);
            foreach (ql6.llH page in _settings.VY00())
                _pageList.mYj0(new string[] { page.Name, page.vY0o() });
        }
        public int Y7xn() {
            return _selectedIndex;
        }
        private void SetSelectedIndex(int a) {
            _selectedIndex = a;
        }
        /// <summary>
        /// Checks run in order and the first one that fails sets the message and returns false.
        /// Reserved folder names are matched case-insensitively. On success the message is empty.
        /// </summary>
        private bool ValidatePageName(string a, out string b) {
            if (hUM.aUs.D2qK(a)) {
                b = StringsResource.Error_InvalidName;
                return false;
            }
            if (_settings.bY0a(a, true) != null) {
                b = String.Format(StringsResource.Publishing_Page_Status_PageExists, a);
                return false;
            }
            if (a.Equals(Constants.DownloadFolderName, StringComparison.InvariantCultureIgnoreCase)
                || a.Equals(Constants.FilesFolderName, StringComparison.InvariantCultureIgnoreCase)) {
                b = String.Format(StringsResource.Error_InvalidName2, a);
                return false;
            }
            if (!new Regex(StringsResource.InvalidViewNameRegex).Match(a).Success) {
                b = StringsResource.Publishing_Page_Status_Page_Invalid;
                return false;
            }
            b = "";
            return true;
        }

        /// <summary>
        /// The page is found by the text in column 0 of the selected row, so that cell must still
        /// match the page's Name at the moment this is called.
        /// </summary>
        private ql6.llH GetSelectedPage() {
            string name = ((eCr.MCy)_pageList.pY7k(_pageList.EYO7(), 0)).Text;
            return _settings.bY0a(name, false);
        }
        private void OnAddPage(object a, P57.H55 b) {
            _settings.BY0V(hOX.TOf.QqwV(StringsResource.New_Page_Title,
                _settings.nY0t(), false, false), "");
            _changed = true;
            RefreshPageList();
            // The new page is added last, so the last row is selected; for example, with three
            // pages after the add, row 2 is selected.
            _pageList.FYOG(FHt.jHD.Count(_settings.VY00()) - 1);
            _pageList.RY7V();
        }
        private void OnMoveUp(object a, P57.H55 b) {
            // The settings order and the list row are moved separately rather than rebuilt, which
            // keeps the two orders in line without a refresh.
            _settings.aY0p(GetSelectedPage(), -1);
            _pageList.jY7D();
        }
        private void OnMoveDown(object a, P57.H55 b) {
            _settings.aY0p(GetSelectedPage(), 1);
            _pageList.XY7p();
        }
        private void OnDeletePage(object a, P57.H55 b) {
            // Deleting is refused while only one page remains, so the settings never end up with
            // no pages.
            if (FHt.jHD.Count(_settings.VY00()) == 1) {
                B7o.O78.bq5P(StringsResource.Publish_CanNotDelete_FirstPage);
                return;
            }
            if (!B7o.O78.Pq5o(StringsResource.Publish_Confirm_DeletePage, null))
                return;
            ql6.llH page = GetSelectedPage();
            if (page != null) {
                _settings.cY0D(page);
                _changed = true;
                RefreshPageList();
                _pageList.dY7H();
            }
        }
        private void OnPageEdited(object a, B5z.g5l b) {
            // newValue is the edited property value; oldValue is the cell's Text, which still
            // holds the last accepted value.
            string newValue = Quaratia.Platform.Controls.ControlExtensions.GetProperty<string>(b.GqF3(), Qw3.kwG.AYfM);
            string oldValue = ((eCr.MCy)b.GqF3()).Text;
            ValueTypes.ValuePair<int, int> cell = _pageList.AY7S(b.GqF3());
            int row, column;
            cell.Deconstruct(out row, out column);
            if (column == 0) {
                // A cleaned name of 30 characters keeps only its first 25. The comparison ignores
                // case, so changing "Home" to "home" returns without renaming.
                d7x2(ref newValue, 25);
                if (newValue.Equals(oldValue, StringComparison.CurrentCultureIgnoreCase))
                    return;
                string error;
                if (!ValidatePageName(newValue, out error)) {
                    // What happens next depends on the result of showing the error: either the
                    // edit event is given false, or the edited value is set back to the old name.
                    if (B7o.O78.Eq5T(error))
                        b.IqF5(false);
                    else
                        Quaratia.Platform.Controls.ControlExtensions.SetProperty<string>(b.GqF3(), Qw3.kwG.AYfM, oldValue);
                    return;
                }
                // This must run before the cell's Text is updated below, because GetSelectedPage
                // looks the page up by that old text.
                GetSelectedPage().Name = newValue;
                _changed = true;
                ((eCr.MCy)b.GqF3()).Text = newValue;
            } else if (column == 1) {
                // Unlike column 0, this is an exact comparison, and it does not set the changed
                // flag.
                if (newValue == oldValue)
                    return;
                GetSelectedPage().aY0K(newValue);
                ((eCr.MCy)b.GqF3()).Text = newValue;
            }
        }

        public static void d7x2(ref string a, int b) {
            // Characters matching the name pattern are removed first, then the result is passed
            // through j2qU, and only then is the length checked.
            a = hUM.aUs.j2qU(E7sX(a));
            // Strings at or under the limit are left as they are.
            if (a.Length <= b) return;
            a = a.Substring(0, b);
        }

        private void OnSelectionChanged(object a, EventArgs b) {
            SetSelectedIndex(_pageList.EYO7());
            UpdateDeleteTooltip();
        }
        private void UpdateDeleteTooltip() {
            // The no-selection hint is shown when the list reports a non-null value and has at
            // most one row; otherwise the normal hint is shown.
            if (_pageList.bYO9() != null && _pageList.FY7w() <= 1) {
                _deleteButton.ToolTip = StringsResource.Page_Site_RenamePage_NoSelection_Hint;
                return;
            }
            _deleteButton.ToolTip = StringsResource.Page_Site_RenamePage_Hint;
        }
    }
}
