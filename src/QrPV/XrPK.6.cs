/*
 * Two nested classes model closed sets of cases that carry no data, each identified only by an
 * integer tag. Each class hands out one shared object per case through static CaseN properties and
 * answers IsCaseN by testing a number: Tag in frPQ (cases 20 to 27 here) and EIM9 in XrPB (cases 0
 * to 9 here). In frPQ, ordering, equality and hashing all rest on the tag alone, so two objects
 * with the same tag are interchangeable. Text output goes through PrintFormatToString, with a
 * format string fetched from fraD.xraI.qESJ and applied to the instance.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace QrPV
{
  public abstract partial class XrPK
  {
    public sealed partial class frPQ : IEquatable<XrPK.frPQ>, IStructuralEquatable, IComparable<XrPK.frPQ>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Case20 returns the object held in case20 instead of allocating, so repeated requests yield
      /// the same instance; CompilationMapping marks the getter as union case 20.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case20
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 20)] get
        {
          return frPQ.case20;
        }
      }

      /// <summary>
      /// IsCase20 is true only when Tag is 20; because the case carries no fields, the tag is the
      /// whole identity of the value.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase20
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 20;
        }
      }

      /// <summary>
      /// The CaseN and IsCaseN pairs that follow repeat the same pattern, each tied to its own case
      /// number.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case21
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 21)] get
        {
          return frPQ.case21;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase21
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 21;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case22
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 22)] get
        {
          return frPQ.case22;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase22
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 22;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case23
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 23)] get
        {
          return frPQ.case23;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase23
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 23;
        }
      }

      /// <summary>
      /// Case24 sits between Case23 and Case25 in ordering, because CompareTo compares tags
      /// numerically.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case24
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 24)] get
        {
          return frPQ.case24;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase24
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 24;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case25
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 25)] get
        {
          return frPQ.case25;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase25
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 25;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case26
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 26)] get
        {
          return frPQ.case26;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase26
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 26;
        }
      }

      /// <summary>
      /// Case27 is the highest tag shown here, so it sorts after every other frPQ case in this
      /// range.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.frPQ Case27
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 27)] get
        {
          return frPQ.case27;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase27
      {
        [DebuggerNonUserCode] get
        {
          return this.Tag == 27;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public int Tag
      {
        [DebuggerNonUserCode] get
        {
          // Tag just exposes tag. Every IsCase check, comparison, equality test and hash in this
          // class reads that value.
          return this.tag;
        }
      }

      /// <summary>
      /// Builds the debugger text by turning the format returned by qESJ into a function from frPQ
      /// to string and invoking it on this instance.
      /// </summary>
      [DebuggerNonUserCode]
      internal object __DebugDisplay()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<frPQ, string>>(new PrintfFormat<FSharpFunc<frPQ, string>, Unit, string, string, string>(fraD.xraI.qESJ(565722))).Invoke(this);
      }

      /// <summary>
      /// Uses the same pipeline as __DebugDisplay but with a different format key, and with frPQ
      /// rather than string as the last format type argument.
      /// </summary>
      public override string ToString()
      {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<frPQ, string>>(new PrintfFormat<FSharpFunc<frPQ, string>, Unit, string, string, frPQ>(fraD.xraI.qESJ(565738))).Invoke(this);
      }

      /// <summary>
      /// Orders by tag number, and null sorts before any instance. Example: Case21 compared with
      /// Case24 gives 21.CompareTo(24), which is negative. Case24 compared with null gives 1. Two
      /// nulls give 0.
      /// </summary>
      public int CompareTo(frPQ other)
      {
        if (this == null)
          return other == null ? 0 : -1;
        int tag = this.tag;
        return other == null ? 1 : tag.CompareTo(other.tag);
      }

      /// <summary>
      /// The cast throws InvalidCastException when obj is not an frPQ. A null obj passes the cast
      /// and makes the result 1.
      /// </summary>
      public int CompareTo(object obj)
      {
        return this.CompareTo((XrPK.frPQ) obj);
      }

      /// <summary>
      /// Same null rules as the typed CompareTo, but the boxed tags are ranked by comp, so the
      /// order follows whatever that comparer does with ints. A non-frPQ obj makes the cast throw.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        if (this == null)
          return (XrPK.frPQ) obj == null ? 0 : -1;
        frPQ other = (XrPK.frPQ) obj;
        return other == null ? 1 : comp.Compare((object) this.tag, (object) other.tag);
      }

      /// <summary>
      /// Hashes only the boxed tag through comp, so any two values that Equals(object, comp) treats
      /// as equal under the same comp get the same hash.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this == null)
          return 0;
        return comp.GetHashCode((object) this.tag);
      }

      /// <summary>
      /// Routes through GenericEqualityComparer, so the hash depends on the tag alone, consistent
      /// with Equals(frPQ).
      /// </summary>
      public sealed override int GetHashCode()
      {
        return this.GetHashCode((IEqualityComparer) LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The as-cast makes a null or non-frPQ obj return false instead of throwing. Matching tags
      /// are then judged by comp.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (this == null)
          return obj == null;
        frPQ other = obj as frPQ;
        return other != null && comp.Equals((object) this.tag, (object) other.tag);
      }

      /// <summary>
      /// Compares tags directly, without a comparer. For example, two references obtained from
      /// Case22 are equal because both have tag 22.
      /// </summary>
      public bool Equals(frPQ obj)
      {
        if (this == null)
          return obj == null;
        return obj != null && this.tag == obj.tag;
      }

      /// <summary>
      /// Unlike CompareTo(object), a wrong-typed argument yields false here rather than an
      /// exception.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        frPQ other = obj as frPQ;
        if (other != null)
          return this.Equals(other);
        return false;
      }
    }

    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed partial class XrPB : IEquatable<XrPK.XrPB>, IStructuralEquatable, IComparable<XrPK.XrPB>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// _tag is the case number. It is readonly and assigned only by the constructor, so an
      /// instance never changes case.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int _tag;
      /// <summary>
      /// UniqueCase0 through UniqueCase10 are eleven per-case instances. The CaseN properties
      /// return these fields, so callers share one object per case instead of allocating.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase0;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase1;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase2;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase3;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase4;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase5;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase6;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase7;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase8;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase9;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly XrPB UniqueCase10;

      /// <summary>
      /// The constructor is internal, so code outside the assembly cannot make new instances. It
      /// stores tag with no range check, so any int is accepted.
      /// </summary>
      [DebuggerNonUserCode]
      internal XrPB(int tag)
      {
        this._tag = tag;
      }

      /// <summary>
      /// Case0 returns the shared UniqueCase0, so repeated calls give the same reference.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case0
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get
        {
          return XrPB.UniqueCase0;
        }
      }

      /// <summary>
      /// IsCase0 tests EIM9 rather than reading _tag, and is true only when EIM9 equals 0.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase0
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 0;
        }
      }

      /// <summary>
      /// Case1 and the later CaseN properties each return the matching UniqueCaseN field.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case1
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get
        {
          return XrPB.UniqueCase1;
        }
      }

      /// <summary>
      /// IsCase1 and the later IsCaseN checks compare EIM9 with their own case number, so at most
      /// one of them is true for a given instance.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase1
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 1;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case2
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get
        {
          return XrPB.UniqueCase2;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase2
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 2;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case3
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get
        {
          return XrPB.UniqueCase3;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase3
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 3;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case4
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get
        {
          return XrPB.UniqueCase4;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase4
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 4;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case5
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get
        {
          return XrPB.UniqueCase5;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase5
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 5;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case6
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get
        {
          return XrPB.UniqueCase6;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase6
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 6;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case7
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)] get
        {
          return XrPB.UniqueCase7;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase7
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 7;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case8
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)] get
        {
          return XrPB.UniqueCase8;
        }
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase8
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 8;
        }
      }

      /// <summary>
      /// Case9 returns UniqueCase9. UniqueCase10 also exists as a field, but this code has no
      /// Case10 property returning it.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public static XrPK.XrPB Case9
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)] get
        {
          return XrPB.UniqueCase9;
        }
      }

      /// <summary>
      /// IsCase9 holds when EIM9 is 9. Like every IsCaseN here, it compares a single integer and
      /// reads no other state.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      [DebuggerNonUserCode]
      public bool IsCase9
      {
        [DebuggerNonUserCode] get
        {
          return this.EIM9 == 9;
        }
      }
    }
  }
}
