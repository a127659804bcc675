/*
 * Builds a tree list of rows for the widgets of a diagram and keeps the list's selection, collapse
 * state and preview popups in step with the diagram editor. QCRL rebuilds every row while updates
 * are suspended. It adds optional rows for This and Target, then placeholder rows chosen by the
 * SpecialWidgets flags, then each top-level object from DiagramObjects, which it walks down
 * through AddChildNodes, KyZm, ayZO and AddNestedNodes. Two Containers values drive that walk.
 * containers says which four container kinds get a row even when they hold nothing visible, and
 * expandableContainers says which kinds may open into nested rows. Collapsed rows are remembered
 * by key across rebuilds, and WCRW passes the clicked row's object to the editor's selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using wxDc;
using gzw;
using tQX;
using Bay;
using oeu;
using rJw;
using yFn;
using CF6;
using pJE;
using GnV;
using xo1;
using hdw;
using yeT;
using Wgh;
using YJv;
using Ge8;
using PM6;
using pxsC;
using vaq;
using xTK;
using xFg;
namespace Wej
{
    /// <summary>
    /// Rows are expected to be oeu.Ceq or a subclass of it, because several members cast each row
    /// to that type without checking. Set owner, DiagramObjects and the flags before calling QCRL:
    /// rows change only when QCRL runs.
    /// </summary>
    public class keC : fQd.wQx
    {
        /// <summary>
        /// Creates the row for one diagram object under the given parent row. QCRL passes null as
        /// the parent for placeholder rows. Placeholder rows always go through this factory, while
        /// ayZO builds a plain oeu.Ceq itself when no factory is set.
        /// </summary>
        public delegate tQX.ElementBase upH(Gxd9.MxdE diagramObject, tQX.ElementBase parentTreeNode);
        
        /// <summary>
        /// Holds the value Wgh.zgc.ITqD returned when DiagramObjects was set. QCRL reads it again
        /// on each rebuild.
        /// </summary>
        private List<YJv.oJ2> diagramObjects;
        
        /// <summary>
        /// Cached by UyC7 but also overwritten by KyC8. IsPlaceholder and WCRW compare rows against
        /// it by reference.
        /// </summary>
        private Quaratia.DocumentModel.Objects.TextBox focusedPlaceholder;
        
        private Quaratia.DocumentModel.Objects.TextBox pagePlaceholder;
        
        private gzw.qzn owner;
        
        /// <summary>
        /// Container kinds whose rows appear even with no visible nested content. It is None at
        /// construction, so by default those kinds show only when they hold something.
        /// </summary>
        private Quaratia.Platform.Containers containers;
        
        /// <summary>
        /// Container kinds that myZB may open into nested rows. It is All at construction.
        /// </summary>
        private Quaratia.Platform.Containers expandableContainers;
        
        /// <summary>
        /// IsIncluded applies this filter to every object that is not one of the four container
        /// kinds. By default it accepts everything.
        /// </summary>
        private Predicate<Gxd9.MxdE> filter;
        
        private upH nodeFactory;
        
        private bool syncSelection;
        
        private bool includeInlineLinks;
        
        private Quaratia.Platform.SpecialWidgets specialWidgets;
        
        private Gxd9.MxdE thisObject;
        
        private Gxd9.MxdE targetObject;
        
        private YJv.oJ2 widgetsBelowPlaceholder;
        
        private YJv.oJ2 widgetsRightPlaceholder;
        
        private tQX.ElementBase thisNode;
        
        private tQX.ElementBase targetNode;
        
        private tQX.ElementBase extraNode;
        
        /// <summary>
        /// Keys of rows the user collapsed, kept so that HCRp can collapse the same rows again
        /// after a rebuild.
        /// </summary>
        private readonly List<CF6.oFZ> collapsedKeys;
        
        internal static keC BCU;
        
        [System.Runtime.CompilerServices.SpecialName]
        public gzw.qzn dyZk()
        {
            return owner;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void tyZ3(gzw.qzn value)
        {
            owner = value;
        }
        
        /// <summary>
        /// Each of these four negated getters is true while the matching containers bit is clear.
        /// ayZO then drops a container of that kind when myZB finds nothing to open.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool CyZK()
        {
            return !MyZ9();
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool JyZG()
        {
            return !dyZV();
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool oyZI()
        {
            return !PyZ5();
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool yyZZ()
        {
            return !pyZN();
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.Containers byZb()
        {
            return containers;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void byZD(Quaratia.Platform.Containers value)
        {
            containers = value;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.Containers WyZo()
        {
            return expandableContainers;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void PyZ8(Quaratia.Platform.Containers value)
        {
            expandableContainers = value;
        }
        
        /// <summary>
        /// The pairs from here to DyZS each read one bit of containers through G2e.a2K. Each setter
        /// stores the Containers value G2e.a2K returns for the current value and the given flag.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool MyZ9()
        {
            return G2e.a2K.YviI(byZb());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void iyZH(bool value)
        {
            byZD(G2e.a2K.oviC(byZb(), value));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool dyZV()
        {
            return G2e.a2K.Uvil(byZb());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void WyZ2(bool value)
        {
            byZD(G2e.a2K.avib(byZb(), value));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool PyZ5()
        {
            return G2e.a2K.Repeater(byZb());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void IyZe(bool value)
        {
            byZD(G2e.a2K.JviD(byZb(), value));
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool pyZN()
        {
            return G2e.a2K.FviZ(byZb());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void DyZS(bool value)
        {
            byZD(G2e.a2K.Ovi7(byZb(), value));
        }
        
        /// <summary>
        /// These read the same four bits as MyZ9, dyZV, PyZ5 and pyZN, but from
        /// expandableContainers. myZB uses them to decide which kinds may open.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool syZU()
        {
            return G2e.a2K.YviI(WyZo());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool MyZ6()
        {
            return G2e.a2K.Uvil(WyZo());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool ryZp()
        {
            return G2e.a2K.Repeater(WyZo());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool kyZA()
        {
            return G2e.a2K.FviZ(WyZo());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public Predicate<Gxd9.MxdE> VyZL()
        {
            return filter;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void ryZz(Predicate<Gxd9.MxdE> value)
        {
            filter = value;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public upH pyCt()
        {
            return nodeFactory;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void ByCh(upH value)
        {
            nodeFactory = value;
        }
        
        /// <summary>
        /// The setter stores whatever Wgh.zgc.ITqD returns for the given sequence. Nothing is
        /// rebuilt until QCRL runs.
        /// </summary>
        public IEnumerable<YJv.oJ2> DiagramObjects
        {
            get
            {
                return diagramObjects;
            }
            set
            {
                diagramObjects = Wgh.zgc.ITqD<YJv.oJ2>(value);
            }
        }
        
        /// <summary>
        /// Starts with selection sync on, no special-widget rows and no container kind forced
        /// visible. Every kind is expandable and the filter admits everything. The last call
        /// matches ResumeUpdates, so updates start enabled.
        /// </summary>
        public keC()
        {
            VxDz.txDm.oWct5B();
            syncSelection = true;
            collapsedKeys = new List<CF6.oFZ>();
            bVT(true);
            XF0(false);
            ByCx(Quaratia.Platform.SpecialWidgets.None);
            byZD(Quaratia.Platform.Containers.None);
            PyZ8(Quaratia.Platform.Containers.All);
            ryZz(dobj => true);
            hVH.xyDb(true);
        }
        
        /// <summary>
        /// Gives a row's text: qylq when the row key's y0Jf is true, otherwise MCS5. The argument
        /// must be an oeu.Ceq, or the cast throws.
        /// </summary>
        public static string uyZt(object a)
        {
            oeu.Ceq node = (oeu.Ceq)a;
            if (node.VylF().y0Jf())
            {
                return node.qylq();
            }
            return node.MCS5();
        }
        
        /// <summary>
        /// Chooses the popup preview for a row. Rows that are not oeu.Ceq get null, and panel-state
        /// rows get their state's diagram. Rows whose DylK is true and whose key's Vmsi is a page
        /// get that page's diagram. The three boxes tested by IsPlaceholder get null, and any other
        /// row's object is cast to YJv.oJ2 for PtdF.
        /// </summary>
        protected override GnV.JnP NodePreview(tQX.ElementBase a)
        {
            oeu.Ceq node = a as oeu.Ceq;
            if (node == null)
            {
                return null;
            }
            Ge8.Qea stateNode = node as Ge8.Qea;
            if (stateNode != null)
            {
                return new Bay.Uab.Rev(stateNode.dylp());
            }
            if (node.DylK())
            {
                yFn.SFf page = node.VylF().Vmsi() as yFn.SFf;
                if (page != null)
                {
                    return Bay.Uab.stdV(page.Diagram);
                }
            }
            if (IsPlaceholder(node.DiagramObject))
            {
                return null;
            }
            return Bay.Uab.PtdF((YJv.oJ2)node.DiagramObject);
        }
        
        /// <summary>
        /// Compares by reference against the three cached boxes only. pagePlaceholder is not tested
        /// here.
        /// </summary>
        private bool IsPlaceholder(Gxd9.MxdE diagramObject)
        {
            return (object)diagramObject == focusedPlaceholder
                || (object)diagramObject == widgetsBelowPlaceholder
                || (object)diagramObject == widgetsRightPlaceholder;
        }
        
        /// <summary>
        /// Null whenever no client is attached. WCRW checks Client before using it.
        /// </summary>
        public PM6.RMZ DiagramEditor
        {
            get
            {
                hdw.Xdn client = Client;
                if (client != null)
                {
                    return (PM6.RMZ)client.DiagramEditor;
                }
                return null;
            }
        }
        
        /// <summary>
        /// Gate that lets WCRW pass the list selection to the editor. It is true at construction.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool YyCv()
        {
            return syncSelection;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void ByCs(bool value)
        {
            syncSelection = value;
        }
        
        /// <summary>
        /// Passes the new list selection to the editor and then runs the base handling. With no
        /// client attached, even the base call is skipped. Rows that are not oeu.Ceq, rows whose
        /// Vylo is false, and the focused placeholder all clear the editor selection.
        /// </summary>
        public override void WCRW(tQX.ElementBase a)
        {
            if (Client == null)
            {
                return;
            }
            if (YyCv())
            {
                oeu.Ceq node = a as oeu.Ceq;
                if (node == null || !node.Vylo() || (object)node.DiagramObject == focusedPlaceholder)
                {
                    DiagramEditor.QMro(null);
                }
                else
                {
                    YJv.oJ2 selected;
                    Ge8.Qea stateNode = node as Ge8.Qea;
                    // A panel-state row selects the object from its state's j0gK. If the editor's
                    // zMzx already equals that object, its PreviewSelectionDiagramOverride is set
                    // to the state's diagram instead of being reselected plainly.
                    if (stateNode != null)
                    {
                        selected = stateNode.dylp().j0gK();
                        if (pxsC.gxsT.op_Equality(DiagramEditor.zMzx(), selected))
                        {
                            ((DynamicPanel)selected).PreviewSelectionDiagramOverride = stateNode.dylp();
                        }
                    }
                    else
                    {
                        // A toggle row with Ghsr set, or a panel that already equals the editor's
                        // zMzx, selects nothing. Any other row selects its object, or null when
                        // that object is not a YJv.oJ2.
                        xTK.vTS toggleNode = node as xTK.vTS;
                        DynamicPanel panel = node.DiagramObject as DynamicPanel;
                        if ((toggleNode != null && toggleNode.Ghsr()) || (panel != null && pxsC.gxsT.op_Equality(DiagramEditor.zMzx(), panel)))
                        {
                            selected = null;
                        }
                        else
                        {
                            selected = node.DiagramObject as YJv.oJ2;
                        }
                    }
                    DiagramEditor.QMro(selected);
                    // rywO gets a new list filled from the row key's F0Ja, so changes to the
                    // editor's list do not touch the key.
                    DiagramEditor.rywO = new List<Guid>(node.VylF().F0Ja());
                }
            }
            base.WCRW(a);
        }
        
        protected override bool ShowPopupLeftSide
        {
            get
            {
                // Always false while the client reports FaP. Otherwise it is true when this
                // panel's centre lies to the right of the editor's.
                if (Client != null && Client.FaP())
                {
                    return false;
                }
                global::Geometry.Vector2D center = xyZg(this);
                return center.X > xyZg(DiagramEditor).X;
            }
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool LyCW()
        {
            // QCRL adds the This row only while This is set. PyCJ below does the same for Target.
            return This != null;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool PyCJ()
        {
            return Target != null;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool ayCq()
        {
            return includeInlineLinks;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void UyC4(bool value)
        {
            includeInlineLinks = value;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public Quaratia.Platform.SpecialWidgets WyCR()
        {
            return specialWidgets;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public void ByCx(Quaratia.Platform.SpecialWidgets value)
        {
            specialWidgets = value;
        }
        
        /// <summary>
        /// These six each read one SpecialWidgets bit through G2e.a2K. QCRL adds one placeholder or
        /// extra row for each bit that is set, in a fixed order.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public bool gyCi()
        {
            return G2e.a2K.Focused(WyCR());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool vyCP()
        {
            return G2e.a2K.AviG(WyCR());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool yyC3()
        {
            return G2e.a2K.Page(WyCR());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool LyCK()
        {
            return G2e.a2K.gviQ(WyCR());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool xyCG()
        {
            return G2e.a2K.WidgetsBelow(WyCR());
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool QyCI()
        {
            return G2e.a2K.WidgetsRight(WyCR());
        }
        
        public Gxd9.MxdE This
        {
            get
            {
                return thisObject;
            }
            set
            {
                thisObject = value;
            }
        }
        
        public Gxd9.MxdE Target
        {
            get
            {
                return targetObject;
            }
            set
            {
                targetObject = value;
            }
        }
        
        /// <summary>
        /// Creates the focused placeholder on first use, with key O0Jn and a name from
        /// hVv.VV2.DT1g, then returns the cached box.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public Gxd9.MxdE UyC7()
        {
            if (focusedPlaceholder == null)
            {
                TextBox textBox = new TextBox(dyZk(), CF6.oFZ.O0Jn);
                textBox.Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(202500));
                focusedPlaceholder = textBox;
            }
            return focusedPlaceholder;
        }
        
        /// <summary>
        /// Builds a fresh box with key W0JU on every call and stores it in focusedPlaceholder, the
        /// field UyC7 caches in. From then on UyC7, IsPlaceholder and WCRW treat this box as the
        /// focused placeholder.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public YJv.oJ2 KyC8()
        {
            TextBox textBox = new TextBox(dyZk(), CF6.oFZ.W0JU);
            textBox.Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(202532));
            focusedPlaceholder = textBox;
            return textBox;
        }
        
        /// <summary>
        /// Builds the page placeholder once through fyZM with the current owner. A later change of
        /// owner does not rebuild it.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public YJv.oJ2 nyC9()
        {
            if (pagePlaceholder == null)
            {
                pagePlaceholder = fyZM(dyZk());
            }
            return pagePlaceholder;
        }
        
        /// <summary>
        /// Built once with key V0Jp. IsRegularObject treats any Target carrying this key, or
        /// WidgetsRight's key O0JX, as a placeholder.
        /// </summary>
        public Gxd9.MxdE WidgetsBelow
        {
            get
            {
                if (widgetsBelowPlaceholder == null)
                {
                    TextBox textBox = new TextBox(dyZk(), CF6.oFZ.V0Jp);
                    textBox.Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(202554));
                    widgetsBelowPlaceholder = textBox;
                }
                return widgetsBelowPlaceholder;
            }
        }
        
        public Gxd9.MxdE WidgetsRight
        {
            get
            {
                if (widgetsRightPlaceholder == null)
                {
                    TextBox textBox = new TextBox(dyZk(), CF6.oFZ.O0JX);
                    textBox.Name = hVv.VV2.DT1g(wxDc.FxDB.bJku(202602));
                    widgetsRightPlaceholder = textBox;
                }
                return widgetsRightPlaceholder;
            }
        }
        
        /// <summary>
        /// Makes a page placeholder box for the owner passed in, which is cast to qzn without a
        /// check. The box takes the owner's Name only when the owner is also a gFU, otherwise a
        /// looked-up default name.
        /// </summary>
        public static TextBox fyZM(object a)
        {
            TextBox yResult = new TextBox((qzn)a, CF6.oFZ.m0J6);
            yResult.Name = (a is gFU) ? ((qzn)a).Name : hVv.VV2.DT1g(wxDc.FxDB.bJku(36712));
            return yResult;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public tQX.ElementBase TyC2()
        {
            return thisNode;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private void SetThisNode(tQX.ElementBase value)
        {
            thisNode = value;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public tQX.ElementBase TyCe()
        {
            return targetNode;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private void SetTargetNode(tQX.ElementBase value)
        {
            targetNode = value;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public tQX.ElementBase fyCS()
        {
            return extraNode;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        private void SetExtraNode(tQX.ElementBase value)
        {
            extraNode = value;
        }
        
        /// <summary>
        /// Rebuilds all rows. Updates stay suspended for the whole build and are resumed in the
        /// finally block, so a throw from a factory still re-enables them. Rows are added with TH4
        /// in a fixed order: This, Target, focused, special, below, right, page, extra, then the
        /// diagram objects. base.QCRL runs last.
        /// </summary>
        public override void QCRL()
        {
            IDisposable yDisposable = SuspendUpdates();
            try
            {
                YHJ();
                if (LyCW())
                {
                    SetThisNode(CreateThisNode());
                    // Either row may be null, because ayZO drops filtered objects and
                    // CreateTargetNode drops placeholder targets.
                    if (TyC2() != null)
                    {
                        TH4(TyC2());
                    }
                }
                if (PyCJ())
                {
                    SetTargetNode(CreateTargetNode());
                    if (TyCe() != null)
                    {
                        TH4(TyCe());
                    }
                }
                if (gyCi())
                {
                    // The factory gets a null parent. kcn receives jFs() directly rather than the
                    // per-type RyZR value that ayZO uses for real rows.
                    oeu.Ceq focusedNode = (oeu.Ceq)pyCt().Invoke(UyC7(), null);
                    focusedNode.kcn(jFs());
                    focusedNode.mylg(true);
                    TH4(focusedNode);
                }
                if (vyCP())
                {
                    // KyC8 replaces focusedPlaceholder on every rebuild. From here on,
                    // IsPlaceholder and WCRW compare against this new box rather than the one used
                    // just above.
                    oeu.Ceq specialNode = (oeu.Ceq)pyCt().Invoke(KyC8(), null);
                    specialNode.kcn(jFs());
                    specialNode.Vyl3(true);
                    TH4(specialNode);
                }
                if (xyCG())
                {
                    // gcc is true on whichever side row comes last: the below row gets it only
                    // when no right row follows.
                    oeu.Ceq belowNode = CreateSidePlaceholderNode(false);
                    belowNode.gcc(!QyCI());
                    TH4(belowNode);
                }
                if (QyCI())
                {
                    oeu.Ceq rightNode = CreateSidePlaceholderNode(true);
                    rightNode.gcc(true);
                    TH4(rightNode);
                }
                if (yyC3())
                {
                    oeu.Ceq pageNode = (oeu.Ceq)pyCt().Invoke(nyC9(), null);
                    pageNode.kcn(jFs());
                    pageNode.lylQ(true);
                    TH4(pageNode);
                }
                if (LyCK())
                {
                    // The extra row is a yeT.yeG that does not come from the factory. It stays
                    // reachable through fyCS.
                    SetExtraNode(new yeT.yeG());
                    TH4(fyCS());
                }
                IEnumerable<YJv.oJ2> yEnumerable;
                // With FrontToBack ordering, the top-level list passes through Wgh.zgc.JT4o before
                // the walk. AddNestedNodes treats nested lists the same way.
                if (IsFrontToBack())
                {
                    yEnumerable = Wgh.zgc.JT4o<YJv.oJ2>(DiagramObjects);
                }
                else
                {
                    yEnumerable = DiagramObjects;
                }
                IEnumerator<YJv.oJ2> yEnumerator = yEnumerable.GetEnumerator();
                try
                {
                    while (yEnumerator.MoveNext())
                    {
                        AddChildNodes(yEnumerator.Current, null);
                    }
                }
                finally
                {
                    if (yEnumerator != null)
                    {
                        yEnumerator.Dispose();
                    }
                }
                base.QCRL();
            }
            finally
            {
                if (yDisposable != null)
                {
                    yDisposable.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Builds the below row (right false) or the right row (right true) through the factory
        /// with no parent. bylI and IylC mark the side, and exactly one of them is true.
        /// </summary>
        private oeu.Ceq CreateSidePlaceholderNode(bool right)
        {
            upH factory = pyCt();
            Gxd9.MxdE yObj;
            if (!right)
            {
                yObj = WidgetsBelow;
            }
            else
            {
                yObj = WidgetsRight;
            }
            oeu.Ceq yNode = (oeu.Ceq)factory.Invoke(yObj, null);
            yNode.kcn(jFs());
            yNode.bylI(!right);
            yNode.IylC(right);
            yNode.SetName(wxDc.FxDB.bJku(202670));
            yNode.SetClickable(true);
            return yNode;
        }
        
        /// <summary>
        /// Reads a global setting on each call, so a change takes effect on the next rebuild.
        /// </summary>
        private bool IsFrontToBack()
        {
            return pdN.Yd3.WidgetManagerOrderSort == OrderSort.FrontToBack;
        }
        
        /// <summary>
        /// Adds rows under parentNode for the object and for any children KyZm hands out in its
        /// place. Each candidate goes through ayZO, which may return null. The walk descends only
        /// into rows that were created and whose object myZB finds expandable, with that row as the
        /// new parent. For example, an object rejected by IsIncluded whose type matches KyZm's
        /// first name list, with two included children, gives three candidates: the object gets no
        /// row and each child gets a row at the object's level.
        /// </summary>
        private void AddChildNodes(Gxd9.MxdE diagramObject, tQX.ElementBase parentNode)
        {
            IEnumerator<Gxd9.MxdE> yEnumerator = KyZm(diagramObject).GetEnumerator();
            try
            {
                while (yEnumerator.MoveNext())
                {
                    Gxd9.MxdE rObj = yEnumerator.Current;
                    tQX.ElementBase result = ayZO(rObj, parentNode);
                    if (result != null)
                    {
                        TH4(result);
                        if (myZB(rObj))
                        {
                            AddNestedNodes(rObj, result);
                        }
                    }
                }
            }
            finally
            {
                if (yEnumerator != null)
                {
                    yEnumerator.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Opens an expandable object into rows under parentNode. A widget whose ActualTypeName
        /// matches the looked-up name gets one Qea row per panel state, one indent deeper. Each
        /// such row is named after its state, or a default string when the name is null. The
        /// state's diagram objects, ordered by Mo5.x0HQ, become its children. Any other object
        /// contributes its inline links (for text rectangles) or its sub-objects, each walked again
        /// through AddChildNodes. Image boxes inside tree nodes are skipped.
        /// </summary>
        private void AddNestedNodes(Gxd9.MxdE diagramObject, tQX.ElementBase parentNode)
        {
            YJv.oJ2 widget = diagramObject as YJv.oJ2;
            if (widget != null && widget.ActualTypeName == wxDc.FxDB.bJku(16486))
            {
                foreach (global::Quaratia.Diagram.Interface.PanelState panelState in ((DynamicPanel)diagramObject).PanelStates)
                {
                    Ge8.Qea stateNode = new Ge8.Qea(panelState);
                    stateNode.SetController(this);
                    stateNode.Text = (panelState.Name == null) ? hVv.VV2.DT1g(wxDc.FxDB.bJku(16504)) : panelState.Name;
                    stateNode.SetParent(parentNode);
                    stateNode.Hyl9(dyZk());
                    stateNode.SetClickable(true);
                    if (parentNode != null)
                    {
                        stateNode.Indent = parentNode.Indent + 1;
                        // HcF copies the parent's lcH value, whereas ayZO's default rows always
                        // get HcF(true).
                        stateNode.HcF(parentNode.lcH());
                    }
                    TH4(stateNode);
                    foreach (YJv.oJ2 stateObject in xo1.Mo5.x0HQ(panelState.Diagram, IsFrontToBack()))
                    {
                        AddChildNodes(stateObject, stateNode);
                    }
                }
                return;
            }
            IEnumerable<Gxd9.MxdE> children;
            TextRectObject textRect = diagramObject as TextRectObject;
            if (textRect != null)
            {
                children = textRect.InlineLinks;
            }
            else
            {
                children = diagramObject.SubObjects;
            }
            if (IsFrontToBack())
            {
                children = Wgh.zgc.JT4o<Gxd9.MxdE>(children);
            }
            foreach (Gxd9.MxdE child in children)
            {
                if (diagramObject is TreeNodeObject && child is ImageBox)
                {
                    continue;
                }
                AddChildNodes(child, parentNode);
            }
        }
        
        public override void dC2l()
        {
            base.dC2l();
            // After the base call, every node's SetSelected flag is cleared.
            IEnumerator<tQX.ElementBase> yEnumerator = dHU().GetEnumerator();
            try
            {
                while (yEnumerator.MoveNext())
                {
                    yEnumerator.Current.SetSelected(false);
                }
            }
            finally
            {
                if (yEnumerator != null)
                {
                    yEnumerator.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Turns updates off and returns a disposable whose action calls ResumeUpdates. QCRL
        /// disposes it in its finally block.
        /// </summary>
        private IDisposable SuspendUpdates()
        {
            hVH.xyDb(false);
            return new Disposables.DisposableAction(new Lg5.Ogg(ResumeUpdates), null);
        }
        
        /// <summary>
        /// Yields the object first. Only when IsIncluded rejects it does it also yield children in
        /// its place: the sub-objects of the three type names checked by x0my or, failing that and
        /// with inline links enabled, a text rectangle's inline links. Only one level is opened
        /// this way, and children are not passed back through KyZm here.
        /// </summary>
        public IEnumerable<Gxd9.MxdE> KyZm(Gxd9.MxdE a)
        {
            yield return a;
            if (IsIncluded(a))
            {
                yield break;
            }
            if (rJw.PJn.x0my(a, wxDc.FxDB.bJku(17962), wxDc.FxDB.bJku(209364), wxDc.FxDB.bJku(209418)))
            {
                foreach (Gxd9.MxdE child in a.SubObjects)
                {
                    yield return child;
                }
            }
            else if (ayCq())
            {
                TextRectObject textRect = a as TextRectObject;
                if (textRect != null)
                {
                    foreach (InlineLink link in textRect.InlineLinks)
                    {
                        yield return link;
                    }
                }
            }
        }
        
        /// <summary>
        /// The four container kinds pass regardless of the filter. ayZO's later checks decide
        /// whether they actually get a row.
        /// </summary>
        private bool IsIncluded(Gxd9.MxdE diagramObject)
        {
            if (rJw.PJn.x0my(diagramObject, wxDc.FxDB.bJku(18026), wxDc.FxDB.bJku(16486), wxDc.FxDB.bJku(16426), wxDc.FxDB.bJku(18186)))
            {
                return true;
            }
            return VyZL().Invoke(diagramObject);
        }
        
        /// <summary>
        /// Decides whether an object opens into nested rows. Dynamic panels, repeaters, references
        /// and layers need their expandableContainers bit, and then content that HasVisibleContent
        /// accepts. Inner repeaters and references with BadMaster never open. Text rectangles open
        /// only while inline links are included, tested with PTqx on the links. Any other object
        /// opens when its SubObjects is not empty.
        /// </summary>
        internal bool myZB(Gxd9.MxdE a)
        {
            DynamicPanel panel = a as DynamicPanel;
            if (panel != null)
            {
                if (MyZ6())
                {
                    return !panel.IsEmpty(new Func<YJv.oJ2, bool>(HasVisibleContent));
                }
                return false;
            }
            Repeater repeater = a as Repeater;
            if (repeater != null)
            {
                if (!ryZp() || repeater.IsInnerRepeater)
                {
                    return false;
                }
                return Wgh.zgc.WTqi<YJv.oJ2>(repeater.BaseDiagram.DiagramObjects, new YgM.igb<YJv.oJ2, bool>(HasVisibleContent));
            }
            ReferenceDiagramObject reference = a as ReferenceDiagramObject;
            if (reference != null)
            {
                if (!syZU() || reference.BadMaster)
                {
                    return false;
                }
                return Wgh.zgc.WTqi<YJv.oJ2>(reference.ReferredPage.Diagram.DiagramObjects, new YgM.igb<YJv.oJ2, bool>(HasVisibleContent));
            }
            Layer layer = a as Layer;
            if (layer != null)
            {
                if (kyZA())
                {
                    return Wgh.zgc.WTqi<YJv.oJ2>(layer.DiagramObjects, new YgM.igb<YJv.oJ2, bool>(HasVisibleContent));
                }
                return false;
            }
            TextRectObject textRect = a as TextRectObject;
            if (textRect != null)
            {
                if (ayCq())
                {
                    return Wgh.zgc.PTqx<InlineLink>(textRect.InlineLinks);
                }
                return false;
            }
            return !Wgh.zgc.IsEmpty(a.SubObjects);
        }
        
        /// <summary>
        /// Rejects an object when Wgh.zgc.WTqi over KyZm's items with IsIncluded is false. A
        /// container of one of the four kinds counts when its containers bit forces it visible or
        /// when myZB finds content, which recurses through myZB and back into this method. Any
        /// other object counts.
        /// </summary>
        private bool HasVisibleContent(Gxd9.MxdE diagramObject)
        {
            if (!Wgh.zgc.WTqi<Gxd9.MxdE>(KyZm(diagramObject), new YgM.igb<Gxd9.MxdE, bool>(IsIncluded)))
            {
                return false;
            }
            string typeName = rJw.PJn.Q0mt(diagramObject);
            if (typeName == wxDc.FxDB.bJku(18026))
            {
                return MyZ9() || myZB(diagramObject);
            }
            if (typeName == wxDc.FxDB.bJku(16486))
            {
                return dyZV() || myZB(diagramObject);
            }
            if (typeName == wxDc.FxDB.bJku(16426))
            {
                return PyZ5() || myZB(diagramObject);
            }
            if (typeName == wxDc.FxDB.bJku(18186))
            {
                return pyZN() || myZB(diagramObject);
            }
            return true;
        }
        
        /// <summary>
        /// Marks the row as the This row. If ayZO filters This out, null comes back and QCRL adds
        /// nothing.
        /// </summary>
        private tQX.ElementBase CreateThisNode()
        {
            tQX.ElementBase yResult = ayZO(This, null);
            oeu.Ceq node = yResult as oeu.Ceq;
            if (node != null)
            {
                node.This = true;
            }
            return yResult;
        }
        
        private tQX.ElementBase CreateTargetNode()
        {
            tQX.ElementBase yResult;
            if (IsRegularObject(Target))
            {
                yResult = ayZO(Target, null);
            }
            else
            {
                yResult = null;
            }
            oeu.Ceq node = yResult as oeu.Ceq;
            if (node != null)
            {
                node.Target = true;
            }
            return yResult;
        }
        
        /// <summary>
        /// False only for the below and right placeholder keys. A null object gives a null Guid?,
        /// which differs from both keys, so it counts as regular.
        /// </summary>
        private bool IsRegularObject(Gxd9.MxdE diagramObject)
        {
            Guid? id = (diagramObject == null) ? new Guid?() : new Guid?(diagramObject.UniqueIdentifier);
            return id != CF6.oFZ.V0Jp && id != CF6.oFZ.O0JX;
        }
        
        /// <summary>
        /// Creates one row, or returns null when IsIncluded rejects the object or when it is a
        /// container whose kind is not forced visible and myZB finds nothing to open. For example,
        /// with containers at its default None, CyZK is true, so an object of the first checked
        /// kind with no visible content returns null. After iyZH(true), the same object gets a row.
        /// Without a factory, a plain oeu.Ceq is built with the owner and controller, HcF(true),
        /// and no drop target.
        /// </summary>
        internal tQX.ElementBase ayZO(Gxd9.MxdE a, tQX.ElementBase b)
        {
            if (!IsIncluded(a))
            {
                return null;
            }
            if (CyZK() && rJw.PJn.I0mh(a, wxDc.FxDB.bJku(18026)) && !myZB(a))
            {
                return null;
            }
            if (JyZG() && rJw.PJn.I0mh(a, wxDc.FxDB.bJku(16486)) && !myZB(a))
            {
                return null;
            }
            if (oyZI() && rJw.PJn.I0mh(a, wxDc.FxDB.bJku(16426)) && !myZB(a))
            {
                return null;
            }
            if (yyZZ() && rJw.PJn.I0mh(a, wxDc.FxDB.bJku(18186)) && !myZB(a))
            {
                return null;
            }
            tQX.ElementBase yChildNode;
            if (pyCt() != null)
            {
                yChildNode = pyCt().Invoke(a, b);
            }
            else
            {
                oeu.Ceq newNode = new oeu.Ceq();
                newNode.Hyl9(dyZk());
                newNode.DiagramObject = a;
                newNode.SetController(this);
                newNode.HcF(true);
                newNode.SetDropTarget(false);
                yChildNode = newNode;
            }
            yChildNode.SetClickable(true);
            // Child rows sit one indent deeper than their parent. Top-level rows keep whatever
            // indent the factory gave them.
            if (b != null)
            {
                yChildNode.Indent = b.Indent + 1;
                yChildNode.SetParent(b);
            }
            // kcn is set from RyZR only while jFs() is true. Otherwise the row keeps whatever
            // value its factory left.
            if (jFs())
            {
                yChildNode.kcn(RyZR(a));
            }
            return yChildNode;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        public bool xyCY()
        {
            // GetSelectedItem is cast to oeu.Ceq with no type check, so every row must be that type. A null
            // selection gives false.
            oeu.Ceq node = (oeu.Ceq)GetSelectedItem();
            if (node != null && node.tCSF())
            {
                return true;
            }
            return RyZR(node != null ? node.DiagramObject : null);
        }
        
        /// <summary>
        /// Null gives false, the four container kinds give their containers bit, and any other
        /// object gives true.
        /// </summary>
        internal bool RyZR(Gxd9.MxdE a)
        {
            if (a != null)
            {
                if (rJw.PJn.I0mh(a, wxDc.FxDB.bJku(16486)))
                {
                    return dyZV();
                }
                if (rJw.PJn.I0mh(a, wxDc.FxDB.bJku(16426)))
                {
                    return PyZ5();
                }
                if (rJw.PJn.I0mh(a, wxDc.FxDB.bJku(18186)))
                {
                    return pyZN();
                }
                if (rJw.PJn.I0mh(a, wxDc.FxDB.bJku(18026)))
                {
                    return MyZ9();
                }
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Searches zHS() in order and returns the first row whose key IsEquivalentTo the given
        /// key, or null when none matches.
        /// </summary>
        public oeu.Ceq lyZx(CF6.oFZ a)
        {
            IEnumerator<tQX.ElementBase> yEnumerator = zHS().GetEnumerator();
            try
            {
                while (yEnumerator.MoveNext())
                {
                    oeu.Ceq yNode = (oeu.Ceq)yEnumerator.Current;
                    if (iF4.SelectionStateExtensions.IsEquivalentTo(yNode.VylF(), a))
                    {
                        return yNode;
                    }
                }
                return null;
            }
            finally
            {
                if (yEnumerator != null)
                {
                    yEnumerator.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Yields each row's key from zHS() in order. The cast assumes every row is an oeu.Ceq.
        /// </summary>
        public IEnumerable<CF6.oFZ> gyZa()
        {
            foreach (tQX.ElementBase node in zHS())
            {
                yield return ((oeu.Ceq)node).VylF();
            }
        }
        
        /// <summary>
        /// Takes the owner and objects from the source and sets the second containers bit through
        /// WyZ2, so that kind of container always gets a row. Rows change only on the next QCRL.
        /// </summary>
        public void QyZi(pJE.tJh a)
        {
            tyZ3(a.Vmsi());
            DiagramObjects = a.L0wy();
            WyZ2(true);
        }
        
        /// <summary>
        /// Collapses again every row whose key is found in collapsedKeys. List.Contains compares
        /// keys with their Equals.
        /// </summary>
        public override void HCRp(IEnumerable<tQX.ElementBase> a)
        {
            List<CF6.oFZ> list = collapsedKeys;
            IEnumerator<tQX.ElementBase> yEnumerator = a.GetEnumerator();
            try
            {
                while (yEnumerator.MoveNext())
                {
                    oeu.Ceq yNode = (oeu.Ceq)yEnumerator.Current;
                    if (list.Contains(yNode.VylF()))
                    {
                        Collapse(yNode, false, false);
                    }
                }
            }
            finally
            {
                if (yEnumerator != null)
                {
                    yEnumerator.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Called when a row is expanded. It removes only the first matching key, so a key added
        /// twice needs two expansions to clear.
        /// </summary>
        public override void xCRC(tQX.ElementBase a)
        {
            collapsedKeys.Remove(((oeu.Ceq)a).VylF());
        }
        
        /// <summary>
        /// Stores the key's Copy() result rather than the row's own key object. Duplicates are not
        /// checked before adding.
        /// </summary>
        public override void TCRV(tQX.ElementBase a)
        {
            collapsedKeys.Add((CF6.oFZ)((oeu.Ceq)a).VylF().Copy());
        }
        
        /// <summary>
        /// Returns the screen position of a control's centre: its Location mapped to the screen
        /// plus half its size. For example, a Location mapping to (100, 50) with size 40 by 20
        /// gives (120, 60). The argument must be a GnV.JnP.
        /// </summary>
        internal static global::Geometry.Vector2D xyZg(object a)
        {
            return ((GnV.JnP)a).PointToScreen(((GnV.JnP)a).Location) + ((GnV.JnP)a).Size.ToPoint() * 0.5;
        }
        
        private void ResumeUpdates()
        {
            hVH.xyDb(true);
        }
        
        /// <summary>
        /// True while the static BCU is unset. xCj returns BCU as it is.
        /// </summary>
        internal static bool DC2()
        {
            return BCU == null;
        }
        
        internal static keC xCj()
        {
            return BCU;
        }
    }
}
