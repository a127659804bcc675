/*
 * Builds and runs the editor's main toolbar: a five-column grid holding the clipboard button, a
 * panel of command groups, an overflow button, a zoom host and an account panel. Setting the
 * client creates every button into commandGroups and accountGroups, and BuildLayout then copies
 * those groups into panels with a separator between groups. Each width change goes through m9g and
 * x9q, which hide the trailing command items that do not fit and show the overflow button.
 * Clicking that button copies the hidden buttons into an fZ4 grid inside a popup. Editor mode
 * changes mark the matching mode button, and account events rebuild the last account button.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Constants;
using YKY;
using Qw3;
using cwp;
using oK1;
using DrkD;
using FHt;

namespace lNa
{
    public class sNZ : GridDefinitions.GridDefinition
    {
        /// <summary>
        /// Children mirror commandGroups: each group's items in order, then one separator, with
        /// none after the last group. UpdateSeparators relies on that exact layout.
        /// </summary>
        private AwM commandPanel;
        private AwM accountPanel;
        private AwM zoomPanel;

        /// <summary>
        /// Stays null if a null client is given. The setter then skips all subscriptions and button
        /// creation.
        /// </summary>
        private iej.eew client;

        private sQP.HQ4 DiagramEditor =>
        (sQP.HQ4)client.DiagramEditor;

        /// <summary>
        /// Starts at 0, so the first resize to any nonzero width runs the fit.
        /// </summary>
        private double lastWidth;
        private sWC.MWO overflowButton;

        /// <summary>
        /// Buttons that reflect the editor's current mode: the selection drop-down, the connector
        /// button, the insert-group items and the point-edit buttons. SetActiveCommand passes the
        /// active command to each of them.
        /// </summary>
        private readonly List<YKi> modeButtons = new List<YKi>();

        /// <summary>
        /// Order of entries is the order shown in commandPanel and the order scanned for overflow.
        /// CreateButtons fills it and BuildLayout reads it, so CreateButtons must run first.
        /// </summary>
        private readonly List<List<YKi>> commandGroups = new List<List<YKi>>();
        private readonly List<List<YKi>> accountGroups = new List<List<YKi>>();
        private gK2.RKC clipboardButton;
        private List<YKi> selectionButtons;

        private List<YKi> zoomButtons;
        private List<YKi> pointEditButtons;
        private List<YKi> orderButtons;
        private List<YKi> alignMenu;
        private List<YKi> alignButtons;
        private List<YKi> moreAlignButtons;
        private List<YKi> distributeMenu;
        private List<YKi> distributeButtons;
        private List<YKi> lockButtons;
        private List<YKi> viewButtons;
        private List<YKi> groupButtons;
        private qKD.WKI insertGroup;
        private ToolbarCommandButton previewButton;
        private jKL.RoundedCommandButton shareButton;
        /// <summary>
        /// The account button is always the last entry here, because CreateButtons adds it last and
        /// ReplaceAccountButton removes the last entry and re-adds at the end.
        /// </summary>
        public List<YKi> tmx;
        /// <summary>
        /// Maps a drop-down's php() key to the buttons that stand in for it in the overflow popup,
        /// so a hidden drop-down appears there as its separate commands.
        /// </summary>
        private readonly Dictionary<string, List<YKi>> dropdownItems = new Dictionary<string, List<YKi>>();
        private nWe.TWr overflowPopup;

        private iej.eew Client
        {
            // Runs before BuildLayout in the constructor. CreateButtons fills the group lists that
            // BuildLayout later turns into panels.
            set
            {
                client = value;
                if (client == null)
                {
                    return;
                }
                Commands().JcfA().Info.ncof(ShowToolbarRequested);
                // Assigned before ShowLabelsChanged is attached, so this initial assignment does
                // not go through exX before the buttons exist.
                Wrkl.irkj.bcfx().Info.Value = (object) Gei.deX.rIl;
                Wrkl.irkj.bcfx().Info.ncof(ShowLabelsChanged);
                CreateButtons();
                Commands().ycf4().Info.YcoP(LayoutRequested);
                DiagramEditor.rGzi(EditorModeChanged);
                n7l.f7j.oqPK(AccountChanged);
                client.Closed += ClientClosed;
                B76.u7H.iqJL(UserUpdated);
            }
        }

        private Wrkl.irkj Commands() =>
        client.KF3R();

        /// <summary>
        /// Creates all buttons through the Client setter before laying them out. It then subscribes
        /// to the visibility option and sets its value after subscribing, so
        /// VisibilityOptionChanged applies the saved visibility at once.
        /// </summary>
        public sNZ(iej.eew a)
        {
            Lraj.eraw.uYtZJ6();

            Client = a;
            Anchor = Position.All;
            // A single row of fixed height 60.
            qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(60, double.MinValue) });
            // One size per child that BuildLayout adds, in order: clipboard, commandPanel,
            // overflowButton, zoom host and accountPanel. Only the fourth column, the zoom host,
            // is proportional, so it takes the spare width.
            CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Proportional(1, 14, double.MaxValue), GridSizing.GridSize.Fit });
            BuildLayout();
            Commands().Ecf5().Info.ncof(VisibilityOptionChanged);
            Commands().Ecf5().Info.Value = (object) Gei.deX.VII;
            iYhF(ToolbarResized);
            kYKG(ToolbarKeyDown);
        }
        /// <summary>
        /// Reads the shared show-labels option as a bool, and P9l writes it; the write reaches exX
        /// through ShowLabelsChanged.
        /// </summary>
        public bool I9u()
        {
            return (bool)Wrkl.irkj.bcfx().Info.Value;
        }

        public void P9l(bool a)
        {
            Wrkl.irkj.bcfx().Info.Value = a;
        }

        /// <summary>
        /// Escape hides the overflow popup and marks the key as handled with CqFz(true), but only
        /// while the popup is visible; otherwise the key passes on.
        /// </summary>
        private void ToolbarKeyDown(object a, P7V.y7K b)
        {
            if (b.sqFb() != AxKeys.Escape)
            {
                return;
            }
            if (overflowPopup != null && overflowPopup.Visible)
            {
                overflowPopup.Hide();
                b.CqFz(true);
            }
        }

        /// <summary>
        /// Re-fits only when the width changes, so height-only resizes do no layout work.
        /// </summary>
        private void ToolbarResized(object a, EventArgs b)
        {
            if (lastWidth != Size.Width)
            {
                m9g();
                lastWidth = Size.Width;
            }
        }

        /// <summary>
        /// Mirrors the option value both onto the control and into the stored Gei.deX.VII setting.
        /// </summary>
        private void VisibilityOptionChanged(object a, EventArgs b)
        {
            bool visible = (bool) ((Prk1.Srkc) a).Value;
            Visible = visible;
            Gei.deX.VII = visible;
        }

        private void UserUpdated(object a, B76.u7H.prhB b)
        {
            if (b.zcNV == n7l.f7j.QqZB().UserId && n7l.f7j.QqZB().IsLoggedIn())
            {
                // Replacement is handed to MF7g instead of being run here. It happens only for the
                // current user, and only when IsLoggedIn() is true.
                B7o.O78.jq5V().MF7g(new gHU.FHJ(ReplaceAccountButtonLocked), true);
            }
        }

        /// <summary>
        /// Detaches the account, user and show-labels handlers that the Client setter attached.
        /// </summary>
        private void ClientClosed(object a, EventArgs b)
        {
            n7l.f7j.VqPf(AccountChanged);
            B76.u7H.xqJh(UserUpdated);
            Wrkl.irkj.bcfx().Info.qcoT(ShowLabelsChanged);
        }

        private void LayoutRequested(object a, EventArgs b)
        {
            WYUT(false, false);
        }

        /// <summary>
        /// If the toolbar is hidden, the visibility option is switched on first. The popup is then
        /// placed 400 units left of the toolbar's horizontal centre, just below it; for example, at
        /// X=0 with Width=1200 the left edge is at 200.
        /// </summary>
        private void ShowToolbarRequested(object a, EventArgs b)
        {
            if (!Gei.deX.VII)
            {
                Commands().Ecf5().Info.Value = (object) true;
            }
            Qv2.YvC popup = new Qv2.YvC(this);
            popup.Show(HYUR(new irxv.srxh(Location.X + Width / 2d - 400d, Location.Y + Height)));
        }

        private void ShowLabelsChanged(object a, EventArgs b)
        {
            exX((bool)((Prk1.Srkc)a).Value);
        }

        /// <summary>
        /// Stores the setting, then calls hFrd on every visible button across C9i's groups inside
        /// the cYUy(true) scope. Afterwards it re-runs the width fit.
        /// </summary>
        public void exX(bool a)
        {
            Gei.deX.rIl = a;
            using (cYUy(true))
            {
                foreach (YKi button in jHD.G2Em<YKi>(jHD.D2Eb<YKi>(C9i()), delegate (YKi item)
                {
                    return item.Visible;
                }))
                {
                    button.hFrd();
                }
            }
            m9g();
        }

        /// <summary>
        /// Panels get 14 spacing between children. Command groups are followed by a separator
        /// except the last; for three groups this gives items, separator, items, separator, items.
        /// </summary>
        private void BuildLayout()
        {
            // Hidden until x9q moves at least one item into overflow.
            overflowButton = new sWC.MWO(t7O.c77.more, xrnm.wrnp.ncIT, false, false, null);
            overflowButton.PYL2(new NrVy.prKz(14, 6, 0, 6));
            overflowButton.Visible = false;
            overflowButton.Size = new xrnm.wrnp(25, 35);
            overflowButton.uYkm(false);
            overflowButton.eYmH(OverflowButtonClicked);
            accountPanel = new AwM(false, 14, true);
            accountPanel.PYL2(new NrVy.prKz(0, 0, 14, 0));
            // Same group-and-separator layout as commandPanel, and UpdateSeparators relies on it
            // here too. With the single account group, no separator is added.
            for (int index = 0; index < accountGroups.Count; ++index)
            {
                foreach (YKi button in accountGroups[index])
                {
                    accountPanel.lYUx(button, true);
                }
                if (index != accountGroups.Count - 1)
                {
                    accountPanel.lYUx(CreateSeparator(), true);
                }
            }
            commandPanel = new AwM(false, 14, true);
            commandPanel.PYL2(new NrVy.prKz(14, 0, 0, 0));
            for (int index = 0; index < commandGroups.Count; ++index)
            {
                foreach (YKi button in commandGroups[index])
                {
                    commandPanel.lYUx(button, true);
                }
                if (index != commandGroups.Count - 1)
                {
                    commandPanel.lYUx(CreateSeparator(), true);
                }
            }
            zoomPanel = new AwM(false, 14, true);
            zoomPanel.PYL2(new NrVy.prKz(44, 0));
            // Each zoom button also goes into zoomPanel, which sits in the proportional column.
            c9d().ForEach(AddZoomButton);
            sO9.UIBase zoomHost = new sO9.UIBase(LayoutAlignment.Left, LayoutAlignment.Center)
            {
                Content = zoomPanel
            };
            LYU6(new kwG[] { q9F(), commandPanel, overflowButton, zoomHost, accountPanel });
            client.kF3O(ClientSettingsChanged);
        }

        /// <summary>
        /// Any client settings change triggers OYUP on this grid.
        /// </summary>
        private void ClientSettingsChanged(object a, t5F.d51 b)
        {
            OYUP();
        }

        private static kwG CreateSeparator()
        {
            kwG separator = new kwG();
            separator.xFEv(fraD.xraI.qESJ(31036));
            separator.Width = 16;
            separator.eYL5(16);
            return separator;
        }

        /// <summary>
        /// Returns commandGroups, then a one-item group with the clipboard button, then
        /// accountGroups. exX uses this to reach every button, including the clipboard button,
        /// which belongs to no panel group.
        /// </summary>
        public List<List<YKi>> C9i()
        {
            return jHD.c2ed<List<YKi>>(jHD.b2e3<List<YKi>>(jHD.J2e5<List<YKi>>(commandGroups, new List<YKi>[]
            {
                new List<YKi> { q9F() }
            }), accountGroups));
        }

        public gK2.RKC q9F() =>
        clipboardButton;

        private void SetClipboardButton(gK2.RKC a)
        {
            clipboardButton = a;
        }

        public List<YKi> P9y() =>
        selectionButtons;

        private void SetSelectionButtons(List<YKi> a)
        {
            selectionButtons = a;
        }
        public List<YKi> c9d() =>
        zoomButtons;

        private void SetZoomButtons(List<YKi> a)
        {
            zoomButtons = a;
        }
        public List<YKi> L96() =>
        pointEditButtons;

        private void SetPointEditButtons(List<YKi> a)
        {
            pointEditButtons = a;
        }
        public List<YKi> v99() =>
        orderButtons;

        private void SetOrderButtons(List<YKi> a)
        {
            orderButtons = a;
        }
        public List<YKi> v9Q() =>
        alignMenu;

        private void SetAlignMenu(List<YKi> a)
        {
            alignMenu = a;
        }
        public List<YKi> t9o() =>
        alignButtons;

        private void SetAlignButtons(List<YKi> a)
        {
            alignButtons = a;
        }
        public List<YKi> N9T() =>
        moreAlignButtons;

        private void SetMoreAlignButtons(List<YKi> a)
        {
            moreAlignButtons = a;
        }
        public List<YKi> t9W() =>
        distributeMenu;

        private void SetDistributeMenu(List<YKi> a)
        {
            distributeMenu = a;
        }
        public List<YKi> d9a() =>
        distributeButtons;

        private void SetDistributeButtons(List<YKi> a)
        {
            distributeButtons = a;
        }
        public List<YKi> n9D() =>
        lockButtons;

        private void SetLockButtons(List<YKi> a)
        {
            lockButtons = a;
        }
        public List<YKi> O9X() =>
        viewButtons;

        private void SetViewButtons(List<YKi> a)
        {
            viewButtons = a;
        }
        public List<YKi> F9N() =>
        groupButtons;

        private void SetGroupButtons(List<YKi> a)
        {
            groupButtons = a;
        }
        public qKD.WKI m98() =>
        insertGroup;

        private void SetInsertGroup(qKD.WKI a)
        {
            insertGroup = a;
        }
        public ToolbarCommandButton gmr() =>
        previewButton;

        private void SetPreviewButton(ToolbarCommandButton a)
        {
            previewButton = a;
        }
        public jKL.RoundedCommandButton jmG() =>
        shareButton;

        private void SetShareButton(jKL.RoundedCommandButton a)
        {
            shareButton = a;
        }
        /// <summary>
        /// Order of the commandGroups.Add calls sets the left-to-right order: selection, insert,
        /// point edit, order, group, align menu, align buttons, more align, distribute menu,
        /// distribute buttons, lock, view and zoom. Overflow takes items from the right end of that
        /// order first.
        /// </summary>
        private void CreateButtons()
        {
            // One button carries the cut, copy and paste commands. Its oht text joins their three
            // names with the same separator string.
            gK2.RKC clipboard = new gK2.RKC("", false, new irkI[] { Commands().Cut, Commands().Copy, Commands().Paste });
            clipboard.oht(string.Concat(Commands().Cut.Name, fraD.xraI.qESJ(29808), Commands().Copy.Name, fraD.xraI.qESJ(29808), Commands().Paste.Name));
            SetClipboardButton(clipboard);
            SetSelectionButtons(CreateSelectionButtons());
            commandGroups.Add(P9y());
            SetInsertGroup(CreateInsertGroup());
            commandGroups.Add(new List<YKi> { m98() });
            SetPointEditButtons(CreatePointEditButtons());
            commandGroups.Add(L96());
            SetOrderButtons(new List<YKi>
            {
                new ToolbarCommandButton(Commands().BringToFront, true, true, true, null, 4),
                new ToolbarCommandButton(Commands().BringForward, false, true, true, null, 4),
                new ToolbarCommandButton(Commands().SendToBack, true, true, true, null, 4),
                new ToolbarCommandButton(Commands().SendBackward, false, true, true, null, 4)
            });
            commandGroups.Add(v99());
            SetGroupButtons(new List<YKi>
            {
                new ToolbarCommandButton(Commands().Group, true, true, true, null, 4),
                new ToolbarCommandButton(Commands().Ungroup, true, true, true, null, 4)
            });
            commandGroups.Add(F9N());

            YKw.PKW alignDropdown = new YKw.PKW(client, new irkI[] { Commands().hcfB(), Commands().Hcf0(), Commands().Jcft(), Commands().QcTj(), Commands().AlignWidgetsVertMiddle, Commands().KcTg() }, Commands().AlignWidgetsOption.Name, Commands().AlignWidgetsOption.echU(), true, true, true, "");
            SetAlignMenu(new List<YKi> { alignDropdown });
            commandGroups.Add(v9Q());

            ToolbarCommandButton align1 = new ToolbarCommandButton(Commands().hcfB(), false, true, true, null, 4);
            align1.oht(Commands().hcfB().xchs());
            ToolbarCommandButton align2 = new ToolbarCommandButton(Commands().Hcf0(), false, true, true, null, 4);
            align2.oht(Commands().Hcf0().xchs());
            ToolbarCommandButton align3 = new ToolbarCommandButton(Commands().Jcft(), false, true, true, null, 4);
            align3.oht(Commands().Jcft().xchs());
            SetAlignButtons(new List<YKi> { align1, align2, align3 });
            commandGroups.Add(t9o());

            ToolbarCommandButton align4 = new ToolbarCommandButton(Commands().QcTj(), false, true, true, null, 4);
            align4.oht(Commands().QcTj().xchs());
            ToolbarCommandButton align5 = new ToolbarCommandButton(Commands().AlignWidgetsVertMiddle, false, true, true, null, 4);
            align5.oht(Commands().AlignWidgetsVertMiddle.xchs());
            ToolbarCommandButton align6 = new ToolbarCommandButton(Commands().KcTg(), false, true, true, null, 4);
            align6.oht(Commands().KcTg().xchs());
            SetMoreAlignButtons(new List<YKi> { align4, align5, align6 });
            commandGroups.Add(N9T());
            // Overflow entries for the align drop-down are all six individual align buttons from
            // both align groups.
            dropdownItems.Add(alignDropdown.php(), jHD.c2ed<YKi>(jHD.b2e3<YKi>(t9o(), N9T())));

            YKw.PKW distributeDropdown = new YKw.PKW(client, new irkI[] { Commands().IcTI(), Commands().wcT1() }, Commands().DistributeWidgetsOption.Name, Commands().DistributeWidgetsOption.echU(), true, true, true, "");
            SetDistributeMenu(new List<YKi> { distributeDropdown });
            commandGroups.Add(t9W());

            ToolbarCommandButton distribute1 = new ToolbarCommandButton(Commands().IcTI(), false, true, true, null, 4);
            distribute1.oht(Commands().IcTI().xchs());
            ToolbarCommandButton distribute2 = new ToolbarCommandButton(Commands().wcT1(), false, true, true, null, 4);
            distribute2.oht(Commands().wcT1().xchs());
            SetDistributeButtons(new List<YKi> { distribute1, distribute2 });
            commandGroups.Add(d9a());
            // Stores the distribute buttons after skipping the first entry of d9a(), the same Skip
            // call that fZ4 uses to advance through its list.
            dropdownItems.Add(distributeDropdown.php(), jHD.c2ed<YKi>(jHD.b2ev<YKi>(d9a(), 1)));

            SetLockButtons(new List<YKi>
            {
                new ToolbarCommandButton(Commands().LockObjects, false, true, true, null, 4),
                new ToolbarCommandButton(Commands().UnlockObjects, false, true, true, null, 4)
            });
            commandGroups.Add(n9D());

            YKw.PKW viewDropdown = new YKw.PKW(client, new irkI[] { Commands().ToggleLeftToolboxes, Commands().ToggleRightToolboxes }, Commands().ViewOptions.Name, Commands().ViewOptions.echU(), true, false, true, "");
            SetViewButtons(new List<YKi>
            {
                viewDropdown,
                new ToolbarCommandButton(Commands().ToggleLeftToolboxes, false, true, true, null, 4),
                new ToolbarCommandButton(Commands().ToggleRightToolboxes, false, true, true, null, 4)
            });
            commandGroups.Add(O9X());
            // Skipping the first entry of O9X() drops viewDropdown itself, leaving the two toggle
            // buttons as its overflow entries.
            dropdownItems.Add(viewDropdown.php(), jHD.c2ed<YKi>(jHD.b2ev<YKi>(O9X(), 1)));

            SetZoomButtons(new List<YKi> { new rKl.sKj(client, Commands().ZoomList, fraD.xraI.qESJ(31074), true) });
            commandGroups.Add(c9d());

            ToolbarCommandButton preview = new ToolbarCommandButton(Commands().PreviewPrototype, true, true, true, (xrnm.wrnp)(42d, 32d), 9);
            preview.ColorKey = fraD.xraI.qESJ(31086);
            SetPreviewButton(preview);
            gmr().ToolButton.UYdA(brush => brush);

            SetShareButton(new jKL.RoundedCommandButton(Commands().ValdeRo));
            ToolbarCommandButton specification = new ToolbarCommandButton(Commands().Specification, false, true, true, null, 4);
            specification.oht(DfF.nf1.i2JE(fraD.xraI.qESJ(31156)));
            // d9r's account button must stay last, because ReplaceAccountButton treats the last
            // entry as the account button.
            tmx = new List<YKi>
            {
                gmr(),
                jmG(),
                new ToolbarCommandButton(Commands().Prototype, false, true, true, null, 4),
                specification,
                d9r(client, ControlContext.MainToolbar, 15)
            };
            accountGroups.Add(tmx);
        }

        /// <summary>
        /// Creates the popup on first use. On later clicks it rebuilds the content only when jYlD()
        /// is true and otherwise does nothing. The content is rebuilt on every accepted click, so
        /// it always matches the current overflow state.
        /// </summary>
        private void OverflowButtonClicked(object a, P57.H55 b)
        {
            if (overflowPopup == null)
            {
                overflowPopup = new nWe.TWr(false);
                overflowPopup.MYlo(true);
                overflowPopup.bYi1(OverflowPopupVisibilityChanged);
            }
            else if (!overflowPopup.jYlD())
            {
                return;
            }
            overflowPopup.cYRs(overflowButton);

            // Selects the buttons in every command group for which Kor() is true, the same test
            // x9q uses to bring overflowed buttons back before measuring.
            IEnumerable<YKi> shownButtons = jHD.G2Em<YKi>(jHD.D2EN<List<YKi>, YKi>(commandGroups, group => group, false), button => button.Kor());
            List<ToolbarCommandButton> list = new List<ToolbarCommandButton>();
            foreach (YKi btn in shownButtons)
            {
                // A drop-down is replaced by its mapped buttons, filtered by uoG(), instead of
                // being copied itself.
                if (dropdownItems.ContainsKey(btn.php()))
                {
                    foreach (YKi item in jHD.n2EQ<YKi>(dropdownItems[btn.php()], t => t.uoG()))
                    {
                        list.AddRange(item.GFrm());
                    }
                }
                else if (!(btn is rKl.sKj))
                {
                    list.AddRange(btn.GFrm());
                }
            }
            overflowPopup.LYRm(new fZ4(overflowPopup, list));
            // Aligns the popup's right side with the button's right content edge and places it
            // just below the button. For example, with a button width of 25, a popup width of 300
            // and a right padding of 6, the x offset is 25 - 300 - 6 = -281.
            B7o.O78.jq5V().iFRW(overflowPopup, HYUR(overflowButton.Location + new irxv.srxh(overflowButton.Width - overflowPopup.cYR9().Width - overflowButton.dYLO().Right, overflowButton.Height + dYLO().Bottom - overflowButton.dYLO().Bottom)), null);
        }

        /// <summary>
        /// The overflow button's lYka state follows whether the popup is shown.
        /// </summary>
        private void OverflowPopupVisibilityChanged(object a, EventArgs b)
        {
            overflowButton.lYka(((nWe.TWr)a).Visible);
        }

        /// <summary>
        /// Logs the time and the new value, or a fallback string when it is null. The lock on this
        /// is shared with ReplaceAccountButtonLocked.
        /// </summary>
        private void AccountChanged(object a, T7w.F7W b)
        {
            Rf4.Logger.Post(string.Format(fraD.xraI.qESJ(31168), DateTime.Now, b.NqT2()?.ToString() ?? fraD.xraI.qESJ(31236)));
            lock (this)
            {
                ReplaceAccountButton();
            }
        }

        /// <summary>
        /// Removes the last tmx entry from the panel and the list and disposes it. A new button
        /// from d9r is appended to both, so the last-entry rule still holds, and the fit then runs
        /// again for the new width.
        /// </summary>
        private void ReplaceAccountButton()
        {
            YKi accountButton = jHD.Last<YKi>(tmx);
            accountPanel.nFrK(accountButton);
            tmx.Remove(accountButton);
            accountButton.Dispose();
            accountButton = d9r(client, ControlContext.MainToolbar, 15);
            accountPanel.lYUx(accountButton, true);
            tmx.Add(accountButton);
            m9g();
        }

        /// <summary>
        /// When no user is current or D2qK is true for the email, and more than one entry exists,
        /// the entry at index 1 becomes current. A null user gets the sign-in button, and so does a
        /// sole entry that is not logged in. Any other user gets the account-options button with an
        /// avatar built from the user id. Argument a must cast to doC.coO.
        /// </summary>
        public static YKi d9r(object a, ControlContext b, int c = 15)
        {
            Quaratia.User user = n7l.f7j.QqZB();
            if (user == null || hUM.aUs.D2qK(user.Email))
            {
                if (jHD.Count((object)n7l.f7j.hqZa()) > 1)
                {
                    n7l.f7j.nqZb(jHD.S21S<Quaratia.User>(n7l.f7j.hqZa(), 1));
                    user = n7l.f7j.QqZB();
                }
            }
            if (user == null)
            {
                return new eKO.AccountToolbarButton(DfF.nf1.i2JE(fraD.xraI.qESJ(31248)), ((doC.coO)a).KF3R().SignInValdeRo, CustomDrawType.Login, b, true, null);
            }
            // A sole entry with IsLoggedIn() false also gets the sign-in button.
            if (jHD.Count((object)n7l.f7j.hqZa()) == 1 && !user.IsLoggedIn())
            {
                return new eKO.AccountToolbarButton(DfF.nf1.i2JE(fraD.xraI.qESJ(31248)), ((doC.coO)a).KF3R().SignInValdeRo, CustomDrawType.Login, b, true, null);
            }
            aKN.HKe avatar = new aKN.HKe(B76.u7H.tqy0(user.UserId), null, hOX.TOf.GqDN);
            return new eKO.AccountToolbarButton(DfF.nf1.i2JE(fraD.xraI.qESJ(31266)), ((doC.coO)a).KF3R().SignInQuaratiaOptions, CustomDrawType.AccountOption, b, true, avatar);
        }

        /// <summary>
        /// These buttons join modeButtons so that EditorModeChanged can mark them.
        /// </summary>
        private List<YKi> CreatePointEditButtons()
        {
            List<YKi> list = new List<YKi>
            {
                new ToolbarCommandButton(Commands().GcaP(), false, true, true, null, 4),
                new ToolbarCommandButton(Commands().icaM(), false, true, true, null, 4),
                new ToolbarCommandButton(Commands().VectorEditMode, true, true, true, null, 4)
            };
            modeButtons.AddRange(list);
            return list;
        }

        /// <summary>
        /// The drop-down's default item is entry 0 of UcPD() when Gei.deX.MIm is true and entry 1
        /// otherwise. Its current command is then marked active, and at that point modeButtons
        /// holds only these two buttons.
        /// </summary>
        private List<YKi> CreateSelectionButtons()
        {
            string text = fraD.xraI.qESJ(31284);
            string a = DfF.nf1.i2JE(text);
            YKw.PKW selectionDropdown = new YKw.PKW(client, Commands().UcPD(), text, a, true, true, false, jHD.S21S<irkI>(Commands().UcPD(), Gei.deX.MIm ? 0 : 1).Name);
            ToolbarCommandButton connector = new ToolbarCommandButton(Commands().ConnectorMode, true, true, true, null, 4);
            connector.oht(DfF.nf1.i2JE(fraD.xraI.qESJ(31306)));
            modeButtons.Add(selectionDropdown);
            modeButtons.Add(connector);
            SetActiveCommand(selectionDropdown.xKA());

            return new List<YKi>
            {
                selectionDropdown,
                connector
            };
        }

        /// <summary>
        /// All five items join modeButtons and are wrapped in one qKD.WKI, so the insert group
        /// takes a single slot in its command group.
        /// </summary>
        private qKD.WKI CreateInsertGroup()
        {
            string shapesKey = fraD.xraI.qESJ(31328);
            string shapesLabel = DfF.nf1.i2JE(shapesKey);
            YKw.PKW shapes = new YKw.PKW(client,
                new irkI[]
                {
                    Commands().RectangleMode,
                    Commands().OvalMode,
                    Commands().LineMode,
                    Commands().XcP3(),
                    Commands().InsertImage
                },
                shapesKey,
                shapesLabel,
                true,
                true,
                true,
                "");

            ToolbarCommandButton text = new ToolbarCommandButton(Commands().AcPl(), true, true, true, null, 4);
            string formsKey = fraD.xraI.qESJ(31356);
            string formsLabel = DfF.nf1.i2JE(formsKey);

            YKw.PKW forms = new YKw.PKW(client,
                new irkI[]
                {
                    Commands().TextFieldMode,
                    Commands().TextAreaMode,
                    Commands().DroplistMode,
                    Commands().ListBoxMode,
                    Commands().CheckboxMode,
                    Commands().RadioButtonMode
                },
                formsKey,
                formsLabel,
                true,
                true,
                true,
                "");
            string containersKey = fraD.xraI.qESJ(31384);
            string containersLabel = DfF.nf1.i2JE(containersKey);

            YKw.PKW containers = new YKw.PKW(client,
                new irkI[]
                {
                    Commands().DynamicPanelMode,
                    Commands().RepeaterMode,
                    Commands().InlineFrameMode,
                    Commands().ImageMapMode,
                    Commands().ScreenshotMode
                },
                containersKey,
                containersLabel,
                true,
                true,
                true,
                "");

            ToolbarCommandButton vector = new ToolbarCommandButton(Commands().VectorMode, true, true, true, null, 4);

            List<YKi> list = new List<YKi>
            {
                shapes,
                text,
                forms,
                containers,
                vector
            };
            modeButtons.AddRange(list);
            return new qKD.WKI(DfF.nf1.i2JE(fraD.xraI.qESJ(31418)), list);
        }

        /// <summary>
        /// Tests run in order, and the first test that the state satisfies decides the command. The
        /// generic Shape test comes last, after the tests for specific shapes and widget types. If
        /// no test matches, mode stays null and null is passed to every mode button.
        /// </summary>
        private void EditorModeChanged(object a, EventArgs b)
        {
            P09.T0R state = DiagramEditor.dGCA();
            irkI mode = null;
            if (q0Y.U0i.Select(state))
            {
                mode = ((c0L.n0t)state).Intersect ? Commands().PointerIntersectMode : Commands().PointerContainsMode;
            }
            else if (q0Y.U0i.Connector(state))
            {
                mode = Commands().ConnectorMode;
            }
            else if (q0Y.U0i.KOFR(state))
            {
                mode = ((M0m.A0p)state).HORQ() ? Commands().VectorEditMode : Commands().VectorMode;
            }
            else if (q0Y.U0i.Rectangle(state))
            {
                mode = Commands().RectangleMode;
            }
            else if (q0Y.U0i.Oval(state))
            {
                mode = Commands().OvalMode;
            }
            else if (q0Y.U0i.Paragraph(state))
            {
                mode = Commands().AcPl();
            }
            else if (q0Y.U0i.Line(state))
            {
                mode = Commands().LineMode;
            }
            else if (q0Y.U0i.VOFl(state))
            {
                mode = ((e0J.u0o)state).HOih() ? Commands().icaM() : Commands().GcaP();
            }
            else if (q0Y.U0i.EditConnectorPoints(state))
            {
                mode = Commands().Hcah();
            }
            else if (q0Y.U0i.Repeater(state))
            {
                mode = Commands().RepeaterMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16166)))
            {
                mode = Commands().TextFieldMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16798)))
            {
                mode = Commands().TextAreaMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16612)))
            {
                mode = Commands().DroplistMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16554)))
            {
                mode = Commands().ListBoxMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16672)))
            {
                mode = Commands().RadioButtonMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16738)))
            {
                mode = Commands().CheckboxMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16486)))
            {
                mode = Commands().DynamicPanelMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16360)))
            {
                mode = Commands().InlineFrameMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16288)))
            {
                mode = Commands().ImageMapMode;
            }
            else if (q0Y.U0i.mOFy(state, fraD.xraI.qESJ(16224)))
            {
                mode = Commands().ScreenshotMode;
            }
            else if (q0Y.U0i.Shape(state))
            {
                mode = Commands().XcP3();
            }

            // The overflow popup is closed after a mode change, so it never shows a stale active
            // button.
            SetActiveCommand(mode);

            if (overflowPopup != null && overflowPopup.Visible)
            {
                overflowPopup.Hide();
            }
        }

        private void SetActiveCommand(irkI activeCommand)
        {
            modeButtons.ForEach(delegate (YKi c)
            {
                c.nFrN(activeCommand);
            });
        }

        /// <summary>
        /// Always draws a one-unit stroke between xYLk().GFWh() and YFWe(), each raised by one
        /// unit. A second stroke between OFWM() and lFWF() is drawn only when yqy3() is true.
        /// </summary>
        public override void OnPaint(N7s.v7P a)
        {
            base.OnPaint(a);
            if (B7o.O78.yqy3())
            {
                lrbk.FrbA topRenderer = a.OqSN();
                Rendering.Stroke topBrush = NYhG().cnQc(1);
                topRenderer.dF52(topBrush, xYLk().OFWM(), xYLk().lFWF());
            }
            lrbk.FrbA renderer = a.OqSN();
            Rendering.Stroke brush = NYhG().cnQc(1);
            irxv.srxh start = xYLk().GFWh() - new irxv.srxh(0, 1);
            irxv.srxh end = xYLk().YFWe() - new irxv.srxh(0, 1);
            renderer.dF52(brush, start, end);
        }

        public void m9g()
        {
            x9q(Size.Width);
        }

        /// <summary>
        /// Stops at once when the width is not larger than accountPanel. Otherwise it refreshes the
        /// separators, then restores and collects every command item that is visible or overflowed.
        /// With 0 or 1 items nothing is moved. Space for the overflow button is always reserved,
        /// even while it is hidden.
        /// </summary>
        public void x9q(double a)
        {
            if (a <= accountPanel.Width)
            {
                return;
            }
            UpdateSeparators(jHD.c2ed<kwG>(commandPanel.FYQI()), commandGroups);
            UpdateSeparators(jHD.c2ed<kwG>(accountPanel.FYQI()), accountGroups);
            List<kwG> items = jHD.c2ed<kwG>(jHD.G2Em<kwG>(commandPanel.FYQI(), delegate (kwG item)
            {
                if (item.Visible)
                {
                    return true;
                }
                YKi button = item as YKi;
                if (button == null || !button.Kor())
                {
                    return false;
                }
                // Brings an overflowed button back before measuring, so each fit starts from the
                // full set of items.
                button.ahM(true, false);
                return true;
            }));
            zoomPanel.Visible = jHD.b2eI<YKi>(c9d(), button => button.SYLQ());
            overflowButton.Visible = false;
            if (items.Count == 0 || items.Count == 1)
            {
                return;
            }

            double available = a - dYLO().Width
                - commandPanel.dYLO().Width - accountPanel.Width
                - accountPanel.dYLO().Width - overflowButton.Width
                - overflowButton.dYLO().Width
                - (q9F().Visible ? q9F().Width : 0)
                - (zoomPanel.Visible ? zoomPanel.Width + zoomPanel.dYLO().Width : 0);
            // Everything fits when the remaining width is at least commandPanel's width, so
            // nothing is hidden and the overflow button stays hidden.
            if (!(available < commandPanel.Width))
            {
                return;
            }

            // Each item costs its width plus 14 spacing plus its padding. For example, with 300
            // available and items 100 wide with no padding: 186, then 72, then -42 at index 2.
            // Item 2 and every item after it go to overflow.
            int index = 0;
            for (; index < items.Count; index++)
            {
                kwG item = items[index];
                available -= item.Width + 14 + item.dYLO().Width;
                if (available < 0)
                {
                    break;
                }
            }
            // Buttons are hidden with ahM(false, true) so that Kor() later lets the popup find
            // them. Separators are simply hidden.
            for (; index < items.Count; index++)
            {
                kwG item = items[index];
                YKi button = item as YKi;
                if (button != null)
                {
                    button.ahM(false, true);
                    overflowButton.Visible = true;
                }
                else
                {
                    item.Visible = false;
                }
            }
        }

        /// <summary>
        /// Separator positions are computed from the group sizes. Starting at -1, each group adds
        /// its count plus one; groups of 2, 3 and 1 put separators at 2 and 6. A separator shows
        /// only if any button in the group before it has uoG() true. If the last group has no shown
        /// button, the last shown separator is hidden too.
        /// </summary>
        private static void UpdateSeparators(IList<kwG> a, IList<List<YKi>> b)
        {
            var count = b.Count;
            if (count == 0 || count == 1)
            {
                return;
            }

            int separatorIndex = -1;
            int lastShownSeparator = -1;
            for (int i = 0; i < count - 1; i++)
            {
                List<YKi> list = b[i];

                bool anyShown = jHD.b2eI<YKi>(list, icon => icon.uoG());
                separatorIndex += 1 + list.Count;
                a[separatorIndex].Visible = anyShown;
                if (anyShown)
                {
                    lastShownSeparator = separatorIndex;
                }
            }
            if (lastShownSeparator > 0)
            {
                if (jHD.All<YKi>(jHD.Last<List<YKi>>(b), icon => !icon.uoG()))
                {
                    a[lastShownSeparator].Visible = false;
                }
            }
        }

        /// <summary>
        /// Uses the same lock as AccountChanged, so a replacement started through MF7g and one from
        /// an account change cannot interleave on tmx and accountPanel.
        /// </summary>
        private void ReplaceAccountButtonLocked()
        {
            lock (this)
            {
                ReplaceAccountButton();
            }
        }

        private void AddZoomButton(YKi a)
        {
            zoomPanel.lYUx(a, true);
        }

        /// <summary>
        /// Popup content that lays out buttons in columns of at most eight, side by side with
        /// dividers between them. It also manages hover drop-downs for buttons that have one.
        /// </summary>
        public class fZ4 : AwM
        {
            private readonly nWe.TWr popup;
            private readonly bool hasToggleButtons;
            private readonly IEnumerable<ToolbarCommandButton> buttons;
            private ToolbarCommandButton highlightedButton;

            private nWe.TWr Popup()
            {
                return popup;
            }

            public fZ4(nWe.TWr a, IEnumerable<ToolbarCommandButton> b) : base(true, 0, true)
            {
                Lraj.eraw.uYtZJ6();
                Vertical = false;
                NYxC(14);
                popup = a;
                // Keeps its own list copy, because the argument b is consumed below as each column
                // takes its share.
                buttons = jHD.c2ed<ToolbarCommandButton>(b);
                // With zero buttons, columns would be 0 and Math.DivRem would throw, so this early
                // exit has to cover that case.
                if (jHD.g21B(buttons))
                {
                    return;
                }
                // For example, 19 buttons give 3 columns of 19 / 3 = 6 with remainder 1, so the
                // columns hold 7, 6 and 6; earlier columns take the extra buttons.
                int columns = (int)Math.Ceiling(jHD.Count((object)b) / 8d);
                int remainder;
                int perColumn = Math.DivRem(jHD.Count((object)b), columns, out remainder);
                while (true)
                {
                    AwM column = new AwM(true, 14, true);
                    column.PYL2(new NrVy.prKz(14));
                    int take = perColumn;
                    if (remainder > 0)
                    {
                        take++;
                        remainder--;
                    }
                    foreach (ToolbarCommandButton button in jHD.Y2eX<ToolbarCommandButton>(b, take))
                    {
                        column.lYUx(button, true);
                        // Buttons with a drop-down (HasDropDown) leave the popup open when clicked; all
                        // other buttons close it through ButtonClicked.
                        if (button.HasDropDown)
                        {
                            hasToggleButtons = true;
                        }
                        else
                        {
                            button.ToolButton.eYmH(ButtonClicked);
                        }
                    }
                    b = jHD.b2ev<ToolbarCommandButton>(b, take);
                    columns--;
                    // The grid height grows to the tallest column plus its padding.
                    if (Height < column.Height + column.dYLO().Height)
                    {
                        Height = column.Height + column.dYLO().Height;
                    }
                    lYUx(column, true);
                    // Dividers go only between columns, never after the last one.
                    if (columns <= 0)
                    {
                        break;
                    }
                    GCp.tCM divider = new GCp.tCM(false);
                    divider.Width = 2;
                    divider.Vertical = true;
                    divider.mqtD(fraD.xraI.qESJ(32030));
                    divider.PYL2(new NrVy.prKz(0, 28, 0, 28));
                    lYUx(divider, true);
                }
            }

            private void ButtonClicked(object a, P57.H55 b)
            {
                nWe.TWr owner = Popup();
                if (owner != null)
                {
                    owner.Hide();
                }
            }

            /// <summary>
            /// Does work only when some button has a drop-down. On a change of hovered button, the
            /// previously opened drop-down is closed and the hovered button's drop-down is opened
            /// if it has one. Hovering the same button again, or no button, leaves things as they
            /// are.
            /// </summary>
            public override void PFvW(K7T.C7v a)
            {
                base.PFvW(a);
                if (!hasToggleButtons)
                {
                    return;
                }
                ToolbarCommandButton hovered = jHD.i2e2<ToolbarCommandButton>(buttons, button => button.FYQh());
                if (hovered == null || ReferenceEquals(hovered, highlightedButton))
                {
                    return;
                }
                if (highlightedButton != null)
                {
                    highlightedButton.HideDropDown();
                }
                highlightedButton = null;
                if (!hovered.HasDropDown)
                {
                    return;
                }
                highlightedButton = hovered;
                highlightedButton.ShowDropDown();
            }
        }
    }

}
