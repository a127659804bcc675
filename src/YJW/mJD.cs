using System;

namespace YJW
{
    /// <summary>
    /// Build C's note (annotation) on a page or a widget: its kind, the id of the widget it belongs
    /// to, and its field values. Build B holds the same class as AnnotationModel.Annotation.
    /// </summary>
    public class mJD : pxsC.gxsT
    {
        /// <summary>The empty field value; unset fields read as this.</summary>
        public static readonly Y2a.I2u VTXV = Y2a.I2u.gv4y("");

        /// <summary>The blank text a note field editor starts from.</summary>
        public static readonly Y2a.I2u OTXF = Y2a.I2u.gv4y("");

        /// <summary>The text style of a note field editor (build B's DefaultStyle, which is left unset there too).</summary>
        public static readonly PxxW.gxxD lTX2;

        private string kind;
        private Guid ownerId;
        private Quaratia.Platform.AnnotationFieldFilter staticFields;
        private global::Events.WeakEvent<EventArgs> valueChanged;
        private global::Events.WeakEvent<EventArgs> ownerChanged;

        public mJD(gzw.qzn owner)
            : base(owner)
        {
        }

        public mJD(gzw.qzn owner, Guid id)
            : base(owner, id)
        {
        }

        // The id is build B's (289638) moved by the distance the two builds' ids have in this
        // range (+350, as for the path flags B 289230 and C 289580).
        public override string TypeName => wxDc.FxDB.bJku(289988);

        public static Y2a.I2u RTX4()
        {
            return VTXV;
        }

        public void ATXx(string value)
        {
            kind = value;
        }

        public Guid OwnerId
        {
            get
            {
                return ownerId;
            }
            set
            {
                // Assigning the same id again does nothing and raises no event.
                if (ownerId == value)
                {
                    return;
                }
                ownerId = value;
                ownerChanged?.Raise(this, EventArgs.Empty);
            }
        }

        public bool FTXE()
        {
            return OwnerId != Guid.Empty;
        }

        public Quaratia.Platform.AnnotationFieldFilter StaticFields
        {
            get { return staticFields; }
            set { staticFields = value; }
        }

        /// <summary>The handler lists are created lazily, so notes nobody listens to allocate none.</summary>
        public void CTXD(EventHandler handler)
        {
            valueChanged ??= new global::Events.WeakEvent<EventArgs>();
            valueChanged.Add(handler, true);
        }

        public void LTX7(EventHandler handler)
        {
            valueChanged?.Remove(handler);
        }

        public void fTX8(EventHandler handler)
        {
            ownerChanged ??= new global::Events.WeakEvent<EventArgs>();
            ownerChanged.Add(handler, true);
        }

        public void yTXd(EventHandler handler)
        {
            ownerChanged?.Remove(handler);
        }
    }
}
