/*
 * Implements an abstract dialog that edits the styles of a repository returned by qCsu(). The
 * dialog has a one-row list for the default style, a reorderable, multi-select, renameable list
 * for the other styles, and a property editor (M4A) bound to the current selection. The
 * constructor builds the controls, then takes clones of every style. Edits change the live
 * repository objects directly. After the dialog closes, Bh5c either commits through gCso or rolls
 * everything back from the clones through whew. The Style property is the shared hub: it attaches
 * the change handlers to whichever style the editor shows, and those handlers push edits to all
 * selected styles. Subclasses supply the repository and the hook methods, which are called at
 * fixed points.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using C20;
using global::MelsaVan.Models.Grid;
using dxd7;
using Eff;
using EO3;
using fnN;
using gfv;
using GnV;
using h2J;
using H4h;
using h4Q;
using PropertyPanels;
using HgT;
using hVv;
using norratra;
using AppRuntime;
using nxde;
using Ppf;
using PM6;
using SxQx = global::Quaratia.RectD;
using Rxx1;
using S2p;
using Tto;
using tvx;
using uv8;
using uvO;
using V0H;
using Vxs9;
using Wgh;
using wfu;
using wxDc;
using MelsaVan.Models.Grid;
using MelsaVan.DotNet.Forms.Controls;
using XxxR;
using Xxsz;
using yO2;

namespace oLB
{
    public abstract class PLY<TStyle> : k4c where TStyle : jxx6
    {
        /// <summary>
        /// Evaluated once per closed generic type and true only when TStyle is exactly cxx5, not a
        /// subclass of it. It selects the title, the footer button text and whether that button
        /// gets a tooltip.
        /// </summary>
        private static readonly bool isAlternateKind = typeof(TStyle) == typeof(cxx5);

        private static readonly string title = isAlternateKind
            ? VV2.DT1g(FxDB.bJku(36712))
            : VV2.DT1g(FxDB.bJku(80562));

        /// <summary>
        /// Editor casts this client's DiagramEditor to RMZ, so any other editor type throws
        /// InvalidCastException when Editor is read.
        /// </summary>
        private readonly opO client;

        /// <summary>
        /// Clone of the default style taken at construction; on rollback its values are copied back
        /// onto the live default style instead of replacing the object.
        /// </summary>
        private TStyle originalDefaultStyle;

        /// <summary>
        /// Clones of the listed styles in their original order; Hh5z uses each clone's index as the
        /// position the matching live style returns to.
        /// </summary>
        private List<TStyle> originalStyles;

        /// <summary>
        /// Clones of the removed styles; on rollback this list itself becomes the repository's
        /// UnregistedStyles.
        /// </summary>
        private List<TStyle> originalRemovedStyles;

        private Dictionary<Guid, Guid> originalStyleMap;

        private TextLabel headerLabel;

        private readonly M4A styleEditor = new M4A();

        private LinesPanel<Exsh<TStyle>> defaultStyleList;

        private LinesPanel<Exsh<TStyle>> styleList;

        private wfO deleteButton;

        private wfO extraButton;

        private wfO moveUpButton;

        private wfO moveDownButton;

        private wfO duplicateButton;

        private readonly TStyle styleToAdd;

        /// <summary>
        /// Set only in OnShown, and only when fxsm.lmmY rejects styleToAdd; che8 then reports it
        /// while it is still in the list.
        /// </summary>
        private TStyle addedStyle;

        /// <summary>
        /// The style list dialog for client's style sheet; a non-null styleToAdd is added to the
        /// list when the dialog opens (OnShown). The layout is built and the styles are
        /// snapshotted here, so whew can restore them when the dialog is not closed with OK.
        /// </summary>
        protected PLY(opO client, TStyle styleToAdd)
        {
            VxDz.txDm.oWct5B();
            this.client = client;
            this.styleToAdd = styleToAdd;
            // BuildLayout must come before SaveOriginalState, because the latter ends in
            // RefreshLists, which fills defaultStyleList and styleList and updates the editor.
            // Both steps call qCsu() and QCsj() from this constructor, so overrides run before the
            // derived constructor body has executed.
            BuildLayout();
            SaveOriginalState();
            qhp5().Title = title;
            qhp5().Shown += OnShown;
            qhp5().VhA8(OnContextRequested);
        }

        /// <summary>
        /// Must return the same repository on every call; it is queried throughout, including
        /// during construction.
        /// </summary>
        protected abstract Quaratia.Types.Repositorydef.StyleReposity<TStyle> qCsu();

        /// <summary>
        /// Style to preselect when the dialog opens without a styleToAdd; a null or unlisted result
        /// selects the default row instead.
        /// </summary>
        protected abstract TStyle lCsI();

        /// <summary>
        /// Runs first in OnShown, before any selection or insertion.
        /// </summary>
        protected abstract void uCs9();

        /// <summary>
        /// Called by the Style setter each time the editor ends up holding a non-null style.
        /// </summary>
        protected abstract void jCsf();

        /// <summary>
        /// Called after every structural or property change: insert, delete, rename, property edits
        /// and rollback.
        /// </summary>
        protected abstract void LCsL();

        /// <summary>
        /// Called after a property value has been copied to all selected styles.
        /// </summary>
        protected abstract void vCsK();

        /// <summary>
        /// Read once in BuildLayout to decide whether the footer with the action button is active.
        /// </summary>
        protected abstract bool QCsj();

        /// <summary>
        /// Called by the footer button and after styleToAdd has been inserted in OnShown.
        /// </summary>
        protected abstract void VCsp();

        protected opO Client => client;

        protected RMZ Editor => (RMZ)Client.DiagramEditor;

        protected TStyle whe4() => qCsu().DefaultStyle;

        protected List<TStyle> wheR() => qCsu().Styles;

        protected M4A Ohea() => styleEditor;

        private wfO GetDeleteButton() => deleteButton;

        private void SetDeleteButton(wfO value)
        {
            deleteButton = value;
        }

        private wfO GetExtraButton() => extraButton;

        private void SetExtraButton(wfO value)
        {
            extraButton = value;
        }

        private wfO GetMoveUpButton() => moveUpButton;

        private void SetMoveUpButton(wfO value)
        {
            moveUpButton = value;
        }

        private wfO GetMoveDownButton() => moveDownButton;

        private void SetMoveDownButton(wfO value)
        {
            moveDownButton = value;
        }

        private wfO GetDuplicateButton() => duplicateButton;

        private void SetDuplicateButton(wfO value)
        {
            duplicateButton = value;
        }

        /// <summary>
        /// Reads the dialog result through Khp2(): only OK commits; any other result restores the
        /// snapshot. Either way the return value is che8(), so a cancelled add yields
        /// default(TStyle).
        /// </summary>
        protected TStyle Bh5c()
        {
            if (Khp2() == AxDialogResult.OK)
            {
                gCso();
            }
            else
            {
                whew();
            }
            return che8();
        }

        /// <summary>
        /// Stays true even if the added style was later deleted; che8 additionally checks that it
        /// is still listed.
        /// </summary>
        protected bool rhe7() => addedStyle != null;

        protected TStyle che8()
        {
            // A rollback rebuilds Styles from the snapshot only, so a style added in this session
            // is no longer contained and default(TStyle) is returned.
            return wheR().Contains(addedStyle) ? addedStyle : default(TStyle);
        }

        private void OnShown(object sender, EventArgs e)
        {
            uCs9();
            if (styleToAdd != null)
            {
                // The selection is cleared before InsertStyle, which takes its insert position
                // from the list box's ssJP().
                styleList.SelectedIndex = -1;
                InsertStyle(styleToAdd);
                // If fxsm.lmmY accepts the new style it is taken out of UnregistedStyles again, and addedStyle
                // stays unset, so che8 will not report it as added.
                if (fxsm.lmmY(styleToAdd))
                {
                    qCsu().UnregistedStyles.Remove(styleToAdd);
                }
                else
                {
                    addedStyle = styleToAdd;
                }
                VCsp();
                styleList.EditSelectedItem(null);
                return;
            }
            // IndexOf gives -1 for a null or unlisted style, which falls to the default row.
            int index = wheR().IndexOf(lCsI());
            if (index < 0)
            {
                defaultStyleList.SelectedIndex = 0;
            }
            else
            {
                styleList.SelectedIndex = index;
                // Passes the selected row's parent location less 10.0 to fsg1.
                styleList.fsg1(styleList.SelectedItem.Parent.Location - 10.0);
            }
            styleList.Focus();
        }

        public override void Dispose()
        {
            // Assigning default runs the Style setter, which detaches the handlers from the
            // current style; jCsf is not called because the new value is null.
            Style = default(TStyle);
            base.Dispose();
        }

        private void OnContextRequested(object sender, VariableEventArgs e)
        {
            Blur();
            // Blur runs first, then e.Value reports whether the list holding the current selection
            // is active.
            e.Value = GetActiveList().IsActive;
        }

        /// <summary>
        /// The default list only ever holds one row built from whe4(), so index 0 means the default
        /// style is selected.
        /// </summary>
        protected bool Ohe9() => defaultStyleList.SelectedIndex == 0;

        private LinesPanel<Exsh<TStyle>> GetActiveList() => Ohe9() ? defaultStyleList : styleList;

        private void BuildLayout()
        {
            var add = new Wf2(Hv0.add, VV2.DT1g(FxDB.bJku(37884)), 5.0);
            add.ToolTip = VV2.DT1g(FxDB.bJku(37884));
            add.osDP(OnAddClicked);

            var duplicate = new Wf2(Hv0.duplicate, VV2.DT1g(FxDB.bJku(99532)), 5.0);
            duplicate.ToolTip = VV2.DT1g(FxDB.bJku(99532));
            SetDuplicateButton(duplicate);
            GetDuplicateButton().osDP(OnDuplicateClicked);

            var delete = new Wf2(Hv0.delete, VV2.DT1g(FxDB.bJku(37800)), 5.0);
            delete.ToolTip = VV2.DT1g(FxDB.bJku(37800));
            // Delete, move up and move down start inactive and are enabled only by the styleList
            // CanXChanged handlers; duplicate is not disabled here.
            delete.SetActive(false);
            SetDeleteButton(delete);

            // Placing delete in a stretched cell with far horizontal alignment puts it at the far
            // end of the toolbar's last, proportional column, apart from the four fit-sized
            // buttons.
            var deleteAlignment = new JnPProvider(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(SxQx));
            deleteAlignment.HorizontalAlignment = LayoutAlignment.Far;
            deleteAlignment.Content = GetDeleteButton();
            GetDeleteButton().osDP(OnDeleteClicked);

            var moveUp = new Wf2(Hv0.up, VV2.DT1g(FxDB.bJku(100262)), 5.0);
            moveUp.ToolTip = VV2.DT1g(FxDB.bJku(37760));
            moveUp.SetActive(false);
            SetMoveUpButton(moveUp);
            GetMoveUpButton().osDP(OnMoveUpClicked);

            var moveDown = new Wf2(Hv0.down, VV2.DT1g(FxDB.bJku(100270)), 5.0);
            moveDown.ToolTip = VV2.DT1g(FxDB.bJku(37778));
            moveDown.SetActive(false);
            SetMoveDownButton(moveDown);
            GetMoveDownButton().osDP(OnMoveDownClicked);

            var toolbar = new GridTrackSizeList();
            toolbar.Margin = HtN.Current.yvSU();
            toolbar.cshi(10.0);
            toolbar.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            toolbar.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.OneProportion });
            toolbar.AddControls(new JnP[] { add, GetDuplicateButton(), GetMoveUpButton(), GetMoveDownButton(), deleteAlignment });

            var defaultList = new LinesPanel<Exsh<TStyle>>(null);
            defaultList.Margin = HtN.Current.yvSU();
            defaultList.BsgP(false);
            defaultStyleList = defaultList;
            defaultStyleList.SelectionChanged += OnDefaultSelectionChanged;

            var list = new LinesPanel<Exsh<TStyle>>(null);
            list.MultiSelect = true;
            list.InlineEditEnabled = true;
            list.Ws7G(true);
            styleList = list;
            styleList.SelectionChanged += OnStyleSelectionChanged;
            // Any reordering in the list is mirrored into the repository by OnStylesReordered.
            styleList.ContentsChanged += OnStylesReordered;
            styleList.CanMoveUpChanged += OnCanMoveUpChanged;
            styleList.CanMoveDownChanged += OnCanMoveDownChanged;
            styleList.CanRemoveChanged += OnCanDeleteChanged;
            styleList.CanDuplicateChanged += OnCanDuplicateChanged;
            // Inline renames are validated and applied in OnStyleRenamed.
            styleList.TextValidating += OnStyleRenamed;

            headerLabel = new TextLabel(FxDB.bJku(3272), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            // Starts with false; UpdateEditor later sets Phng to true whenever a non-default style
            // is selected.
            Ohea().Phng(false);
            Ohea().SetItemsVisible(false, new PName[1]);
            Ohea().dhSN(qCsu());

            var footer = new GridTrackSizeList();
            footer.eshP(5.0);
            footer.Margin = new SxQx(0.0, 5.0, 0.0, 0.0);
            footer.Oshq(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion });
            footer.nshJ(new GridTrackSize[] { GridTrackSize.Fit });
            // QCsj() decides whether the footer, and with it the action button, is active.
            footer.SetActive(QCsj());

            string actionText = isAlternateKind
                ? VV2.DT1g(FxDB.bJku(133770))
                : VV2.DT1g(FxDB.bJku(133682));
            var actionButton = new wfO(actionText, ControlSize.Regular, true, true, ControlContext.Panel);
            actionButton.ToolTip = !isAlternateKind ? VV2.DT1g(FxDB.bJku(133826)) : "";
            footer.AddControls(new JnP[] { actionButton, new JnP() });
            actionButton.osDP(OnActionClicked);

            var listPanel = new GridTrackSizeList();
            listPanel.Margin = new SxQx(0.0, 0.0, 0.0, 0.0);
            // Toolbar and default list take their natural height; the style list fills the
            // remaining height.
            listPanel.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit, GridTrackSize.OneProportion });
            listPanel.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
            listPanel.AddControls(new JnP[] { toolbar, defaultStyleList, styleList });

            var editorScroll = new Ofq(FxDB.bJku(133514), true, false, (kOV)null);
            editorScroll.Content = Ohea();
            editorScroll.hsgv(new SxQx(1.0));
            editorScroll.MsgR(true);
            editorScroll.tCsB(FxDB.bJku(31478));
            editorScroll.Margin = new SxQx(0.0, 4.0, 0.0, 4.0);

            var editorPanel = new GridTrackSizeList();
            editorPanel.eshP(6.0);
            editorPanel.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.OneProportion, GridTrackSize.Fit });
            editorPanel.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion });
            editorPanel.Margin = new SxQx(0.0, 6.0, 0.0, 0.0);
            editorPanel.AddControls(new JnP[] { headerLabel, editorScroll, footer });

            var root = new GridTrackSizeList();
            root.eshP(50.0);
            root.nshJ(new GridTrackSize[] { GridTrackSize.OneProportion });
            // The list column takes the remaining width, while the editor column is fixed at
            // 360.0.
            root.Oshq(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.Fixed(360.0, double.MinValue) });
            root.AddControls(new JnP[] { listPanel, editorPanel });
            AddControl(root, true);
        }

        private void OnCanMoveUpChanged(object sender, EventArgs e) => GetMoveUpButton().SetActive(styleList.CanMoveUp);

        private void OnCanMoveDownChanged(object sender, EventArgs e) => GetMoveDownButton().SetActive(styleList.CanMoveDown);

        private void OnCanDeleteChanged(object sender, EventArgs e) => GetDeleteButton().SetActive(styleList.CanRemove);

        private void OnCanDuplicateChanged(object sender, EventArgs e) => GetDuplicateButton().SetActive(styleList.CanDuplicate);

        private void SaveOriginalState()
        {
            // Each XCaG result is cast back to TStyle; these copies are what Hh5z and whew later
            // match by SameObject and copy values from.
            originalDefaultStyle = (TStyle)whe4().XCaG();
            originalStyles = zgc.ITqD(zgc.Select(wheR(), style => (TStyle)style.XCaG()));
            originalRemovedStyles = zgc.ITqD(zgc.Select(qCsu().UnregistedStyles, style => (TStyle)style.XCaG()));
            // The Guid map is copied into a new dictionary so that changes to DuplicateStyleIds during editing
            // leave the snapshot intact.
            originalStyleMap = new Dictionary<Guid, Guid>(qCsu().DuplicateStyleIds);
            // Fills both lists only after the snapshot exists, so the first UpdateEditor call
            // already sees a complete state.
            RefreshLists(false);
        }

        private void RefreshLists(bool afterRemoval = false)
        {
            // The default list is rebuilt as a one-element sequence of the default style, while
            // the style list is rebuilt from the live Styles list.
            defaultStyleList.Items = PropertiesEditor.CreateStyleItems(zgc.WTqS(whe4()), whe4(), false);
            // Keeps the default list at least as tall as its single row plus 2.0.
            defaultStyleList.MinimumHeight = defaultStyleList.ContentHeight + 2.0;
            styleList.Items = PropertiesEditor.CreateStyleItems(wheR(), whe4(), false);
            // afterRemoval is passed only to the list that holds the selection. UpdateEditor then
            // re-syncs the editor, which replaces its Style.
            GetActiveList().UpdateItems(true, afterRemoval);
            UpdateEditor();
        }

        private bool HasMultipleSelection()
        {
            // A multiple selection only counts in the style list; while the default row is
            // selected the answer is always false.
            if (!Ohe9())
            {
                return styleList.SelectedIndices.Count > 1;
            }
            return false;
        }

        /// <summary>
        /// Styles that edits apply to: every selected row when more than one is selected, otherwise
        /// the one-element sequence WTqS builds from GetSelectedStyle.
        /// </summary>
        protected IEnumerable<TStyle> the5()
        {
            if (HasMultipleSelection())
            {
                return zgc.Select(styleList.SelectedItems, item => item.Style);
            }
            return zgc.WTqS(GetSelectedStyle());
        }

        private TStyle GetSelectedStyle()
        {
            if (HasMultipleSelection() && !Ohe9())
            {
                // With several rows selected, the editor is given the object fxsm.gmWt builds from
                // all of them, not any one row's style.
                return fxsm.gmWt(the5(), FxDB.bJku(133934));
            }
            Exsh<TStyle> item = GetActiveList().SelectedItem;
            // With nothing selected in the active list, the editor receives default(TStyle).
            return item == null ? default(TStyle) : item.Style;
        }

        private void UpdateEditor()
        {
            Ohea().Phng(!Ohe9());
            Style = GetSelectedStyle();
        }

        /// <summary>
        /// There is no backing field: the getter reads the editor's current style, so the editor is
        /// the single source of the displayed style.
        /// </summary>
        protected TStyle Style
        {
            get
            {
                return (TStyle)Ohea().Style;
            }
            private set
            {
                // The handler calls target the style the editor held before the swap, using the
                // same delegates that are passed again below for the new style.
                if (Style != null)
                {
                    Style.ImBa(OnStylePropertiesChanged);
                    Style.QmBP(OnStyleValueChanged);
                }
                // When value is the current style the editor is not reassigned, but the handler
                // calls and jCsf still run.
                if (Style != value)
                {
                    Ohea().Style = value;
                }
                if (Style != null)
                {
                    jCsf();
                    Style.smBx(OnStylePropertiesChanged);
                    Style.BmBg(OnStyleValueChanged);
                }
            }
        }

        private void OnStyleValueChanged(object sender, ValueEventArgs<PropertyValue> e)
        {
            // Copies the changed value by property name into each target style. With a single
            // selection that is the edited style itself; with several it spreads the edit from the
            // gmWt object to each row.
            foreach (TStyle style in the5())
            {
                style[e.Value.Name].dCyw(e.Value.LCyV());
            }
            vCsK();
        }

        private void OnStylePropertiesChanged(object sender, Tvu<PName> e)
        {
            // Only with several rows selected are the changed properties copied from the sender
            // into each selected style via OmWp. Example: a change reporting two names on three
            // selected rows makes six OmWp calls.
            if (HasMultipleSelection())
            {
                foreach (TStyle style in the5())
                {
                    foreach (PName name in e.TvPH())
                    {
                        style.OmWp(((jxx6)sender)[name], false, style.Vmsi());
                    }
                }
            }
            // Always rebuilds the lists, which also rebuilds the editor's Style from the current
            // selection.
            RefreshLists(false);
            LCsL();
        }

        /// <summary>
        /// Commit path: raises the repository's change event, then calls the client's UCAX();
        /// overrides can extend it.
        /// </summary>
        protected virtual void gCso()
        {
            qCsu().OnStyleChange(EventArgs.Empty);
            Client.UCAX();
        }

        /// <summary>
        /// Puts the styles back in their original order and restores their original values. Each
        /// snapshot clone is matched by SameObject first among the live styles, then among the removed
        /// ones, so a style deleted during editing comes back at its old position.
        /// </summary>
        public void Hh5z()
        {
            // Keyed by snapshot index so Values come out in the original order. Styles created
            // during editing match no clone and so drop out of the rebuilt list.
            var restored = new SortedDictionary<int, TStyle>();
            for (int index = 0; index < originalStyles.Count; index++)
            {
                TStyle originalClone = originalStyles[index];
                TStyle style = zgc.dTqq(qCsu().Styles, new ag8<TStyle>(s => s.SameObject(originalClone)));
                if (style == null)
                {
                    style = zgc.dTqq(qCsu().UnregistedStyles, new ag8<TStyle>(s => s.SameObject(originalClone)));
                }
                // Copies the clone's values onto the live object found, so that object stays the
                // one in the repository rather than being replaced by the clone.
                style.AmWY(originalClone, false, true);
                restored.Add(index, style);
            }
            qCsu().Styles = zgc.ITqD(restored.Values);
        }

        /// <summary>
        /// The default style is restored first, then the list, then the removed styles and Guid map
        /// are swapped back to the snapshot objects before ClearCachedStyles and the change event run.
        /// </summary>
        protected void whew()
        {
            qCsu().DefaultStyle.AmWY(originalDefaultStyle, false, true);
            Hh5z();
            qCsu().UnregistedStyles = originalRemovedStyles;
            qCsu().DuplicateStyleIds = originalStyleMap;
            qCsu().ClearCachedStyles();
            LCsL();
            qCsu().OnStyleChange(EventArgs.Empty);
        }

        private void OnDefaultSelectionChanged(object sender, EventArgs e)
        {
            // Returns early while the default row is not selected, for example when
            // OnStyleSelectionChanged sets its index to -1.
            if (!Ohe9())
            {
                return;
            }
            // Clearing the style list's selection keeps the two lists mutually exclusive.
            styleList.SelectedIndex = -1;
            UpdateEditor();
            headerLabel.Text = VV2.DT1g(FxDB.bJku(3272));
        }

        private void OnStyleSelectionChanged(object sender, EventArgs e)
        {
            // Only a real selection clears the default row. UpdateEditor runs even when the
            // selection has just become empty.
            if (styleList.SelectedIndex != -1)
            {
                defaultStyleList.SelectedIndex = -1;
                headerLabel.Text = VV2.DT1g(FxDB.bJku(133982));
            }
            UpdateEditor();
        }

        private void OnStylesReordered(object sender, EventArgs e)
        {
            // Clear and AddRange change the repository's list object in place, so it ends up in
            // the row order of the list control.
            wheR().Clear();
            wheR().AddRange(zgc.dTqw<TStyle>(zgc.Select(styleList.Items, item => item.Style)));
        }

        private void OnAddClicked(object sender, a2t e)
        {
            // Passing default(TStyle) gives CreateStyle no source style.
            InsertStyle(qCsu().CreateStyle(default(TStyle)));
        }

        private void OnDuplicateClicked(object sender, a2t e)
        {
            TStyle source = GetSelectedStyle();
            // The copy is created by CreateStyle and then takes its values from the source without
            // cloning identity, so it stays a separate style.
            TStyle copy = qCsu().CreateStyle(source);
            copy.AmWY(source, false, false);
            InsertStyle(copy);
        }

        private void InsertStyle(TStyle style)
        {
            // The new style goes into the repository list at the ssJP() position; the lists are
            // then rebuilt, the new row selected and name editing started.
            int index = styleList.InternalListBox.ssJP();
            wheR().Insert(index, style);
            RefreshLists();
            styleList.SelectedIndex = index;
            styleList.EditSelectedItem(null);
            LCsL();
        }

        private void OnStyleRenamed(object sender, evs e)
        {
            var label = (TextLabel)e.nvgd();
            // The edited text is read from the label's ksFi value, while label.Text still holds
            // the previous name.
            string newName = xn3.AsF1<string>(label, JnP.ksFi);
            string oldName = label.Text;
            // An unchanged name returns early, so LCsL is not called.
            if (newName == oldName)
            {
                return;
            }
            // A valid name is written both to the label and to the style.
            if (ValidateName(GetSelectedStyle(), newName, out string error))
            {
                TStyle style = GetSelectedStyle();
                label.Text = newName;
                style.Name = newName;
            }
            else if (AppHost.Services.dCth(string.Concat(error, FxDB.bJku(134084)), VV2.DT1g(FxDB.bJku(13144)), AxMessageBoxButtons.OKCancel, AxMessageBoxIcon.Error) == AxDialogResult.OK)
            {
                // With OK in the error box, false is passed to e.IvgF; with Cancel the old name is
                // written back into the label's ksFi value.
                e.IvgF(false);
            }
            else
            {
                xn3.TsF3<string>(e.nvgd(), JnP.ksFi, oldName);
            }
            // Reached after every actual rename attempt, whether valid, retried or reverted.
            LCsL();
        }

        private bool ValidateName(TStyle style, string name, out string error)
        {
            // A name is refused if it is empty, equals the reserved UxdK.em17, or matches a name
            // returned by GetStyleNamesForCopy for this style.
            if (string.IsNullOrEmpty(name))
            {
                error = VV2.DT1g(FxDB.bJku(134206));
                return false;
            }
            // Checked with an ordinal string comparison against UxdK.em17; the error message
            // includes that name.
            if (name == UxdK.em17)
            {
                error = VV2.IT1i(FxDB.bJku(134254), new object[] { UxdK.em17 });
                return false;
            }
            if (zgc.zT4Q(qCsu().GetStyleNamesForCopy(style), name))
            {
                error = VV2.DT1g(FxDB.bJku(134304));
                return false;
            }
            error = null;
            return true;
        }

        private void OnDeleteClicked(object sender, a2t e)
        {
            // Deleted styles are kept in UnregistedStyles rather than dropped, so a cancel can find them again
            // when rebuilding the original list.
            qCsu().UnregistedStyles.AddRange(the5());
            // Rows are removed from the repository list using the list box's Msum value; the
            // rebuild then passes afterRemoval as true.
            zgc.oTqf(wheR(), styleList.InternalListBox.Msum);
            RefreshLists(true);
            LCsL();
        }

        private void OnMoveUpClicked(object sender, a2t e)
        {
            // Only the list control moves the row; the repository follows through ContentsChanged
            // and OnStylesReordered.
            styleList.MoveUp();
        }

        private void OnMoveDownClicked(object sender, a2t e)
        {
            styleList.MoveDown();
        }

        /// <summary>
        /// Runs the same VCsp hook that OnShown calls after inserting styleToAdd.
        /// </summary>
        private void OnActionClicked(object sender, a2t e) => VCsp();
    }
}
