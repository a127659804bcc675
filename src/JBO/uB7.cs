/*
 * Shows a list of dynamic panels as indented icon-and-label rows and raises a weakly held
 * selection event when a row or its icon is clicked. wOkl rebuilds everything: it clears the rows,
 * resets the running content width, creates one row per panel through CreateItem, and then sizes
 * the control and its scroll view from that width and the row count. CreateItem widens
 * contentWidth as each row is built, and GetItemLabel shortens labels to fit, so both depend on
 * fields that wOkl sets first. Click handlers map a row back to its panel by position, which
 * relies on rows and panels sharing the same order.
 */
using System;
using System.Collections.Generic;

namespace JBO;

/// <summary>
/// A control that lists dynamic panels.
/// </summary>
public class uB7 : H29.T2R
{
    /// <summary>
    /// Row margin; its Width is added to row widths and is subtracted when deriving MaxItemWidth.
    /// </summary>
    private static readonly NrVy.prKz ItemMargin;

    /// <summary>
    /// Created on first subscription; null until then, so raising and removing are skipped.
    /// </summary>
    private WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>>? panelSelectedHandlers;

    /// <summary>
    /// Kept in the same order as the rows so that a row's index selects its panel.
    /// </summary>
    private List<Quaratia.DocumentModel.Objects.DynamicPanel> panels;

    /// <summary>
    /// Widest row measured so far, including indent and margin; only grows while rows are being
    /// created.
    /// </summary>
    private double contentWidth;

    /// <summary>
    /// True when there are more than 10 panels, which is more than the visible rows.
    /// </summary>
    private bool isScrollable;

    /// <summary>
    /// The max width of an item
    /// </summary>
    private static readonly double MaxItemWidth;

    static uB7()
    {
        Lraj.eraw.uYtZJ6();
        ItemMargin = new NrVy.prKz(10.0, 2.0, 0.0, 2.0);
        // Label space left in a 190-wide list after 118 and the margin's width are reserved.
        MaxItemWidth = 190.0 - (118.0 + ItemMargin.Width);
    }

    private void RaisePanelSelected(C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel> a)
    {
        WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>>? b = panelSelectedHandlers;
        if (b == null)
        {
            return;
        }

        b.Raise(this, a);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void sOk4(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>> a)
    {
        if (panelSelectedHandlers == null)
        {
            panelSelectedHandlers = new WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>>();
        }

        panelSelectedHandlers.Add(a, true);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void iOkd(EventHandler<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>> a)
    {
        WeakEvents.WeakEvent<C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>>? b = panelSelectedHandlers;
        if (b == null)
        {
            return;
        }

        b.Remove(a);
    }

    public void wOkl(IEnumerable<Quaratia.DocumentModel.Objects.DynamicPanel> a)
    {
        Clear();
        SetContentWidth(0.0);
        panels = FHt.jHD.c2ed(FHt.jHD.B21A(a));
        // Set before rows are created because GetItemLabel reads it to cap indentation.
        isScrollable = panels.Count > 10;

        IEnumerable<Qw3.kwG> b = FHt.jHD.Select<Quaratia.DocumentModel.Objects.DynamicPanel, Qw3.kwG>(panels, CreateItem);
        InsertItemRange(b);
        // Visible width is clamped to 190..270, while ListData below keeps the unclamped width (at
        // least 190). For example, 15 panels give a visible height of 10 × 28 = 280 and a data
        // height of 15 × 28 = 420.
        double listWidth = Math.Min(Math.Max(HOk5(), 190.0), 270.0);
        Size = new xrnm.wrnp(listWidth, Math.Min(FHt.jHD.Count(panels), 10) * 28);
        ListData.Size = new xrnm.wrnp(Math.Max(HOk5(), 190.0), FHt.jHD.Count(panels) * 28);
        double viewWidth = HOk5() - 2.0;
        double viewHeight;
        // The scrollable case adds 9 to the data height, and the non-scrollable case subtracts 2.
        if (isScrollable)
        {
            viewHeight = ListData.Height + 9.0;
        }
        else
        {
            viewHeight = ListData.Height - 2.0;
        }

        qYF1(new xrnm.wrnp(viewWidth, viewHeight));
    }

    private string GetItemText(FRF.sR1 a)
    {
        if (a is Quaratia.DocumentModel.Objects.DynamicPanel dynamicPanel)
        {
            // DynamicPanel gives "name: state", a Repeater gives just its name, and any other
            // object gives an empty string.
            return dynamicPanel.DisplayName + ": " + dynamicPanel.CurrentPanelState.Name;
        }

        if (a is Quaratia.DocumentModel.Objects.Repeater repeater)
        {
            return repeater.DisplayName;
        }

        return "";
    }

    [System.Runtime.CompilerServices.SpecialName]
    public double HOk5() => contentWidth;

    [System.Runtime.CompilerServices.SpecialName]
    private void SetContentWidth(double a)
    {
        contentWidth = a;
    }

    private Qw3.kwG CreateItem(Quaratia.DocumentModel.Objects.DynamicPanel a, int b)
    {
        // b is the row index, and indentation in the label is capped at 10 steps.
        sWC.MWO icon = new sWC.MWO(t7O.c77.dynamic_panel_icon, GetItemLabel(a, Math.Min(b, 10)), Quaratia.Platform.Position.Left, 5, Quaratia.Platform.ControlSize.Regular);
        icon.FF7y("PanelIcon");
        icon.uYkm(false);
        icon.NYkL(false);
        icon.UYdA(_ => hOX.TOf.Uqam().PanelUIColor.mnQn());
        icon.uYL4(24.0);
        icon.eYmH(new EventHandler<P57.H55>(OnIconClick));
        double currentWidth = HOk5();
        // Row width is icon width plus 10 per index step plus 18. For example, index 3 with a
        // 150-wide icon gives 198, and the margin width is added before comparing with
        // contentWidth.
        double itemWidth = icon.Width + (double)(b * 10) + 13.0 + 5.0;
        NrVy.prKz margin = ItemMargin;
        SetContentWidth(Math.Max(currentWidth, itemWidth + margin.Width));
        sO9.UIBase item = new sO9.UIBase(
            Quaratia.Platform.LayoutAlignment.Left,
            Quaratia.Platform.LayoutAlignment.Center,
            default(NrVy.prKz));
        item.Padding = new NrVy.prKz(b * 10, 0.0, 0.0, 0.0);
        item.Content = icon;
        item.eYmH(new EventHandler<P57.H55>(OnItemClick));
        return item;
    }

    private string GetItemLabel(Quaratia.DocumentModel.Objects.DynamicPanel a, int b)
    {
        int indent = (isScrollable && b >= 10) ? 10 : b;
        NrVy.prKz margin = ItemMargin;
        double padding = (double)(indent * 10 + 13 + 5) + margin.Width;
        string displayName = a.DisplayName;
        string stateName = a.CurrentPanelState.Name;
        bool displayNameTrimmed = false;
        bool stateNameTrimmed = false;
        xrnm.wrnp textSize = Qw3.kwG.cYUn(displayName + ": " + stateName, sWC.MWO.HYAU, 10000.0, true);
        double width = textSize.Width + padding;
        // Trims one character per pass, removing from the state name while it is over 10
        // characters and then from the display name, until the text fits or both parts are 10
        // characters or fewer.
        while (MaxItemWidth <= width && width > 270.0 - padding)
        {
            if (stateName.Length > 10)
            {
                stateName = stateName.Remove(stateName.Length - 1).Trim();
                stateNameTrimmed = true;
            }
            else if (displayName.Length > 10)
            {
                displayName = displayName.Remove(displayName.Length - 1).Trim();
                displayNameTrimmed = true;
            }
            else
            {
                break;
            }

            string label = displayName + (displayNameTrimmed ? "..." : "") + ": " + stateName + (stateNameTrimmed ? "..." : "");
            // Measures with an extra "..." appended, so the check allows room for the ellipses
            // that are added after the loop.
            textSize = Qw3.kwG.cYUn(label + "...", Font, 10000.0, true);
            width = textSize.Width + padding;
        }

        if (displayNameTrimmed)
        {
            displayName += "...";
        }

        if (stateNameTrimmed)
        {
            stateName += "...";
        }

        return displayName + ": " + stateName;
    }

    private void OnIconClick(object? sender, P57.H55 e)
    {
        // The sender is the icon, so the index is looked up in Items using what xYQN returns for
        // it.
        int index = FHt.jHD.O21y<Qw3.kwG>(Items, ((Qw3.kwG)sender!).xYQN());
        RaisePanelSelected(new C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>(panels[index]));
    }

    private void OnItemClick(object? sender, P57.H55 e)
    {
        // The sender is the row itself; its position in Items is also its position in panels.
        int index = FHt.jHD.O21y<Qw3.kwG>(Items, (Qw3.kwG)sender!);
        RaisePanelSelected(new C5a.j5B<Quaratia.DocumentModel.Objects.DynamicPanel>(panels[index]));
    }
}
