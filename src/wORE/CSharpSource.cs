/*
 * Defines the base of stored objects and the scalar values they carry. RORG gives each object a
 * Guid id that alone drives equality, hashing and sort order, plus an owner and links to a project
 * interface and an annotation holder. Copying, export and import all wrap the object in an
 * OOa2.PackageContext and restore it under a new owner. xO6V and RO6A turn primitives into values
 * through YOPF.mOPL and back through virtual accessors that throw unless a subclass answers; RO6A
 * compares by the value qFrS returns. pO6L and TO6Y hold a Guid that can change while they still
 * compare by the original, and eO6m holds text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace wORE
{


			/// <summary>
			/// Identity is the Guid alone, so two instances with the same id are equal, hash alike
			/// and compare as equal, whatever else differs.
			/// </summary>
			[DebuggerDisplay("{GetType().Name}: {UniqueIdentifier}")]
			public abstract class RORG : IComparable, IDisposable
			{
				#region ### Private Variables ###################################################

				/// <summary>
				/// Set by the constructors through sORw and by UORt; it is the only input to ==,
				/// Equals, GetHashCode and CompareTo.
				/// </summary>
				private Guid m_uniqueIdentifier;
				/// <summary>
				/// True from construction until iOR0 clears it.
				/// </summary>
				private bool m_isCopyOfOriginal;
				/// <summary>
				/// PFrl, rFrX, oORK and kFra (for non-GOad objects) all dereference it, so those
				/// need an owner set.
				/// </summary>
				private cOam.GOad m_owner;
				/// <summary>
				/// Set by OORn and cleared by VORe; lOR4 reaches the package context through it.
				/// </summary>
				private hOS0.ProjectObjectReference m_projectInterface;
				/// <summary>
				/// Taken from the project interface's services when OORn runs; VORe leaves it as it
				/// is.
				/// </summary>
				private tV0a.TV0l m_annotationHolder;
				private qOZB.iOZi m_extendedDataHolder;
				#endregion
				#region ### Extension functions ########################################################################################

				public abstract string TypeName { get; }

				public abstract void TLCO();

				public abstract void sLCA();

				/// <summary>
				/// Writes the data that the base stored object keeps besides a subclass's own. The
				/// base keeps none in the stored object (id and owner live in the package), so
				/// this is the hook a package's TLCO ends in.
				/// </summary>
				protected virtual void CORW()
				{
				}

				/// <summary>Reads back what CORW wrote; the counterpart a package's sLCA ends in.</summary>
				protected virtual void sORX()
				{
				}

				#endregion ##################################################################
				#region Constructors

				/// <summary>A new stored object of owner with a fresh id.</summary>
				protected RORG(cOam.GOad owner) : this(owner, Guid.NewGuid())
				{
				}

				/// <summary>
				/// An empty id throws before any field is set. With no owner given, an object that
				/// is itself a GOad becomes its own owner, so PFrl and rFrX still have an owner to
				/// read.
				/// </summary>
				protected RORG(cOam.GOad owner, Guid id)
				{
					if (!(id != Guid.Empty))
					{
						throw new InvalidOperationException(lLQ0.ELQe.ULf1(418312));
					}
					cOam.GOad initialOwner = owner;
					if (owner == null && this is cOam.GOad)
					{
						initialOwner = (cOam.GOad)this;
					}
					this.SetOwner(initialOwner);
					this.sORw(id);
					// Every newly built object starts marked as a copy; only iOR0 clears the mark.
					this.SetIsCopyOfOriginal(true);
				}

				#endregion ##################################################################
				#region Public Properties
				public Guid bORZ()
				{
					return this.m_uniqueIdentifier;
				}

				private void SetUniqueIdentifier(Guid value)
				{
					m_uniqueIdentifier = value;
				}

				public string oORK()
				{
					// Joins the first four characters of the cVuF text for this object's id with
					// the first four of that for its owner's kFra, giving eight characters; each
					// text must be at least four long or Substring throws.
					return lVuO.SVuU.cVuF(this.bORZ(), 62u).Substring(0, 4) + lVuO.SVuU.cVuF(this.FORD().kFra(), 62u).Substring(0, 4);
				}
				protected void sORw(Guid value)
				{
					this.SetUniqueIdentifier(value);
				}

				#endregion
				#region Methods

				/// <summary>
				/// Assign a new unique identifier to this object.
				/// </summary>
				public void UORt()
				{
					// The hash code follows the id, so an object kept in a hashed collection must
					// be taken out before this and put back after, or lookups miss it.
					System.Guid value = System.Guid.NewGuid();
					this.SetUniqueIdentifier(value);
				}

				#endregion ##################################################################
				#region General Helper Functions
				/// <summary>
				/// The == test for callers that hold the two sides as objects: both null, or two stored
				/// objects with the same id. A side that is not a stored object throws on the cast.
				/// </summary>
				public static bool op_Equality(object a, object b)
				{
					return (RORG)a == (RORG)b;
				}

				public static bool op_Inequality(object a, object b)
				{
					return !op_Equality(a, b);
				}

				public static bool operator ==(RORG a, RORG b)
				{
					// Same reference also covers both sides null; after that a single null side is
					// unequal, and only two live objects reach the id test.
					if ((object)a == (object)b)
					{
						return true;
					}
					else if ((object)b == null)
					{
						return false;
					}
					else if ((object)a == null)
					{
						return false;
					}
					return a.zORd(b);
				}

				public static bool operator !=(RORG a, RORG b)
				{
					return !(a == b);
				}

				public override bool Equals(object other)
				{
					// The as-cast turns a non-RORG argument into null, which zORd treats as
					// unequal, so Equals does not throw on a foreign type.
					return this.zORd(other as RORG);
				}

				public bool zORd(RORG other)
				{
					// This is the overloaded ==, which settles a null side by reference before any
					// id test, so it does not call back into zORd.
					if (other == null)
					{
						return false;
					}
					return this.bORZ() == other.bORZ();
				}

				public override int GetHashCode()
				{
					// Equal ids give equal hashes, matching zORd.
					return this.bORZ().GetHashCode();
				}

				#endregion ##################################################################

				#region IsCopyOfOriginal
				public bool DORa()
				{
					return this.m_isCopyOfOriginal;
				}

				private void SetIsCopyOfOriginal(bool value)
				{
					m_isCopyOfOriginal = value;
				}

				#endregion ##################################################################
				#region Owner
				public cOam.GOad FORD()
				{
					return m_owner;
				}

				private void SetOwner(cOam.GOad value)
				{
					m_owner = value;
				}


				public virtual cOam.GOad PFrl()
				{
					// For a sub package the result is the owner's SOa6 when set, otherwise a
					// lookup of the owner's kFra through GLnl().iL6P with an empty second Guid;
					// any other owner is returned as it is.
					if (this.FORD().IsSubPackage)
					{
						if (this.FORD().SOa6 != null)
						{
							return this.FORD().SOa6;
						}
						return (cOam.GOad)this.FORD().GLnl().iL6P(this.FORD().kFra(), default(Guid));
					}
					return this.FORD();
				}

				public virtual Guid kFra()
				{
					// A GOad answers for itself; any other object reports its owner's value, so
					// all objects under one owner share it.
					return this is cOam.GOad ? ((cOam.GOad)this).kFra() : this.FORD().kFra();
				}

				protected virtual void iFrk(Guid value)
				{
				}
				public virtual uODH.DOD9 rFrX()
				{
					return this.FORD().rFrX();
				}
				#endregion ##################################################################
				#region Associated ProjectInterface Object
				protected hOS0.ProjectObjectReference qOR6()
				{
					return m_projectInterface;
				}

				private void SetProjectInterface(hOS0.ProjectObjectReference value)
				{
					m_projectInterface = value;
				}

				protected OOa2.PackageContext lOR4()
				{
					// Needs OORn to have run, since it reads through the project interface.
					return this.qOR6().GetProjRef();
				}
				#endregion ##################################################################
				#region Associated AnnotationHolder Object
				public tV0a.TV0l LORJ()
				{
					return m_annotationHolder;
				}

				private void SetAnnotationHolder(tV0a.TV0l value)
				{
					m_annotationHolder = value;
				}
				#endregion ##################################################################
				#region Implementation of IComparable interface

				public virtual int CompareTo(object o)
				{
					// A null argument gives -1, so a live object sorts before null; an argument
					// that is not an RORG fails the cast. Otherwise the ids decide in Guid order.
					RORG other = (RORG)o;
					if (other != null)
					{
						return this.bORZ().CompareTo(other.bORZ());
					}
					return -1;
				}

				#endregion ##################################################################
				#region IDisposable implementation

				public virtual void Dispose()
				{
					// Releases nothing itself; subclasses that hold resources override this.
					GC.SuppressFinalize(this);
				}
				#endregion ##################################################################
				#region Copy

				public void hORm(cOam.GOad value)
				{
					// Moves the object to another owner without copying it.
					this.SetOwner(value);
				}



				public RORG Copy()
				{
					return this.Copy(this.FORD());
				}

				/// <summary>
				/// Produce a copy of this RORG for new referencing purposes.
				/// </summary>
				public RORG Copy(cOam.GOad newOwner)
				{
					Dictionary<Guid, Guid> guids;
					return this.Copy(newOwner, out guids);
				}

				/// <summary>
				/// Produce a copy of this RORG for new referencing purposes.
				/// </summary>
				public virtual RORG Copy(cOam.GOad newOwner, out Dictionary<Guid, Guid> oldIdsToNewIds)
				{
					// Sub packages are saved inside the context, then restored with updateGuids
					// true; oldIdsToNewIds reports how ResolveReferences mapped the ids.
					return RORG.RestoreFromContext(RORG.CreateContext(this, Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally), newOwner, out oldIdsToNewIds, true);
				}

				public RORG uORh(cOam.GOad newOwner, bool saveExternally = false)
				{
					Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling value = (saveExternally ? Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllExternally : Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
					Dictionary<Guid, Guid> guids;
					// Unlike Copy this passes false for updateGuids and lets the caller choose
					// whether sub packages are saved outside the context; the id map is dropped.
					return RORG.RestoreFromContext(RORG.CreateContext(this, value), newOwner, out guids, false);
				}

				public virtual RORG PL6Y()
				{
					// Same as uORh under the current owner with sub packages saved internally.
					return this.uORh(this.FORD(), false);
				}
				#endregion
				#region Import/Export

				public static System.IO.Stream HORo(object value, bool saveExternally = false)
				{
					System.IO.MemoryStream obj = new System.IO.MemoryStream();
					Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling handling = (saveExternally ? Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllExternally : Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllInternally);
					// The caller owns the returned MemoryStream; IORQ seeks seekable streams to
					// the start, so it can be passed there directly.
					fO0g.YO0r.Save(RORG.CreateContext(value, handling), obj);
					return obj;
				}

				/// <summary>
				/// This method will produce a new RORG with the specified owner from the given stream.
				/// A seekable stream is read from its beginning.
				/// </summary>
				public static RORG IORQ(object stream, object newOwner)
				{
					Dictionary<Guid, Guid> guids;
					if (((Stream)stream).CanSeek)
					{
						((Stream)stream).Seek(0L, SeekOrigin.Begin);
					}
					// The loaded object is cast to PackageContext, so a stream holding anything
					// else throws here.
					return RORG.RestoreFromContext((OOa2.PackageContext)fO0g.YO0r.Load(stream, 96d, false), newOwner, out guids, true);
				}

				private static OOa2.PackageContext CreateContext(object value, Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling mode = Quaratia.Platform.ObjectPersistanceContext.SubPackageHandling.SaveAllExternally)
				{
					// value must be an RORG or the cast throws. All three callers pass the mode,
					// so they never use the SaveAllExternally default.
					OOa2.PackageContext result = new OOa2.PackageContext((RORG)value, null);
					result.IsIsolated = false;
					result.SubPackageHandling = mode;
					result.Reload();
					return result;
				}

				private static RORG RestoreFromContext(OOa2.PackageContext value, object newOwner, out Dictionary<Guid, Guid> idmap, bool updateGuids = true)
				{
					// With no new owner the settings are null; otherwise newOwner must be a GOad,
					// since both casts throw for another type.
					value.Settings = newOwner != null ? ((cOam.GOad)newOwner).GLnl() : null;
					value.SetDocument((cOam.GOad)newOwner);
					// The steps are ordered: ids are remapped before the fix-up calls Attach and
					// ResetObjects, and only then is the restored root taken.
					OOa2.PackageContext.ResolveReferences(value, updateGuids, out idmap);
					value.Attach();
					value.ResetObjects();
					return value.RootObject;
				}

				#endregion ##################################################################
				#region ProjectInterface methods
				public void OORn(hOS0.ProjectObjectReference value)
				{
					this.SetProjectInterface(value);
					// The annotation holder is read from the project interface just set, so value
					// must not be null.
					this.SetAnnotationHolder(this.qOR6().GetProjRef().Services);
				}

				/// <summary>
				/// Set the reference to the project interface object of this RORG to null.
				/// </summary>
				public void VORe()
				{
					this.SetProjectInterface(null);
				}
				#endregion ##################################################################
				#region Internal Init and Deinit functions

				internal void iOR0()
				{
					// Clears the copy mark set by the constructors, then runs the yLCi hook, whose
					// base does nothing.
					this.SetIsCopyOfOriginal(false);
					this.yLCi();
				}

				public virtual void QLCB()
				{
				}

				protected virtual void yLCi()
				{
				}
				#endregion
			}

}

namespace jO6I
{


	/// <summary>
	/// Values convert back only to the types whose accessor a subclass overrides; every accessor
	/// here throws InvalidCastException.
	/// </summary>
	public abstract class xO6V
	{

		public static implicit operator xO6V(string value)
		{
			// Each implicit conversion makes a YOPF.mOPL from the primitive and returns it as an
			// xO6V.
			return (YOPF.mOPL)value;
		}

		public static implicit operator xO6V(int value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator xO6V(long value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator xO6V(float value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator xO6V(double value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator xO6V(Guid value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator xO6V(bool value)
		{
			return (YOPF.mOPL)value;
		}

		public static explicit operator string(xO6V a)
		{
			// Unlike the other explicit conversions, null becomes a null string instead of
			// failing; otherwise the result is whatever ToString returns.
			if ((object)a == null)
			{
				return null;
			}
			return a.ToString();
		}

		public static explicit operator int(xO6V a)
		{
			// The explicit conversions call an instance method, so converting a null xO6V throws
			// NullReferenceException.
			return a.JFrD();
		}

		public static explicit operator long(xO6V a)
		{
			return a.oFrC();
		}

		public static explicit operator float(xO6V a)
		{
			return a.xFrR();
		}

		public static explicit operator double(xO6V a)
		{
			return a.GFr6();
		}

		public static explicit operator Guid(xO6V a)
		{
			return a.GFrP();
		}

		public static explicit operator bool(xO6V a)
		{
			return a.sFr5();
		}

		public virtual int JFrD()
		{
			throw new InvalidCastException();
		}

		public virtual long oFrC()
		{
			throw new InvalidCastException();
		}

		public virtual float xFrR()
		{
			throw new InvalidCastException();
		}

		public virtual double GFr6()
		{
			throw new InvalidCastException();
		}

		public virtual Guid GFrP()
		{
			throw new InvalidCastException();
		}

		public virtual bool sFr5()
		{
			throw new InvalidCastException();
		}

		public T wO6y<T>() where T : wORE.RORG
		{
			// Works only when this is a zOuB.ObjectReference whose blob is a T; otherwise a cast
			// throws.
			return (T)(object)((zOuB.ObjectReference)(object)this).GetBlob();
		}

		public Guid XO6U()
		{
			// Requires a DO63.TO6Y and returns its current Value, not the id it was built with.
			return ((DO63.TO6Y)(object)this).Value;
		}

		public virtual TO ConvertTo<TO>() where TO : xO6V
		{
			// Returns this when it is already a TO and otherwise throws; no conversion between
			// value kinds is tried.
			if (this is TO)
			{
				return (TO)(object)this;
			}
			throw new InvalidCastException(lLQ0.ELQe.ULf1(418384));
		}
	}
}

namespace eO6M
{


	/// <summary>
	/// Equality, hashing and ordering all use the object qFrS returns, not the instance.
	/// </summary>
	public abstract class RO6A : jO6I.xO6V, IComparable
	{
		/// <summary>
		/// The types defined here are in sort order
		/// </summary>
		private static readonly Type[] sortOrderTypes = new Type[] { typeof(string), typeof(double), typeof(float), typeof(int), typeof(long), typeof(Guid), typeof(bool), typeof(zOuB.ObjectReference), typeof(QOuy.InternalObjectReference), typeof(MO7T.DO7H) };
		/// <summary>
		/// CompareTo, Equals and GetHashCode all call this and dereference the result.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		public abstract IComparable qFrS();

		public static implicit operator RO6A(string value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator RO6A(int value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator RO6A(long value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator RO6A(float value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator RO6A(double value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator RO6A(Guid value)
		{
			return (YOPF.mOPL)value;
		}

		public static implicit operator RO6A(bool value)
		{
			return (YOPF.mOPL)value;
		}

		#region ### IComparable #############################################################################################################
		public int CompareTo(object obj)
		{
			// A non-RO6A, null included, gives -1.
			if (!(obj is RO6A))
			{
				return -1;
			}
			IComparable thisValue = this.qFrS();
			IComparable otherValue = ((RO6A)obj).qFrS();
			Type thisType = ((object)thisValue).GetType();
			Type otherType = ((object)otherValue).GetType();
			if (thisType == otherType)
			{
				return thisValue.CompareTo((object)otherValue);
			}
			// Values of different runtime types order by position in sortOrderTypes, not by
			// content: a string against a double compares index 0 with 1 and gives -1. A type
			// missing from the list gets -1 from IndexOf and sorts before string.
			return System.Array.IndexOf<Type>(sortOrderTypes, thisType).CompareTo(System.Array.IndexOf<Type>(sortOrderTypes, otherType));
		}

		#endregion ###########################################################################################################################
		#region Comparisons

		public override bool Equals(object obj)
		{
			RO6A value = obj as RO6A;
			if (value != null)
			{
				// Values of different types are equal only if their own Equals says so.
				return ((object)value.qFrS()).Equals((object)((object)this.qFrS()));
			}
			return false;
		}

		public override int GetHashCode()
		{
			return ((object)this.qFrS()).GetHashCode();
		}

		#endregion
	}
}

namespace UO6F
{
	/// <summary>
	/// Named Guid scalar whose Value can be changed by QO6s while its comparison value stays the id
	/// passed at construction.
	/// </summary>
	public class pO6L : eO6M.RO6A
	{

		private System.Guid currentId;
		private readonly string name;
		/// <summary>
		/// Never changes, so equality, hash and order stay fixed after QO6s; a pO6L and a TO6Y
		/// built with the same id are equal under RO6A.Equals, since both compare a boxed Guid.
		/// </summary>
		private readonly System.Guid originalId;

		public pO6L(Guid id, string name)
		{
			this.Value = id;
			this.originalId = id;
			this.name = name;
		}
		public Guid Value
		{
			get
			{
				return this.currentId;
			}
			private set
			{
				currentId = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public string TO6T()
		{
			return this.name;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override System.IComparable qFrS()
		{
			// Example: built with id A and then given B by QO6s, Value reads B but Equals and
			// CompareTo still use A.
			return (System.IComparable)((ValueType)originalId);
		}

		public void QO6s(Guid newValue)
		{
			this.Value = newValue;
		}
	}
}

namespace DO63
{
	/// <summary>
	/// Same split as pO6L without a name: MO6G changes Value, which XO6U reads, while comparisons
	/// keep the original id.
	/// </summary>
	public class TO6Y : eO6M.RO6A
	{
		private readonly System.Guid originalId;
		private Guid currentId;
		public TO6Y(Guid id)
		{
			this.originalId = id;
			this.Value = id;
		}

		public Guid Value
		{
			get
			{
				return this.currentId;
			}
			private set
			{
				currentId = value;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public override System.IComparable qFrS()
		{
			return (System.IComparable)((ValueType)originalId);
		}

		public void MO6G(Guid newValue)
		{
			this.Value = newValue;
		}
	}
}

namespace rO6h
{


	/// <summary>
	/// A null input is stored as empty text, so ToString never returns null.
	/// </summary>
	public class eO6m : YOPF.mOPL
	{
		/// <summary>
		/// Shared instance returned by MO6o; its text is readonly, so every caller sees the same
		/// empty value.
		/// </summary>
		private static readonly eO6m emptyValue = new eO6m("");
		[System.Runtime.CompilerServices.SpecialName]
		public static eO6m MO6o()
		{
			return emptyValue;
		}

		private readonly string text;

		public eO6m(string value)
		{
			string textValue = value;
			if (value == null)
			{
				textValue = "";
			}
			this.text = textValue;
		}

		public override Quaratia.Platform.ObjectPersistanceContext.ScalarType Type
		{
			get
			{
				return Quaratia.Platform.ObjectPersistanceContext.ScalarType.String;
			}
		}

		protected override object Value
		{
			get
			{
				return text;
			}
		}

		public override bool sFr5()
		{
			// bool.Parse accepts only true or false, ignoring case and surrounding white space;
			// any other text, empty included, throws FormatException.
			return bool.Parse(text);
		}

		public override Guid GFrP()
		{
			// The Guid constructor accepts only its standard text formats and throws
			// FormatException on anything else, empty text included.
			return new Guid(this.text);
		}

		public override string ToString()
		{
			// Also what the explicit string conversion in xO6V returns.
			return this.text;
		}
	}
}
