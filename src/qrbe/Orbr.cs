/*
 * Stores two control points and an end point. gn05 turns them into one LrK2.ErKC from the caller's
 * start and advances start to the end point, while DFWo mirrors the second control point through
 * the end point.
 */
namespace qrbe {
   public class Orbr : global::RrV2.QrVC {
      public global::irxv.srxh Hn04;
      public global::irxv.srxh Mn0J;
      public global::irxv.srxh xn0y;
      public Orbr(global::irxv.srxh firstControl, global::irxv.srxh secondControl, global::irxv.srxh end) {
         global::Lraj.eraw.uYtZJ6();
         xn0y = firstControl.Bcj1();
         Mn0J = secondControl.Bcj1();
         Hn04 = end.Bcj1();
      }
      public override global::irxv.srxh DFWo() {
         // Reflection through Hn04: Mn0J (3,4) and Hn04 (5,5) give offset (-2,-1) and result
         // (7,6).
         global::irxv.srxh offset = Mn0J - Hn04;
         return Hn04 - offset;
      }
      public global::LrK2.ErKC gn05(ref global::irxv.srxh start) {
         global::irxv.srxh end = new global::irxv.srxh(Hn04.X, Hn04.Y);
         global::irxv.srxh first = new global::irxv.srxh(xn0y.X, xn0y.Y);
         global::irxv.srxh second = new global::irxv.srxh(Mn0J.X, Mn0J.Y);
         global::LrK2.ErKC segment = new global::LrK2.ErKC(start, first, second, end, 0);
         start = Hn04;
         return segment;
      }
      public override global::System.String oFWl() => global::fraD.xraI.qESJ(526484) + xn0y.Icjl() + global::fraD.xraI.qESJ(3272) + Mn0J.Icjl() + global::fraD.xraI.qESJ(3272) + Hn04.Icjl() + global::fraD.xraI.qESJ(3272);
   }
}
