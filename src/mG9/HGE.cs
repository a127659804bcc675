/*
 * Builds a tree of named nodes, each tied to a collapsible header, a show/hide button and anchor
 * tree panels, and decides which headers are shown. Each node is given a list of navigation
 * targets. A node keeps the targets whose type name matches its own name or a descendant's name. A
 * header is shown only when no child holds the same number of targets. The node's header and
 * button must be attached with Ftj6 before the node's targets are set or its headers are laid out.
 */
using Quaratia.Platform.Controls;
namespace mG9;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PGv;
using YJv;
using LJz;
using VnM;
using eH7 = global::Quaratia.Platform.CollapsibleHeaderPanel;
using Eff;
using GnV;
using rVz;
using C20;
using Wgh;


public class HGE
{
    public HGE(HGE par, string name, string anchor, string targetUrl, params WidgetSpecificProps[] props) : this(par, name, anchor, targetUrl, (IEnumerable<WidgetSpecificProps>)props) {}


    public HGE(HGE par, string name, string anchor, string targetUrl, IEnumerable<WidgetSpecificProps> props)
    {
        XtLo = new Dictionary<WidgetSpecificProps, JnP>();
        headerClickHandlers = new qVm();
        expandedChangedHandlers = new qVm();
        anchorTreePanels = new List<JnP>();
        this.targetUrl = targetUrl;
        // A null anchor falls back to the target URL, so the header text from YtLa still has a
        // value.
        this.anchor = anchor ?? this.targetUrl;
        widgetProps = zgc.ITqD<WidgetSpecificProps>(props);
        names = zgc.WTqS<string>(name);
        children = new List<HGE>();
        // A null parent equals the unset field, so SetParent returns at once and the node stays a
        // root.
        SetParent(par);
    }
    

    public List<string> EtLt()
    {
        return names;
    }


    public List<WidgetSpecificProps> Props => widgetProps;


    /// <summary>
    /// Merges this node's panel map with those of its ancestors, walking upward until it meets an
    /// ancestor whose header is shown. That ancestor's map is left out.
    /// </summary>
    public Dictionary<WidgetSpecificProps, JnP> ntLy()
    {
        var dictionary1 = new Dictionary<WidgetSpecificProps, JnP>();
        zgc.kT45(dictionary1, XtLo);

        var quaratiaTreeNode = btL0();

        while (quaratiaTreeNode != null && !quaratiaTreeNode.wtL3())
        {
            zgc.kT45(dictionary1, quaratiaTreeNode.XtLo);
            quaratiaTreeNode = quaratiaTreeNode.btL0();
        }

        return dictionary1;
    }


    public HGE btL0() => parent;


    void SetParent(HGE par)
    {
        if (parent == par)
        {
            return;
        }

        parent = par;

        // Registering with the new parent also copies this node's names into every ancestor's
        // list.
        parent.AddChild(this);
    }


    void AddChild(HGE other)
    {
        children.Add(other);

        // The loop starts at this node, so each node's names list ends up holding its own name and
        // every descendant's name. A grandchild added later walks the same chain.
        for (var quaratiaTreeNode1 = this; quaratiaTreeNode1 != null; quaratiaTreeNode1 = quaratiaTreeNode1.parent)
        {
            quaratiaTreeNode1.EtLt().AddRange(other.EtLt());
        }
    }


    public global::Quaratia.Platform.CollapsibleHeaderPanel Header
    {
        get => header;
        private set => header = value;
    }

    public jni EtLB() => (jni)Header.GEZ();


    public wfO JtLu() => showHideButton;


    void SetShowHideButton(wfO activationButton)
    {
        showHideButton = activationButton;
    }


    /// <summary>
    /// Must run before any click, layout or target update, since those paths use Header and the
    /// button without a null check.
    /// </summary>
    public void Ftj6(global::Quaratia.Platform.CollapsibleHeaderPanel header, wfO showHideButton)
    {
        Header = header;
        SetShowHideButton(showHideButton);
        JtLu().osDP(OnShowHideButtonClick);
        Header.TEL(OnHeaderClick);
    }

    void OnHeaderClick(object sender, EventArgs eventArgs)
    {
        if (Header.oEX())
        {
            EtLB().ClearControls();
        }
        else
        {
            RaiseHeaderClicked(EventArgs.Empty);
        }

        Header.ys7h();
    }


    public void ztLE(EventHandler handler) => headerClickHandlers.Add(handler, true);


    public void MtLI(EventHandler handler) => headerClickHandlers.Remove(handler);

    void RaiseHeaderClicked(EventArgs args) => headerClickHandlers.Raise(this, args);


    public void qtLZ(EventHandler handler) => expandedChangedHandlers.Add(handler, true);


    public void XtLC(EventHandler handler) => expandedChangedHandlers.Remove(handler);

    void RaiseExpandedChanged(EventArgs args) => expandedChangedHandlers.Raise(this, args);


    void ResetShowHideButton()
    {
        QtLQ(false);
        JtLu().KsEv(ItLK());
        JtLu().Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(35772));
    }

    /// <summary>
    /// Flips the expanded flag first, because the button caption is then picked from the new state.
    /// </summary>
    void OnShowHideButtonClick(object sender, a2t args)
    {
        QtLQ(!ItLK());

        JtLu().Text = ItLK() ? hVv.VV2.DT1g(wxDc.FxDB.bJku(87978)) : hVv.VV2.DT1g(wxDc.FxDB.bJku(35772));

        RaiseExpandedChanged(EventArgs.Empty);
    }


    public void JtjL(JnP ascendingAnchorTreePanel) => anchorTreePanels.Add(ascendingAnchorTreePanel);


    public bool JtLO() => marked;


    public void MtLR(bool b)
    {
        marked = b;

        foreach (var quaratiaTreeNode in children)
        {
            quaratiaTreeNode.MtLR(b);
        }
    }


    public string YtLa() => anchor;


    public IEnumerable<oJ2> btLg() => navTargets;


    /// <summary>
    /// Each node filters the full incoming list and not its parent's result. The node's names
    /// include its descendants' names, so a parent keeps at least the targets its children keep.
    /// </summary>
    public void xtLP(IEnumerable<oJ2> navTargets1)
    {
        navTargets = zgc.ITqD<oJ2>(zgc.bTuF<oJ2>(navTargets1, target => EtLt().Contains(target.ActualTypeName)));

        foreach (var quaratiaTreeNode in children)
        {
            quaratiaTreeNode.xtLP(navTargets1);
        }

        // Runs after the children are updated and leaves this node collapsed.
        ResetShowHideButton();
    }


    /// <summary>
    /// The first header shown receives the caller's clearNavigation value. Every later header in
    /// this pre-order walk receives true.
    /// </summary>
    public void etjz(bool showNumbers, ref bool clearNavigation)
    {
        if (wtL3())
        {
            // Reads navTargets.Count, so xtLP must have run on this node beforehand.
            Header.Number = showNumbers ? navTargets.Count.ToString() : null;
            Header.Text = YtLa();
            Header.PEF(clearNavigation);
            clearNavigation = true;
            if (!Header.Visible)
            {
                Header.Visible = true;
            }
            else
            {
                Header.Invalidate(true, false);
            }

            // A shown header hides this node's anchor panels, and a hidden header shows them
            // instead.
            foreach (var ascendingAnchorTreePanel in anchorTreePanels)
            {
                ascendingAnchorTreePanel.Visible = false;
            }
        }
        else
        {
            Header.Visible = false;
            foreach (var ascendingAnchorTreePanel in anchorTreePanels)
            {
                ascendingAnchorTreePanel.Visible = true;
            }
        }

        foreach (var quaratiaTreeNode in children)
        {
            quaratiaTreeNode.etjz(showNumbers, ref clearNavigation);
        }
    }


    public bool wtL3()
    {
        if (zgc.qTOt(btLg()))
        {
            return false;
        }

        if (zgc.prs(Props))
        {
            // A root, or a node whose parent is shown, is never shown itself when the props check
            // holds.
            if (parent == null || parent.wtL3())
            {
                return false;
            }
        }

        // A node is shown only if every child differs from it in target count. For example, with 5
        // targets and one child also holding 5, the node is hidden and that child stands for those
        // targets. A child with 3 would allow it to be shown.
        return zgc.All<HGE>(children, HasDifferentTargetCount);
    }


    public bool ItLK() => expanded;


    internal void QtLQ(bool expanded)
    {
        this.expanded = expanded;
    }


    bool HasDifferentTargetCount(HGE quaratiaTreeNode) => quaratiaTreeNode.navTargets.Count != navTargets.Count;

    readonly List<string> names;

    readonly List<WidgetSpecificProps> widgetProps;

    public Dictionary<WidgetSpecificProps, JnP> XtLo;

    readonly string targetUrl;

    readonly string anchor;

    HGE parent;

    readonly List<HGE> children;

    eH7 header;

    wfO showHideButton;

    readonly qVm headerClickHandlers;

    readonly qVm expandedChangedHandlers;

    readonly List<JnP> anchorTreePanels;

    bool marked;

    List<oJ2> navTargets;

    bool expanded;
}
