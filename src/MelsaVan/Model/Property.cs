/*
 * Defines an abstract named style or layout value that carries two flags, overridden and
 * indeterminate, besides its value. The static Create factory picks the concrete type for each
 * PName, unboxes the given value to that type and clones it first. Equality compares the name,
 * both flags and UntypedV. Flag setters raise Changed only when a flag really changes. Update does
 * not alter the property: it builds a new one from the argument and hands it to Updated
 * subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Quaratia.Constants;
using Quaratia.ExtensionMethods;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Data;
using Quaratia.Platform.Drawing;

using QuaratiaRP.Model;
using Quaratia.EventArgs;
using AxPoint = global::Quaratia.Geometry.Vector2D;
using AxSize = global::Geometry.Size2D;
using AxImage = global::BrbP.Jrb4;
using S2p;

namespace MelsaVan.Model
{
	public abstract class Property : IComparable
	{
		/// <summary>
		/// Debug counters; Create adds to Empty and the two Ignored dictionaries only when
		/// Debug.Enabled is set.
		/// </summary>
		public static long Creations;
		public static readonly Dictionary<PName, long> ByPName = new Dictionary<PName, long>();
		public static readonly Dictionary<string, long> ByXML = new Dictionary<string, long>();
		public static long Empty;
		public static readonly Dictionary<PName, long> IgnoredByPName = new Dictionary<PName, long>();
		public static readonly Dictionary<string, long> IgnoredByXML = new Dictionary<string, long>();

		/// <summary>
		/// Allocated on the first subscription, so a property nobody listens to holds no handler
		/// list.
		/// </summary>
		private EventNotifyCheckChange<ValueEventArgs<PName>> changed;
		private EventNotifyCheckChange<ValueEventArgs<Property>> updated;
		protected bool InLibrary;
		private PName name;
		/// <summary>
		/// Ordering key read by CompareTo; the Name setter resets it to -1 when the name is cleared
		/// to default.
		/// </summary>
		private int sortIndex;
		protected bool indeterminate;
		protected bool overridden;

		public abstract Object Untyped { get; set; }

		public abstract object WithoutLinks { get; set; }

		public abstract Object UntypedV { get; protected set; }

		public abstract void Assign(Object a);

		public abstract bool CapabilitiesPass(Capabilities capabilities);

		public abstract PropertyData ToData(DataContext context);

		public abstract void Write(PropertyWriter writer, WriteOptions options);

		/// <summary>
		/// The cast succeeds only if Create builds a Property&lt;T&gt; for that name: FONT_SIZE
		/// yields Property&lt;double&gt;, so Create&lt;double&gt; works and Create&lt;int&gt;
		/// throws InvalidCastException.
		/// </summary>
		public static Property<T> Create<T>(PName name, Object value, Object from)
		{
			return (Property<T>)Create(name, value, from);
		}

		public static Property Create(PName name, Object value, Object from)
		{
			// from is cast to string to key IgnoredByXML; callers in this file pass label strings
			// such as "GetEdit Clone".
			if (Debug.Enabled)
			{
				Empty++;
				IgnoredByPName[name] = IgnoredByPName.ValueOrDefault<PName, long>(name, 0L) + 1L;
				IgnoredByXML[(string)from] = IgnoredByXML.ValueOrDefault<string, long>((string)from, 0L) + 1L;
			}
			// value must not be null, because UntypedClone calls GetType on it before any case is
			// chosen.
			value = UntypedClone(value);
			// Each case unboxes exactly, so the boxed type must match: FONT_SIZE needs a boxed
			// double, and a boxed int 12 throws InvalidCastException rather than converting.
			switch (name)
			{
				case PName.BASE_STYLE:
				case PName.MASTER_VIEW:
					return new Property<Guid>((Guid)value, name, true);
				case PName.FONT_NAME:
					return new Property<string>((string)value, name, true);
				case PName.FONT_SIZE:
				case PName.PADDING_LEFT:
				case PName.PADDING_TOP:
				case PName.PADDING_RIGHT:
				case PName.PADDING_BOTTOM:
				case PName.BORDER_WIDTH:
				case PName.LINE_SPACING:
				case PName.SKETCH_FACTOR:
				case PName.ROTATION:
				case PName.TEXT_ROTATION:
				case PName.OPACITY:
				case PName.CORNER_RADIUS:
				case PName.CHARACTER_SPACING:
				case PName.BUTTON_SIZE:
				case PName.LAYOUT_GAP:
				case PName.LAYOUT_ROW_GAP:
					return new Property<double>((double)value, name, true);
				case PName.BOLD:
				case PName.ITALIC:
				case PName.PLACED:
					return new BoolOverrideProperty((BoolOverride)value, name, true);
				case PName.UNDERLINE:
				case PName.BULLETED_LIST_LEGACY:
				case PName.NUMBERED_LIST:
				case PName.STRIKETHROUGH:
				case PName.FIXED_HEIGHT:
				case PName.FIXED_WIDTH:
				case PName.VISIBLE:
				case PName.LAYOUT_WRAP:
				case PName.LAYOUT_CLIP:
				case PName.LAYOUT_REVERSE:
					return new Property<bool>((bool)value, name, true);
				case PName.FORE_GROUND_FILL:
				case PName.FILL:
				case PName.BORDER_FILL:
				case PName.LAYOUT_BACKGROUND:
				case PName.LAYOUT_BORDER_FILL:
					return new Property<Fill>((Fill)value, name, true);
				case PName.HORIZONTAL_ALIGNMENT:
				case PName.VERTICAL_ALIGNMENT:
					return new Property<AxStringAlignment>((AxStringAlignment)value, name, true);
				case PName.LINE_PATTERN:
					return new Property<LineStyle>((LineStyle)value, name, true);
				case PName.LINE_ENDS:
					return new Property<LineEnds>((LineEnds)value, name, true);
				case PName.IX_STYLES:
					return new IxStylesProperty((InteractionStyles)value, name, true);
				case PName.PAGE_ALIGNMENT:
				case PName.IMAGE_HORIZONTAL_ALIGNMENT:
				case PName.IMAGE_VERTICAL_ALIGNMENT:
					return new Property<LayoutAlignment>((LayoutAlignment)value, name, true);
				case PName.IMAGE:
				case PName.FAVICON:
				case PName.BACK_IMAGE:
					return new Property<AxImage>((AxImage)value, name, true);
				case PName.IMAGE_REPEAT:
					return new Property<ImageRepeat>((ImageRepeat)value, name, true);
				case PName.COLOR_STYLE:
					return new Property<ColorStyle>((ColorStyle)value, name, true);
				case PName.IMAGE_ALIGNMENT:
					return new Property<ImageAlignment>((ImageAlignment)value, name, true);
				case PName.OUTER_SHADOW:
				case PName.INNER_SHADOW:
				case PName.TEXT_SHADOW:
					return new Property<Shadow>((Shadow)value, name, true);
				case PName.BORDER_VISIBILITY:
				case PName.CORNER_VISIBILITY:
				case PName.PIN_HORIZONTAL:
				case PName.PIN_VERTICAL:
					return new Property<Position>((Position)value, name, true);
				case PName.IMAGE_FILTER:
					return new Property<ImageFilter>((ImageFilter)value, name, true);
				case PName.TEXT_BASELINE:
					return new Property<Baseline>((Baseline)value, name, true);
				case PName.LETTER_CASE:
					return new Property<LetterCasing>((LetterCasing)value, name, true);
				case PName.BULLETED_LIST:
					return new Property<BulletStyle>((BulletStyle)value, name, true);
				case PName.LOCATION:
					return new Property<AxPoint>((AxPoint)value, name, true);
				case PName.SIZE:
					return new Property<AxSize>((AxSize)value, name, true);
				case PName.INPUT_TYPE:
					return new Property<InputType>((InputType)value, name, true);
				case PName.MAX_LENGTH:
				case PName.TAB_INDEX:
				case PName.LAYOUT_TYPE:
				case PName.LAYOUT_JUSTIFY:
				case PName.LAYOUT_ALIGN:
					return new Property<int>((int)value, name, true);
				case PName.HINT_FONT_STYLE:
					return new Property<AxFontStyle>((AxFontStyle)value, name, true);
				default:
					// Any PName without a case here cannot become a property and fails with a
					// formatted message.
					throw new Exception(string.Format(StringTable.Get(419550), name));
			}
		}

		public event EventHandler<ValueEventArgs<PName>> Changed
		{
			add
			{
				if (changed == null)
				{
					changed = new EventNotifyCheckChange<ValueEventArgs<PName>>();
				}
				changed.Add(value, true);
			}
			remove
			{
				// Removing a handler before any was added does nothing.
				if (changed == null) { return; }
				changed.Remove(value);
			}
		}
		/// <summary>
		/// Raises Changed with the current Name; does nothing without subscribers.
		/// </summary>
		protected void NameChanged()
		{
			if (changed == null) return;
			changed.Raise(this, new ValueEventArgs<PName>(Name));
		}

		public event EventHandler<ValueEventArgs<Property>> Updated
		{
			add
			{
				if (updated == null)
				{
					updated = new EventNotifyCheckChange<ValueEventArgs<Property>>();
				}
				updated.Add(value, true);
			}
			remove
			{
				if (updated == null) { return; }
				updated.Remove(value);
			}
		}
		public void Update(Object a)
		{
			using (FlagScope.Set(new ugr.Callback<bool>(SetInLibrary), false))
			{
				// With ?. the argument is evaluated only if there are subscribers, so Create, its
				// clone and its debug counters are skipped when none exist.
				updated?.Raise(this, new ValueEventArgs<Property>(Property.Create(Name, a, (object)"From Update(Object)")));
			}
		}

		public PName Name
		{
			get { return name; }
			// Only the default name touches sortIndex; other names leave the existing ordering key
			// unchanged.
			set
			{
				name = value;
				if (name == default(PName))
				{
					sortIndex = -1;
				}
			}
		}

		public bool Indeterminate
		{
			get { return indeterminate; }
			set
			{
				// Setting the same value returns early, so Changed fires only on a real change.
				if (indeterminate == value) return;
				indeterminate = value;
				NameChanged();
			}
		}

		public bool Overridden
		{
			get { return overridden; }
			set
			{
				if (overridden == value) return;
				overridden = value;
				NameChanged();
			}
		}


		public bool OverriddenCore
		{
			// An indeterminate property never counts as overridden here, whatever its flag says.
			get { return Indeterminate ? false : Overridden; }
		}

		public static bool operator ==(Property a, Property b)
		{
			// Reference identity first, so two nulls compare equal and the null checks below apply
			// only when exactly one side is null.
			if ((object)a == (object)b) return true;
			if ((object)a == null) return false;
			if ((object)b == null) return false;
			return a.Equals(b);
		}

		public static bool operator !=(Property a, Property b)
		{
			return !(a == b);
		}

		public override bool Equals(Object a)
		{
			return Equals(a as Property);
		}
		/// <summary>
		/// Checks the cheap name and flags before comparing values with Object.Equals.
		/// </summary>
		public bool Equals(Property a)
		{
			if ((object)a == null) return false;
			if (Name != a.Name) return false;
			if (Overridden != a.Overridden) return false;
			if (Indeterminate != a.Indeterminate) return false;
			return ValueEquals(a);
		}

		public override int GetHashCode()
		{
			PName name = Name;
			// Multiplies the name hash by 397 and XORs in the value hash; the flags are left out,
			// which stays consistent because equal properties also share name and value.
			return name.GetHashCode() * 397 ^ UntypedV.GetHashCode();
		}

		public bool ValueEquals(Property a)
		{
			return Object.Equals(UntypedV, a.UntypedV);
		}

		public bool ValueEquals(Object a)
		{
			return Object.Equals(UntypedV, a);
		}

		/// <summary>
		/// Stores a clone of a and then sets both flags, and each setter may raise Changed. The
		/// value assignment raises nothing here, so notifyIfUnchanged lets a caller force Changed
		/// when the new value equals the old.
		/// </summary>
		public void UntypedWithSetCache(Object a, bool overridden = true, bool indeterminate = false,
										bool notifyIfUnchanged = false)
		{
			var orig = UntypedV;
			UntypedV = UntypedClone(a);
			Overridden = overridden;
			Indeterminate = indeterminate;

			if (notifyIfUnchanged)
			{
				if (Object.Equals(orig, UntypedV))
				{
					NameChanged();
				}
			}
		}
		/// <summary>
		/// Copies each flag from a only when its switch is true, then stores a clone of a's value;
		/// config is used only when the value is an AxObj.
		/// </summary>
		public void Set(Property a, bool overridden = true, bool indeterminate = true, SvgConfig config = null)
		{
			if (overridden)
			{
				Overridden = a.Overridden;
			}
			if (indeterminate)
			{
				Indeterminate = a.Indeterminate;
			}
			UntypedV = UntypedClone(a.UntypedV, config);
		}
		/// <summary>
		/// Value types come back as they are, since the box is already a copy. ICloneable types are
		/// cloned; string's Clone returns the same instance. Anything else is treated as an AxObj
		/// and copied with config.
		/// </summary>
		private static Object UntypedClone(Object a, SvgConfig config = null)
		{
			if (a.GetType().IsValueType) return a;
			var c = a as ICloneable;
			if (c != null) return c.Clone();
			return (a as AxObj).Copy(config);
		}
		/// <summary>
		/// Three outcomes. If a is overridden with a different value, that value is adopted without
		/// cloning and Overridden is cleared. If a is overridden with an equal value, nothing
		/// changes. If a is null or not overridden, only Overridden is cleared.
		/// </summary>
		public void Merge(Property a)
		{
			if (a != null && a.Overridden)
			{
				if (ValueEquals(a)) return;
				Overridden = false;
				UntypedV = a.UntypedV;
				return;
			}
			Overridden = false;
		}

		/// <summary>
		/// Yields an edit only when this property is overridden, determinate and allowed by
		/// capabilities, and either holds a different value or otherProp is indeterminate. The edit
		/// is a fresh clone, so callers cannot change this instance through it.
		/// </summary>
		public virtual Property GetEdit(Property otherProp, Capabilities capabilities)
		{
			if (!Overridden) return null;
			if (Indeterminate) return null;
			if (ValueEquals(otherProp) && !otherProp.Indeterminate) return null;
			if (!CapabilitiesPass(capabilities)) return null;

			var clone = Property.Create(Name, UntypedV, "GetEdit Clone");
			clone.Overridden = Overridden;
			return clone;
		}

		public int CompareTo(Object a)
		{
			// Sorts by sortIndex difference, so a property with a cleared name (-1) sorts ahead of
			// those with a non-negative index.
			return sortIndex - ((Property)a).sortIndex;
		}

		/// <summary>
		/// Passed as a callback to FlagScope in Update, which calls it with false.
		/// </summary>
		private void SetInLibrary(bool a)
		{
			InLibrary = a;
		}
	}
}
