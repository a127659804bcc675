using Quaratia.Document;
using Quaratia.DocumentAPI;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace EgS
{
    /// <summary>
    /// Abstract base class to all widget wrapper classes.
    /// Not instantiable directly.
    /// </summary>
    public abstract class ogZ : H17.i1k, IK.Wu
    {
        private List<ogZ> children;
        private readonly By0.dye interaction;
        private eI6b.FI6j DiagramObject { get => this.f1D<eI6b.FI6j>(); }
        private IEnumerable<Uy2.iyJ> annotations;
        internal ogZ(eI6b.FI6j dobj) : base(dobj)
        {
            // Children are built during construction, so the whole subtree is wrapped eagerly when
            // the root wrapper is created.
            LoadChildren();

            // The interaction stays null when the object has none. FNV relies on this null.
            if (dobj.OI5E())
                interaction = new By0.dye(dobj.QL6A());
        }
        internal static ogZ tgu(object dobj, object parent)
        {
            ogZ child = null;
            if (dobj is Button)
            {
                child = new MN8.YN4(dobj as Button);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.Checkbox)
            {
                child = new WN2.jNJ(dobj as Quaratia.DocumentModel.Objects.Checkbox);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.Connector)
            {
                child = new jcr.Tcx(dobj as Quaratia.DocumentModel.Objects.Connector);
            }
            else if (dobj is ComboBox comboBox)
            {
                child = new Jc9.Jcs(comboBox);
            }
            else if (dobj is DynamicPanel)
            {
                child = new Ucb.Xcj(dobj as DynamicPanel);
            }
            else if (dobj is ImageBox)
            {
                child = new Mct.zcw(dobj as ImageBox);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.InlineLink)
            {
                child = new JcJ.Cc8(dobj as Quaratia.DocumentModel.Objects.InlineLink);
            }
            else if (dobj is ImageMapRegion)
            {
                child = new scD.Jc7(dobj as ImageMapRegion);
            }
            else if (dobj is InlineFrame inlineFrame)
            {
                child = new vcR.CcC(inlineFrame);
            }
            else if (dobj is ListBox)
            {
                child = new wVr.IVx(dobj as ListBox);
            }
            else if (dobj is ReferenceDiagramObject)
            {
                child = new KVO.BVU(dobj as ReferenceDiagramObject);
            }
            else if (dobj is MenuObject)
            {
                child = new dVi.KVb(dobj as MenuObject);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.RadioButton)
            {
                child = new AVh.zVm(dobj as Quaratia.DocumentModel.Objects.RadioButton);
            }
            else if (dobj is VectorShape)
            {
                child = new pVa.zVl(dobj as VectorShape);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.Table)
            {
                child = new PV8.jV4(dobj as Quaratia.DocumentModel.Objects.Table);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.TableCell)
            {
                child = new bIc.TableCellWidget(dobj as Quaratia.DocumentModel.Objects.TableCell);
            }
            else if (dobj is TextArea)
            {
                child = new OIq.TextAreaWidget(dobj as TextArea);
            }
            else if (dobj is TextBox)
            {
                child = new bI9.TextBoxWidget(dobj as TextBox);
            }
            else if (dobj is TreeNodeObject)
            {
                child = new WIw.TreeNodeWidget(dobj as TreeNodeObject);
            }
            else if (dobj is Repeater)
            {
                child = new SVn.tVv(dobj as Repeater);
            }
            else if (dobj is Layer)
            {
                child = new scz.vcp(dobj as Layer);
            }
            else if (dobj is Quaratia.DocumentModel.Objects.Screenshot)
            {
                child = new sVK.YVu(dobj as Quaratia.DocumentModel.Objects.Screenshot);
            }
            // Objects of a type not matched above give null, and that null is still added to the
            // children list by LoadChildren.
            if (child != null && parent != null)
            {
                // The parent must implement IK.Wu, or this cast throws.
                child.agK((IK.Wu)parent);
            }
            return child;
        }

        internal void agK(IK.Wu parent)
        {
            SetParent(parent);
        }
        /// <summary>
        /// Tha parent widget encapsulated.
        /// </summary>
        public IK.Wu Pg8()
        {
            return parent;
        }
        private void SetParent(IK.Wu value)
        {
            parent = value;
        }
        private IK.Wu parent;
        /// <summary>
        /// If this widget holds colour and geometry data, return it. Otherwise return null.
        /// </summary>
        public u8.c4 Tgz()
        {
            u8.c4 ret = null;
            IK.Wu w = this;
            // Climbs from this widget through its parents and returns the first one that is a
            // u8.c4, which may be this widget itself. It returns null once the chain runs out.
            while (true)
            {
                if (w == null) return null;
                ret = w as u8.c4;
                if (ret != null) return ret;
                // The cast assumes every parent in the chain is an ogZ; a parent of another IK.Wu
                // type throws here.
                w = ((ogZ)w).Pg8();
            }
        }
        /// <summary>
        /// Widget name, usually label text.
        /// </summary>
        public string Name { get => DiagramObject.Name; }
        /// <summary>
        /// List of the child widgets.
        /// </summary>
        public IEnumerable<ogZ> Widgets { get => children; }
        /// <summary>
        /// List all the widgets recursively, in depth-first order.
        /// </summary>
        public IEnumerable<ogZ> FNr()
        {
            // Each child comes before its own descendants, which gives depth-first pre-order.
            // Union drops repeated references, so a widget that appears twice is listed once.
            return Widgets.SelectMany(widget => new ogZ[] { widget }.Union(widget.FNr()));
        }
        internal ogZ xgl(Guid id)
        {
            return Widgets.FirstOrDefault(child => child.D1P() == id);
        }
        private void LoadChildren()
        {
            children = new List<ogZ>();
            // Objects that are not containers get an empty list, never null, so LNN and Widgets
            // are safe to call on them.
            if (DiagramObject is Quaratia.DocumentModel.Objects.IDiagramObjectContainer container)
            {
                foreach (var o in container.DiagramObjects)
                {
                    children.Add(tgu(o, this));
                }
            }
        }
        /// <summary>
        /// True if there are child widgets.
        /// </summary>
        public bool LNN()
        {
            return children.Count > 0;
        }
        /// <summary>
        /// If the widget holds interaction code, return true.
        /// </summary>
        public bool FNV()
        {
            return fNy() != null;
        }
        /// <summary>
        /// Returns the interaction, if available.
        /// </summary>
        public By0.dye fNy()
        {
            return interaction;
        }
        /// <summary>
        /// The bounding rect of the widget.
        /// </summary>
        public cUB.BUi Rectangle
        {
            get
            {
                var obj = DiagramObject;
                // Connectors report their bounding rectangle rather than Rect.
                if (obj is Quaratia.DocumentModel.Objects.Connector con)
                    return cUB.BUi.KUY(con.BoundingRect);
                if (obj != null)
                    return cUB.BUi.KUY(obj.Rect);
                // A null diagram object gives the fallback rectangle instead of throwing.
                return cUB.BUi.xUe();
            }
        }
        /// <summary>
        /// Returns the absolute page coordinates of the widget.
        /// </summary>
        public global::Quaratia.Geometry.Vector2D Dgk(ogZ root)
        {
            global::Quaratia.Geometry.Vector2D p = global::Quaratia.Geometry.Vector2D.Zero;
            var w = this;
            // Walks up the parent chain, adding each widget's own location, so the result is
            // relative to root. Root must be an ancestor of this widget or null; otherwise the
            // cast of a null parent ends the loop with a null reference. Example: a child at
            // (10,5) inside a panel at (100,40) gives (110,45) when root is the panel's parent.
            while (w != root)
            {
                p += w.Rectangle.Location;
                w = (ogZ)w.Pg8();
            }
            return p;
        }
        /// <summary>
        /// Is the widget marked as invisible?
        /// (Used for annotating).
        /// </summary>
        public bool RNO() { return DiagramObject.CL6H(); }
        /// <summary>
        /// All the notes attached to the widget.
        /// </summary>
        public IEnumerable<Uy2.iyJ> wNM()
        {
            // Notes are wrapped once, on first call, and the same list is returned afterwards.
            // Notes added to the object later are not picked up.
            if (annotations == null)
                annotations = DiagramObject.wIJ2().Select(CreateAnnotation).ToList();
            return annotations;
        }
        /// <summary>
        /// The first note attached to the widget.
        /// </summary>
        public Uy2.iyJ Annotation
        {
            // Unlike wNM, this makes a new wrapper on every read and does not use the cached list.
            get { var f = DiagramObject.wIJ2().FirstOrDefault(); if (f != null) return new Uy2.iyJ(f, this, null); return null; }
        }
        /// <summary>
        /// If the widget is marked as disabled, return true.
        /// </summary>
        public bool DNF() { return DiagramObject.Disabled; }
        /// <summary>
        /// The order of the widget relative to its siblings.
        /// </summary>
        public int kN9()
        {
            // The position comes from the nearest ancestor that holds colour and geometry data; if
            // none exists, Tgz returns null and this call fails with a null reference.
            var q = Tgz().f1D<SIDp.xID2>().VLCa(DiagramObject);
            // A zero-based index becomes one-based: index 0 gives 1, index 2 gives 3. Any negative
            // index, meaning not found, becomes -1.
            return q >= 0 ? q + 1 : -1;
        }
        /// <summary>
        /// Tha alt text of the widget.
        /// </summary>
        public string ToolTip { get => DiagramObject.ToolTip; }
        /// <summary>
        /// Save the widget as an image.
        /// </summary>
        public void dg7(Stream s, RPImageFormat format = RPImageFormat.Png, bool annotations = false)
        {
            RenderImage(x =>
                x.IFNL(s, format.yr6(), false), format, annotations);
        }
        /// <summary>
        /// Save the widget as an image.
        /// </summary>
        public void AgD(string filename, RPImageFormat format = RPImageFormat.Png, bool annotations = false)
        {
            RenderImage(x =>
                VUyP.qUy6.AUy2(x, filename, format.yr6()), format, annotations);
        }
        private void RenderImage(Action<EAkj.xAkT> a, RPImageFormat format, bool annotations)
        {
            var d = DiagramObject;
            // With no diagram object, nothing is written to the stream or the file, and no error
            // is raised.
            if (d != null)
            {
                // The rendered image is disposed after the callback runs, so the callback must
                // finish writing before it returns.
                using (var x = wI0.TextLayoutHelper.GetTextLayout(d, annotations))
                {
                    a(x);
                }
            }
        }
        /// <summary>
        /// The border line colour of the widget.
        /// </summary>
        public u1q.P1M tNj()
        {
            return GetFillColor(GetTextStyle().BorderFill);
        }
        private u1q.P1M GetFillColor(gAlY.qAlB fill)
        {
            qAkw.xAkE cw;
            // For this fill kind only the first entry's colour is used; an empty entry list makes
            // First throw.
            if ((cw = fill as qAkw.xAkE) != null)
                return b1O.G1U.X1A(cw.lAlK().First().Color);
            global::QuaratiaRP.QMc4 solid;
            if ((solid = fill as global::QuaratiaRP.QMc4) != null)
                return b1O.G1U.X1A(solid.Color);
            // Any other fill kind, including null, falls back to a default colour.
            return b1O.G1U.X1A(KABK.fABu.jAt1());
        }
        /// <summary>
        /// The background fill of the widget.
        /// </summary>
        public u1q.P1M FNi()
        {
            return GetFillColor(GetTextStyle().Fill);
        }
        private gAg0.QAge GetTextStyle()
        {
            return DiagramObject.wI8D();
        }
        /// <summary>
        /// Label font name
        /// </summary>
        public string FontName => GetTextStyle().FontName;

        /// <summary>
        /// Label font size
        /// </summary>
        public double FontSize => GetTextStyle().FontSize;

        /// <summary>
        /// Label font family
        /// </summary>
        public string Typeface => GetTextStyle().Typeface.QAoL();

        /// <summary>
        /// Label font weight
        /// </summary>
        public int FontWeight => GetTextStyle().FontWeight;

        /// <summary>
        /// Label font style
        /// </summary>
        public string FontStyle => GetTextStyle().FontStyle.ToString();

        /// <summary>
        /// Label font stretch
        /// </summary>
        public int FontStretch => GetTextStyle().FontStretch;

        /// <summary>
        /// Label font bold?
        /// </summary>
        public bool Bold => GetTextStyle().Typeface.Bold;

        /// <summary>
        /// Label font italic?
        /// </summary>
        public bool Italic => GetTextStyle().Typeface.Italic;

        /// <summary>
        /// Label font underline?
        /// </summary>
        public bool Underline => GetTextStyle().Underline;

        /// <summary>
        /// Foreground of the label text.
        /// </summary>
        public u1q.P1M cNo()
        {
            return GetFillColor(GetTextStyle().ForeGroundFill);
        }

        /// <summary>
        /// Thickness of the border of the widget [pixels]
        /// </summary>
        public double yNf() => GetTextStyle().BorderWidth;

        /// <summary>
        /// Label text alignment (vertical)
        /// </summary>
        public Quaratia.Document.RPStringAlignment VerticalAlignment => tUP.FU6.JU5(GetTextStyle().VerticalAlignment);

        /// <summary>
        /// Label text alignment (horizontal)
        /// </summary>
        public Quaratia.Document.RPStringAlignment HorizontalAlignment => tUP.FU6.JU5(GetTextStyle().HorizontalAlignment);

        /// <summary>
        /// Line endings for connectors
        /// </summary>
        public Qy7.Uyl<RPLineEnding, RPLineEnding> LineEnds
        {
            get
            {
                var lineends = GetTextStyle().LineEnds;
                // The pair keeps the order of the line-end values as given by rMdT and then nMdj.
                return new Qy7.Uyl<RPLineEnding, RPLineEnding>(K1v.w1f.t1n(lineends.Start), K1v.w1f.t1n(lineends.End));
            }
        }

        /// <summary>
        /// Line pattern (dash pattern)
        /// </summary>
        public RPLinePattern LinePattern => Q10.J1e.I1W(GetTextStyle().LinePattern);

        /// <summary>
        /// Is the widget marked as visible?
        /// </summary>
        public bool Placed { get => DiagramObject.Placed; }

        internal bool IsContained { get => DiagramObject.IsContained; }

        /// <summary>
        /// Where the footnote is located
        /// </summary>
        public global::Quaratia.Geometry.Vector2D lNS() { return DiagramObject.FootnoteLocation; }
        /// <summary>
        /// Where the widget is located
        /// </summary>
        public global::Quaratia.Geometry.Vector2D Location { get => DiagramObject.Location; }

        private Uy2.iyJ CreateAnnotation(mIKp.QIK2 a)
        {
            return new Uy2.iyJ(a, this, null);
        }

    }
}
