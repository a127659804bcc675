/*
 * Shows a diagram's widgets as an indented tree and keeps that tree in step with the diagram
 * editor. aLXb rebuilds the tree while updates are suspended. It first adds optional placeholder
 * entries, then walks DiagramObjects recursively through AddObjectNodes, GetObjectAndChildren and
 * AddChildNodes. CreateNode, IsObjectIncluded, HasChildNodes and HasVisibleContent decide which
 * objects get nodes and which containers are hidden or expanded, using the AlwaysShownContainers
 * and ExpandedContainers flags. LLXf pushes the tree's selection into the editor. Collapsed node
 * ids are kept in a list so eLX3 can collapse the same nodes again after a rebuild.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace kcJS
{
public class mcJZ : SZF.TZL
{
    /// <summary>
    /// Top-level objects that aLXb walks; the DiagramObjects setter stores the result of passing
    /// the value through lVD1 rather than the value itself.
    /// </summary>
    private List<eI6b.FI6j> diagramObjects;
    /// <summary>
    /// Cached placeholder that IsSpecialObject and LLXf compare by reference; both
    /// FocusedWidgetObject and PageNameLinkObject write to it.
    /// </summary>
    private TextBox focusedWidgetObject;
    private TextBox pageObject;
    private eI6b.FI6j widgetsBelowObject;
    private eI6b.FI6j widgetsRightObject;
    /// <summary>
    /// Ids of collapsed nodes: wLXE adds a copy, wLXG removes one, and eLX3 re-collapses matching
    /// nodes after the tree is filled.
    /// </summary>
    private readonly List<iygO.AygU> collapsedIds;

    /// <summary>
    /// CreateNode falls back to a default kc87 when NodeFactory is null, but aLXb's placeholder
    /// entries and CreateAdjacentWidgetsNode invoke it directly, so those need a factory set.
    /// </summary>
    public delegate fD0.rDe TreeNodeFactory(YAA2.NAAJ diagramObject, fD0.rDe parentTreeNode);

    public cOam.GOad CurrentDiagram { get; set; }

    public Quaratia.Platform.Containers AlwaysShownContainers { get; set; }

    public Quaratia.Platform.Containers ExpandedContainers { get; set; }

    public Predicate<YAA2.NAAJ> ObjectFilter { get; set; }

    public TreeNodeFactory NodeFactory { get; set; }

    public bool SyncEditorSelection { get; set; }

    public bool IncludeInlineLinks { get; set; }

    public SpecialWidgets SpecialWidgetTypes { get; set; }

    public YAA2.NAAJ This { get; set; }

    public YAA2.NAAJ Target { get; set; }

    public fD0.rDe ThisNode { get; private set; }

    public fD0.rDe TargetNode { get; private set; }

    public fD0.rDe MasterNameNode { get; private set; }

    /// <summary>
    /// CreateNode uses these negations of the AlwaysShow flags to drop containers of that type that
    /// have no child nodes.
    /// </summary>
    public bool HideEmptyMasters
    {
        get { return !AlwaysShowMasters; }
    }

    public bool HideEmptyDynamicPanels
    {
        get { return !AlwaysShowDynamicPanels; }
    }

    public bool HideEmptyRepeaters
    {
        get { return !AlwaysShowRepeaters; }
    }

    public bool HideEmptyLayers
    {
        get { return !AlwaysShowLayers; }
    }

    /// <summary>
    /// Each AlwaysShow setter replaces the whole AlwaysShownContainers value with the one returned
    /// by the extension helper, so the other container bits pass through that helper.
    /// </summary>
    public bool AlwaysShowMasters
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.i15V(AlwaysShownContainers); }
        set { AlwaysShownContainers = global::Quaratia.Platform.PlatformEnumExtensions.V151(AlwaysShownContainers, value); }
    }

    public bool AlwaysShowDynamicPanels
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.H15I(AlwaysShownContainers); }
        set { AlwaysShownContainers = global::Quaratia.Platform.PlatformEnumExtensions.g15U(AlwaysShownContainers, value); }
    }

    public bool AlwaysShowRepeaters
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.Repeater(AlwaysShownContainers); }
        set { AlwaysShownContainers = global::Quaratia.Platform.PlatformEnumExtensions.D15O(AlwaysShownContainers, value); }
    }

    public bool AlwaysShowLayers
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.z15y(AlwaysShownContainers); }
        set { AlwaysShownContainers = global::Quaratia.Platform.PlatformEnumExtensions.f15A(AlwaysShownContainers, value); }
    }

    /// <summary>
    /// These are read-only views of ExpandedContainers, which the constructor sets to All;
    /// HasChildNodes returns false for a container type whose flag is off.
    /// </summary>
    public bool ExpandMasters
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.i15V(ExpandedContainers); }
    }

    public bool ExpandDynamicPanels
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.H15I(ExpandedContainers); }
    }

    public bool ExpandRepeaters
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.Repeater(ExpandedContainers); }
    }

    public bool ExpandLayers
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.z15y(ExpandedContainers); }
    }

    public IEnumerable<eI6b.FI6j> DiagramObjects
    {
        get { return diagramObjects; }
        set { diagramObjects = eVaz.mVap.lVD1<eI6b.FI6j>(value); }
    }

    /// <summary>
    /// The defaults are selection sync on, no container always shown, every container type
    /// expanded, a filter that accepts every object, and updates enabled, which is the same call
    /// ResumeUpdates makes.
    /// </summary>
    public mcJZ()
    {
        SyncEditorSelection = true;
        collapsedIds = new List<iygO.AygU>();
        wKr(true);
        gug(false);
        SpecialWidgetTypes = SpecialWidgets.None;
        AlwaysShownContainers = Quaratia.Platform.Containers.None;
        ExpandedContainers = Quaratia.Platform.Containers.All;
        ObjectFilter = diagramObject => true;
        HKn.NVxE(true);
    }

    /// <summary>
    /// The argument must be a kc87, or the cast throws; the node's id decides through Hyg8 whether
    /// the name comes from fc8C or UL7I.
    /// </summary>
    public static string GetNodeDisplayName(object treeNode)
    {
        Jc8D.kc87 item = (Jc8D.kc87)treeNode;
        if (item.OcJ9().Hyg8())
            return item.fc8C();
        return item.UL7I();
    }

    /// <summary>
    /// Maps a node to a visual: null for non-kc87 nodes, the state's visual for panel-state nodes,
    /// the page diagram for dcJr nodes, null for the cached placeholders, and Nrad of the widget
    /// otherwise.
    /// </summary>
    protected override XOFN.YOFg pLXQ(fD0.rDe treeNode)
    {
        Jc8D.kc87 item = treeNode as Jc8D.kc87;
        if (item == null)
            return null;
        CcJh.ocJm stateItem = item as CcJh.ocJm;
        if (stateItem != null)
            return new Dra3.qraY.YVIN(stateItem.pcJo());
        if (item.dcJr())
        {
            // When the dcJr node's source is not a gyUo page, control falls through to the
            // placeholder and widget checks below.
            oyUQ.gyUo page = item.OcJ9().FORD() as oyUQ.gyUo;
            if (page != null)
                return Dra3.qraY.gram(page.Diagram);
        }
        if (IsSpecialObject(item.DiagramObject))
            return null;
        return Dra3.qraY.Nrad((eI6b.FI6j)item.DiagramObject);
    }

    /// <summary>
    /// Compares only by reference with placeholders that have already been created; the cached page
    /// object is not part of this check.
    /// </summary>
    private bool IsSpecialObject(YAA2.NAAJ diagramObject)
    {
        return ReferenceEquals(diagramObject, focusedWidgetObject) ||
               ReferenceEquals(diagramObject, widgetsBelowObject) ||
               ReferenceEquals(diagramObject, widgetsRightObject);
    }

    /// <summary>
    /// Null when there is no Client; an editor of another type makes the cast throw.
    /// </summary>
    public Lc1K.Mc1u DiagramEditor
    {
        get
        {
            qsM.MsA client = Client;
            if (client == null)
                return null;
            return (Lc1K.Mc1u)client.DiagramEditor;
        }
    }

    /// <summary>
    /// With sync on, an unusable node (not a kc87, UcJM false, or the focused placeholder) clears
    /// the editor selection. Otherwise one object is chosen and the node id's Lygm guids are copied
    /// into Dcit. base.LLXf runs in every case where Client is set.
    /// </summary>
    public override void LLXf(fD0.rDe treeNode)
    {
        if (Client == null)
            return;
        if (SyncEditorSelection)
        {
            Jc8D.kc87 item = treeNode as Jc8D.kc87;
            if (item == null || !item.UcJM() || ReferenceEquals(item.DiagramObject, focusedWidgetObject))
            {
                DiagramEditor.OcFR(null);
            }
            else
            {
                eI6b.FI6j selectedObject;
                CcJh.ocJm stateItem = item as CcJh.ocJm;
                if (stateItem != null)
                {
                    // A state node selects its owning panel; when that panel is already the
                    // editor's zcbQ, the state is also set as its preview override.
                    selectedObject = stateItem.pcJo().dyMB();
                    if (wORE.RORG.op_Equality((object)DiagramEditor.zcbQ(), (object)selectedObject))
                        ((DynamicPanel)selectedObject).PreviewSelectionDiagramOverride = stateItem.pcJo();
                }
                else
                {
                    ggTZ.kgTX groupItem = item as ggTZ.kgTX;
                    // A group node for which agTS is true selects nothing.
                    if (groupItem != null && groupItem.agTS())
                    {
                        selectedObject = null;
                    }
                    else
                    {
                        DynamicPanel dynamicPanel = item.DiagramObject as DynamicPanel;
                        // A dynamic panel that equals the editor's zcbQ selects nothing; any other
                        // node selects its object as an FI6j, or null if the cast fails.
                        if (dynamicPanel != null && wORE.RORG.op_Equality((object)DiagramEditor.zcbQ(), (object)dynamicPanel))
                            selectedObject = null;
                        else
                            selectedObject = item.DiagramObject as eI6b.FI6j;
                    }
                }
                DiagramEditor.OcFR(selectedObject);
                DiagramEditor.Dcit = new List<Guid>((IEnumerable<Guid>)item.OcJ9().Lygm());
            }
        }
        base.LLXf(treeNode);
    }

    /// <summary>
    /// False while Client reports GTx; otherwise true when the tree's center lies right of the
    /// editor's, e.g. tree center X 900 against editor center X 500 gives true.
    /// </summary>
    protected override bool xLXo()
    {
        if (Client != null && Client.GTx())
            return false;
        double x = GetCenter(this).X;
        return x > GetCenter(DiagramEditor).X;
    }

    public bool HasThis
    {
        get { return This != null; }
    }

    public bool HasTarget
    {
        get { return Target != null; }
    }

    public bool IncludeFocused
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.Focused(SpecialWidgetTypes); }
    }

    public bool IncludePageNameLink
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.e15N(SpecialWidgetTypes); }
    }

    public bool IncludePage
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.Page(SpecialWidgetTypes); }
    }

    public bool IncludeMasterName
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.p15g(SpecialWidgetTypes); }
    }

    public bool IncludeWidgetsBelow
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.WidgetsBelow(SpecialWidgetTypes); }
    }

    public bool IncludeWidgetsRight
    {
        get { return global::Quaratia.Platform.PlatformEnumExtensions.WidgetsRight(SpecialWidgetTypes); }
    }

    /// <summary>
    /// Created once with the fixed fyNr id and then reused, so IsSpecialObject can match it by
    /// reference.
    /// </summary>
    public YAA2.NAAJ FocusedWidgetObject
    {
        get
        {
            if (focusedWidgetObject != null)
                return focusedWidgetObject;
            TextBox textBox = new TextBox(CurrentDiagram, iygO.AygU.fyNr);
            textBox.Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207346));
            focusedWidgetObject = textBox;
            return textBox;
        }
    }

    /// <summary>
    /// A new TextBox with the UyNg id is made on every get, and that object replaces the cached
    /// focusedWidgetObject.
    /// </summary>
    public eI6b.FI6j PageNameLinkObject
    {
        get
        {
            TextBox textBox = new TextBox(CurrentDiagram, iygO.AygU.UyNg);
            textBox.Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207378));
            focusedWidgetObject = textBox;
            return textBox;
        }
    }

    /// <summary>
    /// Cached after the first get; the name rule comes from CreatePageObject.
    /// </summary>
    public eI6b.FI6j PageObject
    {
        get
        {
            if (pageObject != null)
                return pageObject;
            TextBox textBox = CreatePageObject(CurrentDiagram);
            pageObject = textBox;
            return textBox;
        }
    }

    /// <summary>
    /// WidgetsBelow and WidgetsRight use the gyNI and ryNy ids, which IsOrdinaryObject checks to
    /// keep them out of the Target node.
    /// </summary>
    public YAA2.NAAJ WidgetsBelow
    {
        get
        {
            if (widgetsBelowObject != null)
                return widgetsBelowObject;
            TextBox textBox = new TextBox(CurrentDiagram, iygO.AygU.gyNI);
            textBox.Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207400));
            widgetsBelowObject = textBox;
            return textBox;
        }
    }

    public YAA2.NAAJ WidgetsRight
    {
        get
        {
            if (widgetsRightObject != null)
                return widgetsRightObject;
            TextBox textBox = new TextBox(CurrentDiagram, iygO.AygU.ryNy);
            textBox.Name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207448));
            widgetsRightObject = textBox;
            return textBox;
        }
    }

    /// <summary>
    /// The argument must be a GOad, or the TextBox constructor call throws an InvalidCastException.
    /// </summary>
    public static TextBox CreatePageObject(object diagram)
    {
        TextBox textBox = new TextBox((cOam.GOad)diagram, iygO.AygU.VyNc);
        string name;
        // A diagram that is not a MasterRootObject gets a fixed label; otherwise the page entry uses the
        // diagram's own name.
        if (!(diagram is MasterEvents.MasterRootObject))
            name = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35566));
        else
            name = ((cOam.GOad)diagram).Name;
        textBox.Name = name;
        return textBox;
    }

    /// <summary>
    /// Everything runs inside SuspendUpdates, so its using block calls ResumeUpdates even if a step
    /// throws. The order of the JSA calls sets the top-down order: This, Target, focused, page name
    /// link, below, right, page, master name, then the diagram objects.
    /// </summary>
    public override void aLXb()
    {
        using (SuspendUpdates())
        {
            TS1();
            if (HasThis)
            {
                ThisNode = CreateThisNode();
                if (ThisNode != null)
                    JSA(ThisNode);
            }
            if (HasTarget)
            {
                TargetNode = CreateTargetNode();
                if (TargetNode != null)
                    JSA(TargetNode);
            }
            if (IncludeFocused)
            {
                Jc8D.kc87 focusedNode = (Jc8D.kc87)NodeFactory.Invoke(FocusedWidgetObject, null);
                focusedNode.eCs(Puc());
                focusedNode.Yc8J(true);
                JSA(focusedNode);
            }
            if (IncludePageNameLink)
            {
                Jc8D.kc87 pageNameLinkNode = (Jc8D.kc87)NodeFactory.Invoke(PageNameLinkObject, null);
                pageNameLinkNode.eCs(Puc());
                pageNameLinkNode.xc8z(true);
                JSA(pageNameLinkNode);
            }
            if (IncludeWidgetsBelow)
            {
                Jc8D.kc87 belowNode = CreateAdjacentWidgetsNode(false);
                // The below node gets aCq(true) only when no right node follows, so aCq is true
                // only on the last adjacent-widgets node added.
                belowNode.aCq(!IncludeWidgetsRight);
                JSA(belowNode);
            }
            if (IncludeWidgetsRight)
            {
                Jc8D.kc87 rightNode = CreateAdjacentWidgetsNode(true);
                rightNode.aCq(true);
                JSA(rightNode);
            }
            if (IncludePage)
            {
                Jc8D.kc87 pageNode = (Jc8D.kc87)NodeFactory.Invoke(PageObject, null);
                pageNode.eCs(Puc());
                pageNode.kcJg(true);
                JSA(pageNode);
            }
            if (IncludeMasterName)
            {
                MasterNameNode = new McJn.KcJv();
                JSA(MasterNameNode);
            }
            IEnumerable<eI6b.FI6j> objects;
            // When the client setting is FrontToBack, the sequence is passed through JVRQ before
            // walking; otherwise the stored order is used.
            if (IsFrontToBack())
                objects = eVaz.mVap.JVRQ<eI6b.FI6j>(DiagramObjects);
            else
                objects = DiagramObjects;
            foreach (eI6b.FI6j diagramObject in objects)
                AddObjectNodes(diagramObject, null);
            // The base rebuild runs after all nodes have been passed to JSA.
            base.aLXb();
        }
    }

    /// <summary>
    /// HcJV is set for the below node and CcJ1 for the right node; both share the same label key
    /// and flags.
    /// </summary>
    private Jc8D.kc87 CreateAdjacentWidgetsNode(bool right)
    {
        TreeNodeFactory factory = NodeFactory;
        YAA2.NAAJ diagramObject;
        if (!right)
            diagramObject = WidgetsBelow;
        else
            diagramObject = WidgetsRight;
        Jc8D.kc87 node = (Jc8D.kc87)factory.Invoke(diagramObject, null);
        node.eCs(Puc());
        node.HcJV(!right);
        node.CcJ1(right);
        node.WLZG(lLQ0.ELQe.ULf1(207516));
        node.YCO(true);
        return node;
    }

    private bool IsFrontToBack()
    {
        return Quaratia.Client.ClientSettings.WidgetManagerOrderSort == OrderSort.FrontToBack;
    }

    /// <summary>
    /// Each yielded item gets a node under parentNode. An item the filter rejects has no node, but
    /// its yielded children still do, under the same parent. For example, a rejected group with two
    /// children adds two sibling nodes at the group's level.
    /// </summary>
    private void AddObjectNodes(YAA2.NAAJ diagramObject, fD0.rDe parentNode)
    {
        foreach (YAA2.NAAJ item in GetObjectAndChildren(diagramObject))
        {
            fD0.rDe node = CreateNode(item, parentNode);
            if (node == null)
                continue;
            JSA(node);
            if (HasChildNodes(item))
                AddChildNodes(item, node);
        }
    }

    /// <summary>
    /// Objects whose ActualTypeName matches ULf1(15540) get one state node per panel state, each
    /// filled from that state's diagram; other objects recurse over their inline links or
    /// sub-objects.
    /// </summary>
    private void AddChildNodes(YAA2.NAAJ diagramObject, fD0.rDe parentNode)
    {
        eI6b.FI6j widget = diagramObject as eI6b.FI6j;
        if (widget != null && widget.ActualTypeName == lLQ0.ELQe.ULf1(15540))
        {
            foreach (cyM2.syMJ panelState in ((DynamicPanel)diagramObject).PanelStates)
            {
                CcJh.ocJm stateNode = new CcJh.ocJm(panelState);
                stateNode.tCu(this);
                // A state with no name gets an empty label.
                stateNode.Text = panelState.Name ?? "";
                stateNode.YLZd(parentNode);
                stateNode.ycJF(CurrentDiagram);
                stateNode.YCO(true);
                // With no parent, a state node keeps its default indent and JCy flag.
                if (parentNode != null)
                {
                    stateNode.Indent = parentNode.Indent + 1;
                    stateNode.JCy(parentNode.dCI());
                }
                JSA(stateNode);
                // ayQ9 gets the front-to-back flag, so state contents follow the same order
                // setting as the top level.
                foreach (eI6b.FI6j stateObject in YyQs.UyQF.ayQ9(panelState.Diagram, IsFrontToBack()))
                    AddObjectNodes(stateObject, stateNode);
            }
            return;
        }

        TextRectObject textObject = diagramObject as TextRectObject;
        IEnumerable<YAA2.NAAJ> children;
        if (textObject == null)
            children = diagramObject.SubObjects;
        else
            children = textObject.InlineLinks;
        if (IsFrontToBack())
            children = eVaz.mVap.JVRQ<YAA2.NAAJ>(children);
        foreach (YAA2.NAAJ child in children)
        {
            // ImageBox children of a TreeNodeObject get no nodes.
            if (diagramObject is TreeNodeObject && child is ImageBox)
                continue;
            AddObjectNodes(child, parentNode);
        }
    }

    /// <summary>
    /// After the base call, YCi(false) is applied to every node that pSk returns.
    /// </summary>
    public override void aLWJ()
    {
        base.aLWJ();
        foreach (fD0.rDe node in pSk())
            node.YCi(false);
    }

    /// <summary>
    /// Turns updates off now; disposing the returned object calls ResumeUpdates.
    /// </summary>
    private IDisposable SuspendUpdates()
    {
        HKn.NVxE(false);
        return new YVS5.dVSP(new rVaK.dVau(ResumeUpdates), null);
    }

    /// <summary>
    /// Lazy: it always yields the object first, and yields nothing more when IsObjectIncluded
    /// accepts it. Otherwise it yields sub-objects for the three named types, or inline links of a
    /// text object when IncludeInlineLinks is on.
    /// </summary>
    public IEnumerable<YAA2.NAAJ> GetObjectAndChildren(YAA2.NAAJ diagramObject)
    {
        yield return diagramObject;
        if (IsObjectIncluded(diagramObject))
            yield break;
        if (qIpQ.WidgetTreeExtensions.IsOfAnyType(diagramObject, new string[] { lLQ0.ELQe.ULf1(17016), lLQ0.ELQe.ULf1(214416), lLQ0.ELQe.ULf1(214470) }))
        {
            foreach (YAA2.NAAJ subObject in diagramObject.SubObjects)
                yield return subObject;
        }
        else if (IncludeInlineLinks)
        {
            TextRectObject textObject = diagramObject as TextRectObject;
            if (textObject != null)
            {
                foreach (InlineLink inlineLink in textObject.InlineLinks)
                    yield return inlineLink;
            }
        }
    }

    /// <summary>
    /// Objects of the four named container types pass regardless of ObjectFilter; ObjectFilter must
    /// not be null for every other object.
    /// </summary>
    private bool IsObjectIncluded(YAA2.NAAJ diagramObject)
    {
        if (qIpQ.WidgetTreeExtensions.IsOfAnyType(diagramObject, new string[] { lLQ0.ELQe.ULf1(17080), lLQ0.ELQe.ULf1(15540), lLQ0.ELQe.ULf1(15480), lLQ0.ELQe.ULf1(17240) }))
            return true;
        return ObjectFilter.Invoke(diagramObject);
    }

    /// <summary>
    /// A container has child nodes only when its type is expanded and at least one inner widget has
    /// visible content. Inner repeaters and bad masters never do. Text objects count only non-empty
    /// inline links when they are enabled. Any other object counts non-empty SubObjects.
    /// </summary>
    internal bool HasChildNodes(YAA2.NAAJ diagramObject)
    {
        DynamicPanel dynamicPanel = diagramObject as DynamicPanel;
        if (dynamicPanel != null)
            return ExpandDynamicPanels && !dynamicPanel.IsEmpty(new LVaf.gVah<eI6b.FI6j, bool>(HasVisibleContent));
        Repeater repeater = diagramObject as Repeater;
        if (repeater != null)
        {
            if (!ExpandRepeaters || repeater.IsInnerRepeater)
                return false;
            return eVaz.mVap.AV7e<eI6b.FI6j>(repeater.BaseDiagram.DiagramObjects, new LVaf.gVah<eI6b.FI6j, bool>(HasVisibleContent));
        }
        ReferenceDiagramObject referenceObject = diagramObject as ReferenceDiagramObject;
        if (referenceObject != null)
        {
            if (!ExpandMasters || referenceObject.BadMaster)
                return false;
            return eVaz.mVap.AV7e<eI6b.FI6j>(referenceObject.ReferredPage.Diagram.DiagramObjects, new LVaf.gVah<eI6b.FI6j, bool>(HasVisibleContent));
        }
        Layer layer = diagramObject as Layer;
        if (layer != null)
        {
            if (!ExpandLayers)
                return false;
            return eVaz.mVap.AV7e<eI6b.FI6j>(layer.DiagramObjects, new LVaf.gVah<eI6b.FI6j, bool>(HasVisibleContent));
        }
        TextRectObject textObject = diagramObject as TextRectObject;
        if (textObject != null)
            return IncludeInlineLinks && eVaz.mVap.yV7Q<InlineLink>(textObject.InlineLinks);
        return !eVaz.mVap.IsEmpty((object)diagramObject.SubObjects);
    }

    /// <summary>
    /// This calls HasChildNodes, which calls back here for inner widgets, so visibility is decided
    /// recursively through nested containers. Containers of the four named types count as visible
    /// when always shown or when they have child nodes.
    /// </summary>
    private bool HasVisibleContent(YAA2.NAAJ diagramObject)
    {
        // Returns false when AV7e finds nothing in the object and its yielded children that passes
        // IsObjectIncluded.
        if (!eVaz.mVap.AV7e<YAA2.NAAJ>(GetObjectAndChildren(diagramObject), new LVaf.gVah<YAA2.NAAJ, bool>(IsObjectIncluded)))
            return false;
        string typeName = qIpQ.WidgetTreeExtensions.GetTypeName(diagramObject);
        if (typeName == lLQ0.ELQe.ULf1(17080))
            return AlwaysShowMasters || HasChildNodes(diagramObject);
        if (typeName == lLQ0.ELQe.ULf1(15540))
            return AlwaysShowDynamicPanels || HasChildNodes(diagramObject);
        if (typeName == lLQ0.ELQe.ULf1(15480))
            return AlwaysShowRepeaters || HasChildNodes(diagramObject);
        if (typeName == lLQ0.ELQe.ULf1(17240))
            return AlwaysShowLayers || HasChildNodes(diagramObject);
        return true;
    }

    /// <summary>
    /// Null when CreateNode filters This out; the This flag is only set on a kc87.
    /// </summary>
    private fD0.rDe CreateThisNode()
    {
        fD0.rDe node = CreateNode(This, null);
        Jc8D.kc87 item = node as Jc8D.kc87;
        if (item != null)
            item.This = true;
        return node;
    }

    /// <summary>
    /// A Target whose id is the below or right placeholder id gets no node.
    /// </summary>
    private fD0.rDe CreateTargetNode()
    {
        fD0.rDe node;
        if (!IsOrdinaryObject(Target))
            node = null;
        else
            node = CreateNode(Target, null);
        Jc8D.kc87 item = node as Jc8D.kc87;
        if (item != null)
            item.Target = true;
        return node;
    }

    private bool IsOrdinaryObject(YAA2.NAAJ diagramObject)
    {
        // A null object gives a null id, which differs from both guids, so it counts as ordinary.
        Guid? id = diagramObject != null ? diagramObject.FL6b() : (Guid?)null;
        Guid widgetsBelowId = iygO.AygU.gyNI;
        Guid widgetsRightId = iygO.AygU.ryNy;
        return id != widgetsBelowId && id != widgetsRightId;
    }

    /// <summary>
    /// Returns null for filtered objects and for empty containers whose type is hidden when empty.
    /// Otherwise it builds the node from NodeFactory or a default kc87, then sets indent and parent
    /// when there is one. eCs is applied only when Puc is true.
    /// </summary>
    internal fD0.rDe CreateNode(YAA2.NAAJ diagramObject, fD0.rDe parentNode)
    {
        if (!IsObjectIncluded(diagramObject))
            return null;
        if (HideEmptyMasters && qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(17080)) && !HasChildNodes(diagramObject))
            return null;
        if (HideEmptyDynamicPanels && qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(15540)) && !HasChildNodes(diagramObject))
            return null;
        if (HideEmptyRepeaters && qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(15480)) && !HasChildNodes(diagramObject))
            return null;
        if (HideEmptyLayers && qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(17240)) && !HasChildNodes(diagramObject))
            return null;

        fD0.rDe node;
        if (NodeFactory != null)
        {
            node = NodeFactory.Invoke(diagramObject, parentNode);
        }
        else
        {
            Jc8D.kc87 item = new Jc8D.kc87();
            item.ycJF(CurrentDiagram);
            ((Grlw.srlE)item).DiagramObject = diagramObject;
            item.tCu(this);
            item.JCy(true);
            item.OCo(false);
            node = item;
        }
        node.YCO(true);
        if (parentNode != null)
        {
            node.Indent = parentNode.Indent + 1;
            node.YLZd(parentNode);
        }
        if (Puc())
            node.eCs(IsAlwaysShown(diagramObject));
        return node;
    }

    /// <summary>
    /// True when the selected node's hL7y is true; with no selection, IsAlwaysShown(null) gives
    /// false.
    /// </summary>
    public bool SelectedNodeIsAlwaysShown
    {
        get
        {
            Jc8D.kc87 item = (Jc8D.kc87)Sus();
            if (item != null && item.hL7y())
                return true;
            return IsAlwaysShown(item == null ? null : item.DiagramObject);
        }
    }

    /// <summary>
    /// Null gives false, and any object outside the four container types gives true. Each container
    /// type returns its own AlwaysShow flag, checked in the order shown.
    /// </summary>
    internal bool IsAlwaysShown(YAA2.NAAJ diagramObject)
    {
        if (diagramObject == null)
            return false;
        if (qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(15540)))
            return AlwaysShowDynamicPanels;
        if (qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(15480)))
            return AlwaysShowRepeaters;
        if (qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(17240)))
            return AlwaysShowLayers;
        if (!qIpQ.WidgetTreeExtensions.yIp0(diagramObject, lLQ0.ELQe.ULf1(17080)))
            return true;
        return AlwaysShowMasters;
    }

    /// <summary>
    /// Linear scan over SSl that compares ids with Wyg1; every node must be a kc87, or the cast
    /// throws. Returns null when nothing matches.
    /// </summary>
    public Jc8D.kc87 FindNode(iygO.AygU id)
    {
        foreach (fD0.rDe node in SSl())
        {
            Jc8D.kc87 item = (Jc8D.kc87)node;
            if (gygy.FygI.Wyg1(item.OcJ9(), id))
                return item;
        }
        return null;
    }

    /// <summary>
    /// Lazy, so the ids reflect the nodes at enumeration time; every node must be a kc87.
    /// </summary>
    public IEnumerable<iygO.AygU> ObjectIds
    {
        get
        {
            foreach (fD0.rDe node in SSl())
                yield return ((Jc8D.kc87)node).OcJ9();
        }
    }

    /// <summary>
    /// Forces AlwaysShowDynamicPanels on after loading, whatever was set before.
    /// </summary>
    public void Load(SIDp.xID2 source)
    {
        CurrentDiagram = source.FORD();
        DiagramObjects = source.OICb();
        AlwaysShowDynamicPanels = true;
    }

    /// <summary>
    /// Matching uses List.Contains, so ids compare through their Equals; collapse is applied to
    /// each matching node.
    /// </summary>
    public override void eLX3(IEnumerable<fD0.rDe> treeNodes)
    {
        List<iygO.AygU> ids = collapsedIds;
        foreach (fD0.rDe node in treeNodes)
        {
            Jc8D.kc87 item = (Jc8D.kc87)node;
            if (ids.Contains(item.OcJ9()))
                Collapse((fD0.rDe)item, false, false);
        }
    }

    public override void wLXG(fD0.rDe treeNode)
    {
        // List.Remove drops only the first equal entry and does nothing when there is none.
        collapsedIds.Remove(((Jc8D.kc87)treeNode).OcJ9());
    }

    public override void wLXE(fD0.rDe treeNode)
    {
        // Stores the result of Copy() rather than the node's own id instance; collapsing the same
        // node twice adds two entries.
        collapsedIds.Add((iygO.AygU)((Jc8D.kc87)treeNode).OcJ9().Copy());
    }

    /// <summary>
    /// The location is converted with uOFt and half the size is added, e.g. location (100, 40) with
    /// size 200×80 gives (200, 80); the argument must be a YOFg.
    /// </summary>
    internal static global::Quaratia.Geometry.Vector2D GetCenter(object element)
    {
        XOFN.YOFg visual = (XOFN.YOFg)element;
        global::Quaratia.Geometry.Vector2D location = visual.uOFt(visual.Location);
        global::Geometry.Size2D size = visual.Size;
        return location + size.ToPoint() * 0.5;
    }

    /// <summary>
    /// Called when the object from SuspendUpdates is disposed.
    /// </summary>
    private void ResumeUpdates()
    {
        HKn.NVxE(true);
    }
}
}
