/*
 * Defines seven case subclasses of the nested WrPx type, together with WrPx's equality methods.
 * Each case holds one read-only value (a bool, a double, an int or a string) and passes a fixed
 * integer, 19 through 25, to the WrPx constructor. Equality returns false for null or non-WrPx
 * arguments, then compares the iITN fields of both objects, and only pairs with matching iITN
 * reach XrPK.UIKI or XrPK.MIKE. Each case names a debugger proxy that shows its stored value as
 * Item, and CompilationMapping attributes record the case number and field index that FSharp.Core
 * reflection reads.
 */
using System;
using System.Numerics;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;

namespace QrPV
{
  public abstract partial class XrPK
  {
    public partial class WrPx : IEquatable<WrPx>, IStructuralEquatable, IComparable<WrPx>, IComparable, IStructuralComparable
    {
      /// <summary>
      /// Structural overload taking a comparer. The comp argument is not passed on: UIKI always
      /// receives null as its third argument. A null argument or a non-WrPx object, such as a
      /// string, gives false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        WrPx obj2 = obj as WrPx;
        if (obj2 == null) { return false; }
        // If the two iITN values differ, the result is false and UIKI is never called, so UIKI
        // only sees pairs whose iITN values match.
        int num2 = this.iITN;
        int num3 = obj2.iITN;
        if (num2 != num3) { return false; }
        return XrPK.UIKI(this, obj2, null);
      }
      /// <summary>
      /// Typed IEquatable overload. It uses the same null and iITN checks as the comparer overload
      /// but delegates to MIKE instead of UIKI.
      /// </summary>
      public bool Equals(WrPx obj)
      {
        if (obj == null) { return false; }
        int num3 = this.iITN;
        int num2 = obj.iITN;
        if (num3 != num2) { return false; }
        return XrPK.MIKE(this, obj, null);
      }
      /// <summary>
      /// Sealed, so no case subclass can replace it. Any WrPx argument is routed through the typed
      /// overload, which makes Equals(object) and Equals(WrPx) give the same result for WrPx
      /// arguments.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        WrPx ob2 = obj as WrPx;
        if (ob2 == null) { return false; }
        return Equals(ob2);
      }
      /// <summary>
      /// Case holding a bool. It passes 19 to the base constructor.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(Case19Proxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class rrPS:WrPx {
        /// <summary>
        /// Hidden from debugger variable windows so the value appears once, through Item or the
        /// proxy.
        /// </summary>
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly bool gIZl;
        /// <summary>
        /// Internal, so only code in this assembly can create the case.
        /// </summary>
        [DebuggerNonUserCodeAttribute]
        internal rrPS(bool item) : base(((int) 19)) { this.gIZl = item; }
        /// <summary>
        /// Marks Item as field 0 of case 19 for FSharp.Core reflection. The number must match the
        /// value passed to the base constructor.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        [DebuggerNonUserCode]
        public bool Item {
          [DebuggerNonUserCode]
          get { return this.gIZl; }
        }
      }
      /// <summary>
      /// Case holding a double. It passes 20 to the base constructor.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(Case20Proxy))]
      public class IrPg:WrPx {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly double rIZ3;
        [DebuggerNonUserCodeAttribute]
        internal IrPg(double item) : base(((int) 20)) { this.rIZ3 = item; }
        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        [DebuggerNonUserCode]
        public double Item {
          [DebuggerNonUserCode]
          get { return this.rIZ3; }
        }
      }
      /// <summary>
      /// Case holding an int. It passes 21 to the base constructor.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerTypeProxy(typeof(Case21Proxy))]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      public class srPA:WrPx {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly int iIZ5;
        [DebuggerNonUserCodeAttribute]
        internal srPA(int item) : base(((int) 21)) { this.iIZ5 = item; }
        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        [DebuggerNonUserCode]
        public int Item {
          [DebuggerNonUserCode]
          get { return this.iIZ5; }
        }
      }
      /// <summary>
      /// Case holding a string. It passes 22 to the base constructor.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(Case22Proxy))]
      public class erPk:WrPx {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly string gIZ4;
        [DebuggerNonUserCodeAttribute]
        internal erPk(string item) : base(((int) 22)) { this.gIZ4 = item; }
        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.gIZ4; }
        }
      }
      /// <summary>
      /// Also holds a string. It passes 23, so it is told apart from erPk, UrPv and QrPT only by
      /// its type and number, not by the shape of its payload.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(Case23Proxy))]
      public class mrPh:WrPx {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly string vIZA;
        [DebuggerNonUserCodeAttribute]
        internal mrPh(string item) : base(((int) 23)) { this.vIZA = item; }
        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.vIZA; }
        }
      }
      /// <summary>
      /// String case passed 24.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(Case24Proxy))]
      public class UrPv:WrPx {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly string BIZx;
        [DebuggerNonUserCodeAttribute]
        internal UrPv(string item) : base(((int) 24)) { this.BIZx = item; }
        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.BIZx; }
        }
      }
      /// <summary>
      /// String case passed 25, the highest number among the cases here.
      /// </summary>
      [Serializable]
      [SpecialName]
      [DebuggerDisplay("{__DebugDisplay(),nq}")]
      [DebuggerTypeProxy(typeof(Case25Proxy))]
      public class QrPT:WrPx {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal readonly string gIZU;
        [DebuggerNonUserCodeAttribute]
        internal QrPT(string item) : base(((int) 25)) { this.gIZU = item; }
        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.gIZU; }
        }
      }
      /// <summary>
      /// The debugger shows an instance of this class in place of an rrPS. It reads gIZl directly
      /// from the wrapped case.
      /// </summary>
      [SpecialName]
      internal class Case19Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal rrPS unionCase;
        [DebuggerNonUserCode]
        public Case19Proxy(rrPS item) { this.unionCase = item; }
        [CompilationMapping(SourceConstructFlags.Field, 19, 0)]
        [DebuggerNonUserCode]
        public bool Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.gIZl; }
        }
      }
      /// <summary>
      /// Debugger view of IrPg. It exposes the double stored in rIZ3.
      /// </summary>
      [SpecialName]
      internal class Case20Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal IrPg unionCase;
        [DebuggerNonUserCode]
        public Case20Proxy(IrPg item) { this.unionCase = item; }
        [CompilationMapping(SourceConstructFlags.Field, 20, 0)]
        [DebuggerNonUserCode]
        public double Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.rIZ3; }
        }
      }
      /// <summary>
      /// Debugger view of srPA. Item reads iIZ5 from the case held in unionCase.
      /// </summary>
      [SpecialName]
      internal class Case21Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal srPA unionCase;
        [CompilationMapping(SourceConstructFlags.Field, 21, 0)]
        [DebuggerNonUserCode]
        public int Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.iIZ5; }
        }
      }
      /// <summary>
      /// Debugger view of erPk. It exposes gIZ4.
      /// </summary>
      [SpecialName]
      internal class Case22Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal erPk unionCase;
        [DebuggerNonUserCode]
        public Case22Proxy(erPk item) { this.unionCase = item; }
        [CompilationMapping(SourceConstructFlags.Field, 22, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.gIZ4; }
        }
      }
      /// <summary>
      /// Debugger view of mrPh. It exposes vIZA.
      /// </summary>
      [SpecialName]
      internal class Case23Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal mrPh unionCase;
        [DebuggerNonUserCode]
        public Case23Proxy(mrPh item) { this.unionCase = item; }
        [CompilationMapping(SourceConstructFlags.Field, 23, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.vIZA; }
        }
      }
      /// <summary>
      /// Debugger view of UrPv. It exposes BIZx.
      /// </summary>
      [SpecialName]
      internal class Case24Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal UrPv unionCase;
        [DebuggerNonUserCode]
        public Case24Proxy(UrPv item) { this.unionCase = item; }
        [CompilationMapping(SourceConstructFlags.Field, 24, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.BIZx; }
        }
      }
      /// <summary>
      /// Debugger view of QrPT. Item reads gIZU from the case held in unionCase.
      /// </summary>
      [SpecialName]
      internal class Case25Proxy  {
        [DebuggerBrowsableAttribute(DebuggerBrowsableState.Never)]
        internal QrPT unionCase;
        /// <summary>
        /// Carries the same case 25, field 0 mapping as QrPT.Item, so reflection and the debugger
        /// label the value alike.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 25, 0)]
        [DebuggerNonUserCode]
        public string Item {
          [DebuggerNonUserCode]
          get { return this.unionCase.gIZU; }
        }
      }
    }
  }
}
