/*
 * Holds one annotation's field values, keyed by field id, along with a kind string and the id of
 * the object the annotation belongs to. The kind chooses which field set from pFVH() applies.
 * Every read or write by name, and every read by id, goes through that set, and any kind other
 * than the two recognized ones leaves GetFieldSet returning null. Writes and owner changes notify
 * listeners registered through the Add...Handler methods, and fields with nothing stored read back
 * as EmptyValue.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using EventHelpers;
using FHt;
using fraD;
using frrZ;
using hUM;
using J9E;
using MryA;
using DocumentDataNames;
using P5x;
using SzW;
using OldDocumentDatas;
using VrNO;

namespace AnnotationModel
{
    public class Annotation : pryg
    {
        /// <summary>
        /// Returned by GetEmptyValue, and so by GetValue and GetValueById whenever a field has
        /// nothing stored.
        /// </summary>
        public static readonly t5b EmptyValue;

        public static readonly t5b BlankValue;

        public static readonly JrrB DefaultStyle;

        public static readonly string DefaultFieldName;

        /// <summary>
        /// Only non-null values are stored, because SetValue with null removes the entry. A missing
        /// key therefore means the field is empty to IsFieldEmpty.
        /// </summary>
        private readonly Dictionary<Guid, t5b> fieldValues;

        /// <summary>
        /// Compared against the two kind constants in GetFieldSet. Changing it switches the field
        /// set without clearing fieldValues and without raising any event.
        /// </summary>
        private string kind;

        private Guid ownerId;

        private AnnotationFieldFilter staticFields;

        /// <summary>
        /// Both events are created lazily on the first Add...Handler call, so they stay null until
        /// someone subscribes.
        /// </summary>
        private WeakEvent valueChanged;

        private WeakEvent ownerChanged;

        public Annotation(rz2 owner)
            : base(owner)
        {
            fieldValues = new Dictionary<Guid, t5b>();
        }

        public Annotation(rz2 owner, Guid id)
            : base(owner, id)
        {
            fieldValues = new Dictionary<Guid, t5b>();
        }

        public override string TypeName => xraI.qESJ(289638);

        public string GetKind()
        {
            return kind;
        }

        public void SetKind(string value)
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
                // Assigning the current id is a no-op, so ownerChanged fires only on a real
                // change.
                if (!(ownerId != value))
                {
                    return;
                }

                ownerId = value;
                WeakEvent ffw = ownerChanged;
                if (ffw != null)
                {
                    ffw.Raise(this, EventArgs.Empty);
                }
            }
        }

        public k9T GetOwnerReference()
        {
            // An annotation without an owner yields null rather than a reference built from
            // Guid.Empty.
            if (OwnerId == Guid.Empty)
            {
                return null;
            }

            return new k9T(TngZ(), (List<Guid>)null, (List<Guid>)null, OwnerId);
        }

        public AnnotationFieldFilter StaticFields
        {
            get
            {
                return staticFields;
            }
            set
            {
                staticFields = value;
            }
        }

        /// <summary>
        /// Tests each id taken from the current field set with IsFieldEmpty, so ids that were never
        /// stored count as empty.
        /// </summary>
        public bool IsEmpty => jHD.All<Guid>(GetFieldSet().Pnsr(), IsFieldEmpty);

        public bool IsDiagramObjectAnnotation()
        {
            return GetKind() == xraI.qESJ(52584);
        }

        public bool HasOwner()
        {
            return OwnerId != Guid.Empty;
        }

        public bool IsPageFragmentAnnotation()
        {
            return GetKind() == xraI.qESJ(35156);
        }

        public DocumentDataList GetFieldSet()
        {
            string text = GetKind();
            // The same two constants back IsDiagramObjectAnnotation and IsPageFragmentAnnotation.
            // Any other kind, including null, gets no field set.
            if (text == xraI.qESJ(52584))
            {
                return pFVH().DiagramObjectAnnotationFieldSet.Dn6r();
            }

            if (text == xraI.qESJ(35156))
            {
                return pFVH().PageFragmentAnnotationFieldSet.Dn6r();
            }

            return null;
        }

        public bool IsFieldEmpty(Guid fieldId)
        {
            if (fieldValues.ContainsKey(fieldId))
            {
                return IsValueEmpty(fieldValues[fieldId]);
            }

            // A field that was never set, or was cleared by passing null to SetValue, is empty.
            return true;
        }

        /// <summary>
        /// Strings are judged by aUs.D2qK and t5b values by their own IsEmpty. Every other value is
        /// reported as not empty, and that includes null, since null matches neither type test.
        /// </summary>
        public static bool IsValueEmpty(object value)
        {
            if (value is string)
            {
                string text = (string)value;
                if (!aUs.D2qK(text))
                {
                    return false;
                }

                return true;
            }

            t5b t5b = value as t5b;
            if (t5b != null)
            {
                return t5b.IsEmpty();
            }

            return false;
        }

        public bool IsNamedFieldEmpty(string fieldName)
        {
            // Resolves the name to its PropertyNameId through the field set, the same key SetValue
            // stores under.
            return IsFieldEmpty(GetFieldSet().Dn6W(fieldName).PropertyNameId);
        }

        public void AddValueChangedHandler(EventHandler handler)
        {
            if (valueChanged == null)
            {
                valueChanged = new WeakEvent();
            }

            valueChanged.Add(handler, true);
        }

        public void RemoveValueChangedHandler(EventHandler handler)
        {
            WeakEvent ffw = valueChanged;
            if (ffw != null)
            {
                // Removing a handler before any was added does nothing, because the event was
                // never created.
                ffw.Remove(handler);
            }
        }

        public void AddOwnerChangedHandler(EventHandler handler)
        {
            if (ownerChanged == null)
            {
                ownerChanged = new WeakEvent();
            }

            ownerChanged.Add(handler, true);
        }

        public void RemoveOwnerChangedHandler(EventHandler handler)
        {
            WeakEvent ffw = ownerChanged;
            if (ffw != null)
            {
                ffw.Remove(handler);
            }
        }

        public void SetValue(string fieldName, t5b value)
        {
            // Names outside the kind's field set are rejected with irN7 instead of being stored.
            if (!GetFieldSet().yn6T(fieldName))
            {
                throw new irN7(xraI.qESJ(289674));
            }

            PropertyNameData field = GetFieldSet().Dn6W(fieldName);
            // A null value clears the field instead of storing null, which keeps every stored
            // value non-null.
            if (value != null)
            {
                fieldValues[field.PropertyNameId] = value;
            }
            else if (fieldValues.ContainsKey(field.PropertyNameId))
            {
                fieldValues.Remove(field.PropertyNameId);
            }

            // Raised after every accepted call, even when the value is unchanged or a null clears
            // a field that was already missing.
            WeakEvent ffw = valueChanged;
            if (ffw != null)
            {
                ffw.Raise(this, EventArgs.Empty);
            }
        }

        public t5b GetValue(string fieldName)
        {
            if (fieldValues == null)
            {
                return GetEmptyValue();
            }

            if (GetFieldSet().yn6T(fieldName))
            {
                // Looks the value up under the id that cn6w gives for the name. A known name with
                // nothing stored falls through to the empty value, as does an unknown name.
                t5b t5b = jHD.G21f<Guid, t5b>(fieldValues, GetFieldSet().cn6w(fieldName), null);
                if (t5b != null)
                {
                    return t5b;
                }
            }

            return GetEmptyValue();
        }

        public string GetText(string fieldName)
        {
            return GetValue(fieldName).Text;
        }

        public t5b GetValueById(Guid fieldId)
        {
            if (fieldValues == null)
            {
                return GetEmptyValue();
            }

            // An id the current field set does not contain reads as empty even if a value is
            // stored under it, as can happen after the kind changes.
            if (GetFieldSet().xn6Z(fieldId))
            {
                t5b t5b = jHD.G21f<Guid, t5b>(fieldValues, fieldId, null);
                if (t5b != null)
                {
                    return t5b;
                }
            }

            return GetEmptyValue();
        }

        public static t5b GetEmptyValue()
        {
            return EmptyValue;
        }
    }
}
