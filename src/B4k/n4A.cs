using mEc;
using System;
using System.Collections.Generic;

using XLx;
using HCN;
using GridDefinitions;
using cwp;
using sWC;
using P57;
using GridSizing;
using aWF;
using sO9;
using B4v;
using NrVy;
using Quaratia.Platform;
using Qw3;
using xrnm;
using t7O;
using Quaratia.Platform.Utils;
using AIX;
using FHt;
using fraD;
using NrKX;
using kWb;
using eCr;
using DfF;

namespace B4k;

/// <summary>
/// Lists model entries as rows; contentPanel holds either the empty-state placeholder or the scroll
/// view, never both.
/// </summary>
public class n4A : hEL
{
    private uWV scrollView;
    private AwM contentPanel;
    private AwM itemsPanel;
    private UIBase emptyState;
    private MWO addButton;
    private MCy titleLabel;
    private readonly eLb model;

    private void BuildLayout()
    {
        GridDefinitions.GridDefinition layout; 
        layout = new GridDefinitions.GridDefinition();
        // One column as wide as the available width minus the horizontal padding.
        layout.CYrC(new GridSizing.GridSize[1] { GridSizing.GridSize.Fixed(D7NI().FixedSize.Width - s7Ns.Width, double.MinValue) });
        layout.qYrN(new GridSizing.GridSize[3] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
        layout.PYL2(s7Ns + new prKz(0.0, -5.0, 0.0, 0.0));
        layout.eYjO(mEc.hEL.L7Nx);

        itemsPanel = new AwM(true, 0.0, true, null);
        itemsPanel.GYxz(true);

        titleLabel = new UppercaseTextControl("");
        titleLabel.Text = nf1.i2JE(xraI.qESJ(145306));

        scrollView = new uWV();
        scrollView.iYQg(BorderStyle.None);
        scrollView.Content = itemsPanel;
        scrollView.UY3p(new prKz(0.0));
        scrollView.UY3z(true);
        scrollView.LYL7(new wrnp(425.0, 310.0));

        AwM buttonRow;
        buttonRow = new AwM(true, 0.0, true, null);
        buttonRow.Vertical = false;
        buttonRow.NYxC(165.0);

        addButton = new aW1(c77.add, nf1.i2JE(xraI.qESJ(145336)), 5.0);
        addButton.eYmH(OnAddClicked);

        buttonRow.LYU6(new Qw3.kwG[1] { addButton });

        layout.LYU6(new Qw3.kwG[2] { titleLabel, buttonRow });

        BuildEmptyState();

        contentPanel = new AwM(true, 0.0, true, null);
        contentPanel.NYxC(mEc.hEL.L7Nx);
        // Starts with the placeholder, as the list begins empty in this panel.
        contentPanel.lYUx(emptyState, true);

        layout.lYUx(contentPanel, true);

        Content = layout;
    }

    private void BuildEmptyState()
    {
        AwM panel;
        panel = new AwM(true, 0.0, true, null);

        MCy label;
        label = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
        label.Text = nf1.i2JE(xraI.qESJ(145362));
        label.HorizontalAlignment = AxStringAlignment.Center;
        label.FF7y(xraI.qESJ(32452));
        label.PYL2(new prKz(0.0, 0.0, 0.0, 10.0));

        AwM bars;
        bars = new AwM(true, 0.0, true, null);
        bars.Vertical = false;
        bars.PYL2(new prKz(0.0, 0.0, 0.0, 7.0));

        Qw3.kwG first = new Qw3.kwG();
        first.LYL7(new wrnp(130.0, 7.0));
        first.xFEv(xraI.qESJ(145478));
        first.PYL2(new prKz(0.0, 0.0, 8.0, 0.0));

        Qw3.kwG second = new Qw3.kwG();
        second.LYL7(new wrnp(35.0, 7.0));
        second.xFEv(xraI.qESJ(145478));
        second.PYL2(new prKz(0.0, 0.0, 4.0, 0.0));

        Qw3.kwG third = new Qw3.kwG();
        third.LYL7(new wrnp(35.0, 7.0));
        third.xFEv(xraI.qESJ(145478));

        bars.LYU6(new Qw3.kwG[3] { first, second, third });

        Qw3.kwG bar; 
        bar = new Qw3.kwG();
        bar.LYL7(new wrnp(200.0, 7.0));
        bar.xFEv(xraI.qESJ(145478));

        panel.LYU6(new Qw3.kwG[3] { label, bars, bar });

        // Placeholder sits centred horizontally and at the far vertical edge, 40 from the top.
        emptyState = new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(prKz))
        {
            HorizontalAlignment = LayoutAlignment.Center,
            VerticalAlignment = LayoutAlignment.Far
        };
        emptyState.PYL2(new prKz(0.0, 40.0, 0.0, 0.0));
        emptyState.Content = panel;
        emptyState.LYL7(new wrnp(205.0, 70.0));
    }

    private void AddItemRow(CIf entry)
    {
        B4v.v4h row; 
        row = new B4v.v4h(entry);
        row.W7tc(OnItemRemoved);

        itemsPanel.lYUx(new UIBase(LayoutAlignment.Fill, LayoutAlignment.Fill, default(prKz))
        {
            HorizontalAlignment = LayoutAlignment.Fill,
            VerticalAlignment = LayoutAlignment.Fit,
            Content = row
        }, true);
    }

    /// <summary>
    /// Removes the entry from the model and its row from the panel, then unhooks the handler so the
    /// row is not kept alive by it.
    /// </summary>
    private void OnItemRemoved(Object sender, EventArgs e)
    {
        B4v.v4h item = (B4v.v4h)sender;
        CIf entry = item.G7te;
        model.IgXV().Remove(entry);
        item.X7tI(OnItemRemoved);
        Qw3.kwG row = item.xYQN();
        // The index is taken before removal, so it is where the next row now sits.
        Int32 index = jHD.O21y<Qw3.kwG>(itemsPanel, row);
        itemsPanel.nFrK(row);

        // With no entries left the placeholder replaces the list and no re-striping is needed.
        if (!jHD.F2en<CIf>(model.IgXV()))
        {
            ShowEmptyState();
            return;
        }

        // Removing the first row leaves the rest in order, so nothing is re-coloured.
        if (index <= 0)
        {
            return;
        }

        // Rows after the gap shift up by one, so colours are recomputed to keep alternation.
        // Example: removing index 2 from five rows, rows now at 2 and 3 take the removed colour
        // and the row before's colour in turn.
        Int32 parity = index & 1;
        String removedColor = row.kFr0();
        String previousColor = itemsPanel.YYUQ(index - 1).kFr0();
        for (Int32 i = index; i < itemsPanel.SYUU(); i++)
        {
            Qw3.kwG current = itemsPanel.YYUQ(i);
            String color;
            if ((i & 1) != parity)
            {
                color = previousColor;
            }
            else
            {
                color = removedColor;
            }

            current.xFEv(color);
        }
    }

    private void OnAddClicked(Object sender, H55 e)
    {
        // Must run before the row is added so the scroll view is visible when it scrolls.
        ShowItems();

        CIf entry; 
        entry = new CIf(model.TngZ(), GetDefaultValue());

        model.IgXV().Add(entry);

        AddItemRow(entry);
        // Scrolls to the newly added last row.
        scrollView.DY3M(jHD.Last<Qw3.kwG>(itemsPanel.FYQI()).YYQa());
    }

    private String GetDefaultValue()
    {
        return CrKf.DefaultFamily;
    }

    private void ShowEmptyState()
    {
        contentPanel.nFrK(scrollView);
        contentPanel.lYUx(emptyState, true);
    }

    /// <summary>
    /// Swaps only when the placeholder is present, so repeated adds don't insert the scroll view
    /// twice.
    /// </summary>
    private void ShowItems()
    {
        if (jHD.D21i<Qw3.kwG>(contentPanel.FYQI(), emptyState))
        {
            contentPanel.nFrK(emptyState);
            contentPanel.lYUx(scrollView, true);
        }
    }
}
