/*
 * Wraps one diagram node as an item in a tree and keeps that tree refreshed when the node's panel
 * changes. ojTw is the single place that swaps the node: it detaches event handlers from the old
 * panel, stores the new node, and attaches handlers to the new panel, and each handler ends in
 * GetTree().dFdO(). Two buttons are drawn, labelled and clicked through index-based overrides; all
 * of them defer to the tree's wFjP() and, on click, to the FSM's command objects. Dispose calls
 * ojTw(null), so handlers come off the last panel.
 */
using System;

namespace KSQ
{
    public class eSm : jVJ.OVo
    {
        #region fields

        /// <summary>
        /// Null until ojTw sets it. While it is null, sjTf returns null and GetId returns
        /// Guid.Empty.
        /// </summary>
        UreI.mre9 DiagramNode;
        private doC.coO client;

        #endregion fields

        #region DiagramNode property and associated methods
        public Quaratia.DocumentModel.Objects.DynamicPanel rjTa()
        {
            return (Quaratia.DocumentModel.Objects.DynamicPanel)ujTV();
        }
        public EIy.G9z HjTL()
        {
            return sjTf() as EIy.G9z;
        }
        public global::Quaratia.Diagram.Interface.PanelState mjTo()
        {
            return njTW() as global::Quaratia.Diagram.Interface.PanelState;
        }

        /// <summary>
        /// HjTL and the detach step in ojTw cast this result with "as EIy.G9z", so a diagram of any
        /// other type touches no handlers.
        /// </summary>
        public Mret.DreD sjTf()
        {
            var testNode = DiagramNode;
            if (testNode == null)
                return null;
            else return testNode.Diagram;
        }

        public override Guid GetId()
        {
            var node = njTW();

            if (node == null)
                return Guid.Empty;
            else
                return node.PackageId;
        }
        /// <summary>
        /// The hard cast throws InvalidCastException if the parent is not an NSA.RSg. rjTa casts
        /// this result again the same way.
        /// </summary>
        public WrNr.VrNy ujTV()
        {
            return ((NSA.RSg)GetParent()).cjob();
        }
        public UreI.mre9 njTW()
        {
            return DiagramNode;
        }

        public void ojTw(UreI.mre9 value)
        {
            // The old panel must be read before DiagramNode is overwritten, because sjTf reaches
            // the panel only through that field.
            var oldPanel = sjTf() as EIy.G9z;
            if (oldPanel != null)
            {
                oldPanel.rFsL(this.OnPanelChanged);
                oldPanel.DiagramObjects.Lgnw(this.OnDiagramObjectsChanged);
                oldPanel.DiagramObjects.DgnH(this.OnDiagramObjectsChanged);
                oldPanel.DiagramObjects.Ggnp(this.OnDiagramObjectsUpdated);
            }
            DiagramNode = value;

            var newPanel = HjTL();
            if (newPanel != null)
            {
                // If the client's sFYo() equals this diagram, IFmB still receives the type name,
                // but no handlers are attached.
                bool isCurrentDiagram = RjTZ().Client.sFYo().Equals(sjTf());
                IFmB(newPanel.TypeName);
                if (!isCurrentDiagram)
                {
                    newPanel.WFsD(this.OnPanelChanged);
                    newPanel.DiagramObjects.wgnW(this.OnDiagramObjectsChanged);
                    newPanel.DiagramObjects.Qgna(this.OnDiagramObjectsChanged);
                    newPanel.DiagramObjects.sgnD(this.OnDiagramObjectsUpdated);
                }
            }
        }
        #endregion DiagramNode property and associated methods

        #region constructors/destructors
        public eSm()
        {
            Lraj.eraw.uYtZJ6();
            FH9(true);
            xVe(1);
        }
        void OnPanelChanged(object sender, EventArgs e)
        {
            // The panel state is flagged through PgFT before the tree is refreshed.
            mjTo().PgFT = true;
            GetTree().dFdO();
        }
        void OnDiagramObjectsUpdated(object sender, u7n.R7b<FRF.sR1> e)
        {
            GetTree().dFdO();
        }
        void OnDiagramObjectsChanged(object sender, KJL.UJD<FRF.sR1> e)
        {
            GetTree().dFdO();
        }
        #endregion constructors/destructors

        #region property accessors
        public doC.coO Client
        {
            get { return client; }
            set { client = value; }
        }
        #endregion property accessors

        #region event handlers
        /// <summary>
        /// An empty or whitespace-only name shows a message and leaves the name unchanged;
        /// SetIsRenaming(false) is still called first.
        /// </summary>
        public override void CommitEdit(string name)
        {
            SetIsRenaming(false);
            if (FHt.jHD.IsEmpty(name.Trim()))
            {
                B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(67970)));
                return;
            }
            // The new name goes to the tree's RFdr together with this node.
            GetTree().RFdr(this, name);
        }

        private bool IsFirstButton(int index)
        {
            return index == 0;
        }

        /// <summary>
        /// A disabled button always gives false; otherwise the tree's wFjP() decides. BFmd skips
        /// drawing when this is false.
        /// </summary>
        public override bool VFmO(int index, bool enabled)
        {
            if (!enabled)
            {
                return false;
            }
            return GetTree().wFjP();
        }
        public override void BFmd(lrbk.FrbA target, int buttonIndex, bool enabled, int hotIndex)
        {
            if (!VFmO(buttonIndex, enabled))
                return;
            // Index 0 is drawn with Gqas at (0,2,13,13); any other index is drawn with Iqax at
            // (0,0,13,13). A button is drawn hot when hotIndex matches its own index.
            if (IsFirstButton(buttonIndex))
            {
                hOX.TOf.Current.Gqas(target, new DrxM.prxs(0, 2, 13, 13), hotIndex == buttonIndex, new irxv.srxh(2, 0), false, false);
            }
            else
            {
                hOX.TOf.Current.Iqax(target, new DrxM.prxs(0, 0, 13, 13), hotIndex == buttonIndex, new irxv.srxh(2, 1), false, false);
            }
        }

        public override void rFmm(int buttonIndex, DrxM.prxs bounds)
        {
            tSp.FSM fsm = RjTZ();
            // A read-only FSM ignores clicks entirely.
            if (fsm.ReadOnly)
                return;
            // If ufR is false for this node's id, jZY(this) runs first, so the command below
            // applies to this node.
            if (!fsm.ufR(GetId()))
                fsm.jZY(this);
            if (IsFirstButton(buttonIndex))
            {
                // Info.Value is set only when echZ() allows it. Index 0 uses NcXA() and every
                // other index uses delete.
                if (GetTree().cPi.NcXA().echZ())
                    GetTree().cPi.NcXA().Info.Value = true;
            }
            else
            {
                if (GetTree().cPi.delete.echZ())
                    GetTree().cPi.delete.Info.Value = true;
            }
        }

        public override string LFmb(int buttonIndex)
        {
            // Returns an empty string when wFjP() is false, matching VFmO.
            if (!GetTree().wFjP())
                return "";
            if (IsFirstButton(buttonIndex))
                return DfF.nf1.i2JE(fraD.xraI.qESJ(67774));
            return DfF.nf1.i2JE(fraD.xraI.qESJ(68112));
        }

        public override t5S.a5n RenderString
        {
            get
            {
                var testResult = base.RenderString;
                // Keeps the base result and overrides only its colour.
                testResult.Color = hOX.TOf.Uqam().PanelUIColor;
                return testResult;
            }
        }
        #endregion event handlers

        #region generic IDisposable implementation
        public override void qFmr()
        {
            tSp.FSM FSMObject = RjTZ();
            FSMObject.Edit();
        }

        /// <summary>
        /// Throws InvalidCastException if the tree is not a tSp.FSM; RjTZ, rFmm and qFmr all depend
        /// on this cast.
        /// </summary>
        protected tSp.FSM RjTZ()
        {
            return (tSp.FSM)GetTree();
        }

        public override void Dispose()
        {
            // ojTw(null) detaches this node's handlers from its current panel and clears
            // DiagramNode.
            base.Dispose();
            ojTw(null);
        }

        #endregion
    }
}
