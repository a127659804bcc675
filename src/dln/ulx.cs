using System;
using System.Collections.Generic;
using System.Linq;

namespace dln
{
    /// <summary>
    /// An adaptive view of a page: a named screen size that may be based on another view of its
    /// set (build A: COnD.eOn7). The default view has the empty id.
    /// </summary>
    public class ulx : MryA.pryg
    {
        /// <summary>The id of the default view.</summary>
        public static readonly Guid JYNA = Guid.Empty;

        /// <summary>The name shown for a default view that has none.</summary>
        public static readonly string DYN6;

        /// <summary>
        /// The shared automatic view, offered where no view is chosen; it has no document and no
        /// set, so it has no base (build A: fOen).
        /// </summary>
        public static readonly ulx None;

        private Guid id;
        private string name;
        private Guid baseViewId;
        private xrnm.wrnp size;

        static ulx()
        {
            Lraj.eraw.uYtZJ6();
            DYN6 = DfF.nf1.i2JE("nameScreen");
            None = new ulx((SzW.rz2)null, (olb.ElV)null);
            None.Id = new Guid("ccb723b7-cb86-43f3-847a-bce15b005e10");
            None.Name = DfF.nf1.i2JE("auto");
        }

        /// <summary>A new view of the set with a fresh id, based on the default view.</summary>
        public ulx(SzW.rz2 document, olb.ElV parentSet) : base(document)
        {
            Lraj.eraw.uYtZJ6();
            ParentAdaptiveViewSet = parentSet;
            Id = Guid.NewGuid();
            BaseViewId = JYNA;
        }

        /// <summary>A stored view; the caller sets its set and its base.</summary>
        public ulx(SzW.rz2 document, Guid viewId) : base(document, viewId)
        {
            Lraj.eraw.uYtZJ6();
        }

        /// <summary>A default view outside any set, for use where no set is active.</summary>
        public static ulx CreateBaseline()
        {
            ulx view = new ulx((SzW.rz2)null, (olb.ElV)null);
            view.Id = JYNA;
            return view;
        }

        /// <summary>Raised when the size changes, through Width and Height too.</summary>
        public event EventHandler Changed;

        public olb.ElV ParentAdaptiveViewSet { get; set; }

        public Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        public bool Default
        {
            get { return Id == JYNA; }
            set { Id = JYNA; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Guid BaseViewId
        {
            get { return baseViewId; }
            set { baseViewId = value; }
        }

        public xrnm.wrnp Size
        {
            get { return size; }
            set
            {
                size = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public double Width
        {
            get { return Size.Width; }
            set { Size = new xrnm.wrnp(value, Size.Height); }
        }

        public double Height
        {
            get { return Size.Height; }
            set { Size = new xrnm.wrnp(Size.Width, value); }
        }

        /// <summary>The name, or the default screen name when it is empty.</summary>
        public string JYb8() => string.IsNullOrEmpty(Name) ? DYN6 : Name;

        /// <summary>The view this one is based on among the set's views, or null.</summary>
        public ulx gYNn()
        {
            return ParentAdaptiveViewSet?.AdaptiveViews.FirstOrDefault(view => view.Id == BaseViewId);
        }

        /// <summary>The views this one is based on, nearest first.</summary>
        public IEnumerable<ulx> uYNe()
        {
            for (ulx view = gYNn(); view != null; view = view.gYNn())
            {
                yield return view;
            }
        }

        /// <summary>True when the view is based directly on this one.</summary>
        public bool LYbL(ulx view) => view.BaseViewId == Id;

        /// <summary>
        /// True when this view or one it is based on has the view of that id as its base; false
        /// once a base is not found among the set's views.
        /// </summary>
        public bool YYbh(Guid viewId)
        {
            if (BaseViewId == viewId)
            {
                return true;
            }
            ulx view = gYNn();
            return view != null && view.YYbh(viewId);
        }

        public override string TypeName => fraD.xraI.qESJ(299552);

        /// <summary>Sorts by width, then height, then name.</summary>
        public override int CompareTo(object other)
        {
            ulx view = (ulx)other;
            if (Width != view.Width)
            {
                return Width.CompareTo(view.Width);
            }
            if (Height != view.Height)
            {
                return Height.CompareTo(view.Height);
            }
            return string.Compare(Name, view.Name, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// The same size, name, id, base and set; both views need a set when the rest match.
        /// </summary>
        public bool QYbZ(ulx other)
        {
            if (CompareTo(other) == 0 && Name == other.Name && Id == other.Id && BaseViewId == other.BaseViewId)
            {
                return ParentAdaptiveViewSet.Id == other.ParentAdaptiveViewSet.Id;
            }
            return false;
        }
    }
}
