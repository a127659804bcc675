/*
 * Stores the rich-text field values of a note attached to a page or to a widget, keyed by
 * property-name id, and uses the Type string to decide which field set applies. Field names are
 * turned into ids through FieldMapping, which picks either the object-note or the page-fragment
 * mapping from the annotation definitions. Values live in alternateText, and a field with no entry
 * reads back as the shared EmptyText. Setting a field or changing the owner id raises a weak event
 * so listeners can refresh. The static constructor builds the default text attributes and the
 * empty texts once, before any instance exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Serialization;
using Quaratia.Pen;
using Quaratia.Platform;
using Quaratia.Platform.Annotations;
using Quaratia.Platform.Controls;

namespace Quaratia.Addons
{
    /// <summary>
    /// An annotation of a page or of a widget on it
    /// </summary>
    public partial class DocumentAnnotation : PlatformObject
    {
        /// <summary>
        /// Field values by property-name id; a field that was never set, or was cleared with null,
        /// has no entry, and every reader treats that absence as empty.
        /// </summary>
        private readonly Dictionary<Guid, IDocumentMarkupString> alternateText;

        /// <summary>
        /// Shared empty text returned for unknown or unset fields, so getters hand back a value
        /// instead of null.
        /// </summary>
        public static readonly IDocumentMarkupString EmptyText;
        public static readonly IDocumentMarkupString EmptyScreenReaderText;
        public static readonly TextAttributes DefaultTextAttributes;
        public static readonly string DefaultFontName;
        private string type;
        private Guid ownerId;
        private AnnotationFieldFilter staticFields;

        /// <summary>
        /// Created only when the first handler is added, so it stays null until then; the invokers
        /// use ?. for that reason.
        /// </summary>
        private global::pIyO.SimpleWeakEvent propertyChanged;
        private global::pIyO.SimpleWeakEvent ownerIdChanged;

        public static IDocumentMarkupString DefaultValue => EmptyText;

        static DocumentAnnotation()
        {
            // Read first because both attribute sets below assign it to FontName.
            DefaultFontName = FontSettings.Current.DefaultFontName;

            var values = new TextAttributes("Calibri", false)
            {
                FontSize = 9.75, HorizontalAlignment = AxStringAlignment.Near, ListInfo = AxTextListInfo.Empty,
                Capabilities = Capabilities.FontFamily | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline | Capabilities.FontFill,
                FontName = DefaultFontName
            };

            DefaultTextAttributes = values;

            // Must come after DefaultTextAttributes is assigned, since the empty text is built
            // from it.
            EmptyText = IDocumentMarkupString.FromString("", DefaultTextAttributes);

            values = new TextAttributes("Calibri", false)
            {
                FontSize = 9, HorizontalAlignment = AxStringAlignment.Near, ListInfo = AxTextListInfo.Empty,
                FontName = DefaultFontName, ForeGroundFill = new FSolidFill(Skin.Default.TextBoxTextColor)
            };

            EmptyScreenReaderText = IDocumentMarkupString.FromString("",
                values);
        }

        public DocumentAnnotation(Page page) : base(page)
        {
            alternateText = new Dictionary<Guid, IDocumentMarkupString>();
        }

        public DocumentAnnotation(Page page, Guid id): base(page, id)
        {
            alternateText = new Dictionary<Guid, IDocumentMarkupString>();
        }

        public override string TypeName => "Page Note";

        public string Type
        {
            get => type;
            set => type = value;
        }

        public Guid OwnerId
        {
            get => ownerId;
            set
            {
                // An equal value returns early, so OwnerIdChanged fires only on a real change.
                if (ownerId == value)
                    return;

                ownerId = value;
                ownerIdChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public WidgetReference OwnerReference
        {
            get
            {
                // Guid.Empty marks an annotation with no owning widget, which gives null here
                // instead of a reference.
                if (OwnerId == Guid.Empty)
                    return null;

                return new WidgetReference(Page, null, null, OwnerId);
            }
        }

        public bool IsDefaultTerm => Type == Constants.AnnotationTypeId_Note;

        public bool IsWidgetNote => OwnerId != Guid.Empty;

        public bool IsPageNote => Type == Constants.AnnotationTypeId_PageNote;

        public AnnotationFieldFilter StaticFields
        {
            get => staticFields;
            set => staticFields = value;
        }

        /// <summary>
        /// True when every property-name id of the current mapping has no stored value or an empty
        /// one, so a fresh annotation counts as empty.
        /// </summary>
        public bool IsEmpty => FieldMapping.PropertyNameIds.All(HasFieldValueEmpty);

        public AnnotationFieldMap FieldMapping
        {
            get
            {
                // Only the two known type ids have a mapping; any other Type makes this property
                // null.
                var typeId = Type;
                if (typeId == Constants.AnnotationTypeId_Note)
                    return GetAnnotationDefinitions().DiagramObjectAnnotationFieldSet.Mapping;

                if (typeId == Constants.AnnotationTypeId_PageNote)
                    return GetAnnotationDefinitions().PageFragmentAnnotationFieldSet.Mapping;

                return null;
            }
        }

        public bool HasFieldValueEmpty(Guid propertyNameId)
        {
            // The || short-circuits, so the indexer runs only for keys that exist.
            return (!alternateText.ContainsKey(propertyNameId)) || IsFieldValueEmpty(alternateText[propertyNameId]);
        }

        public static bool IsFieldValueEmpty(object o)
        {
            // A string is empty when null or ""; a markup string is empty when IsEmpty says so;
            // any other object, and null itself, gives false.
            var str = o as string;
            if (str != null)
                return str.IsStringNullOrEmpty();

            var text = o as IDocumentMarkupString;
            return text != null && text.IsEmpty();
        }

        public bool HasFieldValueEmpty(string name)
        {
            return HasFieldValueEmpty(FieldMapping.GetField(name).PropertyNameId);
        }
        
        public event EventHandler PropertyChanged
        {
            add
            {
                // The weak event is created on the first subscription, and each handler is added
                // with the flag true.
                if (propertyChanged == null)
                    propertyChanged = new global::pIyO.SimpleWeakEvent();

                propertyChanged.Add(value, true);
            }
            remove => propertyChanged?.Remove(value);
        }

        public event EventHandler OwnerIdChanged
        {
            add
            {
                if (ownerIdChanged == null)
                    ownerIdChanged = new global::pIyO.SimpleWeakEvent();

                ownerIdChanged.Add(value, true);
            }
            remove => ownerIdChanged?.Remove(value);
        }

        public void SetFieldValue(string name, IDocumentMarkupString text)
        {
            // Unknown names throw here, whereas GetFieldValue answers them with DefaultValue.
            if (!FieldMapping.ContainsField(name))
                throw new AnnotationException("Annotation definition doesn't contain a field with that name");

            var propertyNameId = FieldMapping.GetField(name).PropertyNameId;

            // Null removes the entry, so the field reads back as DefaultValue and counts as empty;
            // PropertyChanged fires in every case, even when nothing was stored before.
            if (text != null)
            {
                alternateText[propertyNameId] = text;
            }
            else if (alternateText.ContainsKey(propertyNameId))
            {
                alternateText.Remove(propertyNameId);
            }

            propertyChanged?.Invoke(this, EventArgs.Empty);
        }

        public IDocumentMarkupString GetFieldValue(string name)
        {
            // A name outside the current mapping gives DefaultValue, even if an entry exists for
            // some id.
            if (!FieldMapping.ContainsField(name))
                return DefaultValue;

            var propertyNameId = FieldMapping.GetPropertyNameId(name);
            return (!alternateText.ContainsKey(propertyNameId)) ? DefaultValue : alternateText[propertyNameId];
        }

        public IDocumentMarkupString GetFieldValue(Guid propertyNameId)
        {
            // Same lookup as the name overload, but checks the id against the mapping directly.
            if (!FieldMapping.ContainsPropertyNameId(propertyNameId))
                return DefaultValue;

            return (!alternateText.ContainsKey(propertyNameId)) ? DefaultValue: alternateText[propertyNameId];
        }

        public string GetFieldValueAsString(string name)
        {
            // Unset or unknown fields give the Text of DefaultValue.
            return GetFieldValue(name).Text;
        }
    }
}
