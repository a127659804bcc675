using System;
using System.Collections.Generic;
using System.Linq;

namespace gYu
{
    /// <summary>
    /// Holds copied diagram objects along with their annotation fragment, style properties, the
    /// masters they use and per-object editor offsets (readable twin: Quaratia.ClipboardPackage).
    /// </summary>
    public class LYq : pxsC.gxsT
    {
        private List<vzf.wzO> masters = new List<vzf.wzO>();
        private List<Guid> selectedIds = new List<Guid>();
        private Dictionary<Guid, global::Geometry.Vector2D> objectIdToEditorOffset = new Dictionary<Guid, global::Geometry.Vector2D>();
        private int stateIndex;
        private List<Jm8.Pma> adaptiveViews;

        private Guid packageId;

        /// <summary>
        /// Creates a fresh package id, an empty annotation fragment, a diagram of its own and a
        /// style cache.
        /// </summary>
        public LYq(gzw.qzn owner, fcl.Dcr clientState) : base(owner)
        {
            packageId = Guid.NewGuid();
            AnnTreeFrag = new NJe.DJK(Array.Empty<YJW.mJD>());
            Diagram = new pJE.tJh(owner);
            adaptiveViews = RFO.SF0.AdaptiveViews(Diagram).ToList();
            StyleCache = new Oxxk.dxxN(true);
            ClientState = clientState;
        }

        // The twins name this by a hidden string (ClipboardPackage) or by the class name
        // (MobileWires); the class name is used here.
        public override string TypeName { get { return typeof(LYq).Name; } }

        public pJE.tJh Diagram { get; private set; }
        public nF8.qFa DiagramObjects { get { return Diagram.DiagramObjects; } }
        public NJe.DJK AnnTreeFrag { get; set; }
        public Oxxk.dxxN StyleCache { get; private set; }
        public IEnumerable<dxd7.PropertyValue> StyleProps { get; set; }
        public Guid CopiedSinglePanelId { get; set; }
        public fcl.Dcr ClientState { get; set; }
        public Dictionary<Guid, global::Geometry.Vector2D> ObjectIdToEditorOffset { get { return objectIdToEditorOffset; } set { objectIdToEditorOffset = value; } }

        /// <summary>
        /// Takes a snapshot into a new list; a null value throws.
        /// </summary>
        public void S0Pm(IEnumerable<vzf.wzO> value)
        {
            masters = value.ToList();
        }

        public IEnumerable<vzf.wzO> p0Ps()
        {
            return masters;
        }

        /// <summary>
        /// The id made when the package was created, so pasting the same package twice can be told
        /// apart from pasting a new copy.
        /// </summary>
        public Guid U0PT()
        {
            return packageId;
        }

        public int q0P3()
        {
            return stateIndex;
        }

        public void T0P1(int value)
        {
            stateIndex = value;
        }

        /// <summary>
        /// The Guid members below read or write ClientState and need it to be non-null. The
        /// package id of the copied page is kept in its First (the selected package id, set by
        /// q0Pl, read by J0PI); L0PC reads the adaptive view id (Fourth). Build A's paste twin
        /// (Mc1u_RP10) compares the client's fourth id with uyqZ and its first with fyq0 the same way.
        /// </summary>
        public Guid L0PC()
        {
            return ClientState.Fourth;
        }

        public void q0Pl(Guid value)
        {
            ClientState.First = value;
        }

        public Guid X0PQ()
        {
            return ClientState.Second;
        }

        public Guid J0PI()
        {
            return ClientState.First;
        }

        /// <summary>
        /// Guid.Empty in Extra means no panel was being edited.
        /// </summary>
        public bool B0Pd()
        {
            return ClientState.Extra != Guid.Empty;
        }

        /// <summary>
        /// The copied view (ClientState.Fourth) looked up among the package diagram's own views.
        /// </summary>
        public Jm8.Pma B0PD()
        {
            return WwO.Gw0.Find(adaptiveViews, ClientState.Fourth, true);
        }

        public IEnumerable<Guid> Y0PH()
        {
            return selectedIds;
        }

        /// <summary>
        /// Stores the given list itself, not a copy.
        /// </summary>
        public void B0PF(List<Guid> value)
        {
            selectedIds = value;
        }

        public void N0Pw(YJv.oJ2 diagramObject)
        {
            Diagram.DiagramObjects.Add(diagramObject);
        }

        public void P0Pt(IEnumerable<YJv.oJ2> diagramObjects)
        {
            Diagram.DiagramObjects.f0WM(diagramObjects);
        }

        public void T0Ph(YJv.oJ2 diagramObject)
        {
            Diagram.DiagramObjects.Remove(diagramObject);
        }

        /// <summary>
        /// Renders at the given scale; includeBackground is not passed to the diagram.
        /// </summary>
        public ox7b.IImage I0PM(bool includeBackground, double scale)
        {
            return Diagram.z0w4(scale);
        }
    }
}
