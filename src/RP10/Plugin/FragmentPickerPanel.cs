/*
 * Lets the user pick a package from one of two trees, chosen with a pair of radios, and narrow
 * that tree with a search box, then turns the chosen package id into a page fragment. Switching
 * radios swaps which tree panel sits in the grid, passes Guid.Empty to arKf on the tree being
 * hidden, and re-runs the search on the newly shown tree. Every reader of the selection
 * (PackageId, PageFragment, item activation, search) checks the secondary radio to decide which
 * tree to use. Activating a non-null item accepts the host returned by TNUd(), and Dispose removes
 * the Shown handler that AttachEvents adds.
 */
using AIVB;
using AUwd;
using Quaratia.Platform;
using B148;
using b14t;
using BAW8;
using CNUY;
using EgJ3;
using fD0;
using FUoH;
using hOM0;
using iU02;
using Jymw;
using lLQ0;
using Mr2o;
using oOIL;
using oyUQ;
using rVnT;
using uOlo;
using urKz;
using WUWq;
using XrSz;
using YUp2;
using System;

namespace RP10.Plugin;

public class FragmentPickerPanel : lNUB
{
    private GridDefinition layoutGrid;

    private kUwt primarySourceRadio;

    private kUwt secondarySourceRadio;

    private cgJY searchBox;

    private JUpJ primaryTreePanel;

    private OrKp primaryTree;

    private JUpJ secondaryTreePanel;

    private trSp secondaryTree;

    private readonly aVnH documentSource;

    private void InitializeLayout()
    {
        layoutGrid = new GridDefinition();
        layoutGrid.iUWR(iU02.GridSize.PUWI);
        // Four row sizes are given here, but WOFX below adds five children, and both tree panels
        // are among them.
        layoutGrid.bUWD(iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI);
        layoutGrid.pUWp(2.0);
        WUo9 sourceHost = new WUo9();
        // The handler is hooked on the host of the radio pair rather than on each radio, so a
        // change to either radio reaches OnSourceChanged.
        sourceHost.IUoh(OnSourceChanged);
        wOMe sourceStack = new wOMe(true, 0.0, true, null)
        {
            Vertical = false
        };
        sourceStack.IOM4(5.0);
        primarySourceRadio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171044))
        };
        secondarySourceRadio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171058))
        };
        zOIq clearLink = new zOIq
        {
            Link = true
        };
        clearLink.UO9S(true);
        clearLink.Text = sIVi.UIVh(ELQe.ULf1(171082));
        clearLink.GOLJ(OnClearSelectionClicked);
        searchBox = new cgJY(null, false, false, true, ControlSize.Small, true);
        // The search box and both tree panels get the same BoundingBox, so they line up whichever
        // tree is shown.
        searchBox.KO99(new BoundingBox(20.0, 5.0, 10.0, 0.0));
        searchBox.sgJP(OnSearchTextChanged);
        primaryTreePanel = new JUpJ();
        primaryTreePanel.NUzB(false);
        primaryTreePanel.eOsH(BorderStyle.FixedSingle);
        primaryTreePanel.KO99(new BoundingBox(20.0, 5.0, 10.0, 0.0));
        primaryTreePanel.DLlo(ELQe.ULf1(30244));
        primaryTree = new OrKp();
        primaryTree.nO94(false);
        primaryTree.gug(false);
        // Both trees send activation to the same handler, which uses the radio state to decide
        // which tree's item to read.
        primaryTree.LKH(OnTreeItemActivated);
        secondaryTreePanel = new JUpJ();
        secondaryTreePanel.NUzB(false);
        secondaryTreePanel.eOsH(BorderStyle.FixedSingle);
        secondaryTreePanel.KO99(new BoundingBox(20.0, 5.0, 10.0, 0.0));
        secondaryTreePanel.DLlo(ELQe.ULf1(30244));
        secondaryTree = new trSp();
        secondaryTree.nO94(false);
        secondaryTree.gug(false);
        secondaryTree.LKH(OnTreeItemActivated);
        primaryTreePanel.Content = primaryTree;
        secondaryTreePanel.Content = secondaryTree;
        sourceStack.WOFX(primarySourceRadio, secondarySourceRadio);
        sourceHost.vOFS(sourceStack, true);
        // Both panels are added at first; OnSourceChanged later removes the hidden one with ALWB
        // and adds the shown one with vOFS.
        layoutGrid.WOFX(sourceHost, clearLink, searchBox, primaryTreePanel, secondaryTreePanel);
        Content = layoutGrid;
    }

    public override void Dispose()
    {
        // Detaching first removes this panel's handler from the host's Shown event before the base
        // class disposes.
        DetachEvents();
        base.Dispose();
    }

    private void AttachEvents()
    {
        // When the host is shown, focus moves to the search box so the user can start typing a
        // filter at once.
        TNUd().Shown += OnHostActivated;
    }

    private void DetachEvents()
    {
        TNUd().Shown -= OnHostActivated;
    }

    private void OnHostActivated(object sender, EventArgs e)
    {
        searchBox.Focus();
    }

    public Guid PackageId
    {
        get
        {
            // This uses the same tree choice as PageFragment, so both properties describe the same
            // selection.
            if (secondarySourceRadio.Selected)
            {
                return secondaryTree.drKQ();
            }
            return primaryTree.drKQ();
        }
    }

    private bool IsSecondarySourceSelected
    {
        get
        {
            return secondarySourceRadio.Selected;
        }
    }

    public gyUo PageFragment
    {
        get
        {
            // The document is fetched from documentSource on every read rather than cached.
            IymE document = documentSource.QLna();
            Guid packageId;
            if (!IsSecondarySourceSelected)
            {
                packageId = primaryTree.drKQ();
            }
            else
            {
                packageId = secondaryTree.drKQ();
            }
            return CreatePageFragment(document, packageId);
        }
    }

    private void OnSourceChanged(object sender, r144 e)
    {
        if (IsSecondarySourceSelected)
        {
            layoutGrid.ALWB(primaryTreePanel);
            layoutGrid.vOFS(secondaryTreePanel, true);
            // The tree being hidden gets Guid.Empty, so only the visible tree carries a selected
            // id.
            primaryTree.arKf(Guid.Empty);
        }
        else
        {
            layoutGrid.ALWB(secondaryTreePanel);
            layoutGrid.vOFS(primaryTreePanel, true);
            secondaryTree.arKf(Guid.Empty);
        }
        // Search is re-applied because ApplySearch filters only the visible tree, and the tree
        // just shown may still carry an older filter.
        ApplySearch();
    }

    private void OnSearchTextChanged(object sender, EventArgs e)
    {
        ApplySearch();
    }

    private void ApplySearch()
    {
        // The predicate is rebuilt from the current search box text on each call.
        Predicate<rDe> filter = searchBox.GgJe(null);
        if (!IsSecondarySourceSelected)
        {
            primaryTree.Search(filter, "", false);
        }
        else
        {
            secondaryTree.Search(filter, "", false);
        }
    }

    private void OnTreeItemActivated(object sender, r144 e)
    {
        rDe item;
        if (!IsSecondarySourceSelected)
        {
            item = primaryTree.Sus();
        }
        else
        {
            item = secondaryTree.Sus();
        }
        // Activation without a selected item does nothing; otherwise the host is accepted with the
        // current selection.
        if (item == null)
        {
            return;
        }
        TNUd().Accept();
    }

    private static gyUo CreatePageFragment(IymE document, Guid packageId)
    {
        // If the id has no matching package in document.gyor(), for example when nothing is
        // selected, the fragment is null, so callers of PageFragment must handle null.
        mOlh package = document.gyor().gODS(packageId);
        if (package == null)
        {
            return null;
        }
        jr2h builder = new jr2h(document, null, packageId, package.fOl5());
        // PageFragment is read from the builder only after WLuC has run.
        builder.WLuC();
        return builder.PageFragment;
    }

    private void OnClearSelectionClicked(object sender, c14w e)
    {
        // Both trees are cleared, not only the visible one, so switching source afterwards shows
        // no leftover selection.
        secondaryTree.Cu9(null);
        primaryTree.Cu9(null);
    }
}
