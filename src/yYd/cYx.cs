using System;
using Quaratia.DocumentModel.Objects;

namespace yYd
{
    /// <summary>
    /// Build C's diagram of one dynamic panel state; it knows the panel it belongs to. Build B
    /// holds the same class as EIy.G9z; the readable twin is PanelStateDiagram.
    /// </summary>
    public class cYx : OYs.oFz
    {
        private DynamicPanel dynamicPanel;
        private pJE.tJh lastPanelDiagram;
        private global::Geometry.Vector2D locationInDiagram;

        public cYx(gzw.qzn owner, Guid id) : base(owner, id)
        {
        }

        /// <summary>The dynamic panel this state belongs to.</summary>
        public DynamicPanel j0gK()
        {
            return dynamicPanel;
        }

        /// <summary>
        /// When the panel is detached, its current diagram is remembered so NCYN still has one to
        /// return; attaching a panel clears it again.
        /// </summary>
        public void SetPanel(DynamicPanel panel)
        {
            if (dynamicPanel != null)
            {
                lastPanelDiagram = (object)dynamicPanel.CurrentPanelDiagram as pJE.tJh;
            }
            dynamicPanel = panel;
            if (dynamicPanel != null)
            {
                lastPanelDiagram = null;
            }
        }

        /// <summary>The state object this diagram belongs to.</summary>
        public global::Quaratia.Diagram.Interface.PanelState State
        {
            get { return (global::Quaratia.Diagram.Interface.PanelState)(object)Vmsi(); }
        }

        /// <summary>True while the panel shows all its states at once.</summary>
        public bool p0gZ()
        {
            return j0gK().InAllStatesMode;
        }

        /// <summary>
        /// In all-states mode each state keeps its own location (set by LFsM); otherwise every
        /// state shares the panel's location.
        /// </summary>
        public global::Geometry.Vector2D LocationInDiagram
        {
            get { return p0gZ() ? locationInDiagram : E0gT(); }
        }

        public void LFsM(global::Geometry.Vector2D location)
        {
            locationInDiagram = location;
        }

        public gxqi.Qxqy BoundingRect
        {
            get { return S0w0(false); }
        }

        protected override pJE.tJh NCYN()
        {
            return lastPanelDiagram;
        }

        public override YJv.oJ2 PCYZ()
        {
            return (object)j0gK() as YJv.oJ2;
        }

        /// <summary>A state is stored in the package of the state object that owns it.</summary>
        public override Guid PackageId
        {
            get { return Vmsi().PackageId; }
        }

        public override string TypeName
        {
            get { return wxDc.FxDB.bJku(18288); }
        }

        public override bool IsSubPackage
        {
            get { return true; }
        }

        /// <summary>
        /// The panel's name (or the default panel name when it has none), a separator and the
        /// state's name; just the state's name when no panel name results.
        /// </summary>
        public override string NCYJ()
        {
            string panelName = PCYZ().Name;
            if (string.IsNullOrEmpty(panelName))
            {
                panelName = hVv.VV2.DT1g(wxDc.FxDB.bJku(303426));
            }
            if (!string.IsNullOrWhiteSpace(panelName))
            {
                return panelName + wxDc.FxDB.bJku(68620) + Name;
            }
            return Name;
        }
    }
}
