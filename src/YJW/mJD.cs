using System;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>The name of the default note field (build B's DefaultFieldName, which is left unset there too).</summary>
        public static readonly string dTXf;

        private readonly Dictionary<Guid, Y2a.I2u> fieldValues = new Dictionary<Guid, Y2a.I2u>();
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

        /// <summary>A note on a widget (build B's IsDiagramObjectAnnotation).</summary>
        public bool FTXE()
        {
            return kind == wxDc.FxDB.bJku(52948);
        }

        /// <summary>A note on a page fragment.</summary>
        public bool mTXl()
        {
            return kind == wxDc.FxDB.bJku(35520);
        }

        public bool wTXQ()
        {
            return OwnerId != Guid.Empty;
        }

        /// <summary>The field set is picked by kind; any other kind has none (null).</summary>
        public AxHn.NamespaceManager aTXC()
        {
            if (FTXE())
            {
                return uCEn().DiagramObjectAnnotationFieldSet.jmIH();
            }
            if (mTXl())
            {
                return uCEn().PageFragmentAnnotationFieldSet.jmIH();
            }
            return null;
        }

        public bool IsEmpty => aTXC().mmlH().All(IsFieldEmpty);

        /// <summary>A field that has never been set counts as empty.</summary>
        private bool IsFieldEmpty(Guid fieldId)
        {
            return !fieldValues.TryGetValue(fieldId, out Y2a.I2u value) || value.IsEmpty();
        }

        public bool ETXm(string fieldName)
        {
            return IsFieldEmpty(aTXC().Cml3(fieldName));
        }

        /// <summary>
        /// Passing null clears the field. The change event is raised on every call, even when the
        /// stored value did not change.
        /// </summary>
        public void VTXW(string fieldName, Y2a.I2u value)
        {
            Guid fieldId = aTXC().Cml3(fieldName);
            if (value != null)
            {
                fieldValues[fieldId] = value;
            }
            else
            {
                fieldValues.Remove(fieldId);
            }
            valueChanged?.Raise(this, EventArgs.Empty);
        }

        /// <summary>Unknown names and unset fields both read as the empty value, never null.</summary>
        public Y2a.I2u mTXB(string fieldName)
        {
            AxHn.NamespaceManager fieldSet = aTXC();
            if (fieldSet.omli(fieldName) && fieldValues.TryGetValue(fieldSet.Cml3(fieldName), out Y2a.I2u value))
            {
                return value;
            }
            return RTX4();
        }

        public string TTXJ(string fieldName)
        {
            return mTXB(fieldName).Text;
        }

        /// <summary>A field id outside the current field set reads as empty, even if a value is stored under it.</summary>
        public Y2a.I2u OTXu(Guid fieldId)
        {
            if (aTXC().Mmlg(fieldId) && fieldValues.TryGetValue(fieldId, out Y2a.I2u value))
            {
                return value;
            }
            return RTX4();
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

        // The stored type name is a hidden string whose build C id is not known;
        // the class name stands in until it is found.
        public override string TypeName => nameof(mJD);
    }
}
