using System;
using System.Collections.Generic;
using System.Linq;
using cOam;
using c17M;

namespace mIKp
{
    /// <summary>
    /// Build A's note: field values by field id, the kind of object it belongs to (a widget or a
    /// page) and the id of its owner widget. Build B's twin is AnnotationModel.Annotation.
    /// </summary>
    public class QIK2 : wORE.RORG
    {
        /// <summary>The value read for a field that is unknown or has never been set.</summary>
        public static readonly P17A sIlQ = P17A.g17T(string.Empty);

        /// <summary>The value shown for a field that has nothing to show.</summary>
        public static readonly P17A EIlf = P17A.g17T(string.Empty);

        /// <summary>Note text is shown in the default widget style.</summary>
        public static readonly UO8i.zO8b gIlv = UO8i.zO8b.UOzq;

        private readonly Dictionary<Guid, P17A> fieldValues;

        private string kind;

        private Guid ownerId;

        private Quaratia.Platform.AnnotationFieldFilter staticFields;

        private pIyO.SimpleWeakEvent valueChanged;

        private pIyO.SimpleWeakEvent ownerChanged;

        public QIK2(GOad owner)
            : base(owner, Guid.NewGuid())
        {
            fieldValues = new Dictionary<Guid, P17A>();
        }

        public QIK2(GOad owner, Guid id)
            : base(owner, id)
        {
            fieldValues = new Dictionary<Guid, P17A>();
        }

        public override string TypeName => lLQ0.ELQe.ULf1(297720);

        // As in build B, the note keeps its values in memory only; the save and load hooks add
        // nothing.
        public override void TLCO()
        {
        }

        public override void sLCA()
        {
        }

        public string GetKind() => kind;

        public void vIlO(string value)
        {
            kind = value;
        }

        public Guid OwnerId
        {
            get => ownerId;
            set
            {
                // Assigning the same id again does nothing and raises no event.
                if (ownerId == value)
                    return;
                ownerId = value;
                ownerChanged?.Raise(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// An empty id means the note has no owner, so no reference is built.
        /// </summary>
        public iygO.AygU QIlL()
        {
            if (OwnerId == Guid.Empty)
                return null;
            return new iygO.AygU(FORD(), (List<Guid>)null, (List<Guid>)null, OwnerId);
        }

        public Quaratia.Platform.AnnotationFieldFilter StaticFields
        {
            get => staticFields;
            set => staticFields = value;
        }

        public bool XIlT() => OwnerId != Guid.Empty;

        public bool OIlb() => GetKind() == lLQ0.ELQe.ULf1(51804);

        /// <summary>
        /// The field set is picked by kind: one for widget notes, another for page notes; any other
        /// kind has none.
        /// </summary>
        public RA9f.tA9Q fIl3()
        {
            string text = GetKind();
            if (text == lLQ0.ELQe.ULf1(51804))
                return rFrX().DiagramObjectAnnotationFieldSet.kAsP();
            if (text == lLQ0.ELQe.ULf1(34374))
                return rFrX().PageFragmentAnnotationFieldSet.kAsP();
            return null;
        }

        private aAHd.DAHt FindField(string fieldName) => fIl3()?.hA9p().FirstOrDefault(field => field.Name == fieldName);

        /// <summary>
        /// A field that has never been set counts as empty.
        /// </summary>
        public bool GIKz(Guid fieldId)
        {
            if (fieldValues.ContainsKey(fieldId))
                return LIlx(fieldValues[fieldId]);
            return true;
        }

        /// <summary>
        /// Strings are empty when null or empty, texts when they hold no text; any other value,
        /// null included, is not empty.
        /// </summary>
        public static bool LIlx(object value)
        {
            if (value is string text)
                return EVXj.StringExtensions.IsNullOrEmpty(text);
            if (value is P17A attributed)
                return attributed.IsEmpty();
            return false;
        }

        /// <summary>
        /// True when the field set has a field of that name and a value is stored for it.
        /// </summary>
        public bool ContainsKey(string fieldName)
        {
            aAHd.DAHt field = FindField(fieldName);
            return field != null && fieldValues.ContainsKey(field.PropertyNameId);
        }

        public void IIlE(EventHandler handler)
        {
            if (valueChanged == null)
                valueChanged = new pIyO.SimpleWeakEvent();
            valueChanged.Add(handler, true);
        }

        public void TIlw(EventHandler handler)
        {
            valueChanged?.Remove(handler);
        }

        public void TIld(EventHandler handler)
        {
            if (ownerChanged == null)
                ownerChanged = new pIyO.SimpleWeakEvent();
            ownerChanged.Add(handler, true);
        }

        public void LIlm(EventHandler handler)
        {
            ownerChanged?.Remove(handler);
        }

        /// <summary>
        /// Unknown field names are rejected before anything is stored. Null clears the field. The
        /// change event is raised on every call, even when the stored value did not change.
        /// </summary>
        public void TIlg(string fieldName, P17A value)
        {
            aAHd.DAHt field = FindField(fieldName);
            if (field == null)
                throw new ArgumentOutOfRangeException(nameof(fieldName));
            if (value != null)
                fieldValues[field.PropertyNameId] = value;
            else
                fieldValues.Remove(field.PropertyNameId);
            valueChanged?.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unknown names and unset fields both give the shared empty value, never null.
        /// </summary>
        public P17A AIlN(string fieldName)
        {
            aAHd.DAHt field = FindField(fieldName);
            if (field != null && fieldValues.TryGetValue(field.PropertyNameId, out P17A value) && value != null)
                return value;
            return LIly();
        }

        public string GIlc(string fieldName) => AIlN(fieldName).Text;

        /// <summary>
        /// A field id outside the current field set gives the empty value, even if a value is
        /// stored under that id.
        /// </summary>
        public P17A qIlV(Guid fieldId)
        {
            RA9f.tA9Q fields = fIl3();
            if (fields != null && fields.hA9p().Any(field => field.PropertyNameId == fieldId)
                && fieldValues.TryGetValue(fieldId, out P17A value) && value != null)
                return value;
            return LIly();
        }

        public static P17A LIly() => sIlQ;
    }
}
