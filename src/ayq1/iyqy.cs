using System;
using System.Collections.Generic;
using System.Linq;

namespace ayq1
{
    /// <summary>
    /// Holds copied diagram objects along with their annotation fragment, style properties, the
    /// referenced items they use, the client state at copy time and per-object editor offsets
    /// (readable twin: Quaratia.ClipboardPackage; build C's twin is gYu.LYq).
    /// </summary>
    public class iyqy : wORE.RORG
    {
        private List<uOlo.mOlh> items = new List<uOlo.mOlh>();
        private List<Guid> selectedIds = new List<Guid>();
        private readonly Dictionary<Guid, global::Quaratia.Geometry.Vector2D> objectIdToEditorOffset = new Dictionary<Guid, global::Quaratia.Geometry.Vector2D>();
        private Guid clipboardId;
        private int stateIndex;
        private q1wx.C1Ez clientState;

        /// <summary>
        /// Builds a fresh clipboard with a new id, an empty annotation fragment, its own diagram
        /// and that diagram's adaptive views.
        /// </summary>
        public iyqy(cOam.GOad owner, q1wx.C1Ez clientState) : base(owner)
        {
            clipboardId = Guid.NewGuid();
            AnnTreeFrag = new KIK0.AnnotationCollection(Array.Empty<mIKp.QIK2>());
            Diagram = new SIDp.xID2(owner);
            AdaptiveViews = lyUF.QyUL.AdaptiveViews(Diagram).ToList();
            this.clientState = clientState;
        }

        /// <summary>
        /// Diagram, AdaptiveViews and the client state stay null, so members that read them fail
        /// until they are set.
        /// </summary>
        public iyqy(cOam.GOad owner, Guid id) : base(owner, id)
        {
        }

        // The factory (UyyK.Pyyu) creates this class for the same stored name.
        public override string TypeName { get { return lLQ0.ELQe.ULf1(307104); } }

        // The stored field names of this class are hidden strings that no file of the tree names,
        // so saving and loading its fields is left out: nothing is written or read here.
        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        public SIDp.xID2 Diagram { get; private set; }

        public List<COnD.eOn7> AdaptiveViews { get; private set; }

        public vyxV.tyxc DiagramObjects { get { return Diagram.DiagramObjects; } }

        public KIK0.AnnotationCollection AnnTreeFrag { get; set; }

        public IEnumerable<tA1v.lA1f> StyleProps { get; set; }

        public Guid CopiedSinglePanelId { get; set; }

        public Dictionary<Guid, global::Quaratia.Geometry.Vector2D> ObjectIdToEditorOffset { get { return objectIdToEditorOffset; } }

        /// <summary>
        /// Takes a snapshot into a new list; a null value throws.
        /// </summary>
        public void nyqH(List<uOlo.mOlh> value)
        {
            items = value.ToList();
        }

        public IEnumerable<uOlo.mOlh> Iyq9()
        {
            return items;
        }

        /// <summary>
        /// The id made when the clipboard was created, so pasting the same clipboard twice can be
        /// told apart from pasting a new copy.
        /// </summary>
        public Guid xyqL()
        {
            return clipboardId;
        }

        public int uyqo()
        {
            return stateIndex;
        }

        public void nyqQ(int value)
        {
            stateIndex = value;
        }

        /// <summary>
        /// The members below read or write the client state and need it to be non-null: the
        /// project id, the active diagram, the adaptive view and the open panel at copy time.
        /// </summary>
        public Guid fyq0()
        {
            return clientState.D1wr;
        }

        public void PyqW(Guid value)
        {
            clientState.D1wr = value;
        }

        public Guid Myqv()
        {
            return clientState.S1wN;
        }

        public Guid uyqZ()
        {
            return clientState.p1wc;
        }

        /// <summary>
        /// Looks the copied view id up among this clipboard's own adaptive views.
        /// </summary>
        public COnD.eOn7 syqu()
        {
            return cOvH.nOv9.aOvi(AdaptiveViews, clientState.p1wc, true);
        }

        /// <summary>
        /// Guid.Empty means no panel was open.
        /// </summary>
        public bool xyqk()
        {
            return clientState.a1wI != Guid.Empty;
        }

        public List<Guid> ByqD()
        {
            return selectedIds;
        }

        public void TyqC(List<Guid> value)
        {
            selectedIds = value;
        }

        public void AyqO(IEnumerable<eI6b.FI6j> diagramObjects)
        {
            Diagram.DiagramObjects.ayxy(diagramObjects);
        }
    }
}
