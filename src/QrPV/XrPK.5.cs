/*
 * Defines frPQ, a closed set of twenty-eight values nested in XrPK, marked through FSharp.Core's
 * CompilationMapping attribute as a union type whose cases carry no data. Each value holds only an
 * integer tag. The static constructor builds one instance for each tag from 0 to 27 and stores it
 * in the matching caseN field, so a getter returns the same object every time for a given tag.
 * Public access goes through the static Case0 to Case19 getters, which return the stored
 * instances, and the IsCase0 to IsCase19 properties, which test the tag. The type also lists
 * equality and ordering interfaces among its bases.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;
namespace QrPV
{
  public abstract partial class XrPK
  {
    [Serializable]
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    [CompilationMapping(SourceConstructFlags.SumType)]
    [DebuggerDisplay("{__DebugDisplay(),nq}")]
    public sealed partial class frPQ : IEquatable<XrPK.frPQ>, IStructuralEquatable, IComparable<XrPK.frPQ>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// The tag is the only instance state. The constructor sets it once and every IsCase test
      /// reads it, so two objects with the same tag answer those tests alike. DebuggerBrowsable
      /// Never keeps it and the case fields out of debugger variable windows.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal readonly int tag;

      /// <summary>
      /// Holds the instance with tag 0. Being static readonly, it is filled by the static
      /// constructor and cannot be replaced afterwards. Every other caseN field follows the same
      /// pattern, with field caseN holding tag N.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case0;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case1;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case2;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case3;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case4;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case5;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case6;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case7;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case8;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case9;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case10;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case11;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case12;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case13;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case14;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case15;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case16;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case17;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case18;

      /// <summary>
      /// case19 is the highest tag that gets a public Case getter and an IsCase test.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case19;

      /// <summary>
      /// From case20 to case27 the fields are internal only, so code outside the assembly has no
      /// public way to reach these instances.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case20;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case21;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case22;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case23;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case24;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case25;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case26;

      /// <summary>
      /// case27 is the last field the static constructor fills, making 28 tags in all, 0 through
      /// 27.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal static readonly frPQ case27;

      /// <summary>
      /// Neither its declaration nor the static constructor gives shared a value, so it starts as
      /// null. Unlike the case fields it is not readonly, so it can be reassigned at any time.
      /// </summary>
      internal static frPQ shared;

      /// <summary>
      /// Each IsCase property reads the tag field, as Tag does. Only cases 0 to 19 get a test
      /// here. A value built with 20 to 27 answers false to every one of these properties.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase0 => tag == 0;

      /// <summary>
      /// This is a plain integer comparison. Case1.IsCase1 is true and Case2.IsCase1 is false, and
      /// a separate object built with tag 1 also answers true.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase1 => tag == 1;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase2 => tag == 2;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase3 => tag == 3;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase4 => tag == 4;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase5 => tag == 5;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase6 => tag == 6;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase7 => tag == 7;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase8 => tag == 8;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase9 => tag == 9;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase10 => tag == 10;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase11 => tag == 11;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase12 => tag == 12;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase13 => tag == 13;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase14 => tag == 14;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase15 => tag == 15;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase16 => tag == 16;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase17 => tag == 17;

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase18 => tag == 18;

      /// <summary>
      /// Each test checks one exact value, so for tag 19 only this property is true.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public bool IsCase19 => tag == 19;

      /// <summary>
      /// Each CaseN getter returns the instance that the static constructor stored rather than a
      /// new object. Reading Case0 twice yields the same reference both times.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case0
      {
        // The attribute records case number 0 for F# reflection. That number matches the tag
        // carried by the instance this getter returns.
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        get
        {
          // Accessing the getter first runs the static constructor if the type is not yet
          // initialised, and that constructor is what fills case0.
          return case0;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case1
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        get
        {
          return case1;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case2
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        get
        {
          return case2;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case3
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        get
        {
          return case3;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case4
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        get
        {
          return case4;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case5
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        get
        {
          return case5;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case6
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        get
        {
          return case6;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case7
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 7)]
        get
        {
          return case7;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case8
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 8)]
        get
        {
          return case8;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case9
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 9)]
        get
        {
          return case9;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case10
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 10)]
        get
        {
          return case10;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case11
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 11)]
        get
        {
          return case11;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case12
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 12)]
        get
        {
          return case12;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case13
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 13)]
        get
        {
          return case13;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case14
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 14)]
        get
        {
          return case14;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case15
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 15)]
        get
        {
          return case15;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case16
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 16)]
        get
        {
          return case16;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case17
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 17)]
        get
        {
          return case17;
        }
      }

      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case18
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 18)]
        get
        {
          return case18;
        }
      }

      /// <summary>
      /// Case19 is the last public getter. The instances for tags 20 to 27 can be reached only
      /// through the internal fields.
      /// </summary>
      [DebuggerNonUserCode]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public static frPQ Case19
      {
        [CompilationMapping(SourceConstructFlags.UnionCase, 19)]
        get
        {
          return case19;
        }
      }

      /// <summary>
      /// Builds all 28 instances in ascending tag order. After type initialisation, caseN holds an
      /// object whose tag is N, for every N from 0 to 27.
      /// </summary>
      static frPQ()
      {
        // Lraj.eraw.uYtZJ6 runs before any instance is created. The instance constructor calls it
        // again, so initialising the type makes 29 calls in all: one here and one for each of the
        // 28 constructions below.
        Lraj.eraw.uYtZJ6();
        // Each construction passes its own index as the tag. Swapping two numbers here would make
        // CaseN return an object whose IsCaseN is false.
        case0 = new frPQ(0);
        case1 = new frPQ(1);
        case2 = new frPQ(2);
        case3 = new frPQ(3);
        case4 = new frPQ(4);
        case5 = new frPQ(5);
        case6 = new frPQ(6);
        case7 = new frPQ(7);
        case8 = new frPQ(8);
        case9 = new frPQ(9);
        case10 = new frPQ(10);
        case11 = new frPQ(11);
        case12 = new frPQ(12);
        case13 = new frPQ(13);
        case14 = new frPQ(14);
        case15 = new frPQ(15);
        case16 = new frPQ(16);
        case17 = new frPQ(17);
        case18 = new frPQ(18);
        case19 = new frPQ(19);
        // Tags 20 and up are created the same way, although only the internal fields refer to
        // them.
        case20 = new frPQ(20);
        case21 = new frPQ(21);
        case22 = new frPQ(22);
        case23 = new frPQ(23);
        case24 = new frPQ(24);
        case25 = new frPQ(25);
        case26 = new frPQ(26);
        // This is the last assignment. Static readonly fields can be set only here or in their
        // declarations, so these 28 values stay fixed once the constructor finishes.
        case27 = new frPQ(27);
      }

      /// <summary>
      /// The constructor is internal, so only code in this assembly can make new values. It does no
      /// range check, so a tag outside 0 to 27, such as 40, is stored as given and every IsCase
      /// property returns false for it.
      /// </summary>
      [DebuggerNonUserCode]
      internal frPQ(int tag)
      {
        // Runs on every construction, before the tag is stored, both during the static constructor
        // and for any later construction.
        Lraj.eraw.uYtZJ6();
        // The tag is stored unchanged. A value built with 5 answers true to IsCase5 even though it
        // is a different object from case5.
        this.tag = tag;
      }
    }
  }
}
