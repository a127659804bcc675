/*
 * Stores control point Dn0k and end point fn0A: Yn0d builds a segment through ErKC.nnV3 from the
 * caller's start and moves start to fn0A.
 */
namespace zrbK {
   public class PrbN : global::RrV2.QrVC {
      public global::irxv.srxh Dn0k;
      public global::irxv.srxh fn0A;
      public override global::irxv.srxh DFWo() {
         // Mirrors Dn0k through fn0A: Dn0k (1,2) and fn0A (3,3) give (5,4).
         global::irxv.srxh offset = Dn0k - fn0A;
         return fn0A - offset;
      }
      public global::LrK2.ErKC Yn0d(ref global::irxv.srxh start) {
         global::LrK2.ErKC segment = global::LrK2.ErKC.nnV3(start, Dn0k, fn0A);
         start = fn0A;
         return segment;
      }
      public override global::System.String oFWl() => global::fraD.xraI.qESJ(526492) + Dn0k.Icjl() + global::fraD.xraI.qESJ(3272) + fn0A.Icjl() + global::fraD.xraI.qESJ(3272);
   }
}
