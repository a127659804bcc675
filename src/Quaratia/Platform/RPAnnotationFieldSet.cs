/*
 * Keeps a set of annotation field values as localized strings, keyed by each field's property-name
 * GUID. Category picks the project-level metadata collection through which field names and ids are
 * checked and resolved. Writes go through SetFieldValue, which raises a weak PropertyChanged
 * event, and changing OwnerId raises OwnerIdChanged. Reads fall back to the shared Empty value
 * when a field is unknown or unset. Category must hold one of the two recognized values before
 * name-based calls, because any other value leaves the metadata collection null.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.Controls;

namespace Quaratia.Platform
{
	public class RPAnnotationFieldSet : RPObject
	{
		/// <summary>
		/// Holds only non-null values, because SetFieldValue removes the key instead of storing
		/// null. A missing key therefore means the field is empty and reads back as DefaultValue.
		/// </summary>
		private readonly Dictionary<System.Guid, RPLocalizedString> _fields;
		/// <summary>
		/// Shared empty value that every getter returns for unknown or unset fields. It is built on
		/// TextMetadata with 9.75-point text.
		/// </summary>
		public static readonly RPLocalizedString Empty;
		/// <summary>
		/// Empty text with separate metadata: 9-point font, no capabilities set, and a foreground
		/// fill taken from the active template's text box color when the type first initializes.
		/// </summary>
		public static readonly RPLocalizedString EmptyDisplay;
		public static readonly RPTextPropertyMetadata TextMetadata;
		public static readonly string DefaultFontName;
		private string _category;
		private System.Guid _ownerId;
		private AnnotationFieldFilter _staticFields;
		private global::pIyO.SimpleWeakEvent _propertyChanged;
		private global::pIyO.SimpleWeakEvent _ownerIdChanged;

		public static RPLocalizedString DefaultValue
		{
			get
			{
				return Empty;
			}
		}

		/// <summary>
		/// The order here matters: DefaultFontName must be read before either metadata object
		/// copies it, and TextMetadata must be assigned before Empty is created from it.
		/// </summary>
		static RPAnnotationFieldSet()
		{
			ResourceStrings.EnsureStaticInittedByThread();
			DefaultFontName = Platform.GetInstance().DefaultFontName;

			RPTextPropertyMetadata textPropertyMetadata2 = new RPTextPropertyMetadata(StringRes.Annotation_BaseMetadata_Text, false);
			textPropertyMetadata2.FontSize = 9.75;
			textPropertyMetadata2.HorizontalAlignment = AxStringAlignment.Near;
			textPropertyMetadata2.ListInfo = TextAlignmentListInfo.Instance;
			textPropertyMetadata2.Capabilities = Capabilities.FontFamily | Capabilities.Bold | Capabilities.Italic | Capabilities.Underline | Capabilities.FontFill;
			textPropertyMetadata2.FontName = DefaultFontName;
			TextMetadata = textPropertyMetadata2;

			Empty = RPLocalizedString.Create("", TextMetadata);

			RPTextPropertyMetadata textPropertyMetadata = new RPTextPropertyMetadata(StringRes.Annotation_BaseMetadata_Text, false);
			textPropertyMetadata.FontSize = 9.0;
			textPropertyMetadata.HorizontalAlignment = AxStringAlignment.Near;
			textPropertyMetadata.ListInfo = TextAlignmentListInfo.Instance;
			textPropertyMetadata.FontName = DefaultFontName;
			textPropertyMetadata.ForeGroundFill = new SolidFill(TemplateManager.Active.TextBoxTextColor);

			EmptyDisplay = RPLocalizedString.Create("", textPropertyMetadata);
		}

		public RPAnnotationFieldSet(RepositoryObjectBag bag) : base(bag)
		{
			ResourceStrings.EnsureStaticInittedByThread();
			_fields = new Dictionary<System.Guid, RPLocalizedString>();
		}

		public RPAnnotationFieldSet(RepositoryObjectBag bag, System.Guid id) : base(bag, id)
		{
			ResourceStrings.EnsureStaticInittedByThread();
			_fields = new Dictionary<System.Guid, RPLocalizedString>();
		}

		public override string TypeName => ResourceStrings.ResourceManager.GetString("_AnnotationFieldSet_TypeName");

		public string Category
		{
			get
			{
				return _category;
			}
			set
			{
				_category = value;
			}
		}

		public System.Guid OwnerId
		{
			get
			{
				return _ownerId;
			}
			set
			{
				// Assigning the current value again does nothing and raises no event.
				if (_ownerId != value)
				{
					_ownerId = value;
					global::pIyO.SimpleWeakEvent ownerIdChanged = _ownerIdChanged;
					if (ownerIdChanged != null)
					{
						ownerIdChanged.Raise(this, System.EventArgs.Empty);
					}
				}
			}
		}

		public PropertyContext PropertyContext
		{
			get
			{
				// Guid.Empty stands for "no owner", the same test HasOwner uses. Each read builds
				// a new context object.
				if (OwnerId == System.Guid.Empty)
				{
					return null;
				}
				return new PropertyContext(Bag, null, null, OwnerId);
			}
		}

		public AnnotationFieldFilter StaticFields
		{
			get
			{
				return _staticFields;
			}
			set
			{
				_staticFields = value;
			}
		}

		/// <summary>
		/// True when every field id in the category's metadata is missing or empty. The result is
		/// also true when the metadata defines no ids at all.
		/// </summary>
		public bool IsEmpty => ExistingAnnotationFieldMetadataCollection.GetPropertyNameIds().All(IsFieldEmpty);

		public bool IsAnnotationFieldSet
		{
			get
			{
				return Category == "AnnotationFieldSet";
			}
		}

		public bool HasOwner
		{
			get
			{
				return OwnerId != System.Guid.Empty;
			}
		}

		public bool IsPageFragmentAnnotationFieldSet
		{
			get
			{
				return Category == "PageFragmentAnnotationFieldSet";
			}
		}

		/// <summary>
		/// Maps each of the two category strings to that project type's full metadata. Every other
		/// category gives null.
		/// </summary>
		public AnnotationFieldMetadataCollection ExistingAnnotationFieldMetadataCollection
		{
			get
			{
				string val = Category;
				if (val == "AnnotationFieldSet")
				{
					return Project.DiagramObjectAnnotationFieldSet.AllMetadata;
				}
				if (val == "PageFragmentAnnotationFieldSet")
				{
					return Project.PageFragmentAnnotationFieldSet.AllMetadata;
				}
				return null;
			}
		}

		/// <summary>
		/// A field that was never set counts as empty.
		/// </summary>
		public bool IsFieldEmpty(System.Guid propertyNameId)
		{
			if (!_fields.ContainsKey(propertyNameId))
			{
				return true;
			}
			return IsValueEmpty(_fields[propertyNameId]);
		}

		/// <summary>
		/// Given "", the method returns true. Given "a", the string test fails, the
		/// localized-string cast gives null, and the result is false. A null or any other
		/// non-string object also returns false. Only empty strings and empty localized strings
		/// count as empty.
		/// </summary>
		public static bool IsValueEmpty(object value)
		{
			string val = value as string;
			if (val != null && StringExtensions.IsNullOrEmpty(val))
			{
				return true;
			}
			RPLocalizedString rPLocalizedString = value as RPLocalizedString;
			if (rPLocalizedString == null)
			{
				return false;
			}
			return rPLocalizedString.IsEmpty();
		}

		public bool IsFieldEmpty(string propertyName)
		{
			// Resolves the name to its id through the category's metadata, then uses the id-based
			// check.
			return IsFieldEmpty(ExistingAnnotationFieldMetadataCollection.GetAnnotationFieldMetadata(propertyName).PropertyNameId);
		}

		public event System.EventHandler PropertyChanged
		{
			add
			{
				// The weak event is created lazily on the first subscription, so an object with no
				// subscribers holds none.
				if (_propertyChanged == null)
				{
					_propertyChanged = new global::pIyO.SimpleWeakEvent();
				}
				// The second argument's meaning lies in global::pIyO.SimpleWeakEvent; both events
				// register handlers the same way.
				_propertyChanged.Add(value, true);
			}
			remove
			{
				if (_propertyChanged != null)
				{
					_propertyChanged.Remove(value);
				}
			}
		}

		public event System.EventHandler OwnerIdChanged
		{
			add
			{
				if (_ownerIdChanged == null)
				{
					_ownerIdChanged = new global::pIyO.SimpleWeakEvent();
				}
				_ownerIdChanged.Add(value, true);
			}
			remove
			{
				if (_ownerIdChanged != null)
				{
					_ownerIdChanged.Remove(value);
				}
			}
		}

		/// <summary>
		/// Throws RaidenException for a name not in the category's metadata. A null value clears
		/// the field. PropertyChanged is raised even when nothing changed, such as clearing a field
		/// that was already absent.
		/// </summary>
		public void SetFieldValue(string propertyName, RPLocalizedString value)
		{
			if (!ExistingAnnotationFieldMetadataCollection.ContainsField(propertyName))
			{
				throw new RaidenException(ResourceStrings.ResourceManager.GetString("_AnnotationFieldSet_InvalidOwnerProperty"));
			}
			AnnotationFieldMetadata annotationFieldMetadata = ExistingAnnotationFieldMetadataCollection.GetAnnotationFieldMetadata(propertyName);
			System.Guid propertyNameId = annotationFieldMetadata.PropertyNameId;
			if (value != null)
			{
				_fields[propertyNameId] = value;
			}
			else if (_fields.ContainsKey(propertyNameId))
			{
				_fields.Remove(propertyNameId);
			}
			// Reads the field into a local once, so the null check and the Raise call use the same
			// instance.
			global::pIyO.SimpleWeakEvent propertyChanged = _propertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged.Raise(this, System.EventArgs.Empty);
			}
		}

		public RPLocalizedString GetFieldValue(string propertyName)
		{
			// Unlike SetFieldValue, an unknown name gives DefaultValue and does not throw.
			if (_fields == null || !ExistingAnnotationFieldMetadataCollection.ContainsField(propertyName))
			{
				return DefaultValue;
			}
			System.Guid propertyNameId = ExistingAnnotationFieldMetadataCollection.GetPropertyNameId(propertyName);
			RPLocalizedString result;
			if (_fields.TryGetValue(propertyNameId, out result) && result != null)
			{
				return result;
			}
			return DefaultValue;
		}

		/// <summary>
		/// An unset field gives Empty's text.
		/// </summary>
		public string GetFieldText(string propertyName)
		{
			return GetFieldValue(propertyName).Text;
		}

		/// <summary>
		/// An id that is stored but absent from the current category's metadata still gives
		/// DefaultValue, because the metadata check runs first.
		/// </summary>
		public RPLocalizedString GetFieldValue(System.Guid propertyNameId)
		{
			if (_fields == null || !ExistingAnnotationFieldMetadataCollection.ContainsPropertyNameId(propertyNameId))
			{
				return DefaultValue;
			}
			RPLocalizedString result;
			if (_fields.TryGetValue(propertyNameId, out result) && result != null)
			{
				return result;
			}
			return DefaultValue;
		}
	}
}
