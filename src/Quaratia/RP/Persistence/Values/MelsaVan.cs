/*
 * Wraps single persisted primitive values (int, long, float, double, Guid, bool and strings) in
 * immutable ScalarValue subclasses, along with a selectable persisted wrapper, a style list row
 * and a library reference record. Callers build scalars through the Create overloads, TryCreate or
 * the implicit operators, which route zero, empty and boolean inputs to shared static instances
 * and allocate only for other values. Values are read back through the explicit operators and the
 * ToX overrides, or through GetValue, which converts numerics only for legacy file versions.
 * SelectObject pairs any item with a change-tracked selection flag, and the extension methods
 * filter or mark sequences of them.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.RP.Collections;
using Quaratia.RP.Configuration;
using Quaratia.RP.Documents;
using Quaratia.RP.Infrastructure;
using Quaratia.RP.Libraries;
using Quaratia.RP.Persistence;
using Quaratia.RP.Persistence.Selection;
using Quaratia.RP.Persistence.Values;
using Quaratia.RP.Styles;
using Quaratia.RP.UI;

namespace Quaratia.RP.Persistence.Values {
/// <summary>
/// Holds an int; the widening conversions are exact except ToSingle, where for example 16777217
/// becomes 16777216f.
/// </summary>
public class IntegerScalar : ScalarValue {
  /// <summary>
  /// Shared instance for 0 that Create(int) returns instead of allocating, assigned once in the
  /// static constructor.
  /// </summary>
  private static readonly IntegerScalar zero;
  private readonly int value;
  public static IntegerScalar Zero {
    get {
      return IntegerScalar.zero;
    }
  }
  public IntegerScalar (int a) {
    Bootstrap.Initialize();
    this.value = a;
  }
  public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get {
      return Quaratia.Platform.ObjectPersistanceContext.ScalarType.Integer;
    }
  }
  protected override object Value {
    get {
      return this.value;
    }
  }
  public override int ToInt32 () {
    return this.value;
  }
  public override long ToInt64 () {
    return (long) this.value;
  }
  public override float ToSingle () {
    return (float) this.value;
  }
  public override double ToDouble () {
    return (double) this.value;
  }
  static IntegerScalar () {
    Bootstrap.Initialize();
    IntegerScalar.zero = new IntegerScalar(0);
  }
}

/// <summary>
/// Holds a long; ToInt32 is a plain cast, which in the default unchecked context keeps only the low
/// 32 bits, so 4294967297L yields 1.
/// </summary>
public class LongScalar : ScalarValue {
  private static readonly LongScalar zero;
  private readonly long value;
  public static LongScalar Zero {
    get {
      return LongScalar.zero;
    }
  }
  public LongScalar (long a) {
    Bootstrap.Initialize();
    this.value = a;
  }
  public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get {
      return Quaratia.Platform.ObjectPersistanceContext.ScalarType.Long;
    }
  }
  protected override object Value {
    get {
      return this.value;
    }
  }
  public override int ToInt32 () {
    return (int) this.value;
  }
  public override long ToInt64 () {
    return this.value;
  }
  public override float ToSingle () {
    return (float) this.value;
  }
  public override double ToDouble () {
    return (double) this.value;
  }
  static LongScalar () {
    Bootstrap.Initialize();
    LongScalar.zero = new LongScalar(0L);
  }
}

/// <summary>
/// Holds a float; the integer conversions truncate toward zero, so 2.7f gives 2 and -2.7f gives -2.
/// </summary>
public class SingleScalar : ScalarValue {
  private static readonly SingleScalar zero;
  private readonly float value;
  public static SingleScalar Zero {
    get {
      return SingleScalar.zero;
    }
  }
  public SingleScalar (float a) {
    Bootstrap.Initialize();
    this.value = a;
  }
  public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get {
      return Quaratia.Platform.ObjectPersistanceContext.ScalarType.Single;
    }
  }
  protected override object Value {
    get {
      return this.value;
    }
  }
  public override int ToInt32 () {
    return (int) this.value;
  }
  public override long ToInt64 () {
    return (long) this.value;
  }
  public override float ToSingle () {
    return this.value;
  }
  public override double ToDouble () {
    return (double) this.value;
  }
  static SingleScalar () {
    Bootstrap.Initialize();
    SingleScalar.zero = new SingleScalar(0f);
  }
}

/// <summary>
/// ToSingle rounds to the nearest float, and ToInt32 and ToInt64 truncate toward zero as in
/// SingleScalar.
/// </summary>
public class DoubleScalar : ScalarValue {
  private static readonly DoubleScalar zero;
  private readonly double value;
  public static DoubleScalar Zero {
    get {
      return DoubleScalar.zero;
    }
  }
  public DoubleScalar (double a) {
    Bootstrap.Initialize();
    this.value = a;
  }
  public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get {
      return Quaratia.Platform.ObjectPersistanceContext.ScalarType.Double;
    }
  }
  protected override object Value {
    get {
      return this.value;
    }
  }
  public override int ToInt32 () {
    return (int) this.value;
  }
  public override long ToInt64 () {
    return (long) this.value;
  }
  public override float ToSingle () {
    return (float) this.value;
  }
  public override double ToDouble () {
    return this.value;
  }
  static DoubleScalar () {
    Bootstrap.Initialize();
    DoubleScalar.zero = new DoubleScalar(0d);
  }
}

public class GuidScalar : ScalarValue {
  /// <summary>
  /// Holds default(Guid), which Create(Guid) returns instead of allocating a new wrapper for that
  /// value.
  /// </summary>
  private static readonly GuidScalar empty;
  private readonly System.Guid value;
  public static GuidScalar Empty {
    get {
      return GuidScalar.empty;
    }
  }
  public GuidScalar (System.Guid a) {
    Bootstrap.Initialize();
    this.value = a;
  }
  public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get {
      return Quaratia.Platform.ObjectPersistanceContext.ScalarType.Guid;
    }
  }
  protected override object Value {
    get {
      return this.value;
    }
  }
  public override System.Guid ToGuid () {
    return this.value;
  }
  /// <summary>
  /// Formats with Guid.ToString() and no format argument, giving the hyphenated 32-digit form.
  /// </summary>
  public override string ToString () {
    System.Guid guid = this.value;
    return guid.ToString();
  }
  static GuidScalar () {
    Bootstrap.Initialize();
    GuidScalar.empty = new GuidScalar(default(System.Guid));
  }
}

/// <summary>
/// The constructor is private and the static constructor creates exactly two instances, so every
/// BooleanScalar is either True or False and reference comparison agrees with value comparison.
/// </summary>
public class BooleanScalar : ScalarValue {
  private static readonly BooleanScalar trueValue;
  private static readonly BooleanScalar falseValue;
  private readonly bool value;
  public static BooleanScalar True {
    get {
      return BooleanScalar.trueValue;
    }
  }
  public static BooleanScalar False {
    get {
      return BooleanScalar.falseValue;
    }
  }
  private BooleanScalar (bool a) {
    Bootstrap.Initialize();
    this.value = a;
  }
  public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get {
      return Quaratia.Platform.ObjectPersistanceContext.ScalarType.Boolean;
    }
  }
  protected override object Value {
    get {
      return this.value;
    }
  }
  public override bool ToBoolean () {
    return this.value;
  }
  static BooleanScalar () {
    Bootstrap.Initialize();
    BooleanScalar.trueValue = new BooleanScalar(true);
    BooleanScalar.falseValue = new BooleanScalar(false);
  }
}

/// <summary>
/// Subclasses supply the ScalarType tag and the boxed Value; comparison, string form, raw access
/// and GetValue are all built here on that boxed Value.
/// </summary>
public abstract class ScalarValue : PersistedValue {
  public abstract Quaratia.Platform.ObjectPersistanceContext.ScalarType Type {
    get;
  }
  protected abstract object Value {
    get;
  }

  /// <summary>
  /// Delegates to TryCreate and throws with a localized message when it returns null, which happens
  /// for null or any type outside the seven that IsSupportedType accepts.
  /// </summary>
  public static ScalarValue Create (object val) {
    ScalarValue scalar = TryCreate(val);
    if (scalar != null) {
    } else {
      throw new System.Exception(StringTable.Get(418434));
    }
    return scalar;
  }
  /// <summary>
  /// Only the exact empty string maps to the shared StringScalar.Empty; any other argument, null
  /// included, goes to the StringScalar constructor.
  /// </summary>
  public static ScalarValue FromString (string val) {
    if (val != "") {
      return new StringScalar(val);
    }
    return StringScalar.Empty;
  }
  public static ScalarValue Create (int val) {
    if (val != 0) {
      return new IntegerScalar(val);
    }
    return IntegerScalar.Zero;
  }
  public static ScalarValue Create (long val) {
    if (val != 0L) {
      return new LongScalar(val);
    }
    return LongScalar.Zero;
  }
  /// <summary>
  /// -0f compares equal to 0f and so also maps to the shared Zero, while NaN is unequal to 0f and
  /// gets a new instance.
  /// </summary>
  public static ScalarValue Create (float val) {
    if (val != 0f) {
      return new SingleScalar(val);
    }
    return SingleScalar.Zero;
  }
  /// <summary>
  /// Same zero handling as the float overload: -0d yields Zero and NaN allocates.
  /// </summary>
  public static ScalarValue Create (double val) {
    if (val != 0d) {
      return new DoubleScalar(val);
    }
    return DoubleScalar.Zero;
  }
  public static ScalarValue Create (System.Guid val) {
    if (val != default(System.Guid)) {
      return new GuidScalar(val);
    }
    return GuidScalar.Empty;
  }
  public static ScalarValue Create (bool val) {
    if (val) {
      return BooleanScalar.True;
    }
    return BooleanScalar.False;
  }
  /// <summary>
  /// Tests the runtime type in order, string first, then goes through the matching implicit
  /// operator, so each value reaches FromString or a typed Create and gets the shared-instance
  /// rules; boxed 0L, for example, returns LongScalar.Zero. The is checks match exact boxed types,
  /// so a boxed short returns null, as does null.
  /// </summary>
  public static ScalarValue TryCreate (object a) {
    string text = a as string;
    if (text != null) {
      return (ScalarValue) text;
    }
    if (a is int) {
      return (ScalarValue) (int) a;
    }
    if (a is long) {
      return (ScalarValue) (long) a;
    }
    if (a is float) {
      return (ScalarValue) (float) a;
    }
    if (a is double) {
      return (ScalarValue) (double) a;
    }
    if (a is System.Guid) {
      return (ScalarValue) (System.Guid) a;
    }
    if (a is bool) {
      return (ScalarValue) (bool) a;
    }
    return null;
  }
  /// <summary>
  /// These conversions let a raw value stand wherever a ScalarValue is expected: assigning 3 yields
  /// a new IntegerScalar, assigning 0 yields IntegerScalar.Zero.
  /// </summary>
  public static implicit operator ScalarValue (string a) {
    return FromString(a);
  }
  public static implicit operator ScalarValue (int a) {
    return Create(a);
  }
  public static implicit operator ScalarValue (long a) {
    return Create(a);
  }
  public static implicit operator ScalarValue (float a) {
    return Create(a);
  }
  public static implicit operator ScalarValue (double a) {
    return Create(a);
  }
  public static implicit operator ScalarValue (System.Guid a) {
    return Create(a);
  }
  public static implicit operator ScalarValue (bool a) {
    return Create(a);
  }
  /// <summary>
  /// Each explicit conversion dispatches to the virtual ToString or ToX member, so the result
  /// depends on the runtime subclass; a null operand throws NullReferenceException.
  /// </summary>
  public static explicit operator string (ScalarValue a)
  {
    return a.ToString();
  }
  public static explicit operator int (ScalarValue a)
  {
    return a.ToInt32();
  }
  public static explicit operator long (ScalarValue a)
  {
    return a.ToInt64();
  }
  public static explicit operator float (ScalarValue a)
  {
    return a.ToSingle();
  }
  public static explicit operator double (ScalarValue a)
  {
    return a.ToDouble();
  }
  public static explicit operator System.Guid (ScalarValue a)
  {
    return a.ToGuid();
  }
  public static explicit operator bool (ScalarValue a)
  {
    return a.ToBoolean();
  }
  /// <summary>
  /// Casts the boxed Value to IComparable, which the primitive types and Guid implement; comparing
  /// values of different boxed types, such as an int with a long, throws ArgumentException from the
  /// primitive's CompareTo.
  /// </summary>
  public override System.IComparable Comparable
  {
    get {
      return ((System.IComparable) this.Value);
    }
  }
  public object GetRawValue () {
    return this.Value;
  }
  /// <summary>
  /// For files at or before FileVersions.Legacy a numeric T goes through the ToX conversions, so an
  /// IntegerScalar holding 5 read as double gives 5.0. Otherwise the boxed Value is cast directly,
  /// which succeeds only when it is a T, so the same read throws InvalidCastException for newer
  /// files.
  /// </summary>
  public T GetValue<T> (FileVersion version) {
    if (version <= FileVersions.Legacy) {
      if (typeof(T) == typeof(double)) return (T) ((object) this.ToDouble());
      if (typeof(T) == typeof(float)) return (T) ((object) this.ToSingle());
      if (typeof(T) == typeof(long)) return (T) ((object) this.ToInt64());
      if (typeof(T) == typeof(int)) return (T) ((object) this.ToInt32());
    }
    return ((T) this.Value);
  }
  public override string ToString () {
    return this.Value.ToString();
  }
  /// <summary>
  /// Matches exact types only, so int? or any other type outside these seven returns false.
  /// </summary>
  public static bool IsSupportedType (System.Type a) {
    if (a == typeof(bool)) return true;
    if (a == typeof(string)) return true;
    if (a == typeof(float)) return true;
    if (a == typeof(long)) return true;
    if (a == typeof(int)) return true;
    if (a == typeof(double)) return true;
    return a == typeof(System.Guid);
  }
  protected ScalarValue () {
    Bootstrap.Initialize();
  }
}
}

namespace Quaratia.RP.Persistence.Selection {
public static class SelectObjectExtensions {
  /// <summary>
  /// Keeps the entries whose Selected flag is set and casts each one's Item to T.
  /// </summary>
  public static IEnumerable<T> GetSelectedItems<T> (this IEnumerable<SelectObject> a) {
    IEnumerable<SelectObject> selected = Sequence.Where<SelectObject>(a, selectObject => selectObject.Selected);
    return Sequence.Cast<T>(Sequence.Select<SelectObject, object>(selected, selectObject => selectObject.Item));
  }
  /// <summary>
  /// Uses reference equality on object, so an equal but distinct string instance does not match;
  /// every matching entry is marked and no existing selection is cleared.
  /// </summary>
  public static void SelectItem<T> (this IEnumerable<SelectObject> a, T item) {
    foreach (SelectObject selectObject in a) {
      if (selectObject.Item == ((object) item)) {
        selectObject.Selected = true;
      }
    }
  }
}

/// <summary>
/// Pairs any item with a selection flag held in a TrackedValue, so flag changes can be attached to
/// a ChangeTracker.
/// </summary>
public class SelectObject : PersistentObject {
  private object item;
  private readonly TrackedValue<bool> selected;
  public SelectObject (ObjectStore a, System.Guid b) : base(a, b) {
    Bootstrap.Initialize();
    selected = new TrackedValue<bool>(false, true);
  }
  /// <summary>
  /// The setter is private, so from outside Item is assigned only through the DisplayName setter.
  /// </summary>
  public object Item
  {
    get {
      return this.item;
    }
    private set {
      this.item = value;
    }
  }
  public bool Selected {
    get {
      return selected.Value;
    }
    set {
      selected.Value = value;
    }
  }
  /// <summary>
  /// Only the selection flag is attached; Item is not passed to the tracker.
  /// </summary>
  public void TrackChanges (ChangeTracker a) {
    this.selected.Attach(a, null);
  }
  /// <summary>
  /// Picks a name by Item's runtime type: a StyleBase gives its Name, a string is returned as is,
  /// and anything else is cast to DocumentItem, so another type throws InvalidCastException and a
  /// null Item throws NullReferenceException. The setter stores the string itself as Item, so
  /// reading it back returns the same string.
  /// </summary>
  public string DisplayName {
    get {
      StyleBase style = this.Item as StyleBase;
      if ((object) style != null) {
        return style.Name;
      }
      string text = Item as string;
      if (text != null) {
        return text;
      }
      return ((DocumentItem) this.Item).Name;
    }
    set {
      Item = value;
    }
  }
  public override string TypeName {
    get {
      return StringTable.Get(307486);
    }
  }
}
}

namespace Quaratia.RP.UI {
/// <summary>
/// A list row for one style, indented by 10, whose text is also used as its tooltip.
/// </summary>
public class StyleListItem<TStyle> : ListItem where TStyle : StyleBase {
  private readonly TStyle style;
  public TStyle Style {
    get {
      return this.style;
    }
  }

  /// <summary>
  /// The base starts with empty text; the final text is assigned at the end, after the optional
  /// library suffix has been appended to a.
  /// </summary>
  public StyleListItem (TStyle style, string a, TStyle selectedStyle) : base("", null, AxStringAlignment.Near, AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true) {
    Bootstrap.Initialize();
    PropertyHelper.SetProperty<double>(this, ItemProperties.Indent, 10d);
    this.style = style;
    // The library name is appended only when the preference is on and the style is a LibraryStyle
    // that is neither local nor internal, wrapped between two localized strings.
    if (Preferences.ShowLibraryNames()) {
      LibraryStyle libraryStyle = ((object) style) as LibraryStyle;
      if (libraryStyle != null && !libraryStyle.IsLocal() && !libraryStyle.IsInternal()) {
        a = string.Concat(a, StringTable.Get(21116), libraryStyle.LibraryName, StringTable.Get(21124));
      }
    }
    Text = a;
    ToolTip = a;
  }
}
}

namespace Quaratia.RP.Libraries {
/// <summary>
/// All four properties are get-only auto-properties, so they can be assigned only in this class's
/// constructors or initializers.
/// </summary>
public class LibraryReference : LibraryEntry {
  public System.Guid LibraryId {
    get;
  }
  public string LibraryName {
    get;
  }
  public System.Guid Id {
    get;
  }
  public string Name {
    get;
  }
}
}
